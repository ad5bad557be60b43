/*
 * Defines an Entity Framework 6 code-first context over tree records, customer settings, tests,
 * measurements, templates, users, logs, mail logs, limits, inspectors and lookup values, together
 * with the initializer that fills the lookup lists. Constructing a context registers the
 * initializer. The first use of a context creates the database if it is missing, and Seed then
 * queues the lookup rows that EF saves right after. Two repair methods bypass the change tracker
 * and run SQL directly against the Trees table, copying or resetting its parent columns. Entities
 * already loaded in the same context therefore do not see those updates.
 */
using PrivaRen.Database.Structure;
using System;
using System.Data.Common;
using System.Data.Entity;
using System.Linq;

namespace PrivaRen.Database
{
    /// <summary>
    /// Runs only when the database does not exist yet: EF creates it, calls Seed and then saves the
    /// context itself. An existing database is never seeded again, so entries added to the lists
    /// below reach only databases created afterwards.
    /// </summary>
    class BRITELINContextInitializer : CreateDatabaseIfNotExists<BRITELINContext>
    {
        /// <summary>
        /// Only queues Add calls on the normal path, and the rows are written by the SaveChanges
        /// that EF runs after Seed returns. The groups below total 98 rows: 4 + 9 + 10 + 10 + 11 +
        /// 21 + 10 + 23.
        /// </summary>
        protected override void Seed(BRITELINContext context)
        {
            try
            {
                // Each group pairs a Key string with a ValueType member, and the two are spelled
                // differently here ("IdeltaN" with RCD). A new entry has to copy both from its
                // group rather than derive one from the other.
                context.AdditionalValues.Add(new AdditionalValue() { Key = "IdeltaN", Type = AdditionalValue.ValueType.RCD, Value = "10 mA" });
                context.AdditionalValues.Add(new AdditionalValue() { Key = "IdeltaN", Type = AdditionalValue.ValueType.RCD, Value = "30 mA" });
                context.AdditionalValues.Add(new AdditionalValue() { Key = "IdeltaN", Type = AdditionalValue.ValueType.RCD, Value = "100 mA" });
                context.AdditionalValues.Add(new AdditionalValue() { Key = "IdeltaN", Type = AdditionalValue.ValueType.RCD, Value = "500 mA" });

                // Nine cable types under Key "Circuit_CablesType" with Type Circuit_Cables, the
                // last being the literal "UNKNOWN".
                context.AdditionalValues.Add(new AdditionalValue() { Key = "Circuit_CablesType", Type = AdditionalValue.ValueType.Circuit_Cables, Value = "NYM-J" });
                context.AdditionalValues.Add(new AdditionalValue() { Key = "Circuit_CablesType", Type = AdditionalValue.ValueType.Circuit_Cables, Value = "NYM(N)" });
                context.AdditionalValues.Add(new AdditionalValue() { Key = "Circuit_CablesType", Type = AdditionalValue.ValueType.Circuit_Cables, Value = "NYIF-J" });
                context.AdditionalValues.Add(new AdditionalValue() { Key = "Circuit_CablesType", Type = AdditionalValue.ValueType.Circuit_Cables, Value = "NYY" });
                context.AdditionalValues.Add(new AdditionalValue() { Key = "Circuit_CablesType", Type = AdditionalValue.ValueType.Circuit_Cables, Value = "2XFGY" });
                context.AdditionalValues.Add(new AdditionalValue() { Key = "Circuit_CablesType", Type = AdditionalValue.ValueType.Circuit_Cables, Value = "H07V-K" });
                context.AdditionalValues.Add(new AdditionalValue() { Key = "Circuit_CablesType", Type = AdditionalValue.ValueType.Circuit_Cables, Value = "H05SJ-K" });
                context.AdditionalValues.Add(new AdditionalValue() { Key = "Circuit_CablesType", Type = AdditionalValue.ValueType.Circuit_Cables, Value = "H07RN-F" });
                context.AdditionalValues.Add(new AdditionalValue() { Key = "Circuit_CablesType", Type = AdditionalValue.ValueType.Circuit_Cables, Value = "UNKNOWN" });

                // The bound i < 11 gives i = 1 through 10, so ten rows with Value "1" to "10".
                // They are stored as text, so ordering by Value as a string yields "1", "10", "2",
                // and not numeric order.
                for (int i = 1; i < 11; i++)
                    context.AdditionalValues.Add(new AdditionalValue() { Key = "Circuit_Wires_Count", Type = AdditionalValue.ValueType.Circuit_Wires_Count, Value = i.ToString() });

                // Ten conductor sizes from "1.5 mm^2" to "70 mm^2". The unit is part of the
                // string, so a numeric use needs parsing.
                context.AdditionalValues.Add(new AdditionalValue() { Key = "Circuit_Conductor", Type = AdditionalValue.ValueType.Circuit_Conductor, Value = "1.5 mm^2" });
                context.AdditionalValues.Add(new AdditionalValue() { Key = "Circuit_Conductor", Type = AdditionalValue.ValueType.Circuit_Conductor, Value = "2.5 mm^2" });
                context.AdditionalValues.Add(new AdditionalValue() { Key = "Circuit_Conductor", Type = AdditionalValue.ValueType.Circuit_Conductor, Value = "4 mm^2" });
                context.AdditionalValues.Add(new AdditionalValue() { Key = "Circuit_Conductor", Type = AdditionalValue.ValueType.Circuit_Conductor, Value = "6 mm^2" });
                context.AdditionalValues.Add(new AdditionalValue() { Key = "Circuit_Conductor", Type = AdditionalValue.ValueType.Circuit_Conductor, Value = "10 mm^2" });
                context.AdditionalValues.Add(new AdditionalValue() { Key = "Circuit_Conductor", Type = AdditionalValue.ValueType.Circuit_Conductor, Value = "16 mm^2" });
                context.AdditionalValues.Add(new AdditionalValue() { Key = "Circuit_Conductor", Type = AdditionalValue.ValueType.Circuit_Conductor, Value = "25 mm^2" });
                context.AdditionalValues.Add(new AdditionalValue() { Key = "Circuit_Conductor", Type = AdditionalValue.ValueType.Circuit_Conductor, Value = "35 mm^2" });
                context.AdditionalValues.Add(new AdditionalValue() { Key = "Circuit_Conductor", Type = AdditionalValue.ValueType.Circuit_Conductor, Value = "50 mm^2" });
                context.AdditionalValues.Add(new AdditionalValue() { Key = "Circuit_Conductor", Type = AdditionalValue.ValueType.Circuit_Conductor, Value = "70 mm^2" });

                // Eleven characteristic strings. Some combine two letters with a slash, and the
                // four "gL/gG" entries differ only in their time suffix.
                context.AdditionalValues.Add(new AdditionalValue() { Key = "Circuit_Characteristic", Type = AdditionalValue.ValueType.Circuit_Characteristic, Value = "A" });
                context.AdditionalValues.Add(new AdditionalValue() { Key = "Circuit_Characteristic", Type = AdditionalValue.ValueType.Circuit_Characteristic, Value = "B/L" });
                context.AdditionalValues.Add(new AdditionalValue() { Key = "Circuit_Characteristic", Type = AdditionalValue.ValueType.Circuit_Characteristic, Value = "E" });
                context.AdditionalValues.Add(new AdditionalValue() { Key = "Circuit_Characteristic", Type = AdditionalValue.ValueType.Circuit_Characteristic, Value = "C/G" });
                context.AdditionalValues.Add(new AdditionalValue() { Key = "Circuit_Characteristic", Type = AdditionalValue.ValueType.Circuit_Characteristic, Value = "D" });
                context.AdditionalValues.Add(new AdditionalValue() { Key = "Circuit_Characteristic", Type = AdditionalValue.ValueType.Circuit_Characteristic, Value = "K" });
                context.AdditionalValues.Add(new AdditionalValue() { Key = "Circuit_Characteristic", Type = AdditionalValue.ValueType.Circuit_Characteristic, Value = "H" });
                context.AdditionalValues.Add(new AdditionalValue() { Key = "Circuit_Characteristic", Type = AdditionalValue.ValueType.Circuit_Characteristic, Value = "gL/gG<5s" });
                context.AdditionalValues.Add(new AdditionalValue() { Key = "Circuit_Characteristic", Type = AdditionalValue.ValueType.Circuit_Characteristic, Value = "gL/gG<1s" });
                context.AdditionalValues.Add(new AdditionalValue() { Key = "Circuit_Characteristic", Type = AdditionalValue.ValueType.Circuit_Characteristic, Value = "gL/gG<0.4s" });
                context.AdditionalValues.Add(new AdditionalValue() { Key = "Circuit_Characteristic", Type = AdditionalValue.ValueType.Circuit_Characteristic, Value = "gL/gG<0.2s" });

                // Twenty-one ratings from "2 A" to "160 A", added in ascending order. Each keeps
                // the unit in its text.
                context.AdditionalValues.Add(new AdditionalValue() { Key = "Circuit_Nominal_Current", Type = AdditionalValue.ValueType.Circuit_Nominal_Current, Value = "2 A" });
                context.AdditionalValues.Add(new AdditionalValue() { Key = "Circuit_Nominal_Current", Type = AdditionalValue.ValueType.Circuit_Nominal_Current, Value = "3 A" });
                context.AdditionalValues.Add(new AdditionalValue() { Key = "Circuit_Nominal_Current", Type = AdditionalValue.ValueType.Circuit_Nominal_Current, Value = "4 A" });
                context.AdditionalValues.Add(new AdditionalValue() { Key = "Circuit_Nominal_Current", Type = AdditionalValue.ValueType.Circuit_Nominal_Current, Value = "6 A" });
                context.AdditionalValues.Add(new AdditionalValue() { Key = "Circuit_Nominal_Current", Type = AdditionalValue.ValueType.Circuit_Nominal_Current, Value = "8 A" });
                context.AdditionalValues.Add(new AdditionalValue() { Key = "Circuit_Nominal_Current", Type = AdditionalValue.ValueType.Circuit_Nominal_Current, Value = "10 A" });
                context.AdditionalValues.Add(new AdditionalValue() { Key = "Circuit_Nominal_Current", Type = AdditionalValue.ValueType.Circuit_Nominal_Current, Value = "12 A" });
                context.AdditionalValues.Add(new AdditionalValue() { Key = "Circuit_Nominal_Current", Type = AdditionalValue.ValueType.Circuit_Nominal_Current, Value = "13 A" });
                context.AdditionalValues.Add(new AdditionalValue() { Key = "Circuit_Nominal_Current", Type = AdditionalValue.ValueType.Circuit_Nominal_Current, Value = "14 A" });
                context.AdditionalValues.Add(new AdditionalValue() { Key = "Circuit_Nominal_Current", Type = AdditionalValue.ValueType.Circuit_Nominal_Current, Value = "16 A" });
                context.AdditionalValues.Add(new AdditionalValue() { Key = "Circuit_Nominal_Current", Type = AdditionalValue.ValueType.Circuit_Nominal_Current, Value = "20 A" });
                context.AdditionalValues.Add(new AdditionalValue() { Key = "Circuit_Nominal_Current", Type = AdditionalValue.ValueType.Circuit_Nominal_Current, Value = "25 A" });
                context.AdditionalValues.Add(new AdditionalValue() { Key = "Circuit_Nominal_Current", Type = AdditionalValue.ValueType.Circuit_Nominal_Current, Value = "32 A" });
                context.AdditionalValues.Add(new AdditionalValue() { Key = "Circuit_Nominal_Current", Type = AdditionalValue.ValueType.Circuit_Nominal_Current, Value = "35 A" });
                context.AdditionalValues.Add(new AdditionalValue() { Key = "Circuit_Nominal_Current", Type = AdditionalValue.ValueType.Circuit_Nominal_Current, Value = "40 A" });
                context.AdditionalValues.Add(new AdditionalValue() { Key = "Circuit_Nominal_Current", Type = AdditionalValue.ValueType.Circuit_Nominal_Current, Value = "50 A" });
                context.AdditionalValues.Add(new AdditionalValue() { Key = "Circuit_Nominal_Current", Type = AdditionalValue.ValueType.Circuit_Nominal_Current, Value = "63 A" });
                context.AdditionalValues.Add(new AdditionalValue() { Key = "Circuit_Nominal_Current", Type = AdditionalValue.ValueType.Circuit_Nominal_Current, Value = "80 A" });
                context.AdditionalValues.Add(new AdditionalValue() { Key = "Circuit_Nominal_Current", Type = AdditionalValue.ValueType.Circuit_Nominal_Current, Value = "100 A" });
                context.AdditionalValues.Add(new AdditionalValue() { Key = "Circuit_Nominal_Current", Type = AdditionalValue.ValueType.Circuit_Nominal_Current, Value = "125 A" });
                context.AdditionalValues.Add(new AdditionalValue() { Key = "Circuit_Nominal_Current", Type = AdditionalValue.ValueType.Circuit_Nominal_Current, Value = "160 A" });


                // Ten room names, with Key "SOC_Localization" but Type Socket_Localization.
                context.AdditionalValues.Add(new AdditionalValue() { Key = "SOC_Localization", Type = AdditionalValue.ValueType.Socket_Localization, Value = "living_room" });
                context.AdditionalValues.Add(new AdditionalValue() { Key = "SOC_Localization", Type = AdditionalValue.ValueType.Socket_Localization, Value = "kitchen" });
                context.AdditionalValues.Add(new AdditionalValue() { Key = "SOC_Localization", Type = AdditionalValue.ValueType.Socket_Localization, Value = "bathroom" });
                context.AdditionalValues.Add(new AdditionalValue() { Key = "SOC_Localization", Type = AdditionalValue.ValueType.Socket_Localization, Value = "office" });
                context.AdditionalValues.Add(new AdditionalValue() { Key = "SOC_Localization", Type = AdditionalValue.ValueType.Socket_Localization, Value = "guestroom" });
                context.AdditionalValues.Add(new AdditionalValue() { Key = "SOC_Localization", Type = AdditionalValue.ValueType.Socket_Localization, Value = "garage" });
                context.AdditionalValues.Add(new AdditionalValue() { Key = "SOC_Localization", Type = AdditionalValue.ValueType.Socket_Localization, Value = "storeroom" });
                context.AdditionalValues.Add(new AdditionalValue() { Key = "SOC_Localization", Type = AdditionalValue.ValueType.Socket_Localization, Value = "kids_room" });
                context.AdditionalValues.Add(new AdditionalValue() { Key = "SOC_Localization", Type = AdditionalValue.ValueType.Socket_Localization, Value = "studio" });
                context.AdditionalValues.Add(new AdditionalValue() { Key = "SOC_Localization", Type = AdditionalValue.ValueType.Socket_Localization, Value = "outdoor" });

                // Twenty-three type names, with Key "SOC_Type" and Type Socket. "UNKNOWN" is the
                // fifth entry here, not the last as in the cable list.
                context.AdditionalValues.Add(new AdditionalValue() { Key = "SOC_Type", Type = AdditionalValue.ValueType.Socket, Value = "EIB_actuator" });
                context.AdditionalValues.Add(new AdditionalValue() { Key = "SOC_Type", Type = AdditionalValue.ValueType.Socket, Value = "EIC_sensor" });
                context.AdditionalValues.Add(new AdditionalValue() { Key = "SOC_Type", Type = AdditionalValue.ValueType.Socket, Value = "water_boiler" });
                context.AdditionalValues.Add(new AdditionalValue() { Key = "SOC_Type", Type = AdditionalValue.ValueType.Socket, Value = "distr_board" });
                context.AdditionalValues.Add(new AdditionalValue() { Key = "SOC_Type", Type = AdditionalValue.ValueType.Socket, Value = "UNKNOWN" });
                context.AdditionalValues.Add(new AdditionalValue() { Key = "SOC_Type", Type = AdditionalValue.ValueType.Socket, Value = "telephone_connector" });
                context.AdditionalValues.Add(new AdditionalValue() { Key = "SOC_Type", Type = AdditionalValue.ValueType.Socket, Value = "tv_socket" });
                context.AdditionalValues.Add(new AdditionalValue() { Key = "SOC_Type", Type = AdditionalValue.ValueType.Socket, Value = "EDP_socket" });
                context.AdditionalValues.Add(new AdditionalValue() { Key = "SOC_Type", Type = AdditionalValue.ValueType.Socket, Value = "call_station" });
                context.AdditionalValues.Add(new AdditionalValue() { Key = "SOC_Type", Type = AdditionalValue.ValueType.Socket, Value = "elec_bell" });
                context.AdditionalValues.Add(new AdditionalValue() { Key = "SOC_Type", Type = AdditionalValue.ValueType.Socket, Value = "socket" });
                context.AdditionalValues.Add(new AdditionalValue() { Key = "SOC_Type", Type = AdditionalValue.ValueType.Socket, Value = "selective_switch" });
                context.AdditionalValues.Add(new AdditionalValue() { Key = "SOC_Type", Type = AdditionalValue.ValueType.Socket, Value = "circuit_breaker" });
                context.AdditionalValues.Add(new AdditionalValue() { Key = "SOC_Type", Type = AdditionalValue.ValueType.Socket, Value = "series_switch" });
                context.AdditionalValues.Add(new AdditionalValue() { Key = "SOC_Type", Type = AdditionalValue.ValueType.Socket, Value = "lamp" });
                context.AdditionalValues.Add(new AdditionalValue() { Key = "SOC_Type", Type = AdditionalValue.ValueType.Socket, Value = "button" });
                context.AdditionalValues.Add(new AdditionalValue() { Key = "SOC_Type", Type = AdditionalValue.ValueType.Socket, Value = "dimmer_switch" });
                context.AdditionalValues.Add(new AdditionalValue() { Key = "SOC_Type", Type = AdditionalValue.ValueType.Socket, Value = "stop_switch" });
                context.AdditionalValues.Add(new AdditionalValue() { Key = "SOC_Type", Type = AdditionalValue.ValueType.Socket, Value = "stop_button" });
                context.AdditionalValues.Add(new AdditionalValue() { Key = "SOC_Type", Type = AdditionalValue.ValueType.Socket, Value = "rol_shut_switch" });
                context.AdditionalValues.Add(new AdditionalValue() { Key = "SOC_Type", Type = AdditionalValue.ValueType.Socket, Value = "rol_shut_button" });
                context.AdditionalValues.Add(new AdditionalValue() { Key = "SOC_Type", Type = AdditionalValue.ValueType.Socket, Value = "motion_detector" });
                context.AdditionalValues.Add(new AdditionalValue() { Key = "SOC_Type", Type = AdditionalValue.ValueType.Socket, Value = "device_connector" });
            }
            catch (Exception) { context.SaveChanges(); }
            // Called after the try/catch, so it runs whether or not an Add threw.
            base.Seed(context);
        }
    }
    /// <summary>
    /// Tables are exposed as DbSet properties. The two repair methods issue raw SQL through the
    /// database property, so their changes go straight to the store and skip the change tracker.
    /// </summary>
    class BRITELINContext : DbContext, Tools.IContext
    {
        /// <summary>
        /// The string is handed unchanged to the DbContext base constructor. That constructor
        /// accepts either a full connection string or a connection name.
        /// </summary>
        internal BRITELINContext(string ConnectionString)
            : base(ConnectionString)
        {
            // SetInitializer is static and applies to every BRITELINContext. The initializer itself
            // runs on the first use of a context, not here. Setting it on each construction only
            // replaces the strategy with an equal one.
            System.Data.Entity.Database.SetInitializer(new BRITELINContextInitializer());
        }
        /// <summary>
        /// Finds every tree row that names itself as parent (TreeId = ParentId) and re-parents it
        /// to its customer id. For example, a row with TreeId 5, ParentId 5 and CustomerId 2 ends
        /// with ParentId 2. Rows whose ParentId differs from their TreeId are untouched, and
        /// tracked Tree entities keep their old ParentId until reloaded.
        /// </summary>
        public void RepairTreeStructure()
        {
            database.ExecuteSqlCommand("Update Trees Set ParentId = CustomerId where TreeId = ParentId");
        }

