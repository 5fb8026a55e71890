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
        /// <summary>
        /// EF Core creates migrations through a public parameterless constructor, so this one must
        /// stay public and take no arguments.
        /// </summary>
        public FixCodeUniqueIndexInTerminalType()
        {
        }
    }
}
