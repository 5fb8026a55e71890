using System.Linq.Expressions;
using Shared.Data.Entities;

namespace Shared.DB.Interfaces;

public interface IProductRepository
{
    Task<List<Product>> ListAsync(Expression<Func<Product, bool>> predicate);

    /// <summary>
    /// Loads the product with its UOM, or null when no product has the id.
    /// </summary>
    Task<Product?> GetAsync(Guid id);
}
