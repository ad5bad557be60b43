/*
 * Implements the service contract as a set of independent request handlers over one database. Each
 * opens a fresh context from SettingsProvider.ConnectionString through returnContext, runs one
 * query or change, saves, and returns either detached copies made by CreateStandAloneObject or
 * simple status values. The data is a tree of nodes linked by ParentId and grouped by CustomerId,
 * with key/value entries, stored files, a contact person and tests with measurements hanging off
 * each node; deletions walk these links from children to parents before one SaveChanges. Uploaded
 * files are written to a folder and only their paths are stored, either in TreeFile rows or in a
 * measurement's Description. Calls share the static connection string and endpoint list in
 * SettingsProvider, a static TransactionScope, and two instance fields used by node deletion and
 * the search for nodes without tests.
 */
using PrivaRen.Database;
using PrivaRen.Database.Structure;
using PrivaRen.Database.Tools;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection.Emit;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceProcess;
using System.Transactions;

namespace PrivaRen.Communication {
    /// <summary>
    /// UseSynchronizationContext = false lets WCF dispatch calls on its own worker threads instead
    /// of posting them to the synchronization context of the thread that opened the host, so such a
    /// context cannot serialize incoming requests.
    /// </summary>
    [ServiceBehavior(UseSynchronizationContext = false)]
    internal class BRITELINService : IGMSTService {

        /// <summary>
        /// Static, so a handler attached once is shared by every instance of this service class.
        /// </summary>
        public static EventHandler RequestRestartService;

        /// <summary>
        /// Per-instance switch for DeleteItemNode: it stays true until RepairParent_TreeId reports
        /// success once, after which that repair is skipped for the rest of this instance's life.
        /// </summary>
        private bool flag = true;

        #region Depedency

        /// <summary>
        /// Picks the data context type by inspecting the connection string text: a string
        /// containing the local marker gets the local context, every other string gets the server
        /// context. Every operation below passes SettingsProvider.ConnectionString, so changing
        /// that static value redirects all later calls. The caller owns the returned context and
        /// disposes it through using.
        /// </summary>
        public IContext returnContext(string conn) {
            IType type;

            // Plain case-sensitive substring test; UpdateItem repeats the same marker test to pick
            // a table name, so the two tests must stay in step.
            if (conn.Contains("BRITELINLocal"))
                type = IType.local;
            else
                type = IType.server;

            switch (type) {
                case IType.local:
                    return new BRITELINContextSqLite(conn);

                case IType.server:
                    return new BRITELINContext(conn);

                default:
                    throw new Exception();
            }
        }

        #endregion Depedency

        #region Customers

        /// <summary>
        /// Запит на отримання переліку замовників
        /// </summary>
        /// <returns></returns>
        public long[] GetCustomerList() {
            // Customer roots are ordinary tree rows told apart only by their Type code; just their
            // ids are returned, and callers then fetch each node with GetTreeById.
            using (var context = returnContext(SettingsProvider.ConnectionString)) {
                int customerType = (int)ServiceExtension.NodeType.Customer;
                return context.Trees.Where(t => t.Type == customerType).Select(t => t.TreeId).ToArray();
            }
        }

        #endregion Customers

        #region Tree

        /// <summary>
        /// Запит на отримання елемента
        /// </summary>
        /// <param name="Id"></param>
        /// <param name="IsCustomer"></param>
        /// <returns></returns>
        public Tree GetTreeById(long Id, bool IsCustomer) {
            // Returns a detached copy built by Tree.CreateStandAloneObject, or null when no row
            // has that id, so the copy and not the tracked entity is what leaves the disposed
            // context.
            using (var context = returnContext(SettingsProvider.ConnectionString)) {
                var dbObject = context.Trees.Where(t => t.TreeId == Id).FirstOrDefault();

                if (dbObject != null)
                    return Tree.CreateStandAloneObject(dbObject);
                else
                    return null;
            }
        }

        /// <summary>
        /// Запит на додання нового елемента
        /// </summary>
        /// <param name="Item"></param>
        /// <returns></returns>
        public Tree AddTreeItem(Tree Item) {
            // A null item yields null without opening a context.
            if (Item != null) {
                using (var context = returnContext(SettingsProvider.ConnectionString)) {
                    // Only a positive ParentId is resolved. The parent is looked up in this same
                    // context so the Parent navigation refers to an entity this context already
                    // tracks; if no row has that id, Parent stays null while ParentId keeps the
                    // incoming value.
                    if (Item.ParentId > 0 && Item.ParentId != null) {
                        var parentId = Item.ParentId;
                        var parent = context.Trees.Where(p => p.TreeId == parentId).FirstOrDefault();
                        Item.Parent = parent;
                    }

                    // Add returns the now tracked entity; after SaveChanges its generated TreeId
                    // is filled in, and that instance is the one detached and returned.
                    Item = context.Trees.Add(Item);
                    context.SaveChanges();

                    Tree StandAloneItem = Tree.CreateStandAloneObject(Item);

                    return StandAloneItem;
                }
            } else
                return null;
        }

        /// <summary>
        /// Запит на оновлення елемента
        /// </summary>
        /// <param name="Item"></param>
        /// <returns></returns>
        public Boolean UpdateItem(Tree Item) {
            // Returns false for a null item or an unknown TreeId; otherwise copies the editable
            // scalar fields onto the stored row.
            if (Item != null) {
                using (var context = returnContext(SettingsProvider.ConnectionString)) {
                    long _itemId = Item.TreeId;
                    var _item = context.Trees.Where(t => t.TreeId == _itemId).FirstOrDefault();

                    if (_item != null) {
                        _item.ShortName = Item.ShortName;
                        _item.Name = Item.Name;
                        _item.State = Item.State;
                        _item.Index = Item.Index;
                        _item.ParentId = Item.ParentId;
                        _item.CustomerId = Item.CustomerId;

                        // Values are matched by Key against the incoming item's values, and only
                        // keys the row already has are updated. An incoming key with no stored
                        // counterpart is ignored, and a stored key missing from the input keeps
                        // its old value: stored {A=1, B=2} with incoming {A=5, C=9} gives {A=5,
                        // B=2}.
                        foreach (TreeValue value in _item.TreeValues) {

                            string key = value.Key;

                            TreeValue v = Item.TreeValues
                                .Where(t => t.Key == key)
                                .Select(s => s)
                                .FirstOrDefault();

                            if (v != null)
                                value.Value = v.Value;
                        }


                        // SaveChanges runs first so ParentId already holds the new value when the
                        // raw statement copies it into Parent_TreeId for this one row. The two
                        // branches differ only in the table name, Trees for the server store and
                        // Tree for the local one, chosen by the same marker test that
                        // returnContext uses.
                        if (!SettingsProvider.ConnectionString.Contains("BRITELINLocal")) {
                            context.SaveChanges();
                            context.database.ExecuteSqlCommand("UPDATE Trees SET Parent_TreeId=ParentId WHERE TreeId={0}", Item.TreeId);
                        } else {
                            context.SaveChanges();
                            context.database.ExecuteSqlCommand("UPDATE Tree SET Parent_TreeId=ParentId WHERE TreeId={0}", Item.TreeId);
                        }

                        return true;
                    } else
                        return false;
                }
            } else
                return false;
        }



        /// <summary>
        /// Запит на видалення єлемента
        /// </summary>
        /// <param name="ItemId"></param>
        /// <returns></returns>
        public Boolean DeleteItemNode(long ItemId) {
            // Deletes a node and everything below it, returning false when the node itself is not
            // found. Child subtrees go first through recursive calls, each with its own context
            // and its own SaveChanges, so a failure part way through leaves the children already
            // removed deleted.
            using (IContext context = returnContext(SettingsProvider.ConnectionString)) {


                // The parent-link repair runs at most until its first success in this instance;
                // after that the flag is off and later deletes skip it.
                if (flag) {
                    if (context.RepairParent_TreeId(ItemId))
                        flag = false;
                }




               // Children are found by the ParentId column; ToList materializes their ids so the
               // query has finished before the nested calls start.
               context.Trees
                .Where(t => t.ParentId == ItemId)
                .Select(t => t.TreeId).ToList()
                .ForEach(x => {

                    DeleteItemNode(x);

                });

            // Queried after the recursive calls have saved their deletes.
            Tree dbItem = context.Trees
                .Where(t => t.TreeId == ItemId)
                .FirstOrDefault();

            // RemoveTreeItem only marks rows for removal; this single SaveChanges commits the node
            // together with its values, files, tests and measurements.
            if (dbItem != null) {
                RemoveTreeItem(context, dbItem);

                    
                context.SaveChanges();
                 

                return true;

            }
            else
                return false;

            
            }
        }

        /// <summary>
        /// Marks a node and its subtree for deletion without saving. It recurses through the Trees
        /// navigation collection first, then queues the node's TreeValues and TreeFiles rows, then
        /// its tests with their measurements, and the node last, so dependent rows are always
        /// queued before their owner. Only database rows are removed; files on disk stay where they
        /// are, unlike in DeleteItemFile.
        /// </summary>
        private void RemoveTreeItem(IContext context, Tree dbItem) {

            // ToList takes a copy because removing children during the recursion would otherwise
            // change the collection while it is being enumerated.
            dbItem.Trees
                .ToList()
                .ForEach(x => {

                    RemoveTreeItem(context, x);
                });

            var treeId = dbItem.TreeId;
            context.TreeValues.RemoveRange(context.TreeValues.Where(v => v.TreeId == treeId).ToList());


            context.TreeFiles.RemoveRange(context.TreeFiles.Where(v => v.TreeId == treeId).ToList());


            // Re-reads the node by id as an existence check before removing its tests, which are
            // looked up by TreeId rather than through the navigation.
            var tree = context.Trees.Where(t => t.TreeId == treeId).FirstOrDefault();
            if (tree != null) {
                RemoveAllNodeTests(treeId, context);
            }


            context.Trees.Remove(dbItem);
        }

        /// <summary>
        /// Повертає структуру дерева об’єктів
        /// </summary>
        /// <param name="CustomerId"></param>
        /// <returns></returns>
        public Tree[] GetAllNodes(long CustomerId) {
            

            using (var context = returnContext(SettingsProvider.ConnectionString)) {
                // All nodes of one customer, flattened and sorted by ParentId ascending; callers
                // rebuild the hierarchy from ParentId. ToList runs the database query first, so
                // the copying into stand-alone objects happens in memory and not inside the query.
                return (from node in context.Trees.Where(t => t.CustomerId == CustomerId).OrderBy(t => t.ParentId).ToList()
                       select Tree.CreateStandAloneObject(node)).ToArray();
            }
        }

        /// <summary>
        /// Запит на отримання нащадків елемента
        /// </summary>
        /// <param name="ParentId"></param>
        /// <returns></returns>
        public Tree[] GetNodeChilds(long ParentId) {
            using (var context = returnContext(SettingsProvider.ConnectionString)) {
                // Direct children only, with the highest Index first.
                return (from node in context.Trees.Where(t => t.ParentId == ParentId).OrderByDescending(t => t.Index).ToList()
                        select Tree.CreateStandAloneObject(node)).ToArray();
            }
        }

