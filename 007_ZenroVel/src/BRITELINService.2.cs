/*
 * Data-access methods that read and change node photos and files, tests and their electrical,
 * medical and other sub-tests, all through the shared `_context` (Entity Framework style). Each
 * write method finds its rows, changes them and calls `SaveChanges` itself. `AddTest` first
 * resolves the test's device and inspector to existing rows and fixes a missing date before
 * inserting. `DeleteTest` loads each kind of child, removes them through the per-kind delete
 * methods, then removes attachments and the test row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using ZenroVel.Model;
using ZenroVel.Model.Helpers;
using System.ServiceModel.Description;

namespace ZenroVel
{
    public partial class BRITELINService : IGMSTService            
    {
        public void DeleteNodePhoto(long NodeId, long PhotoId)
        {
            // All three conditions must hold: a photo id that belongs to a different node, or a
            // non-photo file, is left untouched.
            var photosThatMatch = _context.TreeFiles.Where(f => f.ParentId == NodeId && f.Type == (int)BRITELINEnums.FileType.Photo && f.Id == PhotoId);
            var photo = photosThatMatch.FirstOrDefault();

            if (photo != null)
            {
                _context.TreeFiles.Remove(photo);
                _context.SaveChanges();
            }
        }

        public string GetImageForNode(long NodeId, long PhotoId)
        {
            var photosThatMatch = _context.TreeFiles.Where(f => f.ParentId == NodeId && f.Type == (int)BRITELINEnums.FileType.Photo && f.Id == PhotoId);
            var photo = photosThatMatch.FirstOrDefault();

            // Callers get an empty string, not null, when no matching photo exists.
            return photo == null ? string.Empty : photo.Name;
        }

        public List<long> GetAllNodePhotos(long NodeId)
        {
            List<long> retList = new List<long>();

            // Only photo-type files count; other file types under the node are excluded from the
            // returned ids.
            var photosThatMatch = _context.TreeFiles.Where(f => f.ParentId == NodeId && f.Type == (int)BRITELINEnums.FileType.Photo);
            var photos = photosThatMatch.ToList();

            if (photos != null)
            {
                foreach (var photo in photos)
                    retList.Add(photo.Id);
            }

            return retList;
        }

        public long GetDefaultNodePhoto(long NodeId)
        {
            var photosThatMatch = _context.TreeFiles.Where(f => f.ParentId == NodeId && f.Type == (int)BRITELINEnums.FileType.Photo && f.IsDefault == true);
            var photo = photosThatMatch.FirstOrDefault();

            // -1 signals that the node has no photo flagged as default.
            return photo == null ? -1 : photo.Id;
        }

        public List<Test> GetAllTestsForCustomer(long CustomerID)
        {
            // Filters through the `Tree` navigation, so a test matches by its node's customer id
            // rather than by a column on `Test`.
            var tests = from t in _context.Test
                        where t.Tree.TreeCustomerId == CustomerID
                        select t;

            return tests.ToList();
        }

        public List<Test> GetAllTestsForNode(long NodeId)
        {
            var tests = from t in _context.Test
                        where t.TreeId == NodeId
                        select t;

            return tests.ToList();
        }

        public List<Test> GetAllTestsForNodeByDate(long NodeId, DateTime From, DateTime To, int TesterModel)
        {
            // For example, a `To` at 08:15 on some day becomes 23:59 that day and `From` is
            // truncated to midnight, so both end days are included.
            DateTime to = To.Date.Date.AddHours(23).AddMinutes(59);   // LINQ to Entities cannot translate AddHours/AddMinutes
            var tests = from t in _context.Test
                        where t.TreeId == NodeId && t.DATE >= From.Date && t.DATE <= to
                        select t;

            return tests.ToList();
        }

        public Test GetLastTestForNode(long NodeId)
        {
            // Newest by `DATE`. The method returns null when the node has no tests.
            var tests = from t in _context.Test
                        where t.TreeId == NodeId
                        orderby t.DATE descending
                        select t;

            return tests.FirstOrDefault();
        }

        public void UpdateTest(Test Test)
        {
            var DbTest = _context.Test.Where(t => t.Id == Test.Id).FirstOrDefault();

            if (DbTest != null)
            {
                // `SetValues` copies the incoming object's scalar properties onto the tracked row.
                // Navigation properties such as device or inspector are not copied.
                _context.Entry(DbTest).CurrentValues.SetValues(Test);
                _context.SaveChanges();
            }
        }

        public void UpdateSubTest(long ElectricalTestId, List<ElectricalResults> Results)
        {
            var DbTest = _context.ElectricalTest.Where(t => t.Id == ElectricalTestId).FirstOrDefault();

            if (DbTest != null)
            {
                // Incoming results whose Id is not among this electrical test's results are
                // skipped, so this method never inserts.
                for (int i = 0; i < Results.Count; i++)
                {
                    var result = Results[i];
                    var DbResult = DbTest.ElectricalResults.Where(r => r.Id == result.Id).FirstOrDefault();

                    if (DbResult != null)
                    {
                        // The foreign key is forced to the given electrical test before copying,
                        // so `SetValues` cannot move the result to another test.
                        result.ElectricalTestID = ElectricalTestId;
                        result.Id = DbResult.Id;
                        _context.Entry(DbResult).CurrentValues.SetValues(result);
                    }
                }
                // A single save commits every matched result together.
                _context.SaveChanges();
            }
        }

        public Test GetTestForElectricaltest(long ElectricalTestId)
        {
            // Picks the first test with an electrical test whose id matches. The method returns
            // null when none matches.
            var test = _context.Test.Where(t => t.ElectricalTests.Where(el => el.Id == ElectricalTestId).FirstOrDefault().Id > 0).FirstOrDefault();
            return test;
        }

        private MeasuringDevice InsertOrGetTester(Test test)
        {
            if (test.MeasuringDevice == null)
                return null;
            // A device is reused when both `Name` and `SerialNo` match. Otherwise the incoming one
            // is only marked for insert and is stored by the caller's `SaveChanges`.
            var tester = _context.MeasuringDevice.Where(t => t.Name == test.MeasuringDevice.Name && t.SerialNo == test.MeasuringDevice.SerialNo).FirstOrDefault();
            if (tester != null)
            {
                return tester;
            }
            else
            {
                _context.MeasuringDevice.Add(test.MeasuringDevice);

                return test.MeasuringDevice;
            }
        }
  
        private Inspector InsertOrGetInspector(Test test)
        {
            if (test.Inspector == null)
                return null;
            // Inspectors are matched on `Name` alone.
            var insp = _context.Inspector.Where(t => t.Name == test.Inspector.Name).FirstOrDefault();
            if (insp != null)
            {
                return insp;
            }
            else
            {
                _context.Inspector.Add(test.Inspector);
                return test.Inspector;
            }
        }

        private DateTime ValidateTestDate(Test test)
        {
            // A null `DATE`, or one equal to `DateTime.MinValue`, is replaced by the current local
            // time.
            if (test.DATE.HasValue && test.DATE.Value > DateTime.MinValue)
                return test.DATE.Value;
            else
                return DateTime.Now;
        }

        public long AddTest(Test Test)
        {
            // Device and inspector are resolved before `Add` so the new test points at existing
            // rows instead of inserting duplicates.
            Test.MeasuringDevice = InsertOrGetTester(Test);
            Test.Inspector = InsertOrGetInspector(Test);
            Test.DATE = ValidateTestDate(Test);
            Test dbTest = _context.Test.Add(Test);
            try
            {
                _context.SaveChanges();
            }
            catch(Exception)
            {
            }
            // `Id` holds the key the database assigned during `SaveChanges`.
            return dbTest.Id;
        }

        public void DeleteTest(long TestId)
        {
            var DbTest = _context.Test.Where(t => t.Id == TestId).FirstOrDefault();
            if (DbTest != null)
            {
                // Children are materialised into lists first, because the loops below call methods
                // that query and save on the same context.
                var electricalTests = _context.ElectricalTest.Where(t => t.TestID == TestId).ToList();
                var medicalTests = _context.MedicalTest.Where(m => m.TestID == TestId).ToList();
                var otherTests = _context.OtherTest.Where(o => o.TestID == TestId).ToList();
                DbTest.Attachments = _context.Attachment.Where(a => a.TestID == TestId).ToList();

                foreach (var eTest in electricalTests)
                    DeleteElectricalTest(eTest.Id);

                foreach (var mTest in medicalTests)
                    DeleteMedicalTest(mTest.Id);

                // `DeleteOtherTest` also checks that the other test belongs to `TestId` before
                // deleting.
                foreach (var oTest in otherTests)
                    DeleteOtherTest(TestId, oTest.Id);

                // Attachments are removed before the test row. The final save commits both, while
                // the sub-test deletes above save on their own.
                _context.Attachment.RemoveRange(DbTest.Attachments);

                _context.Test.Remove(DbTest);

                
                _context.SaveChanges();
            }
        }

        //--------------------- ELECTRICAL TEST --------------------------------

        public void AddElectricalResults(ElectricalResults Result, long ElectricalTestId)
        {
            // Setting the foreign key here is what ties the new result to its electrical test.
            Result.ElectricalTestID = ElectricalTestId;
            _context.ElectricalResults.Add(Result);
            _context.SaveChanges();
        }

        public List<ElectricalTest> GetAsociatedTests(long TestID)
        {
            var Tests = _context.ElectricalTest.Where(t => t.TestID == TestID).ToList();
            return Tests;
        }

        // ---------------------  OTHER  --------------------------------

        public long AddOtherTest(long TestId, OtherTest Test)
        {
            Test.TestID = TestId;
            OtherTest oTest = _context.OtherTest.Add(Test);
            _context.SaveChanges();
            return oTest.Id;
        }

        public long AddOtherTestResult(long OtherTestId, OtherTestResult result)
        {
            var oTest = _context.OtherTest.Where(o => o.Id == OtherTestId).FirstOrDefault();
            // The method returns -1 when the other test does not exist, and nothing is inserted.
            long retId = -1;
            if (oTest != null)
            {
                // Both the navigation property and the foreign key point at the same parent, so
                // they agree on insert.
                result.OtherTest = oTest;
                result.OtherTestID = OtherTestId;
                var oResult = _context.OtherTestResult.Add(result);
                _context.SaveChanges();
                retId = oResult.Id;
            }
            return retId;
        }

        public void DeleteOtherTest(long TestId, long OtherTestId)
        {
            var DbOtherTest = _context.OtherTest.Where(o => o.Id == OtherTestId && o.TestID == TestId).FirstOrDefault();
            if(DbOtherTest != null)
            {
                // Results are loaded and removed along with the parent in one save.
                DbOtherTest.OtherTestResult = _context.OtherTestResult.Where(o => o.OtherTestID == DbOtherTest.Id).ToList();
                _context.OtherTestResult.RemoveRange(DbOtherTest.OtherTestResult);
                _context.OtherTest.Remove(DbOtherTest);
                _context.SaveChanges();
            }
        }

        public void UpdateOtherTest(OtherTest Test)
        {
            var DbTest = _context.OtherTest.Where(t => t.Id == Test.Id).FirstOrDefault();

            if(DbTest != null)
            {
                DbTest.TestID = Test.Id;
                _context.Entry(DbTest).CurrentValues.SetValues(Test);
                _context.SaveChanges();
            }
        }

        public List<OtherTest> GetOtherTestForTest(long TestID)
        {
            var OtherTests = _context.OtherTest.Where(t => t.TestID == TestID).ToList();

            return OtherTests;
        }

        // ------------------- MEDICAL TEST ----------------------------

        public List<MedicalResults> GetMedicalResultsForMedicalTest(long MedicaltestId)
        {
            var results = _context.MedicalResults.Where(m=>m.MedicalTestID == MedicaltestId).ToList();
            return results;
        }
        public long AddMedicalTest(long TestId, MedicalTest Test, List<MedicalResults> Results)
        {
            Test.TestID = TestId;
            // Results attached as the navigation collection are inserted together with the medical
            // test by the one `SaveChanges`.
            Test.MedicalResults = Results;
            var dBTest = _context.MedicalTest.Add(Test);
            _context.SaveChanges();
            return dBTest.Id;
        }
        public List<MedicalTest> GetMedicalTestForTest(long TestId)
        {
            var MedTests = _context.MedicalTest.Where(t => t.TestID == TestId).ToList();
            return MedTests;
        }
        public void DeleteMedicalTest(long TestId)
        {
            var dbTest = _context.MedicalTest.Where(m => m.Id == TestId).FirstOrDefault();
            if (dbTest != null)
            {
                // Results are loaded explicitly so `RemoveRange` has the full set before the
                // medical test itself is removed.
                dbTest.MedicalResults = _context.MedicalResults.Where(m => m.MedicalTestID == dbTest.Id).ToList();
                _context.MedicalResults.RemoveRange(dbTest.MedicalResults);
                _context.MedicalTest.Remove(dbTest);
                _context.SaveChanges();
            }
        }
        //----------- Search For Tests ------------------------

        public List<Test> SearchForTests(DateTime From, DateTime To, int Evaluate)
        {
            // The date bound works as in `GetAllTestsForNodeByDate`, with an added exact match on
            // `Evaluate`.
            DateTime to = To.Date.Date.AddHours(23).AddMinutes(59);
            var tests = from t in _context.Test
                        where  t.DATE >= From.Date && t.DATE <= to && t.Evaluate == Evaluate
                        select t;

            return tests.ToList();
        }

        //----------- Files ----------------------------

        public void DeleteFileFromNode(long NodeId, long FileID)
        {
            // Unlike `DeleteNodePhoto`, any file type under the node can be removed here.
            var file = _context.TreeFiles.Where(f => f.ParentId == NodeId && f.Id == FileID).FirstOrDefault();

            if(file != null)
            {
                _context.TreeFiles.Remove(file);
                _context.SaveChanges();
            }
        }

        public List<TreeFile> GetFileForNode(long NodeId)
        {
            // Only files of type `Other` are returned. Photos are served by the photo methods.
            var files = from f in _context.TreeFiles
                        where f.ParentId == NodeId && f.Type == (int)BRITELINEnums.FileType.Other
                        select f;
            return files.ToList();
        }

        public long AddPhotoToTreeNode(string PhotoUrl, long NodeId)
        {
            // `Parent` is looked up by `NodeId` and may be null if no such node exists, while
            // `ParentId` is still set. `IsDefault` is left at its default.
            var treeFile = _context.TreeFiles.Add(new TreeFile { Name = PhotoUrl, ParentId = NodeId, Type = (int)BRITELINEnums.FileType.Photo, Parent = _context.TREE.Where(t=>t.Id == NodeId).FirstOrDefault() });
            _context.SaveChanges();

            return treeFile.Id;
        }
    }
}
