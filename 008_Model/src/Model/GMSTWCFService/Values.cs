namespace Model.GMSTWCFService {
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/DAL")]
    public partial class ValueZLN_dU : BaseValue {
        
        private string offsetField;
        
        private string sTKR_CHARAKTERISTIKField;
        
        private string sTKR_I_NField;
        
        private string sTKR_LEITERANZAHLField;
        
        private string sTKR_LEITERARTField;
        
        private string sTKR_OFFSET_MODEField;
        
        private string sTKR_QUERSCHNITTField;
        
        private string sTKR_STECKERField;
        
        private string sTKR_WELLEField;
        
        private string uLNField;
        
        private string zLNField;
        
        private string duField;
        
        private string dU_MaxField;
        
        private string dU_MinField;
        
        private string fField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Offset {
            get {
                return this.offsetField;
            }
            set {
                this.offsetField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string STKR_CHARAKTERISTIK {
            get {
                return this.sTKR_CHARAKTERISTIKField;
            }
            set {
                this.sTKR_CHARAKTERISTIKField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string STKR_I_N {
            get {
                return this.sTKR_I_NField;
            }
            set {
                this.sTKR_I_NField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string STKR_LEITERANZAHL {
            get {
                return this.sTKR_LEITERANZAHLField;
            }
            set {
                this.sTKR_LEITERANZAHLField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string STKR_LEITERART {
            get {
                return this.sTKR_LEITERARTField;
            }
            set {
                this.sTKR_LEITERARTField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string STKR_OFFSET_MODE {
            get {
                return this.sTKR_OFFSET_MODEField;
            }
            set {
                this.sTKR_OFFSET_MODEField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string STKR_QUERSCHNITT {
            get {
                return this.sTKR_QUERSCHNITTField;
            }
            set {
                this.sTKR_QUERSCHNITTField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string STKR_STECKER {
            get {
                return this.sTKR_STECKERField;
            }
            set {
                this.sTKR_STECKERField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string STKR_WELLE {
            get {
                return this.sTKR_WELLEField;
            }
            set {
                this.sTKR_WELLEField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ULN {
            get {
                return this.uLNField;
            }
            set {
                this.uLNField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ZLN {
            get {
                return this.zLNField;
            }
            set {
                this.zLNField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string dU {
            get {
                return this.duField;
            }
            set {
                this.duField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string dU_Max {
            get {
                return this.dU_MaxField;
            }
            set {
                this.dU_MaxField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string dU_Min {
            get {
                return this.dU_MinField;
            }
            set {
                this.dU_MinField = value;
            }
        }
        
        /// <remarks/>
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
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/DAL")]
    public partial class ValueZLN_IK : BaseValue {
        
        private string ikField;
        
        private string iK_MaxField;
        
        private string iK_MinField;
        
        private string sTKR_CHARAKTERISTIKField;
        
        private string sTKR_I_NField;
        
        private string sTKR_LEITERANZAHLField;
        
        private string sTKR_LEITERARTField;
        
        private string sTKR_OFFSET_MODEField;
        
        private string sTKR_QUERSCHNITTField;
        
        private string sTKR_STECKERField;
        
        private string sTKR_WELLEField;
        
        private string uLNField;
        
        private string zLNField;
        
        private string fField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string IK {
            get {
                return this.ikField;
            }
            set {
                this.ikField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string IK_Max {
            get {
                return this.iK_MaxField;
            }
            set {
                this.iK_MaxField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string IK_Min {
            get {
                return this.iK_MinField;
            }
            set {
                this.iK_MinField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string STKR_CHARAKTERISTIK {
            get {
                return this.sTKR_CHARAKTERISTIKField;
            }
            set {
                this.sTKR_CHARAKTERISTIKField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string STKR_I_N {
            get {
                return this.sTKR_I_NField;
            }
            set {
                this.sTKR_I_NField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string STKR_LEITERANZAHL {
            get {
                return this.sTKR_LEITERANZAHLField;
            }
            set {
                this.sTKR_LEITERANZAHLField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string STKR_LEITERART {
            get {
                return this.sTKR_LEITERARTField;
            }
            set {
                this.sTKR_LEITERARTField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string STKR_OFFSET_MODE {
            get {
                return this.sTKR_OFFSET_MODEField;
            }
            set {
                this.sTKR_OFFSET_MODEField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string STKR_QUERSCHNITT {
            get {
                return this.sTKR_QUERSCHNITTField;
            }
            set {
                this.sTKR_QUERSCHNITTField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string STKR_STECKER {
            get {
                return this.sTKR_STECKERField;
            }
            set {
                this.sTKR_STECKERField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string STKR_WELLE {
            get {
                return this.sTKR_WELLEField;
            }
            set {
                this.sTKR_WELLEField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ULN {
            get {
                return this.uLNField;
            }
            set {
                this.uLNField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ZLN {
            get {
                return this.zLNField;
            }
            set {
                this.zLNField = value;
            }
        }
        
        /// <remarks/>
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
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/DAL")]
    public partial class ValueZAEHLER : BaseValue {
        
        private string noneField;
        
        /// <remarks/>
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
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/DAL")]
    public partial class ValueURES : BaseValue {
        
        private string noneField;
        
        /// <remarks/>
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
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/DAL")]
    public partial class ValueU : BaseValue {
        
        private string polarizationField;
        
        private string sTKR_STECKERField;
        
        private string uField;
        
        private string uLNField;
        
        private string uLPEField;
        
        private string uNPEField;
        
        private string uSPEField;
        
        private string u_ACField;
        
        private string u_DCField;
        
        private string u_MaxField;
        
        private string u_MinField;
        
        private string u_PlugField;
        
        private string u_TYPField;
        
        private string fField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Polarization {
            get {
                return this.polarizationField;
            }
            set {
                this.polarizationField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string STKR_STECKER {
            get {
                return this.sTKR_STECKERField;
            }
            set {
                this.sTKR_STECKERField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string U {
            get {
                return this.uField;
            }
            set {
                this.uField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ULN {
            get {
                return this.uLNField;
            }
            set {
                this.uLNField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ULPE {
            get {
                return this.uLPEField;
            }
            set {
                this.uLPEField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string UNPE {
            get {
                return this.uNPEField;
            }
            set {
                this.uNPEField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string USPE {
            get {
                return this.uSPEField;
            }
            set {
                this.uSPEField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string U_AC {
            get {
                return this.u_ACField;
            }
            set {
                this.u_ACField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string U_DC {
            get {
                return this.u_DCField;
            }
            set {
                this.u_DCField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string U_Max {
            get {
                return this.u_MaxField;
            }
            set {
                this.u_MaxField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string U_Min {
            get {
                return this.u_MinField;
            }
            set {
                this.u_MinField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string U_Plug {
            get {
                return this.u_PlugField;
            }
            set {
                this.u_PlugField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string U_TYP {
            get {
                return this.u_TYPField;
            }
            set {
                this.u_TYPField = value;
            }
        }
        
        /// <remarks/>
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
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/DAL")]
    public partial class ValueRSPE : BaseValue {
        
        private string rSPEField;
        
        private string rSPE_MaxField;
        
        private string rSPE_MinField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RSPE {
            get {
                return this.rSPEField;
            }
            set {
                this.rSPEField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RSPE_Max {
            get {
                return this.rSPE_MaxField;
            }
            set {
                this.rSPE_MaxField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RSPE_Min {
            get {
                return this.rSPE_MinField;
            }
            set {
                this.rSPE_MinField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/DAL")]
    public partial class ValueRPE : BaseValue {
        
        private string ipField;
        
        private string iP_SetField;
        
        private string modeField;
        
        private string rOffsetField;
        
        private string rPEField;
        
        private string rPE_MaxField;
        
        private string rPE_MinField;
        
        private string rPE_fField;
        
        private string timeField;
        
        private string upField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string IP {
            get {
                return this.ipField;
            }
            set {
                this.ipField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string IP_Set {
            get {
                return this.iP_SetField;
            }
            set {
                this.iP_SetField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Mode {
            get {
                return this.modeField;
            }
            set {
                this.modeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ROffset {
            get {
                return this.rOffsetField;
            }
            set {
                this.rOffsetField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RPE {
            get {
                return this.rPEField;
            }
            set {
                this.rPEField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RPE_Max {
            get {
                return this.rPE_MaxField;
            }
            set {
                this.rPE_MaxField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RPE_Min {
            get {
                return this.rPE_MinField;
            }
            set {
                this.rPE_MinField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RPE_f {
            get {
                return this.rPE_fField;
            }
            set {
                this.rPE_fField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Time {
            get {
                return this.timeField;
            }
            set {
                this.timeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string UP {
            get {
                return this.upField;
            }
            set {
                this.upField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/DAL")]
    public partial class ValueRPEDELTA : BaseValue {
        
        private string rPEDELTAField;
        
        private string rPEDELTA_MaxField;
        
        private string rPEDELTA_MinField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RPEDELTA {
            get {
                return this.rPEDELTAField;
            }
            set {
                this.rPEDELTAField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RPEDELTA_Max {
            get {
                return this.rPEDELTA_MaxField;
            }
            set {
                this.rPEDELTA_MaxField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RPEDELTA_Min {
            get {
                return this.rPEDELTA_MinField;
            }
            set {
                this.rPEDELTA_MinField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/DAL")]
    public partial class ValueRLO : BaseValue {
        
        private string offsetField;
        
        private string rLOField;
        
        private string rLO_MaxField;
        
        private string rLO_MinField;
        
        private string rLO_NField;
        
        private string rLO_N_MaxField;
        
        private string rLO_N_MinField;
        
        private string rLO_OFFSET_MODEField;
        
        private string rLO_PField;
        
        private string rLO_POLUNGField;
        
        private string rLO_P_MaxField;
        
        private string rLO_P_MinField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Offset {
            get {
                return this.offsetField;
            }
            set {
                this.offsetField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RLO {
            get {
                return this.rLOField;
            }
            set {
                this.rLOField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RLO_Max {
            get {
                return this.rLO_MaxField;
            }
            set {
                this.rLO_MaxField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RLO_Min {
            get {
                return this.rLO_MinField;
            }
            set {
                this.rLO_MinField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RLO_N {
            get {
                return this.rLO_NField;
            }
            set {
                this.rLO_NField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RLO_N_Max {
            get {
                return this.rLO_N_MaxField;
            }
            set {
                this.rLO_N_MaxField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RLO_N_Min {
            get {
                return this.rLO_N_MinField;
            }
            set {
                this.rLO_N_MinField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RLO_OFFSET_MODE {
            get {
                return this.rLO_OFFSET_MODEField;
            }
            set {
                this.rLO_OFFSET_MODEField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RLO_P {
            get {
                return this.rLO_PField;
            }
            set {
                this.rLO_PField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RLO_POLUNG {
            get {
                return this.rLO_POLUNGField;
            }
            set {
                this.rLO_POLUNGField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RLO_P_Max {
            get {
                return this.rLO_P_MaxField;
            }
            set {
                this.rLO_P_MaxField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RLO_P_Min {
            get {
                return this.rLO_P_MinField;
            }
            set {
                this.rLO_P_MinField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/DAL")]
    public partial class ValueRLNS : BaseValue {
        
        private string rLNSField;
        
        private string rLNS_MaxField;
        
        private string rLNS_MinField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RLNS {
            get {
                return this.rLNSField;
            }
            set {
                this.rLNSField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RLNS_Max {
            get {
                return this.rLNS_MaxField;
            }
            set {
                this.rLNS_MaxField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RLNS_Min {
            get {
                return this.rLNS_MinField;
            }
            set {
                this.rLNS_MinField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/DAL")]
    public partial class ValueRISO : BaseValue {
        
        private string iISOField;
        
        private string rISOField;
        
        private string rISO_LEITERField;
        
        private string rISO_METHODEField;
        
        private string rISO_MaxField;
        
        private string rISO_MinField;
        
        private string rISO_UNField;
        
        private string timeField;
        
        private string uISOField;
        
        private string uISO_MaxField;
        
        private string uISO_MinField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string IISO {
            get {
                return this.iISOField;
            }
            set {
                this.iISOField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RISO {
            get {
                return this.rISOField;
            }
            set {
                this.rISOField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RISO_LEITER {
            get {
                return this.rISO_LEITERField;
            }
            set {
                this.rISO_LEITERField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RISO_METHODE {
            get {
                return this.rISO_METHODEField;
            }
            set {
                this.rISO_METHODEField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RISO_Max {
            get {
                return this.rISO_MaxField;
            }
            set {
                this.rISO_MaxField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RISO_Min {
            get {
                return this.rISO_MinField;
            }
            set {
                this.rISO_MinField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RISO_UN {
            get {
                return this.rISO_UNField;
            }
            set {
                this.rISO_UNField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Time {
            get {
                return this.timeField;
            }
            set {
                this.timeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string UISO {
            get {
                return this.uISOField;
            }
            set {
                this.uISOField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string UISO_Max {
            get {
                return this.uISO_MaxField;
            }
            set {
                this.uISO_MaxField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string UISO_Min {
            get {
                return this.uISO_MinField;
            }
            set {
                this.uISO_MinField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/DAL")]
    public partial class ValueRINS : BaseValue {
        
        private string iISOField;
        
        private string rISOField;
        
        private string rISO_LEITERField;
        
        private string rISO_METHODEField;
        
        private string rISO_MaxField;
        
        private string rISO_MinField;
        
        private string rISO_UNField;
        
        private string timeField;
        
        private string uISOField;
        
        private string uISO_MaxField;
        
        private string uISO_MinField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string IISO {
            get {
                return this.iISOField;
            }
            set {
                this.iISOField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RISO {
            get {
                return this.rISOField;
            }
            set {
                this.rISOField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RISO_LEITER {
            get {
                return this.rISO_LEITERField;
            }
            set {
                this.rISO_LEITERField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RISO_METHODE {
            get {
                return this.rISO_METHODEField;
            }
            set {
                this.rISO_METHODEField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RISO_Max {
            get {
                return this.rISO_MaxField;
            }
            set {
                this.rISO_MaxField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RISO_Min {
            get {
                return this.rISO_MinField;
            }
            set {
                this.rISO_MinField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RISO_UN {
            get {
                return this.rISO_UNField;
            }
            set {
                this.rISO_UNField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Time {
            get {
                return this.timeField;
            }
            set {
                this.timeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string UISO {
            get {
                return this.uISOField;
            }
            set {
                this.uISOField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string UISO_Max {
            get {
                return this.uISO_MaxField;
            }
            set {
                this.uISO_MaxField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string UISO_Min {
            get {
                return this.uISO_MinField;
            }
            set {
                this.uISO_MinField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/DAL")]
    public partial class ValueRE_RHO : BaseValue {
        
        private string noneField;
        
        /// <remarks/>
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
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/DAL")]
    public partial class ValueRE_BAT : BaseValue {
        
        private string noneField;
        
        /// <remarks/>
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
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/DAL")]
    public partial class ValueRE : BaseValue {
        
        private string clampField;
        
        private string eRDER_WELLEField;
        
        private string groundingRangeField;
        
        private string groundingTypeField;
        
        private string nET_TYPEField;
        
        private string rCD_BERUEHRSPANNUNGField;
        
        private string reField;
        
        private string rE_MaxField;
        
        private string rE_MinField;
        
        private string ueField;
        
        private string uIDNField;
        
        private string uLNField;
        
        private string fField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Clamp {
            get {
                return this.clampField;
            }
            set {
                this.clampField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ERDER_WELLE {
            get {
                return this.eRDER_WELLEField;
            }
            set {
                this.eRDER_WELLEField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string GroundingRange {
            get {
                return this.groundingRangeField;
            }
            set {
                this.groundingRangeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string GroundingType {
            get {
                return this.groundingTypeField;
            }
            set {
                this.groundingTypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string NET_TYPE {
            get {
                return this.nET_TYPEField;
            }
            set {
                this.nET_TYPEField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RCD_BERUEHRSPANNUNG {
            get {
                return this.rCD_BERUEHRSPANNUNGField;
            }
            set {
                this.rCD_BERUEHRSPANNUNGField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RE {
            get {
                return this.reField;
            }
            set {
                this.reField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RE_Max {
            get {
                return this.rE_MaxField;
            }
            set {
                this.rE_MaxField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RE_Min {
            get {
                return this.rE_MinField;
            }
            set {
                this.rE_MinField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string UE {
            get {
                return this.ueField;
            }
            set {
                this.ueField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string UIDN {
            get {
                return this.uIDNField;
            }
            set {
                this.uIDNField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ULN {
            get {
                return this.uLNField;
            }
            set {
                this.uLNField = value;
            }
        }
        
        /// <remarks/>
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
