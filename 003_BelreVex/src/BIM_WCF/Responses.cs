/*
 * Holds the reply shapes for service operations that get, list, insert, update and delete decimal,
 * stream and string properties and data fields. Each class is a wrapped message contract, so its
 * two public fields are written as two child elements inside one wrapper element. The operation's
 * result comes first (Order 0) and a string named output comes second (Order 1). The result is a
 * single ObjectProperties, an ObjectProperties array, a DataFields value, a DataFields array or a
 * bool, depending on the class. The classes hold no logic and share no state; the serializer reads
 * and writes them only through the public fields.
 */
namespace BelreVex.BIM_WCF {
    /// <summary>
    /// Because this attribute sits on the class, stepping through in a debugger passes over this
    /// class's constructors instead of entering them. Every class in this namespace carries the
    /// same attribute.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.ServiceModel.MessageContractAttribute(WrapperName="GetLastDecimalPropertyResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetLastDecimalPropertyResponse {
        
        /// <summary>
        /// No Name is given, so the element name is taken from the field name. Renaming
        /// GetLastDecimalPropertyResult therefore renames the element on the wire, and a reply that
        /// still uses the old name would leave this field null. The Namespace here matches the
        /// wrapper namespace, and both have to agree with what the service writes.
        /// </summary>
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public BelreVex.BIM_WCF.ObjectProperties GetLastDecimalPropertyResult;
        
        /// <summary>
        /// The Order values fix the element sequence inside the wrapper: the result at 0, then
        /// output at 1. Swapping them, or giving both the same number, changes the expected layout.
        /// The reply would then no longer line up with what the service sends.
        /// </summary>
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string output;
        
        /// <summary>
        /// Leaves both fields at their defaults, so the result and output are null until the
        /// serializer or the caller sets them. Code reading an instance built this way has to allow
        /// for a null result.
        /// </summary>
        public GetLastDecimalPropertyResponse() {
        }
        
