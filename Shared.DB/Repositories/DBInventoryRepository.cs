/*
 * Computes stock figures from document line allocations and packaging material allocations,
 * counting a row only when its document's type has a mapping for the document's current status
 * that flags stock moving in or out. BuildStockQuery turns one allocation table into signed
 * movement rows for one side of each allocation. BuildMovementQuery joins four such queries, and
 * GetStockLevelsAsync and GetStockHistoryAsync group and sum the result in the database before
 * filtering and paging it in memory. GetStockBalanceAsync and GetCurrentStockForProductsAsync
 * query allocations and document lines directly, converting each quantity to the product's own
 * unit.
 */
using Data.Entities.Interfaces;
using Microsoft.EntityFrameworkCore;
using Shared.Data.DbContexts;
using Shared.Data.Entities;
using Shared.Data.Filters;
using Shared.Data.Models;
using Shared.DB.Interfaces;

namespace Shared.DB.Repositories;

/// <summary>
/// Every query built here directly on _dbContext uses AsNoTracking, so returned entities are not
/// tracked for changes.
/// </summary>
public class DBInventoryRepository: IInventoryRepository
{
    protected readonly AppDbContext _dbContext;
    /// <summary>
    /// The product repository serves both stock level and history queries; the product type and
    /// tracking type repositories are read only by GetStockLevelsAsync.
    /// </summary>
    protected readonly IProductRepository _productRepository;
    protected readonly IProductTypeRepository _productTypeRepository;
    protected readonly IStockTrackingTypeRepository _stockTrackingTypeRepository;

    public DBInventoryRepository(AppDbContext dbContext, IProductRepository productRepository,
        IProductTypeRepository productTypeRepository, IStockTrackingTypeRepository stockTrackingTypeRepository)
    {
        _dbContext = dbContext;
        _productRepository = productRepository;
        _productTypeRepository = productTypeRepository;
        _stockTrackingTypeRepository = stockTrackingTypeRepository;
    }
    
    /// <summary>
    /// Holds the filters shared by both allocation tables and both sides. LocationId is left to
    /// BuildStockQuery because its column depends on the side, and StartDate is not applied here at
    /// all.
    /// </summary>
    private IQueryable<T> ApplyFilters<T>(
        IQueryable<T> query,
        InventoryFilter filter) where T : class, IAllocationEntity
    {
        // GetStockLevelsAsync may pass a null filter, which leaves the query unfiltered.
        if (filter == null)
            return query;

        if (filter.EndDate.HasValue)
           query = query.Where(dla => dla.Document!.Date.Date <= filter.EndDate.Value.Date);
      
        if (filter.ProductId.HasValue)
            query = query.Where(dla => dla.ProductId == filter.ProductId);
        
        if (filter.ProductTypeId.HasValue)
            query = query.Where(dla => dla.Product!.ProductTypeId == filter.ProductTypeId);
        
        if (filter.HandlingUnitId.HasValue)
            query = query.Where(dla => dla.DestinationHandlingUnitId == filter.HandlingUnitId);
        
        // A lot code matches as a substring, and rows without a lot or lot code are excluded.
        if(!string.IsNullOrWhiteSpace(filter.LotCode))
            query = query.Where(dla => dla.Lot != null && dla.Lot.Code != null
                                       && dla.Lot.Code.Contains(filter.LotCode));

        return query;
    }

