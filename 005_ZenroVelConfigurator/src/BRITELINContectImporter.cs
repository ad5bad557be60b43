/*
 * Copies data from an older database, read through BRITELINContext, into a newer store reached
 * through an IGMSTService from EngineProxy, and reports its progress through two events.
 * ImportDatabase looks for a "PrivaRenUpdate" global setting as a run-once marker. If the marker
 * is missing, it copies the global settings and then walks every TREE row that has a CustomerId.
 * For each node it recursively imports the node's key/value data, its template, its files
 * downloaded over FTP, and its tests with their electrical, medical and other measurements. Each
 * node is saved before its children so they can point at the TreeId the service returns. On
 * success it writes the marker so later runs skip the import.
 */
using ZenroVelConfigurator.Tools;
using PrivaRen.Communication;
using PrivaRen.Database.Structure;
using ZenroVel.Model;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Runtime.Remoting.Contexts;
using Test = ZenroVel.Model.Test;
using Inspector = ZenroVel.Model.Inspector;
using Template = ZenroVel.Model.Template;

namespace ZenroVelConfigurator
{
    /// <summary>
    /// This class is responsible for importing old database to new GMSTDB
    /// </summary>
    class BRITELINContectImporter
    {
        #region Events
        /// <summary>
        /// Raised by SetMessange with each status line, including the per-node and per-test error
        /// blocks that the import catches and reports instead of rethrowing.
        /// </summary>
        public event EventHandler<MessangeEventArg> RequestUpdateStatus;
        /// <summary>
        /// Carries no value. Subscribers advance their own counter by one per raise, and the total
        /// to expect comes from GetOperationsCount.
        /// </summary>
        public event EventHandler RequestUpdateProgressValue;
        #endregion

        #region Private Classes
        /// <summary>
        /// Holds the FTP location and credentials that ImportNodeFile uses for every download. Url
        /// is prefixed to each file name with no separator added, so it needs its own trailing
        /// slash.
        /// </summary>
        private class FtpConnectionInfo
        {
            public string Url { get; set; }
            public string UserName { get; set; }
            public string UserPassword { get; set; }
        }
        /// <summary>
        /// GetTesterTypeByName matches old tester names against these member names, and the stored
        /// number is the member's value. Numbering starts at 1: Profitest is 1, SecutestS4 2,
        /// SecutestS2 3, SecutestS3 4, SecutestPSI 5, SeculifeST 6, FileOnly 7, Unknown 8, up to
        /// GMSTsmart at 16. Reordering or inserting members changes the numbers written for every
        /// later member.
        /// </summary>
        enum TesterModel
        {
            Profitest = 1,
            SecutestS4,
            SecutestS2,
            SecutestS3,
            SecutestPSI,
            SeculifeST,
            FileOnly,
            Unknown,
            SeculifeDfPlus,
            Profitest204,
            SeculifePS300,
            SeculifeESxtra,
            SeculifeSR,
            SeculifeDF,
            ProfitestPV,
            GMSTsmart
        }
        #endregion

        #region Propertites
        /// <summary>
        /// Set once by the constructor and only read by ImportNodeFile.
        /// </summary>
        private FtpConnectionInfo _ftpConnectionInfo { get; set; }
        #endregion

        #region Constructors
        /// <summary>
        /// Only stores the FTP details. No connection is opened until a node file is actually
        /// downloaded.
        /// </summary>
        public BRITELINContectImporter(string FtpUrl, string FtpUserName, string FtpPassword)
        {
            _ftpConnectionInfo = new FtpConnectionInfo() { Url = FtpUrl, UserName = FtpUserName, UserPassword = FtpPassword };
        }
        #endregion

        #region Public Method
        /// <summary>
        /// Default Old Connection String
        /// </summary>
        public string OldConnectionString
        {
            // Re-read on every access, so a change to the application setting applies to the next
            // context that is created.
            get
            {
                // Uses the configured connection string when it is non-empty. Otherwise it falls
                // back to a local SQL Server Express instance with Windows integrated
                // authentication (Trusted_Connection=True).
                return !string.IsNullOrEmpty(Main.Default.DatabaseConnectionString) ? Main.Default.DatabaseConnectionString :
                    @"Server=.\SQLExpress;Database=GMSTdb;Trusted_Connection=True;";
            }
        }

        /// <summary>
        /// Gets total count of operations to check
        /// </summary>
        /// <returns></returns>
        public int GetOperationsCount()
        {
            // Opens a short-lived context just to count rows.
            using (BRITELINContext Context = new BRITELINContext(OldConnectionString))
            {
                // The 2 covers the settings and files ticks in ImportDatabase, and the rest counts
                // Customer rows. ImportDatabase itself ticks once per TREE row with a CustomerId.
                // With 5 customers the result is 7.
                return Context.Customer.Count() + 2;
            }
        }

        /// <summary>
        /// Updates progressbar value
        /// </summary>
        private void UpdateProgressbarValue()
        {
            // The null check lets the importer run with no subscriber attached.
            if (RequestUpdateProgressValue != null)
                RequestUpdateProgressValue(this, EventArgs.Empty);
        }

        /// <summary>
        /// Sets messange
        /// </summary>
        /// <param name="Value"></param>
        private void SetMessange(string Value)
        {
            // As with the progress event, having no subscriber simply drops the message.
            if (RequestUpdateStatus != null)
                RequestUpdateStatus(this, new MessangeEventArg(Value));
        }

