/*
 * A labelled unit, such as a pallet, that holds a product.
 */
namespace Shared.Data.Entities;

public class HandlingUnit
{
    public Guid? Id { get; set; }
    public string? LabelCode { get; set; }
    public Guid? ProductId { get; set; }
    public Product? Product { get; set; }
}
