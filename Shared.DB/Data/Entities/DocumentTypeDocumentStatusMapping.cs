namespace Shared.Data.Entities;

/// <summary>
/// Says how a document of the type moves stock while it is in the status.
/// </summary>
public class DocumentTypeDocumentStatusMapping
{
    public Guid? Id { get; set; }
    public Guid? DocumentTypeId { get; set; }
    public Guid? DocumentStatusId { get; set; }
    public bool MovesStockIn { get; set; }
    public bool MovesStockOut { get; set; }
    public bool MovesIncoming { get; set; }
    public bool MovesOutgoing { get; set; }
}
