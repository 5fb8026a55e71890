/*
 * One document's net movement of a product at a location; the tests expect one row per document,
 * with the document's allocations summed and Direction In for receipts.
 */
namespace Shared.Data.Models;

public class StockMovement
{
    public Guid DocumentId { get; set; }
    public Guid ProductId { get; set; }
    public Guid? HandlingUnitId { get; set; }
    public Guid? LotId { get; set; }
    public Guid LocationId { get; set; }
    public Guid UOMId { get; set; }
    public double UOMFactor { get; set; }
    public DateTime Date { get; set; }
    public required string Direction { get; set; }
    public required string Type { get; set; }
    public double Quantity { get; set; }
}
