/*
 * Describes to Entity Framework Core the SQL Server model for AppDbContext that the existing
 * migrations have already applied; the migrations tooling compares the current model against it to
 * decide what the next migration must change. BuildModel works in two passes. The first declares
 * each entity's columns, key, indexes and table name. The second wires the foreign-key
 * relationships and navigations between the entities declared in the first. Entities are named by
 * fully qualified strings rather than CLR types, so the snapshot does not depend on the entity
 * classes compiling as they are now. Editing it by hand changes what the next migration assumes
 * already exists in the database.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Shared.Data.DbContexts;

#nullable disable

namespace Migrations.SqlServer.Data.Migrations
{
    [DbContext(typeof(AppDbContext))]
    internal partial class AppDbContextModelSnapshot : ModelSnapshot
    {
        /// <summary>
        /// Parameterless and stateless, so the migrations infrastructure can create the snapshot
        /// without arguments.
        /// </summary>
        public AppDbContextModelSnapshot()
        {
        }

        /// <summary>
        /// Runs when the ModelSnapshot base needs its model; it only records metadata and never
        /// touches the database.
        /// </summary>
        protected override void BuildModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            // 128 is SQL Server's identifier length limit, so EF shortens any generated index or
            // constraint name that would be longer.
            modelBuilder
                .HasAnnotation("ProductVersion", "9.0.23")
                .HasAnnotation("Relational:MaxIdentifierLength", 128);

            // Identity columns apply only to integer keys, and every key in this model is a Guid,
            // so this default changes none of the columns below.
            SqlServerModelBuilderExtensions.UseIdentityColumns(modelBuilder);

            // Date is non-nullable, while both foreign-key columns are nullable, so a document may
            // exist without a status or a type.
            modelBuilder.Entity("Shared.Data.Entities.Document", b =>
                {
                    // ValueGeneratedOnAdd lets EF supply the Guid when the entity is inserted, so
                    // callers need not set it; every entity's Id repeats this pattern.
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    b.Property<DateTime>("Date")
                        .HasColumnType("datetime2");

                    b.Property<Guid?>("DocumentStatusId")
                        .HasColumnType("uniqueidentifier");

                    b.Property<Guid?>("DocumentTypeId")
                        .HasColumnType("uniqueidentifier");

                    // Both indexes below cover foreign-key columns whose relationships are
                    // declared in the second pass.
                    b.HasKey("Id");

                    b.HasIndex("DocumentStatusId");

                    b.HasIndex("DocumentTypeId");

                    // Table names are explicit and mix singular and plural forms; changing one
                    // here or in the entity configuration makes the next migration rename the
                    // table.
                    b.ToTable("Document");
                });

            // A line may exist without a Document or a Product, because both foreign-key columns
            // are nullable.
            modelBuilder.Entity("Shared.Data.Entities.DocumentLine", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    b.Property<Guid?>("DocumentId")
                        .HasColumnType("uniqueidentifier");

                    b.Property<Guid?>("ProductId")
                        .HasColumnType("uniqueidentifier");

                    // SQL Server float is an 8-byte double, matching C# double, so values are
                    // binary approximations: storing 0.1 + 0.2 gives 0.30000000000000004, not 0.3.
                    b.Property<double>("Quantity")
                        .HasColumnType("float");

                    b.Property<double>("UOMFactor")
                        .HasColumnType("float");

                    b.HasKey("Id");

                    b.HasIndex("DocumentId");

                    b.HasIndex("ProductId");

                    b.ToTable("DocumentLines");
                });

            // Records a movement of a quantity from an origin location and handling unit to a
            // destination location and handling unit, tied to a document, product, lot and unit of
            // measure.
            modelBuilder.Entity("Shared.Data.Entities.DocumentLineAllocation", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // Neither handling-unit column gets an index or a relationship anywhere in
                    // this model, so the database does not require them to match a HandlingUnits
                    // row.
                    b.Property<Guid?>("DestinationHandlingUnitId")
                        .HasColumnType("uniqueidentifier");

                    b.Property<Guid?>("DestinationLocationId")
                        .HasColumnType("uniqueidentifier");

                    b.Property<Guid?>("DocumentId")
                        .HasColumnType("uniqueidentifier");

                    b.Property<Guid?>("LotId")
                        .HasColumnType("uniqueidentifier");

                    b.Property<Guid?>("OriginHandlingUnitId")
                        .HasColumnType("uniqueidentifier");

                    b.Property<Guid?>("OriginLocationId")
                        .HasColumnType("uniqueidentifier");

                    b.Property<Guid?>("ProductId")
                        .HasColumnType("uniqueidentifier");

                    b.Property<double>("Quantity")
                        .HasColumnType("float");

                    b.Property<double>("UOMFactor")
                        .HasColumnType("float");

                    // UOMId is also a plain nullable column here; no relationship to UOM is
                    // declared for this entity.
                    b.Property<Guid?>("UOMId")
                        .HasColumnType("uniqueidentifier");

                    b.HasKey("Id");

                    // Indexes exist for exactly the five columns that receive relationships in the
                    // second pass; the handling-unit and UOM columns are left unindexed.
                    b.HasIndex("DestinationLocationId");

                    b.HasIndex("DocumentId");

                    b.HasIndex("LotId");

                    b.HasIndex("OriginLocationId");

                    b.HasIndex("ProductId");

                    b.ToTable("DocumentLineAllocations");
                });

            modelBuilder.Entity("Shared.Data.Entities.DocumentStatus", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // nvarchar(max) with no IsRequired means the code is nullable and has no
                    // length limit.
                    b.Property<string>("Code")
                        .HasColumnType("nvarchar(max)");

                    b.HasKey("Id");

                    b.ToTable("DocumentStatus");
                });

            modelBuilder.Entity("Shared.Data.Entities.DocumentType", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // AffectsStock is a non-nullable bit, so every document type must state true
                    // or false.
                    b.Property<bool>("AffectsStock")
                        .HasColumnType("bit");

                    b.HasKey("Id");

                    b.ToTable("DocumentType");
                });

            // Pairs a document type with a status and holds four non-nullable movement flags for
            // that pair.
            modelBuilder.Entity("Shared.Data.Entities.DocumentTypeDocumentStatusMapping", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // Only DocumentTypeId becomes a foreign key; DocumentStatusId stays an
                    // unindexed column with no relationship.
                    b.Property<Guid?>("DocumentStatusId")
                        .HasColumnType("uniqueidentifier");

                    b.Property<Guid?>("DocumentTypeId")
                        .HasColumnType("uniqueidentifier");

                    b.Property<bool>("MovesIncoming")
                        .HasColumnType("bit");

                    b.Property<bool>("MovesOutgoing")
                        .HasColumnType("bit");

                    b.Property<bool>("MovesStockIn")
                        .HasColumnType("bit");

                    b.Property<bool>("MovesStockOut")
                        .HasColumnType("bit");

                    b.HasKey("Id");

                    b.HasIndex("DocumentTypeId");

                    b.ToTable("DocumentTypeDocumentStatusMapping");
                });

            // LabelCode is a nullable nvarchar(max) column, and ProductId optionally ties the unit
            // to one product.
            modelBuilder.Entity("Shared.Data.Entities.HandlingUnit", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("LabelCode")
                        .HasColumnType("nvarchar(max)");

                    b.Property<Guid?>("ProductId")
                        .HasColumnType("uniqueidentifier");

                    b.HasKey("Id");

                    b.HasIndex("ProductId");

                    b.ToTable("HandlingUnits");
                });

            modelBuilder.Entity("Shared.Data.Entities.Location", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // Non-nullable Guid, so every location must have a type; the relationship
                    // below is the only required one in the model.
                    b.Property<Guid>("TypeId")
                        .HasColumnType("uniqueidentifier");

                    b.HasKey("Id");

                    b.HasIndex("TypeId");

                    b.ToTable("Location");
                });

            modelBuilder.Entity("Shared.Data.Entities.LocationType", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // Non-nullable bit, so each location type states explicitly whether it holds
                    // stock.
                    b.Property<bool>("HasStock")
                        .HasColumnType("bit");

                    b.HasKey("Id");

                    b.ToTable("LocationType");
                });

            modelBuilder.Entity("Shared.Data.Entities.Lot", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // Lot Code has the same unbounded, nullable string column as DocumentStatus
                    // Code.
                    b.Property<string>("Code")
                        .HasColumnType("nvarchar(max)");

                    b.HasKey("Id");

                    b.ToTable("Lot");
                });

            // Declares the same columns, types and indexes as DocumentLineAllocation but in a
            // separate table, so changing one entity leaves the other unchanged.
            modelBuilder.Entity("Shared.Data.Entities.PackagingMaterialAllocation", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    b.Property<Guid?>("DestinationHandlingUnitId")
                        .HasColumnType("uniqueidentifier");

                    b.Property<Guid?>("DestinationLocationId")
                        .HasColumnType("uniqueidentifier");

                    b.Property<Guid?>("DocumentId")
                        .HasColumnType("uniqueidentifier");

                    b.Property<Guid?>("LotId")
                        .HasColumnType("uniqueidentifier");

                    b.Property<Guid?>("OriginHandlingUnitId")
                        .HasColumnType("uniqueidentifier");

                    b.Property<Guid?>("OriginLocationId")
                        .HasColumnType("uniqueidentifier");

                    b.Property<Guid?>("ProductId")
                        .HasColumnType("uniqueidentifier");

                    b.Property<double>("Quantity")
                        .HasColumnType("float");

                    b.Property<double>("UOMFactor")
                        .HasColumnType("float");

                    b.Property<Guid?>("UOMId")
                        .HasColumnType("uniqueidentifier");

                    b.HasKey("Id");

                    b.HasIndex("DestinationLocationId");

                    b.HasIndex("DocumentId");

                    b.HasIndex("LotId");

                    b.HasIndex("OriginLocationId");

                    b.HasIndex("ProductId");

                    b.ToTable("PackagingMaterialAllocations");
                });

            modelBuilder.Entity("Shared.Data.Entities.Product", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // ProductTypeId is required, yet no relationship or index is declared for it,
                    // so the value is stored without a foreign-key constraint.
                    b.Property<Guid>("ProductTypeId")
                        .HasColumnType("uniqueidentifier");

                    b.Property<Guid?>("UOMId")
                        .HasColumnType("uniqueidentifier");

                    b.HasKey("Id");

                    b.HasIndex("UOMId");

                    b.ToTable("Products");
                });

            modelBuilder.Entity("Shared.Data.Entities.ProductType", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // StockTrackingTypeId follows the same pattern: a required Guid with no
                    // relationship or index in this model.
                    b.Property<Guid>("StockTrackingTypeId")
                        .HasColumnType("uniqueidentifier");

                    b.HasKey("Id");

                    b.ToTable("ProductTypes");
                });

            modelBuilder.Entity("Shared.Data.Entities.StockTrackingType", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // Both flags are nullable bits, so each can hold null as well as true or
                    // false.
                    b.Property<bool?>("HasBatchNumber")
                        .HasColumnType("bit");

                    b.Property<bool?>("HasLPN")
                        .HasColumnType("bit");

                    b.HasKey("Id");

                    b.ToTable("StockTrackingTypes");
                });

            modelBuilder.Entity("Shared.Data.Entities.UOM", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // Factor uses the same double-precision float storage as the UOMFactor columns
                    // on lines and allocations.
                    b.Property<double>("Factor")
                        .HasColumnType("float");

                    b.HasKey("Id");

                    b.ToTable("UOM");
                });

            // The second pass starts here. WithMany() with no argument gives DocumentStatus and
            // DocumentType no collection of documents, so the link is navigable only from
            // Document.
            modelBuilder.Entity("Shared.Data.Entities.Document", b =>
                {
                    // No OnDelete is recorded, so this optional relationship keeps EF's default
                    // for optional relationships, not a cascade.
                    b.HasOne("Shared.Data.Entities.DocumentStatus", "DocumentStatus")
                        .WithMany()
                        .HasForeignKey("DocumentStatusId");

                    b.HasOne("Shared.Data.Entities.DocumentType", "DocumentType")
                        .WithMany()
                        .HasForeignKey("DocumentTypeId");

                    // Navigation registers the reference properties named in HasOne, so loading
                    // them with Include works against this model.
                    b.Navigation("DocumentStatus");

                    b.Navigation("DocumentType");
                });

            modelBuilder.Entity("Shared.Data.Entities.DocumentLine", b =>
                {
                    b.HasOne("Shared.Data.Entities.Document", "Document")
                        .WithMany()
                        .HasForeignKey("DocumentId");

                    b.HasOne("Shared.Data.Entities.Product", "Product")
                        .WithMany()
                        .HasForeignKey("ProductId");

                    b.Navigation("Document");

                    b.Navigation("Product");
                });

            // Location is referenced twice through separate columns and navigations, so one
            // allocation can point at two different locations, or the same one twice.
            modelBuilder.Entity("Shared.Data.Entities.DocumentLineAllocation", b =>
                {
                    b.HasOne("Shared.Data.Entities.Location", "DestinationLocation")
                        .WithMany()
                        .HasForeignKey("DestinationLocationId");

                    b.HasOne("Shared.Data.Entities.Document", "Document")
                        .WithMany()
                        .HasForeignKey("DocumentId");

                    b.HasOne("Shared.Data.Entities.Lot", "Lot")
                        .WithMany()
                        .HasForeignKey("LotId");

                    b.HasOne("Shared.Data.Entities.Location", "OriginLocation")
                        .WithMany()
                        .HasForeignKey("OriginLocationId");

                    b.HasOne("Shared.Data.Entities.Product", "Product")
                        .WithMany()
                        .HasForeignKey("ProductId");

                    b.Navigation("DestinationLocation");

                    b.Navigation("Document");

                    b.Navigation("Lot");

                    b.Navigation("OriginLocation");

                    b.Navigation("Product");
                });

            modelBuilder.Entity("Shared.Data.Entities.DocumentTypeDocumentStatusMapping", b =>
                {
                    // Passing null gives the mapping no reference back to its type; only
                    // DocumentType's collection exposes this relationship.
                    b.HasOne("Shared.Data.Entities.DocumentType", null)
                        .WithMany("DocumentTypeDocumentStatusMappings")
                        .HasForeignKey("DocumentTypeId");
                });

            modelBuilder.Entity("Shared.Data.Entities.HandlingUnit", b =>
                {
                    // Optional: HandlingUnit.ProductId is nullable and no delete behavior is
                    // recorded.
                    b.HasOne("Shared.Data.Entities.Product", "Product")
                        .WithMany()
                        .HasForeignKey("ProductId");

                    b.Navigation("Product");
                });

            modelBuilder.Entity("Shared.Data.Entities.Location", b =>
                {
                    // Cascade with IsRequired means deleting a LocationType row also deletes every
                    // Location that uses that type.
                    b.HasOne("Shared.Data.Entities.LocationType", "Type")
                        .WithMany()
                        .HasForeignKey("TypeId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Type");
                });

            modelBuilder.Entity("Shared.Data.Entities.PackagingMaterialAllocation", b =>
                {
                    // These are the same five optional relationships as DocumentLineAllocation,
                    // each with its own foreign key in the PackagingMaterialAllocations table.
                    b.HasOne("Shared.Data.Entities.Location", "DestinationLocation")
                        .WithMany()
                        .HasForeignKey("DestinationLocationId");

                    b.HasOne("Shared.Data.Entities.Document", "Document")
                        .WithMany()
                        .HasForeignKey("DocumentId");

                    b.HasOne("Shared.Data.Entities.Lot", "Lot")
                        .WithMany()
                        .HasForeignKey("LotId");

                    b.HasOne("Shared.Data.Entities.Location", "OriginLocation")
                        .WithMany()
                        .HasForeignKey("OriginLocationId");

                    b.HasOne("Shared.Data.Entities.Product", "Product")
                        .WithMany()
                        .HasForeignKey("ProductId");

                    b.Navigation("DestinationLocation");

                    b.Navigation("Document");

                    b.Navigation("Lot");

                    b.Navigation("OriginLocation");

                    b.Navigation("Product");
                });

            modelBuilder.Entity("Shared.Data.Entities.Product", b =>
                {
                    // Products link to UOM optionally through the nullable UOMId; the relationship
                    // gives UOM no collection of products.
                    b.HasOne("Shared.Data.Entities.UOM", "UOM")
                        .WithMany()
                        .HasForeignKey("UOMId");

                    b.Navigation("UOM");
                });

            // Registers DocumentTypeDocumentStatusMappings as the collection side of the mapping
            // relationship; it is the only collection navigation in the model.
            modelBuilder.Entity("Shared.Data.Entities.DocumentType", b =>
                {
                    b.Navigation("DocumentTypeDocumentStatusMappings");
                });
#pragma warning restore 612, 618
        }
    }
}
