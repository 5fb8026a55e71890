/*
 * Migrates the TerminalTypes table so that its Code index enforces uniqueness, by dropping the
 * index and recreating it under the same name; Down reverses this back to a non-unique index.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Shared.Data.DbContexts;

#nullable disable

namespace Migrations.SqlServer.Data.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20250414125947_FixCodeUniqueIndexInTerminalType")]
    public partial class FixCodeUniqueIndexInTerminalType : Migration
    {
        public FixCodeUniqueIndexInTerminalType()
        {
        }

        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The old index must be dropped first, because another index with the same name on the
            // same table cannot be created alongside it.
            migrationBuilder.DropIndex(
                name: "IX_TerminalTypes_Code",
                table: "TerminalTypes");

            // On SQL Server, building a unique index fails if existing rows already share a Code
            // value.
            migrationBuilder.CreateIndex(
                name: "IX_TerminalTypes_Code",
                table: "TerminalTypes",
                column: "Code",
                unique: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropIndex(
                name: "IX_TerminalTypes_Code",
                table: "TerminalTypes");

            // After rollback, duplicate Code values are accepted again.
            migrationBuilder.CreateIndex(
                name: "IX_TerminalTypes_Code",
                table: "TerminalTypes",
                column: "Code",
                unique: false);
        }
    }
}
