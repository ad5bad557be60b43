/*
 * Entity Framework data access for global settings, log and mail records, templates, inspectors,
 * named database transactions, electrical tests, attachments and other test results, all through
 * the shared _context. Most methods find a row by id or key with FirstOrDefault, change or remove
 * it, and call SaveChanges at once, so each call stores its own change. A named transaction is
 * started by OpenTransaction and stored in Transactions under its name, and CloseTransaction or
 * RollbackTransaction with the same name ends it and removes the entry. The mail methods pair each
 * LoggedMail with the CoontactPerson whose Id equals the mail's UserId.
 */
using System;
using System.Xml.Serialization;

using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Data.OleDb;
using ZenroVel.Model;
using System.IO;
using System.Data.Entity;
using System.Collections.Concurrent;
using System.Data;
namespace ZenroVel
{
    public partial class BRITELINService : IGMSTService
    {
        public void DeleteGlobalSetting(GlobalSetting Setting)
        {
            // A setting matches only when both ValueType and Key match the argument, and only the
            // first match is removed; if nothing matches, nothing is saved.
            GlobalSetting toremove = _context.GlobalSettings.Where(s => s.ValueType == Setting.ValueType && s.Key == Setting.Key).FirstOrDefault();
            if (toremove != null)
            {
                _context.GlobalSettings.Remove(toremove);
                _context.SaveChanges();
            }
        }

        /// <summary>
        /// Adding a new operation in the Log database
        /// </summary>
        /// <param name="Operation"></param>
        public void AddLogOperation(Log Operation)
        {
            // Saving right away stores each log row on its own.
            _context.Logs.Add(Operation);
            _context.SaveChanges();
        }

        /// <summary>
        /// Getting all the operation in the Log
        /// </summary>
        /// <returns></returns>
        public List<Log> GetAllLoggedValues()
        {
            List<Log> Logs = _context.Logs.ToList();
            return Logs;
        }

        
        /// <summary>
        /// Getting all the operation in the Log of the user
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public List<Log> GetAllLoggedValuesForUser(long userId)
        {
            List<Log> Logs = _context.Logs.Where(l => l.UserId == userId).ToList();
            return Logs;
        }

        /// <summary>
        /// Saving the mail sent to the CoontactPerson
        /// </summary>
        /// <param name="Mail"></param>
        public void SaveMail(LoggedMail Mail)
        {
            _context.Mails.Add(Mail);
            _context.SaveChanges();
        }


        /// <summary>
        /// Getting email list sender by user
        /// </summary>
        /// <returns></returns>
        public List<PairContactPersonMail> GetMailList()
        {
            List<PairContactPersonMail> values = new List<PairContactPersonMail>();
            // Any exception ends the loop, and the pairs collected up to that point are returned
            // with no error.
            try
            {
                // All mails are loaded first, then each one needs its own query to find its
                // person, so the number of queries grows with the number of mails.
                List<LoggedMail> mails = _context.Mails.ToList();
                foreach (LoggedMail mail in mails)
                {
                    CoontactPerson person = _context.CoontactPerson.Where(p => p.Id == mail.UserId).FirstOrDefault();
                    // A mail whose UserId matches no CoontactPerson is left out of the result.
                    if (person != null)
                    {
                        values.Add(new PairContactPersonMail() { Mail = mail, Person = person });
                    }
                }
            }
            catch (Exception)
            {

            }
            return values;
        }

        /// <summary>
        /// Searching the mail by creation Date
        /// </summary>
        /// <param name="Date"></param>
        /// <returns></returns>
        public List<PairContactPersonMail> SearchMailByDate(DateTime Date)
        {
            List<PairContactPersonMail> values = new List<PairContactPersonMail>();

            try
            {
                // The filter is at or before Date, not an exact match, so every mail created up to
                // that moment is returned.
                List<LoggedMail> mails = _context.Mails.Where(m => m.Date <= Date).ToList();
            
                foreach (LoggedMail mail in mails)
                {
                    CoontactPerson person = _context.CoontactPerson.Where(p => p.Id == mail.UserId).FirstOrDefault();
                    if (person != null)
                    {
                        values.Add(new PairContactPersonMail() { Mail = mail, Person = person });
                    }
                }
            }
            catch (Exception )
            {

            }
            return values;
        }

