using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using PrivaRen.Communication;
using PrivaRen.Database.Structure;
using Xunit;

namespace PrivaRen.Tests
{
    /// <summary>Retest reminders: device states and the mail sent through the CDO stand-in.</summary>
    public class ReminderTests
    {
        private readonly BRITELINService srv = new BRITELINService();
        private readonly string db = Store.NewDatabase();

        private long Device(long customerId, string shortName, DateTime lastTest, int state = 0)
        {
            long id = srv.AddTreeItem(new Tree { Type = 2, ShortName = shortName, CustomerId = customerId, ParentId = customerId, State = state, TreeValues = { new TreeValue { Key = "Cycle", Value = "12" } } }).TreeId;
            srv.AddTest(new Test { TreeId = id, TestDate = lastTest, Evaluation = 1 });
            return id;
        }

        /// <summary>Waits until the reminder's pass has ended (it restarts its timer last).</summary>
        private static void WaitForPass(Reminder reminder)
        {
            var timer = (System.Timers.Timer)typeof(Reminder).GetField("_schedTimer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(reminder);
            for (int i = 0; i < 300 && !timer.Enabled; i++)
                Thread.Sleep(100);
            Assert.True(timer.Enabled);
        }

        [Fact]
        public void Reminder_MarksOverdueDevicesAndMailsTheCustomer()
        {
            long customer = srv.AddTreeItem(new Tree { Type = 0, ShortName = "C", Name = "Customer", TreeValues = { new TreeValue { Key = "Email", Value = "customer@localhost" } } }).TreeId;
            long device = Device(customer, "D1", DateTime.Now.AddMonths(-13));
            srv.SetGlobalSettings("EnableNotyfication", "True", null);
            srv.SetGlobalSettings("SendToCustomer", "True", null);

            using (var smtp = new SmtpListener())
            {
                using (var reminder = new Reminder())
                {
                    Assert.True(smtp.Arrived.Wait(TimeSpan.FromSeconds(30)));
                    WaitForPass(reminder);
                }
                SmtpListener.Mail mail = smtp.Received.Single();
                Assert.Equal("privaren@localhost", mail.User);
                Assert.Equal(new[] { "customer@localhost" }, mail.Recipients);
                Assert.Contains("<td>D1</td>", mail.Body);
                Assert.Contains("<b>PASS</b>", mail.Body);
                Assert.DoesNotContain("#CONTENT#", mail.Body);
            }
            Assert.Equal(2, srv.GetTreeById(device, false).State);

            long person = srv.AddPerson(new Person { Name = "Jan", Email = "jan@localhost" }, null);
            Assert.True(srv.AddMailLog("<p>reminder</p>", person));
            Assert.Single(srv.GetMailList());
            Assert.Single(srv.GetMailByDate(DateTime.Now));
            Assert.Single(srv.GetMailByAddress("jan@localhost"));
        }

        [Fact]
        public void Reminder_StateFollowsRetestDateAndTestOffset()
        {
            long customer = srv.AddTreeItem(new Tree { Type = 0, ShortName = "C" }).TreeId;
            srv.SetGlobalSettings("TestOffset", "5", null);
            long overdue = Device(customer, "A", DateTime.Now.AddMonths(-13));
            long dueInOffset = Device(customer, "B", DateTime.Now.AddMonths(-12).AddDays(5));
            long notDue = Device(customer, "C", DateTime.Now.AddMonths(-1));
            long alreadyMarked = Device(customer, "D", DateTime.Now.AddMonths(-13), state: 1);

            using (var reminder = new Reminder())
                WaitForPass(reminder);

            Assert.Equal(2, srv.GetTreeById(overdue, false).State);
            Assert.Equal(3, srv.GetTreeById(dueInOffset, false).State);
            Assert.Equal(0, srv.GetTreeById(notDue, false).State);
            Assert.Equal(1, srv.GetTreeById(alreadyMarked, false).State);
        }
    }
}
