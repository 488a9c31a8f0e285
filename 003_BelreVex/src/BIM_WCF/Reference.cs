using System.Runtime.Serialization;
using System;
namespace BelreVex.BIM_WCF {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ObjectProperties", Namespace="http://schemas.datacontract.org/2004/07/BIM_WCF")]
    [System.SerializableAttribute()]
    public partial class ObjectProperties : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DateTimeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string GUIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int IDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int IDConnectField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ModelIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ProjectIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UserIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ValueNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int ValueNumberField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool bValueField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte[] byteValueField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal dValueField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string dateValueField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int iValueField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string sValueField;
        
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
        public string DateTime {
            get {
                return this.DateTimeField;
            }
            set {
                if ((object.ReferenceEquals(this.DateTimeField, value) != true)) {
                    this.DateTimeField = value;
                    this.RaisePropertyChanged("DateTime");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string GUID {
            get {
                return this.GUIDField;
            }
            set {
                if ((object.ReferenceEquals(this.GUIDField, value) != true)) {
                    this.GUIDField = value;
                    this.RaisePropertyChanged("GUID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ID {
            get {
                return this.IDField;
            }
            set {
                if ((this.IDField.Equals(value) != true)) {
                    this.IDField = value;
                    this.RaisePropertyChanged("ID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int IDConnect {
            get {
                return this.IDConnectField;
            }
            set {
                if ((this.IDConnectField.Equals(value) != true)) {
                    this.IDConnectField = value;
                    this.RaisePropertyChanged("IDConnect");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ModelID {
            get {
                return this.ModelIDField;
            }
            set {
                if ((object.ReferenceEquals(this.ModelIDField, value) != true)) {
                    this.ModelIDField = value;
                    this.RaisePropertyChanged("ModelID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ProjectID {
            get {
                return this.ProjectIDField;
            }
            set {
                if ((object.ReferenceEquals(this.ProjectIDField, value) != true)) {
                    this.ProjectIDField = value;
                    this.RaisePropertyChanged("ProjectID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UserID {
            get {
                return this.UserIDField;
            }
            set {
                if ((object.ReferenceEquals(this.UserIDField, value) != true)) {
                    this.UserIDField = value;
                    this.RaisePropertyChanged("UserID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ValueName {
            get {
                return this.ValueNameField;
            }
            set {
                if ((object.ReferenceEquals(this.ValueNameField, value) != true)) {
                    this.ValueNameField = value;
                    this.RaisePropertyChanged("ValueName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ValueNumber {
            get {
                return this.ValueNumberField;
            }
            set {
                if ((this.ValueNumberField.Equals(value) != true)) {
                    this.ValueNumberField = value;
                    this.RaisePropertyChanged("ValueNumber");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool bValue {
            get {
                return this.bValueField;
            }
            set {
                if ((this.bValueField.Equals(value) != true)) {
                    this.bValueField = value;
                    this.RaisePropertyChanged("bValue");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] byteValue {
            get {
                return this.byteValueField;
            }
            set {
                if ((object.ReferenceEquals(this.byteValueField, value) != true)) {
                    this.byteValueField = value;
                    this.RaisePropertyChanged("byteValue");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal dValue {
            get {
                return this.dValueField;
            }
            set {
                if ((this.dValueField.Equals(value) != true)) {
                    this.dValueField = value;
                    this.RaisePropertyChanged("dValue");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string dateValue {
            get {
                return this.dateValueField;
            }
            set {
                if ((object.ReferenceEquals(this.dateValueField, value) != true)) {
                    this.dateValueField = value;
                    this.RaisePropertyChanged("dateValue");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int iValue {
            get {
                return this.iValueField;
            }
            set {
                if ((this.iValueField.Equals(value) != true)) {
                    this.iValueField = value;
                    this.RaisePropertyChanged("iValue");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string sValue {
            get {
                return this.sValueField;
            }
            set {
                if ((object.ReferenceEquals(this.sValueField, value) != true)) {
                    this.sValueField = value;
                    this.RaisePropertyChanged("sValue");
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


namespace BelreVex.BIM_WCF {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateDataFieldGroupResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class CreateDataFieldGroupResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public BelreVex.BIM_WCF.DataFieldGroups CreateDataFieldGroupResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string output;
        
        public CreateDataFieldGroupResponse() {
        }
        
        public CreateDataFieldGroupResponse(BelreVex.BIM_WCF.DataFieldGroups CreateDataFieldGroupResult, string output) {
            this.CreateDataFieldGroupResult = CreateDataFieldGroupResult;
            this.output = output;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetFieldGroupsResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetFieldGroupsResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public BelreVex.BIM_WCF.DataFieldGroups[] GetFieldGroupsResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string output;
        
        public GetFieldGroupsResponse() {
        }
        
        public GetFieldGroupsResponse(BelreVex.BIM_WCF.DataFieldGroups[] GetFieldGroupsResult, string output) {
            this.GetFieldGroupsResult = GetFieldGroupsResult;
            this.output = output;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="AddFieldToFieldGroupResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class AddFieldToFieldGroupResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public BelreVex.BIM_WCF.DataFields AddFieldToFieldGroupResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string output;
        
        public AddFieldToFieldGroupResponse() {
        }
        
        public AddFieldToFieldGroupResponse(BelreVex.BIM_WCF.DataFields AddFieldToFieldGroupResult, string output) {
            this.AddFieldToFieldGroupResult = AddFieldToFieldGroupResult;
            this.output = output;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DataFieldGroupExistsResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class DataFieldGroupExistsResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public bool DataFieldGroupExistsResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string output;
        
        public DataFieldGroupExistsResponse() {
        }
        
        public DataFieldGroupExistsResponse(bool DataFieldGroupExistsResult, string output) {
            this.DataFieldGroupExistsResult = DataFieldGroupExistsResult;
            this.output = output;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="InsertBoolPropertyResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class InsertBoolPropertyResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public BelreVex.BIM_WCF.ObjectProperties InsertBoolPropertyResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string output;
        
        public InsertBoolPropertyResponse() {
        }
        
        public InsertBoolPropertyResponse(BelreVex.BIM_WCF.ObjectProperties InsertBoolPropertyResult, string output) {
            this.InsertBoolPropertyResult = InsertBoolPropertyResult;
            this.output = output;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DeleteBoolPropertyResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class DeleteBoolPropertyResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public bool DeleteBoolPropertyResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string output;
        
        public DeleteBoolPropertyResponse() {
        }
        
        public DeleteBoolPropertyResponse(bool DeleteBoolPropertyResult, string output) {
            this.DeleteBoolPropertyResult = DeleteBoolPropertyResult;
            this.output = output;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DeleteSpecificBoolPropertyResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class DeleteSpecificBoolPropertyResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public bool DeleteSpecificBoolPropertyResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string output;
        
        public DeleteSpecificBoolPropertyResponse() {
        }
        
        public DeleteSpecificBoolPropertyResponse(bool DeleteSpecificBoolPropertyResult, string output) {
            this.DeleteSpecificBoolPropertyResult = DeleteSpecificBoolPropertyResult;
            this.output = output;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetLastBoolPropertyResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetLastBoolPropertyResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public BelreVex.BIM_WCF.ObjectProperties GetLastBoolPropertyResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string output;
        
        public GetLastBoolPropertyResponse() {
        }
        
        public GetLastBoolPropertyResponse(BelreVex.BIM_WCF.ObjectProperties GetLastBoolPropertyResult, string output) {
            this.GetLastBoolPropertyResult = GetLastBoolPropertyResult;
            this.output = output;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetBoolPropertiesResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetBoolPropertiesResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public BelreVex.BIM_WCF.ObjectProperties[] GetBoolPropertiesResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string output;
        
        public GetBoolPropertiesResponse() {
        }
        
        public GetBoolPropertiesResponse(BelreVex.BIM_WCF.ObjectProperties[] GetBoolPropertiesResult, string output) {
            this.GetBoolPropertiesResult = GetBoolPropertiesResult;
            this.output = output;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetSpecificBoolPropertyResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetSpecificBoolPropertyResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public BelreVex.BIM_WCF.ObjectProperties GetSpecificBoolPropertyResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string output;
        
        public GetSpecificBoolPropertyResponse() {
        }
        
        public GetSpecificBoolPropertyResponse(BelreVex.BIM_WCF.ObjectProperties GetSpecificBoolPropertyResult, string output) {
            this.GetSpecificBoolPropertyResult = GetSpecificBoolPropertyResult;
            this.output = output;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="UpdateSpecificBoolPropertyResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class UpdateSpecificBoolPropertyResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public BelreVex.BIM_WCF.ObjectProperties UpdateSpecificBoolPropertyResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string output;
        
        public UpdateSpecificBoolPropertyResponse() {
        }
        
        public UpdateSpecificBoolPropertyResponse(BelreVex.BIM_WCF.ObjectProperties UpdateSpecificBoolPropertyResult, string output) {
            this.UpdateSpecificBoolPropertyResult = UpdateSpecificBoolPropertyResult;
            this.output = output;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetBoolFieldsResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetBoolFieldsResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public BelreVex.BIM_WCF.DataFields[] GetBoolFieldsResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string output;
        
        public GetBoolFieldsResponse() {
        }
        
        public GetBoolFieldsResponse(BelreVex.BIM_WCF.DataFields[] GetBoolFieldsResult, string output) {
            this.GetBoolFieldsResult = GetBoolFieldsResult;
            this.output = output;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateBoolDataFieldResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class CreateBoolDataFieldResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public BelreVex.BIM_WCF.DataFields CreateBoolDataFieldResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string output;
        
        public CreateBoolDataFieldResponse() {
        }
        
        public CreateBoolDataFieldResponse(BelreVex.BIM_WCF.DataFields CreateBoolDataFieldResult, string output) {
            this.CreateBoolDataFieldResult = CreateBoolDataFieldResult;
            this.output = output;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="InsertDatePropertyResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class InsertDatePropertyResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public BelreVex.BIM_WCF.ObjectProperties InsertDatePropertyResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string output;
        
        public InsertDatePropertyResponse() {
        }
        
        public InsertDatePropertyResponse(BelreVex.BIM_WCF.ObjectProperties InsertDatePropertyResult, string output) {
            this.InsertDatePropertyResult = InsertDatePropertyResult;
            this.output = output;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DeleteDatePropertyResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class DeleteDatePropertyResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public bool DeleteDatePropertyResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string output;
        
        public DeleteDatePropertyResponse() {
        }
        
        public DeleteDatePropertyResponse(bool DeleteDatePropertyResult, string output) {
            this.DeleteDatePropertyResult = DeleteDatePropertyResult;
            this.output = output;
        }
    }
}
