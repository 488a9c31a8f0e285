namespace BelreVex.BIM_WCF {
    using System.Xml.Serialization;
    using System;
    using System.ServiceModel;
    using System.Threading.Tasks;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="BIM_WCF.IBIM_WCF")]
    public interface IBIM_WCF {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/CreateDataFieldGroup", ReplyAction="http://tempuri.org/IBIM_WCF/CreateDataFieldGroupResponse")]
        CreateDataFieldGroupResponse CreateDataFieldGroup(CreateDataFieldGroupRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/CreateDataFieldGroup", ReplyAction="http://tempuri.org/IBIM_WCF/CreateDataFieldGroupResponse")]
        System.Threading.Tasks.Task<CreateDataFieldGroupResponse> CreateDataFieldGroupAsync(CreateDataFieldGroupRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/getDataFieldGroupName", ReplyAction="http://tempuri.org/IBIM_WCF/getDataFieldGroupNameResponse")]
        string getDataFieldGroupName(int iDataFieldGroup);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/getDataFieldGroupName", ReplyAction="http://tempuri.org/IBIM_WCF/getDataFieldGroupNameResponse")]
        System.Threading.Tasks.Task<string> getDataFieldGroupNameAsync(int iDataFieldGroup);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/getDataFieldGroupNumber", ReplyAction="http://tempuri.org/IBIM_WCF/getDataFieldGroupNumberResponse")]
        int getDataFieldGroupNumber(DataFieldGroups dataFieldGroup);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/getDataFieldGroupNumber", ReplyAction="http://tempuri.org/IBIM_WCF/getDataFieldGroupNumberResponse")]
        System.Threading.Tasks.Task<int> getDataFieldGroupNumberAsync(DataFieldGroups dataFieldGroup);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/GetFieldGroups", ReplyAction="http://tempuri.org/IBIM_WCF/GetFieldGroupsResponse")]
        GetFieldGroupsResponse GetFieldGroups(GetFieldGroupsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/GetFieldGroups", ReplyAction="http://tempuri.org/IBIM_WCF/GetFieldGroupsResponse")]
        System.Threading.Tasks.Task<GetFieldGroupsResponse> GetFieldGroupsAsync(GetFieldGroupsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/AddFieldToFieldGroup", ReplyAction="http://tempuri.org/IBIM_WCF/AddFieldToFieldGroupResponse")]
        AddFieldToFieldGroupResponse AddFieldToFieldGroup(AddFieldToFieldGroupRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/AddFieldToFieldGroup", ReplyAction="http://tempuri.org/IBIM_WCF/AddFieldToFieldGroupResponse")]
        System.Threading.Tasks.Task<AddFieldToFieldGroupResponse> AddFieldToFieldGroupAsync(AddFieldToFieldGroupRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/DataFieldGroupExists", ReplyAction="http://tempuri.org/IBIM_WCF/DataFieldGroupExistsResponse")]
        DataFieldGroupExistsResponse DataFieldGroupExists(DataFieldGroupExistsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/DataFieldGroupExists", ReplyAction="http://tempuri.org/IBIM_WCF/DataFieldGroupExistsResponse")]
        System.Threading.Tasks.Task<DataFieldGroupExistsResponse> DataFieldGroupExistsAsync(DataFieldGroupExistsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/InsertBoolProperty", ReplyAction="http://tempuri.org/IBIM_WCF/InsertBoolPropertyResponse")]
        InsertBoolPropertyResponse InsertBoolProperty(InsertBoolPropertyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/InsertBoolProperty", ReplyAction="http://tempuri.org/IBIM_WCF/InsertBoolPropertyResponse")]
        System.Threading.Tasks.Task<InsertBoolPropertyResponse> InsertBoolPropertyAsync(InsertBoolPropertyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/DeleteBoolProperty", ReplyAction="http://tempuri.org/IBIM_WCF/DeleteBoolPropertyResponse")]
        DeleteBoolPropertyResponse DeleteBoolProperty(DeleteBoolPropertyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/DeleteBoolProperty", ReplyAction="http://tempuri.org/IBIM_WCF/DeleteBoolPropertyResponse")]
        System.Threading.Tasks.Task<DeleteBoolPropertyResponse> DeleteBoolPropertyAsync(DeleteBoolPropertyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/DeleteSpecificBoolProperty", ReplyAction="http://tempuri.org/IBIM_WCF/DeleteSpecificBoolPropertyResponse")]
        DeleteSpecificBoolPropertyResponse DeleteSpecificBoolProperty(DeleteSpecificBoolPropertyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/DeleteSpecificBoolProperty", ReplyAction="http://tempuri.org/IBIM_WCF/DeleteSpecificBoolPropertyResponse")]
        System.Threading.Tasks.Task<DeleteSpecificBoolPropertyResponse> DeleteSpecificBoolPropertyAsync(DeleteSpecificBoolPropertyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/GetLastBoolProperty", ReplyAction="http://tempuri.org/IBIM_WCF/GetLastBoolPropertyResponse")]
        GetLastBoolPropertyResponse GetLastBoolProperty(GetLastBoolPropertyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/GetLastBoolProperty", ReplyAction="http://tempuri.org/IBIM_WCF/GetLastBoolPropertyResponse")]
        System.Threading.Tasks.Task<GetLastBoolPropertyResponse> GetLastBoolPropertyAsync(GetLastBoolPropertyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/GetBoolProperties", ReplyAction="http://tempuri.org/IBIM_WCF/GetBoolPropertiesResponse")]
        GetBoolPropertiesResponse GetBoolProperties(GetBoolPropertiesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/GetBoolProperties", ReplyAction="http://tempuri.org/IBIM_WCF/GetBoolPropertiesResponse")]
        System.Threading.Tasks.Task<GetBoolPropertiesResponse> GetBoolPropertiesAsync(GetBoolPropertiesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/GetSpecificBoolProperty", ReplyAction="http://tempuri.org/IBIM_WCF/GetSpecificBoolPropertyResponse")]
        GetSpecificBoolPropertyResponse GetSpecificBoolProperty(GetSpecificBoolPropertyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/GetSpecificBoolProperty", ReplyAction="http://tempuri.org/IBIM_WCF/GetSpecificBoolPropertyResponse")]
        System.Threading.Tasks.Task<GetSpecificBoolPropertyResponse> GetSpecificBoolPropertyAsync(GetSpecificBoolPropertyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/UpdateSpecificBoolProperty", ReplyAction="http://tempuri.org/IBIM_WCF/UpdateSpecificBoolPropertyResponse")]
        UpdateSpecificBoolPropertyResponse UpdateSpecificBoolProperty(UpdateSpecificBoolPropertyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/UpdateSpecificBoolProperty", ReplyAction="http://tempuri.org/IBIM_WCF/UpdateSpecificBoolPropertyResponse")]
        System.Threading.Tasks.Task<UpdateSpecificBoolPropertyResponse> UpdateSpecificBoolPropertyAsync(UpdateSpecificBoolPropertyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/GetBoolFields", ReplyAction="http://tempuri.org/IBIM_WCF/GetBoolFieldsResponse")]
        GetBoolFieldsResponse GetBoolFields(GetBoolFieldsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/GetBoolFields", ReplyAction="http://tempuri.org/IBIM_WCF/GetBoolFieldsResponse")]
        System.Threading.Tasks.Task<GetBoolFieldsResponse> GetBoolFieldsAsync(GetBoolFieldsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/CreateBoolDataField", ReplyAction="http://tempuri.org/IBIM_WCF/CreateBoolDataFieldResponse")]
        CreateBoolDataFieldResponse CreateBoolDataField(CreateBoolDataFieldRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/CreateBoolDataField", ReplyAction="http://tempuri.org/IBIM_WCF/CreateBoolDataFieldResponse")]
        System.Threading.Tasks.Task<CreateBoolDataFieldResponse> CreateBoolDataFieldAsync(CreateBoolDataFieldRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/InsertDateProperty", ReplyAction="http://tempuri.org/IBIM_WCF/InsertDatePropertyResponse")]
        InsertDatePropertyResponse InsertDateProperty(InsertDatePropertyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/InsertDateProperty", ReplyAction="http://tempuri.org/IBIM_WCF/InsertDatePropertyResponse")]
        System.Threading.Tasks.Task<InsertDatePropertyResponse> InsertDatePropertyAsync(InsertDatePropertyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/DeleteDateProperty", ReplyAction="http://tempuri.org/IBIM_WCF/DeleteDatePropertyResponse")]
        DeleteDatePropertyResponse DeleteDateProperty(DeleteDatePropertyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/DeleteDateProperty", ReplyAction="http://tempuri.org/IBIM_WCF/DeleteDatePropertyResponse")]
        System.Threading.Tasks.Task<DeleteDatePropertyResponse> DeleteDatePropertyAsync(DeleteDatePropertyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/DeleteSpecificDateProperty", ReplyAction="http://tempuri.org/IBIM_WCF/DeleteSpecificDatePropertyResponse")]
        DeleteSpecificDatePropertyResponse DeleteSpecificDateProperty(DeleteSpecificDatePropertyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/DeleteSpecificDateProperty", ReplyAction="http://tempuri.org/IBIM_WCF/DeleteSpecificDatePropertyResponse")]
        System.Threading.Tasks.Task<DeleteSpecificDatePropertyResponse> DeleteSpecificDatePropertyAsync(DeleteSpecificDatePropertyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/GetLastDateProperty", ReplyAction="http://tempuri.org/IBIM_WCF/GetLastDatePropertyResponse")]
        GetLastDatePropertyResponse GetLastDateProperty(GetLastDatePropertyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/GetLastDateProperty", ReplyAction="http://tempuri.org/IBIM_WCF/GetLastDatePropertyResponse")]
        System.Threading.Tasks.Task<GetLastDatePropertyResponse> GetLastDatePropertyAsync(GetLastDatePropertyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/GetDateProperties", ReplyAction="http://tempuri.org/IBIM_WCF/GetDatePropertiesResponse")]
        GetDatePropertiesResponse GetDateProperties(GetDatePropertiesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/GetDateProperties", ReplyAction="http://tempuri.org/IBIM_WCF/GetDatePropertiesResponse")]
        System.Threading.Tasks.Task<GetDatePropertiesResponse> GetDatePropertiesAsync(GetDatePropertiesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/GetSpecificDateProperty", ReplyAction="http://tempuri.org/IBIM_WCF/GetSpecificDatePropertyResponse")]
        GetSpecificDatePropertyResponse GetSpecificDateProperty(GetSpecificDatePropertyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/GetSpecificDateProperty", ReplyAction="http://tempuri.org/IBIM_WCF/GetSpecificDatePropertyResponse")]
        System.Threading.Tasks.Task<GetSpecificDatePropertyResponse> GetSpecificDatePropertyAsync(GetSpecificDatePropertyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/UpdateSpecificDateProperty", ReplyAction="http://tempuri.org/IBIM_WCF/UpdateSpecificDatePropertyResponse")]
        UpdateSpecificDatePropertyResponse UpdateSpecificDateProperty(UpdateSpecificDatePropertyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/UpdateSpecificDateProperty", ReplyAction="http://tempuri.org/IBIM_WCF/UpdateSpecificDatePropertyResponse")]
        System.Threading.Tasks.Task<UpdateSpecificDatePropertyResponse> UpdateSpecificDatePropertyAsync(UpdateSpecificDatePropertyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/GetDateFields", ReplyAction="http://tempuri.org/IBIM_WCF/GetDateFieldsResponse")]
        GetDateFieldsResponse GetDateFields(GetDateFieldsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/GetDateFields", ReplyAction="http://tempuri.org/IBIM_WCF/GetDateFieldsResponse")]
        System.Threading.Tasks.Task<GetDateFieldsResponse> GetDateFieldsAsync(GetDateFieldsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/CreateDateDataField", ReplyAction="http://tempuri.org/IBIM_WCF/CreateDateDataFieldResponse")]
        CreateDateDataFieldResponse CreateDateDataField(CreateDateDataFieldRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/CreateDateDataField", ReplyAction="http://tempuri.org/IBIM_WCF/CreateDateDataFieldResponse")]
        System.Threading.Tasks.Task<CreateDateDataFieldResponse> CreateDateDataFieldAsync(CreateDateDataFieldRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/InsertByteProperty", ReplyAction="http://tempuri.org/IBIM_WCF/InsertBytePropertyResponse")]
        InsertBytePropertyResponse InsertByteProperty(InsertBytePropertyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/InsertByteProperty", ReplyAction="http://tempuri.org/IBIM_WCF/InsertBytePropertyResponse")]
        System.Threading.Tasks.Task<InsertBytePropertyResponse> InsertBytePropertyAsync(InsertBytePropertyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/DeleteByteProperty", ReplyAction="http://tempuri.org/IBIM_WCF/DeleteBytePropertyResponse")]
        DeleteBytePropertyResponse DeleteByteProperty(DeleteBytePropertyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/DeleteByteProperty", ReplyAction="http://tempuri.org/IBIM_WCF/DeleteBytePropertyResponse")]
        System.Threading.Tasks.Task<DeleteBytePropertyResponse> DeleteBytePropertyAsync(DeleteBytePropertyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/DeleteSpecificByteProperty", ReplyAction="http://tempuri.org/IBIM_WCF/DeleteSpecificBytePropertyResponse")]
        DeleteSpecificBytePropertyResponse DeleteSpecificByteProperty(DeleteSpecificBytePropertyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/DeleteSpecificByteProperty", ReplyAction="http://tempuri.org/IBIM_WCF/DeleteSpecificBytePropertyResponse")]
        System.Threading.Tasks.Task<DeleteSpecificBytePropertyResponse> DeleteSpecificBytePropertyAsync(DeleteSpecificBytePropertyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/GetLastByteProperty", ReplyAction="http://tempuri.org/IBIM_WCF/GetLastBytePropertyResponse")]
        GetLastBytePropertyResponse GetLastByteProperty(GetLastBytePropertyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/GetLastByteProperty", ReplyAction="http://tempuri.org/IBIM_WCF/GetLastBytePropertyResponse")]
        System.Threading.Tasks.Task<GetLastBytePropertyResponse> GetLastBytePropertyAsync(GetLastBytePropertyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/GetByteProperties", ReplyAction="http://tempuri.org/IBIM_WCF/GetBytePropertiesResponse")]
        GetBytePropertiesResponse GetByteProperties(GetBytePropertiesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/GetByteProperties", ReplyAction="http://tempuri.org/IBIM_WCF/GetBytePropertiesResponse")]
        System.Threading.Tasks.Task<GetBytePropertiesResponse> GetBytePropertiesAsync(GetBytePropertiesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/GetConnectedByteProperties", ReplyAction="http://tempuri.org/IBIM_WCF/GetConnectedBytePropertiesResponse")]
        GetConnectedBytePropertiesResponse GetConnectedByteProperties(GetConnectedBytePropertiesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/GetConnectedByteProperties", ReplyAction="http://tempuri.org/IBIM_WCF/GetConnectedBytePropertiesResponse")]
        System.Threading.Tasks.Task<GetConnectedBytePropertiesResponse> GetConnectedBytePropertiesAsync(GetConnectedBytePropertiesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/GetSpecificByteProperty", ReplyAction="http://tempuri.org/IBIM_WCF/GetSpecificBytePropertyResponse")]
        GetSpecificBytePropertyResponse GetSpecificByteProperty(GetSpecificBytePropertyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/GetSpecificByteProperty", ReplyAction="http://tempuri.org/IBIM_WCF/GetSpecificBytePropertyResponse")]
        System.Threading.Tasks.Task<GetSpecificBytePropertyResponse> GetSpecificBytePropertyAsync(GetSpecificBytePropertyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/UpdateSpecificByteProperty", ReplyAction="http://tempuri.org/IBIM_WCF/UpdateSpecificBytePropertyResponse")]
        UpdateSpecificBytePropertyResponse UpdateSpecificByteProperty(UpdateSpecificBytePropertyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/UpdateSpecificByteProperty", ReplyAction="http://tempuri.org/IBIM_WCF/UpdateSpecificBytePropertyResponse")]
        System.Threading.Tasks.Task<UpdateSpecificBytePropertyResponse> UpdateSpecificBytePropertyAsync(UpdateSpecificBytePropertyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/GetByteFields", ReplyAction="http://tempuri.org/IBIM_WCF/GetByteFieldsResponse")]
        GetByteFieldsResponse GetByteFields(GetByteFieldsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/GetByteFields", ReplyAction="http://tempuri.org/IBIM_WCF/GetByteFieldsResponse")]
        System.Threading.Tasks.Task<GetByteFieldsResponse> GetByteFieldsAsync(GetByteFieldsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/CreateByteDataField", ReplyAction="http://tempuri.org/IBIM_WCF/CreateByteDataFieldResponse")]
        CreateByteDataFieldResponse CreateByteDataField(CreateByteDataFieldRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/CreateByteDataField", ReplyAction="http://tempuri.org/IBIM_WCF/CreateByteDataFieldResponse")]
        System.Threading.Tasks.Task<CreateByteDataFieldResponse> CreateByteDataFieldAsync(CreateByteDataFieldRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/GetNewModelNumber", ReplyAction="http://tempuri.org/IBIM_WCF/GetNewModelNumberResponse")]
        string GetNewModelNumber();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/GetNewModelNumber", ReplyAction="http://tempuri.org/IBIM_WCF/GetNewModelNumberResponse")]
        System.Threading.Tasks.Task<string> GetNewModelNumberAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/InsertDecimalProperty", ReplyAction="http://tempuri.org/IBIM_WCF/InsertDecimalPropertyResponse")]
        InsertDecimalPropertyResponse InsertDecimalProperty(InsertDecimalPropertyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/InsertDecimalProperty", ReplyAction="http://tempuri.org/IBIM_WCF/InsertDecimalPropertyResponse")]
        System.Threading.Tasks.Task<InsertDecimalPropertyResponse> InsertDecimalPropertyAsync(InsertDecimalPropertyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/DeleteDecimalProperty", ReplyAction="http://tempuri.org/IBIM_WCF/DeleteDecimalPropertyResponse")]
        DeleteDecimalPropertyResponse DeleteDecimalProperty(DeleteDecimalPropertyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/DeleteDecimalProperty", ReplyAction="http://tempuri.org/IBIM_WCF/DeleteDecimalPropertyResponse")]
        System.Threading.Tasks.Task<DeleteDecimalPropertyResponse> DeleteDecimalPropertyAsync(DeleteDecimalPropertyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/DeleteSpecificDecimalProperty", ReplyAction="http://tempuri.org/IBIM_WCF/DeleteSpecificDecimalPropertyResponse")]
        DeleteSpecificDecimalPropertyResponse DeleteSpecificDecimalProperty(DeleteSpecificDecimalPropertyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/DeleteSpecificDecimalProperty", ReplyAction="http://tempuri.org/IBIM_WCF/DeleteSpecificDecimalPropertyResponse")]
        System.Threading.Tasks.Task<DeleteSpecificDecimalPropertyResponse> DeleteSpecificDecimalPropertyAsync(DeleteSpecificDecimalPropertyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/GetLastDecimalProperty", ReplyAction="http://tempuri.org/IBIM_WCF/GetLastDecimalPropertyResponse")]
        GetLastDecimalPropertyResponse GetLastDecimalProperty(GetLastDecimalPropertyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/GetLastDecimalProperty", ReplyAction="http://tempuri.org/IBIM_WCF/GetLastDecimalPropertyResponse")]
        System.Threading.Tasks.Task<GetLastDecimalPropertyResponse> GetLastDecimalPropertyAsync(GetLastDecimalPropertyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/GetDecimalProperties", ReplyAction="http://tempuri.org/IBIM_WCF/GetDecimalPropertiesResponse")]
        GetDecimalPropertiesResponse GetDecimalProperties(GetDecimalPropertiesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/GetDecimalProperties", ReplyAction="http://tempuri.org/IBIM_WCF/GetDecimalPropertiesResponse")]
        System.Threading.Tasks.Task<GetDecimalPropertiesResponse> GetDecimalPropertiesAsync(GetDecimalPropertiesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/GetSpecificDecimalProperty", ReplyAction="http://tempuri.org/IBIM_WCF/GetSpecificDecimalPropertyResponse")]
        GetSpecificDecimalPropertyResponse GetSpecificDecimalProperty(GetSpecificDecimalPropertyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/GetSpecificDecimalProperty", ReplyAction="http://tempuri.org/IBIM_WCF/GetSpecificDecimalPropertyResponse")]
        System.Threading.Tasks.Task<GetSpecificDecimalPropertyResponse> GetSpecificDecimalPropertyAsync(GetSpecificDecimalPropertyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/UpdateSpecificDecimalProperty", ReplyAction="http://tempuri.org/IBIM_WCF/UpdateSpecificDecimalPropertyResponse")]
        UpdateSpecificDecimalPropertyResponse UpdateSpecificDecimalProperty(UpdateSpecificDecimalPropertyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/UpdateSpecificDecimalProperty", ReplyAction="http://tempuri.org/IBIM_WCF/UpdateSpecificDecimalPropertyResponse")]
        System.Threading.Tasks.Task<UpdateSpecificDecimalPropertyResponse> UpdateSpecificDecimalPropertyAsync(UpdateSpecificDecimalPropertyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/GetDecimalFields", ReplyAction="http://tempuri.org/IBIM_WCF/GetDecimalFieldsResponse")]
        GetDecimalFieldsResponse GetDecimalFields(GetDecimalFieldsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/GetDecimalFields", ReplyAction="http://tempuri.org/IBIM_WCF/GetDecimalFieldsResponse")]
        System.Threading.Tasks.Task<GetDecimalFieldsResponse> GetDecimalFieldsAsync(GetDecimalFieldsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/CreateDecimalDataField", ReplyAction="http://tempuri.org/IBIM_WCF/CreateDecimalDataFieldResponse")]
        CreateDecimalDataFieldResponse CreateDecimalDataField(CreateDecimalDataFieldRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/CreateDecimalDataField", ReplyAction="http://tempuri.org/IBIM_WCF/CreateDecimalDataFieldResponse")]
        System.Threading.Tasks.Task<CreateDecimalDataFieldResponse> CreateDecimalDataFieldAsync(CreateDecimalDataFieldRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/InsertStreamProperty", ReplyAction="http://tempuri.org/IBIM_WCF/InsertStreamPropertyResponse")]
        InsertStreamPropertyResponse InsertStreamProperty(InsertStreamPropertyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/InsertStreamProperty", ReplyAction="http://tempuri.org/IBIM_WCF/InsertStreamPropertyResponse")]
        System.Threading.Tasks.Task<InsertStreamPropertyResponse> InsertStreamPropertyAsync(InsertStreamPropertyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/DeleteStreamProperty", ReplyAction="http://tempuri.org/IBIM_WCF/DeleteStreamPropertyResponse")]
        DeleteStreamPropertyResponse DeleteStreamProperty(DeleteStreamPropertyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/DeleteStreamProperty", ReplyAction="http://tempuri.org/IBIM_WCF/DeleteStreamPropertyResponse")]
        System.Threading.Tasks.Task<DeleteStreamPropertyResponse> DeleteStreamPropertyAsync(DeleteStreamPropertyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/DeleteSpecificStreamProperty", ReplyAction="http://tempuri.org/IBIM_WCF/DeleteSpecificStreamPropertyResponse")]
        DeleteSpecificStreamPropertyResponse DeleteSpecificStreamProperty(DeleteSpecificStreamPropertyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/DeleteSpecificStreamProperty", ReplyAction="http://tempuri.org/IBIM_WCF/DeleteSpecificStreamPropertyResponse")]
        System.Threading.Tasks.Task<DeleteSpecificStreamPropertyResponse> DeleteSpecificStreamPropertyAsync(DeleteSpecificStreamPropertyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/GetLastStreamProperty", ReplyAction="http://tempuri.org/IBIM_WCF/GetLastStreamPropertyResponse")]
        GetLastStreamPropertyResponse GetLastStreamProperty(GetLastStreamPropertyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/GetLastStreamProperty", ReplyAction="http://tempuri.org/IBIM_WCF/GetLastStreamPropertyResponse")]
        System.Threading.Tasks.Task<GetLastStreamPropertyResponse> GetLastStreamPropertyAsync(GetLastStreamPropertyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/GetStreamProperties", ReplyAction="http://tempuri.org/IBIM_WCF/GetStreamPropertiesResponse")]
        GetStreamPropertiesResponse GetStreamProperties(GetStreamPropertiesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/GetStreamProperties", ReplyAction="http://tempuri.org/IBIM_WCF/GetStreamPropertiesResponse")]
        System.Threading.Tasks.Task<GetStreamPropertiesResponse> GetStreamPropertiesAsync(GetStreamPropertiesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/GetSpecificStreamProperty", ReplyAction="http://tempuri.org/IBIM_WCF/GetSpecificStreamPropertyResponse")]
        GetSpecificStreamPropertyResponse GetSpecificStreamProperty(GetSpecificStreamPropertyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/GetSpecificStreamProperty", ReplyAction="http://tempuri.org/IBIM_WCF/GetSpecificStreamPropertyResponse")]
        System.Threading.Tasks.Task<GetSpecificStreamPropertyResponse> GetSpecificStreamPropertyAsync(GetSpecificStreamPropertyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/UpdateSpecificStreamProperty", ReplyAction="http://tempuri.org/IBIM_WCF/UpdateSpecificStreamPropertyResponse")]
        UpdateSpecificStreamPropertyResponse UpdateSpecificStreamProperty(UpdateSpecificStreamPropertyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/UpdateSpecificStreamProperty", ReplyAction="http://tempuri.org/IBIM_WCF/UpdateSpecificStreamPropertyResponse")]
        System.Threading.Tasks.Task<UpdateSpecificStreamPropertyResponse> UpdateSpecificStreamPropertyAsync(UpdateSpecificStreamPropertyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/GetStreamFields", ReplyAction="http://tempuri.org/IBIM_WCF/GetStreamFieldsResponse")]
        GetStreamFieldsResponse GetStreamFields(GetStreamFieldsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/GetStreamFields", ReplyAction="http://tempuri.org/IBIM_WCF/GetStreamFieldsResponse")]
        System.Threading.Tasks.Task<GetStreamFieldsResponse> GetStreamFieldsAsync(GetStreamFieldsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/CreateStreamDataField", ReplyAction="http://tempuri.org/IBIM_WCF/CreateStreamDataFieldResponse")]
        CreateStreamDataFieldResponse CreateStreamDataField(CreateStreamDataFieldRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/CreateStreamDataField", ReplyAction="http://tempuri.org/IBIM_WCF/CreateStreamDataFieldResponse")]
        System.Threading.Tasks.Task<CreateStreamDataFieldResponse> CreateStreamDataFieldAsync(CreateStreamDataFieldRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/InsertStringProperty", ReplyAction="http://tempuri.org/IBIM_WCF/InsertStringPropertyResponse")]
        InsertStringPropertyResponse InsertStringProperty(InsertStringPropertyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/InsertStringProperty", ReplyAction="http://tempuri.org/IBIM_WCF/InsertStringPropertyResponse")]
        System.Threading.Tasks.Task<InsertStringPropertyResponse> InsertStringPropertyAsync(InsertStringPropertyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/DeleteStringProperty", ReplyAction="http://tempuri.org/IBIM_WCF/DeleteStringPropertyResponse")]
        DeleteStringPropertyResponse DeleteStringProperty(DeleteStringPropertyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/DeleteStringProperty", ReplyAction="http://tempuri.org/IBIM_WCF/DeleteStringPropertyResponse")]
        System.Threading.Tasks.Task<DeleteStringPropertyResponse> DeleteStringPropertyAsync(DeleteStringPropertyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/DeleteSpecificStringProperty", ReplyAction="http://tempuri.org/IBIM_WCF/DeleteSpecificStringPropertyResponse")]
        DeleteSpecificStringPropertyResponse DeleteSpecificStringProperty(DeleteSpecificStringPropertyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/DeleteSpecificStringProperty", ReplyAction="http://tempuri.org/IBIM_WCF/DeleteSpecificStringPropertyResponse")]
        System.Threading.Tasks.Task<DeleteSpecificStringPropertyResponse> DeleteSpecificStringPropertyAsync(DeleteSpecificStringPropertyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/GetLastStringProperty", ReplyAction="http://tempuri.org/IBIM_WCF/GetLastStringPropertyResponse")]
        GetLastStringPropertyResponse GetLastStringProperty(GetLastStringPropertyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/GetLastStringProperty", ReplyAction="http://tempuri.org/IBIM_WCF/GetLastStringPropertyResponse")]
        System.Threading.Tasks.Task<GetLastStringPropertyResponse> GetLastStringPropertyAsync(GetLastStringPropertyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/GetStringProperties", ReplyAction="http://tempuri.org/IBIM_WCF/GetStringPropertiesResponse")]
        GetStringPropertiesResponse GetStringProperties(GetStringPropertiesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/GetStringProperties", ReplyAction="http://tempuri.org/IBIM_WCF/GetStringPropertiesResponse")]
        System.Threading.Tasks.Task<GetStringPropertiesResponse> GetStringPropertiesAsync(GetStringPropertiesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/GetSpecificStringProperty", ReplyAction="http://tempuri.org/IBIM_WCF/GetSpecificStringPropertyResponse")]
        GetSpecificStringPropertyResponse GetSpecificStringProperty(GetSpecificStringPropertyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/GetSpecificStringProperty", ReplyAction="http://tempuri.org/IBIM_WCF/GetSpecificStringPropertyResponse")]
        System.Threading.Tasks.Task<GetSpecificStringPropertyResponse> GetSpecificStringPropertyAsync(GetSpecificStringPropertyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/UpdateSpecificStringProperty", ReplyAction="http://tempuri.org/IBIM_WCF/UpdateSpecificStringPropertyResponse")]
        UpdateSpecificStringPropertyResponse UpdateSpecificStringProperty(UpdateSpecificStringPropertyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/UpdateSpecificStringProperty", ReplyAction="http://tempuri.org/IBIM_WCF/UpdateSpecificStringPropertyResponse")]
        System.Threading.Tasks.Task<UpdateSpecificStringPropertyResponse> UpdateSpecificStringPropertyAsync(UpdateSpecificStringPropertyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/GetStringFields", ReplyAction="http://tempuri.org/IBIM_WCF/GetStringFieldsResponse")]
        GetStringFieldsResponse GetStringFields(GetStringFieldsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/GetStringFields", ReplyAction="http://tempuri.org/IBIM_WCF/GetStringFieldsResponse")]
        System.Threading.Tasks.Task<GetStringFieldsResponse> GetStringFieldsAsync(GetStringFieldsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/CreateStringDataField", ReplyAction="http://tempuri.org/IBIM_WCF/CreateStringDataFieldResponse")]
        CreateStringDataFieldResponse CreateStringDataField(CreateStringDataFieldRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/CreateStringDataField", ReplyAction="http://tempuri.org/IBIM_WCF/CreateStringDataFieldResponse")]
        System.Threading.Tasks.Task<CreateStringDataFieldResponse> CreateStringDataFieldAsync(CreateStringDataFieldRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/InsertIntegerProperty", ReplyAction="http://tempuri.org/IBIM_WCF/InsertIntegerPropertyResponse")]
        InsertIntegerPropertyResponse InsertIntegerProperty(InsertIntegerPropertyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/InsertIntegerProperty", ReplyAction="http://tempuri.org/IBIM_WCF/InsertIntegerPropertyResponse")]
        System.Threading.Tasks.Task<InsertIntegerPropertyResponse> InsertIntegerPropertyAsync(InsertIntegerPropertyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/DeleteIntegerProperty", ReplyAction="http://tempuri.org/IBIM_WCF/DeleteIntegerPropertyResponse")]
        DeleteIntegerPropertyResponse DeleteIntegerProperty(DeleteIntegerPropertyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/DeleteIntegerProperty", ReplyAction="http://tempuri.org/IBIM_WCF/DeleteIntegerPropertyResponse")]
        System.Threading.Tasks.Task<DeleteIntegerPropertyResponse> DeleteIntegerPropertyAsync(DeleteIntegerPropertyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/DeleteSpecificIntegerProperty", ReplyAction="http://tempuri.org/IBIM_WCF/DeleteSpecificIntegerPropertyResponse")]
        DeleteSpecificIntegerPropertyResponse DeleteSpecificIntegerProperty(DeleteSpecificIntegerPropertyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/DeleteSpecificIntegerProperty", ReplyAction="http://tempuri.org/IBIM_WCF/DeleteSpecificIntegerPropertyResponse")]
        System.Threading.Tasks.Task<DeleteSpecificIntegerPropertyResponse> DeleteSpecificIntegerPropertyAsync(DeleteSpecificIntegerPropertyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/GetLastIntegerProperty", ReplyAction="http://tempuri.org/IBIM_WCF/GetLastIntegerPropertyResponse")]
        GetLastIntegerPropertyResponse GetLastIntegerProperty(GetLastIntegerPropertyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/GetLastIntegerProperty", ReplyAction="http://tempuri.org/IBIM_WCF/GetLastIntegerPropertyResponse")]
        System.Threading.Tasks.Task<GetLastIntegerPropertyResponse> GetLastIntegerPropertyAsync(GetLastIntegerPropertyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/GetIntegerProperties", ReplyAction="http://tempuri.org/IBIM_WCF/GetIntegerPropertiesResponse")]
        GetIntegerPropertiesResponse GetIntegerProperties(GetIntegerPropertiesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/GetIntegerProperties", ReplyAction="http://tempuri.org/IBIM_WCF/GetIntegerPropertiesResponse")]
        System.Threading.Tasks.Task<GetIntegerPropertiesResponse> GetIntegerPropertiesAsync(GetIntegerPropertiesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/GetSpecificIntegerProperty", ReplyAction="http://tempuri.org/IBIM_WCF/GetSpecificIntegerPropertyResponse")]
        GetSpecificIntegerPropertyResponse GetSpecificIntegerProperty(GetSpecificIntegerPropertyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/GetSpecificIntegerProperty", ReplyAction="http://tempuri.org/IBIM_WCF/GetSpecificIntegerPropertyResponse")]
        System.Threading.Tasks.Task<GetSpecificIntegerPropertyResponse> GetSpecificIntegerPropertyAsync(GetSpecificIntegerPropertyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/UpdateSpecificIntegerProperty", ReplyAction="http://tempuri.org/IBIM_WCF/UpdateSpecificIntegerPropertyResponse")]
        UpdateSpecificIntegerPropertyResponse UpdateSpecificIntegerProperty(UpdateSpecificIntegerPropertyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/UpdateSpecificIntegerProperty", ReplyAction="http://tempuri.org/IBIM_WCF/UpdateSpecificIntegerPropertyResponse")]
        System.Threading.Tasks.Task<UpdateSpecificIntegerPropertyResponse> UpdateSpecificIntegerPropertyAsync(UpdateSpecificIntegerPropertyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/GetIntegerFields", ReplyAction="http://tempuri.org/IBIM_WCF/GetIntegerFieldsResponse")]
        GetIntegerFieldsResponse GetIntegerFields(GetIntegerFieldsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/GetIntegerFields", ReplyAction="http://tempuri.org/IBIM_WCF/GetIntegerFieldsResponse")]
        System.Threading.Tasks.Task<GetIntegerFieldsResponse> GetIntegerFieldsAsync(GetIntegerFieldsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/CreateIntegerDataField", ReplyAction="http://tempuri.org/IBIM_WCF/CreateIntegerDataFieldResponse")]
        CreateIntegerDataFieldResponse CreateIntegerDataField(CreateIntegerDataFieldRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/CreateIntegerDataField", ReplyAction="http://tempuri.org/IBIM_WCF/CreateIntegerDataFieldResponse")]
        System.Threading.Tasks.Task<CreateIntegerDataFieldResponse> CreateIntegerDataFieldAsync(CreateIntegerDataFieldRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/GetFieldsInGroup", ReplyAction="http://tempuri.org/IBIM_WCF/GetFieldsInGroupResponse")]
        GetFieldsInGroupResponse GetFieldsInGroup(GetFieldsInGroupRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/GetFieldsInGroup", ReplyAction="http://tempuri.org/IBIM_WCF/GetFieldsInGroupResponse")]
        System.Threading.Tasks.Task<GetFieldsInGroupResponse> GetFieldsInGroupAsync(GetFieldsInGroupRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/GetAllFields", ReplyAction="http://tempuri.org/IBIM_WCF/GetAllFieldsResponse")]
        GetAllFieldsResponse GetAllFields(GetAllFieldsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBIM_WCF/GetAllFields", ReplyAction="http://tempuri.org/IBIM_WCF/GetAllFieldsResponse")]
        System.Threading.Tasks.Task<GetAllFieldsResponse> GetAllFieldsAsync(GetAllFieldsRequest request);
    }
}
