/*
 * Lists the product types that match a predicate.
 */
using System.Linq.Expressions;
using Shared.Data.Entities;

namespace Shared.DB.Interfaces;

public interface IProductTypeRepository
{
    Task<List<ProductType>> ListAsync(Expression<Func<ProductType, bool>> predicate);
}
