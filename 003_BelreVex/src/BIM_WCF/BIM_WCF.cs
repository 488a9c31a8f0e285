namespace BelreVex.BIM_WCF {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DeleteSpecificDatePropertyResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class DeleteSpecificDatePropertyResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public bool DeleteSpecificDatePropertyResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string output;
        
        public DeleteSpecificDatePropertyResponse() {
        }
        
        public DeleteSpecificDatePropertyResponse(bool DeleteSpecificDatePropertyResult, string output) {
            this.DeleteSpecificDatePropertyResult = DeleteSpecificDatePropertyResult;
            this.output = output;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetLastDatePropertyResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetLastDatePropertyResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public ObjectProperties GetLastDatePropertyResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string output;
        
        public GetLastDatePropertyResponse() {
        }
        
        public GetLastDatePropertyResponse(ObjectProperties GetLastDatePropertyResult, string output) {
            this.GetLastDatePropertyResult = GetLastDatePropertyResult;
            this.output = output;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetDatePropertiesResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetDatePropertiesResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public ObjectProperties[] GetDatePropertiesResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string output;
        
        public GetDatePropertiesResponse() {
        }
        
        public GetDatePropertiesResponse(ObjectProperties[] GetDatePropertiesResult, string output) {
            this.GetDatePropertiesResult = GetDatePropertiesResult;
            this.output = output;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetSpecificDatePropertyResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetSpecificDatePropertyResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public ObjectProperties GetSpecificDatePropertyResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string output;
        
        public GetSpecificDatePropertyResponse() {
        }
        
        public GetSpecificDatePropertyResponse(ObjectProperties GetSpecificDatePropertyResult, string output) {
            this.GetSpecificDatePropertyResult = GetSpecificDatePropertyResult;
            this.output = output;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="UpdateSpecificDatePropertyResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class UpdateSpecificDatePropertyResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public ObjectProperties UpdateSpecificDatePropertyResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string output;
        
        public UpdateSpecificDatePropertyResponse() {
        }
        
        public UpdateSpecificDatePropertyResponse(ObjectProperties UpdateSpecificDatePropertyResult, string output) {
            this.UpdateSpecificDatePropertyResult = UpdateSpecificDatePropertyResult;
            this.output = output;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetDateFieldsResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetDateFieldsResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public DataFields[] GetDateFieldsResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string output;
        
        public GetDateFieldsResponse() {
        }
        
        public GetDateFieldsResponse(DataFields[] GetDateFieldsResult, string output) {
            this.GetDateFieldsResult = GetDateFieldsResult;
            this.output = output;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateDateDataFieldResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class CreateDateDataFieldResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public DataFields CreateDateDataFieldResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string output;
        
        public CreateDateDataFieldResponse() {
        }
        
        public CreateDateDataFieldResponse(DataFields CreateDateDataFieldResult, string output) {
            this.CreateDateDataFieldResult = CreateDateDataFieldResult;
            this.output = output;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="InsertBytePropertyResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class InsertBytePropertyResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public ObjectProperties InsertBytePropertyResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string output;
        
        public InsertBytePropertyResponse() {
        }
        
        public InsertBytePropertyResponse(ObjectProperties InsertBytePropertyResult, string output) {
            this.InsertBytePropertyResult = InsertBytePropertyResult;
            this.output = output;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DeleteBytePropertyResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class DeleteBytePropertyResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public bool DeleteBytePropertyResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string output;
        
        public DeleteBytePropertyResponse() {
        }
        
        public DeleteBytePropertyResponse(bool DeleteBytePropertyResult, string output) {
            this.DeleteBytePropertyResult = DeleteBytePropertyResult;
            this.output = output;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DeleteSpecificBytePropertyResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class DeleteSpecificBytePropertyResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public bool DeleteSpecificBytePropertyResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string output;
        
        public DeleteSpecificBytePropertyResponse() {
        }
        
        public DeleteSpecificBytePropertyResponse(bool DeleteSpecificBytePropertyResult, string output) {
            this.DeleteSpecificBytePropertyResult = DeleteSpecificBytePropertyResult;
            this.output = output;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetLastBytePropertyResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetLastBytePropertyResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public ObjectProperties GetLastBytePropertyResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string output;
        
        public GetLastBytePropertyResponse() {
        }
        
        public GetLastBytePropertyResponse(ObjectProperties GetLastBytePropertyResult, string output) {
            this.GetLastBytePropertyResult = GetLastBytePropertyResult;
            this.output = output;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetBytePropertiesResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetBytePropertiesResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public ObjectProperties[] GetBytePropertiesResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string output;
        
        public GetBytePropertiesResponse() {
        }
        
        public GetBytePropertiesResponse(ObjectProperties[] GetBytePropertiesResult, string output) {
            this.GetBytePropertiesResult = GetBytePropertiesResult;
            this.output = output;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetConnectedBytePropertiesResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetConnectedBytePropertiesResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public ObjectProperties[] GetConnectedBytePropertiesResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string output;
        
        public GetConnectedBytePropertiesResponse() {
        }
        
        public GetConnectedBytePropertiesResponse(ObjectProperties[] GetConnectedBytePropertiesResult, string output) {
            this.GetConnectedBytePropertiesResult = GetConnectedBytePropertiesResult;
            this.output = output;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetSpecificBytePropertyResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetSpecificBytePropertyResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public ObjectProperties GetSpecificBytePropertyResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string output;
        
        public GetSpecificBytePropertyResponse() {
        }
        
        public GetSpecificBytePropertyResponse(ObjectProperties GetSpecificBytePropertyResult, string output) {
            this.GetSpecificBytePropertyResult = GetSpecificBytePropertyResult;
            this.output = output;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="UpdateSpecificBytePropertyResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class UpdateSpecificBytePropertyResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public ObjectProperties UpdateSpecificBytePropertyResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string output;
        
        public UpdateSpecificBytePropertyResponse() {
        }
        
        public UpdateSpecificBytePropertyResponse(ObjectProperties UpdateSpecificBytePropertyResult, string output) {
            this.UpdateSpecificBytePropertyResult = UpdateSpecificBytePropertyResult;
            this.output = output;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetByteFieldsResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetByteFieldsResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public DataFields[] GetByteFieldsResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string output;
        
        public GetByteFieldsResponse() {
        }
        
        public GetByteFieldsResponse(DataFields[] GetByteFieldsResult, string output) {
            this.GetByteFieldsResult = GetByteFieldsResult;
            this.output = output;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateByteDataFieldResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class CreateByteDataFieldResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public DataFields CreateByteDataFieldResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string output;
        
        public CreateByteDataFieldResponse() {
        }
        
        public CreateByteDataFieldResponse(DataFields CreateByteDataFieldResult, string output) {
            this.CreateByteDataFieldResult = CreateByteDataFieldResult;
            this.output = output;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="InsertDecimalPropertyResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class InsertDecimalPropertyResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public ObjectProperties InsertDecimalPropertyResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string output;
        
        public InsertDecimalPropertyResponse() {
        }
        
        public InsertDecimalPropertyResponse(ObjectProperties InsertDecimalPropertyResult, string output) {
            this.InsertDecimalPropertyResult = InsertDecimalPropertyResult;
            this.output = output;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DeleteDecimalPropertyResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class DeleteDecimalPropertyResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public bool DeleteDecimalPropertyResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string output;
        
        public DeleteDecimalPropertyResponse() {
        }
        
        public DeleteDecimalPropertyResponse(bool DeleteDecimalPropertyResult, string output) {
            this.DeleteDecimalPropertyResult = DeleteDecimalPropertyResult;
            this.output = output;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DeleteSpecificDecimalPropertyResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class DeleteSpecificDecimalPropertyResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public bool DeleteSpecificDecimalPropertyResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string output;
        
        public DeleteSpecificDecimalPropertyResponse() {
        }
        
        public DeleteSpecificDecimalPropertyResponse(bool DeleteSpecificDecimalPropertyResult, string output) {
            this.DeleteSpecificDecimalPropertyResult = DeleteSpecificDecimalPropertyResult;
            this.output = output;
        }
    }
}
