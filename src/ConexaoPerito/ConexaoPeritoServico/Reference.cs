namespace ConexaoPerito.ConexaoPeritoServico {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="UsuarioModel", Namespace="http://schemas.datacontract.org/2004/07/WebServices")]
    [System.SerializableAttribute()]
    public class UsuarioModel : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int USU_IDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string certificadoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string nomeApresentacaoField;

        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int USU_ID {
            get {
                return this.USU_IDField;
            }
            set {
                if ((this.USU_IDField.Equals(value) != true)) {
                    this.USU_IDField = value;
                    this.RaisePropertyChanged("USU_ID");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string certificado {
            get {
                return this.certificadoField;
            }
            set {
                if ((object.ReferenceEquals(this.certificadoField, value) != true)) {
                    this.certificadoField = value;
                    this.RaisePropertyChanged("certificado");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string nomeApresentacao {
            get {
                return this.nomeApresentacaoField;
            }
            set {
                if ((object.ReferenceEquals(this.nomeApresentacaoField, value) != true)) {
                    this.nomeApresentacaoField = value;
                    this.RaisePropertyChanged("nomeApresentacao");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ListaAssinaturaModel", Namespace="http://schemas.datacontract.org/2004/07/WebServices")]
    [System.SerializableAttribute()]
    public class ListaAssinaturaModel : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CAS_DSField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int LER_IDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int LER_NRField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool LPE_RELATORField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int REQ_IDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string RQT_NMField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TEX_DSField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string numeroCasoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string protocoloRequisicaoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool subPeritosAssinaramField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CAS_DS {
            get {
                return this.CAS_DSField;
            }
            set {
                if ((object.ReferenceEquals(this.CAS_DSField, value) != true)) {
                    this.CAS_DSField = value;
                    this.RaisePropertyChanged("CAS_DS");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int LER_ID {
            get {
                return this.LER_IDField;
            }
            set {
                if ((this.LER_IDField.Equals(value) != true)) {
                    this.LER_IDField = value;
                    this.RaisePropertyChanged("LER_ID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int LER_NR {
            get {
                return this.LER_NRField;
            }
            set {
                if ((this.LER_NRField.Equals(value) != true)) {
                    this.LER_NRField = value;
                    this.RaisePropertyChanged("LER_NR");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool LPE_RELATOR {
            get {
                return this.LPE_RELATORField;
            }
            set {
                if ((this.LPE_RELATORField.Equals(value) != true)) {
                    this.LPE_RELATORField = value;
                    this.RaisePropertyChanged("LPE_RELATOR");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int REQ_ID {
            get {
                return this.REQ_IDField;
            }
            set {
                if ((this.REQ_IDField.Equals(value) != true)) {
                    this.REQ_IDField = value;
                    this.RaisePropertyChanged("REQ_ID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RQT_NM {
            get {
                return this.RQT_NMField;
            }
            set {
                if ((object.ReferenceEquals(this.RQT_NMField, value) != true)) {
                    this.RQT_NMField = value;
                    this.RaisePropertyChanged("RQT_NM");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TEX_DS {
            get {
                return this.TEX_DSField;
            }
            set {
                if ((object.ReferenceEquals(this.TEX_DSField, value) != true)) {
                    this.TEX_DSField = value;
                    this.RaisePropertyChanged("TEX_DS");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string numeroCaso {
            get {
                return this.numeroCasoField;
            }
            set {
                if ((object.ReferenceEquals(this.numeroCasoField, value) != true)) {
                    this.numeroCasoField = value;
                    this.RaisePropertyChanged("numeroCaso");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string protocoloRequisicao {
            get {
                return this.protocoloRequisicaoField;
            }
            set {
                if ((object.ReferenceEquals(this.protocoloRequisicaoField, value) != true)) {
                    this.protocoloRequisicaoField = value;
                    this.RaisePropertyChanged("protocoloRequisicao");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool subPeritosAssinaram {
            get {
                return this.subPeritosAssinaramField;
            }
            set {
                if ((this.subPeritosAssinaramField.Equals(value) != true)) {
                    this.subPeritosAssinaramField = value;
                    this.RaisePropertyChanged("subPeritosAssinaram");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="LaudoAssinarModel", Namespace="http://schemas.datacontract.org/2004/07/WebServices")]
    [System.SerializableAttribute()]
    public class LaudoAssinarModel : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool LPE_RELATORField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte[] conteudoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string[] peritosField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool subPeritosAssinaramField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool LPE_RELATOR {
            get {
                return this.LPE_RELATORField;
            }
            set {
                if ((this.LPE_RELATORField.Equals(value) != true)) {
                    this.LPE_RELATORField = value;
                    this.RaisePropertyChanged("LPE_RELATOR");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] conteudo {
            get {
                return this.conteudoField;
            }
            set {
                if ((object.ReferenceEquals(this.conteudoField, value) != true)) {
                    this.conteudoField = value;
                    this.RaisePropertyChanged("conteudo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] peritos {
            get {
                return this.peritosField;
            }
            set {
                if ((object.ReferenceEquals(this.peritosField, value) != true)) {
                    this.peritosField = value;
                    this.RaisePropertyChanged("peritos");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool subPeritosAssinaram {
            get {
                return this.subPeritosAssinaramField;
            }
            set {
                if ((this.subPeritosAssinaramField.Equals(value) != true)) {
                    this.subPeritosAssinaramField = value;
                    this.RaisePropertyChanged("subPeritosAssinaram");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ErrataAssinarModel", Namespace="http://schemas.datacontract.org/2004/07/WebServices")]
    [System.SerializableAttribute()]
    public class ErrataAssinarModel : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool LPE_RELATORField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte[] conteudoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string[] peritosField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool subPeritosAssinaramField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool LPE_RELATOR {
            get {
                return this.LPE_RELATORField;
            }
            set {
                if ((this.LPE_RELATORField.Equals(value) != true)) {
                    this.LPE_RELATORField = value;
                    this.RaisePropertyChanged("LPE_RELATOR");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] conteudo {
            get {
                return this.conteudoField;
            }
            set {
                if ((object.ReferenceEquals(this.conteudoField, value) != true)) {
                    this.conteudoField = value;
                    this.RaisePropertyChanged("conteudo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] peritos {
            get {
                return this.peritosField;
            }
            set {
                if ((object.ReferenceEquals(this.peritosField, value) != true)) {
                    this.peritosField = value;
                    this.RaisePropertyChanged("peritos");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool subPeritosAssinaram {
            get {
                return this.subPeritosAssinaramField;
            }
            set {
                if ((this.subPeritosAssinaramField.Equals(value) != true)) {
                    this.subPeritosAssinaramField = value;
                    this.RaisePropertyChanged("subPeritosAssinaram");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EnvioRemessaModel", Namespace="http://schemas.datacontract.org/2004/07/WebServices")]
    [System.SerializableAttribute()]
    public class EnvioRemessaModel : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ARP_DSField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CAS_DSField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CAS_NM_AUTOField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int CAS_NRField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int FUN_ID_PERITOField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int LPE_IDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NUMEROCASOField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int REQ_IDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> REQ_NRField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string RQT_NMField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TEX_DSField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> per_aux_n_assField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string protocoloField;

        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ARP_DS {
            get {
                return this.ARP_DSField;
            }
            set {
                if ((object.ReferenceEquals(this.ARP_DSField, value) != true)) {
                    this.ARP_DSField = value;
                    this.RaisePropertyChanged("ARP_DS");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CAS_DS {
            get {
                return this.CAS_DSField;
            }
            set {
                if ((object.ReferenceEquals(this.CAS_DSField, value) != true)) {
                    this.CAS_DSField = value;
                    this.RaisePropertyChanged("CAS_DS");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CAS_NM_AUTO {
            get {
                return this.CAS_NM_AUTOField;
            }
            set {
                if ((object.ReferenceEquals(this.CAS_NM_AUTOField, value) != true)) {
                    this.CAS_NM_AUTOField = value;
                    this.RaisePropertyChanged("CAS_NM_AUTO");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int CAS_NR {
            get {
                return this.CAS_NRField;
            }
            set {
                if ((this.CAS_NRField.Equals(value) != true)) {
                    this.CAS_NRField = value;
                    this.RaisePropertyChanged("CAS_NR");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int FUN_ID_PERITO {
            get {
                return this.FUN_ID_PERITOField;
            }
            set {
                if ((this.FUN_ID_PERITOField.Equals(value) != true)) {
                    this.FUN_ID_PERITOField = value;
                    this.RaisePropertyChanged("FUN_ID_PERITO");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int LPE_ID {
            get {
                return this.LPE_IDField;
            }
            set {
                if ((this.LPE_IDField.Equals(value) != true)) {
                    this.LPE_IDField = value;
                    this.RaisePropertyChanged("LPE_ID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string NUMEROCASO {
            get {
                return this.NUMEROCASOField;
            }
            set {
                if ((object.ReferenceEquals(this.NUMEROCASOField, value) != true)) {
                    this.NUMEROCASOField = value;
                    this.RaisePropertyChanged("NUMEROCASO");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int REQ_ID {
            get {
                return this.REQ_IDField;
            }
            set {
                if ((this.REQ_IDField.Equals(value) != true)) {
                    this.REQ_IDField = value;
                    this.RaisePropertyChanged("REQ_ID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> REQ_NR {
            get {
                return this.REQ_NRField;
            }
            set {
                if ((this.REQ_NRField.Equals(value) != true)) {
                    this.REQ_NRField = value;
                    this.RaisePropertyChanged("REQ_NR");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RQT_NM {
            get {
                return this.RQT_NMField;
            }
            set {
                if ((object.ReferenceEquals(this.RQT_NMField, value) != true)) {
                    this.RQT_NMField = value;
                    this.RaisePropertyChanged("RQT_NM");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TEX_DS {
            get {
                return this.TEX_DSField;
            }
            set {
                if ((object.ReferenceEquals(this.TEX_DSField, value) != true)) {
                    this.TEX_DSField = value;
                    this.RaisePropertyChanged("TEX_DS");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> per_aux_n_ass {
            get {
                return this.per_aux_n_assField;
            }
            set {
                if ((this.per_aux_n_assField.Equals(value) != true)) {
                    this.per_aux_n_assField = value;
                    this.RaisePropertyChanged("per_aux_n_ass");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string protocolo {
            get {
                return this.protocoloField;
            }
            set {
                if ((object.ReferenceEquals(this.protocoloField, value) != true)) {
                    this.protocoloField = value;
                    this.RaisePropertyChanged("protocolo");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="TipoExameSistemaModel", Namespace="http://schemas.datacontract.org/2004/07/WebServices")]
    [System.SerializableAttribute()]
    public class TipoExameSistemaModel : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int TES_IDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TES_OBJETIVOField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int TES_SISTEMAField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TEX_DSField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int TEX_IDField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int TES_ID {
            get {
                return this.TES_IDField;
            }
            set {
                if ((this.TES_IDField.Equals(value) != true)) {
                    this.TES_IDField = value;
                    this.RaisePropertyChanged("TES_ID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TES_OBJETIVO {
            get {
                return this.TES_OBJETIVOField;
            }
            set {
                if ((object.ReferenceEquals(this.TES_OBJETIVOField, value) != true)) {
                    this.TES_OBJETIVOField = value;
                    this.RaisePropertyChanged("TES_OBJETIVO");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int TES_SISTEMA {
            get {
                return this.TES_SISTEMAField;
            }
            set {
                if ((this.TES_SISTEMAField.Equals(value) != true)) {
                    this.TES_SISTEMAField = value;
                    this.RaisePropertyChanged("TES_SISTEMA");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TEX_DS {
            get {
                return this.TEX_DSField;
            }
            set {
                if ((object.ReferenceEquals(this.TEX_DSField, value) != true)) {
                    this.TEX_DSField = value;
                    this.RaisePropertyChanged("TEX_DS");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int TEX_ID {
            get {
                return this.TEX_IDField;
            }
            set {
                if ((this.TEX_IDField.Equals(value) != true)) {
                    this.TEX_IDField = value;
                    this.RaisePropertyChanged("TEX_ID");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="RequisitanteModel", Namespace="http://schemas.datacontract.org/2004/07/WebServices")]
    [System.SerializableAttribute()]
    public class RequisitanteModel : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int CAS_IDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> CRE_IDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> OPE_IDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte[] PLA_DOCUMENTOField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime PLA_DT_ASS_DIGITALField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int PLA_IDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PROTOCOLOField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int REQ_IDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<bool> REQ_ONLINEField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string RQT_EMAILField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int CAS_ID {
            get {
                return this.CAS_IDField;
            }
            set {
                if ((this.CAS_IDField.Equals(value) != true)) {
                    this.CAS_IDField = value;
                    this.RaisePropertyChanged("CAS_ID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> CRE_ID {
            get {
                return this.CRE_IDField;
            }
            set {
                if ((this.CRE_IDField.Equals(value) != true)) {
                    this.CRE_IDField = value;
                    this.RaisePropertyChanged("CRE_ID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> OPE_ID {
            get {
                return this.OPE_IDField;
            }
            set {
                if ((this.OPE_IDField.Equals(value) != true)) {
                    this.OPE_IDField = value;
                    this.RaisePropertyChanged("OPE_ID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] PLA_DOCUMENTO {
            get {
                return this.PLA_DOCUMENTOField;
            }
            set {
                if ((object.ReferenceEquals(this.PLA_DOCUMENTOField, value) != true)) {
                    this.PLA_DOCUMENTOField = value;
                    this.RaisePropertyChanged("PLA_DOCUMENTO");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime PLA_DT_ASS_DIGITAL {
            get {
                return this.PLA_DT_ASS_DIGITALField;
            }
            set {
                if ((this.PLA_DT_ASS_DIGITALField.Equals(value) != true)) {
                    this.PLA_DT_ASS_DIGITALField = value;
                    this.RaisePropertyChanged("PLA_DT_ASS_DIGITAL");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int PLA_ID {
            get {
                return this.PLA_IDField;
            }
            set {
                if ((this.PLA_IDField.Equals(value) != true)) {
                    this.PLA_IDField = value;
                    this.RaisePropertyChanged("PLA_ID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PROTOCOLO {
            get {
                return this.PROTOCOLOField;
            }
            set {
                if ((object.ReferenceEquals(this.PROTOCOLOField, value) != true)) {
                    this.PROTOCOLOField = value;
                    this.RaisePropertyChanged("PROTOCOLO");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int REQ_ID {
            get {
                return this.REQ_IDField;
            }
            set {
                if ((this.REQ_IDField.Equals(value) != true)) {
                    this.REQ_IDField = value;
                    this.RaisePropertyChanged("REQ_ID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<bool> REQ_ONLINE {
            get {
                return this.REQ_ONLINEField;
            }
            set {
                if ((this.REQ_ONLINEField.Equals(value) != true)) {
                    this.REQ_ONLINEField = value;
                    this.RaisePropertyChanged("REQ_ONLINE");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RQT_EMAIL {
            get {
                return this.RQT_EMAILField;
            }
            set {
                if ((object.ReferenceEquals(this.RQT_EMAILField, value) != true)) {
                    this.RQT_EMAILField = value;
                    this.RaisePropertyChanged("RQT_EMAIL");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