    /// <summary>
    /// isOrigin picks the side of each allocation and isPM inverts it. Traced: document line origin
    /// gives -q, Out, origin handling unit, Inv. Document line destination gives +q, In,
    /// destination handling unit, Inv. Packaging origin gives +q, In, destination handling unit,
    /// Stat. Packaging destination gives -q, Out, origin handling unit, Inv.
    /// </summary>
    private IQueryable<MovementProjection> BuildStockQuery<T>(
        IQueryable<T> query,
        InventoryFilter filter,
        bool isOrigin,
        bool isPM) where T : class, IAllocationEntity
    {
        var filteredQuery = ApplyFilters(query, filter);
        
        // Origin rows need a matching mapping with MovesStockOut and destination rows need one
        // with MovesStockIn, so one allocation can count on one side and not the other.
        filteredQuery = filteredQuery.Where(dla => dla.Document!.DocumentType!.DocumentTypeDocumentStatusMappings.Any(
            mapping => mapping.DocumentStatusId == dla.Document!.DocumentStatus!.Id &&
            (isOrigin ? mapping.MovesStockOut : mapping.MovesStockIn)
        ));
        
        // The location is matched on the side being built, so a transfer from A to B filtered to A
        // yields only the origin row at A.
        if(filter != null && filter.LocationId.HasValue)
            filteredQuery = filteredQuery.Where(dla => (isOrigin ? dla.OriginLocationId : dla.DestinationLocationId) == filter.LocationId);

        // DocumentId, ProductId, UOMId and the chosen location are read through Value, so each is
        // expected to be set on every row that reaches this projection.
        return filteredQuery.Select(dla =>
            new MovementProjection()
            {
                DocumentId = dla.DocumentId!.Value,
                ProductId = dla.ProductId!.Value,
                
                HandlingUnitId = isOrigin ? 
                    (isPM ? 
                        dla.DestinationHandlingUnitId: 
                        dla.OriginHandlingUnitId) : 
                    (isPM ? 
                        dla.OriginHandlingUnitId : 
                        dla.DestinationHandlingUnitId),
                
                LotId = dla.LotId,
                
                LocationId = (isOrigin ? dla.OriginLocationId: dla.DestinationLocationId)!.Value,
                
                Quantity = isOrigin ? 
                    (isPM ? 
                        dla.Quantity: 
                        -dla.Quantity) : 
                    (isPM ? 
                        -dla.Quantity : 
                        dla.Quantity),
                
                UOMId = dla.UOMId!.Value,
                
                UOMFactor = dla.UOMFactor,
                
                Date = dla.Document!.Date,
                
                Direction = isOrigin ?
                    (isPM ? 
                        "In": 
                        "Out") : 
                    (isPM ? 
                        "Out" : 
                        "In"),
                
                Type = isOrigin ?
                    (isPM ? 
                        "Stat": 
                        "Inv") : 
                    (isPM ? 
                        "Inv" : 
                        "Inv")
            });
    }

    /// <summary>
    /// Concat keeps duplicate rows, which the later sums need, because two identical movements must
    /// both count. Each allocation can appear twice, once per side, so a move of 5 from A to B nets
    /// -5 at A and +5 at B.
    /// </summary>
    private IQueryable<MovementProjection> BuildMovementQuery(InventoryFilter filter)
    {
        var dlaAdditions = BuildStockQuery(_dbContext.DocumentLineAllocations.AsNoTracking(), 
            filter, isOrigin: true, isPM: false);
        
        var pmAdditions = BuildStockQuery(_dbContext.PackagingMaterialAllocations.AsNoTracking(), 
            filter, isOrigin: true, isPM: true);
        
        var dlaWithdrawals = BuildStockQuery(_dbContext.DocumentLineAllocations.AsNoTracking(), 
            filter, isOrigin: false, isPM: false);
        
        var pmWithdrawals = BuildStockQuery(_dbContext.PackagingMaterialAllocations.AsNoTracking(), 
            filter, isOrigin: false, isPM: true);
        
        return dlaAdditions
            .Concat(pmAdditions)
            .Concat(dlaWithdrawals)
            .Concat(pmWithdrawals);
    }

    /// <summary>
    /// One signed movement row. Direction is In or Out and Type is Inv or Stat, as set by
    /// BuildStockQuery.
    /// </summary>
    private class MovementProjection
    {
        public Guid DocumentId { get; set; }
        public Guid ProductId { get; set; }
        public Guid? HandlingUnitId { get; set; }
        public Guid? LotId { get; set; }
        public Guid LocationId { get; set; }
        public double Quantity { get; set; }
        public Guid UOMId { get; set; }
        public double UOMFactor { get; set; }
        public DateTime Date { get; set; }
        public required string Direction { get; set; }
        public required string Type { get; set; }
    }