        /// <summary>
        /// Запит на отримання нащадків елемента певного типу
        /// </summary>
        /// <param name="ParentId"></param>
        /// <param name="Type"></param>
        /// <returns></returns>
        public Tree[] GetNodeChildsByType(long ParentId, int Type) {
            using (var context = returnContext(SettingsProvider.ConnectionString)) {
                // Same as GetNodeChilds, restricted to a single Type code.
                return (from node in context.Trees.Where(t => t.ParentId == ParentId && t.Type == Type).OrderByDescending(t => t.Index).ToList()
                        select Tree.CreateStandAloneObject(node)).ToArray();
            }
        }

        /// <summary>
        /// Запит на отримання налаштувань замовника
        /// </summary>
        /// <param name="CustomerId"></param>
        /// <param name="Key"></param>
        /// <returns></returns>
        public CustomerSetting LoadCustomerSetting(long CustomerId, string Key) {
            using (var context = returnContext(SettingsProvider.ConnectionString)) {
                // Exact match on both customer and key; returns a detached copy or null.
                var dbObject = context.CustomerSetting.Where(v => v.CustomerId == CustomerId && v.Key == Key).FirstOrDefault();

                if (dbObject != null)
                    return CustomerSetting.CreateStandAloneObject(dbObject);
                else
                    return null;
            }
        }

        /// <summary>
        /// Запит на изміну значення усі нащадків
        /// </summary>
        /// <param name="CustomerId"></param>
        /// <param name="Key"></param>
        /// <param name="Value"></param>
        /// <returns></returns>
        public Boolean SaveCustomerSettings(long CustomerId, string Key, string Value) {
            using (var context = returnContext(SettingsProvider.ConnectionString)) {
                // Upsert: adds a row when the customer has no setting with that key, otherwise
                // overwrites Value. It always reports true; a database error surfaces as an
                // exception, not as false.
                var dbObject = context.CustomerSetting.Where(v => v.CustomerId == CustomerId && v.Key == Key).FirstOrDefault();

                if (dbObject == null) {
                    context.CustomerSetting.Add(new CustomerSetting { CustomerId = CustomerId, Key = Key, Value = Value });
                } else {
                    dbObject.Value = Value;
                }

                context.SaveChanges();
                return true;
            }
        }

        #endregion Tree

        #region TreeFiles

        /// <summary>
        /// Запит на додання файлу для вузла
        /// </summary>
        /// <param name="File"></param>
        /// <returns></returns>
        public WCFFileHandler AddFileToNode(WCFFileHandler File) {
            // Any exception raised while validating, writing the file or saving the row is
            // swallowed, and control falls through to the Id -1 reply below.
            try {
                var ItemId = File.TreeId;
                var FileType = File.FileType;

                // Requires a positive TreeId and a non-zero declared Length; the node id is not
                // checked against the Trees table here.
                if (ItemId > 0 && File != null && File.Length > 0) {
                    using (var context = returnContext(SettingsProvider.ConnectionString)) {
                        // The upload is written to disk before the row is created; FilePath stores
                        // the full path AddFile chose, which may carry a numeric prefix.
                        var path = AddFile(File);


                        // FileType arrives as an int and is cast straight to TreeFile.FileTypes.
                        var dbObject = new TreeFile {
                            TreeId = ItemId,
                            Type = (TreeFile.FileTypes)FileType,
                            FilePath = path,
                            FileDate = File.Date
                        };

                        dbObject = context.TreeFiles.Add(dbObject);
                        context.SaveChanges();

                        // The reply carries only the new TreeFileId and the current time, with an
                        // empty MemoryStream in place of any content.
                        var handler = new WCFFileHandler();


                        handler.Id = dbObject.TreeFileId;

                        handler.Date = DateTime.Now;
                        handler.FileByteStream = new MemoryStream();

                        return handler;
                    }


                }
            } catch (Exception) {
            }


            // Failure reply: Id -1 tells the caller that nothing was stored.
            WCFFileHandler returnhandler = new WCFFileHandler();
            returnhandler.Id = -1;
            returnhandler.FileByteStream = new MemoryStream();
            returnhandler.Date = DateTime.Now;

            return returnhandler;
        }

        /// <summary>
        /// Copies the upload stream into the configured output folder and returns the full path it
        /// wrote. Folder and file name are joined by plain concatenation, so DefaultFileOutput must
        /// end with a directory separator. Only the file-name part of the client's name is kept,
        /// which drops any directory parts it sent.
        /// </summary>
        private static string AddFile(WCFFileHandler File) {
            var InFile = File.FileByteStream;
            var outFilePath = SettingsProvider.DefaultFileOutput;

            int counter = 0;

            var outName = Path.GetFileName(File.FileName);

            // Name clashes are resolved by prefixing a counter, and each new prefix goes onto the
            // already prefixed name: if report.pdf exists it tries 0_report.pdf, and if that
            // exists too, 1_0_report.pdf, and so on.
            while (System.IO.File.Exists(outFilePath + outName)) {
                outName = counter.ToString() + "_" + outName;
                counter++;
            }

            // Copies in 128-byte chunks until Read returns 0, which works for streams whose length
            // is not known in advance.
            var buff = new byte[128];

            // FileMode.Create would overwrite a file, but the loop above has already picked a name
            // that did not exist.
            using (var writer = new FileStream(outFilePath + outName, FileMode.Create, FileAccess.ReadWrite))
            {
                int bytes = 0;
                while ((bytes = InFile.Read(buff, 0, buff.Length)) > 0)
                {
                    writer.Write(buff, 0, bytes);
                }

                writer.Close();
            }
            return outFilePath + outName;
        }

        /// <summary>
        /// Запит на видалення файлу
        /// </summary>
        /// <param name="ItemId"></param>
        /// <param name="FileId"></param>
        /// <returns></returns>
        public Boolean DeleteItemFile(long ItemId, long FileId) {
            // Both ids must match, so a file id that belongs to another node counts as not found
            // and the method returns false.
            using (var context = returnContext(SettingsProvider.ConnectionString)) {
                var dbItem = context.TreeFiles.Where(f => f.TreeId == ItemId && f.TreeFileId == FileId).FirstOrDefault();

                if (dbItem != null) {

                    // Deleting from disk is best effort: a failure is logged, and the finally
                    // block still removes the row, so the method returns true even when the file
                    // remains. File.Delete does not throw for a file that is already gone.
                    try {
                        File.Delete(dbItem.FilePath);
                    } catch (Exception ex) {
                        PrivaRenService.LogInfo($"Could not delete file:{dbItem.FilePath}\n Error: {ex.Message}");
                    }  finally {

                        context.TreeFiles.Remove(dbItem);
                        context.SaveChanges();
                    }



                    return true;
                } else
                    return false;
            }
        }

        /// <summary>
        /// Задати файл фотографії як файл за замовчуванням
        /// </summary>
        /// <param name="ItemId"></param>
        /// <param name="PhotoId"></param>
        /// <returns></returns>
        public Boolean SetPhotoAsDefault(long ItemId, long PhotoId) {
            using (var context = returnContext(SettingsProvider.ConnectionString)) {
                // Only a row of type Photo on that node qualifies; a row already marked
                // DefaultPhoto or of any other type returns false. The node's other photos keep
                // their current types.
                var dbItem = context.TreeFiles.Where(f => f.TreeId == ItemId && f.TreeFileId == PhotoId && f.Type == TreeFile.FileTypes.Photo).FirstOrDefault();

                if (dbItem != null) {
                    dbItem.Type = TreeFile.FileTypes.DefaultPhoto;

                    context.SaveChanges();

                    return true;
                } else
                    return false;
            }
        }

        /// <summary>
        /// Запит на отримання файлу
        /// </summary>
        /// <param name="File"></param>
        /// <returns></returns>
        public WCFFileHandler DownloadFile(WCFFileHandler File) {
            // Returns null when the row is missing or its file no longer exists on disk.
            using (var context = returnContext(SettingsProvider.ConnectionString)) {
                var FileId = File.Id;

                var dbFile = context.TreeFiles.Where(f => f.TreeFileId == FileId).FirstOrDefault();

                if (dbFile != null && System.IO.File.Exists(dbFile.FilePath)) {
                    var DownloadedFile = new WCFFileHandler();

                    //get time
                    DownloadedFile.Date = DateTime.Now;

                    // The file stream is handed to the reply open and read-only and is not
                    // disposed here. FileName carries the full stored path, whereas
                    // GetFileDescription sends only the file-name part.
                    DownloadedFile.FileByteStream = new FileStream(dbFile.FilePath, FileMode.Open, FileAccess.Read);
                    DownloadedFile.FileName = dbFile.FilePath;

                    DownloadedFile.Id = dbFile.TreeFileId;

                    return DownloadedFile;
                } else
                    return null;
            }
        }

        /// <summary>
        /// Стягнути ссисок файлів пов'язаних із єлементом
        /// </summary>
        /// <param name="ItemId"></param>
        /// <param name="Type"></param>
        /// <returns></returns>
        public long[] GetFilesForNode(long ItemId, int Type) {
            using (var context = returnContext(SettingsProvider.ConnectionString)) {
                // A negative Type means no filter: -1 returns every file id of the node, while 0
                // or more returns only files of that type.
                if (Type > -1) {
                    var type = (TreeFile.FileTypes)Type;
                    return context.TreeFiles
                        .Where(t => t.TreeId == ItemId && t.Type == type)
                        .Select(t => t.TreeFileId).ToArray();
                } else
                    return context.TreeFiles
                        .Where(t => t.TreeId == ItemId)
                        .Select(t => t.TreeFileId).ToArray();
            }
        }

        #endregion TreeFiles

        #region Tests

        /// <summary>
        /// Запит на отримання переліку тестів для замовника
        /// </summary>
        /// <param name="CustomerId"></param>
        /// <returns></returns>
        public Test[] GetAllTests(long CustomerId) {
            using (var context = returnContext(SettingsProvider.ConnectionString)) {
                // Gathers tests through each customer node's Tests navigation, so tests on any
                // node of the customer are included.
                return (from test in context.Trees
                        .Where(t => t.CustomerId == CustomerId)
                        .SelectMany(t => t.Tests).ToList()
                        select Test.CreateStandAloneObject(test))
                        .ToArray();
            }
        }

        /// <summary>
        /// Запит на отримання переліку тестів для вязла
        /// </summary>
        /// <param name="ItemId"></param>
        /// <returns></returns>
        public Test[] GetItemTests(long ItemId) {
            using (var context = returnContext(SettingsProvider.ConnectionString)) {
                return (from test in context.Tests
                        .Where(t => t.TreeId == ItemId).ToList()
                        select Test.CreateStandAloneObject(test))
                        .ToArray();
            }
        }

        /// <summary>
        /// Повертає список тестів для елемента в заданому проміжку часу
        /// </summary>
        /// <param name="ItemId"></param>
        /// <param name="From"></param>
        /// <param name="To"></param>
        /// <returns></returns>
        public Test[] GetTestForItemByRange(long ItemId, DateTime From, DateTime To) {
            using (var context = returnContext(SettingsProvider.ConnectionString)) {
                // Both ends of the date range are inclusive.
                return (from test in context.Tests
                        .Where(t => t.TreeId == ItemId && t.TestDate >= From && t.TestDate <= To).ToList()
                        select Test.CreateStandAloneObject(test))
                        .ToArray();
            }
        }