        /// <summary>
        /// Returns the number of state entries written, as DbContext.SaveChanges does; the override
        /// adds no behaviour of its own.
        /// </summary>
        public override int SaveChanges()
        {
            return base.SaveChanges();
        }

        /// <summary>
        /// No mapping is configured, so EF conventions set table and column names. The raw SQL in
        /// this class depends on those names staying as they are: Trees, TreeId, ParentId,
        /// CustomerId and Parent_TreeId.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            base.OnModelCreating(modelBuilder);
        }



        /// <summary>
        /// Copies ParentId into Parent_TreeId for tree data tied to id and returns true only in the
        /// customer-wide case. In the single-row cases and when the lookup yields null, it returns
        /// false. The method reads the row at most twice with LINQ, then issues one SQL update. It
        /// does not touch tracked entities and does not need SaveChanges.
        /// </summary>
        public bool RepairParent_TreeId(long id)
        {
            // Reads only the CustomerId of the row whose TreeId is id. A null result skips every
            // update below and the method returns false.
            long? customerId = Trees.Where(t => t.TreeId == id).Select(t => t.CustomerId).FirstOrDefault();
            if (customerId != null)
            {
                // A CustomerId of 0 makes id a customer key. The update then covers every row
                // whose CustomerId equals id, not the row id itself. For example, with id 7 and
                // CustomerId 0, every row with CustomerId 7 gets Parent_TreeId = ParentId, and row
                // 7 keeps its own value.
                if (customerId == 0)
                {
                    // The {0} placeholder is passed by ExecuteSqlCommand as a SQL parameter, not
                    // spliced into the text.
                    database.ExecuteSqlCommand("UPDATE Trees SET Parent_TreeId=ParentId WHERE CustomerId={0}", id);
                    return true;
                }
                // A second round trip for ParentId of the same row, reached only when CustomerId
                // is not 0.
                long? parentid = Trees.Where(t => t.TreeId == id).Select(t => t.ParentId).FirstOrDefault();
                // A ParentId of -1 is written as NULL in Parent_TreeId rather than copied, so the
                // column never holds -1 through this path.
                if (parentid == -1)
                {
                    database.ExecuteSqlCommand("UPDATE Trees SET Parent_TreeId=NULL WHERE TreeId={0}", id);
                    return false;
                }
                else
                {
                    // Any other ParentId is copied as is into Parent_TreeId of this one row. The
                    // method still returns false, so callers cannot tell this case from the NULL
                    // case or from a missing row.
                    database.ExecuteSqlCommand("UPDATE Trees SET Parent_TreeId=ParentId WHERE TreeId={0}", id);
                    return false;
                }
            }
            return false;
        }

        

