/*
 * Reads products without tracking them; ListAsync comes from DBRepository, and GetAsync returns
 * the first product with the id, with its UOM loaded.
 */
using Microsoft.EntityFrameworkCore;
using Shared.Data.DbContexts;
using Shared.Data.Entities;
using Shared.DB.Interfaces;

namespace Shared.DB.Repositories;

public class DBProductRepository : DBRepository<Product>, IProductRepository
{
    public DBProductRepository(AppDbContext dbContext) : base(dbContext)
    {
    }

    public Task<Product?> GetAsync(Guid id)
    {
        return _dbContext.Products.AsNoTracking().Include(p => p.UOM).FirstOrDefaultAsync(p => p.Id == id);
    }
}
