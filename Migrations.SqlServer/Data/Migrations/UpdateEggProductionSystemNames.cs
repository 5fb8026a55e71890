/*
 * Renames the egg production systems with ids 1 to 4 so that each name starts with a number, and
 * Down puts back the plain names.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Migrations.SqlServer.Data.Migrations
{
    /// <inheritdoc />
    public partial class UpdateEggProductionSystemNames : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Rows of keyValues and values pair up by position, so id 1 becomes 0 - Organic and id
            // 4 becomes 3 - Cage.
            migrationBuilder.UpdateData(
                table: "EggProductionSystems",
                keyColumns: new[] { "Id" },
                keyColumnTypes: new[] { "int" },
                keyValues: new object[,] { { 1 }, { 2 }, { 3 }, { 4 } },
                columns: new[] { "Name" },
                columnTypes: new[] { "nvarchar(max)" },
                values: new object[,] { { "0 - Organic" }, { "1 - Free range" }, { "2 - Barn" }, { "3 - Cage" } });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Down lists the same ids in the same order, so each row gets back its own old name.
            migrationBuilder.UpdateData(
                table: "EggProductionSystems",
                keyColumns: new[] { "Id" },
                keyColumnTypes: new[] { "int" },
                keyValues: new object[,] { { 1 }, { 2 }, { 3 }, { 4 } },
                columns: new[] { "Name" },
                columnTypes: new[] { "nvarchar(max)" },
                values: new object[,] { { "Organic" }, { "Free range" }, { "Barn" }, { "Cage" } });
        }
    }
}
