/*
 * Stores and reads program settings through a web service as Global settings tied to a licence,
 * and moves binary values over FTP. The constructor asks the service for the serial number
 * matching _licenceNumber and keeps its Id in LicenceId. setValue and setBlobValue attach that Id
 * to the records they send. getValue looks up a key by Global type and licence number, and the
 * string overload and getLastDatabase build on it. getBlobValue and setBlobValue read the FTP user
 * name and password through the same getValue path before contacting the server at _ftpConnection.
 */
using System;
using System.Collections.Generic;
using static Model.ProgramData;
using Model.Obiekty;
using static Model.DostawcyDanych.Settings;
using System.Net;
using System.IO;
using Model.GMSTWCFService;
using Model.Pomocnicze;
using ContactPerson = Model.Obiekty.ContactPerson;

namespace Model.DostawcyDanych.EXTERNAL
{
    public partial class GMSTWCFSettings : ISettings
    {
        /// <summary>
        /// Integer codes sent as the setting type; Global is the one this class writes and queries.
        /// </summary>
        public enum SettingsType
        {
            Unknown = 0,
            Global = 1,
        }

        private string _ftpConnection;
        private string _licenceNumber;
        private Model.GMSTWCFService.Service _service;

        /// <summary>
        /// Stays 0 when the service returns no serial number, and that 0 is then sent as the
        /// licence id.
        /// </summary>
        private int LicenceId { get; set; }

        public GMSTWCFSettings()
        {
            _service = new Model.GMSTWCFService.Service();
            // The constructor calls the service, so creating or cloning an instance needs the
            // service to be reachable and may throw.
            SerialNumber number = _service.GetSerialNumber(_licenceNumber);
            if (number != null)
            {
                LicenceId = number.Id;
            }
        }

        public ISettings clone()
        {
            return new GMSTWCFSettings();
        }

        public bool isFirstStart()
        {
            return false;
        }

        public void prepareForData()
        {

        }

        public void Dispose()
        {
            _service.Dispose();
        }

        public void backUP(string DB)
        {
        }

        public void restore(string DB)
        {
        }

        public string getSettingsLocalization()
        {
            return string.Empty;
        }

        /// <summary>
        /// Builds a Global setting for the current licence and asks the service to add it; the
        /// created and affectedRows results are ignored.
        /// </summary>
        public void setValue(string key, string value)
        {
            GlobalSetting setting = new GlobalSetting();
            setting.Key = key;
            setting.Value = value;
            setting.Type = (int)SettingsType.Global;
            setting.TypeSpecified = true;
            setting.SerialNumber = new SerialNumber { Id = LicenceId, IdSpecified = true };

            bool created, affectedRows;
            _service.AddGlobalSetting(setting, out created, out affectedRows);
        }

