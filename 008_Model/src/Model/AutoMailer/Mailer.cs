/*
 * Scans customers' item trees on a background thread for devices whose periodic test is due, and
 * reports the result through the static finish event. sendMail turns such a result into one HTML
 * mail per contact person. The constructor takes private copies of the settings and the data
 * source, and Start runs doYourJob. doYourJob checks and stamps the once-per-day autoMailer
 * setting, picks the Local or External scan by provider type, releases its resources through
 * CleanUp and raises finish. Each scan calls readyToAdd per node, which decides whether the node
 * is due, attaches the contact person found by getPersonForNode and clears the node's mailer flag
 * in the store.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Model.Obiekty;
using Model.DostawcyDanych;
using Model.Pomocnicze;

namespace Model.AutoMailer
{
    /// <summary>
    /// Notyfikacja o zmianie statusu node'a
    /// </summary>
    public class ItemNodeStatusChangedEventArg : EventArgs
    {
        /// <summary>
        /// Node, status którego uległ zmianie
        /// </summary>
        public itemNode Node { get; private set; }
        /// <summary>
        /// Nowy stan node'a
        /// </summary>
        public itemNode.State NewState;

        /// <summary>
        /// Node, status którego uległ zmianie
        /// </summary>
        /// <param name="node"> Node</param>
        /// <param name="newState">nowy stan Node</param>
        public ItemNodeStatusChangedEventArg(itemNode node, itemNode.State newState)
        {
            Node = node;
            NewState = newState;
        }
    }

    /// <summary>
    /// Everything a run produces leaves through the static events; an instance only holds the
    /// working copies for that one run.
    /// </summary>
    public class Mailer
    {
        /// <summary>
        /// info o akcji Mailera, jego wysdarzeniu końcowym
        /// </summary>
        public enum InfoType { DataReady, NoData, Error ,AlreadySend}

        /// <summary>
        /// Runs doYourJob; it is marked background in the constructor so it does not keep the
        /// process alive.
        /// </summary>
        private Thread _worker;
        /// <summary>
        /// Reference day for readyToAdd: a device is due when its computed reminder day falls on or
        /// before this date's day.
        /// </summary>
        private DateTime minimumDate;
        /// <summary>
        /// Owned copy used only by this run; CleanUp closes and disposes it while its connection is
        /// still open.
        /// </summary>
        private IDataSource _source;
        private ISettings _settings;
        private List<ContactPerson> contacts;

        /// <summary>
        /// Static, so every Mailer instance reports to the same handlers; the sender carries the
        /// result dictionary, the exception or null, depending on the InfoType.
        /// </summary>
        public static event EventHandler finish;
        /// <summary>
        /// Raised only from the Local scan, once for each node marked notification_send.
        /// </summary>
        public static event EventHandler<ItemNodeStatusChangedEventArg> RequestChangeStatus;

        /// <summary>
        /// Sprawdza  czy Osoba kontaktowa znajduje się już w słowniku z danymi o obiektach
        /// </summary>
        /// <param name="cp"> Osoba kontaktowa</param>
        /// <param name="data">dane o odbiektach</param>
        /// <returns> true - osoba znajduje się w słowniku; false - osoba nie znajduje się w słownku</returns>
        private bool checkForCP(ContactPerson cp, Dictionary<ContactPerson, StringBuilder> data)
        {
            // Matching is by eMail string rather than by key identity, so two distinct
            // ContactPerson objects with the same address count as one recipient.
            foreach (ContactPerson person in data.Keys)
            {
                if (person.eMail == cp.eMail) return true;
            }
            return false;
        }

        /// <summary>
        /// Zwraca osobę kontaktową o podanym adresie
        /// </summary>
        /// <param name="adress">adres email osoby szukanej</param>
        /// <param name="data">słownik zawierający dane o osobach</param>
        /// <returns>
        /// osoba jeżeli znajduje się w słowniku;
        /// null jeżeli nie
        /// </returns>
        private ContactPerson getPersonByAdress(string adress, Dictionary<ContactPerson, StringBuilder> data)
        {
            // Returns the key object already stored for the address, which is needed to index the
            // dictionary when a node carries a different ContactPerson instance with the same
            // eMail.
            foreach(ContactPerson person in data.Keys)
            {
                if (adress == person.eMail) return person;
            }
            return null;
        }

        /// <summary>
        /// Wysyua mail, gdzie zawartość maila zostanie wygenerowana automatycznie
        /// </summary>
        /// <param name="usr">Użytkownik, w imieniu którego zostanie wysłany mail</param>
        /// <param name="msg">Wiadomość</param>
        /// <param name="topic">Temat wiadomości</param>
        /// <param name="data">Obiekty z grupy osoby kontaktowej</param>
        /// <param name="sendTo">słownik zawierający dane o obiektach, email i osoby kontaktowej (tylko do odczytu, w ceul wywołania metody)</param>
        /// <returns>true - wysłany; false - niewysłany </returns>
        internal bool sendMail(User usr,string msg,string topic, Dictionary<itemNode, List<itemNode>> data,out Dictionary<ContactPerson, StringBuilder> sendTo)
        {
            // One entry per distinct recipient address; nodes with no PERSON are left out.
            sendTo = new Dictionary<ContactPerson, StringBuilder>();
            foreach (itemNode cust in data.Keys)
            {
                // Only the Local and External provider types add content; any other provider type
                // leaves sendTo empty, and then no mail is sent.
                switch (_settings.providerType())
                {
                    case ProgramData.DataProviderType.Local:
                    case ProgramData.DataProviderType.External:
                        foreach (itemNode node in data[cust])
                        {
                            // The first node for a recipient starts its body with the style block
                            // and the header of that node's customer; later nodes for the same
                            // address, even from another customer, append only their own HTML.
                            // Example: nodes A and B of customer C1 and node D of C2, all for one
                            // address, give style+C1+A+B+D.
                            if(node.PERSON!=null && !checkForCP(node.PERSON,sendTo))
                            {
                                StringBuilder tbx = new StringBuilder();
                                tbx.Append(GenerateHtmlForNode.htmlStyle());
                                tbx.Append(GenerateHtmlForNode.htmlForNode(cust));
                                tbx.Append(GenerateHtmlForNode.htmlForNode(node));
                                sendTo.Add(node.PERSON, tbx);
                            }
                            else if(node.PERSON!=null) // dodje osobko obiektu do listy danych do wysłania pod konkretnym adresem
                            {
                                sendTo[getPersonByAdress(node.PERSON.eMail, sendTo)].Append(GenerateHtmlForNode.htmlForNode(node));
                            }
                        }
                        break;
                }
            }
            foreach (ContactPerson person in sendTo.Keys)
            {
                // One call per recipient; the body is msg, a line break, then the HTML collected
                // for that address.
                usr.sendMail(person.eMail, person.Name, topic, msg + "<br/>" + sendTo[person].ToString());
            }
            return false;
        }

        internal Mailer(DateTime time, IDataSource source, ISettings settings)
        {
            // The mailer works on its own settings copy, which CleanUp later disposes.
            _settings = settings.clone();
            // Any non-Local provider gets a new ExternalDataSource built from the settings, and
            // the passed source is ignored; Local uses a clone of the passed source.
            if (_settings.providerType() != ProgramData.DataProviderType.Local)
            {
                _source = new Model.DostawcyDanych.EXTERNAL.ExternalDataSource(_settings as Model.DostawcyDanych.EXTERNAL.ExternalSettinigs, -1);
            }
            else
                _source = source.clone();
            minimumDate = time;
            _worker = new Thread(doYourJob);
            _worker.IsBackground = true;
        }

        internal void Start()
        {
            // A Thread can be started only once, so a second call throws.
            _worker.Start();
        }

        

        /// <summary>
        /// Zwraca osobę kontaktową dla node'a, która będzie odbiorcą maila
        /// </summary>
        /// <param name="source">Pozytcja w drzewie z której rekurencyjnie wykonywane jest wyszukiwanie osoby kontaktowej</param>
        /// <param name="node">node dla którego szukana jets osoba kontaktowa</param>
        /// <returns>Jeżeli uda się znaleźć osobę kontaktową to zostanie ona zwrócona, jeżeli nie null</returns>
        private ContactPerson getPersonForNode(IDataSource source, itemNode node)
        {
            // Walks up the tree. The node's own association wins; otherwise its parent is tried
            // recursively, and a parent id of zero or less ends the search with null.
            ContactPerson toreturn = _settings.getAsociatedPerson(node);
            if (toreturn != null) return toreturn;
            else
                if (node.getParentID > 0)
                    return getPersonForNode(source, source.getNodeById(node.getParentID));
                else return null;
        }

        /// <summary>
        /// Sprawdza czy node nadaje się do wysłania przypomnienia
        /// </summary>
        /// <param name="node">Node do testów</param>
        /// <param name="lastTest">Data ostatniego testu nad node</param>
        /// <returns> true - można wysłać przypomnienie; false - nie wysyłamy</returns>
        private bool readyToAdd(IDataSource source,itemNode node, DateTime lastTest)
        {
            // Any exception is logged and makes the node count as not due.
            try
            {
                bool tmp=false;
                DateTime timeOut=DateTime.MaxValue;
                // Days subtracted from the reminder day, read from the TestOffset setting. It is 1
                // when the setting is absent, but 0 when the setting is present and not an
                // integer, because TryParse writes 0 on failure.
                int TestOffset=1;
                object valueTmp = _settings.getValue(ProgramData.SettingKeys.TestOffset.ToString());
                if (valueTmp != null) int.TryParse(valueTmp.ToString(), out TestOffset);
                    // Months between tests, taken from TRE_Value14 for devices; it defaults to 1,
                    // and an unparsable value leaves 0.
                    int intervalTime=1;
                if (node != null)
                {
                    // A node whose mailer flag is explicitly false is skipped; a missing or
                    // non-bool flag does not block it.
                    if (node.getValue(itemNode.TREEFILED.TRE_AUTOMAILER) is bool && ((bool)node.getValue(itemNode.TREEFILED.TRE_AUTOMAILER)) == false)
                        return false;
                    // Only Device nodes can be due; nodes of other types still get their contact
                    // person assigned below.
                    if (node.type == itemNode.NodeType.Device)
                    {
                        if (node.getValue(itemNode.TREEFILED.TRE_Value14) != null)
                        {
                            if (node.getValue(itemNode.TREEFILED.TRE_Value14) is int)
                                intervalTime = (int)node.getValue(itemNode.TREEFILED.TRE_Value14);
                            else
                                int.TryParse(node.getValue(itemNode.TREEFILED.TRE_Value14).ToString(), out intervalTime);
                        }
                        // A last-test date on DateTime.MaxValue's day is treated as no usable test
                        // and rejects the node.
                        if (lastTest.Date < DateTime.MaxValue.Date)
                            timeOut = lastTest.AddMonths(intervalTime).AddDays(-TestOffset);
                        else return false;
                        // Example: a last test on day D, an interval of 12 and an offset of 1 give
                        // a reminder day of D plus 12 months minus 1 day; the device is due once
                        // minimumDate reaches that day.
                        if (timeOut.Date <= minimumDate.Date) tmp = true;
                    
                    }
                    else
                        tmp = false;

                    // Assigned for every non-null node, due or not, so sendMail can later group
                    // nodes by recipient.
                    node.PERSON = getPersonForNode(source, node);
                }
                if(tmp)
                {
                    // Clearing the flag and saving it makes the flag check above reject this node
                    // on later runs, so each due node is reported once until the flag is set
                    // again.
                    node.updateValue(itemNode.TREEFILED.TRE_AUTOMAILER, false, true);
                    source.updateItemNode(node);
                }
                return tmp;
            }
            catch (Exception ex)
            {
                Logger.WriteError("ReadyToAdd Fail, autoMailer.\n" + ex.Message + "\n" + ex.Source);
                return false;
            }
        }

        /// <summary>
        /// Zwraca listę item_noda na podstawie organizacji
        /// </summary>
        /// <param name="source">źródło danych</param>
        /// <param name="customers">customery</param>
        /// <returns>Lista node'ów</returns>
        private Dictionary<itemNode, List<itemNode>> outOfDateObjList(Model.DostawcyDanych.EXTERNAL.ExternalDataSource source,List<itemNode> customers)
        {
            Dictionary<itemNode, List<itemNode>> toReturn = new Dictionary<itemNode, List<itemNode>>();
            foreach (itemNode cust in customers)
            {
                // One External source serves all customers; it is switched to each customer before
                // that customer's nodes are read.
                source.ChangeCustomer(cust.getID);
                List<itemNode> nodeOut = source.getAllNodes();
                if (nodeOut != null)
                {
                    List<itemNode> tmp = new List<itemNode>();
                    foreach (itemNode node in nodeOut)
                    {
                        DateTime lastTestDate=source.getLastTestDate(node);
                        if (readyToAdd(source,node,lastTestDate))
                        {
                            // The date that made the node due is kept on the node for whoever
                            // consumes the result.
                            node.LastTest = lastTestDate;
                            tmp.Add(node);
                        }
                    }
                    // Customers without due nodes are left out, so an empty dictionary means
                    // nothing is due.
                    if (tmp.Count > 0)toReturn.Add(cust, tmp);
                }
            }

            return toReturn;
        }

        /// <summary>
        /// Zwraca listę item_noda na podstawie drzewka
        /// </summary>
        /// <param name="customers">customery</param>
        /// <returns>Lista node'ów</returns>
        private Dictionary<itemNode, List<itemNode>> outOfDateObjList(DataBaseManagment source, List<itemNode> customers)
        {
            // The source's own customer is scanned first, under its own node, before the source is
            // closed.
            itemNode currentCust = source.getCustomer();
            Dictionary<itemNode, List<itemNode>> toReturn = new Dictionary<itemNode, List<itemNode>>();
            List<itemNode> nodeOut = source.getAllNodes();
            if (nodeOut != null)
            {
                List<itemNode> tmp = new List<itemNode>();
                foreach (itemNode node in nodeOut)
                {
                        DateTime lastTestDate = source.getLastTestDate(node);
                        if (readyToAdd(source, node, lastTestDate))
                        {
                            node.LastTest = lastTestDate;
                            // The Local scan also marks each due node as notification_send in
                            // memory and notifies listeners; the External scan does neither.
                            node.updateValue(itemNode.TREEFILED.TRE_State, (int)itemNode.State.notification_send, true);
                            if (RequestChangeStatus != null)RequestChangeStatus(this, new ItemNodeStatusChangedEventArg(node, itemNode.State.notification_send));
                            tmp.Add(node);
                        }
                }
                if (tmp.Count > 0) toReturn.Add(currentCust, tmp);
            }
            source.Close();
            foreach (itemNode cust in customers)
            {
                if (cust.nodeProvider != null)
                {
                    // Each customer is read from its attached provider if it has one; otherwise
                    // from a database file named by SettingsDirectory, "UserData" and its DBkey.
                    source = cust.nodeProvider as DataBaseManagment;
                }
                else
                    source = new DataBaseManagment(ProgramData.SettingsDirectory + "UserData" + cust.DBkey);
                if(source.ConnState!=System.Data.ConnectionState.Open)
                    source.Open();
                // A listed customer is scanned only when both its Name and its ShortName differ
                // from the current customer's, which keeps the customer scanned above from being
                // read twice.
                if (cust.Name != currentCust.Name && cust.getValue(itemNode.TREEFILED.TRE_ShortName).ToString() != currentCust.getValue(itemNode.TREEFILED.TRE_ShortName).ToString())
                {
                    nodeOut = source.getAllNodes();
                    if (nodeOut != null)
                    {
                        List<itemNode> tmp = new List<itemNode>();
                        foreach (itemNode node in nodeOut)
                        {
                            DateTime lastTestDate = source.getLastTestDate(node);
                            if (readyToAdd(source, node, lastTestDate))
                            {
                                node.LastTest = lastTestDate;
                                node.updateValue(itemNode.TREEFILED.TRE_State, (int)itemNode.State.notification_send, true);
                                if (RequestChangeStatus != null) RequestChangeStatus(this, new ItemNodeStatusChangedEventArg(node, itemNode.State.notification_send));
                                tmp.Add(node);
                            }
                        }
                        if (tmp.Count > 0) toReturn.Add(cust, tmp);
                    }
                }
                // Each customer source is closed after its pass.
                source.Close();
            }
            return toReturn;
        }


        /// <summary>
        /// Zwalnia zasoby spięte z danymi
        /// </summary>
        private void CleanUp()
        {
            // The source is closed and disposed only while its connection is open; the settings
            // are disposed whenever present.
            if (_source != null && _source.ConnState==System.Data.ConnectionState.Open)
            {
                _source.Close();
                _source.Dispose();
            }
            if (_settings != null)
            {
                _settings.Dispose();
            }
        }

        /// <summary>
        /// Uruchomienie procesu wewnątrz threada
        /// </summary>
        private void doYourJob()
        {
            #region eachObj
            try
            {
                Dictionary<itemNode, List<itemNode>> outOfDate=null;

                // autoMailer holds the date of the last run; a date of today or later means
                // today's run is already done.
                object value = _settings.getValue(ProgramData.SettingKeys.autoMailer.ToString());
                // The early exit also needs a subscriber to finish; without one, the run continues
                // as a new run.
                if (value != null && !string.IsNullOrEmpty(value.ToString()) && DateTimeConverter.getConvertedDate(value.ToString()).Date >= DateTime.Now.Date && finish != null)
                {
                    CleanUp();
                    finish(null, new MailerEventArgs(Mailer.InfoType.AlreadySend));
                }
                else
                { 
                    long userID = -1;
                    // The date is stamped before scanning, so a run that fails still counts as
                    // today's run.
                    _settings.setValue(ProgramData.SettingKeys.autoMailer.ToString(), DateTimeConverter.getConvertedDate(DateTime.Now));
                    List<itemNode> _custs = _settings.getCustomerList();
                    // A null customer list ends the thread without CleanUp and without raising
                    // finish.
                    if (_custs != null)
                    {
                        switch (_settings.providerType())
                        {
                            case ProgramData.DataProviderType.Local:
                                outOfDate = outOfDateObjList(_source as DataBaseManagment, _custs);
                                break;
                            case ProgramData.DataProviderType.External:
                                outOfDate = outOfDateObjList(_source as Model.DostawcyDanych.EXTERNAL.ExternalDataSource, _custs);
                                break;
                        }
                        // Resources are released before finish is raised, so handlers receive the
                        // data after the mailer's working copies are already released.
                        CleanUp();
                        // DataReady passes the non-empty dictionary as sender and NoData passes
                        // the empty one; a null result, from a provider type neither case handles,
                        // raises nothing.
                        if (outOfDate != null && outOfDate.Count > 0)
                        {
                            if (finish != null)
                                finish(outOfDate, new MailerEventArgs(Mailer.InfoType.DataReady));
                        }
                        else if (outOfDate != null)
                        {
                            if (finish != null)
                                finish(outOfDate, new MailerEventArgs(Mailer.InfoType.NoData));
                        }
                    }
                }
            }
            catch (Exception x)
            {
                // The exception itself is passed as the sender of the Error notification.
                Logger.WriteError("Mailer fails\n" + x.Message + "\n" + x.Source);
                if (finish != null)
                {
                    CleanUp();
                    finish(x, new MailerEventArgs(Mailer.InfoType.Error));
                }
            }
            #endregion
        }
    }
}
