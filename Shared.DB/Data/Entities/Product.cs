/*
 * A product; its type decides how its stock is tracked.
 */
namespace Shared.Data.Entities;

public class Product
{
    public Guid? Id { get; set; }
    public Guid ProductTypeId { get; set; }
    public Guid? UOMId { get; set; }
    public UOM? UOM { get; set; }
}
