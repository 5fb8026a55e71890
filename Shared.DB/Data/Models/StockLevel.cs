/*
 * One net quantity of a product at a location, kept apart by handling unit, lot and Type; the
 * tests see Type as Inv or Stat.
 */
namespace Shared.Data.Models;

public class StockLevel
{
    public Guid ProductId { get; set; }
    public Guid? HandlingUnitId { get; set; }
    public Guid? LotId { get; set; }
    public Guid LocationId { get; set; }
    public Guid UOMId { get; set; }
    public required string Type { get; set; }
    public double Quantity { get; set; }
    public double UOMFactor { get; set; }
}
