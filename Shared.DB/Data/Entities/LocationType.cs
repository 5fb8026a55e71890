/*
 * HasStock false keeps a location, such as the tests' customer, out of current stock.
 */
namespace Shared.Data.Entities;

public class LocationType
{
    public Guid? Id { get; set; }
    public bool HasStock { get; set; }
}