        /// <summary>
        /// Verify Import Required
        /// </summary>
        /// <returns>Is migration setting is in database. If not now is time to update</returns>
        private bool IsUpdateRequired()
        {
            // Opens its own context, separate from the one ImportDatabase later uses for the tree
            // walk.
            using (BRITELINContext Context = new BRITELINContext(OldConnectionString))
            {
                // Only the presence of the key matters. Its Value is never read, so a row with any
                // value, even "False", counts as already migrated.
                var MigrationSetting = Context.GlobalSettings.FirstOrDefault(s => s.Key == "PrivaRenUpdate");

                if (MigrationSetting != null)
                    return false;

                return true;
            }
        }
        #endregion

        #region Migration
        /// <summary>
        /// Updates old database to new GMSTDB format
        /// </summary>
        public bool ImportDatabase()
        {
            // Returns true when the import finished or was not needed, and false when an exception
            // escaped any step outside the per-node and per-test handlers.
            try
            {
                // An already-migrated database returns at once, without raising status or progress
                // events.
                if (!IsUpdateRequired())
                    return true;

                // Import Settings
                SetMessange("Importing Settings");
                // Settings are copied before any tree data. A failure here skips the whole tree
                // and leaves the marker unwritten.
                ImportSettings();
                UpdateProgressbarValue();

                // Import Files
                SetMessange("Importing Files");
                ImportFiles();
                UpdateProgressbarValue();

                // Iterate through customers and import each customer
                SetMessange("Importing Customers Data");

                // This one context is passed down the whole recursive walk and serves every lookup
                // for nodes, tests, templates and files.
                using (BRITELINContext Context = new BRITELINContext(OldConnectionString))
                {
                    // Materialized with ToList, so no open reader remains while ImportNode issues
                    // its own queries on the same context. The TREE table supplies the customers,
                    // so the Customer table serves only the detail lookup in ImportNodeValues.
                    List<ZenroVel.Model.Tree> Customers = Context.TREE.Where(t => t.CustomerId != null).ToList();

                    // Import Customers
                    foreach (var C in Customers)
                    {
                        SetMessange(string.Format("Importing customer: {0} | {1}.....", C.ShortName, C.Name));
                        // Passing -1 for both ids marks a top-level node with no parent and no
                        // owning customer. ImportNode then makes this node's new TreeId the
                        // customer id for its whole subtree.
                        ImportNode(-1, -1, C, Context);
                        UpdateProgressbarValue();
                    }

                    // Written only after every customer has been walked. ImportNode catches its
                    // own errors, so failed nodes do not stop the marker, but an exception before
                    // this point leaves it unwritten and the next run starts again from the
                    // settings.
                    Context.GlobalSettings.Add(new GlobalSetting { Key = "PrivaRenUpdate", Value = "True", ValueType = "MigrationSetting" });
                    Context.SaveChanges();
                }

                return true;
            }
            catch
            {
                // Swallows the exception without raising a status message, so callers see only the
                // false result.
                return false;
            }
            finally
            {
                // Runs on every exit path, including the early return when no update is required.
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
        }
        #endregion

        #region Settings
        /// <summary>
        /// Updates settings
        /// </summary>
        private void ImportSettings()
        {
            // Copies every old global setting through the service, one call per row.
            using (BRITELINContext OldDatabaseContext = new BRITELINContext(OldConnectionString))
            {
                // A single service proxy serves every setting in this loop.
                IGMSTService Service = EngineProxy.CreateService();

                foreach (var Setting in OldDatabaseContext.GlobalSettings)
                {
                    // Only Key and Value are carried over, with an empty byte array as the third
                    // argument. ValueType is not passed.
                    Service.SetGlobalSettings(Setting.Key, Setting.Value, new byte[0]);
                }
            }
        }
        #endregion

        #region Files
        private void ImportFiles()
        {

        }
        #endregion

        #region Nodes
        /// <summary>
        /// Imports Node Values
        /// </summary>
        /// <param name="Node"></param>
        /// <param name="Source"></param>
        /// <param name="OldDatabaseContext"></param>
        private void ImportNodeValues(ref PrivaRen.Database.Structure.Tree Node, ZenroVel.Model.Tree Source, BRITELINContext OldDatabaseContext)
        {
            // Checks the foreign keys in a fixed order (customer, object, device, circuit,
            // machine, measuring point, RCD, room) and uses only the first one that is set. If the
            // lookup finds no row, the chosen helper gets null and writes empty values for all its
            // keys.
            if (Source.CustomerId != null)
            {
                var C = OldDatabaseContext.Customer.Where(c => c.Id == Source.CustomerId).FirstOrDefault();
                ImportCustomerData(Node, C);
            }
            else if (Source.ObjectId != null)
            {
                // Rows referenced by ObjectId are read as Building records and stored with the
                // building key set.
                var B = OldDatabaseContext.Object.Where(c => c.Id == Source.ObjectId).FirstOrDefault();
                ImportBuildingData(Node, B);
            }
            else if (Source.DeviceId != null)
            {
                var D = OldDatabaseContext.Device.Where(v => v.Id == Source.DeviceId).FirstOrDefault();
                ImportDeviceData(Node, D);
            }
            else if (Source.CircuitId != null)
            {
                var D = OldDatabaseContext.Circuit.Where(v => v.Id == Source.CircuitId).FirstOrDefault();
                ImportCircuitData(Node, D);
            }
            else if (Source.MachineId != null)
            {
                var D = OldDatabaseContext.Machine.Where(v => v.Id == Source.MachineId).FirstOrDefault();
                ImportMachineData(Node, D);
            }
            else if (Source.MeasuringPointId != null)
            {
                var M = OldDatabaseContext.MeasuringPoint.Where(m => m.Id == Source.MeasuringPointId).FirstOrDefault();
                ImportMeasuringPointData(Node, M);
            }
            else if (Source.RcdId != null)
            {
                var R = OldDatabaseContext.RCD.Where(m => m.Id == Source.RcdId).FirstOrDefault();
                ImportRcdData(Node, R);
            }
            else if (Source.RoomId != null)
            {
                var Room = OldDatabaseContext.Room.Where(m => m.Id == Source.RoomId).FirstOrDefault();
                ImportRoomData(Node, Room);
            }
        }

        /// <summary>
        /// Imports Room Data
        /// </summary>
        /// <param name="Node"></param>
        /// <param name="roomData"></param>
        private static void ImportRoomData(PrivaRen.Database.Structure.Tree Node, ZenroVel.Model.Room roomData)
        {
            // Every Room helper call writes the same nine keys whether or not the room row exists,
            // so each room node gets a fixed shape. Nullable numbers become their ToString text
            // under the current culture, or empty when missing; the key spellings are stored as
            // written.
            Node.TreeValues.Add(new PrivaRen.Database.Structure.TreeValue() { Key = "Lenght", Value = roomData != null && roomData.Lenght.HasValue ? roomData.Lenght.Value.ToString() : string.Empty });
            Node.TreeValues.Add(new PrivaRen.Database.Structure.TreeValue() { Key = "Width", Value = roomData != null && roomData.Width.HasValue ? roomData.Width.Value.ToString() : string.Empty });
            Node.TreeValues.Add(new PrivaRen.Database.Structure.TreeValue() { Key = "Height", Value = roomData != null && roomData.Height.HasValue ? roomData.Height.Value.ToString() : string.Empty });
            Node.TreeValues.Add(new PrivaRen.Database.Structure.TreeValue() { Key = "UsageArea", Value = roomData != null && roomData.UsableArea.HasValue ? roomData.UsableArea.Value.ToString() : string.Empty });
            Node.TreeValues.Add(new PrivaRen.Database.Structure.TreeValue() { Key = "UsageVolume", TreeId = Node.TreeId, Value = roomData != null && roomData.UsableVolume.HasValue ? roomData.UsableVolume.Value.ToString() : string.Empty });
            Node.TreeValues.Add(new PrivaRen.Database.Structure.TreeValue() { Key = "FloorType", Value = roomData != null ? roomData.FloorType : string.Empty });
            Node.TreeValues.Add(new PrivaRen.Database.Structure.TreeValue() { Key = "FloorManufacturer", Value = roomData != null ? roomData.FloorManufacturer : string.Empty });
            Node.TreeValues.Add(new PrivaRen.Database.Structure.TreeValue() { Key = "FloorClasyfication", Value = roomData != null ? roomData.FloorClasyfication : string.Empty });
            Node.TreeValues.Add(new PrivaRen.Database.Structure.TreeValue() { Key = "FloorColor", Value = roomData != null ? roomData.FloorColor : string.Empty });
        }

        /// <summary>
        /// Imports RCD Data
        /// </summary>
        /// <param name="Node"></param>
        /// <param name="rcdData"></param>
        private static void ImportRcdData(PrivaRen.Database.Structure.Tree Node, ZenroVel.Model.RCD rcdData)
        {
            // Writes four keys, mapping I_d_N to "IdN" and I_N to "IN". A missing RCD row gives
            // four empty values.
            Node.TreeValues.Add(new PrivaRen.Database.Structure.TreeValue() { Key = "Characteristic", Value = rcdData != null ? rcdData.Characteristic : string.Empty });
            Node.TreeValues.Add(new PrivaRen.Database.Structure.TreeValue() { Key = "Type", Value = rcdData != null ? rcdData.Type : string.Empty });
            Node.TreeValues.Add(new PrivaRen.Database.Structure.TreeValue() { Key = "IdN", Value = rcdData != null ? rcdData.I_d_N : string.Empty });
            Node.TreeValues.Add(new PrivaRen.Database.Structure.TreeValue() { Key = "IN", Value = rcdData != null ? rcdData.I_N : string.Empty });
        }

        /// <summary>
        /// Imports Measuring Point Data
        /// </summary>
        /// <param name="Node"></param>
        /// <param name="mearusringPointData"></param>
        private static void ImportMeasuringPointData(PrivaRen.Database.Structure.Tree Node,
            ZenroVel.Model.MeasuringPoint mearusringPointData)
        {
            // Localization is always stored empty because the old measuring point supplies nothing
            // for it. WireCount is empty when the count is null.
            Node.TreeValues.Add(new PrivaRen.Database.Structure.TreeValue() { Key = "Type", Value = mearusringPointData != null ? mearusringPointData.Type : string.Empty });
            Node.TreeValues.Add(new PrivaRen.Database.Structure.TreeValue() { Key = "WireType", Value = mearusringPointData != null ? mearusringPointData.WireType : string.Empty });
            Node.TreeValues.Add(new PrivaRen.Database.Structure.TreeValue() { Key = "WireCount", Value = mearusringPointData != null && mearusringPointData.WireCount.HasValue ? mearusringPointData.WireCount.Value.ToString() : string.Empty });
            Node.TreeValues.Add(new PrivaRen.Database.Structure.TreeValue() { Key = "CrossSection", Value = mearusringPointData != null ? mearusringPointData.CrossSection : string.Empty });
            Node.TreeValues.Add(new PrivaRen.Database.Structure.TreeValue() { Key = "Localization", Value = "" });
        }

        /// <summary>
        /// Imports Machine Data
        /// </summary>
        /// <param name="Node"></param>
        /// <param name="machineData"></param>
        private static void ImportMachineData(PrivaRen.Database.Structure.Tree Node, ZenroVel.Model.Machine machineData)
        {
            // Writes six keys. WireCount becomes its number as text or an empty string, and the
            // other fields are copied as they are.
            Node.TreeValues.Add(new PrivaRen.Database.Structure.TreeValue() { Key = "Type", Value = machineData != null ? machineData.Type : string.Empty });
            Node.TreeValues.Add(new PrivaRen.Database.Structure.TreeValue() { Key = "WireType", Value = machineData != null ? machineData.WireType : string.Empty });
            Node.TreeValues.Add(new PrivaRen.Database.Structure.TreeValue() { Key = "WireCount", Value = machineData != null && machineData.WireCount.HasValue ? machineData.WireCount.Value.ToString() : "" });
            Node.TreeValues.Add(new PrivaRen.Database.Structure.TreeValue() { Key = "CrossSection", Value = machineData != null ? machineData.CrossSection : string.Empty });
            Node.TreeValues.Add(new PrivaRen.Database.Structure.TreeValue() { Key = "NominalCurrent", Value = machineData != null ? machineData.NominalCurrent : string.Empty });
            Node.TreeValues.Add(new PrivaRen.Database.Structure.TreeValue() { Key = "Characteristic", Value = machineData != null ? machineData.Characteristic : string.Empty });
        }

        /// <summary>
        /// Imports Circuit Data
        /// </summary>
        /// <param name="Node"></param>
        /// <param name="circuitData"></param>
        private static void ImportCircuitData(PrivaRen.Database.Structure.Tree Node, ZenroVel.Model.Circuit circuitData)
        {
            // RatedCurrent is stored under "NominalCurrent", so circuits, machines and devices all
            // use the same key for their current. WireCount is empty when either the row or the
            // count is missing.
            Node.TreeValues.Add(new PrivaRen.Database.Structure.TreeValue() { Key = "Characteristic", Value = circuitData != null ? circuitData.Characteristic : string.Empty });
            Node.TreeValues.Add(new PrivaRen.Database.Structure.TreeValue() { Key = "Type", Value = circuitData != null ? circuitData.Type : string.Empty });
            Node.TreeValues.Add(new PrivaRen.Database.Structure.TreeValue() { Key = "WireCount", Value = circuitData != null ? (circuitData.WireCount.HasValue ? circuitData.WireCount.Value.ToString() : string.Empty) : string.Empty });
            Node.TreeValues.Add(new PrivaRen.Database.Structure.TreeValue() { Key = "CrossSection", Value = circuitData != null ? circuitData.CrossSection : string.Empty });
            Node.TreeValues.Add(new PrivaRen.Database.Structure.TreeValue() { Key = "NominalCurrent", Value = circuitData != null ? circuitData.RatedCurrent : string.Empty });
        }

        /// <summary>
        /// Imports Device Data
        /// </summary>
        /// <param name="Node"></param>
        /// <param name="deviceData"></param>
        private static void ImportDeviceData(PrivaRen.Database.Structure.Tree Node, ZenroVel.Model.Device deviceData)
        {
            // Renames several fields on the way: SerialNo to "SerialNumber", SafetyClass to
            // "ProtectionClass", MainConnection to "Phase" and Certyficate to "Certyficates".
            // Department and Cost are always written empty.
            Node.TreeValues.Add(new PrivaRen.Database.Structure.TreeValue() { Key = "NominalVoltage", Value = deviceData != null ? deviceData.NominalVoltage : string.Empty });
            Node.TreeValues.Add(new PrivaRen.Database.Structure.TreeValue() { Key = "Type", Value = deviceData != null ? deviceData.Type : string.Empty });
            Node.TreeValues.Add(new PrivaRen.Database.Structure.TreeValue() { Key = "SerialNumber", Value = deviceData != null ? deviceData.SerialNo : string.Empty });
            Node.TreeValues.Add(new PrivaRen.Database.Structure.TreeValue() { Key = "NominalPower", Value = deviceData != null ? deviceData.NominalPower : string.Empty });
            Node.TreeValues.Add(new PrivaRen.Database.Structure.TreeValue() { Key = "NominalCurrent", Value = deviceData != null ? deviceData.NominalCurrent : string.Empty });
            Node.TreeValues.Add(new PrivaRen.Database.Structure.TreeValue() { Key = "Manufacturer", Value = deviceData != null ? deviceData.Manufacturer : string.Empty });
            Node.TreeValues.Add(new PrivaRen.Database.Structure.TreeValue() { Key = "Description", Value = deviceData != null ? deviceData.Description : string.Empty });
            Node.TreeValues.Add(new PrivaRen.Database.Structure.TreeValue() { Key = "ProtectionClass", Value = deviceData != null ? deviceData.SafetyClass : string.Empty });
            Node.TreeValues.Add(new PrivaRen.Database.Structure.TreeValue() { Key = "Phase", Value = deviceData != null ? deviceData.MainConnection : string.Empty });
            Node.TreeValues.Add(new PrivaRen.Database.Structure.TreeValue() { Key = "Certyficates", Value = deviceData != null ? deviceData.Certyficate : string.Empty });
            Node.TreeValues.Add(new PrivaRen.Database.Structure.TreeValue() { Key = "AppliedParts", Value = deviceData != null ? deviceData.AppliedParts : string.Empty });
            Node.TreeValues.Add(new PrivaRen.Database.Structure.TreeValue() { Key = "TouchableParts", Value = deviceData != null ? deviceData.TouchableParts : string.Empty });
            // The cycle defaults to "12" only when the device row exists but has no TestCycle. A
            // missing device row gives an empty cycle instead; a device with TestCycle 24 stores
            // "24".
            Node.TreeValues.Add(new PrivaRen.Database.Structure.TreeValue() { Key = "Cycle", Value = deviceData != null ? (deviceData.TestCycle.HasValue ? deviceData.TestCycle.Value.ToString() : "12") : string.Empty });
            Node.TreeValues.Add(new PrivaRen.Database.Structure.TreeValue() { Key = "ProductionYear", Value = deviceData != null ? deviceData.ProductionYear : string.Empty });
            Node.TreeValues.Add(new PrivaRen.Database.Structure.TreeValue() { Key = "Department", Value = string.Empty });
            Node.TreeValues.Add(new PrivaRen.Database.Structure.TreeValue() { Key = "Cost", Value = string.Empty });
        }

        /// <summary>
        /// Imports Building Data
        /// </summary>
        /// <param name="Node"></param>
        /// <param name="buildingData"></param>
        private static void ImportBuildingData(PrivaRen.Database.Structure.Tree Node, ZenroVel.Model.Building buildingData)
        {
            // Writes eleven keys taken from the old Object row. PhoneNo becomes "Phone",
            // MeterSerialNo becomes "MeterSerialNumber" and MeterReading becomes
            // "MeterReadingValue".
            Node.TreeValues.Add(new PrivaRen.Database.Structure.TreeValue() { Key = "Address", Value = buildingData != null ? buildingData.Address : string.Empty });
            Node.TreeValues.Add(new PrivaRen.Database.Structure.TreeValue() { Key = "ZipCode", Value = buildingData != null ? buildingData.ZipCode : string.Empty });
            Node.TreeValues.Add(new PrivaRen.Database.Structure.TreeValue() { Key = "City", Value = buildingData != null ? buildingData.City : string.Empty });
            Node.TreeValues.Add(new PrivaRen.Database.Structure.TreeValue() { Key = "Phone", Value = buildingData != null ? buildingData.PhoneNo : string.Empty });
            Node.TreeValues.Add(new PrivaRen.Database.Structure.TreeValue() { Key = "Email", Value = buildingData != null ? buildingData.Email : string.Empty });
            Node.TreeValues.Add(new PrivaRen.Database.Structure.TreeValue() { Key = "Mains", Value = buildingData != null ? buildingData.Mains : string.Empty });
            Node.TreeValues.Add(new PrivaRen.Database.Structure.TreeValue() { Key = "Voltage", Value = buildingData != null ? buildingData.Voltage : string.Empty });
            Node.TreeValues.Add(new PrivaRen.Database.Structure.TreeValue() { Key = "Frequency", Value = buildingData != null ? buildingData.Frequency : string.Empty });
            Node.TreeValues.Add(new PrivaRen.Database.Structure.TreeValue() { Key = "MeterSerialNumber", Value = buildingData != null ? buildingData.MeterSerialNo : string.Empty });
            Node.TreeValues.Add(new PrivaRen.Database.Structure.TreeValue() { Key = "MeterReadingValue", Value = buildingData != null ? buildingData.MeterReading : string.Empty });
            Node.TreeValues.Add(new PrivaRen.Database.Structure.TreeValue() { Key = "Description", Value = buildingData != null ? buildingData.Description : string.Empty });
        }

        /// <summary>
        /// Imports Customer Data
        /// </summary>
        /// <param name="Node"></param>
        /// <param name="customerData"></param>
        private static void ImportCustomerData(PrivaRen.Database.Structure.Tree Node, ZenroVel.Model.Customer customerData)
        {
            // Writes the five contact keys shared with buildings (Address, ZipCode, City, Phone,
            // Email) and nothing else.
            Node.TreeValues.Add(new PrivaRen.Database.Structure.TreeValue() { Key = "Address", Value = customerData != null ? customerData.Address : string.Empty });
            Node.TreeValues.Add(new PrivaRen.Database.Structure.TreeValue() { Key = "ZipCode", Value = customerData != null ? customerData.ZipCode : string.Empty });
            Node.TreeValues.Add(new PrivaRen.Database.Structure.TreeValue() { Key = "City", Value = customerData != null ? customerData.City : string.Empty });
            Node.TreeValues.Add(new PrivaRen.Database.Structure.TreeValue() { Key = "Phone", Value = customerData != null ? customerData.PhoneNo : string.Empty });
            Node.TreeValues.Add(new PrivaRen.Database.Structure.TreeValue() { Key = "Email", Value = customerData != null ? customerData.Email : string.Empty });
        }

        /// <summary>
        /// This Methods Creates Node and "creates" tree
        /// </summary>
        /// <param name="EngineParentId">Parent Id in PrivaRen</param>
        /// <param name="Root">Node</param>
        /// <param name="OldDatabaseContext">DB Context</param>
        private void ImportNode(long EngineCustomerId, long EngineParentId, ZenroVel.Model.Tree Root, BRITELINContext OldDatabaseContext)
        {
            // Everything for this node and its subtree sits in one try block. An exception
            // abandons this node and its remaining children, but the caller's loop goes on with
            // the next sibling.
            try
            {
                // If Root is null, this line throws and the catch below reports the fixed
                // placeholder text in place of a name.
                SetMessange(string.Format("Importing Node Data, Processing {0}", Root.ShortName));
                // A null AddDate becomes the current time and a null State becomes 0. Index always
                // starts at 0, and ParentId and CustomerId are the new-store ids passed in by the
                // caller, not old ids.
                PrivaRen.Database.Structure.Tree Node = new PrivaRen.Database.Structure.Tree()
                {
                    AddDate = Root.AddDate.HasValue?Root.AddDate.Value:DateTime.Now,
                    Name = Root.Name,
                    ShortName = Root.ShortName,
                    State = Root.State.HasValue ? (int)Root.State : 0,
                    Type = (int)Root.Type,
                    CustomerId = EngineCustomerId,
                    ParentId = EngineParentId,
                    Index = 0
                };

                // Import Node Data
                ImportNodeValues(ref Node, Root, OldDatabaseContext);
                // A fresh service proxy is created for every node. The node's values are filled in
                // before AddTreeItem so they are saved with it, and the returned node replaces the
                // local one so that its TreeId is available to the steps below.
                IGMSTService service = EngineProxy.CreateService();

                // Add Node To DB
                Node = service.AddTreeItem(Node);

                // The template has to be imported after the node is saved because it uses the
                // node's new TreeId as its Selector.
                SetMessange("Importing Node Settings");
                // Import Template
                ImportNodeTemplate(Root, OldDatabaseContext, Node, service);

                SetMessange("Importing Node Files");
                // Import Files
                long oldId = Root.Id;
                // Only file rows of type 1 under this old node are imported. ImportNodeFile
                // uploads each of them with FileType 1.
                int type = 1;
                // oldId and type are copied into locals so the query filters on plain values.
                IQueryable<ZenroVel.Model.TreeFile> Files = OldDatabaseContext.TreeFiles.Where(t => t.ParentId == oldId && t.Type == type);
                foreach (ZenroVel.Model.TreeFile file in Files)
                {
                    // Each file has its own try, so a failed download or upload skips only that
                    // file, with no status message, and the remaining files and the tests still
                    // run.
                    try
                    {
                        ImportNodeFile(Node, service, file);
                    }
                    catch { }
                }

                // Tests are imported before the children, so all of a node's tests are stored
                // before any of its descendants are visited.
                SetMessange(string.Format("Importing {0} Tests", Root.ShortName));
                // Import Tests
                ImportNodeTests(OldDatabaseContext, Node, service, oldId);

                /* Process Leaf Node */
                long rootId = Root.Id;
                // Iterate through nodes
                foreach (var Leaf in OldDatabaseContext.TREE.Where(t => t.ParentId == rootId).ToList())
                {
                    // The customer id propagates down the tree. A top-level node saved as TreeId
                    // 42 passes 42 to its children, because it received -1, and every deeper
                    // descendant keeps 42. The parent id is always the current node's new TreeId.
                    ImportNode(EngineCustomerId == -1 ? Node.TreeId : EngineCustomerId, Node.TreeId, Leaf, OldDatabaseContext);
                }
            }
            catch (Exception ex)
            {
                // Reports the node's ShortName and the exception message between separator lines,
                // then returns, so the rest of this subtree is skipped.
                SetMessange(string.Format(
                    "-------------------------------------------------------------------------------\n" +
                    "ERROR!\nCould not import test: {0}\n" +
                    "Reason:\n{1}" +
                    "\n-------------------------------------------------------------------------------",
                    Root != null ? Root.ShortName : "Empty ROOT!!!", ex.Message));
            }
        }

        /// <summary>
        /// Imports every old test attached to the old node id, re-linking each one to the new node
        /// and copying its three kinds of measurements.
        /// </summary>
        private void ImportNodeTests(BRITELINContext OldDatabaseContext, PrivaRen.Database.Structure.Tree engineNode, IGMSTService service, long oldId)
        {
            // Materialized first, so the loop body can run its own queries on the same context.
            List<Test> Tests = OldDatabaseContext.Test.Where(t => t.TreeId == oldId).ToList();

            // Iterate through tests and check tests data
            foreach (Test T in Tests)
            {
                // Each test has its own try, so one failing test is reported and the loop moves on
                // to the next.
                try
                {

                    // Create Test
                    long inspectorId = T.InspectorID != null ? T.InspectorID.Value : -1;
                    // -1 stands for a missing inspector or tester id. The lookups then return null
                    // unless a row has Id -1, and the fields below fall back to empty strings.
                    long testerId = T.MeasuringDeviceID != null ? T.MeasuringDeviceID.Value : -1;

                    // Get Tester for name and model+ serial
                    Inspector CurrentInspector = OldDatabaseContext.Inspector.Where(t => t.Id == inspectorId).FirstOrDefault();
                    MeasuringDevice CurrentTester = OldDatabaseContext.MeasuringDevice.Where(t => t.Id == testerId).FirstOrDefault();
                    // A null Evaluate becomes 1 and a null DATE becomes the current time. A test
                    // with no tester row gets TesterUsed 8, the Unknown member. ProtectionCLass is
                    // always empty.
                    PrivaRen.Database.Structure.Test T2 = new PrivaRen.Database.Structure.Test()
                    {
                        Evaluation = T.Evaluate != null ? T.Evaluate.Value : 1,
                        Inspector = CurrentInspector != null ? CurrentInspector.Name : string.Empty,
                        ProtectionCLass = string.Empty,
                        SequenceName = T.Sequence,
                        TestDate = T.DATE != null ? T.DATE.Value : DateTime.Now,
                        Tester = CurrentTester != null ? CurrentTester.Name : string.Empty,
                        TesterSerialNumber = CurrentTester != null ? CurrentTester.SerialNo : string.Empty,
                        TesterSoftware = CurrentTester != null ? CurrentTester.Firmware : string.Empty,
                        TesterUsed = CurrentTester != null ? GetTesterTypeByName(CurrentTester.Name) : 8,
                        TreeId = engineNode.TreeId
                    };

                    // A test with no DATE shows an empty date in the status text.
                    SetMessange(string.Format("Importing test with id:{0}, date {1} ", T.Id, T.DATE != null ? T.DATE.Value.ToString() : string.Empty));
                    // Save Test

                    long EngineId = service.AddTest(T2);
                    // EngineId, returned by AddTest, becomes the TestId of every measurement.
                    // OldId is used to find the old result rows, so AddTest must succeed before
                    // any measurement is imported.
                    long OldId = T.Id;

                    /*********************** Import test results *******************/

                    SetMessange(string.Format("Importing Electrical Results for test: {0}", T.Id));
                    /* ELECTRICAL TESTS! */
                    ImportElectricalTests(OldDatabaseContext, service, T, EngineId, OldId);

                    // Medical results come after electrical ones, and each kind is saved as its
                    // own measurements against the same new test id.
                    SetMessange(string.Format("Importing Medical Results for test: {0}", T.Id));
                    /* MEDICAL TESTS */
                    ImportMedicalTests(OldDatabaseContext, service, T, EngineId, OldId);

                    // Other results come last. An exception in any earlier kind skips this step
                    // for the test.
                    SetMessange(string.Format("Importing Other Tests Results for test: {0}", T.Id));
                    /* OTHER TESTS */
                    ImportOtherTests(OldDatabaseContext, service, T, EngineId, OldId);

                    // DONE test and all it's results
                }
                catch (Exception ex)
                {
                    SetMessange(string.Format(
                   "-------------------------------------------------------------------------------\n" +
                   "ERROR!\nCould not import test: {0}\n" +
                   "Reason:\n{1}" +
                   "\n-------------------------------------------------------------------------------",
                   T.Id, ex.Message));
                }
            }
        }

        /// <summary>
        /// Runs only when the old node has a TemplateId that matches an existing template. The
        /// template name is used as both Name and Description, Type is always 1, and the new node's
        /// TreeId goes into Selector.
        /// </summary>
        private static void ImportNodeTemplate(ZenroVel.Model.Tree Root, BRITELINContext OldDatabaseContext, PrivaRen.Database.Structure.Tree engineNode, IGMSTService service)
        {
            if (Root.TemplateId != null)
            {
                long templateId = Root.TemplateId.Value;
                Template oldTemplate = OldDatabaseContext.Templates.Where(t => t.Id == templateId).FirstOrDefault();

                if (oldTemplate != null)
                {
                    PrivaRen.Database.Structure.Template engineTemplate = new PrivaRen.Database.Structure.Template()
                    {
                        Description = oldTemplate.Name,
                        Type = 1,
                        Name = oldTemplate.Name,
                        Selector = engineNode.TreeId
                    };

                    // Import Values
                    IQueryable<ZenroVel.Model.TemplateValues> TemplateValues =
                        OldDatabaseContext.TemplateValues.Where(t => t.TemplateId == templateId);

                    // Each old value's Limit becomes SubValue, and Key, Value and Description are
                    // copied as they are.
                    foreach (ZenroVel.Model.TemplateValues v in TemplateValues)
                    {
                        engineTemplate.TemplateValues.Add(new PrivaRen.Database.Structure.TemplateValue()
                        {
                            Description = v.Description,
                            Key = v.Key,
                            SubValue = v.Limit,
                            Value = v.Value
                        });
                    }

                    // The template and all of its values are sent in a single call.
                    service.AddNewTemplate(engineTemplate);
                }
            }
        }

        /// <summary>
        /// Creates one measurement per old OtherTest row, typed OTHER and dated by the parent test,
        /// with the current time when that date is null. The test's Name becomes both SubType and
        /// Description, and a null Evaluate becomes 1.
        /// </summary>
        private static void ImportOtherTests(BRITELINContext OldDatabaseContext, IGMSTService service,
            ZenroVel.Model.Test oldTest, long engineTestId, long oldTestId)
        {
            List<OtherTest> Tests = OldDatabaseContext.OtherTest.Where(v => v.TestID == oldTestId).ToList();

            foreach (OtherTest T in Tests)
            {
                PrivaRen.Database.Structure.Measurment engineMeasurement = new PrivaRen.Database.Structure.Measurment()
                {
                    Date = oldTest.DATE != null ? oldTest.DATE.Value : DateTime.Now,
                    Type = (int)TestType.OTHER,
                    Evaluate = T.Evaluate != null ? T.Evaluate.Value : 1,
                    SubType = T.Name,
                    Description = T.Name,
                    TestId = engineTestId
                };

                long oldOtherTestId = T.Id;
                // Each result keeps its own evaluation (default 1) and maps Limit to SubValue. The
                // results are attached before the measurement is saved, so they go in the same
                // AddMeasurment call.
                foreach (OtherTestResult v in OldDatabaseContext.OtherTestResult.Where(v => v.OtherTestID == oldOtherTestId))
                {
                    engineMeasurement.MeasurmentValues.Add(new PrivaRen.Database.Structure.MeasurmentValue()
                    {
                        Description = v.Description,
                        Evaluate = v.Evaluate != null ? v.Evaluate.Value : 1,
                        Key = v.Key,
                        SubValue = v.Limit,
                        Value = v.Value
                    });
                }

                // Add Measurment
                service.AddMeasurment(engineMeasurement);
            }
        }

        /// <summary>
        /// Creates one MEDICAL measurement per old MedicalTest row, taking SubType from the row's
        /// Type and the date from the parent test.
        /// </summary>
        private static void ImportMedicalTests(BRITELINContext OldDatabaseContext, IGMSTService service,
            ZenroVel.Model.Test oldTest, long engineTestId, long oldTestId)
        {
            List<MedicalTest> Tests = OldDatabaseContext.MedicalTest.Where(t => t.TestID == oldTestId).ToList();

            foreach (MedicalTest T in Tests)
            {
                PrivaRen.Database.Structure.Measurment engineMeasurement = new PrivaRen.Database.Structure.Measurment()
                {
                    Date = oldTest.DATE != null ? oldTest.DATE.Value : DateTime.Now,
                    Type = (int)TestType.MEDICAL,
                    Evaluate = T.Evaluate.Value,
                    SubType = T.Type,
                    TestId = engineTestId,
                };

                // Import All Results
                long oldMedicalTestId = T.Id;
                // Each result takes the measurement's evaluation rather than its own, and DUTValue
                // is stored as SubValue.
                foreach (MedicalResults v in OldDatabaseContext.MedicalResults.Where(v => v.MedicalTestID == oldMedicalTestId))
                {
                    engineMeasurement.MeasurmentValues.Add(new PrivaRen.Database.Structure.MeasurmentValue()
                    {
                        Key = v.Key,
                        Value = v.Value,
                        Evaluate = engineMeasurement.Evaluate,
                        Description = v.Description,
                        SubValue = v.DUTValue
                    });
                }

                // Add Measurment
                service.AddMeasurment(engineMeasurement);
            }
        }

        /// <summary>
        /// Creates one ELECTRICAL measurement per old ElectricalTest row, taking SubType from Type
        /// and the date from the parent test.
        /// </summary>
        private static void ImportElectricalTests(BRITELINContext OldDatabaseContext, IGMSTService service,
            ZenroVel.Model.Test oldTest, long engineTestId, long oldTestId)
        {
            List<ElectricalTest> Tests = OldDatabaseContext.ElectricalTest.Where(v => v.TestID == oldTestId).ToList();

            foreach (ElectricalTest T in Tests)
            {
                PrivaRen.Database.Structure.Measurment engineMeasurement = new PrivaRen.Database.Structure.Measurment()
                {
                    Date = oldTest.DATE != null ? oldTest.DATE.Value : DateTime.Now,
                    Type = (int)TestType.ELECTRICAL,
                    Evaluate = T.Evaluate.Value,
                    SubType = T.Type,
                    TestId = engineTestId,
                };

                // Import All Results
                long oldDbElectricaltestId = T.Id;
                // Only Key and Value are copied from each electrical result, and the evaluation is
                // taken from the measurement.
                foreach (ElectricalResults v in OldDatabaseContext.ElectricalResults.Where(v => v.ElectricalTestID == oldDbElectricaltestId))
                {
                    engineMeasurement.MeasurmentValues.Add(new PrivaRen.Database.Structure.MeasurmentValue()
                    {
                        Key = v.Key,
                        Value = v.Value,
                        Evaluate = engineMeasurement.Evaluate
                    });
                }

                // Add Measurment
                service.AddMeasurment(engineMeasurement);
            }
        }

        #region Tools
        // Transaltes old tester name to ID
        private int GetTesterTypeByName(string Name)
        {
            // Unknown (8) is returned only for a null or empty name.
            TesterModel Model = TesterModel.Unknown;
            if (!string.IsNullOrEmpty(Name))
            {
                // Matching is by exact, case-sensitive member name, so "SecutestS2" gives 3. A
                // numeric string such as "5" also parses, giving 5. When parsing fails, TryParse
                // sets Model to the default value 0, which is no member here, so an unmatched name
                // returns 0 rather than 8.
                Enum.TryParse(Name, out Model);
            }
            // The numeric value is what is stored in the test's TesterUsed field.
            return (int)Model;
        }
        #endregion
        #endregion

        #region Node Files

        /// <summary>
        /// Import files to
        /// </summary>
        /// <param name="service"></param>
        /// <param name="file"></param>
        /// <param name="engineNode"></param>
        private void ImportNodeFile(PrivaRen.Database.Structure.Tree engineNode, IGMSTService service, ZenroVel.Model.TreeFile file)
        {
            // Reads the whole remote file into memory, records its length, and sends it to the
            // service attached to the new node. Exceptions propagate to the per-file catch in
            // ImportNode.
            SetMessange(string.Format("Downloading file {0}", file.Name));
            // The request URL is the configured FTP Url with the old file name appended directly.
            System.Net.FtpWebRequest request = (System.Net.FtpWebRequest)System.Net.WebRequest.Create(_ftpConnectionInfo.Url + file.Name);
            request.Method = "RETR"; // command RETR - for downloading files
            request.Credentials = new System.Net.NetworkCredential(_ftpConnectionInfo.UserName, _ftpConnectionInfo.UserPassword); // ftp username and password
            // GetResponse throws on FTP errors such as a missing file or a refused login, so that
            // file is skipped by the caller.
            System.Net.WebResponse response = request.GetResponse();
            System.IO.MemoryStream memStream = new System.IO.MemoryStream();

            System.IO.Stream stream = response.GetResponseStream() as System.IO.Stream; // where data will be in the stream
            // Reads in 64-byte chunks; a 130-byte file takes three reads of 64, 64 and 2 bytes.
            byte[] buffer = new byte[64];
            int length;
            long filesize = 0;
            // while we don't reach end of the data, read it and save it
            while ((length = stream.Read(buffer, 0, buffer.Length)) > 0)
            {
                memStream.Write(buffer, 0, length);
                // filesize ends up equal to the number of bytes written to memStream and is passed
                // as Length.
                filesize += length;
            }
            // Rewinding is required because the service reads the stream from its current
            // position, which after the copy loop is the end.
            memStream.Seek(0, System.IO.SeekOrigin.Begin);

            // handle file
            service.AddFileToNode(new WCFFileHandler()
            {
                Date = DateTime.Now,
                FileByteStream = memStream,
                FileName = file.Name,
                FileType = 1,
                Length = filesize,
                TreeId = engineNode.TreeId
            });
        }
        #endregion
    }
}
