/*
 * A unit whose Factor converts its quantities into base units.
 */
namespace Shared.Data.Entities;

public class UOM
{
    public Guid? Id { get; set; }
    public double Factor { get; set; }
}
