using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore;
using Shared.Data.DbContexts;

namespace Shared.DB.Repositories;

/// <summary>
/// Lists the entities of one set that match a predicate, without tracking them.
/// </summary>
public class DBRepository<T> where T : class
{
    protected readonly AppDbContext _dbContext;

    public DBRepository(AppDbContext dbContext)
    {
        _dbContext = dbContext;
    }

    public Task<List<T>> ListAsync(Expression<Func<T, bool>> predicate)
    {
        return _dbContext.Set<T>().AsNoTracking().Where(predicate).ToListAsync();
    }
}
