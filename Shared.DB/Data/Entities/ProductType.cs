/*
 * Links products to the StockTrackingType that decides how they are tracked.
 */
namespace Shared.Data.Entities;

public class ProductType
{
    public Guid? Id { get; set; }
    public Guid StockTrackingTypeId { get; set; }
}
