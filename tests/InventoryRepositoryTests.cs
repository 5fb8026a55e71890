/*
 * Checks the inventory repository against its own MariaDB database. Each test adds data, saves it
 * once and compares the answer with values worked out by hand. Levels are compared as Describe
 * strings, with a dash where there is no handling unit or lot.
 */
using Shared.Data.Entities;
using Shared.Data.Filters;

namespace Backend.Tests;

public class InventoryRepositoryTests
{
    [Fact]
    public async Task StockLevelsAreNetPerProductLocationLotAndType()
    {
        using var db = new InventoryDb();
        var p = db.Product("P", db.Batch);
        var lot = db.Add(new Lot { Code = "L1" }, "L1");
        db.Move(db.Document(db.Received, 1), p, 10, null, db.A, lot);
        db.Move(db.Document(db.Posted, 2), p, 4, db.A, db.B, lot);
        db.Move(db.Document(db.Posted, 2), p, 1, db.A, db.B);
        db.Db.SaveChanges();

        // Lot L1 gets 10 in A and then moves 4 to B, leaving 6 and 4. The move of 1 with no lot
        // leaves A at -1, so negative levels stay.
        Assert.Equal(["P A - - Inv -1", "P A - L1 Inv 6", "P B - - Inv 1", "P B - L1 Inv 4"],
            db.Describe(await db.Repository.GetStockLevelsAsync()));
    }

    [Fact]
    public async Task StockLevelFiltersNarrowTheRows()
    {
        using var db = new InventoryDb();
        var p = db.Product("P", db.Batch);
        var q = db.Product("Q", db.Batch);
        var lot = db.Add(new Lot { Code = "LOT-A12" }, "A12");
        var unit = db.Add(new HandlingUnit { LabelCode = "H" }, "H");
        db.Move(db.Document(db.Received, 1), p, 10, null, db.A, lot);
        db.Move(db.Document(db.Posted, 2), p, 4, db.A, db.B, lot);
        db.Move(db.Document(db.Received, 1), q, 3, null, db.B, db.Add(new Lot { Code = "B7" }, "B7"), unit);
        db.Db.SaveChanges();
        async Task<List<string>> Levels(InventoryFilter filter) =>
            db.Describe(await db.Repository.GetStockLevelsAsync(filter));

        // An EndDate of 1 January keeps that afternoon's documents and drops day 2's move, so A
        // still holds all 10.
        Assert.Equal(["P A - A12 Inv 10", "Q B H B7 Inv 3"], await Levels(new() { EndDate = new DateTime(2025, 1, 1) }));
        Assert.Equal(["Q B H B7 Inv 3"], await Levels(new() { ProductId = q.Id }));
        // Only P has this product type.
        Assert.Equal(["P A - A12 Inv 6", "P B - A12 Inv 4"], await Levels(new() { ProductTypeId = p.ProductTypeId }));
        Assert.Equal(["Q B H B7 Inv 3"], await Levels(new() { HandlingUnitId = unit.Id }));
        // A1 matches inside LOT-A12, so part of a code is enough, and Q's lot B7 does not match.
        Assert.Equal(["P A - A12 Inv 6", "P B - A12 Inv 4"], await Levels(new() { LotCode = "A1" }));
        Assert.Equal(["P B - A12 Inv 4", "Q B H B7 Inv 3"], await Levels(new() { LocationId = db.B.Id }));
    }

    [Fact]
    public async Task StockLevelsKeepBatchStockAndPalletStockOnHandlingUnitsOnly()
    {
        using var db = new InventoryDb();
        var receipt = db.Document(db.Received, 1);
        db.Move(receipt, db.Product("P", db.Batch), 1, null, db.A);
        var r = db.Product("R", db.Pallet);
        db.Move(receipt, r, 5, null, db.A, unit: db.Add(new HandlingUnit { LabelCode = "H" }, "H"));
        db.Move(receipt, r, 2, null, db.A);
        // Stock of a type that tracks neither is left out, not looked up.
        db.Move(receipt, db.Product("U", db.Untracked), 7, null, db.A);
        db.Db.SaveChanges();

        // Batch product P keeps a row with no lot. Pallet product R keeps only the 5 on H and
        // drops the 2 on no handling unit.
        Assert.Equal(["P A - - Inv 1", "R A H - Inv 5"], db.Describe(await db.Repository.GetStockLevelsAsync()));
    }

    [Fact]
    public async Task HandlingUnitsInALocationComeByLabelCodeWithIncludes()
    {
        using var db = new InventoryDb();
        var r = db.Product("R", db.Pallet);
        var receipt = db.Document(db.Received, 1);
        foreach (var (label, location) in new[] { ("HU-2", db.A), ("HU-3", db.B), ("HU-1", db.A) })
            db.Move(receipt, r, 1, null, location, unit: db.Add(new HandlingUnit { LabelCode = label, Product = r }));
        db.Db.SaveChanges();

        var units = await db.Repository.GetHandlingUnitsInLocationAsync(db.A.Id!.Value, includes: ["Product"]);

        // HU-3 is in B, and the two units in A come sorted by label code, not in the order they
        // were added.
        Assert.Equal(["HU-1", "HU-2"], units.Select(u => u.LabelCode));
        Assert.All(units, u => Assert.Equal(r.Id, u.Product?.Id));
    }

