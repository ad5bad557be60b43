namespace Model.GMSTWCFService {
    using System.Xml.Serialization;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/DAL")]
    public partial class ValueREISO : BaseValue {
        
        private string noneField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string None {
            get {
                return this.noneField;
            }
            set {
                this.noneField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/DAL")]
    public partial class ValueRCM_ta : BaseValue {
        
        private string noneField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string None {
            get {
                return this.noneField;
            }
            set {
                this.noneField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/DAL")]
    public partial class ValueRCM_UIDN : BaseValue {
        
        private string noneField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string None {
            get {
                return this.noneField;
            }
            set {
                this.noneField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/DAL")]
    public partial class ValuePVtest : BaseValue {
        
        private string eField;
        
        private string ibField;
        
        private string iSCField;
        
        private string nField;
        
        private string rISOField;
        
        private string rLOWField;
        
        private string tField;
        
        private string ueField;
        
        private string uISOField;
        
        private string uOCField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string E {
            get {
                return this.eField;
            }
            set {
                this.eField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string IB {
            get {
                return this.ibField;
            }
            set {
                this.ibField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ISC {
            get {
                return this.iSCField;
            }
            set {
                this.iSCField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string N {
            get {
                return this.nField;
            }
            set {
                this.nField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RISO {
            get {
                return this.rISOField;
            }
            set {
                this.rISOField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RLOW {
            get {
                return this.rLOWField;
            }
            set {
                this.rLOWField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string T {
            get {
                return this.tField;
            }
            set {
                this.tField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string UE {
            get {
                return this.ueField;
            }
            set {
                this.ueField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string UISO {
            get {
                return this.uISOField;
            }
            set {
                this.uISOField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string UOC {
            get {
                return this.uOCField;
            }
            set {
                this.uOCField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/DAL")]
    public partial class ValueIZANGE : BaseValue {
        
        private string noneField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string None {
            get {
                return this.noneField;
            }
            set {
                this.noneField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/DAL")]
    public partial class ValueIT : BaseValue {
        
        private string iT_ACField;
        
        private string iT_DCField;
        
        private string iT_rmsField;
        
        private string iT_rms_MaxField;
        
        private string iT_rms_MinField;
        
        private string modeField;
        
        private string polarizationField;
        
        private string referenceVoltageField;
        
        private string timeField;
        
        private string uLNField;
        
        private string u_ACField;
        
        private string u_DCField;
        
        private string u_rmsField;
        
        private string fField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string IT_AC {
            get {
                return this.iT_ACField;
            }
            set {
                this.iT_ACField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string IT_DC {
            get {
                return this.iT_DCField;
            }
            set {
                this.iT_DCField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string IT_rms {
            get {
                return this.iT_rmsField;
            }
            set {
                this.iT_rmsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string IT_rms_Max {
            get {
                return this.iT_rms_MaxField;
            }
            set {
                this.iT_rms_MaxField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string IT_rms_Min {
            get {
                return this.iT_rms_MinField;
            }
            set {
                this.iT_rms_MinField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Mode {
            get {
                return this.modeField;
            }
            set {
                this.modeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Polarization {
            get {
                return this.polarizationField;
            }
            set {
                this.polarizationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ReferenceVoltage {
            get {
                return this.referenceVoltageField;
            }
            set {
                this.referenceVoltageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Time {
            get {
                return this.timeField;
            }
            set {
                this.timeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ULN {
            get {
                return this.uLNField;
            }
            set {
                this.uLNField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string U_AC {
            get {
                return this.u_ACField;
            }
            set {
                this.u_ACField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string U_DC {
            get {
                return this.u_DCField;
            }
            set {
                this.u_DCField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string U_rms {
            get {
                return this.u_rmsField;
            }
            set {
                this.u_rmsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string f {
            get {
                return this.fField;
            }
            set {
                this.fField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/DAL")]
    public partial class ValueISUB : BaseValue {
        
        private string iSUBField;
        
        private string iSUB_MaxField;
        
        private string iSUB_MinField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ISUB {
            get {
                return this.iSUBField;
            }
            set {
                this.iSUBField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ISUB_Max {
            get {
                return this.iSUB_MaxField;
            }
            set {
                this.iSUB_MaxField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ISUB_Min {
            get {
                return this.iSUB_MinField;
            }
            set {
                this.iSUB_MinField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/DAL")]
    public partial class ValueIP : BaseValue {
        
        private string iP_ACField;
        
        private string iP_DCField;
        
        private string iP_rmsField;
        
        private string iP_rms_MaxField;
        
        private string iP_rms_MinField;
        
        private string modeField;
        
        private string polarizationField;
        
        private string referenceVoltageField;
        
        private string timeField;
        
        private string uLNField;
        
        private string u_ACField;
        
        private string u_DCField;
        
        private string u_rmsField;
        
        private string fField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string IP_AC {
            get {
                return this.iP_ACField;
            }
            set {
                this.iP_ACField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string IP_DC {
            get {
                return this.iP_DCField;
            }
            set {
                this.iP_DCField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string IP_rms {
            get {
                return this.iP_rmsField;
            }
            set {
                this.iP_rmsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string IP_rms_Max {
            get {
                return this.iP_rms_MaxField;
            }
            set {
                this.iP_rms_MaxField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string IP_rms_Min {
            get {
                return this.iP_rms_MinField;
            }
            set {
                this.iP_rms_MinField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Mode {
            get {
                return this.modeField;
            }
            set {
                this.modeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Polarization {
            get {
                return this.polarizationField;
            }
            set {
                this.polarizationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ReferenceVoltage {
            get {
                return this.referenceVoltageField;
            }
            set {
                this.referenceVoltageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Time {
            get {
                return this.timeField;
            }
            set {
                this.timeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ULN {
            get {
                return this.uLNField;
            }
            set {
                this.uLNField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string U_AC {
            get {
                return this.u_ACField;
            }
            set {
                this.u_ACField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string U_DC {
            get {
                return this.u_DCField;
            }
            set {
                this.u_DCField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string U_rms {
            get {
                return this.u_rmsField;
            }
            set {
                this.u_rmsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string f {
            get {
                return this.fField;
            }
            set {
                this.fField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/DAL")]
    public partial class ValueIPL : BaseValue {
        
        private string iPLField;
        
        private string iPL_MAXField;
        
        private string modeField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string IPL {
            get {
                return this.iPLField;
            }
            set {
                this.iPLField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string IPL_MAX {
            get {
                return this.iPL_MAXField;
            }
            set {
                this.iPL_MAXField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Mode {
            get {
                return this.modeField;
            }
            set {
                this.modeField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/DAL")]
    public partial class ValueIPE : BaseValue {
        
        private string iPEField;
        
        private string iPE_ACField;
        
        private string iPE_DCField;
        
        private string iPE_MaxField;
        
        private string iPE_MinField;
        
        private string modeField;
        
        private string polarisationField;
        
        private string referenceVoltageField;
        
        private string timeField;
        
        private string uLNField;
        
        private string fField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string IPE {
            get {
                return this.iPEField;
            }
            set {
                this.iPEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string IPE_AC {
            get {
                return this.iPE_ACField;
            }
            set {
                this.iPE_ACField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string IPE_DC {
            get {
                return this.iPE_DCField;
            }
            set {
                this.iPE_DCField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string IPE_Max {
            get {
                return this.iPE_MaxField;
            }
            set {
                this.iPE_MaxField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string IPE_Min {
            get {
                return this.iPE_MinField;
            }
            set {
                this.iPE_MinField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Mode {
            get {
                return this.modeField;
            }
            set {
                this.modeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Polarisation {
            get {
                return this.polarisationField;
            }
            set {
                this.polarisationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ReferenceVoltage {
            get {
                return this.referenceVoltageField;
            }
            set {
                this.referenceVoltageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Time {
            get {
                return this.timeField;
            }
            set {
                this.timeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ULN {
            get {
                return this.uLNField;
            }
            set {
                this.uLNField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string f {
            get {
                return this.fField;
            }
            set {
                this.fField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/DAL")]
    public partial class ValueIPA : BaseValue {
        
        private string iPAField;
        
        private string iPA_MaxField;
        
        private string iPA_MinField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string IPA {
            get {
                return this.iPAField;
            }
            set {
                this.iPAField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string IPA_Max {
            get {
                return this.iPA_MaxField;
            }
            set {
                this.iPA_MaxField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string IPA_Min {
            get {
                return this.iPA_MinField;
            }
            set {
                this.iPA_MinField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/DAL")]
    public partial class ValueIMD : BaseValue {
        
        private string noneField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string None {
            get {
                return this.noneField;
            }
            set {
                this.noneField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/DAL")]
    public partial class ValueIL : BaseValue {
        
        private string ilField;
        
        private string iL_MAXField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string IL {
            get {
                return this.ilField;
            }
            set {
                this.ilField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string IL_MAX {
            get {
                return this.iL_MAXField;
            }
            set {
                this.iL_MAXField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/DAL")]
    public partial class ValueILC : BaseValue {
        
        private string iLCField;
        
        private string iLC_MAXField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ILC {
            get {
                return this.iLCField;
            }
            set {
                this.iLCField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ILC_MAX {
            get {
                return this.iLC_MAXField;
            }
            set {
                this.iLC_MAXField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/DAL")]
    public partial class ValueIF_UIDN : BaseValue {
        
        private string groundingTypeField;
        
        private string nET_TYPEField;
        
        private string rCD_BERUEHRSPANNUNGField;
        
        private string rCD_CHARAKTERISTIKField;
        
        private string rCD_IF_WELLEField;
        
        private string rCD_I_DELTA_N_FAKTORField;
        
        private string rCD_I_NField;
        
        private string rCD_TYPField;
        
        private string reField;
        
        private string releaseINField;
        
        private string uIDNField;
        
        private string uIDN_MaxField;
        
        private string uIDN_MinField;
        
        private string uLNField;
        
        private string fField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string GroundingType {
            get {
                return this.groundingTypeField;
            }
            set {
                this.groundingTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string NET_TYPE {
            get {
                return this.nET_TYPEField;
            }
            set {
                this.nET_TYPEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RCD_BERUEHRSPANNUNG {
            get {
                return this.rCD_BERUEHRSPANNUNGField;
            }
            set {
                this.rCD_BERUEHRSPANNUNGField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RCD_CHARAKTERISTIK {
            get {
                return this.rCD_CHARAKTERISTIKField;
            }
            set {
                this.rCD_CHARAKTERISTIKField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RCD_IF_WELLE {
            get {
                return this.rCD_IF_WELLEField;
            }
            set {
                this.rCD_IF_WELLEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RCD_I_DELTA_N_FAKTOR {
            get {
                return this.rCD_I_DELTA_N_FAKTORField;
            }
            set {
                this.rCD_I_DELTA_N_FAKTORField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RCD_I_N {
            get {
                return this.rCD_I_NField;
            }
            set {
                this.rCD_I_NField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RCD_TYP {
            get {
                return this.rCD_TYPField;
            }
            set {
                this.rCD_TYPField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RE {
            get {
                return this.reField;
            }
            set {
                this.reField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ReleaseIN {
            get {
                return this.releaseINField;
            }
            set {
                this.releaseINField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string UIDN {
            get {
                return this.uIDNField;
            }
            set {
                this.uIDNField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string UIDN_Max {
            get {
                return this.uIDN_MaxField;
            }
            set {
                this.uIDN_MaxField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string UIDN_Min {
            get {
                return this.uIDN_MinField;
            }
            set {
                this.uIDN_MinField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ULN {
            get {
                return this.uLNField;
            }
            set {
                this.uLNField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string f {
            get {
                return this.fField;
            }
            set {
                this.fField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/DAL")]
    public partial class ValueIF_ID : BaseValue {
        
        private string groundingField;
        
        private string iD_Field;
        
        private string iD_MaxField;
        
        private string iD_MinField;
        
        private string nET_TYPEField;
        
        private string rCD_BERUEHRSPANNUNGField;
        
        private string rCD_CHARAKTERISTIKField;
        
        private string rCD_IF_WELLEField;
        
        private string rCD_I_DELTA_N_FAKTORField;
        
        private string rCD_I_NField;
        
        private string rCD_TYPField;
        
        private string releaseINField;
        
        private string uLNField;
        
        private string fField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Grounding {
            get {
                return this.groundingField;
            }
            set {
                this.groundingField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ID_ {
            get {
                return this.iD_Field;
            }
            set {
                this.iD_Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ID_Max {
            get {
                return this.iD_MaxField;
            }
            set {
                this.iD_MaxField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ID_Min {
            get {
                return this.iD_MinField;
            }
            set {
                this.iD_MinField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string NET_TYPE {
            get {
                return this.nET_TYPEField;
            }
            set {
                this.nET_TYPEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RCD_BERUEHRSPANNUNG {
            get {
                return this.rCD_BERUEHRSPANNUNGField;
            }
            set {
                this.rCD_BERUEHRSPANNUNGField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RCD_CHARAKTERISTIK {
            get {
                return this.rCD_CHARAKTERISTIKField;
            }
            set {
                this.rCD_CHARAKTERISTIKField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RCD_IF_WELLE {
            get {
                return this.rCD_IF_WELLEField;
            }
            set {
                this.rCD_IF_WELLEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RCD_I_DELTA_N_FAKTOR {
            get {
                return this.rCD_I_DELTA_N_FAKTORField;
            }
            set {
                this.rCD_I_DELTA_N_FAKTORField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RCD_I_N {
            get {
                return this.rCD_I_NField;
            }
            set {
                this.rCD_I_NField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RCD_TYP {
            get {
                return this.rCD_TYPField;
            }
            set {
                this.rCD_TYPField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ReleaseIN {
            get {
                return this.releaseINField;
            }
            set {
                this.releaseINField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ULN {
            get {
                return this.uLNField;
            }
            set {
                this.uLNField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string f {
            get {
                return this.fField;
            }
            set {
                this.fField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/DAL")]
    public partial class ValueIE : BaseValue {
        
        private string iE_ACField;
        
        private string iE_DCField;
        
        private string iE_rmsField;
        
        private string iE_rms_MaxField;
        
        private string iE_rms_MinField;
        
        private string modeField;
        
        private string polarizationField;
        
        private string referenceVoltageField;
        
        private string timeField;
        
        private string uLNField;
        
        private string u_ACField;
        
        private string u_DCField;
        
        private string u_rmsField;
        
        private string fField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string IE_AC {
            get {
                return this.iE_ACField;
            }
            set {
                this.iE_ACField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string IE_DC {
            get {
                return this.iE_DCField;
            }
            set {
                this.iE_DCField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string IE_rms {
            get {
                return this.iE_rmsField;
            }
            set {
                this.iE_rmsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string IE_rms_Max {
            get {
                return this.iE_rms_MaxField;
            }
            set {
                this.iE_rms_MaxField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string IE_rms_Min {
            get {
                return this.iE_rms_MinField;
            }
            set {
                this.iE_rms_MinField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Mode {
            get {
                return this.modeField;
            }
            set {
                this.modeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Polarization {
            get {
                return this.polarizationField;
            }
            set {
                this.polarizationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ReferenceVoltage {
            get {
                return this.referenceVoltageField;
            }
            set {
                this.referenceVoltageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Time {
            get {
                return this.timeField;
            }
            set {
                this.timeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ULN {
            get {
                return this.uLNField;
            }
            set {
                this.uLNField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string U_AC {
            get {
                return this.u_ACField;
            }
            set {
                this.u_ACField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string U_DC {
            get {
                return this.u_DCField;
            }
            set {
                this.u_DCField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string U_rms {
            get {
                return this.u_rmsField;
            }
            set {
                this.u_rmsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string f {
            get {
                return this.fField;
            }
            set {
                this.fField = value;
            }
        }
    }
}
