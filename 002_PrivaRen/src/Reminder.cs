/*
 * Runs a periodic retest check over the device tree and emails reminders. Construction starts the
 * first pass. Each pass runs on a new thread and marks two kinds of device: those whose retest
 * date has passed (State 2) and those whose retest date is exactly the configured number of days
 * ahead (State 3). It groups the marked devices by customer, saves the state changes and, if
 * notifications are enabled, mails one HTML table per customer. A pass restarts a one-shot
 * six-hour timer in its finally block, so the next pass begins six hours after the previous one
 * ends, not on a fixed clock. Each setting is read from the Settings table through a fresh context
 * every time it is accessed.
 */
using PrivaRen.Communication;
using PrivaRen.Database;
using PrivaRen.Database.Structure;
using PrivaRen.Database.Tools;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net.Mail;
using System.Reflection;
using System.Text;
using System.Timers;
using System.Linq;


namespace PrivaRen
{
    class Reminder : IDisposable
    {

        /// <summary>
        /// One-shot timer with AutoReset off. Only the pass's finally block starts it, so a new
        /// pass is only scheduled once the previous pass has ended.
        /// </summary>
        private System.Timers.Timer _schedTimer = null;

        private string ConnectionString
        {
            get { return SettingsProvider.ConnectionString; }
        }

        /// <summary>
        /// Reads the EnableNotyfication row. A missing row, text that isn't a boolean, or any
        /// exception (including a failed connection) yields false, so mailing stays off unless the
        /// row says otherwise.
        /// </summary>
        private bool IsNotyficationServiceEnabled
        {
            get
            {
                try
                {
                    using (var context = returnContext(SettingsProvider.ConnectionString))
                    {
                        bool val = false;
                        Setting notyficationSettings = context.Settings.Where(s => s.Key == "EnableNotyfication").FirstOrDefault();
                        if (notyficationSettings != null && bool.TryParse(notyficationSettings.Value, out val))
                        {
                            return val;
                        }
                    }
                    return false;
                }
                catch
                {
                    return false;
                }
            }

        }

        /// <summary>
        /// Same pattern as the flag above, for the SendToCustomer key. Each of these flags opens
        /// and disposes its own context, so every read queries the database again.
        /// </summary>
        private bool SendToCustomer
        {

            get
            {
                try
                {
                    using (var context = returnContext(SettingsProvider.ConnectionString))
                    {
                        bool val = false;
                        Setting notyficationSettings = context.Settings.Where(s => s.Key == "SendToCustomer").FirstOrDefault();
                        if (notyficationSettings != null && bool.TryParse(notyficationSettings.Value, out val))
                        {
                            return val;
                        }
                    }
                    return false;
                }
                catch
                {
                    return false;
                }
            }
        }

        private bool SendToContactPerson
        {
            get
            {
                try
                {
                    using (var context = returnContext(SettingsProvider.ConnectionString))
                    {
                        bool val = false;
                        Setting notyficationSettings = context.Settings.Where(s => s.Key == "SendToContactPerson").FirstOrDefault();
                        if (notyficationSettings != null && bool.TryParse(notyficationSettings.Value, out val))
                        {
                            return val;
                        }
                    }
                    return false;
                }
                catch
                {
                    return false;
                }
            }

        }