        /// <summary>
        /// Stores both arguments as given, with no null checks or copying. A null result or a null
        /// output passes straight through into the fields.
        /// </summary>
        public GetLastDecimalPropertyResponse(BelreVex.BIM_WCF.ObjectProperties GetLastDecimalPropertyResult, string output) {
            this.GetLastDecimalPropertyResult = GetLastDecimalPropertyResult;
            this.output = output;
        }
    }
    
    /// <summary>
    /// Same two-element layout as GetLastDecimalPropertyResponse, but the result is an array of
    /// ObjectProperties. It is written as one element that holds an entry for each item.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.ServiceModel.MessageContractAttribute(WrapperName="GetDecimalPropertiesResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetDecimalPropertiesResponse {
        
        /// <summary>
        /// The parameterless constructor assigns nothing here, so this field is null rather than an
        /// empty array. Callers that loop over it need to check for null first.
        /// </summary>
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public BelreVex.BIM_WCF.ObjectProperties[] GetDecimalPropertiesResult;
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string output;
        
        public GetDecimalPropertiesResponse() {
        }
        
        /// <summary>
        /// The array reference is stored as is and not copied. Later changes the caller makes to
        /// that array's items are seen through this field, and changes made through this field are
        /// seen by the caller.
        /// </summary>
        public GetDecimalPropertiesResponse(BelreVex.BIM_WCF.ObjectProperties[] GetDecimalPropertiesResult, string output) {
            this.GetDecimalPropertiesResult = GetDecimalPropertiesResult;
            this.output = output;
        }
    }
    
    /// <summary>
    /// The layout is identical to GetLastDecimalPropertyResponse. Only the wrapper name and the
    /// result element name differ, and those names are what tell the two replies apart on the wire.
    /// A change to the result type of one class therefore does not carry over to the other.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.ServiceModel.MessageContractAttribute(WrapperName="GetSpecificDecimalPropertyResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetSpecificDecimalPropertyResponse {
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public BelreVex.BIM_WCF.ObjectProperties GetSpecificDecimalPropertyResult;
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string output;
        
        public GetSpecificDecimalPropertyResponse() {
        }
        
        public GetSpecificDecimalPropertyResponse(BelreVex.BIM_WCF.ObjectProperties GetSpecificDecimalPropertyResult, string output) {
            this.GetSpecificDecimalPropertyResult = GetSpecificDecimalPropertyResult;
            this.output = output;
        }
    }
    
    /// <summary>
    /// Like the get replies above, this update reply carries a single ObjectProperties back, with
    /// output after it. It does not report success as a bool the way the delete replies further
    /// down do.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.ServiceModel.MessageContractAttribute(WrapperName="UpdateSpecificDecimalPropertyResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class UpdateSpecificDecimalPropertyResponse {
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public BelreVex.BIM_WCF.ObjectProperties UpdateSpecificDecimalPropertyResult;
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string output;
        
        public UpdateSpecificDecimalPropertyResponse() {
        }
        
        public UpdateSpecificDecimalPropertyResponse(BelreVex.BIM_WCF.ObjectProperties UpdateSpecificDecimalPropertyResult, string output) {
            this.UpdateSpecificDecimalPropertyResult = UpdateSpecificDecimalPropertyResult;
            this.output = output;
        }
    }
    
    /// <summary>
    /// The result type switches from ObjectProperties to DataFields, as an array. The DataFields
    /// and ObjectProperties classes are separate types, so the array element names and contents
    /// follow DataFields.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.ServiceModel.MessageContractAttribute(WrapperName="GetDecimalFieldsResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetDecimalFieldsResponse {
        
        /// <summary>
        /// The result is null after the parameterless constructor, just as with the other array
        /// results. An empty list from the service and a missing element are not told apart by
        /// anything in this class.
        /// </summary>
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public BelreVex.BIM_WCF.DataFields[] GetDecimalFieldsResult;
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string output;
        
        public GetDecimalFieldsResponse() {
        }
        
        public GetDecimalFieldsResponse(BelreVex.BIM_WCF.DataFields[] GetDecimalFieldsResult, string output) {
            this.GetDecimalFieldsResult = GetDecimalFieldsResult;
            this.output = output;
        }
    }
    
    /// <summary>
    /// Returns one DataFields rather than an array. This is the single-item counterpart of
    /// GetDecimalFieldsResponse, with the same two-element wrapped layout.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.ServiceModel.MessageContractAttribute(WrapperName="CreateDecimalDataFieldResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class CreateDecimalDataFieldResponse {
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public BelreVex.BIM_WCF.DataFields CreateDecimalDataFieldResult;
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string output;
        
        public CreateDecimalDataFieldResponse() {
        }
        
        /// <summary>
        /// Both values are assigned directly with no checks, so a null DataFields is accepted. The
        /// same holds for every two-argument constructor in this file.
        /// </summary>
        public CreateDecimalDataFieldResponse(BelreVex.BIM_WCF.DataFields CreateDecimalDataFieldResult, string output) {
            this.CreateDecimalDataFieldResult = CreateDecimalDataFieldResult;
            this.output = output;
        }
    }
    
    /// <summary>
    /// The stream group starts here with an insert reply. Its result is a single ObjectProperties,
    /// so it has the same shape as the decimal get and update replies.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.ServiceModel.MessageContractAttribute(WrapperName="InsertStreamPropertyResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class InsertStreamPropertyResponse {
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public BelreVex.BIM_WCF.ObjectProperties InsertStreamPropertyResult;
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string output;
        
        public InsertStreamPropertyResponse() {
        }
        
        public InsertStreamPropertyResponse(BelreVex.BIM_WCF.ObjectProperties InsertStreamPropertyResult, string output) {
            this.InsertStreamPropertyResult = InsertStreamPropertyResult;
            this.output = output;
        }
    }
    
    /// <summary>
    /// The first reply in this file whose result is a bool instead of an object. The output string
    /// still follows it at Order 1.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.ServiceModel.MessageContractAttribute(WrapperName="DeleteStreamPropertyResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class DeleteStreamPropertyResponse {
        
        /// <summary>
        /// A bool cannot be null, so the parameterless constructor leaves this field false. On that
        /// basis, an instance that was never filled cannot be told apart from a reply that carried
        /// false.
        /// </summary>
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public bool DeleteStreamPropertyResult;
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string output;
        
        public DeleteStreamPropertyResponse() {
        }
        
        /// <summary>
        /// Takes the bool by value, and output is stored alongside it unchanged. Callers that want
        /// the text should read output as well as the flag, since the result carries no message of
        /// its own.
        /// </summary>
        public DeleteStreamPropertyResponse(bool DeleteStreamPropertyResult, string output) {
            this.DeleteStreamPropertyResult = DeleteStreamPropertyResult;
            this.output = output;
        }
    }
    
    /// <summary>
    /// Same bool-plus-output layout as DeleteStreamPropertyResponse. Only the wrapper name and the
    /// result element name differ, and those are what tell the two replies apart.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.ServiceModel.MessageContractAttribute(WrapperName="DeleteSpecificStreamPropertyResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class DeleteSpecificStreamPropertyResponse {
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public bool DeleteSpecificStreamPropertyResult;
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string output;
        
        public DeleteSpecificStreamPropertyResponse() {
        }
        
        public DeleteSpecificStreamPropertyResponse(bool DeleteSpecificStreamPropertyResult, string output) {
            this.DeleteSpecificStreamPropertyResult = DeleteSpecificStreamPropertyResult;
            this.output = output;
        }
    }
    
    /// <summary>
    /// From here the stream classes follow the decimal ones one for one. They cover the last, the
    /// list, the specific item, the update, the field list and the created field. Only the wrapper
    /// names, the element names and the class names change.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.ServiceModel.MessageContractAttribute(WrapperName="GetLastStreamPropertyResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetLastStreamPropertyResponse {
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public BelreVex.BIM_WCF.ObjectProperties GetLastStreamPropertyResult;
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string output;
        
        public GetLastStreamPropertyResponse() {
        }
        
        public GetLastStreamPropertyResponse(BelreVex.BIM_WCF.ObjectProperties GetLastStreamPropertyResult, string output) {
            this.GetLastStreamPropertyResult = GetLastStreamPropertyResult;
            this.output = output;
        }
    }
    
    /// <summary>
    /// The stream counterpart of GetDecimalPropertiesResponse. It carries an ObjectProperties array
    /// that is null by default and stored without copying.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.ServiceModel.MessageContractAttribute(WrapperName="GetStreamPropertiesResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetStreamPropertiesResponse {
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public BelreVex.BIM_WCF.ObjectProperties[] GetStreamPropertiesResult;
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string output;
        
        public GetStreamPropertiesResponse() {
        }
        
        public GetStreamPropertiesResponse(BelreVex.BIM_WCF.ObjectProperties[] GetStreamPropertiesResult, string output) {
            this.GetStreamPropertiesResult = GetStreamPropertiesResult;
            this.output = output;
        }
    }
    
    /// <summary>
    /// Carries a single ObjectProperties for one chosen stream property. Its layout is the same as
    /// GetLastStreamPropertyResponse.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.ServiceModel.MessageContractAttribute(WrapperName="GetSpecificStreamPropertyResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetSpecificStreamPropertyResponse {
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public BelreVex.BIM_WCF.ObjectProperties GetSpecificStreamPropertyResult;
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string output;
        
        public GetSpecificStreamPropertyResponse() {
        }
        
        public GetSpecificStreamPropertyResponse(BelreVex.BIM_WCF.ObjectProperties GetSpecificStreamPropertyResult, string output) {
            this.GetSpecificStreamPropertyResult = GetSpecificStreamPropertyResult;
            this.output = output;
        }
    }
    
    /// <summary>
    /// Returns the ObjectProperties after an update rather than a success flag. Its shape is the
    /// same as UpdateSpecificDecimalPropertyResponse.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.ServiceModel.MessageContractAttribute(WrapperName="UpdateSpecificStreamPropertyResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class UpdateSpecificStreamPropertyResponse {
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public BelreVex.BIM_WCF.ObjectProperties UpdateSpecificStreamPropertyResult;
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string output;
        
        public UpdateSpecificStreamPropertyResponse() {
        }
        
        public UpdateSpecificStreamPropertyResponse(BelreVex.BIM_WCF.ObjectProperties UpdateSpecificStreamPropertyResult, string output) {
            this.UpdateSpecificStreamPropertyResult = UpdateSpecificStreamPropertyResult;
            this.output = output;
        }
    }
    
    /// <summary>
    /// Carries a DataFields array for the stream fields. It behaves exactly like
    /// GetDecimalFieldsResponse, including a null result after the parameterless constructor.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.ServiceModel.MessageContractAttribute(WrapperName="GetStreamFieldsResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetStreamFieldsResponse {
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public BelreVex.BIM_WCF.DataFields[] GetStreamFieldsResult;
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string output;
        
        public GetStreamFieldsResponse() {
        }
        
        public GetStreamFieldsResponse(BelreVex.BIM_WCF.DataFields[] GetStreamFieldsResult, string output) {
            this.GetStreamFieldsResult = GetStreamFieldsResult;
            this.output = output;
        }
    }
    
    /// <summary>
    /// Returns a single DataFields for the created stream field, with output after it in the same
    /// wrapper.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.ServiceModel.MessageContractAttribute(WrapperName="CreateStreamDataFieldResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class CreateStreamDataFieldResponse {
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public BelreVex.BIM_WCF.DataFields CreateStreamDataFieldResult;
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string output;
        
        public CreateStreamDataFieldResponse() {
        }
        
        public CreateStreamDataFieldResponse(BelreVex.BIM_WCF.DataFields CreateStreamDataFieldResult, string output) {
            this.CreateStreamDataFieldResult = CreateStreamDataFieldResult;
            this.output = output;
        }
    }
    
    /// <summary>
    /// The string group begins with an insert reply shaped like InsertStreamPropertyResponse: a
    /// single ObjectProperties result, then output.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.ServiceModel.MessageContractAttribute(WrapperName="InsertStringPropertyResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class InsertStringPropertyResponse {
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public BelreVex.BIM_WCF.ObjectProperties InsertStringPropertyResult;
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string output;
        
        public InsertStringPropertyResponse() {
        }
        
        public InsertStringPropertyResponse(BelreVex.BIM_WCF.ObjectProperties InsertStringPropertyResult, string output) {
            this.InsertStringPropertyResult = InsertStringPropertyResult;
            this.output = output;
        }
    }
    
    /// <summary>
    /// A bool result followed by output, matching DeleteStreamPropertyResponse. The default value
    /// is false when it is built with no arguments.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.ServiceModel.MessageContractAttribute(WrapperName="DeleteStringPropertyResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class DeleteStringPropertyResponse {
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public bool DeleteStringPropertyResult;
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string output;
        
        public DeleteStringPropertyResponse() {
        }
        
        public DeleteStringPropertyResponse(bool DeleteStringPropertyResult, string output) {
            this.DeleteStringPropertyResult = DeleteStringPropertyResult;
            this.output = output;
        }
    }
    
    /// <summary>
    /// Mirrors DeleteSpecificStreamPropertyResponse. Only the wrapper and element names differ.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.ServiceModel.MessageContractAttribute(WrapperName="DeleteSpecificStringPropertyResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class DeleteSpecificStringPropertyResponse {
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public bool DeleteSpecificStringPropertyResult;
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string output;
        
        public DeleteSpecificStringPropertyResponse() {
        }
        
        public DeleteSpecificStringPropertyResponse(bool DeleteSpecificStringPropertyResult, string output) {
            this.DeleteSpecificStringPropertyResult = DeleteSpecificStringPropertyResult;
            this.output = output;
        }
    }
    
    /// <summary>
    /// Carries a single ObjectProperties, like the other GetLast replies. Its wrapper name is
    /// GetLastStringPropertyResponse, in the same namespace as the rest.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.ServiceModel.MessageContractAttribute(WrapperName="GetLastStringPropertyResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetLastStringPropertyResponse {
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public BelreVex.BIM_WCF.ObjectProperties GetLastStringPropertyResult;
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string output;
        
        public GetLastStringPropertyResponse() {
        }
        
        public GetLastStringPropertyResponse(BelreVex.BIM_WCF.ObjectProperties GetLastStringPropertyResult, string output) {
            this.GetLastStringPropertyResult = GetLastStringPropertyResult;
            this.output = output;
        }
    }
    
    /// <summary>
    /// The last class in the file carries an ObjectProperties array for string properties. It has
    /// the same layout as the decimal and stream property list replies.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.ServiceModel.MessageContractAttribute(WrapperName="GetStringPropertiesResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetStringPropertiesResponse {
        
        /// <summary>
        /// This array field is null until it is set. Its element name comes from the field name, so
        /// renaming the field changes what the serializer looks for inside the wrapper.
        /// </summary>
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public BelreVex.BIM_WCF.ObjectProperties[] GetStringPropertiesResult;
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string output;
        
        public GetStringPropertiesResponse() {
        }
        
        /// <summary>
        /// Stores the array reference and the output string directly, with no copy and no null
        /// checks, just like the other two-argument constructors in this file.
        /// </summary>
        public GetStringPropertiesResponse(BelreVex.BIM_WCF.ObjectProperties[] GetStringPropertiesResult, string output) {
            this.GetStringPropertiesResult = GetStringPropertiesResult;
            this.output = output;
        }
    }
}
