/*
 * Provides the service's data operations over an Entity Framework context: attachments on tests,
 * files on tree nodes, per-customer and global settings, users, inspectors and contact persons.
 * Every method works through the shared _context field and queries with Where plus FirstOrDefault,
 * so a missing row gives null instead of an exception. Most writes call SaveChanges before
 * returning, so each call commits on its own. Updates usually load the tracked row and copy the
 * incoming object onto it with CurrentValues.SetValues; some methods add a row when none is found,
 * others do nothing. Contact persons hang on tree nodes and are resolved by walking up node
 * parents.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Collections.Generic;
using System.ServiceModel;
using System.Data.Entity;
using System.Security.Cryptography;
using System.IO;
using System.Data.SqlClient;

using ZenroVel.Model;

namespace ZenroVel
{
    public partial class BRITELINService : IGMSTService
    {
        public long AddAttachment(long TestId, string FileUrl)
        {
            Attachment newAttachment = new Attachment
                                       {
                                           Name = FileUrl,
                                           Path = FileUrl,
                                           TestID = TestId,
                                           Test = _context.Test.Where(t => t.Id == TestId).FirstOrDefault(),
                                       };

            _context.Attachment.Add(newAttachment);
            _context.SaveChanges();

            // The key is filled in by SaveChanges, so reading Id before that line would give the
            // default value.
            return newAttachment.Id;
        }

        public void UpdateAttachment(long TestId, Attachment attachment)
        {
            
                // Matching on both TestID and Id means an attachment belonging to another test is
                // left untouched.
                Attachment oldAttachment = _context.Attachment.Where(a => a.TestID == TestId && a.Id == attachment.Id).FirstOrDefault();

                if (oldAttachment != null)
                {
                    // Set before SetValues so the copied scalar values keep the attachment on the
                    // requested test.
                    attachment.TestID = TestId;
                    _context.Entry(oldAttachment).CurrentValues.SetValues(attachment);
                    _context.SaveChanges();
                }
        }

        public Test GetTestForAttachment(long AttachmentId)
        {
            Attachment attachment = _context.Attachment.Where(a => a.Id == AttachmentId).FirstOrDefault();

            if (attachment != null)
            {
                // Looks the test up by TestID with a second query instead of going through the
                // attachment's Test navigation.
                return _context.Test.Where(t => t.Id == attachment.TestID).FirstOrDefault();
            }

            return null;
            
        }

        public void AddFileToNode(long NodeId, string FileUrl)
        {
            // Type is fixed at 1 for files added this way; Parent is null if no node has this id.
            _context.TreeFiles.Add(new TreeFile { Name = FileUrl, ParentId = NodeId, Type = 1, Parent = _context.TREE.Where(t => t.Id == NodeId).FirstOrDefault() });
            _context.SaveChanges();
        }

        public Settings GetSettings(long CustomerId, string Key)
        {
            return _context.Settings.Where(s => s.CustomerID == CustomerId && s.Key == Key).FirstOrDefault();
        }

        public Settings GetGlobalSettings(string Key)
        {
            // Matches on Key alone, so with several customers holding the same key, whichever row
            // the query returns first is used.
            return _context.Settings.Where(s => s.Key == Key).FirstOrDefault();
        }

        public List<User> GetAllUsers()
        {
            return _context.Users.ToList();
        }

        public User GetUserByLogin(string Login)
        {
            return _context.Users.Where(u => u.Login == Login).FirstOrDefault();
        }

        public User GetUserById(long Id)
        {
            return _context.Users.Where(u => u.Id == Id).FirstOrDefault();
        }

        public User Login(string Login, string Password)
        {
            return _context.Users.Where(u => u.Login == Login && u.Password == Password).FirstOrDefault();
        }

        public void SetSettings(long CustomerId, string Key, string Value)
        {

            // The lookup ignores CustomerId, so an existing row with this key from any customer is
            // overwritten, including its CustomerID.
            Settings settings = _context.Settings.Where(s => s.Key == Key).FirstOrDefault();
            Settings setting = new Settings { Key = Key, Value = Value, CustomerID = CustomerId };
            if (settings != null)
            {
                _context.Entry(settings).CurrentValues.SetValues(setting);
            }
            else
            {
                _context.Settings.Add(setting);
            }
            _context.SaveChanges();
        }

        public void SetGlobalSettings(string Key, string Value)
        {
            Settings settings = _context.Settings.Where(s => s.Key == Key).FirstOrDefault();
            Settings setting = new Settings { Key = Key, Value = Value };
            if (settings != null)
            {
                setting.Type = settings.Type;
                settings.Value = Value;
                // The SQL updates every Settings row with this key, across customers, and commits
                // directly without SaveChanges; the tracked entity's Value is set beforehand so it
                // matches in memory.
                _context.Database.ExecuteSqlCommand("update [Settings] set [Value] =@value Where [Key] =@key;", new SqlParameter("value", Value), new SqlParameter("key", Key));
            }
            else
            {
                // New global rows get no CustomerID and no Type from here.
                _context.Settings.Add(setting);
                _context.SaveChanges();
            }
        }

        public Inspector GetDefaultInspector()
        {
            // With several inspectors flagged as default, the one returned depends on the query's
            // order.
            return _context.Inspector.Where(i => i.IsDefault == true).FirstOrDefault();
        }

        public Inspector GetInspectorById(long InspectorId)
        {
            return _context.Inspector.Where(i => i.Id == InspectorId).FirstOrDefault();
        }

        public List<CoontactPerson> GetAllPersons()
        {
            return _context.CoontactPerson.ToList();
        }

        public CoontactPerson GetContactPersonByID(long id)
        {
            return _context.CoontactPerson.Where(c => c.Id == id).FirstOrDefault();
        }
        /// <summary>
        /// Upsert by Id: an existing person has its values replaced, otherwise the passed object is
        /// added as a new row.
        /// </summary>
        public void UpdateContactPerson(CoontactPerson Person)
        {
            CoontactPerson oldPerson = _context.CoontactPerson.Where(c => c.Id == Person.Id).FirstOrDefault();
            if (oldPerson != null)
            {
                _context.Entry(oldPerson).CurrentValues.SetValues(Person);
                _context.SaveChanges();
            }
            else
            {
                _context.CoontactPerson.Add(Person);
                _context.SaveChanges();

            }
        }

        public void RemovePersonFromNode(long NodeId)
        {
            Tree node = _context.TREE.Where(t => t.Id == NodeId).FirstOrDefault();

            if (node != null)
            {
                // Only saves when a person is actually linked; an unlinked or missing node causes
                // no write.
                if (node.CoontactPersonId != null)
                {
                    node.CoontactPerson = null;
                    node.CoontactPersonId = null;
                    _context.SaveChanges();
                }
            }
        }

        public void UpdateContactPersonWithItemNode(CoontactPerson Person, long TreeId)
        {
            // The node is loaded before the person is saved, so a missing node still lets the
            // person be created or updated.
            var node = _context.TREE.Where(t => t.Id == TreeId).FirstOrDefault();

            UpdateContactPerson(Person);
            // Re-read after saving; for a new person SaveChanges has filled Person.Id, so this
            // query finds the row just added.
            CoontactPerson NewPerson = _context.CoontactPerson.Where(p => p.Id == Person.Id).FirstOrDefault();

            if (node != null)
            {
                node.CoontactPerson = NewPerson;
                node.CoontactPersonId = NewPerson.Id;
                _context.SaveChanges();
            }
        }

        public void DeleteContactPerson(long id)
        {
            CoontactPerson contactPerson = _context.CoontactPerson.Where(c => c.Id == id).FirstOrDefault();

            if (contactPerson != null)
            {
                _context.CoontactPerson.Remove(contactPerson);
                _context.SaveChanges();
            }
        }

        public CoontactPerson GetPersonForNode(long TreeId)
        {
            Tree treeItem = _context.TREE.Where(t => t.Id == TreeId).FirstOrDefault();
            if (treeItem != null)
            {
                CoontactPerson person = null;
                // Example with root A, child B, grandchild C and no persons: starting at C it
                // reads C, moves to B, reads B, moves to A, then stops because A has no parent, so
                // A's person is not read; a start at A reads A's own person.
                do
                {
                    person = treeItem.CoontactPerson;
                    treeItem = treeItem.Parent;

                } while (treeItem != null && treeItem.Parent != null && person == null);

                return person;
            }

            return null;
        }

        public void DeleteUser(User User)
        {
            // Looks up by the incoming object's Id, so only the key of the passed user matters.
            User user = _context.Users.Where(u => u.Id == User.Id).FirstOrDefault();

            if (user != null)
            {
                _context.Users.Remove(user);
                _context.SaveChanges();
            }
        }

        public void CreateUser(User NewUser)
        {
            _context.Users.Add(NewUser);
            _context.SaveChanges();
        }

        public void UpdateUser(User User)
        {
            User user = _context.Users.Where(u => u.Id == User.Id).FirstOrDefault();
            if (user != null)
            {
                // Copies all scalar values, including Password, from the passed user onto the
                // stored one.
                _context.Entry(user).CurrentValues.SetValues(User);
                _context.SaveChanges();
            }
        }

        public void SetFileAsDefault(long FileID)
        {
            var file = _context.TreeFiles.Where(f => f.Id == FileID).FirstOrDefault();

            if (file != null)
            {
                // The list includes the chosen file itself, which is cleared here and set again
                // below, all in one SaveChanges.
                var files = _context.TreeFiles.Where(f => f.ParentId == file.ParentId).ToList();
                 foreach (var f in files)
                    {
                        f.IsDefault = false;
                    }

                file.IsDefault = true;
                _context.SaveChanges();
            }
        }

        public List<GlobalSetting> GetGlobalSettingsByType(string Type)
        {
           return _context.GlobalSettings.Where(s => s.ValueType == Type).ToList();
        }

        public GlobalSetting GetGlobalSettingValue(string Type, string Key)
        {
            return _context.GlobalSettings.Where(s => s.ValueType == Type && s.Key == Key).FirstOrDefault();
        }

        public void AddGlobalSetting(GlobalSetting Setting)
        {
            // ValueType and Key together identify a global setting; a match only gets its Value
            // replaced and keeps its other fields.
            GlobalSetting oldSettings = _context.GlobalSettings.Where(s => s.ValueType == Setting.ValueType && s.Key == Setting.Key).FirstOrDefault();
            if (oldSettings != null)
            {
                oldSettings.Value = Setting.Value;
                _context.SaveChanges();
            }
            else
            {
                _context.GlobalSettings.Add(Setting);
                _context.SaveChanges();
            }

        }
 
    }
}
