using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Shared.Data.DbContexts;

#nullable disable

namespace Migrations.SqlServer.Data.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20250603101500_AddAffectsStockToDocumentType")]
    public partial class AddAffectsStockToDocumentType : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is NOT NULL, so SQL Server needs a default to add it to a table that
            // already has rows. Every existing document type starts out with AffectsStock false.
            migrationBuilder.AddColumn<bool>(
                name: "AffectsStock",
                table: "DocumentType",
                type: "bit",
                nullable: false,
                defaultValue: false);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column loses every AffectsStock value. Applying Up again sets them all
            // back to false.
            migrationBuilder.DropColumn(
                name: "AffectsStock",
                table: "DocumentType");
        }
    }
}
