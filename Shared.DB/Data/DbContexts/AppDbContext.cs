/*
 * Gives queries one set per inventory entity, and Document, Lot, Location and the other types
 * these sets reach through their properties come along with them.
 */
using Microsoft.EntityFrameworkCore;
using Shared.Data.Entities;

namespace Shared.Data.DbContexts;

/// <summary>
/// The back end's database. Whoever creates it picks the provider through the options.
/// </summary>
public class AppDbContext : DbContext
{
    /// <summary>
    /// The options pick the provider: SQL Server in the design-time factory, and MariaDB in the
    /// example and the tests.
    /// </summary>
    public AppDbContext(DbContextOptions<AppDbContext> options) : base(options)
    {
    }

    public DbSet<DocumentLineAllocation> DocumentLineAllocations => Set<DocumentLineAllocation>();
    public DbSet<PackagingMaterialAllocation> PackagingMaterialAllocations => Set<PackagingMaterialAllocation>();
    public DbSet<DocumentLine> DocumentLines => Set<DocumentLine>();
    public DbSet<HandlingUnit> HandlingUnits => Set<HandlingUnit>();
    public DbSet<Product> Products => Set<Product>();
    public DbSet<ProductType> ProductTypes => Set<ProductType>();
    public DbSet<StockTrackingType> StockTrackingTypes => Set<StockTrackingType>();
}
