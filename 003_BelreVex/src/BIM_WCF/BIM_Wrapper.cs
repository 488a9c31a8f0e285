namespace BelreVex.BIM_WCF {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetSpecificStringPropertyResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetSpecificStringPropertyResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public ObjectProperties GetSpecificStringPropertyResult;

            
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string output;
        public GetSpecificStringPropertyResponse() {
        }
        
        public GetSpecificStringPropertyResponse(ObjectProperties GetSpecificStringPropertyResult, string output) {
            this.GetSpecificStringPropertyResult = GetSpecificStringPropertyResult;
            this.output = output;
        }
    }
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="UpdateSpecificStringPropertyResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class UpdateSpecificStringPropertyResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public ObjectProperties UpdateSpecificStringPropertyResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string output;
        public UpdateSpecificStringPropertyResponse() {
        }
        
        public UpdateSpecificStringPropertyResponse(ObjectProperties UpdateSpecificStringPropertyResult, string output) {
            this.UpdateSpecificStringPropertyResult = UpdateSpecificStringPropertyResult;
            this.output = output;
        }
    }
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetStringFieldsResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetStringFieldsResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public DataFields[] GetStringFieldsResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string output;
        public GetStringFieldsResponse() {
        }
        
        public GetStringFieldsResponse(DataFields[] GetStringFieldsResult, string output) {
            this.GetStringFieldsResult = GetStringFieldsResult;
            this.output = output;
        }
    }
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateStringDataFieldResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class CreateStringDataFieldResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public DataFields CreateStringDataFieldResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string output;
        public CreateStringDataFieldResponse() {
        }
        
        public CreateStringDataFieldResponse(DataFields CreateStringDataFieldResult, string output) {
            this.CreateStringDataFieldResult = CreateStringDataFieldResult;
            this.output = output;
        }
    }
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="InsertIntegerPropertyResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class InsertIntegerPropertyResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public ObjectProperties InsertIntegerPropertyResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string output;
        public InsertIntegerPropertyResponse() {
        }
        
        public InsertIntegerPropertyResponse(ObjectProperties InsertIntegerPropertyResult, string output) {
            this.InsertIntegerPropertyResult = InsertIntegerPropertyResult;
            this.output = output;
        }
    }
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DeleteIntegerPropertyResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class DeleteIntegerPropertyResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public bool DeleteIntegerPropertyResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string output;
        public DeleteIntegerPropertyResponse() {
        }
        
        public DeleteIntegerPropertyResponse(bool DeleteIntegerPropertyResult, string output) {
            this.DeleteIntegerPropertyResult = DeleteIntegerPropertyResult;
            this.output = output;
        }
    }
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DeleteSpecificIntegerPropertyResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class DeleteSpecificIntegerPropertyResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public bool DeleteSpecificIntegerPropertyResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string output;
        public DeleteSpecificIntegerPropertyResponse() {
        }
        
        public DeleteSpecificIntegerPropertyResponse(bool DeleteSpecificIntegerPropertyResult, string output) {
            this.DeleteSpecificIntegerPropertyResult = DeleteSpecificIntegerPropertyResult;
            this.output = output;
        }
    }
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetLastIntegerPropertyResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetLastIntegerPropertyResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public ObjectProperties GetLastIntegerPropertyResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string output;
        public GetLastIntegerPropertyResponse() {
        }
        
        public GetLastIntegerPropertyResponse(ObjectProperties GetLastIntegerPropertyResult, string output) {
            this.GetLastIntegerPropertyResult = GetLastIntegerPropertyResult;
            this.output = output;
        }
    }
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetIntegerPropertiesResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetIntegerPropertiesResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public ObjectProperties[] GetIntegerPropertiesResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string output;
        public GetIntegerPropertiesResponse() {
        }
        
        public GetIntegerPropertiesResponse(ObjectProperties[] GetIntegerPropertiesResult, string output) {
            this.GetIntegerPropertiesResult = GetIntegerPropertiesResult;
            this.output = output;
        }
    }
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetSpecificIntegerPropertyResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetSpecificIntegerPropertyResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public ObjectProperties GetSpecificIntegerPropertyResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string output;
        public GetSpecificIntegerPropertyResponse() {
        }
        
        public GetSpecificIntegerPropertyResponse(ObjectProperties GetSpecificIntegerPropertyResult, string output) {
            this.GetSpecificIntegerPropertyResult = GetSpecificIntegerPropertyResult;
            this.output = output;
        }
    }
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="UpdateSpecificIntegerPropertyResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class UpdateSpecificIntegerPropertyResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public ObjectProperties UpdateSpecificIntegerPropertyResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string output;
        public UpdateSpecificIntegerPropertyResponse() {
        }
        
        public UpdateSpecificIntegerPropertyResponse(ObjectProperties UpdateSpecificIntegerPropertyResult, string output) {
            this.UpdateSpecificIntegerPropertyResult = UpdateSpecificIntegerPropertyResult;
            this.output = output;
        }
    }
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetIntegerFieldsResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetIntegerFieldsResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public DataFields[] GetIntegerFieldsResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string output;
        public GetIntegerFieldsResponse() {
        }
        
        public GetIntegerFieldsResponse(DataFields[] GetIntegerFieldsResult, string output) {
            this.GetIntegerFieldsResult = GetIntegerFieldsResult;
            this.output = output;
        }
    }
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateIntegerDataFieldResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class CreateIntegerDataFieldResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public DataFields CreateIntegerDataFieldResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string output;
        public CreateIntegerDataFieldResponse() {
        }
        
        public CreateIntegerDataFieldResponse(DataFields CreateIntegerDataFieldResult, string output) {
            this.CreateIntegerDataFieldResult = CreateIntegerDataFieldResult;
            this.output = output;
        }
    }
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetFieldsInGroupResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetFieldsInGroupResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public DataFields[] GetFieldsInGroupResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string output;
        public GetFieldsInGroupResponse() {
        }
        
        public GetFieldsInGroupResponse(DataFields[] GetFieldsInGroupResult, string output) {
            this.GetFieldsInGroupResult = GetFieldsInGroupResult;
            this.output = output;
        }
    }
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAllFieldsResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllFieldsResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public DataFields[] GetAllFieldsResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string output;
        public GetAllFieldsResponse() {
        }
        
        public GetAllFieldsResponse(DataFields[] GetAllFieldsResult, string output) {
            this.GetAllFieldsResult = GetAllFieldsResult;
            this.output = output;
        }
    }
}
