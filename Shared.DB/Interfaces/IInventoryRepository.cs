/*
 * Answers stock questions: net levels, the handling units at a location, a product's movement
 * history, its balance, and its current stock in base units.
 */
using Shared.Data.Entities;
using Shared.Data.Filters;
using Shared.Data.Models;

namespace Shared.DB.Interfaces;

public interface IInventoryRepository
{
    Task<List<StockLevel>> GetStockLevelsAsync(InventoryFilter? filter = null);
    Task<List<HandlingUnit>> GetHandlingUnitsInLocationAsync(Guid locationId, Guid? productTypeId = null,
        string[]? includes = null);
    Task<List<StockMovement>> GetStockHistoryAsync(Guid productId, InventoryFilter? filter = null);
    Task<StockBalance> GetStockBalanceAsync(Guid productId);
    /// <summary>
    /// The tests expect a product with no counted stock to be missing from the dictionary instead
    /// of mapped to 0.
    /// </summary>
    Task<Dictionary<Guid, double>> GetCurrentStockForProductsAsync(List<Guid> productIds);
}