        /// <summary>
        /// Searching the mail by email address of CoontactPerson
        /// </summary>
        /// <param name="Address"></param>
        /// <returns></returns>
        public List<PairContactPersonMail> SearchMailByEmail(string Address)
        {
            List<PairContactPersonMail> values = new List<PairContactPersonMail>();
            try
            {
                // The address must match Email exactly. If several persons share an address, each
                // one adds all of its own mails.
                List<CoontactPerson> people = _context.CoontactPerson.Where(p => p.Email == Address).ToList();
                foreach (CoontactPerson person in people)
                {
                    List<LoggedMail> mails = _context.Mails.Where(m => m.UserId == person.Id).ToList();
                    if (mails != null)
                    {
                        foreach (LoggedMail mail in mails)
                        {
                            values.Add(new PairContactPersonMail() { Mail = mail, Person = person });
                        }
                    }
                }
            }
            catch (Exception)
            {

            }
            return values;
        }


        /// <summary>
        /// Adds a template or updates an existing one and returns its Id. A positive Id finds the
        /// existing row by Id, and Id 0 or below finds it by Name and Type together.
        /// </summary>
        public long AddTemplate(Template template)
        {
            Template existingTemplate = null;
            if (template.Id > 0)
            {
                existingTemplate = _context.Templates.Where(t => t.Id == template.Id).FirstOrDefault();
            }
            else
            {
                existingTemplate = _context.Templates.Where(t => t.Name == template.Name && t.Type == template.Type).FirstOrDefault();
            }
            if (existingTemplate != null)
            {
                // Only stored values whose Id matches an incoming value get the new Limit and
                // Value. For example, if the stored values have Ids 1 and 2 and the incoming ones
                // have 2 and 3, only value 2 changes, and value 3 is not added. The template's own
                // fields are not copied either.
                foreach (TemplateValues value in existingTemplate.Values)
                {
                    TemplateValues templateValue = template.Values.Where(val => val.Id == value.Id).FirstOrDefault();
                    if (templateValue != null)
                    {
                        value.Limit = templateValue.Limit;
                        value.Value = templateValue.Value;
                    }
                }
                _context.SaveChanges();
            }
            else
            {
                // The Id of the added template is set by SaveChanges, so the returned Id is read
                // after the save.
                existingTemplate = _context.Templates.Add(template);
                _context.SaveChanges();
            }
            return existingTemplate.Id;
        }

        public void DeleteTemplate(Template template)
        {
            // The template is looked up by Id first, and by Name and Type only when no row has
            // that Id.
            Template toremove = _context.Templates.Where(t => t.Id == template.Id).FirstOrDefault();
            if (toremove != null)
            {
                // The template's values are removed in the same save as the template itself.
                _context.TemplateValues.RemoveRange(toremove.Values);
                _context.Templates.Remove(toremove);
                _context.SaveChanges();
            }
            else
            {
                toremove = _context.Templates.Where(t => t.Name == template.Name && t.Type == template.Type).FirstOrDefault();
                if (toremove != null)
                {
                    _context.TemplateValues.RemoveRange(toremove.Values);
                    _context.Templates.Remove(toremove);
                    _context.SaveChanges();
                }
            }
        }

        public Template GetTemplateById(long TemplateId)
        {
            return _context.Templates.Where(t => t.Id == TemplateId).FirstOrDefault();
        }

        public List<Template> GetAllTemplates()
        {
            List<Template> templates = _context.Templates.ToList();
            if (templates != null)
            {
                foreach (Template template in templates)
                {
                    // Each template's Values are loaded by TemplateId in a separate query and set
                    // on the template before the list is returned.
                    template.Values = _context.TemplateValues.Where(val => val.TemplateId == template.Id).ToList();
                }
            }
            return templates;
        }

        public List<long> GetTemplatesForNode(long nodeId)
        {
            List<long> templates = new List<long>();
            // Gets the OtherTests collection of every Test under the tree node, so the result
            // holds one collection per test.
            List<ICollection<OtherTest>> otherTest = _context.Test.Where(t => t.TreeId == nodeId).Select(t=>t.OtherTests).ToList();
            if (otherTest != null)
            {
                foreach (ICollection<OtherTest> other in otherTest)
                {
                    foreach (OtherTest otherTest1 in other)
                    {
                        // A template counts for an other test when its Name equals the test's Name
                        // and its Type is "OtherTest". The same template Id can be added more than
                        // once if several tests use the same name.
                        Template template= _context.Templates.Where(t => t.Name == otherTest1.Name && t.Type == "OtherTest").FirstOrDefault();
                        if (template != null)
                            templates.Add(template.Id);
                    }
                }
            }
            return templates;
        }

