using Microsoft.EntityFrameworkCore.Migrations;

namespace Migrations.SqlServer.Data.Migrations;

/// <summary>
/// Lets a migration call Sql(migrationBuilder, script); the project imports it statically.
/// </summary>
public static class SqlScripts
{
    /// <summary>Hands the script's SQL to the migration unchanged.</summary>
    public static void Sql(MigrationBuilder migrationBuilder, SqlScript script)
    {
        migrationBuilder.Sql(script.Sql);
    }
}
