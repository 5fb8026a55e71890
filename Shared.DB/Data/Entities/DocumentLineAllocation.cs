/*
 * The default allocation kind that the tests' Move helper creates.
 */
namespace Shared.Data.Entities;

public class DocumentLineAllocation : AllocationEntity
{
}
