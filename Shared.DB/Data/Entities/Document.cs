/*
 * A dated document whose type and status decide, through the type's mappings, how it moves stock.
 */
namespace Shared.Data.Entities;

public class Document
{
    public Guid? Id { get; set; }
    public DateTime Date { get; set; }
    public Guid? DocumentTypeId { get; set; }
    public DocumentType? DocumentType { get; set; }
    public Guid? DocumentStatusId { get; set; }
    public DocumentStatus? DocumentStatus { get; set; }
}
