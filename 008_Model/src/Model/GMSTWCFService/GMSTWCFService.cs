namespace Model.GMSTWCFService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/DAL")]
    public partial class Tree {
        private System.Nullable<System.DateTime> addDateField;
        private bool addDateFieldSpecified;
        private bool autoMailerField;
        private bool autoMailerFieldSpecified;
        private Tree[] childrenListField;
        private Tree clientField;
        private System.Nullable<int> clientIdField;
        private bool clientIdFieldSpecified;
        private int codeField;
        private bool codeFieldSpecified;
        private ContactPerson[] contactPersonListField;
        private byte fotoField;
        private bool fotoFieldSpecified;
        private int idField;
        private bool idFieldSpecified;
        private int indexField;
        private bool indexFieldSpecified;
        private string nameField;
        private Tree parentField;
        private System.Nullable<int> parentIdField;
        private bool parentIdFieldSpecified;
        private SerialNumber serialNumberField;
        private int serialNumberIdField;
        private bool serialNumberIdFieldSpecified;
        private string shortNameField;
        private int stateField;
        private bool stateFieldSpecified;
        private Test[] testListField;
        private int typeField;
        private bool typeFieldSpecified;
        private string value1Field;
        private string value10Field;
        private string value11Field;
        private string value12Field;
        private string value13Field;
        private string value14Field;
        private string value15Field;
        private System.Nullable<System.DateTime> value16Field;
        private bool value16FieldSpecified;
        private System.Nullable<System.DateTime> value17Field;
        private bool value17FieldSpecified;
        private string value2Field;
        private string value3Field;
        private string value4Field;
        private string value5Field;
        private string value6Field;
        private string value7Field;
        private string value8Field;
        private string value9Field;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> AddDate {
            get {
                return this.addDateField;
            }
            set {
                this.addDateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AddDateSpecified {
            get {
                return this.addDateFieldSpecified;
            }
            set {
                this.addDateFieldSpecified = value;
            }
        }
        
        public bool AutoMailer {
            get {
                return this.autoMailerField;
            }
            set {
                this.autoMailerField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AutoMailerSpecified {
            get {
                return this.autoMailerFieldSpecified;
            }
            set {
                this.autoMailerFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public Tree[] ChildrenList {
            get {
                return this.childrenListField;
            }
            set {
                this.childrenListField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public Tree Client {
            get {
                return this.clientField;
            }
            set {
                this.clientField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> ClientId {
            get {
                return this.clientIdField;
            }
            set {
                this.clientIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ClientIdSpecified {
            get {
                return this.clientIdFieldSpecified;
            }
            set {
                this.clientIdFieldSpecified = value;
            }
        }
        
        public int Code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CodeSpecified {
            get {
                return this.codeFieldSpecified;
            }
            set {
                this.codeFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public ContactPerson[] ContactPersonList {
            get {
                return this.contactPersonListField;
            }
            set {
                this.contactPersonListField = value;
            }
        }
        
        public byte Foto {
            get {
                return this.fotoField;
            }
            set {
                this.fotoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FotoSpecified {
            get {
                return this.fotoFieldSpecified;
            }
            set {
                this.fotoFieldSpecified = value;
            }
        }
        
        public int Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IdSpecified {
            get {
                return this.idFieldSpecified;
            }
            set {
                this.idFieldSpecified = value;
            }
        }
        
        public int Index {
            get {
                return this.indexField;
            }
            set {
                this.indexField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IndexSpecified {
            get {
                return this.indexFieldSpecified;
            }
            set {
                this.indexFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public Tree Parent {
            get {
                return this.parentField;
            }
            set {
                this.parentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> ParentId {
            get {
                return this.parentIdField;
            }
            set {
                this.parentIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ParentIdSpecified {
            get {
                return this.parentIdFieldSpecified;
            }
            set {
                this.parentIdFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public SerialNumber SerialNumber {
            get {
                return this.serialNumberField;
            }
            set {
                this.serialNumberField = value;
            }
        }
        
        public int SerialNumberId {
            get {
                return this.serialNumberIdField;
            }
            set {
                this.serialNumberIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SerialNumberIdSpecified {
            get {
                return this.serialNumberIdFieldSpecified;
            }
            set {
                this.serialNumberIdFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ShortName {
            get {
                return this.shortNameField;
            }
            set {
                this.shortNameField = value;
            }
        }
        
        public int State {
            get {
                return this.stateField;
            }
            set {
                this.stateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StateSpecified {
            get {
                return this.stateFieldSpecified;
            }
            set {
                this.stateFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public Test[] TestList {
            get {
                return this.testListField;
            }
            set {
                this.testListField = value;
            }
        }
        
        public int Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TypeSpecified {
            get {
                return this.typeFieldSpecified;
            }
            set {
                this.typeFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Value1 {
            get {
                return this.value1Field;
            }
            set {
                this.value1Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Value10 {
            get {
                return this.value10Field;
            }
            set {
                this.value10Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Value11 {
            get {
                return this.value11Field;
            }
            set {
                this.value11Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Value12 {
            get {
                return this.value12Field;
            }
            set {
                this.value12Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Value13 {
            get {
                return this.value13Field;
            }
            set {
                this.value13Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Value14 {
            get {
                return this.value14Field;
            }
            set {
                this.value14Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Value15 {
            get {
                return this.value15Field;
            }
            set {
                this.value15Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> Value16 {
            get {
                return this.value16Field;
            }
            set {
                this.value16Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Value16Specified {
            get {
                return this.value16FieldSpecified;
            }
            set {
                this.value16FieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> Value17 {
            get {
                return this.value17Field;
            }
            set {
                this.value17Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Value17Specified {
            get {
                return this.value17FieldSpecified;
            }
            set {
                this.value17FieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Value2 {
            get {
                return this.value2Field;
            }
            set {
                this.value2Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Value3 {
            get {
                return this.value3Field;
            }
            set {
                this.value3Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Value4 {
            get {
                return this.value4Field;
            }
            set {
                this.value4Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Value5 {
            get {
                return this.value5Field;
            }
            set {
                this.value5Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Value6 {
            get {
                return this.value6Field;
            }
            set {
                this.value6Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Value7 {
            get {
                return this.value7Field;
            }
            set {
                this.value7Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Value8 {
            get {
                return this.value8Field;
            }
            set {
                this.value8Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Value9 {
            get {
                return this.value9Field;
            }
            set {
                this.value9Field = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/DAL")]
    public partial class ContactPerson {
        private string emailField;
        private int idField;
        private bool idFieldSpecified;
        private string nameField;
        private Tree objectField;
        private System.Nullable<int> objectIdField;
        private bool objectIdFieldSpecified;
        private SerialNumber serialNumberField;
        private int serialNumberIdField;
        private bool serialNumberIdFieldSpecified;
        private string surnameField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Email {
            get {
                return this.emailField;
            }
            set {
                this.emailField = value;
            }
        }
        
        public int Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IdSpecified {
            get {
                return this.idFieldSpecified;
            }
            set {
                this.idFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public Tree Object {
            get {
                return this.objectField;
            }
            set {
                this.objectField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> ObjectId {
            get {
                return this.objectIdField;
            }
            set {
                this.objectIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ObjectIdSpecified {
            get {
                return this.objectIdFieldSpecified;
            }
            set {
                this.objectIdFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public SerialNumber SerialNumber {
            get {
                return this.serialNumberField;
            }
            set {
                this.serialNumberField = value;
            }
        }
        
        public int SerialNumberId {
            get {
                return this.serialNumberIdField;
            }
            set {
                this.serialNumberIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SerialNumberIdSpecified {
            get {
                return this.serialNumberIdFieldSpecified;
            }
            set {
                this.serialNumberIdFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Surname {
            get {
                return this.surnameField;
            }
            set {
                this.surnameField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/DAL")]
    public partial class SerialNumber {
        private Tree[] clientListField;
        private ContactPerson[] contactPersonListField;
        private EmailNotification[] emailNotificationListField;
        private GlobalSetting[] globalSettingListField;
        private int idField;
        private bool idFieldSpecified;
        private int lastViewedClientIdField;
        private bool lastViewedClientIdFieldSpecified;
        private string numberField;
        private User[] userListField;
        
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public Tree[] ClientList {
            get {
                return this.clientListField;
            }
            set {
                this.clientListField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public ContactPerson[] ContactPersonList {
            get {
                return this.contactPersonListField;
            }
            set {
                this.contactPersonListField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public EmailNotification[] EmailNotificationList {
            get {
                return this.emailNotificationListField;
            }
            set {
                this.emailNotificationListField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public GlobalSetting[] GlobalSettingList {
            get {
                return this.globalSettingListField;
            }
            set {
                this.globalSettingListField = value;
            }
        }
        
        public int Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IdSpecified {
            get {
                return this.idFieldSpecified;
            }
            set {
                this.idFieldSpecified = value;
            }
        }
        
        public int LastViewedClientId {
            get {
                return this.lastViewedClientIdField;
            }
            set {
                this.lastViewedClientIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LastViewedClientIdSpecified {
            get {
                return this.lastViewedClientIdFieldSpecified;
            }
            set {
                this.lastViewedClientIdFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Number {
            get {
                return this.numberField;
            }
            set {
                this.numberField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public User[] UserList {
            get {
                return this.userListField;
            }
            set {
                this.userListField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/DAL")]
    public partial class EmailNotification {
        private System.Nullable<System.DateTime> dateTimeField;
        private bool dateTimeFieldSpecified;
        private string descritpionField;
        private string emailField;
        private int idField;
        private bool idFieldSpecified;
        private SerialNumber serialNumberField;
        private int serialNumberIdField;
        private bool serialNumberIdFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> DateTime {
            get {
                return this.dateTimeField;
            }
            set {
                this.dateTimeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DateTimeSpecified {
            get {
                return this.dateTimeFieldSpecified;
            }
            set {
                this.dateTimeFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Descritpion {
            get {
                return this.descritpionField;
            }
            set {
                this.descritpionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Email {
            get {
                return this.emailField;
            }
            set {
                this.emailField = value;
            }
        }
        
        public int Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IdSpecified {
            get {
                return this.idFieldSpecified;
            }
            set {
                this.idFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public SerialNumber SerialNumber {
            get {
                return this.serialNumberField;
            }
            set {
                this.serialNumberField = value;
            }
        }
        
        public int SerialNumberId {
            get {
                return this.serialNumberIdField;
            }
            set {
                this.serialNumberIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SerialNumberIdSpecified {
            get {
                return this.serialNumberIdFieldSpecified;
            }
            set {
                this.serialNumberIdFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/DAL")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ValueZST))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ValueZLPE))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ValueZLN_dU))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ValueZLN_IK))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ValueZAEHLER))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ValueURES))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ValueU))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ValueRSPE))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ValueRPE))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ValueRPEDELTA))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ValueRLO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ValueRLNS))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ValueRISO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ValueRINS))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ValueRE_RHO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ValueRE_BAT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ValueRE))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ValueREISO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ValueRCM_ta))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ValueRCM_UIDN))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ValuePVtest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ValueIZANGE))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ValueIT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ValueISUB))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ValueIP))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ValueIPL))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ValueIPE))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ValueIPA))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ValueIMD))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ValueIL))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ValueILC))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ValueIF_UIDN))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ValueIF_ID))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ValueIE))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ValueIDN_ta))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ValueIDN_UIDN))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ValueIDELTA))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ValueICLAMP))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ValueIB))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ValueIAP))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ValueIA))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ValueHVTest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ValueFunctionalTest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ValueContinuityTest))]
    public partial class BaseValue {
        private int idField;
        private bool idFieldSpecified;
        private string tEXTField;
        private int testIdField;
        private bool testIdFieldSpecified;
        private int vAL_EVALUATEField;
        private bool vAL_EVALUATEFieldSpecified;
        
        public int Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IdSpecified {
            get {
                return this.idFieldSpecified;
            }
            set {
                this.idFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string TEXT {
            get {
                return this.tEXTField;
            }
            set {
                this.tEXTField = value;
            }
        }
        
        public int TestId {
            get {
                return this.testIdField;
            }
            set {
                this.testIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TestIdSpecified {
            get {
                return this.testIdFieldSpecified;
            }
            set {
                this.testIdFieldSpecified = value;
            }
        }
        
        public int VAL_EVALUATE {
            get {
                return this.vAL_EVALUATEField;
            }
            set {
                this.vAL_EVALUATEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VAL_EVALUATESpecified {
            get {
                return this.vAL_EVALUATEFieldSpecified;
            }
            set {
                this.vAL_EVALUATEFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/DAL")]
    public partial class ValueZST : BaseValue {
        private string uLNField;
        private string zSTField;
        private string zST_MAXField;
        private string zST_MINField;
        private string fField;
        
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
        public string ZST {
            get {
                return this.zSTField;
            }
            set {
                this.zSTField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ZST_MAX {
            get {
                return this.zST_MAXField;
            }
            set {
                this.zST_MAXField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ZST_MIN {
            get {
                return this.zST_MINField;
            }
            set {
                this.zST_MINField = value;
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
    public partial class ValueZLPE : BaseValue {
        private string ikField;
        private string iK_MaxField;
        private string iK_MinField;
        private string nET_TYPEField;
        private string rCD_BERUEHRSPANNUNGField;
        private string sTKR_CHARAKTERISTIKField;
        private string sTKR_I_NField;
        private string sTKR_LEITERField;
        private string sTKR_LEITERANZAHLField;
        private string sTKR_LEITERARTField;
        private string sTKR_QUERSCHNITTField;
        private string sTKR_STECKERField;
        private string sTKR_WELLEField;
        private string uLNField;
        private string zLPEField;
        private string fField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string IK {
            get {
                return this.ikField;
            }
            set {
                this.ikField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string IK_Max {
            get {
                return this.iK_MaxField;
            }
            set {
                this.iK_MaxField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string IK_Min {
            get {
                return this.iK_MinField;
            }
            set {
                this.iK_MinField = value;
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
        public string STKR_CHARAKTERISTIK {
            get {
                return this.sTKR_CHARAKTERISTIKField;
            }
            set {
                this.sTKR_CHARAKTERISTIKField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string STKR_I_N {
            get {
                return this.sTKR_I_NField;
            }
            set {
                this.sTKR_I_NField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string STKR_LEITER {
            get {
                return this.sTKR_LEITERField;
            }
            set {
                this.sTKR_LEITERField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string STKR_LEITERANZAHL {
            get {
                return this.sTKR_LEITERANZAHLField;
            }
            set {
                this.sTKR_LEITERANZAHLField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string STKR_LEITERART {
            get {
                return this.sTKR_LEITERARTField;
            }
            set {
                this.sTKR_LEITERARTField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string STKR_QUERSCHNITT {
            get {
                return this.sTKR_QUERSCHNITTField;
            }
            set {
                this.sTKR_QUERSCHNITTField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string STKR_STECKER {
            get {
                return this.sTKR_STECKERField;
            }
            set {
                this.sTKR_STECKERField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string STKR_WELLE {
            get {
                return this.sTKR_WELLEField;
            }
            set {
                this.sTKR_WELLEField = value;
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
        public string ZLPE {
            get {
                return this.zLPEField;
            }
            set {
                this.zLPEField = value;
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
