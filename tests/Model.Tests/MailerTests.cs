using System;
using System.Collections.Generic;
using System.Threading;
using Model.AutoMailer;
using Model.DostawcyDanych;
using Model.Obiekty;
using Xunit;

namespace Model.Tests
{
    /// <summary>Job 5: the auto-mailer finds devices due for a new test and mails their contact person.</summary>
    public class MailerTests
    {
        [Fact]
        public void DueDeviceIsFoundAndMailedToItsContactPerson()
        {
            using (SmtpListener smtp = new SmtpListener())
            {
                ProgramData program = TestData.Program;
                string dir = TestData.NewFolder();
                ProgramSettings settings = new ProgramSettings(dir);
                User mailer = new User("mailer", "secret", string.Empty, User.userType.autoMailer) { Name = "Mailer" };
                mailer.setMail("mailer@localhost", "127.0.0.1", smtp.Port, false);
                settings.createUser(null, mailer);

                string file = dir + "UserData\\due" + ProgramData.Extension;
                settings.prepareNewDataBase(file);
                DataBaseManagment db = new DataBaseManagment(file);
                itemNode customer = LocalDatabaseTests.NewNode(itemNode.NodeType.Customer, "ACME", "C1", -1);
                db.addNewItemNode(customer);
                itemNode due = LocalDatabaseTests.NewNode(itemNode.NodeType.Device, "Drill", "D1", customer.getID);
                due.updateValue(itemNode.TREEFILED.TRE_Value14, "12", true);
                db.addNewItemNode(due);
                db.addTest(new Test(-1, due.getID, DateTime.Now.AddMonths(-13), "admin", Settings.Evaluate.PASS));
                itemNode fresh = LocalDatabaseTests.NewNode(itemNode.NodeType.Device, "Saw", "D2", customer.getID);
                fresh.updateValue(itemNode.TREEFILED.TRE_Value14, "12", true);
                db.addNewItemNode(fresh);
                db.addTest(new Test(-1, fresh.getID, DateTime.Now.AddMonths(-1), "admin", Settings.Evaluate.PASS));
                settings.addNewContactPerson(new ContactPerson { Name = "Eva", Surrname = "Nowak", eMail = "eva@localhost" }, customer);

                Dictionary<itemNode, List<itemNode>> found = null;
                ManualResetEvent done = new ManualResetEvent(false);
                EventHandler onFinish = (sender, e) => { found = sender as Dictionary<itemNode, List<itemNode>>; done.Set(); };
                Mailer.finish += onFinish;
                try
                {
                    program.settings = settings;
                    program.startAutoMailer(db, settings);
                    Assert.True(done.WaitOne(30000));
                }
                finally
                {
                    Mailer.finish -= onFinish;
                }

                List<itemNode> dueNodes = Assert.Single(found.Values);
                Assert.Equal(new[] { "D1" }, dueNodes.ConvertAll(n => n.ShortName).ToArray());

                Assert.Equal("eva@localhost", dueNodes[0].PERSON.eMail);
                program.MailerSend(settings.getMailerAccout(), "Retest due", "Reminder", found);
                Assert.Equal(new[] { "eva@localhost" }, smtp.Recipients.ToArray());
                Assert.Contains("Drill", smtp.Messages[0]);
            }
        }
    }
}
