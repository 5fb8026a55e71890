/*
 * A document status; Code marks special ones such as in_transit.
 */
namespace Shared.Data.Entities;

public class DocumentStatus
{
    public Guid? Id { get; set; }
    public string? Code { get; set; }
}