        /// <summary>
        /// Updates the inspector with the same Id if one exists, or adds it otherwise, and returns
        /// the stored Id.
        /// </summary>
        public long AddNewInspector(Inspector Inspector)
        {
            Inspector inspector = _context.Inspector.Where(i => i.Id == Inspector.Id).FirstOrDefault();
            if (inspector != null)
            {
                // SetValues copies the incoming property values onto the tracked entity, so only
                // the changed columns are written.
                _context.Entry(inspector).CurrentValues.SetValues(Inspector);
                _context.SaveChanges();
                return inspector.Id;
            }
            else
            {
                inspector = _context.Inspector.Add(Inspector);
                _context.SaveChanges();
                return inspector.Id;
            }

        }
        public void RemoveInspector(long InspectorId)
        {
            // An unknown InspectorId is ignored.
            Inspector inspector = _context.Inspector.Where(i => i.Id == InspectorId).FirstOrDefault();
            if (inspector != null)
            {
                _context.Inspector.Remove(inspector);
                _context.SaveChanges();
            }

        }
        public List<Inspector> GetAllInspectors()
        {
            List<Inspector> inspectors = _context.Inspector.ToList();
            return inspectors;
        }

        public void OpenTransaction(string Name)
        {
            // A name containing ";" or "--" is rejected with an exception before any transaction
            // is started. The same check is done by CloseTransaction and RollbackTransaction.
            if (Name.Contains(";") || Name.Contains("--"))
                throw new Exception("Security issues! detected SQl injection");
            // The transaction is opened on the shared context, so later SaveChanges calls on that
            // context run inside it until it is committed or rolled back.
            DbContextTransaction transaction= _context.Database.BeginTransaction(IsolationLevel.ReadCommitted);
            // If the name is already in Transactions, TryAdd leaves the existing entry in place
            // and the new transaction is not stored.
            Transactions.TryAdd(Name, transaction);

        }
        public void CloseTransaction(string Name)
        {
            if (Name.Contains(";") || Name.Contains("--"))
                throw new Exception("Security issues! detected SQl injection");
            DbContextTransaction transaction = null;
            // An unknown name does nothing. For a known name, the transaction is committed before
            // its entry is removed.
            if (Transactions.TryGetValue(Name, out transaction))
            {
                transaction.Commit();
                Transactions.TryRemove(Name, out transaction);
            }
        }
        public void RollbackTransaction(string Name)
        {
            if (Name.Contains(";") || Name.Contains("--"))
                throw new Exception("Security issues! detected SQl injection");
            DbContextTransaction transaction = null;
            if (Transactions.TryGetValue(Name, out transaction))
            {
                // The rollback happens before the entry is removed, so a failed rollback leaves
                // the name still registered.
                transaction.Rollback();
                Transactions.TryRemove(Name, out transaction);
            }

        }

        public void DeleteElectricalTest(long ElectricalTestID)
        {
            ElectricalTest old=_context.ElectricalTest.Where(e => e.Id == ElectricalTestID).FirstOrDefault();
            if (old != null)
            {
                // The results are loaded by ElectricalTestID and removed along with the test, and
                // one SaveChanges deletes them all together.
                old.ElectricalResults = _context.ElectricalResults.Where(e => e.ElectricalTestID == ElectricalTestID).ToList();
                _context.ElectricalResults.RemoveRange(old.ElectricalResults);
                _context.ElectricalTest.Remove(old);
                _context.SaveChanges();
            }
        }
        public List<Attachment> GetAttachmentsForTest(long TestId)
        {
            return _context.Attachment.Where(a => a.TestID == TestId).ToList();
        }
        public long AddElectricalTest(ElectricalTest Test)
        {
            // The Test navigation property is filled from TestID before the add. It is null when
            // no Test has that Id.
            Test.Test = _context.Test.Where(t => t.Id == Test.TestID).FirstOrDefault();
            _context.ElectricalTest.Add(Test);
            _context.SaveChanges();
            // The Id is read after SaveChanges, which sets it for the new row.
            return Test.Id;
        }

        public string GetFileNameById(long id)
        {
            Attachment attachment = _context.Attachment.Where(a => a.Id == id).FirstOrDefault();
            if (attachment == null)
                return string.Empty;
            return attachment.Path;
        }
        public void UpdateOtherTestResult(long Id, OtherTestResult OtherTestResult)
        {
            OtherTestResult current = _context.OtherTestResult.Where(r => r.Id == Id).FirstOrDefault();
            if (current != null)
            {
                // The key Id is set on the incoming object so that SetValues does not change the
                // tracked row's key. If no result has that Id, nothing is updated.
                OtherTestResult.Id = Id;
                _context.Entry(current).CurrentValues.SetValues(OtherTestResult);
                _context.SaveChanges();
            }
        }
        public List<OtherTestResult> GetOtherTestResults(long OtherTestId)
        {
            // Returns every result linked to the given other test, or an empty list when there are
            // none.
            return _context.OtherTestResult.Where(o => o.OtherTestID == OtherTestId).ToList();
        }

       
    }
}
