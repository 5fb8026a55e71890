using Shared.Data.Entities;

namespace Data.Entities.Interfaces;

/// <summary>
/// One allocated quantity of a document's product, moved from an origin to a destination.
/// </summary>
public interface IAllocationEntity
{
    Guid? DocumentId { get; }
    Document? Document { get; }
    Guid? ProductId { get; }
    Product? Product { get; }
    Guid? LotId { get; }
    Lot? Lot { get; }
    Guid? OriginHandlingUnitId { get; }
    Guid? DestinationHandlingUnitId { get; }
    Guid? OriginLocationId { get; }
    Guid? DestinationLocationId { get; }
    double Quantity { get; }
    Guid? UOMId { get; }
    double UOMFactor { get; }
}
