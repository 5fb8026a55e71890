using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Shared.Data.DbContexts;
using Microsoft.EntityFrameworkCore;
namespace Migrations.SqlServer.Data.Migrations {
    [DbContext(typeof(AppDbContext))]
    [Migration("20250415140338_FixEggGradeCodeSeeds")]
    /// <inheritdoc />
    public partial class FixEggGradeCodeSeeds : Migration
    {
    }
}