        /// <summary>
        /// Повертає останній тест для елемента
        /// </summary>
        /// <param name="ItemId"></param>
        /// <returns></returns>
        public Test GetLastTestForNode(long ItemId) {
            using (var context = returnContext(SettingsProvider.ConnectionString)) {
                // Latest test by TestDate; SearchForNodes uses this to work out when the next test
                // is due.
                var test = context.Tests.Where(t => t.TreeId == ItemId).OrderByDescending(t => t.TestDate).FirstOrDefault();

                if (test != null)
                    return Test.CreateStandAloneObject(test);
                else
                    return null;
            }
        }


        /// <summary>
        /// Оновити тест вузла
        /// </summary>
        /// <param name="Test"></param>
        /// <returns></returns>
        public Boolean UpdateTest(Test Test) {
            // Copies the editable fields onto the stored test while leaving TreeId and the
            // measurements unchanged; returns false for an unknown id.
            using (var context = returnContext(SettingsProvider.ConnectionString)) {
                long testId = Test.TestId;

                var dbTest = context.Tests.Where(t => t.TestId == testId).FirstOrDefault();

                if (dbTest != null) {
                    dbTest.TestDate = Test.TestDate;
                    dbTest.Evaluation = Test.Evaluation;
                    dbTest.BRITELINUser = Test.BRITELINUser;
                    dbTest.Inspector = Test.Inspector;
                    dbTest.ProtectionCLass = Test.ProtectionCLass;
                    dbTest.SequenceName = Test.SequenceName;
                    dbTest.Tester = Test.Tester;
                    dbTest.TesterSerialNumber = Test.TesterSerialNumber;
                    dbTest.TesterSoftware = Test.TesterSoftware;
                    dbTest.TesterUsed = Test.TesterUsed;
                    context.SaveChanges();
                    return true;
                } else
                    return false;
            }
        }

