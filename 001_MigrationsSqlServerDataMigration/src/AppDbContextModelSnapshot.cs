using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Shared.Data.DbContexts;

#nullable disable

namespace Migrations.SqlServer.Data.Migrations
{
    [DbContext(typeof(AppDbContext))]
    internal partial class AppDbContextModelSnapshot : ModelSnapshot
    {
        /// <summary>
        /// Parameterless so EF Core migration tooling can instantiate the snapshot through
        /// reflection.
        /// </summary>
        public AppDbContextModelSnapshot()
        {
        }
    }
}
