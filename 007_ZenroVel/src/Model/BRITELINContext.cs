/*
 * Entity Framework 6 context that maps each entity type to a table through its DbSet properties.
 * Both constructors switch off proxy creation and lazy loading. Entities therefore come back as
 * plain instances of their own classes, and navigation properties stay unloaded unless a query
 * includes them. Each constructor also registers GMSTDBInitializer for this context type.
 * OnModelCreating adds two relationships in fluent form.
 */
using System;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.ComponentModel.DataAnnotations.Schema;

namespace ZenroVel.Model
{
    public class BRITELINContext : DbContext
    {
        /// <summary>
        /// Uses a connection string fixed in the code; the other constructor takes one from the
        /// caller.
        /// </summary>
        public BRITELINContext()
            : base("Data Source=dbserver.example;Initial Catalog=GMSTdb;Persist Security Info=True;User ID=gmstuser;Password=<password>")
        {
            this.Configuration.ProxyCreationEnabled = false;
			this.Configuration.LazyLoadingEnabled = false;
			// SetInitializer is a static, per-type setting, so each construction registers the
			// same initializer again. It runs when the database is first used.
			Database.SetInitializer<BRITELINContext>(new GMSTDBInitializer());
        }

        /// <summary>
        /// ConnectionString may be a full connection string or a connection name, as the DbContext
        /// base constructor accepts either.
        /// </summary>
        public BRITELINContext(string ConnectionString)
            : base(ConnectionString)
        {
            this.Configuration.ProxyCreationEnabled = false;
            this.Configuration.LazyLoadingEnabled = false;
            Database.SetInitializer<BRITELINContext>(new GMSTDBInitializer());
        }

        public virtual DbSet<Circuit> Circuit { get; set; }
        public virtual DbSet<CoontactPerson> CoontactPerson { get; set; }
		public virtual DbSet<Customer> Customer { get; set; }
		public virtual DbSet<Device> Device { get; set; }
        /// <summary>
        /// Wyniki testow elektrycznych
        /// </summary>
        public virtual DbSet<ElectricalResults> ElectricalResults { get; set; }
        /// <summary>
        /// Lista testow elektrycznych
        /// </summary>
        public virtual DbSet<ElectricalTest> ElectricalTest { get; set; }
        public virtual DbSet<Ground> Ground { get; set; }
        public virtual DbSet<Inspector> Inspector { get; set; }
        public virtual DbSet<Machine> Machine { get; set; }
        public virtual DbSet<MeasuringDevice> MeasuringDevice { get; set; }
        public virtual DbSet<MeasuringPoint> MeasuringPoint { get; set; }
        /// <summary>
        /// Wyniki testow medycznych
        /// </summary>
        public virtual DbSet<MedicalResults> MedicalResults { get; set; }
        /// <summary>
        /// Lista testow medycznych
        /// </summary>
        public virtual DbSet<MedicalTest> MedicalTest { get; set; }
        /// <summary>
        /// The set is named Object but holds Building entities.
        /// </summary>
        public virtual DbSet<Building> Object { get; set; }
        public virtual DbSet<OtherTest> OtherTest { get; set; }
        public virtual DbSet<OtherTestResult> OtherTestResult { get; set; }
        public virtual DbSet<Plane> Plane { get; set; }
        public virtual DbSet<Property> Property { get; set; }
        public virtual DbSet<RCD> RCD { get; set; }
        public virtual DbSet<Room> Room { get; set; }
        public virtual DbSet<SwitchBoard> SwitchBoard { get; set; }
		public virtual DbSet<Test> Test { get; set; }
        public virtual DbSet<Tree> TREE { get; set; }
        public virtual DbSet<Attachment> Attachment { get; set; }
        public virtual DbSet<User> Users { get; set; }
        public virtual DbSet<Settings> Settings { get; set; }
        public virtual DbSet<TreeFile> TreeFiles { get; set; }
        public virtual DbSet<GlobalSetting> GlobalSettings { get; set; }
        public virtual DbSet<Log> Logs { get; set; }
        public virtual DbSet<LoggedMail> Mails { get; set; }
        public virtual DbSet<Template> Templates { get; set; }
        public virtual DbSet<TemplateValues> TemplateValues { get; set; }
        
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Tree refers to itself. ParentId is optional, so a null marks a root node. Cascade
            // delete is off, so deleting a parent does not remove its children; they must be moved
            // or deleted first.
            modelBuilder.Entity<Tree>()
                .HasMany(t => t.Childs)
                .WithOptional(t => t.Parent).HasForeignKey(k => k.ParentId).WillCascadeOnDelete(false);
            // Each TemplateValues row must belong to a Template through a TemplateId column that
            // has no property on the class. As a required relationship, it cascades on delete by
            // EF convention.
            modelBuilder.Entity<Template>().HasMany(t => t.Values).WithRequired(v=>v.Template)
                .Map(m => m.MapKey("TemplateId"));
        }
    }
}
