/*
 * Defines one result holder per kind of measurement test. Each holder is a subclass of
 * TestPrototype that reports a fixed TestType and keeps its values as strings in the inherited
 * _results store. The keys are the member names of the class's own nested TableField enum. Callers
 * write with SetResult and read with GetResult, so reads and writes must use the same class's enum
 * for keys to match. The mainMeasure and mainLimit overrides turn selected stored values into
 * short display strings, falling back to "---" or an empty string when a value is absent.
 * Instances start empty or from a DataRow passed to the base constructor.
 */
using System.Collections.Generic;
using System.Data;
using Model;
using Model.DostawcyDanych;
using Model.Obiekty;
using System.Xml.Linq;
using static Model.DostawcyDanych.Settings;


namespace ETCXmlParser.TestsStructure
{
    /// <summary>
    /// Holds the values of a functional test; its main measured value is the P field and it never
    /// reports a limit.
    /// </summary>
    public class ValueFunctionalTest : TestPrototype
    {

        /// <summary>
        /// Fixed tag for this holder; it does not depend on any stored value, so it is valid even
        /// on an empty instance.
        /// </summary>
        public override TestType TestType
        {
            get { return TestType.FunctionalTest; }
        }
       
        /// <summary>
        /// SetResult and GetResult key on ToString of these members, so the stored key is the
        /// member name, for example "PF". Renaming a member changes its key. Reordering members
        /// changes only their numeric values, which the lookups here do not use.
        /// </summary>
        public enum TableField
        {
            I,
            Polarization,
            U,
            P,
            S,
            W,
            PF,
            f,
            Time 
        }

        /// <summary>
        /// Removes any existing entry before Add, so a second call replaces the value instead of
        /// adding another. Calling it with P = "10" and then "12" leaves only "12".
        /// </summary>
        public void SetResult(TableField field, string value)
        {
            string key = field.ToString();
            if (this._results.ContainsKey(key))
            {
                this._results.Remove(key);
            }
            this._results.Add(key, value);
        }

