using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Shared.Data.DbContexts;
#nullable disable

namespace Migrations.SqlServer.Data.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20250416094415_AddSuppliesEggsToSupplier")]
    public partial class AddSuppliesEggsToSupplier : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // SuppliesEggs is NOT NULL. The default false lets the column be added to a table that
            // already holds suppliers, and every existing supplier starts out as not supplying
            // eggs.
            migrationBuilder.AddColumn<bool>(
                name: "SuppliesEggs",
                table: "Suppliers",
                type: "bit",
                nullable: false,
                defaultValue: false);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Down discards the flag for every supplier. Applying Up again resets them all to
            // false.
            migrationBuilder.DropColumn(
                name: "SuppliesEggs",
                table: "Suppliers");
        }
    }
}
