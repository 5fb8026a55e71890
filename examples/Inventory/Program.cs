// Prints the inventory of one product and one location from a MariaDB database.
// Usage: dotnet run --project examples/Inventory -- <productId> <locationId> [connection string]
using System.Text.Json;
using Microsoft.EntityFrameworkCore;
using Shared.Data.DbContexts;
using Shared.Data.Filters;
using Shared.DB.Repositories;

// A missing argument or an id that is not a GUID throws here, before any database work.
var productId = Guid.Parse(args[0]);
var locationId = Guid.Parse(args[1]);
var connection = args.Length > 2 ? args[2] : "Server=localhost;User=inventory;Password=inventory;Database=inventory";

using var db = new AppDbContext(new DbContextOptionsBuilder<AppDbContext>()
    .UseMySql(connection, new MariaDbServerVersion("10.11")).Options);
// Builds the tables from the model, not from the SQL Server migrations.
db.Database.EnsureCreated();
// All the repositories share one context, so each call below finishes before the next one starts,
// because a DbContext runs one operation at a time.
var repository = new DBInventoryRepository(db, new DBProductRepository(db),
    new DBProductTypeRepository(db), new DBStockTrackingTypeRepository(db));

void Print(string title, object value) => Console.WriteLine($"{title}: {JsonSerializer.Serialize(value)}");

Print("Stock levels", await repository.GetStockLevelsAsync(new InventoryFilter { ProductId = productId }));
Print("Handling units in the location", await repository.GetHandlingUnitsInLocationAsync(locationId));
Print("Stock history", await repository.GetStockHistoryAsync(productId));
Print("Stock balance", await repository.GetStockBalanceAsync(productId));
Print("Current stock", await repository.GetCurrentStockForProductsAsync([productId]));