        /// <summary>
        /// The key read here is SendToUser, singular, unlike the property name.
        /// </summary>
        private bool SendToUsers
        {
            get
            {
                try
                {
                    using (var context = returnContext(SettingsProvider.ConnectionString))
                    {
                        bool val = false;
                        Setting notyficationSettings = context.Settings.Where(s => s.Key == "SendToUser").FirstOrDefault();
                        if (notyficationSettings != null && bool.TryParse(notyficationSettings.Value, out val))
                        {
                            return val;
                        }
                    }
                    return false;
                }
                catch
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Days of advance warning, read from the TestOffset key. Falls back to 1 when the row is
        /// missing, its text is unparseable or the read throws. The explicit return of 1 matters
        /// because a failed TryParse leaves val at 0.
        /// </summary>
        private int DaysBeforeRemind
        {
            get
            {
                try
                {
                    int val = 1;
                    using (var context = returnContext(SettingsProvider.ConnectionString))
                    {
                        Setting notyficationSettings = context.Settings.Where(s => s.Key == "TestOffset").FirstOrDefault();
                        if (notyficationSettings != null && int.TryParse(notyficationSettings.Value, out val))
                        {
                            return val;
                        }
                    }
                    return 1;
                }
                catch
                {
                    return 1;
                }
            }
        }

        /// <summary>
        /// One device that is due or nearly due for retest. ReTestDate is the last test date plus
        /// the device's cycle in months.
        /// </summary>
        class BritelinDataRow
        {
            public Tree Device { get; set; }
            public DateTime LastTestDate { get; set; }
            public DateTime ReTestDate { get; set; }
            public bool IsLastTestPositive { get; set; }

            /// <summary>
            /// Requires Device to be set. PrepareNotyficationList uses this as the duplicate key,
            /// and SendNotyfication uses it to reload the device.
            /// </summary>
            public long DeviceId
            {
                get
                {
                    return Device.TreeId;
                }
            }
        }

        public Reminder()
        {
            // 6 * 60 * 60 * 1000 ms = 21,600,000 ms, i.e. six hours between the end of one pass
            // and the start of the next.
            _schedTimer = new System.Timers.Timer(6 * 60 * 60 * 1000);
            _schedTimer.AutoReset = false;
            _schedTimer.Elapsed += new ElapsedEventHandler(_schedTimer_Elapsed);

            // First check runs immediately at construction; the timer is started only from the
            // pass's finally block. The pass opens write.txt itself: a writer held open here while
            // its thread starts made that open fail now and then, and the first pass was lost.
            CheckNodeStatus();

        }


        /// <summary>
        /// Runs on a timer thread and only spawns a new pass thread; the timer stays stopped until
        /// that pass finishes.
        /// </summary>
        void _schedTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            CheckNodeStatus();
        }


        /// <summary>
        /// A connection string containing "BRITELINLocal" selects the SQLite context; any other
        /// string selects the server context.
        /// </summary>
        public IContext returnContext(string conn)
        {

            IType type;
            // conn must not be null, because Contains on null throws. The callers' catch blocks
            // turn that into their defaults or an abandoned pass.
            if (conn.Contains("BRITELINLocal"))
            {
                type = IType.local;
            }
            else
            {
                type = IType.server;
            }
            IContext context;
            switch (type)
            {
                case IType.local:
                    context = new BRITELINContextSqLite(conn);
                    break;
                case IType.server:
                    context = new BRITELINContext(conn);
                    break;
                default:
                    throw new Exception();
            }
            return context;
        }

        private void CheckNodeStatus()
        {
            // The whole pass runs on its own thread, so the constructor and the timer callback
            // return at once. Every exception inside is swallowed, so a failed pass leaves nothing
            // behind except the marker file.
            System.Threading.Thread thead = new System.Threading.Thread(() =>
                
                {

                    try
                    {
                        // Overwrites write.txt in the process's current directory with a single
                        // marker line on each pass.
                        using (StreamWriter sw = new StreamWriter("write.txt"))
                        {
                            sw.WriteLine("CheckNodeStatus()");
                        }
                        // Negated so that AddDays counts back from the retest date. With an offset
                        // of 7, a device whose retest is 7 days from today matches.
                        int daysBeforeRemindNegat = DaysBeforeRemind * -1;

                        // Maps a customer id to the rows for that customer's flagged devices.
                        // PrepareNotyficationList fills it and SendNotyfication consumes it.
                        Dictionary<long, List<BritelinDataRow>> notyficationList = new Dictionary<long, List<BritelinDataRow>>();
                        using (var context = returnContext(SettingsProvider.ConnectionString))
                        {

                            (from tree in context.TreeValues
                             where tree.Key.ToLower() == "cycle" &&
                             !string.IsNullOrEmpty(tree.Value)
                             select tree.TreeId).Distinct().ToList().ForEach(x =>
                             {
                                 // Candidates are tree ids with a non-empty cycle value, with the
                                 // key compared case-insensitively. Only nodes in State 0 go on,
                                 // so a device already set to 2 or 3 is not flagged again while it
                                 // keeps that state.
                                 Tree n = context.Trees.Where(tr => tr.TreeId == x && tr.State == 0).FirstOrDefault();
                                 if (n != null)
                                 {
                                     // The latest test by TestDate sets the next due date; a
                                     // device with no tests is skipped.
                                     var lastTest = context.Tests.Where(tt => tt.TreeId == x).OrderByDescending(tt => tt.TestDate).FirstOrDefault();
                                     string cycle = n.TreeValues.Where(v => v.Key.ToLower() == "cycle").Select(v => v.Value).FirstOrDefault();
                                     int interval = 12;
                                     // The cycle is a number of months, and a value that doesn't
                                     // parse as an integer skips the device. Example: cycle "6"
                                     // with a last test eight months ago gives a retest date two
                                     // months in the past, so the first branch applies.
                                     if (lastTest != null && cycle != null && int.TryParse(cycle, out interval))
                                     {
                                         DateTime retestDate = lastTest.TestDate.AddMonths(interval);
                                         // Only an Evaluation of -1 counts as a failed test; any
                                         // other value is reported as PASS.
                                         BritelinDataRow gr = new BritelinDataRow { Device = n, LastTestDate = lastTest.TestDate, ReTestDate = retestDate, IsLastTestPositive = lastTest.Evaluation == -1 ? false : true };

                                         // Overdue, or due at this moment or earlier today: State
                                         // 2.
                                         if (retestDate <= DateTime.Now)
                                         {
                                             n.State = 2;
                                             PrepareNotyficationList(notyficationList, n.CustomerId, n.TreeId, gr);
                                         }
                                         else if (retestDate.AddDays(daysBeforeRemindNegat).Date == DateTime.Now.Date)
                                         {
                                             // Only the exact calendar day matches. With an offset
                                             // of 7, a retest 6 or 8 days away sets nothing, so
                                             // State 3 is reached only by a pass that runs on that
                                             // day.
                                             n.State = 3;
                                             PrepareNotyficationList(notyficationList, n.CustomerId, n.TreeId, gr);
                                         }
                                     }

                                 }
                             }
                            );
                            // Saves all state changes in one call before any mail is built, so a
                            // mailing failure doesn't undo them.
                            context.SaveChanges();
                            if (IsNotyficationServiceEnabled)
                            {
                                // The context stays open because SendNotyfication uses it to look
                                // up customers, devices, users and parent paths.
                                SendNotyfication(notyficationList, context);
                            }
                        }

                    }
                    catch
                    {

                    }
                    finally
                    {
                        // Restarting the timer here, after success or failure, keeps the schedule
                        // alive; no other code starts it.
                        _schedTimer.Start();
                    }
                }

            );
            thead.Start();

        }

        private void SendNotyfication(Dictionary<long, List<BritelinDataRow>> notyficationList, IContext context)
        {
            Assembly thisExe;
            thisExe = System.Reflection.Assembly.GetExecutingAssembly();
            // Embedded HTML template whose #CONTENT# marker is replaced with the rows built below.
            // If the resource isn't found, the stream is null, the StreamReader constructor throws
            // and the pass ends in its catch.
            string name = "PrivaRen.BRITELINReminder.html";
            using (System.IO.Stream file = thisExe.GetManifestResourceStream(name))
            {
                using (StreamReader sr = new StreamReader(file))
                {
                    string body = sr.ReadToEnd();
                    // The recipient flags are read once up front, each through its own context,
                    // not once per customer.
                    bool isSendToCustomer = SendToCustomer;
                    bool isSendToUsers = SendToUsers;
                    List<string> systemUsers = new List<string>();
                    if (isSendToUsers)
                    {
                        systemUsers = context.BRITELINUsers.Where(u => !string.IsNullOrEmpty(u.Email)).Select(u => u.Email).ToList();
                    }
                    bool isSendToContactPerson = SendToContactPerson;
                    // One mail per customer, covering every device flagged for that customer in
                    // this pass.
                    foreach (var customerId in notyficationList.Keys)
                    {
                        List<string> mailTo = new List<string>();
                        StringBuilder sb = new StringBuilder(); ;
                        // If the customer node is missing, no rows are added, but the mail is
                        // still built with an empty table and sent to any other recipients.
                        Tree Customer = context.Trees.Where(x => x.TreeId == customerId).FirstOrDefault();
                        if (Customer != null)
                        {
                            foreach (var device in notyficationList[customerId])
                            {
                                long devId = device.DeviceId;
                                Tree dev = context.Trees.Where(z => z.TreeId == devId).FirstOrDefault();
                                if (dev != null)
                                {
                                    Person contactPerson = null;
                                    if (isSendToContactPerson)
                                    {
                                        // GetNodePersons opens a separate context to resolve the
                                        // device's PersonId.
                                        contactPerson = GetNodePersons(devId);
                                    }

                                    sb.Append("<tr>");
                                    sb.Append("<td>");
                                    sb.Append(dev.ShortName);
                                    sb.Append("</td>");
                                    sb.Append("<td>");
                                    sb.Append(Customer.Name + " | " + Customer.ShortName);
                                    sb.Append("</td>");
                                    sb.Append("<td>");
                                    // Ancestor path of the device with the root first, e.g.
                                    // "Site/Hall/".
                                    sb.Append(GenerateNodePath(context, dev));
                                    sb.Append("</td>");
                                    sb.Append("<td>");
                                    // Dates are formatted with the current culture's short date
                                    // pattern.
                                    sb.Append(device.LastTestDate.ToShortDateString());
                                    sb.Append("</td>");
                                    sb.Append("<td>");
                                    sb.Append(string.Format("<b>{0}</b>",device.IsLastTestPositive?"PASS":"FAIL"));
                                    sb.Append("</td>");
                                    sb.Append("<td>");
                                    sb.Append(device.ReTestDate.ToShortDateString());
                                    sb.Append("</td>");
                                    sb.Append("</tr>");
                                    if (contactPerson != null && !string.IsNullOrEmpty(contactPerson.Email))
                                    {
                                        mailTo.Add(contactPerson.Email);
                                    }
                                    contactPerson = null;
                                }
                            }
                        }

                        string bodyOut = body.Replace("#CONTENT#", sb.ToString());
                        // System users are added to every customer's mail, so with several flagged
                        // customers each user receives several mails.
                        if (isSendToUsers && systemUsers.Count > 0)
                        {
                            systemUsers.ForEach(usr =>
                            {
                                mailTo.Add(usr);
                            });
                        }

                        if (isSendToCustomer)
                        {
                            // The customer's address comes from the node's Email tree value. This
                            // key is matched exactly, unlike the case-insensitive cycle key.
                            string cusEmail = (from cc in context.TreeValues where cc.TreeId == customerId && cc.Key == "Email" select cc.Value).FirstOrDefault();
                            if (!string.IsNullOrEmpty(cusEmail))
                            {
                                mailTo.Add(cusEmail);
                            }
                        }

                        // Called even when mailTo is empty; SendEmail then has no address and ends
                        // inside its own catch.
                        SendEmail(bodyOut, mailTo);
                    }
                }
            }

        }

        private Person GetNodePersons(long NodeId)
        {
            using (var context = returnContext(SettingsProvider.ConnectionString))
            {
                // FirstOrDefault over a nullable projection returns null both for a missing node
                // and for a node without a person. That case, or an id of 0 or below, returns
                // null.
                long? personId = (from n in context.Trees where n.TreeId == NodeId select n.PersonId).FirstOrDefault();
                if (personId != null && personId > 0)
                {
                    Person per = (from p in context.Persons where p.PersonId == personId select p).FirstOrDefault();
                    // The Person returned is built with CreateStandAloneObject before this
                    // method's context is disposed.
                    return per != null ? Person.CreateStandAloneObject(per) : null;
                }
                return null;
            }
        }



        /// <summary>
        /// Sends one HTML mail through CDO using SMTP settings from the app config: Host, Port,
        /// User (also used as the sender) and Pass, with basic authentication and SSL. Any failure,
        /// such as a missing setting or a send error, is swallowed, so the caller gets no signal.
        /// </summary>
        public static void SendEmail(string Body, List<string> Emails)
        {

            try
            {
                // Removes one fixed entry from the caller's list in place before sending.
                Emails.Remove("someone@mail.example");
                int Port = int.Parse(ConfigurationManager.AppSettings["Port"].ToString());
                string Host = ConfigurationManager.AppSettings["Host"].ToString();

                CDO.Message msg = new CDO.Message();
                ADODB.Fields fields = msg.Configuration.Fields;

                fields["http://schemas.microsoft.com/cdo/configuration/smtpserver"].Value = Host;
                fields["http://schemas.microsoft.com/cdo/configuration/smtpserverport"].Value = Port;
                fields["http://schemas.microsoft.com/cdo/configuration/sendusing"].Value = CDO.CdoSendUsing.cdoSendUsingPort;
                fields["http://schemas.microsoft.com/cdo/configuration/smtpauthenticate"].Value = CDO.CdoProtocolsAuthentication.cdoBasic;
                fields["http://schemas.microsoft.com/cdo/configuration/sendusername"].Value = ConfigurationManager.AppSettings["User"].ToString();
                fields["http://schemas.microsoft.com/cdo/configuration/sendpassword"].Value = ConfigurationManager.AppSettings["Pass"].ToString(); ;
                fields["http://schemas.microsoft.com/cdo/configuration/smtpusessl"].Value = "true";
                fields.Update();
                msg.From = ConfigurationManager.AppSettings["User"].ToString();
                msg.HTMLBody = Body;

                StringBuilder adressbuildier = new StringBuilder();
                // Each entry is checked by constructing a MailAddress, and entries that throw are
                // skipped. The rest are joined with semicolons, e.g. "a;b;", which is then trimmed
                // to "a;b".
                Emails.ForEach(x =>
                {
                    try
                    {
                        new MailAddress(x);
                        adressbuildier.Append(x + ";");
                    }
                    catch
                    {

                    }
                });
                string adresses = adressbuildier.ToString();
                // If no entry survived, the string is empty and Remove(-1) throws; the outer catch
                // swallows it and no mail goes out.
                adresses = adresses.Remove(adresses.Length - 1);
                msg.To = adresses;
                msg.Subject = "Retest notifications";
                msg.Send();
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Walks ParentId links upward with one query per level, collecting ancestor ShortNames but
        /// not the device's own. It stops at the first parent id with no matching node. For D under
        /// B under A it returns "A/B/"; for a root node it returns an empty string.
        /// </summary>
        private string GenerateNodePath(IContext context, Tree device)
        {
            List<string> parents = new List<string>();
            Tree dev = device;
            do
            {
                long? parentId = dev.ParentId;
                dev = context.Trees.Where(p => p.TreeId == parentId).FirstOrDefault();
                if (dev != null)
                {
                    parents.Add(dev.ShortName);
                }

            } while (dev != null);
            parents.Reverse();
            StringBuilder bld = new StringBuilder();
            parents.ForEach(x =>
            {
                bld.Append(x + "/");
            });
            return bld.ToString();
        }

        /// <summary>
        /// Groups rows by customer. A second row for a device already listed under that customer is
        /// ignored, so the first row wins.
        /// </summary>
        private void PrepareNotyficationList(Dictionary<long, List<BritelinDataRow>> source, long CustomerId, long TreeId, BritelinDataRow Row)
        {
            if (source.ContainsKey(CustomerId))
            {
                if (source[CustomerId].Where(s => s.DeviceId == TreeId).Count() == 0)
                {
                    source[CustomerId].Add(Row);
                }
            }
            else
            {
                source.Add(CustomerId, new List<BritelinDataRow> { Row });
            }
        }


        /// <summary>
        /// Stops further scheduled passes; a pass already running on its own thread is not
        /// interrupted.
        /// </summary>
        public void Dispose()
        {
            _schedTimer.Stop();
            _schedTimer.Dispose();
        }
    }
}
