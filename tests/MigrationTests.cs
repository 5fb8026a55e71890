/*
 * Each test builds a context through the design-time factory. Two tests check the generated
 * migration scripts for expected statements in order, and one compares the model with the
 * migrations snapshot.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Migrations.SqlServer.Data.Migrations;

namespace Backend.Tests;

/// <summary>
/// Runs part 001's migrations through the SQL Server provider into scripts; no server is needed.
/// </summary>
public class MigrationTests
{
    private static void AssertScriptHolds(string? from, string? to, params string[] statements)
    {
        using var db = new AppDbContextFactory().CreateDbContext([]);
        // A null from starts at an empty database, a null to ends at the last migration, and 0 as
        // the target undoes every migration.
        var script = db.GetService<IMigrator>().GenerateScript(from, to);
        var positions = statements.Select(statement => script.IndexOf(statement, StringComparison.Ordinal)).ToList();

        // A missing statement shows as -1. Positions that are already sorted mean the statements
        // appear in the given order, judged by where each first occurs.
        Assert.DoesNotContain(-1, positions);
        Assert.Equal(positions.Order(), positions);
    }

    [Fact]
    public void UpRunsEveryMigrationInIdOrder() => AssertScriptHolds(null, null,
        "CREATE UNIQUE INDEX [IX_TerminalTypes_Code] ON [TerminalTypes] ([Code])",
        "UPDATE [EggProductionSystems] SET [Name] = N'0 - Organic'",
        "UPDATE [EggGrades] SET [Code] = N'XL'",
        "VALUES (2271, 22,", "(2272, 22,",
        "ALTER TABLE [Suppliers] ADD [SuppliesEggs] bit NOT NULL DEFAULT CAST(0 AS bit)",
        "UPDATE Utility.Screen SET IsActive = 0",
        "ALTER TABLE [DocumentType] ADD [AffectsStock] bit NOT NULL DEFAULT CAST(0 AS bit)");

    [Fact]
    public void DownReversesEveryMigrationInTurn() => AssertScriptHolds("AddAffectsStockToDocumentType", "0",
        "ALTER TABLE [DocumentType] DROP COLUMN [AffectsStock]",
        "UPDATE Utility.Screen SET IsActive = 1",
        "ALTER TABLE [Suppliers] DROP COLUMN [SuppliesEggs]",
        "DELETE FROM [Contentions]", "[Id] = 2271", "[Id] = 2272",
        "UPDATE [EggGrades] SET [Code] = N'1'",
        "UPDATE [EggProductionSystems] SET [Name] = N'Organic'",
        "CREATE INDEX [IX_TerminalTypes_Code] ON [TerminalTypes] ([Code])");

    [Fact]
    public void TheSnapshotMatchesTheModel()
    {
        using var db = new AppDbContextFactory().CreateDbContext([]);

        // Fails when the entities change without a migration that updates the snapshot.
        Assert.False(db.Database.HasPendingModelChanges());
    }
}
