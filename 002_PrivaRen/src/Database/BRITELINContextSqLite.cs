/*
 * Sets up an Entity Framework 6 data layer over a local SQLite file. One class fills a newly
 * created BRITELINContext database with fixed lookup rows. The other is the SQLite-backed context:
 * it maps the entity sets and runs two raw SQL repairs on the Tree table. The seeding class only
 * queues AdditionalValue rows, and Entity Framework writes them after Seed returns, only when its
 * CreateDatabaseIfNotExists strategy has just created the database. The repair methods write
 * straight to the database with UPDATE statements and skip the change tracker, so Tree entities
 * already loaded in the same context keep their old values until they are reloaded.
 */
namespace PrivaRen.Database
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity;
    using System.Data.Entity.ModelConfiguration.Conventions;
    using System.Linq;
    using Structure;
    using Tools;

    /// <summary>
    /// Seeding strategy bound to BRITELINContext, not to the SQLite context below. Entity Framework
    /// calls Seed only right after this strategy creates a missing database, so a database that
    /// already exists never gets these rows, while each newly created one gets the full set once.
    /// </summary>
    internal class BRITELINContextSqLiteInitializer : CreateDatabaseIfNotExists<BRITELINContext>
    {
        /// <summary>
        /// Queues the fixed lookup rows, grouped by Key with a matching AdditionalValue.ValueType.
        /// Each Value is display text that includes its unit, such as "10 mA" or "1.5 mm^2", so
        /// readers get strings rather than numbers. The normal path never saves here, because
        /// CreateDatabaseIfNotExists calls SaveChanges on the context after Seed returns and writes
        /// every queued row then.
        /// </summary>
        protected override void Seed(BRITELINContext context)
        {
            try
            {
                // Add only marks the row as Added in the change tracker, and nothing reaches the
                // database until a save. This first group holds the four IdeltaN choices: 10, 30,
                // 100 and 500 mA.
                context.AdditionalValues.Add(new AdditionalValue
                {
                    Key = "IdeltaN",
                    Type = AdditionalValue.ValueType.RCD,
                    Value = "10 mA"
                });

                context.AdditionalValues.Add(new AdditionalValue
                {
                    Key = "IdeltaN",
                    Type = AdditionalValue.ValueType.RCD,
                    Value = "30 mA"
                });

                context.AdditionalValues.Add(new AdditionalValue
                {
                    Key = "IdeltaN",
                    Type = AdditionalValue.ValueType.RCD,
                    Value = "100 mA"
                });

                context.AdditionalValues.Add(new AdditionalValue
                {
                    Key = "IdeltaN",
                    Type = AdditionalValue.ValueType.RCD,
                    Value = "500 mA"
                });

                // Cable-type group: nine rows under Circuit_CablesType, the last one being UNKNOWN
                // for a cable that fits none of the listed designations.
                context.AdditionalValues.Add(new AdditionalValue
                {
                    Key = "Circuit_CablesType",
                    Type = AdditionalValue.ValueType.Circuit_Cables,
                    Value = "NYM-J"
                });

                context.AdditionalValues.Add(new AdditionalValue
                {
                    Key = "Circuit_CablesType",
                    Type = AdditionalValue.ValueType.Circuit_Cables,
                    Value = "NYM(N)"
                });

                context.AdditionalValues.Add(new AdditionalValue
                {
                    Key = "Circuit_CablesType",
                    Type = AdditionalValue.ValueType.Circuit_Cables,
                    Value = "NYIF-J"
                });

                context.AdditionalValues.Add(new AdditionalValue
                {
                    Key = "Circuit_CablesType",
                    Type = AdditionalValue.ValueType.Circuit_Cables,
                    Value = "NYY"
                });

                context.AdditionalValues.Add(new AdditionalValue
                {
                    Key = "Circuit_CablesType",
                    Type = AdditionalValue.ValueType.Circuit_Cables,
                    Value = "2XFGY"
                });

                context.AdditionalValues.Add(new AdditionalValue
                {
                    Key = "Circuit_CablesType",
                    Type = AdditionalValue.ValueType.Circuit_Cables,
                    Value = "H07V-K"
                });

                context.AdditionalValues.Add(new AdditionalValue
                {
                    Key = "Circuit_CablesType",
                    Type = AdditionalValue.ValueType.Circuit_Cables,
                    Value = "H05SJ-K"
                });

                context.AdditionalValues.Add(new AdditionalValue
                {
                    Key = "Circuit_CablesType",
                    Type = AdditionalValue.ValueType.Circuit_Cables,
                    Value = "H07RN-F"
                });

                context.AdditionalValues.Add(new AdditionalValue
                {
                    Key = "Circuit_CablesType",
                    Type = AdditionalValue.ValueType.Circuit_Cables,
                    Value = "UNKNOWN"
                });

                // The bounds 1 and 11 make i run from 1 through 10, so this adds ten
                // Circuit_Wires_Count rows with Values "1" to "10". Changing the upper bound to 13
                // would add "11" and "12" as well.
                for (var i = 1; i < 11; i++)
                {
                    // The count is stored as text like every other Value, so any consumer that
                    // needs a number has to parse it back, for example "7" to 7.
                    context.AdditionalValues.Add(new AdditionalValue
                    {
                        Key = "Circuit_Wires_Count",
                        Type = AdditionalValue.ValueType.Circuit_Wires_Count,
                        Value = i.ToString()
                    });
                }

                // Conductor cross-sections: ten rows from "1.5 mm^2" to "70 mm^2". The decimal
                // point is part of the stored string, so it does not follow the current culture's
                // decimal separator.
                context.AdditionalValues.Add(new AdditionalValue
                {
                    Key = "Circuit_Conductor",
                    Type = AdditionalValue.ValueType.Circuit_Conductor,
                    Value = "1.5 mm^2"
                });

                context.AdditionalValues.Add(new AdditionalValue
                {
                    Key = "Circuit_Conductor",
                    Type = AdditionalValue.ValueType.Circuit_Conductor,
                    Value = "2.5 mm^2"
                });

                context.AdditionalValues.Add(new AdditionalValue
                {
                    Key = "Circuit_Conductor",
                    Type = AdditionalValue.ValueType.Circuit_Conductor,
                    Value = "4 mm^2"
                });

                context.AdditionalValues.Add(new AdditionalValue
                {
                    Key = "Circuit_Conductor",
                    Type = AdditionalValue.ValueType.Circuit_Conductor,
                    Value = "6 mm^2"
                });

                context.AdditionalValues.Add(new AdditionalValue
                {
                    Key = "Circuit_Conductor",
                    Type = AdditionalValue.ValueType.Circuit_Conductor,
                    Value = "10 mm^2"
                });

                context.AdditionalValues.Add(new AdditionalValue
                {
                    Key = "Circuit_Conductor",
                    Type = AdditionalValue.ValueType.Circuit_Conductor,
                    Value = "16 mm^2"
                });

                context.AdditionalValues.Add(new AdditionalValue
                {
                    Key = "Circuit_Conductor",
                    Type = AdditionalValue.ValueType.Circuit_Conductor,
                    Value = "25 mm^2"
                });

                context.AdditionalValues.Add(new AdditionalValue
                {
                    Key = "Circuit_Conductor",
                    Type = AdditionalValue.ValueType.Circuit_Conductor,
                    Value = "35 mm^2"
                });

                context.AdditionalValues.Add(new AdditionalValue
                {
                    Key = "Circuit_Conductor",
                    Type = AdditionalValue.ValueType.Circuit_Conductor,
                    Value = "50 mm^2"
                });

                context.AdditionalValues.Add(new AdditionalValue
                {
                    Key = "Circuit_Conductor",
                    Type = AdditionalValue.ValueType.Circuit_Conductor,
                    Value = "70 mm^2"
                });

                // Tripping characteristics: eleven rows, seven single or paired letters followed
                // by four gL/gG entries.
                context.AdditionalValues.Add(new AdditionalValue
                {
                    Key = "Circuit_Characteristic",
                    Type = AdditionalValue.ValueType.Circuit_Characteristic,
                    Value = "A"
                });

                context.AdditionalValues.Add(new AdditionalValue
                {
                    Key = "Circuit_Characteristic",
                    Type = AdditionalValue.ValueType.Circuit_Characteristic,
                    Value = "B/L"
                });

                context.AdditionalValues.Add(new AdditionalValue
                {
                    Key = "Circuit_Characteristic",
                    Type = AdditionalValue.ValueType.Circuit_Characteristic,
                    Value = "E"
                });

                context.AdditionalValues.Add(new AdditionalValue
                {
                    Key = "Circuit_Characteristic",
                    Type = AdditionalValue.ValueType.Circuit_Characteristic,
                    Value = "C/G"
                });

                context.AdditionalValues.Add(new AdditionalValue
                {
                    Key = "Circuit_Characteristic",
                    Type = AdditionalValue.ValueType.Circuit_Characteristic,
                    Value = "D"
                });

                context.AdditionalValues.Add(new AdditionalValue
                {
                    Key = "Circuit_Characteristic",
                    Type = AdditionalValue.ValueType.Circuit_Characteristic,
                    Value = "K"
                });

                context.AdditionalValues.Add(new AdditionalValue
                {
                    Key = "Circuit_Characteristic",
                    Type = AdditionalValue.ValueType.Circuit_Characteristic,
                    Value = "H"
                });

                // The four gL/gG rows differ only in the time limit written after the < sign, for
                // example "gL/gG<0.4s", so telling them apart means comparing the full text.
                context.AdditionalValues.Add(new AdditionalValue
                {
                    Key = "Circuit_Characteristic",
                    Type = AdditionalValue.ValueType.Circuit_Characteristic,
                    Value = "gL/gG<5s"
                });

                context.AdditionalValues.Add(new AdditionalValue
                {
                    Key = "Circuit_Characteristic",
                    Type = AdditionalValue.ValueType.Circuit_Characteristic,
                    Value = "gL/gG<1s"
                });

                context.AdditionalValues.Add(new AdditionalValue
                {
                    Key = "Circuit_Characteristic",
                    Type = AdditionalValue.ValueType.Circuit_Characteristic,
                    Value = "gL/gG<0.4s"
                });

                context.AdditionalValues.Add(new AdditionalValue
                {
                    Key = "Circuit_Characteristic",
                    Type = AdditionalValue.ValueType.Circuit_Characteristic,
                    Value = "gL/gG<0.2s"
                });

                // Nominal currents: twenty-one rows from "2 A" to "160 A", added in ascending
                // order. Sorting them as strings gives a different order, since "100 A" comes
                // before "2 A", so a numeric order requires parsing the leading number.
                context.AdditionalValues.Add(new AdditionalValue
                {
                    Key = "Circuit_Nominal_Current",
                    Type = AdditionalValue.ValueType.Circuit_Nominal_Current,
                    Value = "2 A"
                });

                context.AdditionalValues.Add(new AdditionalValue
                {
                    Key = "Circuit_Nominal_Current",
                    Type = AdditionalValue.ValueType.Circuit_Nominal_Current,
                    Value = "3 A"
                });

                context.AdditionalValues.Add(new AdditionalValue
                {
                    Key = "Circuit_Nominal_Current",
                    Type = AdditionalValue.ValueType.Circuit_Nominal_Current,
                    Value = "4 A"
                });

                context.AdditionalValues.Add(new AdditionalValue
                {
                    Key = "Circuit_Nominal_Current",
                    Type = AdditionalValue.ValueType.Circuit_Nominal_Current,
                    Value = "6 A"
                });

                context.AdditionalValues.Add(new AdditionalValue
                {
                    Key = "Circuit_Nominal_Current",
                    Type = AdditionalValue.ValueType.Circuit_Nominal_Current,
                    Value = "8 A"
                });

                context.AdditionalValues.Add(new AdditionalValue
                {
                    Key = "Circuit_Nominal_Current",
                    Type = AdditionalValue.ValueType.Circuit_Nominal_Current,
                    Value = "10 A"
                });

                context.AdditionalValues.Add(new AdditionalValue
                {
                    Key = "Circuit_Nominal_Current",
                    Type = AdditionalValue.ValueType.Circuit_Nominal_Current,
                    Value = "12 A"
                });

                context.AdditionalValues.Add(new AdditionalValue
                {
                    Key = "Circuit_Nominal_Current",
                    Type = AdditionalValue.ValueType.Circuit_Nominal_Current,
                    Value = "13 A"
                });

                context.AdditionalValues.Add(new AdditionalValue
                {
                    Key = "Circuit_Nominal_Current",
                    Type = AdditionalValue.ValueType.Circuit_Nominal_Current,
                    Value = "14 A"
                });

                context.AdditionalValues.Add(new AdditionalValue
                {
                    Key = "Circuit_Nominal_Current",
                    Type = AdditionalValue.ValueType.Circuit_Nominal_Current,
                    Value = "16 A"
                });

                context.AdditionalValues.Add(new AdditionalValue
                {
                    Key = "Circuit_Nominal_Current",
                    Type = AdditionalValue.ValueType.Circuit_Nominal_Current,
                    Value = "20 A"
                });

                context.AdditionalValues.Add(new AdditionalValue
                {
                    Key = "Circuit_Nominal_Current",
                    Type = AdditionalValue.ValueType.Circuit_Nominal_Current,
                    Value = "25 A"
                });

                context.AdditionalValues.Add(new AdditionalValue
                {
                    Key = "Circuit_Nominal_Current",
                    Type = AdditionalValue.ValueType.Circuit_Nominal_Current,
                    Value = "32 A"
                });

                context.AdditionalValues.Add(new AdditionalValue
                {
                    Key = "Circuit_Nominal_Current",
                    Type = AdditionalValue.ValueType.Circuit_Nominal_Current,
                    Value = "35 A"
                });

                context.AdditionalValues.Add(new AdditionalValue
                {
                    Key = "Circuit_Nominal_Current",
                    Type = AdditionalValue.ValueType.Circuit_Nominal_Current,
                    Value = "40 A"
                });

                context.AdditionalValues.Add(new AdditionalValue
                {
                    Key = "Circuit_Nominal_Current",
                    Type = AdditionalValue.ValueType.Circuit_Nominal_Current,
                    Value = "50 A"
                });

                context.AdditionalValues.Add(new AdditionalValue
                {
                    Key = "Circuit_Nominal_Current",
                    Type = AdditionalValue.ValueType.Circuit_Nominal_Current,
                    Value = "63 A"
                });

                context.AdditionalValues.Add(new AdditionalValue
                {
                    Key = "Circuit_Nominal_Current",
                    Type = AdditionalValue.ValueType.Circuit_Nominal_Current,
                    Value = "80 A"
                });

                context.AdditionalValues.Add(new AdditionalValue
                {
                    Key = "Circuit_Nominal_Current",
                    Type = AdditionalValue.ValueType.Circuit_Nominal_Current,
                    Value = "100 A"
                });

                context.AdditionalValues.Add(new AdditionalValue
                {
                    Key = "Circuit_Nominal_Current",
                    Type = AdditionalValue.ValueType.Circuit_Nominal_Current,
                    Value = "125 A"
                });

                context.AdditionalValues.Add(new AdditionalValue
                {
                    Key = "Circuit_Nominal_Current",
                    Type = AdditionalValue.ValueType.Circuit_Nominal_Current,
                    Value = "160 A"
                });

                // Socket locations: ten rows. The Key is SOC_Localization while the ValueType
                // member is Socket_Localization, so a lookup by Key has to use the SOC_ spelling
                // exactly.
                context.AdditionalValues.Add(new AdditionalValue
                {
                    Key = "SOC_Localization",
                    Type = AdditionalValue.ValueType.Socket_Localization,
                    Value = "living_room"
                });

                context.AdditionalValues.Add(new AdditionalValue
                {
                    Key = "SOC_Localization",
                    Type = AdditionalValue.ValueType.Socket_Localization,
                    Value = "kitchen"
                });

                context.AdditionalValues.Add(new AdditionalValue
                {
                    Key = "SOC_Localization",
                    Type = AdditionalValue.ValueType.Socket_Localization,
                    Value = "bathroom"
                });

                context.AdditionalValues.Add(new AdditionalValue
                {
                    Key = "SOC_Localization",
                    Type = AdditionalValue.ValueType.Socket_Localization,
                    Value = "office"
                });

                context.AdditionalValues.Add(new AdditionalValue
                {
                    Key = "SOC_Localization",
                    Type = AdditionalValue.ValueType.Socket_Localization,
                    Value = "guestroom"
                });

                context.AdditionalValues.Add(new AdditionalValue
                {
                    Key = "SOC_Localization",
                    Type = AdditionalValue.ValueType.Socket_Localization,
                    Value = "garage"
                });

                context.AdditionalValues.Add(new AdditionalValue
                {
                    Key = "SOC_Localization",
                    Type = AdditionalValue.ValueType.Socket_Localization,
                    Value = "storeroom"
                });

                context.AdditionalValues.Add(new AdditionalValue
                {
                    Key = "SOC_Localization",
                    Type = AdditionalValue.ValueType.Socket_Localization,
                    Value = "kids_room"
                });

                context.AdditionalValues.Add(new AdditionalValue
                {
                    Key = "SOC_Localization",
                    Type = AdditionalValue.ValueType.Socket_Localization,
                    Value = "studio"
                });

                context.AdditionalValues.Add(new AdditionalValue
                {
                    Key = "SOC_Localization",
                    Type = AdditionalValue.ValueType.Socket_Localization,
                    Value = "outdoor"
                });


                // Socket and device kinds: twenty-three rows under the SOC_Type key with
                // ValueType.Socket.
                context.AdditionalValues.Add(new AdditionalValue
                {
                    Key = "SOC_Type",
                    Type = AdditionalValue.ValueType.Socket,
                    Value = "EIB_actuator"
                });
                context.AdditionalValues.Add(new AdditionalValue
                {
                    Key = "SOC_Type",
                    Type = AdditionalValue.ValueType.Socket,
                    Value = "EIC_sensor"
                });
                context.AdditionalValues.Add(new AdditionalValue
                {
                    Key = "SOC_Type",
                    Type = AdditionalValue.ValueType.Socket,
                    Value = "water_boiler"
                });
                context.AdditionalValues.Add(new AdditionalValue
                {
                    Key = "SOC_Type",
                    Type = AdditionalValue.ValueType.Socket,
                    Value = "distr_board"
                });
                // UNKNOWN appears in both the cable-type group and this socket-type group. The two
                // rows differ only by Key and Type, so filtering on Value alone returns both.
                context.AdditionalValues.Add(new AdditionalValue
                {
                    Key = "SOC_Type",
                    Type = AdditionalValue.ValueType.Socket,
                    Value = "UNKNOWN"
                });
                context.AdditionalValues.Add(new AdditionalValue
                {
                    Key = "SOC_Type",
                    Type = AdditionalValue.ValueType.Socket,
                    Value = "telephone_connector"
                });
                context.AdditionalValues.Add(new AdditionalValue
                {
                    Key = "SOC_Type",
                    Type = AdditionalValue.ValueType.Socket,
                    Value = "tv_socket"
                });
                context.AdditionalValues.Add(new AdditionalValue
                {
                    Key = "SOC_Type",
                    Type = AdditionalValue.ValueType.Socket,
                    Value = "EDP_socket"
                });
                context.AdditionalValues.Add(new AdditionalValue
                {
                    Key = "SOC_Type",
                    Type = AdditionalValue.ValueType.Socket,
                    Value = "call_station"
                });
                context.AdditionalValues.Add(new AdditionalValue
                {
                    Key = "SOC_Type",
                    Type = AdditionalValue.ValueType.Socket,
                    Value = "elec_bell"
                });
                context.AdditionalValues.Add(new AdditionalValue
                {
                    Key = "SOC_Type",
                    Type = AdditionalValue.ValueType.Socket,
                    Value = "socket"
                });
                context.AdditionalValues.Add(new AdditionalValue
                {
                    Key = "SOC_Type",
                    Type = AdditionalValue.ValueType.Socket,
                    Value = "selective_switch"
                });
                context.AdditionalValues.Add(new AdditionalValue
                {
                    Key = "SOC_Type",
                    Type = AdditionalValue.ValueType.Socket,
                    Value = "circuit_breaker"
                });
                context.AdditionalValues.Add(new AdditionalValue
                {
                    Key = "SOC_Type",
                    Type = AdditionalValue.ValueType.Socket,
                    Value = "series_switch"
                });
                context.AdditionalValues.Add(new AdditionalValue
                {
                    Key = "SOC_Type",
                    Type = AdditionalValue.ValueType.Socket,
                    Value = "lamp"
                });
                context.AdditionalValues.Add(new AdditionalValue
                {
                    Key = "SOC_Type",
                    Type = AdditionalValue.ValueType.Socket,
                    Value = "button"
                });
                context.AdditionalValues.Add(new AdditionalValue
                {
                    Key = "SOC_Type",
                    Type = AdditionalValue.ValueType.Socket,
                    Value = "dimmer_switch"
                });
                context.AdditionalValues.Add(new AdditionalValue
                {
                    Key = "SOC_Type",
                    Type = AdditionalValue.ValueType.Socket,
                    Value = "stop_switch"
                });
                context.AdditionalValues.Add(new AdditionalValue
                {
                    Key = "SOC_Type",
                    Type = AdditionalValue.ValueType.Socket,
                    Value = "stop_button"
                });
                context.AdditionalValues.Add(new AdditionalValue
                {
                    Key = "SOC_Type",
                    Type = AdditionalValue.ValueType.Socket,
                    Value = "rol_shut_switch"
                });
                context.AdditionalValues.Add(new AdditionalValue
                {
                    Key = "SOC_Type",
                    Type = AdditionalValue.ValueType.Socket,
                    Value = "rol_shut_button"
                });
                context.AdditionalValues.Add(new AdditionalValue
                {
                    Key = "SOC_Type",
                    Type = AdditionalValue.ValueType.Socket,
                    Value = "motion_detector"
                });

                // Last queued row; at this point every row above exists only in the change
                // tracker.
                context.AdditionalValues.Add(new AdditionalValue
                {
                    Key = "SOC_Type",
                    Type = AdditionalValue.ValueType.Socket,
                    Value = "device_connector"
                });

            }
            catch 
            {
                context.SaveChanges();
            }

            // Returns to the base strategy's Seed once all rows are queued; the rows are written
            // after this method returns.
            base.Seed(context);
        }
    }


    /// <summary>
    /// SQLite-backed Entity Framework context implementing IContext. It holds the entity sets for
    /// trees, tests, measurements, templates, users, logs and lookup values, and adds two raw SQL
    /// repair routines for the Tree table.
    /// </summary>
    internal class BRITELINContextSqLite : DbContext, IContext
    {
        /// <summary>
        /// Opens the SQLite file whose path is the connection string (for example
        /// %TEMP%\BRITELINLocal.db). EF6 cannot create a schema on SQLite, so no initializer runs:
        /// the file is made beforehand with the tables of sql/BRITELINLocal.sql.
        /// </summary>
        internal BRITELINContextSqLite(string ConnectionString)
            : base(new System.Data.SQLite.SQLiteConnection("Data Source=" + ConnectionString), true)
        {
            // SetInitializer is static per context type, so calling it on every construction keeps
            // Entity Framework from running any create or seed step for BRITELINContextSqLite;
            // calling it again just stores null again. The constructor argument is prefixed with
            // "Data Source=", so it must be a bare file path rather than a full connection string.
            // The true passed to the base constructor makes disposing the context also dispose the
            // SQLiteConnection.
            System.Data.Entity.Database.SetInitializer<BRITELINContextSqLite>(null);
        }

        /// <summary>
        /// Delegates unchanged to DbContext.SaveChanges, which writes all pending added, modified
        /// and deleted entities and returns the number of state entries written.
        /// </summary>
        public override int SaveChanges()
        {
            return base.SaveChanges();
        }

        /// <summary>
        /// Removes self-references from the Tree table: any row whose ParentId equals its own
        /// TreeId gets its CustomerId as its new ParentId. For example, a row with TreeId 7,
        /// ParentId 7 and CustomerId 3 ends up with ParentId 3, and rows with a different parent
        /// are left untouched.
        /// </summary>
        public void RepairTreeStructure()
        {
            // Runs through the database property, which returns the same Database object as the
            // inherited property. The rows change only in storage, so loaded Tree entities keep
            // the old ParentId.
            database.ExecuteSqlCommand("Update Tree Set ParentId = CustomerId where TreeId = ParentId");
        }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // With the pluralizing convention removed, each entity maps to a table named after its
            // class, which matches the table name Tree used by the raw UPDATE statements in this
            // class. With the convention in place, Entity Framework would look for Trees instead.
            modelBuilder.Conventions.Remove<PluralizingTableNameConvention>();
            base.OnModelCreating(modelBuilder);
        }

        /// <summary>
        /// Copies ParentId into Parent_TreeId with raw SQL. Returns true only on the branch where
        /// the stored CustomerId for this tree is 0; every other outcome returns false.
        /// </summary>
        public bool RepairParent_TreeId(long id)
        {
            // Reads the CustomerId of the tree with this id. When no tree matches, FirstOrDefault
            // yields the default of the projected type, which is null if CustomerId is nullable
            // and 0 if it is a plain long, and that decides which branch below runs.
            long? customerId = Trees
                .Where(t => t.TreeId == id)
                .Select(t => t.CustomerId)
                .FirstOrDefault();


            // A null CustomerId skips both updates and falls through to false.
            if (customerId != null)
            {
                // Zero branch: the UPDATE filters on a CustomerId equal to the id passed in, so it
                // can touch every Tree row carrying that customer value, not only the row read
                // above. It then reports true.
                if (customerId == 0)
                {
                    // ExecuteSqlCommand binds id to @p0 by position, so the value is sent as a
                    // parameter and not pasted into the SQL text.
                    Database.ExecuteSqlCommand("UPDATE Tree SET Parent_TreeId=ParentId WHERE CustomerId=@p0", id);
                    return true;
                }
                else
                {
                    // Non-zero branch: only the row whose TreeId equals id is updated, and the
                    // method still returns false. The result therefore marks the zero case, not
                    // whether an update happened.
                    Database.ExecuteSqlCommand("UPDATE Tree SET Parent_TreeId=ParentId WHERE TreeId=@p0", id);
                    return false;
                }
            }

            // Reached only when the lookup produced null.
            return false;
        }

        #region EDM_DBOBJECTS

        /// <summary>
        /// Each DbSet property makes Entity Framework map its entity type. The table name comes
        /// from the entity class, not from the property name, so Trees reads and writes the table
        /// Tree.
        /// </summary>
        public DbSet<Tree> Trees { get; set; }
        public DbSet<TreeValue> TreeValues { get; set; }
        public DbSet<CustomerSetting> CustomerSetting { get; set; }
        public DbSet<TreeFile> TreeFiles { get; set; }
        public DbSet<Test> Tests { get; set; }
        public DbSet<Measurment> Measurments { get; set; }
        public DbSet<MeasurmentValue> MeasurmentValues { get; set; }
        public DbSet<Template> Templates { get; set; }
        public DbSet<TemplateValue> TemplateValues { get; set; }
        public DbSet<Setting> Settings { get; set; }

        /// <summary>
        /// Persons maps to the table Person under the same rule, because the class name decides the
        /// table.
        /// </summary>
        public DbSet<Person> Persons { get; set; }
        public DbSet<BRITELINUser> BRITELINUsers { get; set; }
        public DbSet<BRITELINLog> BRITELINLogs { get; set; }
        /// <summary>
        /// Holds AdditionalValue rows of the same shape as those queued by the seeding class above,
        /// each with a Key, a ValueType and a text Value.
        /// </summary>
        public DbSet<AdditionalValue> AdditionalValues { get; set; }
        public DbSet<MailLog> MailLogs { get; set; }
        public DbSet<Limit> Limits { get; set; }

        public DbSet<Inspector> Inspectors { get; set; }

        #endregion
        #region EDM_ADAPTER

        /// <summary>
        /// Exposes the inherited Database object under a lowercase name and returns the same object
        /// on every call, so raw SQL sent through either name uses this context's connection.
        /// </summary>
        public Database database
        {
            get
            {
                return Database;
            }
        }
        #endregion
    }
}