        /// <summary>
        /// Returns the raw stored value, or null when the service finds no setting, which lets the
        /// string overload fall back to its default.
        /// </summary>
        public object getValue(string key)
        {
            GlobalSetting setting = _service.GetGlobalSetting(key, (int)SettingsType.Global, true, _licenceNumber);
            if (setting != null)
            {
                return setting.Value;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// For example, getValue("Theme", "dark") returns "dark" when no setting exists; otherwise
        /// it returns the text of the stored value.
        /// </summary>
        public string getValue(string key, string defaultValue)
        {
            var value = getValue(key);

            if (value != null)
                return value.ToString();
            else
                return defaultValue;
        }

        /// <summary>
        /// Expects the FtpUserName setting to exist, because a null from getValue makes ToString
        /// throw.
        /// </summary>
        private string GetFtpUserName()
        {
            object userName = getValue("FtpUserName");
            return userName.ToString();
        }

        private string GetFtpUserPassword()
        {
            object ftpUserPassword = getValue("FtpUserPassword");
            return ftpUserPassword.ToString();
        }

        /// <summary>
        /// Downloads the file named by the Logo setting; the key argument does not take part in
        /// choosing the file.
        /// </summary>
        public byte[] getBlobValue(string key)
        {
            try
            {
                string ftpAdress = _ftpConnection;
                if (!ftpAdress.StartsWith("ftp://"))
                {
                    ftpAdress = "ftp://" + ftpAdress + "/";
                }
                else
                {
                    ftpAdress = _ftpConnection + "/";
                }
                object fileName = getValue("Logo");
                if (!string.IsNullOrEmpty(fileName as string))
                {
                    //Zdalnie
                    FtpWebRequest reqFTP;
                    reqFTP = (FtpWebRequest)FtpWebRequest.Create(ftpAdress + fileName);
                    reqFTP.Method = WebRequestMethods.Ftp.DownloadFile;
                    reqFTP.Credentials = new NetworkCredential(GetFtpUserName(), GetFtpUserPassword());
                    WebResponse response = reqFTP.GetResponse();

                    MemoryStream toRead = new MemoryStream();

                    Stream ftpStream = response.GetResponseStream();
                    // Copies the response into memory in 64-byte chunks until Read returns 0 at
                    // the end of the stream.
                    byte[] buffer = new byte[64];
                    int count;
                    while ((count = ftpStream.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        toRead.Write(buffer, 0, count);
                    }

                    byte[] readFromWeb = toRead.ToArray();
                    toRead.Close();
                    toRead.Dispose();
                    return readFromWeb;
                }
            }
            catch (Exception ex)
            {
                // Network and credential errors are logged and reported as a null result, the same
                // result as when no Logo file name is set.
                Logger.WriteError("getBlobValue External Settings\n");
                Logger.WriteError(ex);
                Logger.WriteError("------------------------------------------\n");
            }
            return null;
        }

        public void setBlobValue(string key, byte[] blob)
        {
            string ftpAdress = _ftpConnection;
            if (!ftpAdress.StartsWith("ftp://"))
            {
                ftpAdress = "ftp://" + ftpAdress + "/";
            }
            else
            {
                ftpAdress = _ftpConnection + "/";
            }
            string fileName = string.Empty;

            // Builds the file name from the licence number, six random characters, an underscore,
            // the current tick count, another underscore and two more random characters.
            fileName = _licenceNumber + StringOperations.RandomString(6) + "_" + System.DateTime.Now.Ticks + "_" + StringOperations.RandomString(2);

            WebClient client = new WebClient();
            client.Credentials = new NetworkCredential(GetFtpUserName(), GetFtpUserPassword());
            // UploadData sends the blob using the FTP upload method; the response bytes it returns
            // are not used.
            byte[] result = client.UploadData(ftpAdress + "/" + fileName, WebRequestMethods.Ftp.UploadFile, blob);

            GlobalSetting setting = new GlobalSetting();
            setting.SerialNumber = new SerialNumber { Id = LicenceId, IdSpecified = true };
            bool created, affectedRows;
            _service.AddGlobalSetting(setting, out created, out affectedRows);
        }

        public ProgramData.DataProviderType providerType()
        {
            return DataProviderType.GMSTWCF;
        }

        public string getLastDatabase()
        {
            return string.Empty;
        }

        /// <summary>
        /// Reads a per-user key made of the user id, a dot and SettingKeys.lastDataBase; for
        /// example, user 7 gives "7." followed by that key. Returns an empty string when the key is
        /// unset.
        /// </summary>
        public string getLastDatabase(long userID)
        {
            //return current Database name
            return getValue(userID + "." + SettingKeys.lastDataBase, string.Empty);
        }

        public void prepareNewDataBase(string db)
        {
        }

        public List<itemNode> getCustomerList()
        {
            Tree[] clients = _service.GetClientsList();
            if (clients != null)
            {
                return null;
            }
            else
                return null;
        }

        private ContactPerson GetContactPerson(Model.GMSTWCFService.ContactPerson Person)
        {
            ContactPerson person = new ContactPerson();
            return null;
        }

        public List<ContactPerson> getAllPersons()
        {
            return null;
        }
    }
}
