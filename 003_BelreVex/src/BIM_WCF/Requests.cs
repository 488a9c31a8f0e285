namespace BelreVex.BIM_WCF {
    // Pieces of the generated BIM_WCF client that the other slices name. No member of the two data
    // contracts is read anywhere, and nothing builds a request, so they carry no members.
    [System.Runtime.Serialization.DataContractAttribute(Name="DataFieldGroups", Namespace="http://schemas.datacontract.org/2004/07/BIM_WCF")]
    public partial class DataFieldGroups { }

    [System.Runtime.Serialization.DataContractAttribute(Name="DataFields", Namespace="http://schemas.datacontract.org/2004/07/BIM_WCF")]
    public partial class DataFields { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="AddFieldToFieldGroup", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class AddFieldToFieldGroupRequest { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateBoolDataField", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class CreateBoolDataFieldRequest { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateByteDataField", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class CreateByteDataFieldRequest { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateDataFieldGroup", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class CreateDataFieldGroupRequest { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateDateDataField", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class CreateDateDataFieldRequest { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateDecimalDataField", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class CreateDecimalDataFieldRequest { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateIntegerDataField", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class CreateIntegerDataFieldRequest { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateStreamDataField", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class CreateStreamDataFieldRequest { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateStringDataField", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class CreateStringDataFieldRequest { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="DataFieldGroupExists", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class DataFieldGroupExistsRequest { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="DeleteBoolProperty", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class DeleteBoolPropertyRequest { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="DeleteByteProperty", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class DeleteBytePropertyRequest { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="DeleteDateProperty", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class DeleteDatePropertyRequest { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="DeleteDecimalProperty", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class DeleteDecimalPropertyRequest { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="DeleteIntegerProperty", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class DeleteIntegerPropertyRequest { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="DeleteSpecificBoolProperty", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class DeleteSpecificBoolPropertyRequest { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="DeleteSpecificByteProperty", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class DeleteSpecificBytePropertyRequest { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="DeleteSpecificDateProperty", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class DeleteSpecificDatePropertyRequest { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="DeleteSpecificDecimalProperty", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class DeleteSpecificDecimalPropertyRequest { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="DeleteSpecificIntegerProperty", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class DeleteSpecificIntegerPropertyRequest { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="DeleteSpecificStreamProperty", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class DeleteSpecificStreamPropertyRequest { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="DeleteSpecificStringProperty", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class DeleteSpecificStringPropertyRequest { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="DeleteStreamProperty", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class DeleteStreamPropertyRequest { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="DeleteStringProperty", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class DeleteStringPropertyRequest { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAllFields", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetAllFieldsRequest { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetBoolFields", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetBoolFieldsRequest { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetBoolProperties", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetBoolPropertiesRequest { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetByteFields", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetByteFieldsRequest { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetByteProperties", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetBytePropertiesRequest { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetConnectedByteProperties", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetConnectedBytePropertiesRequest { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetDateFields", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetDateFieldsRequest { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetDateProperties", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetDatePropertiesRequest { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetDecimalFields", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetDecimalFieldsRequest { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetDecimalProperties", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetDecimalPropertiesRequest { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetFieldGroups", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetFieldGroupsRequest { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetFieldsInGroup", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetFieldsInGroupRequest { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetIntegerFields", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetIntegerFieldsRequest { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetIntegerProperties", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetIntegerPropertiesRequest { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetLastBoolProperty", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetLastBoolPropertyRequest { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetLastByteProperty", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetLastBytePropertyRequest { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetLastDateProperty", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetLastDatePropertyRequest { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetLastDecimalProperty", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetLastDecimalPropertyRequest { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetLastIntegerProperty", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetLastIntegerPropertyRequest { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetLastStreamProperty", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetLastStreamPropertyRequest { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetLastStringProperty", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetLastStringPropertyRequest { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetSpecificBoolProperty", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetSpecificBoolPropertyRequest { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetSpecificByteProperty", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetSpecificBytePropertyRequest { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetSpecificDateProperty", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetSpecificDatePropertyRequest { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetSpecificDecimalProperty", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetSpecificDecimalPropertyRequest { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetSpecificIntegerProperty", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetSpecificIntegerPropertyRequest { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetSpecificStreamProperty", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetSpecificStreamPropertyRequest { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetSpecificStringProperty", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetSpecificStringPropertyRequest { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetStreamFields", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetStreamFieldsRequest { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetStreamProperties", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetStreamPropertiesRequest { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetStringFields", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetStringFieldsRequest { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetStringProperties", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetStringPropertiesRequest { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="InsertBoolProperty", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class InsertBoolPropertyRequest { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="InsertByteProperty", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class InsertBytePropertyRequest { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="InsertDateProperty", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class InsertDatePropertyRequest { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="InsertDecimalProperty", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class InsertDecimalPropertyRequest { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="InsertIntegerProperty", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class InsertIntegerPropertyRequest { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="InsertStreamProperty", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class InsertStreamPropertyRequest { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="InsertStringProperty", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class InsertStringPropertyRequest { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="UpdateSpecificBoolProperty", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class UpdateSpecificBoolPropertyRequest { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="UpdateSpecificByteProperty", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class UpdateSpecificBytePropertyRequest { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="UpdateSpecificDateProperty", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class UpdateSpecificDatePropertyRequest { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="UpdateSpecificDecimalProperty", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class UpdateSpecificDecimalPropertyRequest { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="UpdateSpecificIntegerProperty", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class UpdateSpecificIntegerPropertyRequest { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="UpdateSpecificStreamProperty", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class UpdateSpecificStreamPropertyRequest { }

    [System.ServiceModel.MessageContractAttribute(WrapperName="UpdateSpecificStringProperty", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class UpdateSpecificStringPropertyRequest { }

}
