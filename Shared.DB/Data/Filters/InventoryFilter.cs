namespace Shared.Data.Filters;

/// <summary>
/// Narrows the inventory queries; a null member does not filter.
/// </summary>
public class InventoryFilter
{
    public DateTime? StartDate { get; set; }
    public DateTime? EndDate { get; set; }
    public Guid? ProductId { get; set; }
    public Guid? ProductTypeId { get; set; }
    public Guid? HandlingUnitId { get; set; }
    public string? LotCode { get; set; }
    public Guid? LocationId { get; set; }
    public int? Skip { get; set; }
    public int? Take { get; set; }
}
