/*
 * Sets up the data that the inventory tests write into. The constructor creates the schema, the
 * statuses, the tracking types and the locations, and the helper methods add products, documents
 * and allocations to the context. Nothing reaches the database until a test calls SaveChanges.
 * Names passed to Add are what Describe prints.
 */
using Microsoft.EntityFrameworkCore;
using Shared.Data.DbContexts;
using Shared.Data.Entities;
using Shared.Data.Models;
using Shared.DB.Repositories;

namespace Backend.Tests;

/// <summary>
/// A MariaDB database of one test's own, with one document type whose statuses cover each way of
/// moving stock, two stocked locations and a customer location without stock. It is dropped
/// afterwards.
/// </summary>
public sealed class InventoryDb : IDisposable
{
    /// <summary>
    /// The connection string names no database, because each instance adds its own.
    /// </summary>
    public static readonly string Server =
        Environment.GetEnvironmentVariable("INVENTORY_DB") ?? "Server=localhost;User=inventory;Password=inventory";

    public readonly AppDbContext Db;
    public readonly DBInventoryRepository Repository;
    public readonly DocumentType Type = new();
    public readonly UOM Unit = new() { Factor = 1 };
    public readonly DocumentStatus Received, Posted, Draft, Ordered, Picking, InTransit;
    public readonly StockTrackingType Batch, Pallet, Untracked;
    public readonly Location A, B, Customer;
    private readonly Dictionary<Guid, string> _names = new();

    public InventoryDb()
    {
        // A new GUID in the database name keeps tests that run at the same time from sharing data.
        Db = new AppDbContext(new DbContextOptionsBuilder<AppDbContext>()
            .UseMySql($"{Server};Database=inventory_{Guid.NewGuid():N}", new MariaDbServerVersion("10.11"))
            .Options);
        Db.Database.EnsureCreated();
        Repository = new DBInventoryRepository(Db, new DBProductRepository(Db),
            new DBProductTypeRepository(Db), new DBStockTrackingTypeRepository(Db));
        Add(Type);
        Add(Unit);
        // Each status is one mapping of Type. Posted moves stock in and out, so a move from A to B
        // takes from A and adds to B, while InTransit only takes out.
        Received = Status(stockIn: true);
        Posted = Status(stockIn: true, stockOut: true);
        Draft = Status();
        Ordered = Status(incoming: true);
        Picking = Status(outgoing: true);
        InTransit = Status(stockOut: true, code: "in_transit");
        Batch = Add(new StockTrackingType { HasBatchNumber = true });
        Pallet = Add(new StockTrackingType { HasLPN = true });
        Untracked = Add(new StockTrackingType());
        // Customer's location type leaves HasStock false.
        var stocked = Add(new LocationType { HasStock = true });
        A = Add(new Location { Type = stocked }, "A");
        B = Add(new Location { Type = stocked }, "B");
        Customer = Add(new Location { Type = Add(new LocationType()) }, "C");
    }

    /// <summary>
    /// Db.Add generates the Guid key at once, so Id can be read before any save. Each id that
    /// Describe prints needs a name here, or the lookup throws.
    /// </summary>
    public T Add<T>(T entity, string? name = null) where T : class
    {
        Db.Add(entity);
        if (name != null)
            _names[(Guid)Db.Entry(entity).Property("Id").CurrentValue!] = name;
        return entity;
    }

    private DocumentStatus Status(bool stockIn = false, bool stockOut = false, bool incoming = false,
        bool outgoing = false, string? code = null)
    {
        var status = Add(new DocumentStatus { Code = code });
        // The mapping joins Type's collection after Type is tracked, and the save finds it and
        // links it to Type.
        Type.DocumentTypeDocumentStatusMappings.Add(new DocumentTypeDocumentStatusMapping
        {
            DocumentStatusId = status.Id, MovesStockIn = stockIn, MovesStockOut = stockOut,
            MovesIncoming = incoming, MovesOutgoing = outgoing
        });
        return status;
    }

    /// <summary>
    /// Each product gets its own product type, so a ProductTypeId filter picks out one product.
    /// </summary>
    public Product Product(string name, StockTrackingType tracking) =>
        Add(new Product { UOM = Unit, ProductTypeId = Add(new ProductType { StockTrackingTypeId = tracking.Id!.Value }).Id!.Value }, name);

    /// <summary>A document dated in the afternoon of the given day of January 2025.</summary>
    public Document Document(DocumentStatus status, int day) =>
        Add(new Document { DocumentType = Type, DocumentStatus = status, Date = new DateTime(2025, 1, day, 15, 0, 0) });

    /// <summary>Allocates quantity units of factor from one location to another.</summary>
    public AllocationEntity Move(Document document, Product product, double quantity, Location? from, Location? to,
        Lot? lot = null, HandlingUnit? unit = null, double factor = 1, AllocationEntity? allocation = null)
    {
        // A given allocation, such as a packaging one, is filled in instead of a new document line
        // allocation.
        allocation ??= new DocumentLineAllocation();
        allocation.Document = document;
        allocation.Product = product;
        allocation.Quantity = quantity;
        allocation.UOMId = Unit.Id;
        allocation.UOMFactor = factor;
        allocation.OriginLocation = from;
        allocation.DestinationLocation = to;
        allocation.Lot = lot;
        // The same unit on both sides keeps a moved pallet on its handling unit.
        allocation.OriginHandlingUnitId = allocation.DestinationHandlingUnitId = unit?.Id;
        return Add(allocation);
    }

    /// <summary>Each level as "product location handling-unit lot type quantity", sorted.</summary>
    public List<string> Describe(IEnumerable<StockLevel> levels) => levels
        .Select(l => $"{Name(l.ProductId)} {Name(l.LocationId)} {Name(l.HandlingUnitId)} {Name(l.LotId)} {l.Type} {l.Quantity}")
        .Order().ToList();

    /// <summary>
    /// Null prints as a dash, and an unnamed id throws KeyNotFoundException.
    /// </summary>
    private string Name(Guid? id) => id == null ? "-" : _names[id.Value];

    public void Dispose()
    {
        // The database is dropped first, because dropping it needs the context that is disposed
        // next.
        Db.Database.EnsureDeleted();
        Db.Dispose();
    }
}