    //public stuff
    /// <summary>
    /// Optimized stock levels query using projection and server-side grouping
    /// </summary>
    public async Task<List<StockLevel>> GetStockLevelsAsync(InventoryFilter? filter = null)
    {
        // These two lists drive both the product type query below and the final in-memory filter.
        var trackBatches = await _stockTrackingTypeRepository
            .ListAsync(st => st.HasBatchNumber == true);
        
        var trackPallets = await _stockTrackingTypeRepository
            .ListAsync(st => st.HasLPN == true);

        var productTypes = await _productTypeRepository
            .ListAsync(
                pt => trackBatches.Select(st => st.Id).Contains(pt.StockTrackingTypeId) ||
                      trackPallets.Select(st => st.Id).Contains(pt.StockTrackingTypeId)
            );
        
        // Without a ProductId filter every product is loaded. With one, the requested product plus
        // all products of batch- or pallet-tracked types are loaded.
        var products = await _productRepository.ListAsync(
            p => filter == null || 
                 filter.ProductId == null || 
                 p.Id == filter.ProductId.Value ||
                 productTypes.Select(pt => pt.Id).Contains(p.ProductTypeId)
        );

        // The grouping that follows drops Date, Direction and DocumentId from the key, so a row is
        // the net quantity per product, handling unit, lot, location, UOM and Type. Quantities
        // stay in that UOM, and rows netting to zero are kept.
        var movementQuery = BuildMovementQuery(filter);
        
        // Project, group and sum on server
        var stockLevels = await movementQuery
            .GroupBy(x => new { x.ProductId, x.HandlingUnitId, x.LotId, x.LocationId, x.UOMId, x.Type })
            .Select(g => new StockLevel
            {
                ProductId = g.Key.ProductId,
                HandlingUnitId = g.Key.HandlingUnitId,
                LotId = g.Key.LotId,
                LocationId = g.Key.LocationId,
                UOMId = g.Key.UOMId,
                Type = g.Key.Type,
                Quantity = g.Sum(x => x.Quantity),
                UOMFactor = g.Max(x => x.UOMFactor) // Pega o fator em MySQL não joga erro -> MAX()
            })
            .ToListAsync();

        // Returns at once when no movement matched, skipping the lookups and filters below.
        if (stockLevels.Count < 1)
            return stockLevels;

        var includedProductIds = stockLevels
            .Select(sl => sl.ProductId)
            .Distinct()
            .ToList();

        // The indexer used below relies on every stock level's product being in this dictionary.
        // Without a ProductId filter all products were loaded, and with one the movement rows
        // carry only that product, which the product query also loads.
        var includedProducts = products.Where(p => includedProductIds.Contains(p.Id!.Value))
            .ToDictionary(p => p.Id!.Value, p => p); // Dict para acesso O(1)
        var includedProductTypeIds = includedProducts
            .Values
            .Select(p => p.ProductTypeId)
            .Distinct()
            .ToList();

        // Products whose type tracks neither batches nor pallets have no entry here. The in-memory
        // filter that follows checks the handling unit against the grouped key and, when a lot
        // code is given, drops rows without a lot.
        var includedProductTypes = productTypes
            .Where(p => includedProductTypeIds.Contains(p.Id!.Value))
            .ToDictionary(p => p.Id!.Value, p => p); // Dict para acesso O(1)
        
        // Tratar níveis de estoque em excesso dado os filtros
        if (filter != null)
            stockLevels = stockLevels.Where(sl =>
                (filter.HandlingUnitId == null || sl.HandlingUnitId == filter.HandlingUnitId) &&
                (filter.LotCode == null || sl.LotId != null)
                ).ToList();
        
        // Rows of batch-tracked types are kept as they are. Rows of pallet-tracked types are kept
        // only when they sit on a handling unit. Rows whose product type tracks neither are left
        // out first, since their type is not in the lists loaded above.
        stockLevels = stockLevels
            .Where(sl => includedProductTypes.ContainsKey(includedProducts[sl.ProductId].ProductTypeId))
            .ToList();
        // A row of a type that tracks both batches and pallets is in both halves, and Union keeps
        // it once. Batch-tracked rows come first, then pallet-only rows.
        stockLevels = stockLevels
            .Where(sl => trackBatches.Select(tb => tb.Id).Contains(
                includedProductTypes[includedProducts[sl.ProductId].ProductTypeId].StockTrackingTypeId
            ))
            .Union(
                stockLevels
                    .Where(sl => trackPallets.Select(tp => tp.Id).Contains(
                        includedProductTypes[includedProducts[sl.ProductId].ProductTypeId].StockTrackingTypeId
                    ))
                    .Where(sl => sl.HandlingUnitId != null)
            ).ToList();
        
        // Each row's quantity is in its own UOM, with UOMFactor carried along for any conversion
        // by the caller.
        return stockLevels;
    }

