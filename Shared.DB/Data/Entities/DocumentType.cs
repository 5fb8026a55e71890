/*
 * A kind of document; its mappings say how each status moves stock.
 */
namespace Shared.Data.Entities;

public class DocumentType
{
    public Guid? Id { get; set; }
    public bool AffectsStock { get; set; }
    public List<DocumentTypeDocumentStatusMapping> DocumentTypeDocumentStatusMappings { get; set; } = new();
}
