/*
 * Holds the columns both kinds of allocation share: a quantity of a product that a document moves
 * from an origin location and handling unit to a destination.
 */
using Data.Entities.Interfaces;

namespace Shared.Data.Entities;

/// <summary>
/// The columns that both kinds of allocation share.
/// </summary>
public abstract class AllocationEntity : IAllocationEntity
{
    public Guid? Id { get; set; }
    public Guid? DocumentId { get; set; }
    public Document? Document { get; set; }
    public Guid? ProductId { get; set; }
    public Product? Product { get; set; }
    public Guid? LotId { get; set; }
    public Lot? Lot { get; set; }
    public Guid? OriginHandlingUnitId { get; set; }
    public Guid? DestinationHandlingUnitId { get; set; }
    public Guid? OriginLocationId { get; set; }
    public Location? OriginLocation { get; set; }
    public Guid? DestinationLocationId { get; set; }
    public Location? DestinationLocation { get; set; }
    /// <summary>
    /// Quantity counts units of UOMFactor base units each; the tests add 2 at factor 10 and expect
    /// 20 base units.
    /// </summary>
    public double Quantity { get; set; }
    public Guid? UOMId { get; set; }
    public double UOMFactor { get; set; }
}