        /// <summary>
        /// Returns null when the field was never set, but returns an empty string if one was
        /// stored. The initial empty string never reaches the caller, because TryGetValue must
        /// assign its out argument on both paths.
        /// </summary>
        public string GetResult(TableField field)
        {
            string res = string.Empty;
            if(this._results.TryGetValue(field.ToString(), out res))
            {
                return res;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Constant "---". A functional test therefore shows a placeholder where range-checked
        /// tests show MAX/MIN text.
        /// </summary>
        public override string mainLimit
        {
            get { 
                return "---";
            }
        }

        /// <summary>
        /// Shows P when it holds non-empty text. A null (never set) or empty P both give "---".
        /// Because s starts empty, the += just yields P itself.
        /// </summary>
        public override string mainMeasure
        {
            get 
            {
                string s = string.Empty;
                if (!string.IsNullOrEmpty(this.GetResult(TableField.P)))
                    s += this.GetResult(TableField.P);
                else
                    s = "---";

                return s;
            }
        }

        /// <summary>
        /// Passes the row to the TestPrototype constructor and adds nothing of its own.
        /// </summary>
        public ValueFunctionalTest(DataRow row)
            : base(row)
        { }

        /// <summary>
        /// Creates a holder with nothing of its own set; values can then be added through
        /// SetResult.
        /// </summary>
        public ValueFunctionalTest() { }

    }




    /// <summary>
    /// Holds IB with its bounds. mainMeasure reports IB and mainLimit combines IB_Max and IB_Min.
    /// </summary>
    public class ValueIB : TestPrototype
    {
        
        /// <summary>
        /// Fixed tag, independent of the stored values.
        /// </summary>
        public override TestType TestType
        {
            get { return TestType.IB; }
        }
       
        /// <summary>
        /// Member names double as keys, so IB_Min is stored under the text "IB_Min".
        /// </summary>
        public enum TableField
        {
            IB,
            IB_Min,
            IB_Max,
        }

        /// <summary>
        /// Latest value wins: any earlier entry for the field is removed before adding.
        /// </summary>
        public void SetResult(TableField field, string value)
        {
            string key = field.ToString();
            if (this._results.ContainsKey(key))
            {
                this._results.Remove(key);
            }
            this._results.Add(key, value);
        }

        /// <summary>
        /// Null for an absent field; the display getters below treat null and empty text the same
        /// way.
        /// </summary>
        public string GetResult(TableField field)
        {
            string res = string.Empty;
            if (this._results.TryGetValue(field.ToString(), out res))
            {
                return res;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Builds the limit text from whichever bounds are non-empty, always MAX before MIN. With
        /// IB_Max "30" and IB_Min "5" it gives "MAX 30 MIN 5". With only the max it gives "MAX 30 "
        /// including a trailing space. With only the min it gives "MIN 5". With neither it returns
        /// an empty string, not "---".
        /// </summary>
        public override string mainLimit
        {
            get 
            {
                string s = string.Empty;
                if (!string.IsNullOrEmpty(this.GetResult(TableField.IB_Max)))
                    s += "MAX " + GetResult(TableField.IB_Max) + " ";
               if (!string.IsNullOrEmpty(this.GetResult(TableField.IB_Min)))
                    s += "MIN " + GetResult(TableField.IB_Min);

               
                
                return s;
            }
        }

        /// <summary>
        /// IB text, or "---" when IB is null or empty.
        /// </summary>
        public override string mainMeasure
        {
            get
            {
                string s = string.Empty;
                if (!string.IsNullOrEmpty(this.GetResult(TableField.IB)))
                    s += this.GetResult(TableField.IB);
                else
                    s = "---";

                return s;
            }
        }

        /// <summary>
        /// Passes the row to the base constructor unchanged.
        /// </summary>
        public ValueIB(DataRow row)
            : base(row)
        { }

        /// <summary>
        /// Empty holder for filling through SetResult.
        /// </summary>
        public ValueIB() { }

    }
    
    /// <summary>
    /// Holds IDELTA with its bounds; its display getters follow the same scheme as ValueIB.
    /// </summary>
    public class ValueIDELTA : TestPrototype
    {
        
        /// <summary>
        /// Fixed tag, independent of the stored values.
        /// </summary>
        public override TestType TestType
        {
            get { return TestType.IDELTA; }
        }
       
        /// <summary>
        /// IDELTA_Max is declared before IDELTA_Min here, but this order has no effect on the limit
        /// text, whose order is fixed in mainLimit.
        /// </summary>
        public enum TableField
        {
            IDELTA,
            IDELTA_Max,
            IDELTA_Min,
        }

        /// <summary>
        /// Overwrites any earlier value for the same field.
        /// </summary>
        public void SetResult(TableField field, string value)
        {
            string key = field.ToString();
            if (this._results.ContainsKey(key))
            {
                this._results.Remove(key);
            }
            this._results.Add(key, value);
        }

        /// <summary>
        /// Null means the field was never set.
        /// </summary>
        public string GetResult(TableField field)
        {
            string res = string.Empty;
            if (this._results.TryGetValue(field.ToString(), out res))
            {
                return res;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Concatenates "MAX x " and then "MIN y", each only when non-empty. For example,
        /// IDELTA_Max "300" with no min gives "MAX 300 ", and neither bound gives an empty string.
        /// </summary>
        public override string mainLimit
        {
            get
            {
                string s = string.Empty;
                if (!string.IsNullOrEmpty(this.GetResult(TableField.IDELTA_Max)))
                    s += "MAX " + GetResult(TableField.IDELTA_Max) + " ";
              if (!string.IsNullOrEmpty(this.GetResult(TableField.IDELTA_Min)))
                    s += "MIN " + GetResult(TableField.IDELTA_Min);

               
             
                return s;
            }
        }

        /// <summary>
        /// IDELTA text, or "---" when it is null or empty.
        /// </summary>
        public override string mainMeasure
        {
            get
            {
                string s = string.Empty;
                if (!string.IsNullOrEmpty(this.GetResult(TableField.IDELTA)))
                    s += this.GetResult(TableField.IDELTA);
                else
                    s = "---";

                return s;
            }
        }

        /// <summary>
        /// Passes the row to the base constructor unchanged.
        /// </summary>
        public ValueIDELTA(DataRow row)
            : base(row)
        { }

        /// <summary>
        /// Empty holder.
        /// </summary>
        public ValueIDELTA() { }

    }

    /// <summary>
    /// Holds a timed test whose displayed result is ta with its ta_Max/ta_Min bounds. The other
    /// fields are only reachable through SetResult and GetResult.
    /// </summary>
    public class ValueIDN_ta : TestPrototype
    {

        /// <summary>
        /// Fixed tag, independent of the stored values.
        /// </summary>
        public override TestType TestType
        {
            get { return TestType.IDN_ta; }
        }

        /// <summary>
        /// Only ta, ta_Max and ta_Min feed the display getters; the other members are plain storage
        /// keys. Key text is per class: this class uses "Characteristic", while the RCD holders
        /// below use "RCD_CHARAKTERISTIK", so a value set under one name is not found by the other.
        /// </summary>
        public enum TableField
        {
            ReleaseIN,
            Characteristic,
            RCD_I_N,
            RCD_TYP,
            RCD_WELLE,
            RCD_I_DELTA_N_FAKTOR,
            RCD_BERUEHRSPANNUNG,
            NET_TYPE,
            Time,
            ta,
            ta_Max,
            ta_Min,
            ULN,
            f,
            Triger,
            Grounding,
        }

        /// <summary>
        /// Removes before adding, so a field holds at most one value.
        /// </summary>
        public void SetResult(TableField field, string value)
        {
            string key = field.ToString();
            if (this._results.ContainsKey(key))
            {
                this._results.Remove(key);
            }
            this._results.Add(key, value);
        }

        /// <summary>
        /// Returns null for an unset field.
        /// </summary>
        public string GetResult(TableField field)
        {
            string res = string.Empty;
            if (this._results.TryGetValue(field.ToString(), out res))
            {
                return res;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Limit text from non-empty bounds, MAX first. ta_Max "40" and ta_Min "10" give "MAX 40
        /// MIN 10"; a min alone gives "MIN 10" with no leading space.
        /// </summary>
        public override string mainLimit
        {
            get 
            {
                string s = string.Empty;
                if (!string.IsNullOrEmpty(this.GetResult(TableField.ta_Max)))
                    s += "MAX " + GetResult(TableField.ta_Max) + " ";
                if (!string.IsNullOrEmpty(this.GetResult(TableField.ta_Min)))
                    s += "MIN " + GetResult(TableField.ta_Min);

                return s;
            }
        }

        /// <summary>
        /// ta text, or "---" when it is null or empty.
        /// </summary>
        public override string mainMeasure
        {
            get
            {
                string s = string.Empty;
                if (!string.IsNullOrEmpty(this.GetResult(TableField.ta)))
                    s += this.GetResult(TableField.ta);
                else
                    s = "---";

                return s;
            }
        }

        /// <summary>
        /// Passes the row to the base constructor unchanged.
        /// </summary>
        public ValueIDN_ta(DataRow row)
            : base(row)
        { }

        /// <summary>
        /// Empty holder.
        /// </summary>
        public ValueIDN_ta() { }

    }

    /// <summary>
    /// Holds a UIDN measurement with UIDN_Max/UIDN_Min bounds; the RCD and mains fields are stored
    /// but not displayed by this class.
    /// </summary>
    public class ValueIDN_UIDN : TestPrototype
    {
        /// <summary>
        /// Fixed tag, independent of the stored values.
        /// </summary>
        public override TestType TestType
        {
            get { return TestType.IDN_UIDN; }
        }

        /// <summary>
        /// Keys are these member names, so RE here is stored as "RE" within this instance only.
        /// </summary>
        public enum TableField
        {
            ReleaseIN,
            RCD_CHARAKTERISTIK,
            RCD_I_N,
            RCD_TYP,
            RCD_WELLE,
            RCD_I_DELTA_N_FAKTOR,
            RCD_BERUEHRSPANNUNG,
            NET_TYPE,
            UIDN,
            UIDN_Max,
            UIDN_Min,
            RE,
            ULN,
            f,
            Grounding,
        }

        /// <summary>
        /// Replaces an existing value rather than adding a second one.
        /// </summary>
        public void SetResult(TableField field, string value)
        {
            string key = field.ToString();
            if (this._results.ContainsKey(key))
            {
                this._results.Remove(key);
            }
            this._results.Add(key, value);
        }

        /// <summary>
        /// Null for an unset field, empty text for a field set to "".
        /// </summary>
        public string GetResult(TableField field)
        {
            string res = string.Empty;
            if (this._results.TryGetValue(field.ToString(), out res))
            {
                return res;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Same MAX/MIN composition as the other bounded holders. A lone UIDN_Max of "50" gives
        /// "MAX 50 ", with a trailing space.
        /// </summary>
        public override string mainLimit
        {
            get
            {
                string s = string.Empty;
               if (!string.IsNullOrEmpty(this.GetResult(TableField.UIDN_Max)))
                    s += "MAX " + GetResult(TableField.UIDN_Max) + " ";
               if (!string.IsNullOrEmpty(this.GetResult(TableField.UIDN_Min)))
                    s += "MIN " + GetResult(TableField.UIDN_Min);

                return s;
            }
        }

        /// <summary>
        /// UIDN text, or "---" when it is null or empty.
        /// </summary>
        public override string mainMeasure
        {
            get
            {
                string s = string.Empty;
                if (!string.IsNullOrEmpty(this.GetResult(TableField.UIDN)))
                    s += this.GetResult(TableField.UIDN);
                else
                    s = "---";

                return s;
            }
        }

        /// <summary>
        /// Passes the row to the base constructor unchanged.
        /// </summary>
        public ValueIDN_UIDN(DataRow row)
            : base(row)
        { }

        /// <summary>
        /// Empty holder.
        /// </summary>
        public ValueIDN_UIDN() { }

    }

    /// <summary>
    /// Holds a measured ID value with ID_Max/ID_Min bounds alongside RCD and mains settings.
    /// </summary>
    public class ValueIF_ID : TestPrototype
    {
        /// <summary>
        /// Fixed tag, independent of the stored values.
        /// </summary>
        public override TestType TestType
        { 
            get { return TestType.IF_ID; }
        }

        /// <summary>
        /// This class names its wave field RCD_IF_WELLE and its grounding field Grounding. Code
        /// that copies keys between holders has to map these names itself.
        /// </summary>
        public enum TableField
        {
            ReleaseIN,
            RCD_CHARAKTERISTIK,
            RCD_I_N,
            RCD_TYP,
            RCD_IF_WELLE,
            RCD_I_DELTA_N_FAKTOR,
            RCD_BERUEHRSPANNUNG,
            NET_TYPE,
            ID,
            ID_Max,
            ID_Min,
            ULN,
            f,
            Grounding,
        }
            
        /// <summary>
        /// Overwrites any earlier value for the field.
        /// </summary>
        public void SetResult(TableField field, string value)
        {
            string key = field.ToString();
            if (this._results.ContainsKey(key))
            {
                this._results.Remove(key);
            }
            this._results.Add(key, value);
        }

        /// <summary>
        /// Returns null when the field is missing.
        /// </summary>
        public string GetResult(TableField field)
        {
            string res = string.Empty;
            if (this._results.TryGetValue(field.ToString(), out res))
            {
                return res;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// "MAX ID_Max " followed by "MIN ID_Min", each part included only when non-empty; both
        /// missing gives an empty string.
        /// </summary>
        public override string mainLimit
        {
            get
            {
                string s = string.Empty;
                if (!string.IsNullOrEmpty(this.GetResult(TableField.ID_Max)))
                    s += "MAX " + GetResult(TableField.ID_Max) + " ";
                if (!string.IsNullOrEmpty(this.GetResult(TableField.ID_Min)))
                    s += "MIN " + GetResult(TableField.ID_Min);

                return s;
            }
        }

        /// <summary>
        /// ID text, or "---" when it is null or empty.
        /// </summary>
        public override string mainMeasure
        {
            get
            {
                string s = string.Empty;
                if (!string.IsNullOrEmpty(this.GetResult(TableField.ID)))
                    s += this.GetResult(TableField.ID);
                else
                    s = "---";

                return s;
            }
        }

        /// <summary>
        /// Passes the row to the base constructor unchanged.
        /// </summary>
        public ValueIF_ID(DataRow row)
            : base(row)
        { }

        /// <summary>
        /// Empty holder.
        /// </summary>
        public ValueIF_ID() { }
    }

    /// <summary>
    /// Holds a UIDN measurement in the same shape as ValueIDN_UIDN, but reports its own TestType
    /// and stores grounding under GroundingType.
    /// </summary>
    public class ValueIF_UIDN : TestPrototype
    {
        /// <summary>
        /// Fixed tag, independent of the stored values.
        /// </summary>
        public override TestType TestType
        { 
            get { return TestType.IF_UIDN; }
        }

        /// <summary>
        /// Key for grounding is "GroundingType" here, not "Grounding" as in ValueIF_ID.
        /// </summary>
        public enum TableField
        {
            ReleaseIN,
            RCD_CHARAKTERISTIK,
            RCD_I_N,
            RCD_TYP,
            RCD_IF_WELLE,
            RCD_I_DELTA_N_FAKTOR,
            RCD_BERUEHRSPANNUNG,
            NET_TYPE,
            UIDN,
            UIDN_Max,
            UIDN_Min,
            RE,
            ULN,
            f,
            GroundingType,
        }

        /// <summary>
        /// Latest value wins for each field.
        /// </summary>
        public void SetResult(TableField field, string value)
        {
            string key = field.ToString();
            if (this._results.ContainsKey(key))
            {
                this._results.Remove(key);
            }
            this._results.Add(key, value);
        }

        /// <summary>
        /// Null for an unset field.
        /// </summary>
        public string GetResult(TableField field)
        {
            string res = string.Empty;
            if (this._results.TryGetValue(field.ToString(), out res))
            {
                return res;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Limit text from the non-empty UIDN bounds, MAX before MIN; returns an empty string when
        /// neither is set.
        /// </summary>
        public override string mainLimit
        {
            get
            {
                string s = string.Empty;
                if (!string.IsNullOrEmpty(this.GetResult(TableField.UIDN_Max)))
                    s += "MAX " + GetResult(TableField.UIDN_Max) + " ";
                if (!string.IsNullOrEmpty(this.GetResult(TableField.UIDN_Min)))
                    s += "MIN " + GetResult(TableField.UIDN_Min);

                return s;
            }
        }

        /// <summary>
        /// UIDN text, or "---" when it is null or empty.
        /// </summary>
        public override string mainMeasure
        {
            get
            {
                string s = string.Empty;
                if (!string.IsNullOrEmpty(this.GetResult(TableField.UIDN)))
                    s += this.GetResult(TableField.UIDN);
                else
                    s = "---";

                return s;
            }
        }

        /// <summary>
        /// Passes the row to the base constructor unchanged.
        /// </summary>
        public ValueIF_UIDN(DataRow row)
            : base(row)
        { }

        /// <summary>
        /// Empty holder.
        /// </summary>
        public ValueIF_UIDN() { }

    }

    /// <summary>
    /// Holds IL with a single upper bound. Unlike most holders, it formats its display text through
    /// ValueOperation.ParseToAwesomeValue and reads through Results instead of GetResult.
    /// </summary>
    public class ValueIL : TestPrototype
    {

        /// <summary>
        /// Fixed tag, independent of the stored values.
        /// </summary>
        public override TestType TestType
        {
            get { return TestType.IL; }
        }

        /// <summary>
        /// There is no minimum member, so the limit can only be a MAX. CurrentLeakRange is stored
        /// but not displayed.
        /// </summary>
        public enum TableField
        {
            IL,
            IL_MAX,
            CurrentLeakRange,
        }

        /// <summary>
        /// Overwrites any earlier value for the field.
        /// </summary>
        public void SetResult(TableField field, string value)
        {
            string key = field.ToString();
            if (this._results.ContainsKey(key))
            {
                this._results.Remove(key);
            }
            this._results.Add(key, value);
        }

        /// <summary>
        /// Null when the field is missing.
        /// </summary>
        public string GetResult(TableField field)
        {
            string res = string.Empty;
            if (this._results.TryGetValue(field.ToString(), out res))
            {
                return res;
            }
            else
            {
                return null;
            }
        }
        public override string mainLimit
        {
            get {
                // Tests only whether the key is present, not whether its text is empty. An IL_MAX
                // stored as "" is still passed to ParseToAwesomeValue after "MAX ". A missing
                // IL_MAX gives "---".
                if (
                            this.Results.ContainsKey(TableField.IL_MAX.ToString()))
                    return "MAX " +
                        ValueOperation.ParseToAwesomeValue(this.Results[TableField.IL_MAX.ToString()]);
                else
                    return "---";
            }
        }

        public override string mainMeasure
        {
            get 
            {
                // A missing IL gives an empty string here, not the "---" most other holders
                // return. A present IL is passed through ParseToAwesomeValue, even if it is empty.
                if (
                            this.Results.ContainsKey(TableField.IL.ToString()))
                    return ValueOperation.ParseToAwesomeValue(this.Results[TableField.IL.ToString()]);
                else
                    return string.Empty;
            }
        }

        /// <summary>
        /// Passes the row to the base constructor unchanged.
        /// </summary>
        public ValueIL(DataRow row)
            : base(row)
        { }

        /// <summary>
        /// Empty holder.
        /// </summary>
        public ValueIL() { }
    }

    /// <summary>
    /// Holds IMD readings; ILPE is the displayed value and there is no limit text.
    /// </summary>
    public class ValueIMD : TestPrototype
    {
        /// <summary>
        /// Fixed tag, independent of the stored values.
        /// </summary>
        public override TestType TestType
        { 
            get {  return TestType.IMD;}
        }

        /// <summary>
        /// Only ILPE is read by the display getters; the rest are storage keys.
        /// </summary>
        public enum TableField
        {
            Mode,
            RLPE_Percent,
            RLPE,
            ILPE,
            UL1PE,
            UL2PE,
            UL1L2,
            f,
            t,
        }

        /// <summary>
        /// Removes before adding, so each field keeps one value.
        /// </summary>
        public void SetResult(TableField field, string value)
        {
            string key = field.ToString();
            if (this._results.ContainsKey(key))
            {
                this._results.Remove(key);
            }
            this._results.Add(key, value);
        }

        /// <summary>
        /// Null for an unset field.
        /// </summary>
        public string GetResult(TableField field)
        {
            string res = string.Empty;
            if (this._results.TryGetValue(field.ToString(), out res))
            {
                return res;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Passes the row to the base constructor unchanged.
        /// </summary>
        public ValueIMD(DataRow row)
            : base(row)
        { }

        /// <summary>
        /// Always an empty string, so no bound is shown for this test.
        /// </summary>
        public override string mainLimit
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// ILPE text, or "---" when it is null or empty.
        /// </summary>
        public override string mainMeasure
        {
            get 
            {
                string s = string.Empty;
                if (!string.IsNullOrEmpty(this.GetResult(TableField.ILPE)))
                    s += this.GetResult(TableField.ILPE);
                else
                    s = "---";

                return s;
            }
        }

        /// <summary>
        /// Empty holder.
        /// </summary>
        public ValueIMD() { }
    }

    /// <summary>
    /// Holds IPE readings, with IPE as the displayed value and IPE_Max/IPE_Min as its bounds.
    /// </summary>
    public class ValueIPE : TestPrototype
    {
        /// <summary>
        /// Fixed tag, independent of the stored values.
        /// </summary>
        public override TestType TestType
        {
            get { return TestType.IPE; }
        }

        /// <summary>
        /// IPE_AC and IPE_DC are stored separately from IPE; only IPE is displayed.
        /// </summary>
        public enum TableField
        {
            Mode,
            Time,
            Polarisation,
            ReferenceVoltage,
            IPE,
            IPE_Min,
            IPE_Max,
            IPE_AC,
            IPE_DC,
            ULN,
            f,
        }

        /// <summary>
        /// Latest value wins for each field.
        /// </summary>
        public void SetResult(TableField field, string value)
        {
            string key = field.ToString();
            if (this._results.ContainsKey(key))
            {
                this._results.Remove(key);
            }
            this._results.Add(key, value);
        }

        /// <summary>
        /// Returns null when the field is missing.
        /// </summary>
        public string GetResult(TableField field)
        {
            string res = string.Empty;
            if (this._results.TryGetValue(field.ToString(), out res))
            {
                return res;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// For example, IPE_Max "3.5" and IPE_Min "0.5" give "MAX 3.5 MIN 0.5". With neither set it
        /// returns an empty string.
        /// </summary>
        public override string mainLimit
        {
            get 
            {
                string s = string.Empty;
                if (!string.IsNullOrEmpty(this.GetResult(TableField.IPE_Max)))
                    s += "MAX " + GetResult(TableField.IPE_Max) + " ";
               if (!string.IsNullOrEmpty(this.GetResult(TableField.IPE_Min)))
                    s += "MIN " + GetResult(TableField.IPE_Min);

                return s;
            }
        }

        /// <summary>
        /// IPE text, or "---" when it is null or empty.
        /// </summary>
        public override string mainMeasure
        {
            get 
            {
                string s = string.Empty;
                if (!string.IsNullOrEmpty(this.GetResult(TableField.IPE)))
                    s += this.GetResult(TableField.IPE);
                else
                    s = "---";

                return s;
            }
        }

        /// <summary>
        /// Passes the row to the base constructor unchanged.
        /// </summary>
        public ValueIPE(DataRow row)
            : base(row)
        { }

        /// <summary>
        /// Empty holder.
        /// </summary>
        public ValueIPE() { }
    }

    /// <summary>
    /// Holds ISUB with ISUB_Max/ISUB_Min bounds, using the same display scheme as the other bounded
    /// holders.
    /// </summary>
    public class ValueISUB : TestPrototype
    {

        /// <summary>
        /// Fixed tag, independent of the stored values.
        /// </summary>
        public override TestType TestType
        {
            get { return TestType.ISUB; }
        }

        /// <summary>
        /// Member names are the stored keys.
        /// </summary>
        public enum TableField
        {
            ISUB,
            ISUB_Max,
            ISUB_Min,
        }

        /// <summary>
        /// Replaces an existing value rather than adding a second one.
        /// </summary>
        public void SetResult(TableField field, string value)
        {
            string key = field.ToString();
            if (this._results.ContainsKey(key))
            {
                this._results.Remove(key);
            }
            this._results.Add(key, value);
        }

        /// <summary>
        /// Null for an unset field.
        /// </summary>
        public string GetResult(TableField field)
        {
            string res = string.Empty;
            if (this._results.TryGetValue(field.ToString(), out res))
            {
                return res;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Combines the non-empty ISUB bounds, MAX first; a lone maximum keeps its trailing space.
        /// </summary>
        public override string mainLimit
        {
            get 
            {
                string s = string.Empty;
                if (!string.IsNullOrEmpty(this.GetResult(TableField.ISUB_Max)))
                    s += "MAX " + GetResult(TableField.ISUB_Max) + " ";
               if (!string.IsNullOrEmpty(this.GetResult(TableField.ISUB_Min)))
                    s += "MIN " + GetResult(TableField.ISUB_Min);

                return s;
            }
        }

        /// <summary>
        /// ISUB text, or "---" when it is null or empty.
        /// </summary>
        public override string mainMeasure
        {
            get 
            {
                string s = string.Empty;
                if (!string.IsNullOrEmpty(this.GetResult(TableField.ISUB)))
                    s += this.GetResult(TableField.ISUB);
                else
                    s = "---";

                return s;
            }
        }

        /// <summary>
        /// Passes the row to the base constructor unchanged.
        /// </summary>
        public ValueISUB(DataRow row)
            : base(row)
        { }

        /// <summary>
        /// Empty holder.
        /// </summary>
        public ValueISUB() { }

    }

    /// <summary>
    /// Holds IT readings; IT_rms is the displayed value and its _Min/_Max fields form the limit.
    /// </summary>
    public class ValueIT : TestPrototype
    {
        /// <summary>
        /// Fixed tag, independent of the stored values.
        /// </summary>
        public override TestType TestType
        {
            get { return TestType.IT; }
        }

        /// <summary>
        /// The AC, DC and voltage members are stored only; the display uses the IT_rms fields.
        /// </summary>
        public enum TableField
        {
            Mode,
            Time,
            Polarization,
            ReferenceVoltage,
            IT_rms,
            IT_rms_Min,
            IT_rms_Max,
            IT_AC,
            IT_DC,
            ULN,
            f,
            U_rms,
            U_AC,
            U_DC,
        }

        /// <summary>
        /// Overwrites any earlier value for the field.
        /// </summary>
        public void SetResult(TableField field, string value)
        {
            string key = field.ToString();
            if (this._results.ContainsKey(key))
            {
                this._results.Remove(key);
            }
            this._results.Add(key, value);
        }

        /// <summary>
        /// Returns null when the field is missing.
        /// </summary>
        public string GetResult(TableField field)
        {
            string res = string.Empty;
            if (this._results.TryGetValue(field.ToString(), out res))
            {
                return res;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// "MAX IT_rms_Max " then "MIN IT_rms_Min", each only when non-empty; returns an empty
        /// string when both are absent.
        /// </summary>
        public override string mainLimit
        {
            get 
            {

                string s = string.Empty;
                if (!string.IsNullOrEmpty(this.GetResult(TableField.IT_rms_Max)))
                    s += "MAX " + GetResult(TableField.IT_rms_Max) + " ";
                if (!string.IsNullOrEmpty(this.GetResult(TableField.IT_rms_Min)))
                    s += "MIN " + GetResult(TableField.IT_rms_Min);

                return s;      
            }
        }

        /// <summary>
        /// IT_rms text, or "---" when it is null or empty.
        /// </summary>
        public override string mainMeasure
        {
            get 
            {
                string s = string.Empty;
                if (!string.IsNullOrEmpty(this.GetResult(TableField.IT_rms)))
                    s += this.GetResult(TableField.IT_rms);
                else
                    s = "---";

                return s;
            }

        }

        /// <summary>
        /// Passes the row to the base constructor unchanged.
        /// </summary>
        public ValueIT(DataRow row)
            : base(row)
        { }

        /// <summary>
        /// Empty holder.
        /// </summary>
        public ValueIT() { }
    }
    
    /// <summary>
    /// Holds a single IZANGE reading together with the ClampSensor setting; there is no limit.
    /// </summary>
    public class ValueIZANGE : TestPrototype
    {
        /// <summary>
        /// Fixed tag, independent of the stored values.
        /// </summary>
        public override TestType TestType
        {
            get { return TestType.IZANGE; }
        }

        /// <summary>
        /// Two keys only: "ClampSensor" and "IZANGE".
        /// </summary>
        public enum TableField
        {
            ClampSensor,
            IZANGE,
        }

        /// <summary>
        /// Latest value wins for each field.
        /// </summary>
        public void SetResult(TableField field, string value)
        {
            string key = field.ToString();
            if (this._results.ContainsKey(key))
            {
                this._results.Remove(key);
            }
            this._results.Add(key, value);
        }

        /// <summary>
        /// Null for an unset field.
        /// </summary>
        public string GetResult(TableField field)
        {
            string res = string.Empty;
            if (this._results.TryGetValue(field.ToString(), out res))
            {
                return res;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Always an empty string.
        /// </summary>
        public override string mainLimit
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// IZANGE text, or "---" when it is null or empty.
        /// </summary>
        public override string mainMeasure
        {
            get
            {
                string s = string.Empty;
                if (!string.IsNullOrEmpty(this.GetResult(TableField.IZANGE)))
                    s += this.GetResult(TableField.IZANGE);
                else
                {
                    s = "---";
                }

                return s;
            }
        }

        /// <summary>
        /// Passes the row to the base constructor unchanged.
        /// </summary>
        public ValueIZANGE(DataRow row)
            : base(row)
        { }
        
        /// <summary>
        /// Empty holder.
        /// </summary>
        public ValueIZANGE() { }

    }

    /// <summary>
    /// Holds a ta reading with its RCD and mains settings; no limit is shown.
    /// </summary>
    public class ValueRCM_ta : TestPrototype
    {

        /// <summary>
        /// Fixed tag, independent of the stored values.
        /// </summary>
        public override TestType TestType
        {
            get { return TestType.RCM_ta; }
        }

        /// <summary>
        /// ID is stored here but not displayed; only ta feeds mainMeasure.
        /// </summary>
        public enum TableField
        {
            ReleaseIN,
            IN,
            RCDType,
            RCDTriggerType,
            TouchVoltage,
            IDN_Factor,
            GroundingType,

            MainsType,

            ta,
            ID,
            ULN,
            f,
        }

        /// <summary>
        /// Removes before adding, so each field keeps one value.
        /// </summary>
        public void SetResult(TableField field, string value)
        {
            string key = field.ToString();
            if (this._results.ContainsKey(key))
            {
                this._results.Remove(key);
            }
            this._results.Add(key, value);
        }

        /// <summary>
        /// Returns null when the field is missing.
        /// </summary>
        public string GetResult(TableField field)
        {
            string res = string.Empty;
            if (this._results.TryGetValue(field.ToString(), out res))
            {
                return res;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Passes the row to the base constructor unchanged.
        /// </summary>
        public ValueRCM_ta(DataRow row)
            : base(row)
        { }

        /// <summary>
        /// Always an empty string.
        /// </summary>
        public override string mainLimit
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// ta text, or "---" when it is null or empty.
        /// </summary>
        public override string mainMeasure
        {
            get 
            {
                string s = string.Empty;
                if (!string.IsNullOrEmpty(this.GetResult(TableField.ta)))
                    s += this.GetResult(TableField.ta);
                else
                    s = "---";

                return s;
            }
        }

        /// <summary>
        /// Empty holder.
        /// </summary>
        public ValueRCM_ta() { }

    }

    /// <summary>
    /// Holds a UIDN reading with RCD settings. Like ValueIL, it formats through ParseToAwesomeValue
    /// and gives an empty string rather than "---" when the value is missing.
    /// </summary>
    public class ValueRCM_UIDN : TestPrototype
    {
        /// <summary>
        /// Fixed tag, independent of the stored values.
        /// </summary>
        public override TestType TestType
        { 
            get {  return TestType.RCM_UIDN;}
        }

        /// <summary>
        /// Declares IDN_Factor before TouchVoltage, unlike ValueRCM_ta; this has no effect on
        /// lookups, which use names.
        /// </summary>
        public enum TableField
        {
            ReleaseIN,
            IN,
            RCDType,
            RCDTriggerType,
            IDN_Factor,
            TouchVoltage,
            GroundingType,

            MainsType,

            UIDN,
            RE,
            ULN,
            f,
        }

        /// <summary>
        /// Overwrites any earlier value for the field.
        /// </summary>
        public void SetResult(TableField field, string value)
        {
            string key = field.ToString();
            if (this._results.ContainsKey(key))
            {
                this._results.Remove(key);
            }
            this._results.Add(key, value);
        }

        /// <summary>
        /// Null for an unset field.
        /// </summary>
        public string GetResult(TableField field)
        {
            string res = string.Empty;
            if (this._results.TryGetValue(field.ToString(), out res))
            {
                return res;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Always an empty string.
        /// </summary>
        public override string mainLimit
        {
            get { return string.Empty; }   
        }

        public override string mainMeasure
        {
            get {
                // Checks key presence only, so a UIDN stored as "" is still passed to
                // ParseToAwesomeValue. A missing key gives an empty string.
                if (
                            this.Results.ContainsKey(TableField.UIDN.ToString()))
                    return ValueOperation.ParseToAwesomeValue(this.Results[TableField.UIDN.ToString()]);
                else
                    return string.Empty;
            }
        }

        /// <summary>
        /// Passes the row to the base constructor unchanged.
        /// </summary>
        public ValueRCM_UIDN(DataRow row)
            : base(row)
        { }

        /// <summary>
        /// Empty holder.
        /// </summary>
        public ValueRCM_UIDN() { }
    }

    /// <summary>
    /// Holds RE with RE_Max/RE_Min bounds, plus grounding, voltage and frequency fields that are
    /// stored but not displayed.
    /// </summary>
    public class ValueRE : TestPrototype
    {

        /// <summary>
        /// Fixed tag, independent of the stored values.
        /// </summary>
        public override TestType TestType
        {
            get { return TestType.RE; }
        }

        /// <summary>
        /// RE is both a member name and the stored key "RE". Other holders that also have an RE
        /// member keep it in their own instance.
        /// </summary>
        public enum TableField
        {
            GroundingRange,
            GroundingType,
            RCD_BERUEHRSPANNUNG,
            ERDER_WELLE,
            Clamp,
            NET_TYPE,
            RE,
            RE_Max,
            RE_Min,
            UE,
            ULN,
            UIDN, 
            f,
        }

        /// <summary>
        /// Latest value wins for each field.
        /// </summary>
        public void SetResult(TableField field, string value)
        {
            string key = field.ToString();
            if (this._results.ContainsKey(key))
            {
                this._results.Remove(key);
            }
            this._results.Add(key, value);
        }

        /// <summary>
        /// Returns null when the field is missing.
        /// </summary>
        public string GetResult(TableField field)
        {
            string res = string.Empty;
            if (this._results.TryGetValue(field.ToString(), out res))
            {
                return res;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Passes the row to the base constructor unchanged.
        /// </summary>
        public ValueRE(DataRow row)
            : base(row)
        { }

        /// <summary>
        /// RE_Max "2" and RE_Min "0.1" give "MAX 2 MIN 0.1". RE_Min alone gives "MIN 0.1", and no
        /// bounds give an empty string.
        /// </summary>
        public override string mainLimit
        {
            get 
            {
                string s = string.Empty;
                if (!string.IsNullOrEmpty(this.GetResult(TableField.RE_Max)))
                    s += "MAX " + GetResult(TableField.RE_Max) + " ";
                if (!string.IsNullOrEmpty(this.GetResult(TableField.RE_Min)))
                    s += "MIN " + GetResult(TableField.RE_Min);

                return s;
            }
        }

        /// <summary>
        /// RE text, or "---" when it is null or empty.
        /// </summary>
        public override string mainMeasure
        {
            get 
            {
                string s = string.Empty;
                if (!string.IsNullOrEmpty(this.GetResult(TableField.RE)))
                    s += this.GetResult(TableField.RE);
                else
                    s = "---";

                return s;
            }
        }

        /// <summary>
        /// Empty holder.
        /// </summary>
        public ValueRE() { }
    }

    /// <summary>
    /// Holds REISO with its test settings; only REISO is displayed and there is no limit.
    /// </summary>
    public class ValueREISO : TestPrototype
    {

        /// <summary>
        /// Fixed tag, independent of the stored values.
        /// </summary>
        public override TestType TestType
        {
            get { return TestType.REISO; }
        }

        /// <summary>
        /// UEISO, UN and METHOD are stored but not displayed.
        /// </summary>
        public enum TableField
        {
            UN,
            METHOD,
            REISO,
            UEISO,
        }

        /// <summary>
        /// Replaces an existing value rather than adding a second one.
        /// </summary>
        public void SetResult(TableField field, string value)
        {
            string key = field.ToString();
            if (this._results.ContainsKey(key))
            {
                this._results.Remove(key);
            }
            this._results.Add(key, value);
        }

        /// <summary>
        /// Null for an unset field.
        /// </summary>
        public string GetResult(TableField field)
        {
            string res = string.Empty;
            if (this._results.TryGetValue(field.ToString(), out res))
            {
                return res;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Always an empty string.
        /// </summary>
        public override string mainLimit
        {
            get 
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// REISO text, or "---" when it is null or empty.
        /// </summary>
        public override string mainMeasure
        {
            get 
            {
                string s = string.Empty;
                if (!string.IsNullOrEmpty(this.GetResult(TableField.REISO)))
                    s += this.GetResult(TableField.REISO);
                else
                    s = "---";

                return s;
            }
        }

        /// <summary>
        /// Passes the row to the base constructor unchanged.
        /// </summary>
        public ValueREISO(DataRow row)
            : base(row)
        { }

        /// <summary>
        /// Empty holder.
        /// </summary>
        public ValueREISO() { }
    }

    /// <summary>
    /// Holds an RE reading together with U_S, U_H and f_M; it shows RE with no limit.
    /// </summary>
    public class ValueRE_BAT : TestPrototype
    {

        /// <summary>
        /// Fixed tag, independent of the stored values.
        /// </summary>
        public override TestType TestType
        {
            get { return TestType.RE_BAT; }
        }
        /// <summary>
        /// Same members as ValueRE_RHO minus GroundingLenght and RHO, so matching fields share key
        /// text across the two.
        /// </summary>
        public enum TableField
        {
            GroundingRange,
            GroundingType,
            Wave,
            ClampSensor,
            RE,
            U_S,
            U_H,
            f_M
        }

        /// <summary>
        /// Overwrites any earlier value for the field.
        /// </summary>
        public void SetResult(TableField field, string value)
        {
            string key = field.ToString();
            if (this._results.ContainsKey(key))
            {
                this._results.Remove(key);
            }
            this._results.Add(key, value);
        }

        /// <summary>
        /// Returns null when the field is missing.
        /// </summary>
        public string GetResult(TableField field)
        {
            string res = string.Empty;
            if (this._results.TryGetValue(field.ToString(), out res))
            {
                return res;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Always an empty string.
        /// </summary>
        public override string mainLimit
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// RE text, or "---" when it is null or empty.
        /// </summary>
        public override string mainMeasure
        {
            get
            {
                string s = string.Empty;
                if (!string.IsNullOrEmpty(this.GetResult(TableField.RE)))
                    s += this.GetResult(TableField.RE);
                else
                    s = "---";

                return s;
            }
        }

        /// <summary>
        /// Passes the row to the base constructor unchanged.
        /// </summary>
        public ValueRE_BAT(DataRow row)
            : base(row)
        { }
        /// <summary>
        /// Empty holder.
        /// </summary>
        public ValueRE_BAT() { }

    }

    /// <summary>
    /// Holds RE and RHO readings with grounding settings; mainMeasure shows RE, not RHO, and there
    /// is no limit.
    /// </summary>
    public class ValueRE_RHO : TestPrototype
    {
        /// <summary>
        /// Fixed tag, independent of the stored values.
        /// </summary>
        public override TestType TestType
        {
            get { return TestType.RE_RHO; }
        }
        /// <summary>
        /// RHO and GroundingLenght are stored under exactly these names and are reachable only
        /// through GetResult.
        /// </summary>
        public enum TableField
        {
            GroundingRange,
            GroundingType,
            Wave,
            ClampSensor,
            GroundingLenght,
            RHO,
            RE,
            U_S,
            U_H,
            f_M
        }

        /// <summary>
        /// Latest value wins for each field.
        /// </summary>
        public void SetResult(TableField field, string value)
        {
            string key = field.ToString();
            if (this._results.ContainsKey(key))
            {
                this._results.Remove(key);
            }
            this._results.Add(key, value);
        }

        /// <summary>
        /// Null for an unset field.
        /// </summary>
        public string GetResult(TableField field)
        {
            string res = string.Empty;
            if (this._results.TryGetValue(field.ToString(), out res))
            {
                return res;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Always an empty string.
        /// </summary>
        public override string mainLimit
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// RE text, or "---" when it is null or empty; RHO is never used here.
        /// </summary>
        public override string mainMeasure
        {
            get 
            {
                string s = string.Empty;
                if (!string.IsNullOrEmpty(this.GetResult(TableField.RE)))
                    s += this.GetResult(TableField.RE);
                else
                    s = "---";

                return s;
            }
        }

        /// <summary>
        /// Passes the row to the base constructor unchanged.
        /// </summary>
        public ValueRE_RHO(DataRow row)
            : base(row)
        { }

        /// <summary>
        /// Empty holder.
        /// </summary>
        public ValueRE_RHO() { }
    }
}
