/*
 * A place; whether its stock counts comes from its Type.
 */
namespace Shared.Data.Entities;

public class Location
{
    public Guid? Id { get; set; }
    public Guid TypeId { get; set; }
    public LocationType Type { get; set; } = null!;
}