    [Fact]
    public async Task StockHistoryHasOneMovementPerDocumentFromTheStartDate()
    {
        using var db = new InventoryDb();
        var p = db.Product("P", db.Batch);
        db.Move(db.Document(db.Received, 1), p, 10, null, db.A);
        var second = db.Document(db.Received, 2);
        db.Move(second, p, 2, null, db.A);
        db.Move(second, p, 3, null, db.A);
        db.Move(db.Document(db.Received, 3), p, 7, null, db.A);
        db.Db.SaveChanges();
        async Task<List<string>> History(InventoryFilter? filter) =>
            (await db.Repository.GetStockHistoryAsync(p.Id!.Value, filter))
            .Select(m => $"{m.Date.Day} {m.Direction} {m.Quantity}").ToList();

        // Day 2's allocations of 2 and 3 come back as one movement of 5.
        Assert.Equal(["1 In 10", "2 In 5", "3 In 7"], await History(null));
        Assert.Equal(["2 In 5", "3 In 7"], await History(new() { StartDate = new DateTime(2025, 1, 2) }));
        // Skip and Take apply after the start date: of days 2 and 3, skip one and take one.
        Assert.Equal(["3 In 7"], await History(new() { StartDate = new DateTime(2025, 1, 2), Skip = 1, Take = 1 }));
    }

    [Fact]
    public async Task StockBalanceSumsOnHandIncomingOutgoingAndInTransit()
    {
        using var db = new InventoryDb();
        var p = db.Product("P", db.Batch);
        db.Move(db.Document(db.Received, 1), p, 10, null, db.A);
        db.Move(db.Document(db.Posted, 2), p, 4, db.A, db.B);
        var inTransit = db.Document(db.InTransit, 3);
        db.Move(inTransit, p, 2, db.A, db.B);
        foreach (var (document, quantity) in new[] { (inTransit, 2), (db.Document(db.Ordered, 3), 6),
                     (db.Document(db.Picking, 3), 3), (db.Document(db.Draft, 3), 100) })
            db.Add(new DocumentLine { Document = document, Product = p, Quantity = quantity, UOMFactor = 1 });
        db.Db.SaveChanges();

        var balance = await db.Repository.GetStockBalanceAsync(p.Id!.Value);

        // On hand is 10 received, 0 for the posted transfer between stocked locations, and minus 2
        // for the in-transit status, which only takes out, giving 8. The other three come from the
        // ordered, picking and in-transit lines, and the draft line of 100 counts nowhere.
        Assert.Equal((8, 6, 3, 2), (balance.OnHand, balance.Incoming, balance.Outgoing, balance.InTransit));
    }

    [Fact]
    public async Task CurrentStockIsTheNetInBaseUnitsOverStockedLocations()
    {
        using var db = new InventoryDb();
        var p = db.Product("P", db.Batch);
        var q = db.Product("Q", db.Batch);
        db.Move(db.Document(db.Received, 1), p, 10, null, db.A);
        db.Move(db.Document(db.Received, 1), p, 2, null, db.B, factor: 10);
        db.Move(db.Document(db.Posted, 2), p, 4, db.A, db.B);
        db.Move(db.Document(db.Posted, 2), p, 5, db.A, db.Customer);
        db.Db.SaveChanges();

        var stock = await db.Repository.GetCurrentStockForProductsAsync([p.Id!.Value, q.Id!.Value]);

        // 10 in A plus 2 at factor 10 in B gives 30. The move from A to B nets to 0, and the 5
        // sent to Customer leave A without adding anywhere, so 25. Q gets no key.
        Assert.Equal(new Dictionary<Guid, double> { [p.Id.Value] = 25 }, stock);
    }

    [Fact]
    public async Task StatusesNotMappedToMoveStockCountForNothing()
    {
        using var db = new InventoryDb();
        var p = db.Product("P", db.Batch);
        db.Move(db.Document(db.Draft, 1), p, 10, null, db.A);
        db.Move(db.Document(db.Draft, 1), p, 3, db.A, db.B);
        db.Db.SaveChanges();

        // Draft has no movement flags, so both saved allocations count for nothing.
        Assert.Empty(await db.Repository.GetStockLevelsAsync());
        Assert.Empty(await db.Repository.GetCurrentStockForProductsAsync([p.Id!.Value]));
        Assert.Equal(0, (await db.Repository.GetStockBalanceAsync(p.Id.Value)).OnHand);
    }

    [Fact]
    public async Task PackagingMaterialAllocationsAreMirrored()
    {
        using var db = new InventoryDb();
        var allocation = db.Move(db.Document(db.Posted, 1), db.Product("P", db.Batch), 3, db.A, db.B,
            allocation: new PackagingMaterialAllocation());
        // Move left both units null, and different units on each side show which side each one
        // ends up on.
        allocation.OriginHandlingUnitId = db.Add(new HandlingUnit(), "H1").Id;
        allocation.DestinationHandlingUnitId = db.Add(new HandlingUnit(), "H2").Id;
        db.Db.SaveChanges();

        // B, the destination, loses 3 on origin unit H1 as Inv, and A, the origin, gains 3 on
        // destination unit H2 as Stat.
        Assert.Equal(["P A H2 - Stat 3", "P B H1 - Inv -3"], db.Describe(await db.Repository.GetStockLevelsAsync()));
    }
}