    /// <summary>
    /// Stock levels include rows that net to zero, so a handling unit that entered and fully left
    /// the location is still returned.
    /// </summary>
    public async Task<List<HandlingUnit>> GetHandlingUnitsInLocationAsync(Guid locationId, Guid? productTypeId = null,
        string[]? includes = null)
    {
        var stockLevels = await GetStockLevelsAsync(new InventoryFilter()
        {
            LocationId = locationId,
            ProductTypeId = productTypeId
        }); 
        
        var handlingUnitIds = stockLevels
            .Select(sl => sl.HandlingUnitId)
            .Distinct()
            .ToList();
        
        var locationHandlingUnitsQuery = _dbContext
            .HandlingUnits
            .AsNoTracking()
            .Where(entity => handlingUnitIds.Contains(entity.Id!.Value));
        
        if (includes != null)
        {
            // Each name is added as an Include path, so it must name a navigation of HandlingUnit
            // or EF Core throws when the query runs.
            foreach (string table in includes)
            {
                locationHandlingUnitsQuery = locationHandlingUnitsQuery.Include(table);
            }
        }
        
        // Results are ordered by LabelCode after all includes are applied.
        locationHandlingUnitsQuery = locationHandlingUnitsQuery
            .OrderBy(entity => entity.LabelCode);
        
        return await locationHandlingUnitsQuery.ToListAsync();
    }

    /// <summary>
    /// Optimized stock history query using projection and server-side grouping
    /// </summary>
    public async Task<List<StockMovement>> GetStockHistoryAsync(Guid productId, InventoryFilter? filter = null)
    {
        var product = await _productRepository.GetAsync(productId);
        
        double uomFactor = product!.UOM!.Factor;

        // Build main query for displayed range with projection
        var historyFilter = filter == null
            ? new InventoryFilter() { ProductId = productId }
            : new InventoryFilter()
            {
                ProductId = productId,
                EndDate = filter.EndDate,
                StartDate = filter.StartDate,
                HandlingUnitId = filter.HandlingUnitId,
                LotCode = filter.LotCode,
                LocationId = filter.LocationId
            };
        
        // ProductId is forced to productId, while ProductTypeId, Skip and Take are not copied.
        // StartDate is copied, but ApplyFilters ignores it, so earlier movements are loaded too
        // and skipped in memory below.
        var historyMovementQuery = BuildMovementQuery(historyFilter);
        
        // The key keeps DocumentId, Date and Direction, giving one row per document, side and
        // position. Two allocations of 5 and 3 in one document into the same spot sum to 8. A move
        // within one location yields separate Out and In rows, since Direction differs. Rows
        // summing to zero are dropped, and rows are ordered by Date only.
        var stockMovements = await historyMovementQuery
            .GroupBy(x => new { 
                x.DocumentId,
                x.ProductId, 
                x.HandlingUnitId, 
                x.LotId, 
                x.LocationId, 
                x.UOMId, 
                x.UOMFactor, 
                x.Date,
                x.Direction,
                x.Type
            })
            .Select(g => new StockMovement
            {
                DocumentId = g.Key.DocumentId,
                ProductId = g.Key.ProductId,
                HandlingUnitId = g.Key.HandlingUnitId,
                LotId = g.Key.LotId,
                LocationId = g.Key.LocationId,
                UOMId = g.Key.UOMId,
                UOMFactor = g.Key.UOMFactor,
                Date = g.Key.Date,
                Direction = g.Key.Direction,
                Type = g.Key.Type,
                Quantity = g.Sum(x => x.Quantity)
            })
            .Where(x => x.Quantity != 0)
            .OrderBy(x => x.Date)
            .ToListAsync();
        
        // Movements dated before StartDate are passed over, then Skip and Take page the rest.
        int firstVisibleIndex = filter?.StartDate == null ? 0 : FindStartIndex(stockMovements, filter.StartDate.Value);

        // Traced: with 50 movements, a start index of 10, Skip 20 and no Take, 40 remain and 20
        // are taken, returning items 30 to 49.
        int remainingVisibleCount = stockMovements.Count - firstVisibleIndex;
        int skipCount = filter?.Skip ?? 0;
        
        // If Skip exceeds the remaining count this goes negative, and Take then returns an empty
        // list.
        int takeCount = filter?.Take == null ? remainingVisibleCount - skipCount : filter.Take.Value;

        return stockMovements.Skip(firstVisibleIndex + skipCount).Take(takeCount).ToList();
    }

