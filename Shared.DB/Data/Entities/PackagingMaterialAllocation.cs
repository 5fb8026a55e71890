namespace Shared.Data.Entities;

/// <summary>
/// An allocation of packaging material, such as a pallet; its stock is counted mirrored.
/// </summary>
public class PackagingMaterialAllocation : AllocationEntity
{
}