        /// <summary>
        /// Tree rows carry TreeId, ParentId, CustomerId and Parent_TreeId, which the repair SQL
        /// above reads and writes. Changes made by that SQL are not reflected in entities already
        /// loaded through this set.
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

        /// <summary>
        /// Like the sets above, each property becomes one table named by EF convention from its
        /// entity type, since OnModelCreating adds no configuration.
        /// </summary>
        public DbSet<Setting> Settings { get; set; }
        public DbSet<Person> Persons { get; set; }
        public DbSet<BRITELINUser> BRITELINUsers { get; set; }
        public DbSet<BRITELINLog> BRITELINLogs { get; set; }
        /// <summary>
        /// This set holds every lookup list filled by BRITELINContextInitializer.Seed.
        /// </summary>
        public DbSet<AdditionalValue> AdditionalValues { get; set; }
        /// <summary>
        /// MailLogs, Limits and Inspectors are plain sets with no seed data and no raw SQL in this
        /// class.
        /// </summary>
        public DbSet<MailLog> MailLogs { get; set; }
        public DbSet<Limit> Limits { get; set; }
        public DbSet<Inspector> Inspectors { get; set; }

        /// <summary>
        /// Lower-case alias that returns the same DbContext.Database object on each call. Both
        /// repair methods run their SQL through it.
        /// </summary>
        public System.Data.Entity.Database database
        {
            get
            {
                return Database;
            }
        }
    }
}
