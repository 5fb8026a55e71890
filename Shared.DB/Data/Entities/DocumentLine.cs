/*
 * A product quantity on a document; the balance test expects incoming, outgoing and in-transit
 * totals to come from these lines.
 */
namespace Shared.Data.Entities;

public class DocumentLine
{
    public Guid? Id { get; set; }
    public Guid? DocumentId { get; set; }
    public Document? Document { get; set; }
    public Guid? ProductId { get; set; }
    public Product? Product { get; set; }
    public double Quantity { get; set; }
    public double UOMFactor { get; set; }
}
