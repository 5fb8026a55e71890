/*
 * Deactivates one row of Utility.Screen, chosen by a fixed ScreenGuid, when the migration is
 * applied, and makes it active again when the migration is rolled back; each direction passes a
 * named SqlScript, with AllowForCustomerDatabases set, to the Sql helper.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Shared.Data.DbContexts;

#nullable disable

namespace Migrations.SqlServer.Data.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20250527091342_MakePackingMaterialTransportTerminalScreenInactive")]
    public partial class MakePackingMaterialTransportTerminalScreenInactive : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The UPDATE touches only rows with this GUID; if none match it changes nothing, and
            // running it again leaves the same state.
            Sql(migrationBuilder,
                new SqlScript("InactivatePackingMaterialTransportTerminalScreen")
                {
                    AllowForCustomerDatabases = true,
                    Sql = "UPDATE Utility.Screen " +
                          "SET IsActive = 0 " +
                          "WHERE ScreenGuid = CAST('C139BE24-95E1-4FAF-8579-00563A08A5BA' AS uniqueidentifier); "
                });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Sets IsActive to 1 rather than to its earlier value, so a screen that was already
            // inactive before Up ends up active after Down.
            Sql(migrationBuilder,
                new SqlScript("ActivatePackingMaterialTransportTerminalScreen")
                {
                    AllowForCustomerDatabases = true,
                    Sql = "UPDATE Utility.Screen " +
                          "SET IsActive = 1 " +
                          "WHERE ScreenGuid = CAST('C139BE24-95E1-4FAF-8579-00563A08A5BA' AS uniqueidentifier); "
                });
        }
    }
}
