namespace Migrations.SqlServer.Data.Migrations;

/// <summary>
/// A named piece of SQL that a migration runs as it is given.
/// </summary>
public class SqlScript
{
    public SqlScript(string name)
    {
        Name = name;
    }

    public string Name { get; }
    public string Sql { get; set; } = "";

    /// <summary>Whether the script may also run on customer databases.</summary>
    public bool AllowForCustomerDatabases { get; set; }
}
