using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Design;
using Shared.Data.DbContexts;

namespace Migrations.SqlServer.Data.Migrations;

/// <summary>
/// Creates AppDbContext on SQL Server for dotnet-ef, with this assembly's migrations. The
/// connection string comes from SQLSERVER_CONNECTION, and points at this machine by default.
/// </summary>
public class AppDbContextFactory : IDesignTimeDbContextFactory<AppDbContext>
{
    public AppDbContext CreateDbContext(string[] args)
    {
        var connection = Environment.GetEnvironmentVariable("SQLSERVER_CONNECTION")
                         ?? "Server=localhost;Database=Backend;Trusted_Connection=True;TrustServerCertificate=True";
        return new AppDbContext(new DbContextOptionsBuilder<AppDbContext>()
            .UseSqlServer(connection, sql => sql.MigrationsAssembly(typeof(AppDbContextFactory).Assembly.GetName().Name))
            .Options);
    }
}
