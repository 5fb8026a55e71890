namespace Shared.Data.Entities;

/// <summary>
/// Says whether stock of a product type is tracked by batch number, by pallet (LPN), or both.
/// </summary>
public class StockTrackingType
{
    public Guid? Id { get; set; }
    public bool? HasBatchNumber { get; set; }
    public bool? HasLPN { get; set; }
}