    /// <summary>
    /// Runs a lower-bound binary search, so the list must be sorted by Date ascending, as
    /// GetStockHistoryAsync orders it. Only date parts are compared. For dates 1, 3, 3, 5 and start
    /// 3 it returns 1. It returns 0 for an empty list and Count when every date is earlier.
    /// </summary>
    private int FindStartIndex(List<StockMovement> list, DateTime startDate)
    {
        int index = 0;
        int high = list.Count - 1;

        while (index <= high)
        {
            int mid = (index + high) / 2;
            if (list[mid].Date.Date < startDate.Date)
            {
                index = mid + 1;
            }
            else
            {
                high = mid - 1;
            }
        }

        return index; // index is the first >= startDate
    }
    
    /// <summary>
    /// Computes concise stock balance
    /// </summary>
    public async Task<StockBalance> GetStockBalanceAsync(Guid productId)
    {
        // Additions
        double stockIn = await _dbContext
            .DocumentLineAllocations
            .AsNoTracking()
            .Where(dla => dla.ProductId == productId)
            .Where(dla => dla.Document != null && dla.Document.DocumentStatus != null)
            .Where(dla => dla.DestinationLocationId != null && dla.DestinationLocation!.Type.HasStock)
            .Where(dla => dla.Document!.DocumentType!.DocumentTypeDocumentStatusMappings.Any(
                mapping => mapping.DocumentStatusId == dla.Document!.DocumentStatus!.Id &&
                           mapping.MovesStockIn
            ))
            .SumAsync(dla => dla.Quantity * dla.UOMFactor / dla.Product!.UOM!.Factor);
        
        // Withdrawals
        double stockOut = await _dbContext
            .DocumentLineAllocations
            .AsNoTracking()
            .Where(dla => dla.ProductId == productId)
            .Where(dla => dla.Document != null && dla.Document.DocumentStatus != null)
            .Where(dla => dla.OriginLocationId != null && dla.OriginLocation!.Type.HasStock)
            .Where(dla => dla.Document!.DocumentType!.DocumentTypeDocumentStatusMappings.Any(
                mapping => mapping.DocumentStatusId == dla.Document!.DocumentStatus!.Id &&
                           mapping.MovesStockOut
            ))
            .SumAsync(dla => dla.Quantity * dla.UOMFactor / dla.Product!.UOM!.Factor);
        
        // Each quantity was converted as quantity times the line factor divided by the product's
        // UOM factor, so 2 boxes of factor 12 for a product of factor 1 count as 24. Only
        // locations whose type HasStock count, and packaging material allocations are not included
        // here.
        double onHand = stockIn - stockOut;

        // Outgoing and Incoming sum document lines rather than allocations, chosen by the
        // MovesOutgoing or MovesIncoming flag of the mapping for the current status, with no
        // location check.
        double outgoing = await _dbContext
            .DocumentLines
            .AsNoTracking()
            .Where(dl => dl.ProductId == productId && dl.Document != null && dl.Document.DocumentStatus != null &&
                         dl.Document.DocumentType != null)
            .Where(dla => dla.Document!.DocumentType!.DocumentTypeDocumentStatusMappings.Any(
                mapping => mapping.DocumentStatusId == dla.Document!.DocumentStatus!.Id &&
                           (mapping.MovesOutgoing)
            ))
            .SumAsync(dl => dl.Quantity * dl.UOMFactor / dl.Product!.UOM!.Factor);

        double incoming = await _dbContext
            .DocumentLines
            .AsNoTracking()
            .Where(dl => dl.ProductId == productId && dl.Document != null && dl.Document.DocumentStatus != null &&
                         dl.Document.DocumentType != null)
            .Where(dla => dla.Document!.DocumentType!.DocumentTypeDocumentStatusMappings.Any(
                mapping => mapping.DocumentStatusId == dla.Document!.DocumentStatus!.Id &&
                           (mapping.MovesIncoming)
            ))
            .SumAsync(dl => dl.Quantity * dl.UOMFactor / dl.Product!.UOM!.Factor);
        
        // In transit counts lines whose document status code is in_transit and whose mapping for
        // that status moves stock out.
        double inTransit = await _dbContext
            .DocumentLines
            .AsNoTracking()
            .Where(dl => dl.ProductId == productId && dl.Document != null && dl.Document.DocumentStatus != null && dl.Document.DocumentStatus.Code == "in_transit" &&
                         dl.Document.DocumentType != null)
            .Where(dla => dla.Document!.DocumentType!.DocumentTypeDocumentStatusMappings.Any(
                mapping => mapping.DocumentStatusId == dla.Document!.DocumentStatus!.Id &&
                           (mapping.MovesStockOut)
            ))
            .SumAsync(dl => dl.Quantity * dl.UOMFactor / dl.Product!.UOM!.Factor);

        // OnHand comes from allocations, while the other three figures come from document lines.
        return new StockBalance()
        {
            OnHand = onHand,
            Incoming = incoming,
            InTransit = inTransit,
            Outgoing = outgoing
        };
    }
    
