using System.ServiceModel;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace BwWrapper.dk.valnetix.ws
{
    internal static class ControllerNs
    {
        internal const string Uri = "http://ws.valnetix.dk/";
        internal const string Action = Uri + "Controller/";
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [ServiceContract(Namespace = ControllerNs.Uri, ConfigurationName = "dk.valnetix.ws.Controller")]
    public interface Controller
    {
        [OperationContract(Action = ControllerNs.Action + "deleteFileRequest", ReplyAction = ControllerNs.Action + "deleteFileResponse"), XmlSerializerFormat(SupportFaults = true)]
        deleteFileResponse1 deleteFile(deleteFile1 request);
        [OperationContract(Action = ControllerNs.Action + "getFileDirectoryRequest", ReplyAction = ControllerNs.Action + "getFileDirectoryResponse"), XmlSerializerFormat(SupportFaults = true)]
        getFileDirectoryResponse1 getFileDirectory(getFileDirectory1 request);
        [OperationContract(Action = ControllerNs.Action + "getDirectoriesContentRequest", ReplyAction = ControllerNs.Action + "getDirectoriesContentResponse"), XmlSerializerFormat(SupportFaults = true)]
        getDirectoriesContentResponse1 getDirectoriesContent(getDirectoriesContent1 request);
        [OperationContract(Action = ControllerNs.Action + "getFileWithPreviewRequest", ReplyAction = ControllerNs.Action + "getFileWithPreviewResponse"), XmlSerializerFormat(SupportFaults = true)]
        getFileWithPreviewResponse1 getFileWithPreview(getFileWithPreview1 request);
        [OperationContract(Action = ControllerNs.Action + "ccpGetCaseDataRequest", ReplyAction = ControllerNs.Action + "ccpGetCaseDataResponse"), XmlSerializerFormat(SupportFaults = true)]
        ccpGetCaseDataResponse ccpGetCaseData(ccpGetCaseData1 request);
        [OperationContract(Action = ControllerNs.Action + "getXrefsRequest", ReplyAction = ControllerNs.Action + "getXrefsResponse"), XmlSerializerFormat(SupportFaults = true)]
        getXrefsResponse getXrefs(getXrefs1 request);
        [OperationContract(Action = ControllerNs.Action + "ccpAddInvoiceAttachmentRequest", ReplyAction = ControllerNs.Action + "ccpAddInvoiceAttachmentResponse"), XmlSerializerFormat(SupportFaults = true)]
        ccpAddInvoiceAttachmentResponse1 ccpAddInvoiceAttachment(ccpAddInvoiceAttachment1 request);
        [OperationContract(Action = ControllerNs.Action + "saveFilesRequest", ReplyAction = ControllerNs.Action + "saveFilesResponse"), XmlSerializerFormat(SupportFaults = true)]
        saveFilesResponse1 saveFiles(saveFiles1 request);
        [OperationContract(Action = ControllerNs.Action + "setMetadataRequest", ReplyAction = ControllerNs.Action + "setMetadataResponse"), XmlSerializerFormat(SupportFaults = true)]
        setMetadataResponse1 setMetadata(setMetadata1 request);
        [OperationContract(Action = ControllerNs.Action + "ccpGetInvoicesRequest", ReplyAction = ControllerNs.Action + "ccpGetInvoicesResponse"), XmlSerializerFormat(SupportFaults = true)]
        ccpGetInvoicesResponse ccpGetInvoices(ccpGetInvoices1 request);
        [OperationContract(Action = ControllerNs.Action + "getFilesFromDirectoryRequest", ReplyAction = ControllerNs.Action + "getFilesFromDirectoryResponse"), XmlSerializerFormat(SupportFaults = true)]
        getFilesFromDirectoryResponse getFilesFromDirectory(getFilesFromDirectory1 request);
        [OperationContract(Action = ControllerNs.Action + "getSubDirectoriesRequest", ReplyAction = ControllerNs.Action + "getSubDirectoriesResponse"), XmlSerializerFormat(SupportFaults = true)]
        getSubDirectoriesResponse getSubDirectories(getSubDirectories1 request);
        [OperationContract(Action = ControllerNs.Action + "getDocListingFilesRequest", ReplyAction = ControllerNs.Action + "getDocListingFilesResponse"), XmlSerializerFormat(SupportFaults = true)]
        getDocListingFilesResponse getDocListingFiles(getDocListingFiles1 request);
        [OperationContract(Action = ControllerNs.Action + "getUserDataRequest", ReplyAction = ControllerNs.Action + "getUserDataResponse"), XmlSerializerFormat(SupportFaults = true)]
        getUserDataResponse1 getUserData(getUserData1 request);
        [OperationContract(Action = ControllerNs.Action + "authenticateCoreFMKeyRequest", ReplyAction = ControllerNs.Action + "authenticateCoreFMKeyResponse"), XmlSerializerFormat(SupportFaults = true)]
        authenticateCoreFMKeyResponse1 authenticateCoreFMKey(authenticateCoreFMKey1 request);
        [OperationContract(Action = ControllerNs.Action + "getFileVersionRequest", ReplyAction = ControllerNs.Action + "getFileVersionResponse"), XmlSerializerFormat(SupportFaults = true)]
        getFileVersionResponse1 getFileVersion(getFileVersion1 request);
        [OperationContract(Action = ControllerNs.Action + "getHierarchyRequest", ReplyAction = ControllerNs.Action + "getHierarchyResponse"), XmlSerializerFormat(SupportFaults = true)]
        getHierarchyResponse getHierarchy(getHierarchy1 request);
        [OperationContract(Action = ControllerNs.Action + "getTopDirectoryRequest", ReplyAction = ControllerNs.Action + "getTopDirectoryResponse"), XmlSerializerFormat(SupportFaults = true)]
        getTopDirectoryResponse1 getTopDirectory(getTopDirectory1 request);
        [OperationContract(Action = ControllerNs.Action + "publishNewFileRequest", ReplyAction = ControllerNs.Action + "publishNewFileResponse"), XmlSerializerFormat(SupportFaults = true)]
        publishNewFileResponse1 publishNewFile(publishNewFile1 request);
        [OperationContract(Action = ControllerNs.Action + "authenticateRequest", ReplyAction = ControllerNs.Action + "authenticateResponse"), XmlSerializerFormat(SupportFaults = true)]
        authenticateResponse1 authenticate(authenticate1 request);
        [OperationContract(Action = ControllerNs.Action + "getFileUploaderNameRequest", ReplyAction = ControllerNs.Action + "getFileUploaderNameResponse"), XmlSerializerFormat(SupportFaults = true)]
        getFileUploaderNameResponse1 getFileUploaderName(getFileUploaderName1 request);
        [OperationContract(Action = ControllerNs.Action + "ccpGetInvoiceRequest", ReplyAction = ControllerNs.Action + "ccpGetInvoiceResponse"), XmlSerializerFormat(SupportFaults = true)]
        ccpGetInvoiceResponse1 ccpGetInvoice(ccpGetInvoice1 request);
        [OperationContract(Action = ControllerNs.Action + "ccpCreateInvoiceRequest", ReplyAction = ControllerNs.Action + "ccpCreateInvoiceResponse"), XmlSerializerFormat(SupportFaults = true)]
        ccpCreateInvoiceResponse1 ccpCreateInvoice(ccpCreateInvoice1 request);
        [OperationContract(Action = ControllerNs.Action + "getDocListingFileRequest", ReplyAction = ControllerNs.Action + "getDocListingFileResponse"), XmlSerializerFormat(SupportFaults = true)]
        getDocListingFileResponse1 getDocListingFile(getDocListingFile1 request);
        [OperationContract(Action = ControllerNs.Action + "getUserLanguageRequest", ReplyAction = ControllerNs.Action + "getUserLanguageResponse"), XmlSerializerFormat(SupportFaults = true)]
        getUserLanguageResponse1 getUserLanguage(getUserLanguage1 request);
        [OperationContract(Action = ControllerNs.Action + "setDirectoryRequest", ReplyAction = ControllerNs.Action + "setDirectoryResponse"), XmlSerializerFormat(SupportFaults = true)]
        setDirectoryResponse1 setDirectory(setDirectory1 request);
        [OperationContract(Action = ControllerNs.Action + "getDistributionListFilesRequest", ReplyAction = ControllerNs.Action + "getDistributionListFilesResponse"), XmlSerializerFormat(SupportFaults = true)]
        getDistributionListFilesResponse getDistributionListFiles(getDistributionListFiles1 request);
        [OperationContract(Action = ControllerNs.Action + "searchDirsRequest", ReplyAction = ControllerNs.Action + "searchDirsResponse"), XmlSerializerFormat(SupportFaults = true)]
        searchDirsResponse searchDirs(searchDirs1 request);
        [OperationContract(Action = ControllerNs.Action + "ccpDeleteInvoiceRequest", ReplyAction = ControllerNs.Action + "ccpDeleteInvoiceResponse"), XmlSerializerFormat(SupportFaults = true)]
        ccpDeleteInvoiceResponse1 ccpDeleteInvoice(ccpDeleteInvoice1 request);
        [OperationContract(Action = ControllerNs.Action + "searchFilesRequest", ReplyAction = ControllerNs.Action + "searchFilesResponse"), XmlSerializerFormat(SupportFaults = true)]
        searchFilesResponse searchFiles(searchFiles1 request);
        [OperationContract(Action = ControllerNs.Action + "moveDirectoryRequest", ReplyAction = ControllerNs.Action + "moveDirectoryResponse"), XmlSerializerFormat(SupportFaults = true)]
        moveDirectoryResponse1 moveDirectory(moveDirectory1 request);
        [OperationContract(Action = ControllerNs.Action + "updateDirectoryRequest", ReplyAction = ControllerNs.Action + "updateDirectoryResponse"), XmlSerializerFormat(SupportFaults = true)]
        updateDirectoryResponse1 updateDirectory(updateDirectory1 request);
        [OperationContract(Action = ControllerNs.Action + "setFileLockedRequest", ReplyAction = ControllerNs.Action + "setFileLockedResponse"), XmlSerializerFormat(SupportFaults = true)]
        setFileLockedResponse1 setFileLocked(setFileLocked1 request);
        [OperationContract(Action = ControllerNs.Action + "getMetadataRequest", ReplyAction = ControllerNs.Action + "getMetadataResponse"), XmlSerializerFormat(SupportFaults = true)]
        getMetadataResponse1 getMetadata(getMetadata1 request);
        [OperationContract(Action = ControllerNs.Action + "getProjectsRequest", ReplyAction = ControllerNs.Action + "getProjectsResponse"), XmlSerializerFormat(SupportFaults = true)]
        getProjectsResponse getProjects(getProjects1 request);
        [OperationContract(Action = ControllerNs.Action + "makeDirectoryRequest", ReplyAction = ControllerNs.Action + "makeDirectoryResponse"), XmlSerializerFormat(SupportFaults = true)]
        makeDirectoryResponse1 makeDirectory(makeDirectory1 request);
        [OperationContract(Action = ControllerNs.Action + "getDistributionListFilesStructureRequest", ReplyAction = ControllerNs.Action + "getDistributionListFilesStructureResponse"), XmlSerializerFormat(SupportFaults = true)]
        getDistributionListFilesStructureResponse getDistributionListFilesStructure(getDistributionListFilesStructure1 request);
        [OperationContract(Action = ControllerNs.Action + "getDistributionFilesRequest", ReplyAction = ControllerNs.Action + "getDistributionFilesResponse"), XmlSerializerFormat(SupportFaults = true)]
        getDistributionFilesResponse getDistributionFiles(getDistributionFiles1 request);
        [OperationContract(Action = ControllerNs.Action + "moveFileRequest", ReplyAction = ControllerNs.Action + "moveFileResponse"), XmlSerializerFormat(SupportFaults = true)]
        moveFileResponse1 moveFile(moveFile1 request);
        [OperationContract(Action = ControllerNs.Action + "getDistributionListsRequest", ReplyAction = ControllerNs.Action + "getDistributionListsResponse"), XmlSerializerFormat(SupportFaults = true)]
        getDistributionListsResponse getDistributionLists(getDistributionLists1 request);
        [OperationContract(Action = ControllerNs.Action + "getFilesFromDirectoryWithPreviewRequest", ReplyAction = ControllerNs.Action + "getFilesFromDirectoryWithPreviewResponse"), XmlSerializerFormat(SupportFaults = true)]
        getFilesFromDirectoryWithPreviewResponse getFilesFromDirectoryWithPreview(getFilesFromDirectoryWithPreview1 request);
        [OperationContract(Action = ControllerNs.Action + "getDistributionFileRequest", ReplyAction = ControllerNs.Action + "getDistributionFileResponse"), XmlSerializerFormat(SupportFaults = true)]
        getDistributionFileResponse1 getDistributionFile(getDistributionFile1 request);
        [OperationContract(Action = ControllerNs.Action + "getDirectoryRequest", ReplyAction = ControllerNs.Action + "getDirectoryResponse"), XmlSerializerFormat(SupportFaults = true)]
        getDirectoryResponse1 getDirectory(getDirectory1 request);
        [OperationContract(Action = ControllerNs.Action + "ccpGetCollectionsRequest", ReplyAction = ControllerNs.Action + "ccpGetCollectionsResponse"), XmlSerializerFormat(SupportFaults = true)]
        ccpGetCollectionsResponse ccpGetCollections(ccpGetCollections1 request);
        [OperationContract(Action = ControllerNs.Action + "deleteDirectoryRequest", ReplyAction = ControllerNs.Action + "deleteDirectoryResponse"), XmlSerializerFormat(SupportFaults = true)]
        deleteDirectoryResponse1 deleteDirectory(deleteDirectory1 request);
        [OperationContract(Action = ControllerNs.Action + "getFileHistoryRequest", ReplyAction = ControllerNs.Action + "getFileHistoryResponse"), XmlSerializerFormat(SupportFaults = true)]
        getFileHistoryResponse getFileHistory(getFileHistory1 request);
        [OperationContract(Action = ControllerNs.Action + "getDocListingFileHistoryVersionRequest", ReplyAction = ControllerNs.Action + "getDocListingFileHistoryVersionResponse"), XmlSerializerFormat(SupportFaults = true)]
        getDocListingFileHistoryVersionResponse getDocListingFileHistoryVersion(getDocListingFileHistoryVersion1 request);
        [OperationContract(Action = ControllerNs.Action + "getDocListingsRequest", ReplyAction = ControllerNs.Action + "getDocListingsResponse"), XmlSerializerFormat(SupportFaults = true)]
        getDocListingsResponse getDocListings(getDocListings1 request);
        [OperationContract(Action = ControllerNs.Action + "getDocListingFoldersRequest", ReplyAction = ControllerNs.Action + "getDocListingFoldersResponse"), XmlSerializerFormat(SupportFaults = true)]
        getDocListingFoldersResponse getDocListingFolders(getDocListingFolders1 request);
        [OperationContract(Action = ControllerNs.Action + "getDocListingFileVersionRequest", ReplyAction = ControllerNs.Action + "getDocListingFileVersionResponse"), XmlSerializerFormat(SupportFaults = true)]
        getDocListingFileVersionResponse1 getDocListingFileVersion(getDocListingFileVersion1 request);
        [OperationContract(Action = ControllerNs.Action + "publishNewFileVersionRequest", ReplyAction = ControllerNs.Action + "publishNewFileVersionResponse"), XmlSerializerFormat(SupportFaults = true)]
        publishNewFileVersionResponse1 publishNewFileVersion(publishNewFileVersion1 request);
        [OperationContract(Action = ControllerNs.Action + "getDocListingFileHistoryRequest", ReplyAction = ControllerNs.Action + "getDocListingFileHistoryResponse"), XmlSerializerFormat(SupportFaults = true)]
        getDocListingFileHistoryResponse getDocListingFileHistory(getDocListingFileHistory1 request);
        [OperationContract(Action = ControllerNs.Action + "getFileHistoryVersionRequest", ReplyAction = ControllerNs.Action + "getFileHistoryVersionResponse"), XmlSerializerFormat(SupportFaults = true)]
        getFileHistoryVersionResponse getFileHistoryVersion(getFileHistoryVersion1 request);
        [OperationContract(Action = ControllerNs.Action + "ccpGetContractsRequest", ReplyAction = ControllerNs.Action + "ccpGetContractsResponse"), XmlSerializerFormat(SupportFaults = true)]
        ccpGetContractsResponse ccpGetContracts(ccpGetContracts1 request);
        [OperationContract(Action = ControllerNs.Action + "getFileRequest", ReplyAction = ControllerNs.Action + "getFileResponse"), XmlSerializerFormat(SupportFaults = true)]
        getFileResponse1 getFile(getFile1 request);
        [OperationContract(Action = ControllerNs.Action + "getFileContributorsDataRequest", ReplyAction = ControllerNs.Action + "getFileContributorsDataResponse"), XmlSerializerFormat(SupportFaults = true)]
        getFileContributorsDataResponse getFileContributorsData(getFileContributorsData1 request);
        [OperationContract(Action = ControllerNs.Action + "getCompanyDataRequest", ReplyAction = ControllerNs.Action + "getCompanyDataResponse"), XmlSerializerFormat(SupportFaults = true)]
        getCompanyDataResponse1 getCompanyData(getCompanyData1 request);
        [OperationContract(Action = ControllerNs.Action + "getApprovedProceduresRequest", ReplyAction = ControllerNs.Action + "getApprovedProceduresResponse"), XmlSerializerFormat(SupportFaults = true)]
        getApprovedProceduresResponse getApprovedProcedures(getApprovedProcedures1 request);
        [OperationContract(Action = ControllerNs.Action + "ccpGetContractGroupsRequest", ReplyAction = ControllerNs.Action + "ccpGetContractGroupsResponse"), XmlSerializerFormat(SupportFaults = true)]
        ccpGetContractGroupsResponse ccpGetContractGroups(ccpGetContractGroups1 request);
    }

    [MessageContract(WrapperName = "deleteFile", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class deleteFile1
    {
        [MessageBodyMember(Order = 0), XmlElement(Form = XmlSchemaForm.Unqualified)] public string projectNumber;
        [MessageBodyMember(Order = 1), XmlElement(Form = XmlSchemaForm.Unqualified)] public int fileId;
    }

    [MessageContract(WrapperName = "deleteFileResponse", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class deleteFileResponse1
    {
        [MessageBodyMember(Order = 0), XmlElement(Form = XmlSchemaForm.Unqualified)] public string deleteFileResult;
    }

    [MessageContract(WrapperName = "getFileDirectory", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class getFileDirectory1
    {
        [MessageBodyMember(Order = 0), XmlElement(Form = XmlSchemaForm.Unqualified)] public int fileID;
    }

    [MessageContract(WrapperName = "getFileDirectoryResponse", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class getFileDirectoryResponse1
    {
        [MessageBodyMember(Order = 0), XmlElement(Form = XmlSchemaForm.Unqualified)] public DirVW getFileDirectoryResult;
    }

    [MessageContract(WrapperName = "getDirectoriesContent", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class getDirectoriesContent1
    {
        [MessageBodyMember(Order = 0), XmlElement(Form = XmlSchemaForm.Unqualified)] public string projectNumber;
        [MessageBodyMember(Order = 1), XmlElement("directoryIds", Form = XmlSchemaForm.Unqualified)] public int[] directoryIds;
    }

    [MessageContract(WrapperName = "getDirectoriesContentResponse", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class getDirectoriesContentResponse1
    {
        [MessageBodyMember(Order = 0), XmlElement(Form = XmlSchemaForm.Unqualified)] public DirContentVW getDirectoriesContentResult;
    }

    [MessageContract(WrapperName = "getFileWithPreview", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class getFileWithPreview1
    {
        [MessageBodyMember(Order = 0), XmlElement(Form = XmlSchemaForm.Unqualified)] public string projectNumber;
        [MessageBodyMember(Order = 1), XmlElement(Form = XmlSchemaForm.Unqualified)] public int fileId;
        [MessageBodyMember(Order = 2), XmlElement(Form = XmlSchemaForm.Unqualified)] public bool withAttachment;
        [MessageBodyMember(Order = 3), XmlElement(Form = XmlSchemaForm.Unqualified)] public int previewType;
    }

    [MessageContract(WrapperName = "getFileWithPreviewResponse", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class getFileWithPreviewResponse1
    {
        [MessageBodyMember(Order = 0), XmlElement(Form = XmlSchemaForm.Unqualified)] public FileVW getFileWithPreviewResult;
    }

    [MessageContract(WrapperName = "ccpGetCaseData", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class ccpGetCaseData1
    {
        [MessageBodyMember(Order = 0), XmlElement(Form = XmlSchemaForm.Unqualified)] public int ccpCollectionID;
    }

    [MessageContract(WrapperName = "ccpGetCaseDataResponse", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class ccpGetCaseDataResponse
    {
        [MessageBodyMember(Order = 0), XmlElement("ccpGetCaseData", Form = XmlSchemaForm.Unqualified)] public CCP_CaseVW[] ccpGetCaseData;
    }

    [MessageContract(WrapperName = "getXrefs", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class getXrefs1
    {
        [MessageBodyMember(Order = 0), XmlElement(Form = XmlSchemaForm.Unqualified)] public string projectNumber;
        [MessageBodyMember(Order = 1), XmlElement(Form = XmlSchemaForm.Unqualified)] public int fileId;
    }

    [MessageContract(WrapperName = "getXrefsResponse", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class getXrefsResponse
    {
        [MessageBodyMember(Order = 0), XmlElement("getXrefsResult", Form = XmlSchemaForm.Unqualified)] public FileVW[] getXrefsResult;
    }

    [MessageContract(WrapperName = "ccpAddInvoiceAttachment", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class ccpAddInvoiceAttachment1
    {
        [MessageBodyMember(Order = 0), XmlElement(Form = XmlSchemaForm.Unqualified)] public int collectionId;
        [MessageBodyMember(Order = 1), XmlElement(Form = XmlSchemaForm.Unqualified)] public int invoiceId;
        [MessageBodyMember(Order = 2), XmlElement("ccpFiles", Form = XmlSchemaForm.Unqualified)] public CCP_FileVW[] ccpFiles;
    }

    [MessageContract(WrapperName = "ccpAddInvoiceAttachmentResponse", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class ccpAddInvoiceAttachmentResponse1
    {
        [MessageBodyMember(Order = 0), XmlElement(Form = XmlSchemaForm.Unqualified)] public string ccpAddInvoiceAttachmentResult;
    }

    [MessageContract(WrapperName = "saveFiles", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class saveFiles1
    {
        [MessageBodyMember(Order = 0), XmlElement(Form = XmlSchemaForm.Unqualified)] public string projectNumber;
        [MessageBodyMember(Order = 1), XmlElement("filesToSave", Form = XmlSchemaForm.Unqualified)] public FileVW[] filesToSave;
        [MessageBodyMember(Order = 2), XmlElement(Form = XmlSchemaForm.Unqualified)] public int dirId;
    }

    [MessageContract(WrapperName = "saveFilesResponse", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class saveFilesResponse1
    {
        [MessageBodyMember(Order = 0), XmlElement(Form = XmlSchemaForm.Unqualified)] public string saveFilesResult;
    }

    [MessageContract(WrapperName = "setMetadata", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class setMetadata1
    {
        [MessageBodyMember(Order = 0), XmlElement(Form = XmlSchemaForm.Unqualified)] public MetadataVW metadataVW;
    }

    [MessageContract(WrapperName = "setMetadataResponse", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class setMetadataResponse1
    {
        [MessageBodyMember(Order = 0), XmlElement(Form = XmlSchemaForm.Unqualified)] public string setMetadataResult;
    }

    [MessageContract(WrapperName = "ccpGetInvoices", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class ccpGetInvoices1
    {
        [MessageBodyMember(Order = 0), XmlElement(Form = XmlSchemaForm.Unqualified)] public int contractId;
    }

    [MessageContract(WrapperName = "ccpGetInvoicesResponse", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class ccpGetInvoicesResponse
    {
        [MessageBodyMember(Order = 0), XmlElement("ccpGetInvoices", Form = XmlSchemaForm.Unqualified)] public InvoiceVW[] ccpGetInvoices;
    }

    [MessageContract(WrapperName = "getFilesFromDirectory", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class getFilesFromDirectory1
    {
        [MessageBodyMember(Order = 0), XmlElement(Form = XmlSchemaForm.Unqualified)] public string projectNumber;
        [MessageBodyMember(Order = 1), XmlElement(Form = XmlSchemaForm.Unqualified)] public int dirId;
        [MessageBodyMember(Order = 2), XmlElement(Form = XmlSchemaForm.Unqualified)] public bool withAttachment;
    }

    [MessageContract(WrapperName = "getFilesFromDirectoryResponse", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class getFilesFromDirectoryResponse
    {
        [MessageBodyMember(Order = 0), XmlElement("getFilesFromDirectoryResult", Form = XmlSchemaForm.Unqualified)] public FileVW[] getFilesFromDirectoryResult;
    }

    [MessageContract(WrapperName = "getSubDirectories", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class getSubDirectories1
    {
        [MessageBodyMember(Order = 0), XmlElement(Form = XmlSchemaForm.Unqualified)] public string projectNumber;
        [MessageBodyMember(Order = 1), XmlElement(Form = XmlSchemaForm.Unqualified)] public int dirId;
    }

    [MessageContract(WrapperName = "getSubDirectoriesResponse", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class getSubDirectoriesResponse
    {
        [MessageBodyMember(Order = 0), XmlElement("getSubDirectoriesResult", Form = XmlSchemaForm.Unqualified)] public DirVW[] getSubDirectoriesResult;
    }

    [MessageContract(WrapperName = "getDocListingFiles", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class getDocListingFiles1
    {
        [MessageBodyMember(Order = 0), XmlElement(Form = XmlSchemaForm.Unqualified)] public string projectNumber;
        [MessageBodyMember(Order = 1), XmlElement(Form = XmlSchemaForm.Unqualified)] public int docListingFolderId;
    }

    [MessageContract(WrapperName = "getDocListingFilesResponse", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class getDocListingFilesResponse
    {
        [MessageBodyMember(Order = 0), XmlElement("getDocListingFilesResult", Form = XmlSchemaForm.Unqualified)] public DocListingFileVW[] getDocListingFilesResult;
    }

    [MessageContract(WrapperName = "getUserData", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class getUserData1 { }

    [MessageContract(WrapperName = "getUserDataResponse", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class getUserDataResponse1
    {
        [MessageBodyMember(Order = 0), XmlElement(Form = XmlSchemaForm.Unqualified)] public UserVW getUserDataResult;
    }

    [MessageContract(WrapperName = "authenticateCoreFMKey", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class authenticateCoreFMKey1
    {
        [MessageBodyMember(Order = 0), XmlElement(Form = XmlSchemaForm.Unqualified)] public string coreFMKey;
    }

    [MessageContract(WrapperName = "authenticateCoreFMKeyResponse", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class authenticateCoreFMKeyResponse1
    {
        [MessageBodyMember(Order = 0), XmlElement(Form = XmlSchemaForm.Unqualified)] public string authenticateCoreFMKeyResult;
    }

    [MessageContract(WrapperName = "getFileVersion", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class getFileVersion1
    {
        [MessageBodyMember(Order = 0), XmlElement(Form = XmlSchemaForm.Unqualified)] public string projectNumber;
        [MessageBodyMember(Order = 1), XmlElement(Form = XmlSchemaForm.Unqualified)] public int fileVersion;
        [MessageBodyMember(Order = 2), XmlElement(Form = XmlSchemaForm.Unqualified)] public int fileId;
        [MessageBodyMember(Order = 3), XmlElement(Form = XmlSchemaForm.Unqualified)] public bool withAttachment;
    }

    [MessageContract(WrapperName = "getFileVersionResponse", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class getFileVersionResponse1
    {
        [MessageBodyMember(Order = 0), XmlElement(Form = XmlSchemaForm.Unqualified)] public FileVW getFileVersionResult;
    }

    [MessageContract(WrapperName = "getHierarchy", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class getHierarchy1
    {
        [MessageBodyMember(Order = 0), XmlElement(Form = XmlSchemaForm.Unqualified)] public string projectNumber;
    }

    [MessageContract(WrapperName = "getHierarchyResponse", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class getHierarchyResponse
    {
        [MessageBodyMember(Order = 0), XmlElement("getHierarchyResult", Form = XmlSchemaForm.Unqualified)] public DirVW[] getHierarchyResult;
    }

    [MessageContract(WrapperName = "getTopDirectory", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class getTopDirectory1
    {
        [MessageBodyMember(Order = 0), XmlElement(Form = XmlSchemaForm.Unqualified)] public string projectNumber;
    }

    [MessageContract(WrapperName = "getTopDirectoryResponse", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class getTopDirectoryResponse1
    {
        [MessageBodyMember(Order = 0), XmlElement(Form = XmlSchemaForm.Unqualified)] public DirVW getTopDirectoryResult;
    }

    [MessageContract(WrapperName = "publishNewFile", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class publishNewFile1
    {
        [MessageBodyMember(Order = 0), XmlElement(Form = XmlSchemaForm.Unqualified)] public string projectNumber;
        [MessageBodyMember(Order = 1), XmlElement(Form = XmlSchemaForm.Unqualified)] public int fileId;
        [MessageBodyMember(Order = 2), XmlElement(Form = XmlSchemaForm.Unqualified)] public int docListingFolderId;
        [MessageBodyMember(Order = 3), XmlElement(Form = XmlSchemaForm.Unqualified)] public int approvalProcedureId;
    }

    [MessageContract(WrapperName = "publishNewFileResponse", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class publishNewFileResponse1
    {
        [MessageBodyMember(Order = 0), XmlElement(Form = XmlSchemaForm.Unqualified)] public FileVW publishNewFileResult;
    }

    [MessageContract(WrapperName = "authenticate", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class authenticate1
    {
        [MessageBodyMember(Order = 0), XmlElement(Form = XmlSchemaForm.Unqualified)] public string username;
        [MessageBodyMember(Order = 1), XmlElement(Form = XmlSchemaForm.Unqualified)] public string password;
    }

    [MessageContract(WrapperName = "authenticateResponse", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class authenticateResponse1
    {
        [MessageBodyMember(Order = 0), XmlElement(Form = XmlSchemaForm.Unqualified)] public string authenticateResult;
    }

    [MessageContract(WrapperName = "getFileUploaderName", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class getFileUploaderName1
    {
        [MessageBodyMember(Order = 0), XmlElement(Form = XmlSchemaForm.Unqualified)] public string projectNumber;
        [MessageBodyMember(Order = 1), XmlElement(Form = XmlSchemaForm.Unqualified)] public int fileId;
        [MessageBodyMember(Order = 2), XmlElement(Form = XmlSchemaForm.Unqualified)] public int fileVersion;
    }

    [MessageContract(WrapperName = "getFileUploaderNameResponse", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class getFileUploaderNameResponse1
    {
        [MessageBodyMember(Order = 0), XmlElement(Form = XmlSchemaForm.Unqualified)] public string getFileUploaderNameResult;
    }

    [MessageContract(WrapperName = "ccpGetInvoice", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class ccpGetInvoice1
    {
        [MessageBodyMember(Order = 0), XmlElement(Form = XmlSchemaForm.Unqualified)] public int collectionId;
        [MessageBodyMember(Order = 1), XmlElement(Form = XmlSchemaForm.Unqualified)] public int invoiceId;
    }

    [MessageContract(WrapperName = "ccpGetInvoiceResponse", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class ccpGetInvoiceResponse1
    {
        [MessageBodyMember(Order = 0), XmlElement(Form = XmlSchemaForm.Unqualified)] public InvoiceVW ccpGetInvoiceResult;
    }

    [MessageContract(WrapperName = "ccpCreateInvoice", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class ccpCreateInvoice1
    {
        [MessageBodyMember(Order = 0), XmlElement(Form = XmlSchemaForm.Unqualified)] public int collectionId;
        [MessageBodyMember(Order = 1), XmlElement(Form = XmlSchemaForm.Unqualified)] public int contractId;
        [MessageBodyMember(Order = 2), XmlElement(Form = XmlSchemaForm.Unqualified)] public InvoiceVW invoiceVW;
    }

    [MessageContract(WrapperName = "ccpCreateInvoiceResponse", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class ccpCreateInvoiceResponse1
    {
        [MessageBodyMember(Order = 0), XmlElement(Form = XmlSchemaForm.Unqualified)] public InvoiceVW ccpCreateInvoiceResult;
    }

    [MessageContract(WrapperName = "getDocListingFile", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class getDocListingFile1
    {
        [MessageBodyMember(Order = 0), XmlElement(Form = XmlSchemaForm.Unqualified)] public string projectNumber;
        [MessageBodyMember(Order = 1), XmlElement(Form = XmlSchemaForm.Unqualified)] public int docListingFileId;
        [MessageBodyMember(Order = 2), XmlElement(Form = XmlSchemaForm.Unqualified)] public bool withAttachment;
    }

    [MessageContract(WrapperName = "getDocListingFileResponse", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class getDocListingFileResponse1
    {
        [MessageBodyMember(Order = 0), XmlElement(Form = XmlSchemaForm.Unqualified)] public FileVW getDocListingFileResult;
    }

    [MessageContract(WrapperName = "getUserLanguage", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class getUserLanguage1 { }

    [MessageContract(WrapperName = "getUserLanguageResponse", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class getUserLanguageResponse1
    {
        [MessageBodyMember(Order = 0), XmlElement(Form = XmlSchemaForm.Unqualified)] public string getUserLanguageResult;
    }

    [MessageContract(WrapperName = "setDirectory", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class setDirectory1
    {
        [MessageBodyMember(Order = 0), XmlElement(Form = XmlSchemaForm.Unqualified)] public string projectNumber;
        [MessageBodyMember(Order = 1), XmlElement(Form = XmlSchemaForm.Unqualified)] public DirVW directory;
    }

    [MessageContract(WrapperName = "setDirectoryResponse", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class setDirectoryResponse1
    {
        [MessageBodyMember(Order = 0), XmlElement(Form = XmlSchemaForm.Unqualified)] public string setDirectoryResult;
    }

    [MessageContract(WrapperName = "getDistributionListFiles", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class getDistributionListFiles1
    {
        [MessageBodyMember(Order = 0), XmlElement(Form = XmlSchemaForm.Unqualified)] public string projectNumber;
        [MessageBodyMember(Order = 1), XmlElement(Form = XmlSchemaForm.Unqualified)] public int distributionListID;
        [MessageBodyMember(Order = 2), XmlElement(Form = XmlSchemaForm.Unqualified)] public bool withDownloadURL;
    }

    [MessageContract(WrapperName = "getDistributionListFilesResponse", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class getDistributionListFilesResponse
    {
        [MessageBodyMember(Order = 0), XmlElement("getDistributionListFilesResult", Form = XmlSchemaForm.Unqualified)] public FileVW[] getDistributionListFilesResult;
    }

    [MessageContract(WrapperName = "searchDirs", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class searchDirs1
    {
        [MessageBodyMember(Order = 0), XmlElement(Form = XmlSchemaForm.Unqualified)] public string projectNumber;
        [MessageBodyMember(Order = 1), XmlElement(Form = XmlSchemaForm.Unqualified)] public DirVW dir;
    }

    [MessageContract(WrapperName = "searchDirsResponse", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class searchDirsResponse
    {
        [MessageBodyMember(Order = 0), XmlElement("searchDirsResult", Form = XmlSchemaForm.Unqualified)] public DirVW[] searchDirsResult;
    }

    [MessageContract(WrapperName = "ccpDeleteInvoice", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class ccpDeleteInvoice1
    {
        [MessageBodyMember(Order = 0), XmlElement(Form = XmlSchemaForm.Unqualified)] public int invoiceId;
    }

    [MessageContract(WrapperName = "ccpDeleteInvoiceResponse", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class ccpDeleteInvoiceResponse1
    {
        [MessageBodyMember(Order = 0), XmlElement(Form = XmlSchemaForm.Unqualified)] public string ccpDeleteInvoiceResult;
    }

    [MessageContract(WrapperName = "searchFiles", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class searchFiles1
    {
        [MessageBodyMember(Order = 0), XmlElement(Form = XmlSchemaForm.Unqualified)] public string projectNumber;
        [MessageBodyMember(Order = 1), XmlElement(Form = XmlSchemaForm.Unqualified)] public FileVW file;
    }

    [MessageContract(WrapperName = "searchFilesResponse", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class searchFilesResponse
    {
        [MessageBodyMember(Order = 0), XmlElement("searchFilesResult", Form = XmlSchemaForm.Unqualified)] public FileVW[] searchFilesResult;
    }

    [MessageContract(WrapperName = "moveDirectory", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class moveDirectory1
    {
        [MessageBodyMember(Order = 0), XmlElement(Form = XmlSchemaForm.Unqualified)] public string projectNumber;
        [MessageBodyMember(Order = 1), XmlElement(Form = XmlSchemaForm.Unqualified)] public int srcDirectoryId;
        [MessageBodyMember(Order = 2), XmlElement(Form = XmlSchemaForm.Unqualified)] public int destDirectoryId;
    }

    [MessageContract(WrapperName = "moveDirectoryResponse", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class moveDirectoryResponse1
    {
        [MessageBodyMember(Order = 0), XmlElement(Form = XmlSchemaForm.Unqualified)] public string moveDirectoryResult;
    }

    [MessageContract(WrapperName = "updateDirectory", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class updateDirectory1
    {
        [MessageBodyMember(Order = 0), XmlElement(Form = XmlSchemaForm.Unqualified)] public string projectNumber;
        [MessageBodyMember(Order = 1), XmlElement(Form = XmlSchemaForm.Unqualified)] public DirVW directoryToUpdate;
    }

    [MessageContract(WrapperName = "updateDirectoryResponse", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class updateDirectoryResponse1
    {
        [MessageBodyMember(Order = 0), XmlElement(Form = XmlSchemaForm.Unqualified)] public string updateDirectoryResult;
    }

    [MessageContract(WrapperName = "setFileLocked", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class setFileLocked1
    {
        [MessageBodyMember(Order = 0), XmlElement(Form = XmlSchemaForm.Unqualified)] public string projectNumber;
        [MessageBodyMember(Order = 1), XmlElement(Form = XmlSchemaForm.Unqualified)] public int fileId;
        [MessageBodyMember(Order = 2), XmlElement(Form = XmlSchemaForm.Unqualified)] public bool locked;
        [MessageBodyMember(Order = 3), XmlElement(Form = XmlSchemaForm.Unqualified)] public string lockedNote;
    }

    [MessageContract(WrapperName = "setFileLockedResponse", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class setFileLockedResponse1
    {
        [MessageBodyMember(Order = 0), XmlElement(Form = XmlSchemaForm.Unqualified)] public bool setFileLocked;
    }

    [MessageContract(WrapperName = "getMetadata", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class getMetadata1
    {
        [MessageBodyMember(Order = 0), XmlElement(Form = XmlSchemaForm.Unqualified)] public string projectNumber;
        [MessageBodyMember(Order = 1), XmlElement(Form = XmlSchemaForm.Unqualified)] public int fileId;
    }

    [MessageContract(WrapperName = "getMetadataResponse", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class getMetadataResponse1
    {
        [MessageBodyMember(Order = 0), XmlElement(Form = XmlSchemaForm.Unqualified)] public MetadataVW getMetadataResult;
    }

    [MessageContract(WrapperName = "getProjects", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class getProjects1 { }

    [MessageContract(WrapperName = "getProjectsResponse", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class getProjectsResponse
    {
        [MessageBodyMember(Order = 0), XmlElement("getProjectsResult", Form = XmlSchemaForm.Unqualified)] public ProjectVW[] getProjectsResult;
    }

    [MessageContract(WrapperName = "makeDirectory", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class makeDirectory1
    {
        [MessageBodyMember(Order = 0), XmlElement(Form = XmlSchemaForm.Unqualified)] public string projectNumber;
        [MessageBodyMember(Order = 1), XmlElement(Form = XmlSchemaForm.Unqualified)] public DirVW directoryToCreate;
    }

    [MessageContract(WrapperName = "makeDirectoryResponse", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class makeDirectoryResponse1
    {
        [MessageBodyMember(Order = 0), XmlElement(Form = XmlSchemaForm.Unqualified)] public DirVW makeDirectoryResult;
    }

    [MessageContract(WrapperName = "getDistributionListFilesStructure", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class getDistributionListFilesStructure1
    {
        [MessageBodyMember(Order = 0), XmlElement(Form = XmlSchemaForm.Unqualified)] public string projectNumber;
        [MessageBodyMember(Order = 1), XmlElement(Form = XmlSchemaForm.Unqualified)] public int distributionListID;
        [MessageBodyMember(Order = 2), XmlElement(Form = XmlSchemaForm.Unqualified)] public bool withDownloadURL;
    }

    [MessageContract(WrapperName = "getDistributionListFilesStructureResponse", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class getDistributionListFilesStructureResponse
    {
        [MessageBodyMember(Order = 0), XmlElement("getDistributionListFilesStructureResult", Form = XmlSchemaForm.Unqualified)] public DistributionListFileVW[] getDistributionListFilesStructureResult;
    }

    [MessageContract(WrapperName = "getDistributionFiles", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class getDistributionFiles1
    {
        [MessageBodyMember(Order = 0), XmlElement(Form = XmlSchemaForm.Unqualified)] public string projectNumber;
    }

    [MessageContract(WrapperName = "getDistributionFilesResponse", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class getDistributionFilesResponse
    {
        [MessageBodyMember(Order = 0), XmlElement("getDistributionFilesResult", Form = XmlSchemaForm.Unqualified)] public FileVW[] getDistributionFilesResult;
    }

    [MessageContract(WrapperName = "moveFile", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class moveFile1
    {
        [MessageBodyMember(Order = 0), XmlElement(Form = XmlSchemaForm.Unqualified)] public string projectNumber;
        [MessageBodyMember(Order = 1), XmlElement(Form = XmlSchemaForm.Unqualified)] public int fileId;
        [MessageBodyMember(Order = 2), XmlElement(Form = XmlSchemaForm.Unqualified)] public int destDirectoryId;
    }

    [MessageContract(WrapperName = "moveFileResponse", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class moveFileResponse1
    {
        [MessageBodyMember(Order = 0), XmlElement(Form = XmlSchemaForm.Unqualified)] public string moveFileResult;
    }

    [MessageContract(WrapperName = "getDistributionLists", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class getDistributionLists1
    {
        [MessageBodyMember(Order = 0), XmlElement(Form = XmlSchemaForm.Unqualified)] public string projectNumber;
    }

    [MessageContract(WrapperName = "getDistributionListsResponse", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class getDistributionListsResponse
    {
        [MessageBodyMember(Order = 0), XmlElement("getDistributionListsResult", Form = XmlSchemaForm.Unqualified)] public DistributionListVW[] getDistributionListsResult;
    }

    [MessageContract(WrapperName = "getFilesFromDirectoryWithPreview", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class getFilesFromDirectoryWithPreview1
    {
        [MessageBodyMember(Order = 0), XmlElement(Form = XmlSchemaForm.Unqualified)] public string projectNumber;
        [MessageBodyMember(Order = 1), XmlElement(Form = XmlSchemaForm.Unqualified)] public int dirId;
        [MessageBodyMember(Order = 2), XmlElement(Form = XmlSchemaForm.Unqualified)] public bool withAttachment;
        [MessageBodyMember(Order = 3), XmlElement(Form = XmlSchemaForm.Unqualified)] public int previewType;
    }

    [MessageContract(WrapperName = "getFilesFromDirectoryWithPreviewResponse", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class getFilesFromDirectoryWithPreviewResponse
    {
        [MessageBodyMember(Order = 0), XmlElement("getFilesFromDirectoryWithPreviewResult", Form = XmlSchemaForm.Unqualified)] public FileVW[] getFilesFromDirectoryWithPreviewResult;
    }

    [MessageContract(WrapperName = "getDistributionFile", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class getDistributionFile1
    {
        [MessageBodyMember(Order = 0), XmlElement(Form = XmlSchemaForm.Unqualified)] public string projectNumber;
        [MessageBodyMember(Order = 1), XmlElement(Form = XmlSchemaForm.Unqualified)] public int fileId;
        [MessageBodyMember(Order = 2), XmlElement(Form = XmlSchemaForm.Unqualified)] public bool withAttachment;
    }

    [MessageContract(WrapperName = "getDistributionFileResponse", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class getDistributionFileResponse1
    {
        [MessageBodyMember(Order = 0), XmlElement(Form = XmlSchemaForm.Unqualified)] public FileVW getDistributionFileResult;
    }

    [MessageContract(WrapperName = "getDirectory", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class getDirectory1
    {
        [MessageBodyMember(Order = 0), XmlElement(Form = XmlSchemaForm.Unqualified)] public string projectNumber;
        [MessageBodyMember(Order = 1), XmlElement(Form = XmlSchemaForm.Unqualified)] public int dirId;
    }

    [MessageContract(WrapperName = "getDirectoryResponse", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class getDirectoryResponse1
    {
        [MessageBodyMember(Order = 0), XmlElement(Form = XmlSchemaForm.Unqualified)] public DirVW getDirectoryResult;
    }

    [MessageContract(WrapperName = "ccpGetCollections", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class ccpGetCollections1 { }

    [MessageContract(WrapperName = "ccpGetCollectionsResponse", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class ccpGetCollectionsResponse
    {
        [MessageBodyMember(Order = 0), XmlElement("ccpGetCollections", Form = XmlSchemaForm.Unqualified)] public CCP_CollectionVW[] ccpGetCollections;
    }

    [MessageContract(WrapperName = "deleteDirectory", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class deleteDirectory1
    {
        [MessageBodyMember(Order = 0), XmlElement(Form = XmlSchemaForm.Unqualified)] public string projectNumber;
        [MessageBodyMember(Order = 1), XmlElement(Form = XmlSchemaForm.Unqualified)] public int directoryId;
    }

    [MessageContract(WrapperName = "deleteDirectoryResponse", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class deleteDirectoryResponse1
    {
        [MessageBodyMember(Order = 0), XmlElement(Form = XmlSchemaForm.Unqualified)] public string deleteDirectoryResult;
    }

    [MessageContract(WrapperName = "getFileHistory", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class getFileHistory1
    {
        [MessageBodyMember(Order = 0), XmlElement(Form = XmlSchemaForm.Unqualified)] public string projectNumber;
        [MessageBodyMember(Order = 1), XmlElement(Form = XmlSchemaForm.Unqualified)] public int fileId;
    }

    [MessageContract(WrapperName = "getFileHistoryResponse", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class getFileHistoryResponse
    {
        [MessageBodyMember(Order = 0), XmlElement("getFileHistoryResult", Form = XmlSchemaForm.Unqualified)] public FileHistoryVW[] getFileHistoryResult;
    }

    [MessageContract(WrapperName = "getDocListingFileHistoryVersion", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class getDocListingFileHistoryVersion1
    {
        [MessageBodyMember(Order = 0), XmlElement(Form = XmlSchemaForm.Unqualified)] public string projectNumber;
        [MessageBodyMember(Order = 1), XmlElement(Form = XmlSchemaForm.Unqualified)] public int docListingFileId;
        [MessageBodyMember(Order = 2), XmlElement(Form = XmlSchemaForm.Unqualified)] public int fileVersion;
    }

    [MessageContract(WrapperName = "getDocListingFileHistoryVersionResponse", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class getDocListingFileHistoryVersionResponse
    {
        [MessageBodyMember(Order = 0), XmlElement("getDocListingFileHistoryVersionResult", Form = XmlSchemaForm.Unqualified)] public FileHistoryVW[] getDocListingFileHistoryVersionResult;
    }

    [MessageContract(WrapperName = "getDocListings", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class getDocListings1
    {
        [MessageBodyMember(Order = 0), XmlElement(Form = XmlSchemaForm.Unqualified)] public string projectNumber;
    }

    [MessageContract(WrapperName = "getDocListingsResponse", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class getDocListingsResponse
    {
        [MessageBodyMember(Order = 0), XmlElement("getDocListingsResult", Form = XmlSchemaForm.Unqualified)] public DocListingVW[] getDocListingsResult;
    }

    [MessageContract(WrapperName = "getDocListingFolders", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class getDocListingFolders1
    {
        [MessageBodyMember(Order = 0), XmlElement(Form = XmlSchemaForm.Unqualified)] public string projectNumber;
        [MessageBodyMember(Order = 1), XmlElement(Form = XmlSchemaForm.Unqualified)] public int docListingId;
    }

    [MessageContract(WrapperName = "getDocListingFoldersResponse", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class getDocListingFoldersResponse
    {
        [MessageBodyMember(Order = 0), XmlElement("getDocListingFoldersResult", Form = XmlSchemaForm.Unqualified)] public DocListingFolderVW[] getDocListingFoldersResult;
    }

    [MessageContract(WrapperName = "getDocListingFileVersion", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class getDocListingFileVersion1
    {
        [MessageBodyMember(Order = 0), XmlElement(Form = XmlSchemaForm.Unqualified)] public string projectNumber;
        [MessageBodyMember(Order = 1), XmlElement(Form = XmlSchemaForm.Unqualified)] public int fileVersion;
        [MessageBodyMember(Order = 2), XmlElement(Form = XmlSchemaForm.Unqualified)] public int docListingFileId;
        [MessageBodyMember(Order = 3), XmlElement(Form = XmlSchemaForm.Unqualified)] public bool withAttachment;
    }

    [MessageContract(WrapperName = "getDocListingFileVersionResponse", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class getDocListingFileVersionResponse1
    {
        [MessageBodyMember(Order = 0), XmlElement(Form = XmlSchemaForm.Unqualified)] public FileVW getDocListingFileVersionResult;
    }

    [MessageContract(WrapperName = "publishNewFileVersion", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class publishNewFileVersion1
    {
        [MessageBodyMember(Order = 0), XmlElement(Form = XmlSchemaForm.Unqualified)] public string projectNumber;
        [MessageBodyMember(Order = 1), XmlElement(Form = XmlSchemaForm.Unqualified)] public int fileId;
        [MessageBodyMember(Order = 2), XmlElement(Form = XmlSchemaForm.Unqualified)] public int approvalProcedureId;
    }

    [MessageContract(WrapperName = "publishNewFileVersionResponse", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class publishNewFileVersionResponse1
    {
        [MessageBodyMember(Order = 0), XmlElement(Form = XmlSchemaForm.Unqualified)] public FileVW publishNewFileVersionResult;
    }

    [MessageContract(WrapperName = "getDocListingFileHistory", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class getDocListingFileHistory1
    {
        [MessageBodyMember(Order = 0), XmlElement(Form = XmlSchemaForm.Unqualified)] public string projectNumber;
        [MessageBodyMember(Order = 1), XmlElement(Form = XmlSchemaForm.Unqualified)] public int docListingFileId;
    }

    [MessageContract(WrapperName = "getDocListingFileHistoryResponse", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class getDocListingFileHistoryResponse
    {
        [MessageBodyMember(Order = 0), XmlElement("getDocListingFileHistoryResult", Form = XmlSchemaForm.Unqualified)] public FileHistoryVW[] getDocListingFileHistoryResult;
    }

    [MessageContract(WrapperName = "getFileHistoryVersion", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class getFileHistoryVersion1
    {
        [MessageBodyMember(Order = 0), XmlElement(Form = XmlSchemaForm.Unqualified)] public string projectNumber;
        [MessageBodyMember(Order = 1), XmlElement(Form = XmlSchemaForm.Unqualified)] public int docListingFileId;
        [MessageBodyMember(Order = 2), XmlElement(Form = XmlSchemaForm.Unqualified)] public int docListingFileVersion;
    }

    [MessageContract(WrapperName = "getFileHistoryVersionResponse", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class getFileHistoryVersionResponse
    {
        [MessageBodyMember(Order = 0), XmlElement("getFileHistoryVersionResult", Form = XmlSchemaForm.Unqualified)] public FileHistoryVW[] getFileHistoryVersionResult;
    }

    [MessageContract(WrapperName = "ccpGetContracts", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class ccpGetContracts1
    {
        [MessageBodyMember(Order = 0), XmlElement(Form = XmlSchemaForm.Unqualified)] public int contractGroupId;
    }

    [MessageContract(WrapperName = "ccpGetContractsResponse", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class ccpGetContractsResponse
    {
        [MessageBodyMember(Order = 0), XmlElement("ccpGetContracts", Form = XmlSchemaForm.Unqualified)] public CCP_ContractVW[] ccpGetContracts;
    }

    [MessageContract(WrapperName = "getFile", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class getFile1
    {
        [MessageBodyMember(Order = 0), XmlElement(Form = XmlSchemaForm.Unqualified)] public string projectNumber;
        [MessageBodyMember(Order = 1), XmlElement(Form = XmlSchemaForm.Unqualified)] public int fileId;
        [MessageBodyMember(Order = 2), XmlElement(Form = XmlSchemaForm.Unqualified)] public bool withAttachment;
    }

    [MessageContract(WrapperName = "getFileResponse", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class getFileResponse1
    {
        [MessageBodyMember(Order = 0), XmlElement(Form = XmlSchemaForm.Unqualified)] public FileVW getFileResult;
    }

    [MessageContract(WrapperName = "getFileContributorsData", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class getFileContributorsData1
    {
        [MessageBodyMember(Order = 0), XmlElement(Form = XmlSchemaForm.Unqualified)] public string projectNumber;
        [MessageBodyMember(Order = 1), XmlElement("fileIds", Form = XmlSchemaForm.Unqualified)] public int[] fileIds;
    }

    [MessageContract(WrapperName = "getFileContributorsDataResponse", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class getFileContributorsDataResponse
    {
        [MessageBodyMember(Order = 0), XmlElement("getFileContributorsData", Form = XmlSchemaForm.Unqualified)] public FileVW[] getFileContributorsData;
    }

    [MessageContract(WrapperName = "getCompanyData", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class getCompanyData1 { }

    [MessageContract(WrapperName = "getCompanyDataResponse", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class getCompanyDataResponse1
    {
        [MessageBodyMember(Order = 0), XmlElement(Form = XmlSchemaForm.Unqualified)] public CompanyVW getCompanyDataResult;
    }

    [MessageContract(WrapperName = "getApprovedProcedures", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class getApprovedProcedures1
    {
        [MessageBodyMember(Order = 0), XmlElement(Form = XmlSchemaForm.Unqualified)] public string projectNumber;
    }

    [MessageContract(WrapperName = "getApprovedProceduresResponse", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class getApprovedProceduresResponse
    {
        [MessageBodyMember(Order = 0), XmlElement("getApprovedProceduresResult", Form = XmlSchemaForm.Unqualified)] public ApprovedProcedureVW[] getApprovedProceduresResult;
    }

    [MessageContract(WrapperName = "ccpGetContractGroups", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class ccpGetContractGroups1
    {
        [MessageBodyMember(Order = 0), XmlElement(Form = XmlSchemaForm.Unqualified)] public int caseId;
    }

    [MessageContract(WrapperName = "ccpGetContractGroupsResponse", WrapperNamespace = ControllerNs.Uri, IsWrapped = true)]
    public class ccpGetContractGroupsResponse
    {
        [MessageBodyMember(Order = 0), XmlElement("ccpGetContractGroups", Form = XmlSchemaForm.Unqualified)] public CCP_ContractGroupVW[] ccpGetContractGroups;
    }
}