        /// <summary>
        /// Оновлення випробування
        /// </summary>
        /// <param name="Measurment"></param>
        /// <returns></returns>
        public Boolean UpdateMeasurment(Measurment Measurment) {
            // Returns false when the id is unknown; the final return lies outside the using, so
            // that path also disposes the context first.
            using (var context = returnContext(SettingsProvider.ConnectionString)) {
                var _measurmentId = Measurment.MeasurmentId;
                var dbMeasurment = context.Measurments.Where(m => m.MeasurmentId == _measurmentId).FirstOrDefault();

                if (dbMeasurment != null) {
                    dbMeasurment.Description = Measurment.Description;
                    // The stored date is kept when the incoming one, formatted with the current
                    // culture, reads exactly as this literal, the default DateTime value in a
                    // dotted day.month.year format. Under any other culture format the date is
                    // always copied.
                    if(Measurment.Date.ToString()!= "01.01.0001 00:00:00")
                        dbMeasurment.Date = Measurment.Date;
                    dbMeasurment.Evaluate = Measurment.Evaluate;
                    dbMeasurment.SubType = Measurment.SubType;

                    // Updates only stored values by Key; new keys in the incoming measurement are
                    // not added. When several incoming values share a key, each is applied in
                    // turn, so the last one wins.
                    foreach (var value in dbMeasurment.MeasurmentValues) {
                        var key = value.Key;

                        Measurment.MeasurmentValues.Where(v => v.Key == key).ToList().ForEach(y =>
                        {
                            if (y != null) {
                                value.Value = y.Value;
                                value.SubValue = y.SubValue;
                                value.Description = y.Description;
                                value.Evaluate = y.Evaluate;
                            }
                        });
                    }

                    context.SaveChanges();

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Запит на отримання тесту
        /// </summary>
        /// <param name="MeasurmentId"></param>
        /// <param name="Type"></param>
        /// <returns></returns>
        public Test GetTestForMeasurmentByType(long MeasurmentId, int Type) {
            // The measurement must match both id and Type; its Test is returned as a detached
            // copy, or null when nothing matches.
            using (var context = returnContext(SettingsProvider.ConnectionString)) {
                var dbItem = context.Measurments
                .Where(m => m.MeasurmentId == MeasurmentId && m.Type == Type)
                .Select(m => m.Test).FirstOrDefault();

                if (dbItem != null)
                    return Test.CreateStandAloneObject(dbItem);
                else
                    return null;
            }
        }

        /// <summary>
        /// Queues every test of the node, with their measurements and values, for deletion without
        /// saving; the caller's SaveChanges commits it. Shared by RemoveTreeItem and the public
        /// RemoveAllNodeTests.
        /// </summary>
        private static void RemoveAllNodeTests(long ItemId, IContext context) {
            var tests = context.Tests.Where(t => t.TreeId == ItemId).ToList();


            if (tests != null && tests.Count > 0) {
                tests.ForEach(x => {
                    RemoveTestAndValues(context, x);
                });
                
            }
        }

        /// <summary>
        /// Removes children before parents: each measurement's values, then the measurement, then
        /// the test. The measurement collection is copied with ToList because removals change it
        /// while it is being walked.
        /// </summary>
        private static void RemoveTestAndValues(IContext context, Test test) {
            test.Measurments.ToList()
                .ForEach(y =>
                {
                    context.MeasurmentValues.RemoveRange(y.MeasurmentValues);
                    context.Measurments.Remove(y);
                });

            context.Tests.Remove(test);
        }

        /// <summary>
        /// Видалити всі тести для вузла
        /// </summary>
        /// <param name="ItemId"></param>
        /// <returns></returns>
        public Boolean RemoveAllNodeTests(long ItemId) {
            // Returns false when the node does not exist and true otherwise, including when the
            // node had no tests.
            using (var context = returnContext(SettingsProvider.ConnectionString)) {
                var dbTree = context.Trees.Where(t => t.TreeId == ItemId).FirstOrDefault();
                if (dbTree != null) {
                    RemoveAllNodeTests(ItemId, context);

                    context.SaveChanges();


                    return true;
                } else
                    return false;
            }
        }

        /// <summary>
        /// Видалення певного тесту
        /// </summary>
        /// <param name="TestId"></param>
        /// <returns></returns>
        public Boolean RemoveTest(long TestId) {
            using (var context = returnContext(SettingsProvider.ConnectionString)) {
                // Uses the same removal path as node deletion, limited to the test with this id;
                // returns false when none matches.
                var tests = context.Tests.Where(t => t.TestId == TestId).ToList();
                if (tests != null && tests.Count > 0) {
                    tests.ForEach(x =>
                    {
                        RemoveTestAndValues(context, x);
                    });

                    context.SaveChanges();

                    return true;
                } else
                    return false;
            }
        }

        #endregion Tests

        #region Measurments

        /// <summary>
        /// Видаляє випробування із бази даних
        /// </summary>
        /// <param name="MeasurmentId"></param>
        /// <returns></returns>
        public Boolean RemoveMeasurments(long MeasurmentId) {
            using (var context = returnContext(SettingsProvider.ConnectionString)) {
                // Values are removed before their measurement, and both go out in one SaveChanges.
                var dbItem = context.Measurments.Where(m => m.MeasurmentId == MeasurmentId).FirstOrDefault();

                if (dbItem != null) {
                    context.MeasurmentValues.RemoveRange(dbItem.MeasurmentValues);
                    context.Measurments.Remove(dbItem);
                    context.SaveChanges();
                    return true;
                } else
                    return false;
            }
        }

        /// <summary>
        /// Запит на додання нового результату тесту до бази даних
        /// </summary>
        /// <param name="Measurment"></param>
        /// <returns></returns>
        public long AddMeasurment(Measurment Measurment) {
            // Returns the new MeasurmentId, or -1 when the measurement is null, its TestId matches
            // no test, or anything throws.
            try {
                if (Measurment != null) {
                    using (var context = returnContext(SettingsProvider.ConnectionString)) {
                        var testId = Measurment.TestId;

                        var dbTest = context.Tests.Where(t => t.TestId == testId).FirstOrDefault();
                        if (dbTest != null) {
                            // Pointing the measurement at the tracked test, and each value back at
                            // the measurement, lets one Add and one SaveChanges insert the whole
                            // graph with matching foreign keys.
                            Measurment.Test = dbTest;

                            Measurment.MeasurmentValues.ToList().ForEach(x =>
                            {
                                x.Measurment = Measurment;
                            });

                            Measurment = context.Measurments.Add(Measurment);

                            context.SaveChanges();

                            return Measurment.MeasurmentId;
                        } else
                            return -1; //якшо не знаходить тесту в таблиці
                    }
                } else
                    return -1;
            } catch (Exception el) {
                return -1;
            }
        }

        /// <summary>
        /// Запит на отримання переліку вимірювань для тесту за типом вимірювання
        /// </summary>
        /// <param name="TestId"></param>
        /// <param name="MeasurmentType"></param>
        /// <returns></returns>
        public Measurment[] GetMeasurmentsForTest(long TestId, int MeasurmentType) {
            using (var context = returnContext(SettingsProvider.ConnectionString)) {
                // Filters on both TestId and the Type code.
                return (from node in context.Measurments.Where(m => m.TestId == TestId && m.Type == MeasurmentType).ToList()
                        select Measurment.CreateStandAloneObject(node)).ToArray();
            }
        }

        #endregion Measurments

        #region Photos

        /// <summary>
        /// Запит на додання файлу для окремого виміру
        /// </summary>
        /// <param name="File"></param>
        /// <returns></returns>
        public WCFFileHandler AddExternalFile(WCFFileHandler File) {
            // The handler's TestId and Date are read before anything else; the file content itself
            // is consumed by AddFile only when the test exists.
            var TestId = File.TestId;
            var date = File.Date;

            using (var context = returnContext(SettingsProvider.ConnectionString)) {
                var test = context.Tests.Where(t => t.TestId == TestId).FirstOrDefault();

                // When the test exists, the upload is written to disk and recorded as a
                // measurement of type ExternalFile whose Description holds the full file path;
                // GetExternalFile relies on that field to find the file again.
                if (test != null) {
                    string path = AddFile(File);

                    var toSave = new Measurment() {
                        Date = date,
                        Type = (int)Measurment.MeasurmentType.ExternalFile,
                        TestId = test.TestId,
                        Test = test,
                        Description = path
                    };

                    toSave = context.Measurments.Add(toSave);

                    context.SaveChanges();

                    // Success returns the new MeasurmentId; an unknown test returns Id -1 and
                    // writes no file.
                    return new WCFFileHandler() {
                        Id = toSave.MeasurmentId,
                        FileByteStream = new MemoryStream(),
                        Date = DateTime.Now
                    };
                }
            }

            return new WCFFileHandler() {
                Id = -1,
                FileByteStream = new MemoryStream(),
                Date = DateTime.Now
            };
        }

        /// <summary>
        /// Запит на отримання фотографії за описом вимірювання (external)
        /// </summary>
        /// <param name="FileId"></param>
        /// <returns></returns>
        public WCFFileHandler GetExternalFile(WCFFileHandler FileId) {
            using (var context = returnContext(SettingsProvider.ConnectionString)) {
                var MeasrumentId = FileId.Id;
                var type = (int)Measurment.MeasurmentType.ExternalFile;

                // Only measurements of type ExternalFile qualify, so an ordinary measurement id
                // returns null.
                var dbitem = context.Measurments.Where(x => x.MeasurmentId == MeasrumentId && x.Type == type).FirstOrDefault();
                if (dbitem != null) {
                    var _path = dbitem.Description;
                    var handler = new WCFFileHandler();
                    // The path comes from Description as stored by AddExternalFile. The stream
                    // stays open and is handed to the reply; the Seek to 0 makes reading start at
                    // the beginning, and Length is taken from the stream itself.
                    FileStream stream = new System.IO.FileStream(_path, FileMode.Open);

      

                    stream.Seek(0, SeekOrigin.Begin);

                    handler.FileByteStream = stream;
                    handler.Length = stream.Length;
      



                    return handler;
                } else
                    return null;
            }
        }

        #endregion Photos

        /// <summary>
        /// Запит на отримання опису справи
        /// </summary>
        /// <param name="File"></param>
        /// <returns></returns>
        public WCFFileHandler GetFileDescription(WCFFileHandler File) {
            using (var context = returnContext(SettingsProvider.ConnectionString)) {
                var FileId = File.Id;

                // Returns name, size and the stored FileDate without any content; the file must
                // still exist on disk, otherwise the result is null.
                var dbFile = context.TreeFiles.Where(f => f.TreeFileId == FileId).FirstOrDefault();

                if (dbFile != null && System.IO.File.Exists(dbFile.FilePath)) {
                    var DownloadedFile = new WCFFileHandler();

                    DownloadedFile.FileName = Path.GetFileName(dbFile.FilePath);

                    // The size is found by reading the whole file into memory and taking the array
                    // length.
                    DownloadedFile.Length = System.IO.File.ReadAllBytes(dbFile.FilePath).Length;

                    DownloadedFile.FileByteStream = new MemoryStream();


                    DownloadedFile.Date = dbFile.FileDate;

                    return DownloadedFile;
                } else
                    return null;
            }
        }

        /// <summary>
        /// Запит на отримання налаштуваня
        /// </summary>
        /// <param name="Key"></param>
        /// <returns></returns>
        public Database.Structure.Setting GetGlobalSettings(string Key) {
            using (var context = returnContext(SettingsProvider.ConnectionString)) {
                // Global settings are keyed by Key alone, with no customer id; returns a detached
                // copy or null.
                var dbItem = context.Settings.Where(s => s.Key == Key).FirstOrDefault();

                if (dbItem != null)
                    return Database.Structure.Setting.CreateStandAloneObject(dbItem);
                else
                    return null;
            }
        }

        /// <summary>
        /// Запит на оновлення, або створення налаштуваня
        /// </summary>
        /// <param name="Key"></param>
        /// <param name="Value"></param>
        /// <returns></returns>
        public Boolean SetGlobalSettings(string Key, string Value, Byte[] BinaryContent) {
            using (var context = returnContext(SettingsProvider.ConnectionString)) {
                // Upsert that overwrites Value and BinaryContent together, so passing null
                // BinaryContent clears stored binary data; always true once saved.
                var dbItem = context.Settings.Where(s => s.Key == Key).FirstOrDefault();

                if (dbItem != null) {
                    dbItem.Value = Value;
                    dbItem.BinaryContent = BinaryContent;
                } else {
                    dbItem = new Database.Structure.Setting { Key = Key, Value = Value, BinaryContent = BinaryContent };
                    dbItem = context.Settings.Add(dbItem);
                }

                context.SaveChanges();

                return true;
            }
        }

        #region Persons

        /// <summary>
        /// Повертає список всіх контактних осіб
        /// </summary>
        /// <returns></returns>
        public Person[] GetAllPersons() {
            using (var context = returnContext(SettingsProvider.ConnectionString)) {
                // Every person, unfiltered.
                return (from person in context.Persons.ToList()
                        select Person.CreateStandAloneObject(person)).ToArray();
            }
        }

        /// <summary>
        /// Повертає контактну особу для даного вузла
        /// </summary>
        /// <param name="NodeId"></param>
        /// <returns></returns>
        public Person GetNodePersons(long NodeId) {
            using (var context = returnContext(SettingsProvider.ConnectionString)) {
                // Selects only the node's PersonId. FirstOrDefault yields null both when the node
                // is missing and when it has no person, and ids of 0 or below are also treated as
                // no person.
                var dbNode = context.Trees
                    .Where(n => n.TreeId == NodeId)
                    .Select(t => t.PersonId).FirstOrDefault();

                if (dbNode != null && dbNode > 0) {
                    var person = context.Persons.Where(p => p.PersonId == dbNode).FirstOrDefault();

                    return person != null ? Person.CreateStandAloneObject(person) : null;
                }

                return null;
            }
        }

        /// <summary>
        /// Відаляє контактну особу з бази даних
        /// </summary>
        /// <param name="PersonId"></param>
        /// <returns></returns>
        public Boolean DeletePerson(long PersonId) {
            using (var context = returnContext(SettingsProvider.ConnectionString)) {
                // Only the person row is removed; nodes referring to it are not changed here.
                var dbPerson = context.Persons.Where(p => p.PersonId == PersonId).FirstOrDefault();

                if (dbPerson != null) {
                    context.Persons.Remove(dbPerson);
                    context.SaveChanges();

                    return true;
                } else
                    return false;
            }
        }

        /// <summary>
        /// Оновлення особи
        /// </summary>
        /// <param name="Person"></param>
        /// <returns></returns>
        public Boolean UpdatePerson(Person Person) {
            using (var context = returnContext(SettingsProvider.ConnectionString)) {
                var id = Person.PersonId;
                var dbPerson = context.Persons.Where(p => p.PersonId == id).FirstOrDefault();

                if (dbPerson != null) {
                    dbPerson.Email = Person.Email;
                    dbPerson.Name = Person.Name;
                    dbPerson.PhoneNumber = Person.PhoneNumber;
                    dbPerson.Surrname = Person.Surrname;

                    context.SaveChanges();

                    return true;
                } else
                    return false;
            }
        }

        /// <summary>
        /// Додає новий зв'язки між особою та об'єктом
        /// </summary>
        /// <param name="PersonId"></param>
        /// <param name="NodeId"></param>
        /// <returns></returns>
        public Boolean AddOrRemovePersonToNode(long PersonId, long NodeId, Boolean RemoveRelation) {
            // Both the node and the person must exist, otherwise the result is false.
            using (var context = returnContext(SettingsProvider.ConnectionString)) {
                var dbNode = context.Trees.Where(t => t.TreeId == NodeId).FirstOrDefault();
                var dbPerson = context.Persons.Where(p => p.PersonId == PersonId).FirstOrDefault();

                if (dbPerson != null && dbNode != null) {
                    // Removal happens only when the node currently points at this person. If
                    // RemoveRelation is set but the node points at someone else or at nobody,
                    // control falls through, the node is linked to this person, and the result is
                    // true.
                    if (RemoveRelation) {
                        //Check if person is connected to this
                        if (dbNode.PersonId == PersonId) {
                            //Remove relation
                            dbNode.PersonId = null;
                            dbNode.Person = null;

                            context.SaveChanges();

                            return true;
                        }
                    }

                    // The navigation and the foreign key are both set so they agree when
                    // SaveChanges runs.
                    dbNode.Person = dbPerson;
                    dbNode.PersonId = dbPerson.PersonId;

                    context.SaveChanges();
                    return true;
                } else
                    return false;
            }
        }

        /// <summary>
        /// Видаляє зв'язки вузла з особою
        /// </summary>
        /// <param name="NodeId"></param>
        /// <returns></returns>
        public Boolean RemovePersonFromNode(long NodeId) {
            using (var context = returnContext(SettingsProvider.ConnectionString)) {
                var dbNode = context.Trees.Where(t => t.TreeId == NodeId).FirstOrDefault();

                // Clears the link only; the person row stays.
                if (dbNode != null) {
                    dbNode.PersonId = null;
                    dbNode.Person = null;

                    context.SaveChanges();

                    return true;
                } else
                    return false;
            }
        }

        #endregion Persons

        #region Settings

        /// <summary>
        /// Метод викликаеться після закінчення процесу налаштування системи
        /// </summary>
        /// <param name="Connectionstring"></param>
        /// <returns></returns>
        public Boolean RefreshDatabaseSettings(string Connectionstring) {
            // Stores the new connection string in the static SettingsProvider; every later call
            // builds its context from it, so this switches the database for all instances at once.
            // The value is not tested here.
            SettingsProvider.ConnectionString = Connectionstring;
            return true;
        }

        /// <summary>
        /// Перевіряє, чи була створена база даних та показчики
        /// </summary>
        /// <returns></returns>
        public Boolean IsFirstStart() {
            // True when no connection string is set yet, whether null or empty.
            return string.IsNullOrEmpty(SettingsProvider.ConnectionString);
        }

        #endregion Settings

        #region Users

        /// <summary>
        /// Видалення користувача
        /// </summary>
        /// <param name="UserToDeleteId"></param>
        /// <returns></returns>
        public Boolean DeleteBRITELINUser(long UserToDeleteId) {
            using (var context = returnContext(SettingsProvider.ConnectionString)) {
                // Returns false for an unknown id; log rows carrying that CallerId are not touched
                // here.
                var dbUser = context.BRITELINUsers.Where(u => u.BRITELINUserId == UserToDeleteId).FirstOrDefault();

                if (dbUser != null) {
                    context.BRITELINUsers.Remove(dbUser);

                    context.SaveChanges();

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Вносить зміни у дані користувача
        /// </summary>
        /// <param name="User"></param>
        /// <returns></returns>
        public Boolean UpdateBritelinUser(BRITELINUser User) {
            using (var context = returnContext(SettingsProvider.ConnectionString)) {
                var userId = User.BRITELINUserId;
                // Copies every listed field as sent, Login, Password and the mail settings
                // included, so a field the client leaves empty overwrites the stored value.
                var dbUser = context.BRITELINUsers.Where(u => u.BRITELINUserId == userId).FirstOrDefault();

                if (dbUser != null) {
                    dbUser.Email = User.Email;
                    dbUser.EmailHost = User.EmailHost;
                    dbUser.EmailLogin = User.EmailLogin;
                    dbUser.EmailPassword = User.EmailPassword;
                    dbUser.EmailPort = User.EmailPort;
                    dbUser.EnableSsl = User.EnableSsl;
                    dbUser.Login = User.Login;
                    dbUser.Password = User.Password;
                    dbUser.Type = User.Type;

                    context.SaveChanges();
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Повернути користувача по ім'ю (логіну)
        /// </summary>
        /// <param name="Login"></param>
        /// <returns></returns>
        public Database.Structure.BRITELINUser GetUserByLogin(string Login) {
            using (var context = returnContext(SettingsProvider.ConnectionString)) {
                // Exact match on Login; when several rows share it, the first one is returned.
                var dbItem = context.BRITELINUsers.Where(u => u.Login == Login).FirstOrDefault();
                return dbItem != null ? Database.Structure.BRITELINUser.CreateStandAloneObject(dbItem) : null;
            }
        }

        /// <summary>
        /// Вернути список всіх користувачів
        /// </summary>
        /// <returns></returns>
        public Database.Structure.BRITELINUser[] GetAllUsers() {
            // Any failure, such as an unreachable database, yields null instead of an exception.
            try {
                using (var context = returnContext(SettingsProvider.ConnectionString)) {
                    return (from user in context.BRITELINUsers.ToList()
                            select Database.Structure.BRITELINUser.CreateStandAloneObject(user)).ToArray();
                }
            } catch (Exception el) {
                return null;
            }
        }

        #endregion Users

        #region Logs

        /// <summary>
        /// Додати логову подію
        /// </summary>
        /// <param name="Log"></param>
        /// <returns></returns>
        public Boolean AppendLog(BRITELINLog Log) {
            using (var context = returnContext(SettingsProvider.ConnectionString)) {
                // Inserts the incoming entity as it is; always true once the save succeeds.
                context.BRITELINLogs.Add(Log);
                context.SaveChanges();

                return true;
            }
        }

        /// <summary>
        /// Повертає користувача по ідентифікатору
        /// </summary>
        /// <param name="Id"></param>
        /// <returns></returns>
        public Database.Structure.BRITELINUser GetUserById(long Id) {
            using (var context = returnContext(SettingsProvider.ConnectionString)) {
                var dbItem = context.BRITELINUsers.Where(u => u.BRITELINUserId == Id).FirstOrDefault();
                return dbItem != null ? Database.Structure.BRITELINUser.CreateStandAloneObject(dbItem) : null;
            }
        }

        /// <summary>
        /// Повертає перелік всіх логових подій даного користувача
        /// </summary>
        /// <param name="UserId"></param>
        /// <returns></returns>
        public Database.Structure.BRITELINLog[] GetLogForUser(long UserId) {
            using (var context = returnContext(SettingsProvider.ConnectionString)) {
                // Logs are tied to users through CallerId.
                return (from log in context.BRITELINLogs.Where(u => u.CallerId == UserId).ToList()
                        select Database.Structure.BRITELINLog.CreateStandAloneObject(log)).ToArray();
            }
        }

        /// <summary>
        /// Повертає всі події в системі
        /// </summary>
        /// <returns></returns>
        public Database.Structure.BRITELINLog[] GetAllLogs() {
            using (var context = returnContext(SettingsProvider.ConnectionString)) {
                return (from log in context.BRITELINLogs.ToList()
                        select Database.Structure.BRITELINLog.CreateStandAloneObject(log)).ToArray();
            }
        }

        #endregion Logs

        #region AdditionalValues

        /// <summary>
        /// Дістати додаткові значення за типом
        /// </summary>
        /// <param name="Type"></param>
        /// <returns></returns>
        public AdditionalValue[] GetValueByType(AdditionalValue.ValueType Type) {
            using (var context = returnContext(SettingsProvider.ConnectionString)) {
                // Filtered by the ValueType enum only.
                return (from value in context.AdditionalValues.Where(a => a.Type == Type).ToList()
                        select AdditionalValue.CreateStandAloneObject(value)).ToArray();
            }
        }

        /// <summary>
        /// Видаляє додаткове значення
        /// </summary>
        /// <param name="Key"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public Boolean RemoveValue(string Key, AdditionalValue.ValueType Type) {
            using (var context = returnContext(SettingsProvider.ConnectionString)) {
                // Removes the first row matching Key and Type, leaving any others with the same
                // pair; RemoveSingleValue also matches on Value.
                var dbValue = context.AdditionalValues.Where(a => a.Key == Key && a.Type == Type).FirstOrDefault();

                if (dbValue != null) {
                    context.AdditionalValues.Remove(dbValue);
                    context.SaveChanges();

                    return true;
                } else
                    return false;
            }
        }

        #endregion AdditionalValues

        #region MailLogs

        /// <summary>
        /// Додає новий запис в таблицю історії повідомлень
        /// </summary>
        /// <param name="MailBody"></param>
        /// <param name="PersonId"></param>
        /// <returns></returns>
        public Boolean AddMailLog(string MailBody, long PersonId) {
            using (var context = returnContext(SettingsProvider.ConnectionString)) {
                // Date is stamped with the service's local time when the entry is stored.
                context.MailLogs.Add(new MailLog {
                    Date = DateTime.Now,
                    PersonId = PersonId,
                    Value = MailBody
                });
                context.SaveChanges();

                return true;
            }
        }

        /// <summary>
        /// Повертає перелік всіх повідомлень
        /// </summary>
        /// <returns></returns>
        public MailLog[] GetMailList() {
            using (var context = returnContext(SettingsProvider.ConnectionString)) {
                return (from mail in context.MailLogs.ToList()
                        select MailLog.CreateStandAloneObject(mail)).ToArray();
            }
        }

        /// <summary>
        /// Повернути список повідомлень за датою
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public MailLog[] GetMailByDate(DateTime date) {
            using (var context = returnContext(SettingsProvider.ConnectionString)) {
                // The window runs from midnight to 23:59:59 of the given day with both bounds
                // exclusive, so an entry stamped exactly at midnight, or at 23:59:59 or later, is
                // not returned.
                var dateFrom = date.Date;
                var dateTo = dateFrom.AddHours(23).AddMinutes(59).AddSeconds(59);

                return context.MailLogs
                    .Where(t => t.Date > dateFrom && t.Date < dateTo).ToList()
                    .Select(s => MailLog.CreateStandAloneObject(s)).ToArray();
            }
        }

        /// <summary>
        /// Повернути список всіх повідомлень для даної адреси
        /// </summary>
        /// <param name="MailAdr"></param>
        /// <returns></returns>
        public MailLog[] GetMailByAddress(string MailAdr) {
            using (var context = returnContext(SettingsProvider.ConnectionString)) {
                // Finds the first person with exactly that Email and returns their mail entries;
                // the result is null, not an empty array, when no person matches.
                var person = context.Persons.Where(c => c.Email == MailAdr).FirstOrDefault();

                if (person != null)
                    return context.MailLogs
                        .Where(t => t.PersonId == person.PersonId).ToList()
                        .Select(s => MailLog.CreateStandAloneObject(s))
                        .ToArray();

                return null;
            }
        }

        #endregion MailLogs

        #region Templates

        /// <summary>
        /// Оновити проект
        /// </summary>
        /// <param name="Template"></param>
        /// <returns></returns>
        public Boolean UpdateTemplate(Template Template) {
            // Two update paths chosen by the Description text. When Description is set and lacks
            // the marker, the template keeps its values and only stored ones are updated by Key.
            // Otherwise the type is forced to DefaultProject and the whole value set is replaced.
            if (Template.Description != null && !Template.Description.Contains("TOMEK")) {
                using (var context = returnContext(SettingsProvider.ConnectionString)) {
                    var id = Template.TemplateId;
                    var dbTemplate = context.Templates.Where(t => t.TemplateId == id).FirstOrDefault();

                    if (dbTemplate != null) {
                        dbTemplate.Name = Template.Name;
                        dbTemplate.Selector = Template.Selector;
                        dbTemplate.Type = Template.Type;

                        // Stored values are matched by Key. Incoming keys with no stored
                        // counterpart are ignored, and stored keys absent from the input keep
                        // their data.
                        if (dbTemplate.TemplateValues != null &&
                            dbTemplate.TemplateValues.Count() != 0) {
                            foreach (var value in dbTemplate.TemplateValues) {
                                var key = value.Key;

                                var nValue = Template.TemplateValues.Where(s => s.Key == key).FirstOrDefault();

                                if (nValue != null) {
                                    value.SubType = nValue.SubType;
                                    value.SubValue = nValue.SubValue;
                                    value.Value = nValue.Value;
                                }
                            }
                        }

                        context.SaveChanges();

                        return true;
                    } else
                        return false;
                }
            } else {
                using (var context = returnContext(SettingsProvider.ConnectionString)) {
                    var id = Template.TemplateId;
                    var dbTemplate = context.Templates.Where(t => t.TemplateId == id).FirstOrDefault();

                    if (dbTemplate != null) {
                        dbTemplate.Name = Template.Name;
                        dbTemplate.Selector = Template.Selector;
                        dbTemplate.Type = (int)Template.TemplateType.DefaultProject;

                        // The old values are loaded and materialized before any new ones are
                        // added, so the RemoveRange at the end removes only rows that existed
                        // before, not the fresh copies.
                        IList<TemplateValue> oldValues = new List<TemplateValue>();

                        oldValues = context.TemplateValues.Where(x => x.TemplateId == id).ToList<TemplateValue>();

                        if(Template.TemplateValues != null && Template.TemplateValues.Count > 0) {
                            foreach (var item in Template.TemplateValues) {
                                item.TemplateId = Template.TemplateId;

                                // Fresh TemplateValue objects are built from the incoming items,
                                // so they are inserted as new rows instead of attaching the
                                // incoming instances.
                                var value = new TemplateValue() {
                                    Description = item.Description,
                                    SubType = item.SubType,
                                    TemplateId = item.TemplateId,
                                    SubValue = item.SubValue,
                                    Template = item.Template,
                                    Key = item.Key,
                                    Value = item.Value
                                };

                                context.TemplateValues.Add(value);
                            }
                        }

                        // Additions and removals commit together in the single SaveChanges below;
                        // with an empty or null incoming list the template is left with no values.
                        context.TemplateValues.RemoveRange(oldValues);

                        context.SaveChanges();
                        return true;
                    } else
                        return false;
                }
            }
        }

        /// <summary>
        /// Returns true without reading its argument or touching the database.
        /// </summary>
        public Boolean Updatecostambokubazjebal2(Template Template) {
            return true;
        }

        /// <summary>
        /// Видаляє проект
        /// </summary>
        /// <param name="TemplateId"></param>
        /// <returns></returns>
        public Boolean DeleteTemplate(long TemplateId) {
            using (var context = returnContext(SettingsProvider.ConnectionString)) {
                // Removes the values first, then the template, in one save; returns false for an
                // unknown id.
                var dbTemplate = context.Templates.Where(t => t.TemplateId == TemplateId).FirstOrDefault();

                if (dbTemplate != null) {
                    context.TemplateValues.RemoveRange(dbTemplate.TemplateValues);
                    context.Templates.Remove(dbTemplate);

                    context.SaveChanges();

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Повернути проект за селектором та типом
        /// </summary>
        /// <param name="Selector"></param>
        /// <param name="Type"></param>
        /// <returns></returns>
        public Database.Structure.Template GetTemplate(long Selector, Template.TemplateType Type) {
            using (var context = returnContext(SettingsProvider.ConnectionString)) {
                int type = (int)Type;
                // The enum is converted to its int code first because Type is stored as an int;
                // the first match wins when several templates share a selector and type.
                var dbTemplate = context.Templates.Where(t => t.Selector == Selector && t.Type == type).FirstOrDefault();
                return dbTemplate != null ? Database.Structure.Template.CreateStandAloneObject(dbTemplate) : null;
            }
        }

        /// <summary>
        /// Повертає всі проекти
        /// </summary>
        /// <returns></returns>
        public Database.Structure.Template[] GetAllTemplates() {
            using (var context = returnContext(SettingsProvider.ConnectionString)) {
                return (from template in context.Templates.ToList()
                        select Database.Structure.Template.CreateStandAloneObject(template)).ToArray();
            }
        }

        /// <summary>
        /// Вернути проект за його ідентифікатором
        /// </summary>
        /// <param name="TemplateId"></param>
        /// <returns></returns>
        public Database.Structure.Template GetTemplateById(long TemplateId) {
            using (var context = returnContext(SettingsProvider.ConnectionString)) {
                var dbTemplate = context.Templates.Where(t => t.TemplateId == TemplateId).FirstOrDefault();
                return dbTemplate != null ? Database.Structure.Template.CreateStandAloneObject(dbTemplate) : null;
            }
        }

        #endregion Templates

        #region Limits

        /// <summary>
        /// Додати обмеження
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public Boolean AddLimit(string key, string value) {
            using (var context = returnContext(SettingsProvider.ConnectionString)) {
                // No duplicate check, so the same key and value can be added more than once, and
                // RemoveLimit then removes only one row per call.
                context.Limits.Add(new Limit { Value = value, Key = key });
                context.SaveChanges();

                return true;
            }
        }

        /// <summary>
        /// Видалити обмеження
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public Boolean RemoveLimit(string key, string value) {
            using (var context = returnContext(SettingsProvider.ConnectionString)) {
                // Key and value must both match exactly; only the first matching row is removed.
                var dblimit = context.Limits.Where(l => l.Key == key && l.Value == value).FirstOrDefault();

                if (dblimit != null) {
                    context.Limits.Remove(dblimit);
                    context.SaveChanges();

                    return true;
                } else
                    return false;
            }
        }

        /// <summary>
        /// Вернути обмеження
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public Limit[] GetLimits(string key) {
            using (var context = returnContext(SettingsProvider.ConnectionString)) {
                return (from item in context.Limits.Where(l => l.Key == key).ToList()
                        select Limit.CreateStandAloneObject(item)).ToArray();
            }
        }

        #endregion Limits

        #region Inspectors

        /// <summary>
        /// Оновити інфомрацію про інспектора
        /// </summary>
        /// <param name="Inspector"></param>
        /// <returns></returns>
        public Boolean UpdateInspector(Inspector Inspector) {
            using (var context = returnContext(SettingsProvider.ConnectionString)) {
                var id = Inspector.InspectorId;
                var dbInspector = context.Inspectors.Where(i => i.InspectorId == id).FirstOrDefault();

                if (dbInspector != null) {
                    dbInspector.Name = Inspector.Name;
                    // IsDefault is copied as sent and other inspectors keep their flags, so more
                    // than one can be marked default; GetDefaultInspector then returns the first
                    // it finds.
                    dbInspector.IsDefault = Inspector.IsDefault;

                    context.SaveChanges();

                    return true;
                } else
                    return false;
            }
        }

        /// <summary>
        /// Видалити інспектора
        /// </summary>
        /// <param name="Inspector"></param>
        /// <returns></returns>
        public Boolean RemoveInspector(Inspector Inspector) {
            using (var context = returnContext(SettingsProvider.ConnectionString)) {
                var id = Inspector.InspectorId;
                var dbInspector = context.Inspectors.Where(i => i.InspectorId == id).FirstOrDefault();
                if (dbInspector != null) {
                    context.Inspectors.Remove(dbInspector);
                    context.SaveChanges();

                    return true;
                } else
                    return false;
            }
        }

        /// <summary>
        /// Повернути інспектора по його ідентифікатору
        /// </summary>
        /// <param name="InspectorId"></param>
        /// <returns></returns>
        public Inspector GetInspectorById(long InspectorId) {
            using (var context = returnContext(SettingsProvider.ConnectionString)) {
                var dbInspector = context.Inspectors.Where(i => i.InspectorId == InspectorId).FirstOrDefault();
                return dbInspector != null ? Inspector.CreateStandAloneObject(dbInspector) : null;
            }
        }

        /// <summary>
        /// Повертає інспектора, в якого вказано, що він є початковим
        /// </summary>
        /// <returns></returns>
        public Inspector GetDefaultInspector() {
            using (var context = returnContext(SettingsProvider.ConnectionString)) {
                var dbInspector = context.Inspectors.Where(i => i.IsDefault).FirstOrDefault();
                return dbInspector != null ? Inspector.CreateStandAloneObject(dbInspector) : null;
            }
        }

        /// <summary>
        /// Повертає список всіх інспекторів
        /// </summary>
        /// <returns></returns>
        public Inspector[] GetInspectors() {
            using (var context = returnContext(SettingsProvider.ConnectionString)) {
                return (from item in context.Inspectors.ToList()
                        select Inspector.CreateStandAloneObject(item)).ToArray();
            }
        }

        #endregion Inspectors

        #region Transaction Scope

        /// <summary>
        /// Static, so one transaction scope is shared by every instance and every caller of this
        /// service; the lock guards only reading and writing the reference, not the use of the
        /// scope.
        /// </summary>
        private static TransactionScope _scope;
        private static object syncRoot = new Object();

        private static TransactionScope Scope {
            get {
                lock (syncRoot) {
                    return _scope;
                }
            }
            set {
                lock (syncRoot) {
                    _scope = value;
                }
            }
        }

        /// <summary>
        /// Перевіряє, чи не якась транзакція вже запущена
        /// </summary>
        /// <returns></returns>
        public Boolean IsTransactionOpened() {
            // Reports whether OpenTransaction has been called without a matching CloseTransaction.
            return Scope != null;
        }

        /// <summary>
        /// Відкриває транзакцію
        /// </summary>
        /// <returns></returns>
        public Boolean OpenTransaction() {
            // A TransactionScope becomes the ambient transaction of the thread that creates it;
            // the new scope replaces whatever reference was stored before.
            Scope = new TransactionScope();
            return true;
        }

        /// <summary>
        /// Закриває транзакцію
        /// </summary>
        /// <param name="PerformCommit"></param>
        /// <returns></returns>
        public Boolean CloseTransaction(Boolean PerformCommit) {
            // With PerformCommit the scope is marked complete; without it the scope is disposed
            // uncompleted, which rolls the transaction back. Either way the stored reference is
            // cleared, and the result is true even when no scope was open.
            if (PerformCommit && Scope != null)
                Scope.Complete();
            else if (Scope != null)
                Scope.Dispose();

            Scope = null;

            return true;
        }

        #endregion Transaction Scope

        /// <summary>
        /// Adds a test under an existing node and returns its new TestId, or -1 when TreeId matches
        /// no node; measurements are added separately through AddMeasurment.
        /// </summary>
        public long AddTest(Test Test) {
            using (var context = returnContext(SettingsProvider.ConnectionString)) {
                var treeid = Test.TreeId;

                var node = context.Trees.Where(t => t.TreeId == treeid).FirstOrDefault();

                if (node != null) {
                    Test.TreeId = treeid;
                    Test.Tree = node;

                    Test = context.Tests.Add(Test);
                    context.SaveChanges();

                    return Test.TestId;
                }
            }

            return -1;
        }

        /// <summary>
        /// The person is saved first so its generated PersonId exists before the node link is
        /// written. A missing node is skipped without error, and the new id is still returned.
        /// </summary>
        public long AddPerson(Person Person, long? NodeId) {
            using (var context = returnContext(SettingsProvider.ConnectionString)) {
                Person = context.Persons.Add(Person);
                context.SaveChanges();

                if (NodeId != null && NodeId.HasValue) {
                    var id = NodeId.Value;

                    var node = context.Trees.Where(t => t.TreeId == id).FirstOrDefault();

                    if (node != null) {
                        node.Person = Person;
                        node.PersonId = Person.PersonId;

                        context.SaveChanges();
                    }
                }

                return Person.PersonId;
            }
        }

        /// <summary>
        /// Returns the new user id, or -1 when the insert fails for any reason.
        /// </summary>
        public long CreateBRITELINUser(BRITELINUser User) {
            try {
                using (var context = returnContext(SettingsProvider.ConnectionString)) {
                    User = context.BRITELINUsers.Add(User);
                    context.SaveChanges();

                    return User.BRITELINUserId;
                }
            } catch {
                return -1;
            }
        }

        /// <summary>
        /// Inserts the value as sent and returns the generated id.
        /// </summary>
        public long AddAdditionalValue(AdditionalValue Value) {
            using (var context = returnContext(SettingsProvider.ConnectionString)) {
                Value = context.AdditionalValues.Add(Value);
                context.SaveChanges();

                return Value.AdditionalValueId;
            }
        }

        /// <summary>
        /// New templates of type Project are stored as DefaultProject, while other types keep
        /// theirs. Each value is pointed back at the template so both are inserted together;
        /// TemplateValues must not be null here.
        /// </summary>
        public long AddNewTemplate(Template Template) {
            using (var context = returnContext(SettingsProvider.ConnectionString)) {
                //add project only
                if (Template.Type == (int)Template.TemplateType.Project)
                    Template.Type = (int)Template.TemplateType.DefaultProject;

                Template = context.Templates.Add(Template);

                foreach (var item in Template.TemplateValues) {
                    item.Template = Template;
                }

                context.SaveChanges();

                return Template.TemplateId;


            }
        }

        /// <summary>
        /// The id is read from the same instance after SaveChanges has filled in the generated key.
        /// </summary>
        public long AddInspector(Inspector Inspector) {
            using (var context = returnContext(SettingsProvider.ConnectionString)) {
                context.Inspectors.Add(Inspector);

                context.SaveChanges();

                return Inspector.InspectorId;
            }
        }

        /// <summary>
        /// Asks the database server to back itself up into a timestamped file in the common
        /// documents folder, then returns that file open for reading; any failure returns null.
        /// </summary>
        public WCFFileHandler CreateBackup() {
            using (var context = returnContext(SettingsProvider.ConnectionString)) {
                try {
                    //make sure file end with ".backup"
                    var _directoryPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments);

                    // Avoids a doubled separator when joining. The file name uses a 12-hour clock
                    // with an AM/PM designator, so two backups within the same second get the same
                    // name.
                    if (_directoryPath.EndsWith("\\")) {
                        _directoryPath = _directoryPath + $"backup-{DateTime.Now:yyyy-MM-dd_hh-mm-ss-tt}.backup";
                    } else
                        _directoryPath = _directoryPath + $"\\backup-{DateTime.Now:yyyy-MM-dd_hh-mm-ss-tt}.backup";

                    // The database name comes from the live connection. The statement runs without
                    // an enclosing transaction because the server refuses BACKUP inside one, and
                    // NOINIT appends to an existing file of that name instead of overwriting it.
                    // The path is resolved on this machine but written by the database server, so
                    // both must reach the same folder.
                    var _dbname = context.database.Connection.Database;
                    var _command = @"BACKUP DATABASE [{0}] TO  DISK = N'{1}' WITH NOFORMAT, NOINIT,  NAME = N'PrivaRenFullBackup', SKIP, NOREWIND, NOUNLOAD,  STATS = 10";

                    context.database.ExecuteSqlCommand(System.Data.Entity.TransactionalBehavior.DoNotEnsureTransaction, string.Format(_command, _dbname, _directoryPath));

                    // The length is read after the statement returns, by which time the server has
                    // written the file.
                    long size = new FileInfo(_directoryPath).Length;

                    WCFFileHandler _handler = new WCFFileHandler() {
                        Date = DateTime.Now,
                        FileByteStream = File.Open(_directoryPath, FileMode.Open, FileAccess.Read),
                        FileName = Path.GetFileName(_directoryPath),
                        FileType = 999,
                        Id = -1,
                        Length = size,
                        TestId = -1,
                        TreeId = -1
                    };

         

                    return _handler;
                    
                } catch (Exception ex) {
                    return null;
                }




            }
        }

        /// <summary>
        /// Restores the database from an uploaded backup: the stream is saved to a timestamped
        /// file, then the database is taken offline, restored over itself and brought back online.
        /// Returns a handler with Id -1 on success, and null on any failure or a missing stream.
        /// </summary>
        public WCFFileHandler LoadBackup(WCFFileHandler file) {
            try {
            if (file != null && file.FileByteStream != null) {
                    var _directoryPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments);

                    if (_directoryPath.EndsWith("\\")) {
                        _directoryPath = _directoryPath + $"backup-{DateTime.Now:yyyy-MM-dd_hh-mm-ss-tt}.backup";
                    } else
                        _directoryPath = _directoryPath + $"\\backup-{DateTime.Now:yyyy-MM-dd_hh-mm-ss-tt}.backup";


                    try {
                        // Works with SqlConnection directly, so the connection string must be one
                        // the SQL Server client can open.
                        using (SqlConnection conn = new SqlConnection(SettingsProvider.ConnectionString)) {
                            conn.Open();

                            using (var outStream = new FileStream(_directoryPath, FileMode.Create, FileAccess.ReadWrite)) {
                                file.FileByteStream.CopyTo(outStream);
                            }

                            // The logical file names inside the backup are fixed; the MOVE clauses
                            // map them onto the physical files the current database already uses.
                            var _dbname = "PrivaRenDb";
                            var _dblog = "PrivaRenDb_log";

                            var _cmd = conn.CreateCommand();
                            // In sys.database_files, type 0 rows are data files and type 1 rows
                            // are log files; ExecuteScalar takes the first of each.
                            _cmd.CommandText = "select physical_name from sys.database_files where type = 0";
                            var dbnametmp = _cmd.ExecuteScalar().ToString();

                            _cmd.CommandText = "select physical_name from sys.database_files where type = 1";
                            var dblogtmp = _cmd.ExecuteScalar().ToString();

                            // The batch switches to master so the target database can be taken
                            // offline, and rollback immediate ends other sessions' open
                            // transactions first. REPLACE lets the restore overwrite the existing
                            // database.
                            _cmd.CommandText =
                                $"USE master;" +
                                $"alter database [{conn.Database}] set offline with rollback immediate; " +
                                $" RESTORE DATABASE {conn.Database} FROM DISK = N'{_directoryPath}' WITH REPLACE, MOVE '{_dbname}' TO '{dbnametmp}',  MOVE '{_dblog}' TO '{dblogtmp}'; " +
                                $"alter database [{conn.Database}] set online;";

                            int rows = _cmd.ExecuteNonQuery();
                        }

                        return new WCFFileHandler() { FileByteStream = new MemoryStream(), Date = DateTime.Now, Id = -1 };

                    } catch (Exception ex) {
                        return null;
                    }

                }


                return null;
            } catch (Exception ex) {
                return null;
            }
        }

        public string GetLocalConnectionString() {
            // Pass-through to SettingsProvider.
            return SettingsProvider.LocalConnectionString;
        }

        public bool SetLocalConnectionString(string Value) {
            // Reads the value back so the caller learns whether SettingsProvider kept it.
            SettingsProvider.LocalConnectionString = Value;
            return SettingsProvider.LocalConnectionString == Value;
        }

        public string GetDatabaseUserName() {
            var connstr = SettingsProvider.ConnectionString;

            // Takes the text after the first User Id= up to the next semicolon: Server=s;User
            // Id=app;Timeout=5; gives app. Key spelling and case must match exactly, and a
            // semicolon must follow the value.
            var returnstr = connstr.Substring(connstr.IndexOf("User Id=") + "User Id=".Length);

            return returnstr.Remove(returnstr.IndexOf(";"));
        }

        public string GetDatabaseName() {

            var connstr = SettingsProvider.ConnectionString;

            // Same parsing as GetDatabaseUserName with the Database= key: Server=s;Database=main;
            // gives main.
            var returnstr = connstr.Substring(connstr.IndexOf("Database=") + "Database=".Length);

            return returnstr.Remove(returnstr.IndexOf(";"));
        }

        public void RepairDB() {
            using (var context = returnContext(SettingsProvider.ConnectionString)) {
                // Copies ParentId into Parent_TreeId for every row where the two differ, the bulk
                // form of the per-row statement in UpdateItem; it names the Trees table used by
                // the server store.
                context.database.ExecuteSqlCommand($"Update Trees Set Parent_TreeId = ParentId where Parent_TreeId != ParentId");
            }
        }

        public void TestsColumnTypeToDatetime2() {
            using (var context = returnContext(SettingsProvider.ConnectionString)) {

                // Changes TestDate to datetime2, whose range and precision match those of .NET
                // DateTime, so values such as DateTime.MinValue can be stored.
                context.database.ExecuteSqlCommand($"ALTER TABLE Tests ALTER COLUMN TestDate datetime2;");
            }
        }

        /// <summary>
        /// Scratch list filled by GetChild and read by SearchForNodes2. It is an instance field
        /// that each SearchForNodes2 call resets, so concurrent calls on one instance share it.
        /// </summary>
        List<long> tree;

        /// <summary>
        /// Appends all descendants of id to tree, excluding id itself. Each level's children are
        /// added before recursing into them: customer C with children A and B, and A with child A1,
        /// gives [A, B, A1]. Every call opens its own context and queries the children twice.
        /// </summary>
        private void GetChild(long id) {
            var children = new List<long>();

            using (var context = returnContext(SettingsProvider.ConnectionString)) {
            tree.AddRange(context.Trees.Where(x => x.ParentId == id).Select(x => x.TreeId).ToList());
            children.AddRange(context.Trees.Where(x => x.ParentId == id).Select(x => x.TreeId).ToList());

            foreach (long child in children) {
                GetChild(child);
            }

            }
        }

        /// <summary>
        /// Returns nodes that have no tests at all. With a CustomerId it looks only at that
        /// customer's descendants; with 0 it looks at every node whose ParentId is not -1. No other
        /// search options are consulted.
        /// </summary>
        public Tree[] SearchForNodes2(SearchSettings Options) {
            using (var context = returnContext(SettingsProvider.ConnectionString)) {

              
                tree = new List<long>();
                var testList = new List<long>();

                if (Options.CustomerId != 0) {

                    GetChild(Options.CustomerId);
                    for (int i = 0; i < tree.Count; i++) {
                        var tmp = tree[i];
                        // Collects the TreeId of each test on the candidate; duplicates do no harm
                        // because Except yields a set difference.
                        testList.AddRange(context.Tests.Where(x => x.TreeId == tmp).Select(x => x.TreeId).ToList());
                    }
                    // Candidates minus tested nodes: [A, B, A1] with tests on B gives [A, A1], and
                    // each survivor is then reloaded by id.
                    var xd = tree.Except(testList).ToArray();
                    Tree[] trees = new Tree[xd.Length];
                    for (int i = 0; i < xd.Length; i++) {
                        var tmp = xd[i];
                        trees[i] = context.Trees.Where(x => x.TreeId == tmp).FirstOrDefault();
                    }



                    return (from node in trees
                            select Tree.CreateStandAloneObject(node)).ToArray();
                }

            

            // Without a customer: all tree ids except those with ParentId -1, minus every TreeId
            // that appears on any test. All tests are loaded into memory to collect their TreeIds.
            var xdd = context.Trees.Where(x => x.ParentId != -1).Select(x => x.TreeId).ToList().Distinct();
            var by = context.Tests.ToList().Select(x => x.TreeId).Distinct();
            var rei = xdd.Except(by).ToArray();
            Tree[] re = new Tree[rei.Count()];
            for (int i = 0; i < rei.Count(); i++) {
                var tmp = rei[i];
                re[i] = context.Trees.Where(x => x.TreeId == tmp).FirstOrDefault();
            }
            return (from node in re
                            select Tree.CreateStandAloneObject(node)).ToArray();
            }
        }



        /// <summary>
        /// Search with several criteria whose results are merged into one list without duplicates.
        /// CheckShortNameOnly returns at once with an exact short-name match, CheckContactPerson
        /// switches to a person-name search, and otherwise text matches, due-date checks and
        /// add-date or test-date ranges are combined. The second context serves lookups made while
        /// the first still has a query being enumerated.
        /// </summary>
        public Tree[] SearchForNodes(SearchSettings Options) {
            using (var context = returnContext(SettingsProvider.ConnectionString)) {
            using (var lookupContext = returnContext(SettingsProvider.ConnectionString)) {

            var obj = new List<Tree>();

            long customerId = Options.CustomerId;
            // The phrase is lowered once and compared with lowered columns, which makes the
            // contains tests case-insensitive; a null phrase becomes empty, and the empty string
            // is contained in every non-null text.
            string phrase = string.IsNullOrEmpty(Options.Phrase) ? string.Empty : Options.Phrase.ToLower();
            DateTime dateFrom = Options.DateFrom;
            DateTime datetTo = Options.DateTo;
                // Exact equality against the already lowered phrase; there is no contains test
                // here.
                if (Options.CheckShortNameOnly) {
                    return (from node in context.Trees.Where(v => v.CustomerId == customerId && v.ShortName == phrase).ToList()
                            select Tree.CreateStandAloneObject(node)).ToArray();
                }

            if (!Options.CheckContactPerson) {
                


                // TestOffset is the number of days used by the upcoming check, 14 when the setting
                // is missing. When the setting exists but its value does not parse, TryParse
                // leaves the offset at 0.
                var tDate = GetGlobalSettings("TestOffset");
                int tOffset = 14;

                if (tDate != null)
                    int.TryParse(tDate.Value, out tOffset);




                IQueryable<long> trees = null;
                var treeIds = new List<long>();

                // Short-name matches within the customer, copied into treeIds.
                if (Options.CheckShortName) {
                    trees = context.Trees.Where(v => v.CustomerId == customerId && v.ShortName.ToLower().Contains(phrase)).Select(t => t.TreeId);

                    treeIds = new List<long>(trees);
                }

                if (Options.CheckOtherValues) {
                    // Nodes where any value or the node name contains the phrase are merged in,
                    // skipping ids already present.
                    var handledTrees = context.TreeValues.Where(v => v.Tree != null && v.Tree.CustomerId == customerId && ((v.Value != null && v.Value.ToLower().Contains(phrase)) || v.Tree.Name.ToLower().Contains(phrase))).Select(s => s.TreeId).Distinct();

                    foreach (var item in handledTrees) {
                            if (!treeIds.Contains(item))
                                treeIds.Add(item);
                    }
                }

                // With no phrase and no text hits, the due-date checks run over every node of the
                // customer that has a Cycle value. Otherwise they run only over the ids found
                // above, and without due-date options those ids are returned as they are.
                if (string.IsNullOrEmpty(phrase) && treeIds != null && treeIds.Count == 0) {
                    if (Options.CheckUpcomming || Options.CheckExpires) {
                        foreach (var item in context.TreeValues.Where(v => v.Key == "Cycle" && v.Tree != null && v.Tree.CustomerId == customerId)) {
                                int cycle = 0;

                                // Cycle is a number of months; values that do not parse are
                                // skipped, and so are nodes without any test.
                                if (int.TryParse(item.Value, out cycle)) {
                                    var lastTest = GetLastTestForNode(item.TreeId);

                                    if (lastTest != null) {

                                        var date = lastTest.TestDate;
                                        // The next due date is the last test date plus Cycle
                                        // months: a last test 12 months and 20 days ago with Cycle
                                        // 12 was due 20 days ago.
                                        var nextTestDate = date.AddMonths(cycle);

                                        long pid = item.TreeId;

                                        if (Options.CheckUpcomming) {
                                            // Upcoming when the due date lies at least tOffset
                                            // days in the past: in the example, 20 days ago is on
                                            // or before today minus 14 days, so the node is added.
                                            if (nextTestDate.Date <= DateTime.Now.AddDays((tOffset) * -1).Date) {
                                                obj.Add(
                                                    lookupContext.Trees.Where(t=> t.TreeId == pid).FirstOrDefault()
                                                    );
                                            }
                                        }

                                        if (Options.CheckExpires) {
                                            // Expired when the due date is today or earlier,
                                            // unless the upcoming check already added this node,
                                            // which keeps each node in the list once.
                                            if (nextTestDate.Date <= DateTime.Now.Date && obj.Where(t => t.TreeId == pid).Count() == 0) {
                                                obj.Add(
                                                    lookupContext.Trees.Where(t => t.TreeId == pid).FirstOrDefault()
                                                    );
                                            }
                                        }
                                    }
                                }
                        }
                    }
                } else
                    if (Options.CheckUpcomming || Options.CheckExpires) {
                    // The same due-date rules as above, restricted to the text hits.
                    foreach (var item in context.TreeValues.Where(v => v.Key == "Cycle" && treeIds.Contains(v.TreeId))) {
                            int cycle = 0;

                            if (int.TryParse(item.Value, out cycle)) {
                                var lastTest = GetLastTestForNode(item.TreeId);

                                if (lastTest != null) {

                                    var date = lastTest.TestDate;
                                    var nextTestDate = date.AddMonths(cycle);

                                    long pid = item.TreeId;

                                    if (Options.CheckUpcomming) {
                                        if (nextTestDate.Date <= DateTime.Now.AddDays((tOffset) * -1).Date) {
                                            obj.Add(
                                                lookupContext.Trees.Where(t => t.TreeId == pid).FirstOrDefault()
                                                );
                                        }
                                    }

                                    if (Options.CheckExpires) {
                                        if (nextTestDate.Date <= DateTime.Now.Date && obj.Where(t => t.TreeId == pid).Count() == 0) {
                                            obj.Add(
                                                lookupContext.Trees.Where(t => t.TreeId == pid).FirstOrDefault()
                                                );
                                        }
                                    }

                                }
                            }
                    }
                } else {
                    // Plain text search: each hit is loaded through GetTreeById, which opens its
                    // own context and returns a detached copy.
                    if (treeIds != null) {
                        foreach (var item in treeIds) {
                            obj.Add(GetTreeById(item, false));
                        }
                    }
                }

                if (Options.CheckByAddDate) {
                    // Adds customer nodes whose AddDate lies in the inclusive range, skipping
                    // those already listed.
                    context.Trees.Where(v => v.CustomerId == customerId && v.AddDate >= dateFrom && v.AddDate <= datetTo).ToList().ForEach(t =>
                    {
                        if (obj.Where(l => l.TreeId == t.TreeId).Count() == 0)
                            obj.Add(t);
                    });
                }

                if (Options.CheckByTestDate) {
                    // Adds nodes with any test in the inclusive range; this query does not filter
                    // by customer.
                    var items = context.Tests.Where(t => t.TestDate >= dateFrom && t.TestDate <= datetTo).Select(t => t.TreeId).Distinct().ToList();
                    items.ForEach(t => {
                        if (obj.Where(l => l.TreeId == t).Count() == 0)
                            obj.Add(GetTreeById(t, false));
                    });
                }

                return (from node in obj
                        select Tree.CreateStandAloneObject(node)).ToArray();
            } else {

                    // Person-name branch: matches persons whose name or surname contains the
                    // phrase, then returns the customer's nodes linked to any of them.
                    var persons = context.Persons.Where(p => p.Surrname.ToLower().Contains(phrase) || p.Name.ToLower().Contains(phrase)).Distinct().Select(p => p.PersonId);

                    return (from node in context.Trees.Where(t => t.CustomerId == customerId && t.PersonId != null && persons.Contains(t.PersonId.Value)).Distinct().ToList()

                            select Tree.CreateStandAloneObject(node)).ToArray();
            }
            }
            }
        }

        public Test[] SearchForTests(DateTime DateFrom, DateTime DateTo, int Evaluation, long CustomerId) {
            using (var context = returnContext(SettingsProvider.ConnectionString)) {
                // The customer's node ids are loaded first and then used as an IN list against the
                // tests.
                var list = context.Trees.Where(t => t.CustomerId == CustomerId).Select(s => s.TreeId).ToList();

                // When both bounds are equal, the upper bound moves 10 ms later, so tests up to 10
                // ms after that instant are included.
                if (DateFrom.Equals(DateTo))
                    DateTo = DateTo.AddMilliseconds(10);

                return (from item in context.Tests.Where(t => t.Evaluation == Evaluation && list.Contains(t.TreeId) && t.TestDate >= DateFrom && t.TestDate <= DateTo).ToList()
                        select Test.CreateStandAloneObject(item)).ToArray();
            }
        }

        public Boolean RemoveSingleValue(string Key, string Value, Database.Structure.AdditionalValue.ValueType Type) {
            using (var context = returnContext(SettingsProvider.ConnectionString)) {
                // Key, Value and Type must all match; only the first such row is removed.
                var dbvalue = context.AdditionalValues.Where(v => v.Key == Key && v.Value == Value && v.Type == Type).FirstOrDefault();

                if (dbvalue != null) {
                    context.AdditionalValues.Remove(dbvalue);
                    context.SaveChanges();

                    return true;
                }
            }

            return false;
        }

        public Boolean AddNewEndPoint(string Name, string Url, string port) {
            // Rejects the new endpoint when any existing address contains the port or URL text as
            // a substring, so port 80 collides with any address containing 80 anywhere, such as
            // 8080. The URL must start with the plain HTTP scheme, and neither part may be empty.
            var endpoints = GetAllEndpoints();

            if (endpoints.Where(e => e.Contains(port) || e.Contains(Url)).Count() > 0)
                return false;

            if (!String.IsNullOrEmpty(Url) && !String.IsNullOrEmpty(port) && Url.StartsWith(@"http://")) {
                SettingsProvider.AddEndpoint(Name, Url, port);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Повертає список всіх кінцевих точок
        /// </summary>
        /// <returns></returns>
        public String[] GetAllEndpoints() {
            // The named-pipe address is always listed first. Each configured endpoint follows as
            // its value with a trailing slash ensured, then its key, so value A and key B give
            // A/B. With no configured endpoints, only the pipe address is returned.
            var endpoints = SettingsProvider.GetEndpoints();

            if (endpoints != null) {
                List<String> str = new List<String>(endpoints.Count + 1);

                str.Add(@"net.pipe://localhost/BRITELINPipe/");

                foreach (var endpoint in endpoints) {
                    var value = endpoint.Value;

                    if (!value.EndsWith("/"))
                        value += "/";

                    str.Add($"{value }{ endpoint.Key}");
                }

                return str.ToArray();
            }


            return new string[] { @"net.pipe://localhost/BRITELINPipe/"};
        }

        public bool IsConnectionStringValid() {
            try {
            // Runs a small count query to force a round trip; any exception, a missing or
            // malformed connection string included, reports false.
            using (var context = returnContext(SettingsProvider.ConnectionString)) {

                    context.Trees.Where(c => c.CustomerId == null).Select(i => i.TreeId).Count();


                return true;
            }
            } catch (Exception) {
                return false;
            }
        }

        public Measurment[] GetRCDValues(long NodeId) {
            using (var context = returnContext(SettingsProvider.ConnectionString)) {
                // Latest measurements of any of these sub-types for the node, newest test first.
                List<string> types = new List<string>() { "IDN_UIDN", "IDN_ta", "IF_UIDN", "IF_ID" };

                var measurements = context.Measurments.Where(m => types.Contains(m.SubType) && m.Test != null && m.Test.Tree != null && m.Test.TreeId == NodeId).OrderByDescending(m => m.Test.TestDate);

                // The result always has 8 slots; with fewer matches the rest stay null, so 3
                // matches fill slots 0 to 2 and leave 3 to 7 null.
                Measurment[] _temp = new Measurment[8];

                var temp = measurements.Take(8).ToArray();

                for (int i = 0; i < 8 && i < temp.Length; i++) {
                    _temp[i] = Measurment.CreateStandAloneObject(temp[i]);
                }

                return _temp;
            }
        }

        public Measurment GetDCUValue(long NodeId) {
            using (var context = returnContext(SettingsProvider.ConnectionString)) {
                // Newest measurement with sub-type U for the node, judged by its test's date; the
                // same query as GetPlugUValue.
                return Measurment.CreateStandAloneObject(context.Measurments.Where(m => m.SubType == "U" && m.Test != null && m.Test.Tree != null && m.Test.TreeId == NodeId).OrderByDescending(m => m.Test.TestDate).FirstOrDefault());
            }
        }

        public Measurment[] GetACMeasurmentValues(long NodeId) {
            using (var context = returnContext(SettingsProvider.ConnectionString)) {
                List<string> types = new List<string>() { "U", "RINS" };

                // Newest 4 measurements of the two sub-types taken together and ordered by test
                // date, not a fixed number for each sub-type.
                return (from node in context.Measurments.Where(m => types.Contains(m.SubType) && m.Test != null && m.Test.Tree != null && m.Test.TreeId == NodeId).OrderByDescending(m => m.Test.TestDate).Take(4).ToList()
                        select Measurment.CreateStandAloneObject(node)).ToArray();
            }
        }

        public Measurment GetPlugUValue(long NodeId) {
            using (var context = returnContext(SettingsProvider.ConnectionString)) {
                // Same query as GetDCUValue.
                return Measurment.CreateStandAloneObject(context.Measurments.Where(m => m.SubType == "U" && m.Test != null && m.Test.Tree != null && m.Test.TreeId == NodeId).OrderByDescending(m => m.Test.TestDate).FirstOrDefault());
            }
        }

        public Measurment[] GetGroundingValues(long NodeId) {
            using (var context = returnContext(SettingsProvider.ConnectionString)) {
                List<string> types = new List<string>() { "RLO", "ICLAMP" };

                // Newest 2 measurements across both sub-types, ordered by test date.
                return (from node in context.Measurments.Where(m => types.Contains(m.SubType) && m.Test != null && m.Test.Tree != null && m.Test.TreeId == NodeId).OrderByDescending(m => m.Test.TestDate).Take(2).ToList()
                        select Measurment.CreateStandAloneObject(node)).ToArray();
            }
        }

        /// <summary>
        /// Checks if has any childs
        /// </summary>
        /// <param name="ItemNodeId"></param>
        /// <returns></returns>
        public Boolean HasChilds(long ItemNodeId) {
            using (var context = returnContext(SettingsProvider.ConnectionString)) {
               // True when at least one node has this id as its ParentId.
               return context.Trees.Where(t => t.ParentId == ItemNodeId).Select(t => t.TreeId).Count() > 0;
            }
        }
    }
}
