/*
 * Holds one test record: its key, the key of the tested object, date, user, evaluation, meter
 * details, inspector and an optional link to the owning itemNode. objectFromRow builds an instance
 * from a row whose column names are the TestField member names plus a few fixed meter and
 * inspector columns. The individual measurements are not stored here; getAsociatedTest asks an
 * IDataSource for them. Once SetParentNode has been called, the Parent* properties and
 * NodeNextTestDate read that node; until then they return fallback values.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Model.DostawcyDanych;
using static Model.DostawcyDanych.Settings;

namespace Model.Obiekty
{
    public class Test
    {

        /// <summary>
        /// Creates the Tester holder so it is non-null right after construction; objectFromRow
        /// later replaces it.
        /// </summary>
        public Test(long id,long tre_id,DateTime time,string user,Evaluate eval)
        {
            this.id = id;
            this.tre_id = tre_id;
            this.testDate = time;
            this.user = user;
            this.result = eval;
            Tester = new TestingDevice();
        }
        public Test() 
        {
            Tester = new TestingDevice();
        }

        /// <summary>
        /// Member names double as column names. objectFromRow reads columns through ToString() of
        /// these values, so renaming a member changes the column it reads.
        /// </summary>
        public enum TestField:int
        {
            /// <summary>
            /// Powiązanie z obiektem, numer indwidualnie przydzielony, klucz
            /// </summary>
            TESk_1_ID = 0,
            /// <summary>
            /// Powiązanie z TRPem obiektem, obiekt ktorego dotyczy sprawdzenia
            /// </summary>
            TES_TRE_ID  = 1,
            /// <summary>
            /// Czas wykonania sprawdzenia
            /// </summary>
            TES_DATETIME = 2,
            /// <summary>
            /// Nazwa osoby która wykonała sprawdzenie
            /// </summary>
            TES_USER = 3,
            /// <summary>
            /// Ogólny wynik, interpretacja sprawdzenia obiektu, PASS - ok, FAIL - wymagana napraw, OTHER - inny wynik
            /// </summary>
            TES_RESULT = 4,
            /// <summary>
            /// customer id
            /// </summary>
            TES_CUSTOMERID = 5,
            /// <summary>
            /// nazwa zewnetrzna urzadzenia , urzadzenie kloncze
            /// </summary>
            TES_METERUSED = 6,

            TES_NORM = 7,
            TES_ProtectionCLass = 8
        }

        public string Norm
        {
            get
            {
                return _Norm;
            }
            set
            {
                _Norm = value;
            }
        }

        private string _Norm;

        /// <summary>
        /// Tworzy obiekt przetwarzając rekord z tabeli TES z bazy
        /// </summary>
        /// <param name="row">wiersz z tabeli tes</param>
        /// <returns></returns>
        public static Test objectFromRow(DataRow row)
        {



            DateTime dtTmp;
            // A DBNull date becomes DateTime.MinValue instead of failing the cast below.
            if (row[TestField.TES_DATETIME.ToString()].GetType() != typeof(System.DBNull) && row[TestField.TES_DATETIME.ToString()] != null)
            {
                dtTmp = (DateTime)row[TestField.TES_DATETIME.ToString()];
            }
            else dtTmp = DateTime.MinValue;

            // These casts unbox, so the ID columns must hold Int64, TES_RESULT an Int32 and
            // TES_USER a string. A DBNull user or a differently typed column throws
            // InvalidCastException, which this method does not catch.
            Test toRet = new Test((long)row[TestField.TESk_1_ID.ToString()],//id
                (long)row[TestField.TES_TRE_ID.ToString()],//tre_id
                (DateTime)dtTmp,//time
                (string)row[TestField.TES_USER.ToString()],//USER
                (Evaluate)((int)row[TestField.TES_RESULT.ToString()])//EVAL
                );

            // TES_METERUSED is read as an int and cast to TesterModel without checking that the
            // number names a member.
            toRet.TesterModel = (TesterModel)(int)row[TestField.TES_METERUSED.ToString()];



            if (row[TestField.TES_NORM.ToString()] != null && row[TestField.TES_NORM.ToString()].GetType() != typeof(DBNull))
            {
                toRet.Norm = (string)row[TestField.TES_NORM.ToString()];
            }

            
            toRet.Tester = new TestingDevice();
            // Missing or DBNull meter columns give empty strings. These column names are written
            // literally rather than taken from TestField.
            toRet.Tester.SerialNumber = row["TES_METERSN"] != null && row["TES_METERSN"].GetType() != typeof(DBNull) ? row["TES_METERSN"].ToString() : string.Empty;
            toRet.Tester.SoftwareVersion = row["TES_METERSoftware"] != null && row["TES_METERSoftware"].GetType() != typeof(DBNull) ? row["TES_METERSoftware"].ToString() : string.Empty;
            string tmp = row["TES_METER"] != null && row["TES_METER"].GetType() != typeof(DBNull) ? row["TES_METER"].ToString() : string.Empty;
            // TES_METER holds an enum name or number as text. Enum.Parse throws ArgumentException
            // for text that matches neither.
            toRet.Tester.Model = !string.IsNullOrEmpty(tmp) ?(TesterModel)Enum.Parse(typeof(TesterModel), tmp) : TesterModel.Unknown;

            // Falls back to the numeric TES_METERUSED model when the text column gave none, for
            // example an empty TES_METER alongside a known TES_METERUSED.
            if (toRet.Tester.Model == TesterModel.Unknown && toRet.TesterModel != TesterModel.Unknown)
            {
                toRet.Tester.Model = toRet.TesterModel;
            }


            toRet.Inspector = new Inspector();

            long temp = -1;

            // The inspector ID is set only when TES_Inspector parses as a long. Otherwise the
            // Inspector keeps whatever ID its constructor gives.
            if (row["TES_Inspector"] != null && row["TES_Inspector"].GetType() != typeof(DBNull) && long.TryParse(row["TES_Inspector"].ToString(), out temp))
            {
                toRet.Inspector.ID = temp;
            }

            return toRet;

        }

        private TesterModel model = TesterModel.Unknown;
        private string _protectionClass = string.Empty;

        /// <summary>
        /// Pobrany z bazy - niezmienny parametr.
        /// </summary>
        public long ID
        {
            // Settable only inside the assembly; setID makes the same change publicly.
            get { return id; }
            internal set { id = value; }
        }
        /// <summary>
        /// ID obiektu pomiarowego 
        /// </summary>
        public long treID
        {
            get { return tre_id; }
            set { tre_id = value; }
        }
        /// <summary>
        /// Data wykonania Testu
        /// </summary>
        public DateTime Date
        {
            get { return testDate; }
            set{testDate = value;}
        }
        /// <summary>
        /// Tester użytkownika
        /// </summary>
        public string USER
        {
            get { return user; }
            set { user = value; }
        }
        /// <summary>
        /// Ocena Testu
        /// </summary>
        public Model.DostawcyDanych.Settings.Evaluate Evaluate
        {
            get { return result; }
            set { result = value; }
        }
        /// <summary>
        /// Identyfikator pomiernika użytego podczas testu
        /// </summary>
        public Model.DostawcyDanych.Settings.TesterModel TesterModel
        {
            get { return model; }
            set { model = value; }
        }

        public string ProtectionClass
        {
            get { return _protectionClass; }
            set { _protectionClass = value; }
        }

        
        /// <summary>
        /// Ustawia niemodyfikowalne wartości pierwotnie zawarte w bazie danych
        /// </summary>
        /// <param name="id"></param>
        public void setID(long id)
        {
            this.id = id;
        }

        /// <summary>
        /// Ustawia Ocenę testu - na jednym z czterech możliwych wyników DostawcyDanych.Settings.Evaluate
        /// </summary>
        /// <param name="eval">Wynik testu.</param>
        public void setEvaluate(Model.DostawcyDanych.Settings.Evaluate eval)
        {
            this.result = eval;
        }
        /// <summary>
        /// Fetches the measurements through the given source on every call; nothing is cached on
        /// this object.
        /// </summary>
        public List<Model.Obiekty.TestPrototype> getAsociatedTest(Model.DostawcyDanych.IDataSource source)
        {
            return source.getAsociatedTests(this);
        }


        private  long id;
        private  long tre_id;
        private  DateTime testDate;
        private  string user;
        private  Model.DostawcyDanych.Settings.Evaluate result;


        public TestingDevice Tester { get; set; }
        
        /// <summary>
        /// Inspektor który wykonywał badania.
        /// </summary>
        public Inspector Inspector { get; set; }

        /// <summary>
        /// Assigned only through SetParentNode and null until then.
        /// </summary>
        public Model.Obiekty.itemNode ParentNode
        {
            get;
            private set;
        }

        public void SetParentNode(Model.Obiekty.itemNode Parent)
        {
            this.ParentNode = Parent;
        }

        public Model.Obiekty.itemNode.NodeType ParentType
        {
            get
            {
                // Returns Unknown when no parent node has been set.
                return ParentNode != null ? ParentNode.type : itemNode.NodeType.Unknown;
            }
        }

        

        public bool IsParentNodeSet
        {
            get
            {
                return ParentNode != null;
            }
        }

        public string ParentNodeShortName
        {
            get
            {
                return ParentNode != null ? ParentNode.ShortName : string.Empty;
            }
        }

        public string ParentNodeName
        {
            get
            {
                return ParentNode != null ? ParentNode.ShortName : string.Empty;
            }
        }

        public string NodeNextTestDate
        {
            get 
            {
                
                // A date is produced only when a parent is set, its test offset is positive and
                // LastTest is neither DateTime.MinValue nor DateTime.MaxValue. Otherwise the
                // placeholder "---" is returned.
                if (ParentNode != null && ParentNode.GetTestsOffset() > 0 && ParentNode.LastTest < DateTime.MaxValue && ParentNode.LastTest > DateTime.MinValue)
                {
                    DateTime nextTestDate = ParentNode.LastTest;
                    // The offset counts months, so an offset of 12 gives the same day one year
                    // after the last test, or the month's last day when that day does not exist.
                    // The result is formatted in the current culture's short date form.
                    nextTestDate = nextTestDate.AddMonths(ParentNode.GetTestsOffset());
                    return nextTestDate.ToShortDateString();
                }
                else
                {
                    return "---";
                }
            }
        }
    }
}
