/*
 * Lists the stock tracking types that match a predicate.
 */
using System.Linq.Expressions;
using Shared.Data.Entities;

namespace Shared.DB.Interfaces;

public interface IStockTrackingTypeRepository
{
    Task<List<StockTrackingType>> ListAsync(Expression<Func<StockTrackingType, bool>> predicate);
}
