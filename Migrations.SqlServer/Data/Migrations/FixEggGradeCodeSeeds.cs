using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Shared.Data.DbContexts;
using Microsoft.EntityFrameworkCore;
namespace Migrations.SqlServer.Data.Migrations {
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20250415140338_FixEggGradeCodeSeeds")]
    public partial class FixEggGradeCodeSeeds : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Each key row pairs with the value row at the same position: Id 1 becomes "S", 2 "M",
            // 3 "L" and 4 "XL". Both arrays must have the same number of rows.
            migrationBuilder.UpdateData(
                table: "EggGrades",
                keyColumns: new[] { "Id" },
                keyColumnTypes: new[] { "int" },
                keyValues: new object[,] { { 1 }, { 2 }, { 3 }, { 4 } },
                columns: new[] { "Code" },
                columnTypes: new[] { "nvarchar(max)" },
                values: new object[,] { { "S" }, { "M" }, { "L" }, { "XL" } });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Down sets each code to its Id as text, so Id 3 becomes "3". It does not read what
            // the codes held before Up.
            migrationBuilder.UpdateData(
                table: "EggGrades",
                keyColumns: new[] { "Id" },
                keyColumnTypes: new[] { "int" },
                keyValues: new object[,] { { 1 }, { 2 }, { 3 }, { 4 } },
                columns: new[] { "Code" },
                columnTypes: new[] { "nvarchar(max)" },
                values: new object[,] { { "1" }, { "2" }, { "3" }, { "4" } });
        }
    }
}
