/*
 * Describes the database context the service layer works through: one Entity Framework DbSet per
 * stored entity, SaveChanges to write pending changes, access to the underlying Database, and two
 * tree repair calls. Because it extends IDisposable, each context should be disposed after use.
 */
using PrivaRen.Database.Structure;
using System;
using System.Data.Entity;

namespace PrivaRen.Database.Tools
{
    interface IContext:IDisposable
    {
        void RepairTreeStructure();
        bool RepairParent_TreeId(long id);
        /// <summary>
        /// Changes made through the DbSets reach the database only when this is called.
        /// </summary>
        int SaveChanges();
        System.Data.Entity.Database database {get;}
        DbSet<Tree> Trees{get;set;}
        DbSet<TreeValue> TreeValues{get; set;}
        DbSet<CustomerSetting> CustomerSetting{get; set;}
        DbSet<TreeFile> TreeFiles{get; set;}
        DbSet<Test> Tests{get; set;}
        DbSet<Measurment> Measurments{get; set;}
        DbSet<MeasurmentValue> MeasurmentValues {get; set;}
        DbSet<Template> Templates {get; set;}
        DbSet<TemplateValue> TemplateValues{get; set;}
        DbSet<Setting> Settings{get; set;}
        DbSet<Person> Persons{get; set;}
        DbSet<BRITELINUser> BRITELINUsers{get; set;}
        DbSet<BRITELINLog> BRITELINLogs{get; set;}
        DbSet<AdditionalValue> AdditionalValues{get; set;}
        DbSet<MailLog> MailLogs{get; set;}
        DbSet<Limit> Limits{get; set;}
        DbSet<Inspector> Inspectors{get; set;}
    }
}
