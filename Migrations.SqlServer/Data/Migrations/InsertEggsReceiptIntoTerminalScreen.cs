/*
 * Adds two screen entries to the Contentions table as an Entity Framework Core migration, and
 * removes them again on rollback. Up inserts both rows with fixed Ids, and Down deletes the rows
 * by those same Ids, so the two methods must keep matching Id values.
 */
#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Migrations.SqlServer.Data.Migrations;

using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Shared.Data.DbContexts;

[DbContext(typeof(AppDbContext))]
[Migration("20250416090754_InsertEggsReceiptIntoTerminalScreen")]
public partial class InsertEggsReceiptIntoTerminalScreen : Migration
{
    /// <inheritdoc />
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // Each inner array is one row, and its values follow the order of the columns list, for
        // example Id first and UniqueId last. Passing columnTypes gives the SQL types directly
        // instead of taking them from the model. In each row, the Key value and the Value inside
        // the Model and Tag JSON repeat the DiscriminatedType string.
        migrationBuilder.InsertData(
            table: "Contentions",
            columns: new[] { "Id", "BaseTypeId", "Description", "DiscriminatedType", "EstablishedAt", "Key", "Model", "Modified", "ModifiedBy", "Name", "Note", "Order", "Tag", "TenantCode", "UniqueId" },
            columnTypes: new[] { "int", "int", "nvarchar(max)", "nvarchar(max)", "datetimeoffset", "nvarchar(max)", "nvarchar(max)", "datetimeoffset", "nvarchar(max)", "nvarchar(max)", "nvarchar(max)", "int", "nvarchar(max)", "nvarchar(max)", "nvarchar(36)" },
            values: new object[,]
            {
                { 2271, 22, "List eggs wastages", "Common.List.EggsWastage.Screen", new DateTimeOffset(new DateTime(2025, 3, 21, 0, 0, 0, 0, DateTimeKind.Unspecified).AddTicks(1009), new TimeSpan(0, 0, 0, 0, 0)), "Common.List.EggsWastage.Screen", "{\"Language\":\"en-US\",\"Title\":\"List eggs wastages\",\"Icon\":\"fal fa-mobile\",\"Value\":\"Common.List.EggsWastage.Screen\"}", new DateTimeOffset(new DateTime(2025, 4, 16, 9, 7, 54, 454, DateTimeKind.Unspecified).AddTicks(9539), new TimeSpan(0, 0, 0, 0, 0)), "SYSTEM", "B00402 - 02 - EggsWastage", null, 153, "{\"Value\":\"Common.List.EggsWastage.Screen\"}", "BACKOFFICEDEV", "01954e38-fa86-7000-8fb9-e085732e4300" },
                { 2272, 22, "List eggs waste in preparation rooms", "Common.List.EggReceipt.Canal.Screen", new DateTimeOffset(new DateTime(2025, 3, 21, 0, 0, 0, 0, DateTimeKind.Unspecified).AddTicks(1009), new TimeSpan(0, 0, 0, 0, 0)), "Common.List.EggReceipt.Canal.Screen", "{\"Language\":\"en-US\",\"Title\":\"List eggs wast\",\"Icon\":\"fal fa-mobile\",\"Value\":\"Common.List.EggReceipt.Canal.Screen\"}", new DateTimeOffset(new DateTime(2025, 4, 16, 9, 7, 54, 454, DateTimeKind.Unspecified).AddTicks(9541), new TimeSpan(0, 0, 0, 0, 0)), "SYSTEM", "B0040302-025 - EggReceiptCanal", null, 78, "{\"Value\":\"Common.List.EggReceipt.Canal.Screen\"}", "BACKOFFICEDEV", "01954e38-fa86-7000-8fb9-e085732e4301" }
            });
    }
    
    /// <inheritdoc />
    protected override void Down(MigrationBuilder migrationBuilder)
    {
        // Rows are matched only on Id, so this removes row 2271 even if its other columns were
        // edited after the insert.
        migrationBuilder.DeleteData(
            table: "Contentions",
            keyColumn: "Id",
            keyColumnType: "int",
            keyValue: 2271);

        // Row 2272 needs its own DeleteData call because each call here removes one key value.
        migrationBuilder.DeleteData(
            table: "Contentions",
            keyColumn: "Id",
            keyColumnType: "int",
            keyValue: 2272);
    }
}