    /// <summary>
    /// Products with no qualifying allocation have no key in the result, so callers must treat a
    /// missing key as no recorded stock.
    /// </summary>
    public async Task<Dictionary<Guid, double>> GetCurrentStockForProductsAsync(
        List<Guid> productIds)
    {
        // Destination-side rows add and origin-side rows subtract, both converted to the product's
        // own unit. Concat keeps them all before grouping by product, so receiving 10 and issuing
        // 4 gives 6.
        var stockTotals = await _dbContext
            .DocumentLineAllocations.AsNoTracking()
            .Where(dla => productIds.Contains(dla.ProductId!.Value) && dla.Document != null && dla.Document.DocumentStatus != null)
            .Where(dla => dla.DestinationLocationId != null && dla.DestinationLocation!.Type.HasStock)
            .Where(dla => dla.Document!.DocumentType!.DocumentTypeDocumentStatusMappings.Any(
                mapping => mapping.DocumentStatusId == dla.Document!.DocumentStatus!.Id &&
                           mapping.MovesStockIn)
            ).Select(dla => new
            {
                    ProductId = dla.ProductId,
                    Quantity = dla.Quantity * dla.UOMFactor / dla.Product!.UOM!.Factor,
            })
            .Concat(_dbContext
                .DocumentLineAllocations.AsNoTracking()
                .Where(dla => productIds.Contains(dla.ProductId!.Value) && dla.Document != null && dla.Document.DocumentStatus != null)
                .Where(dla => dla.OriginLocationId != null && dla.OriginLocation!.Type.HasStock)
                .Where(dla => dla.Document!.DocumentType!.DocumentTypeDocumentStatusMappings.Any(
                    mapping => mapping.DocumentStatusId == dla.Document!.DocumentStatus!.Id && 
                               mapping.MovesStockOut)
                ).Select(dla => new
                {
                    ProductId = dla.ProductId,
                    Quantity = -dla.Quantity * dla.UOMFactor / dla.Product!.UOM!.Factor // Negative for outgoing
                })
            ).GroupBy(x => x.ProductId)
            .Select(g => new {ProductId = g.Key, TotalStock = g.Sum(x => x.Quantity)})
            .ToListAsync();

        // ProductId is read through Value, so every grouped key is expected to be set; it always
        // is here, since rows are matched against the given ID list.
        return stockTotals
            .ToDictionary(
                x => x.ProductId!.Value, 
                x => x.TotalStock
            );
    }
}
