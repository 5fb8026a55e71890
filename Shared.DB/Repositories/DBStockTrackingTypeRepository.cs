/*
 * Lists stock tracking types through DBRepository's untracked predicate query and adds nothing of
 * its own.
 */
using Shared.Data.DbContexts;
using Shared.Data.Entities;
using Shared.DB.Interfaces;

namespace Shared.DB.Repositories;

public class DBStockTrackingTypeRepository : DBRepository<StockTrackingType>, IStockTrackingTypeRepository
{
    public DBStockTrackingTypeRepository(AppDbContext dbContext) : base(dbContext)
    {
    }
}
