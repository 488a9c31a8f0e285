namespace BwWrapper.dk.valnetix.ws
{
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class ControllerClient : System.ServiceModel.ClientBase<Controller>, Controller
    {
        
        public ControllerClient()
        {
        }
        
        public ControllerClient(string endpointConfigurationName) : 
                base(endpointConfigurationName)
        {
        }
        
        public ControllerClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        
        public ControllerClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        
        public ControllerClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress)
        {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        deleteFileResponse1 Controller.deleteFile(deleteFile1 request)
        {
            return base.Channel.deleteFile(request);
        }
        
        public string deleteFile(string projectNumber, int fileId)
        {
            deleteFile1 inValue = new deleteFile1();
            inValue.projectNumber = projectNumber;
            inValue.fileId = fileId;
            deleteFileResponse1 retVal = ((Controller)(this)).deleteFile(inValue);
            return retVal.deleteFileResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getFileDirectoryResponse1 Controller.getFileDirectory(getFileDirectory1 request)
        {
            return base.Channel.getFileDirectory(request);
        }
        
        public DirVW getFileDirectory(int fileID)
        {
            getFileDirectory1 inValue = new getFileDirectory1();
            inValue.fileID = fileID;
            getFileDirectoryResponse1 retVal = ((Controller)(this)).getFileDirectory(inValue);
            return retVal.getFileDirectoryResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getDirectoriesContentResponse1 Controller.getDirectoriesContent(getDirectoriesContent1 request)
        {
            return base.Channel.getDirectoriesContent(request);
        }
        
        public DirContentVW getDirectoriesContent(string projectNumber, int[] directoryIds)
        {
            getDirectoriesContent1 inValue = new getDirectoriesContent1();
            inValue.projectNumber = projectNumber;
            inValue.directoryIds = directoryIds;
            getDirectoriesContentResponse1 retVal = ((Controller)(this)).getDirectoriesContent(inValue);
            return retVal.getDirectoriesContentResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getFileWithPreviewResponse1 Controller.getFileWithPreview(getFileWithPreview1 request)
        {
            return base.Channel.getFileWithPreview(request);
        }
        
        public FileVW getFileWithPreview(string projectNumber, int fileId, bool withAttachment, int previewType)
        {
            getFileWithPreview1 inValue = new getFileWithPreview1();
            inValue.projectNumber = projectNumber;
            inValue.fileId = fileId;
            inValue.withAttachment = withAttachment;
            inValue.previewType = previewType;
            getFileWithPreviewResponse1 retVal = ((Controller)(this)).getFileWithPreview(inValue);
            return retVal.getFileWithPreviewResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ccpGetCaseDataResponse Controller.ccpGetCaseData(ccpGetCaseData1 request)
        {
            return base.Channel.ccpGetCaseData(request);
        }
        
        public CCP_CaseVW[] ccpGetCaseData(int ccpCollectionID)
        {
            ccpGetCaseData1 inValue = new ccpGetCaseData1();
            inValue.ccpCollectionID = ccpCollectionID;
            ccpGetCaseDataResponse retVal = ((Controller)(this)).ccpGetCaseData(inValue);
            return retVal.ccpGetCaseData;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getXrefsResponse Controller.getXrefs(getXrefs1 request)
        {
            return base.Channel.getXrefs(request);
        }
        
        public FileVW[] getXrefs(string projectNumber, int fileId)
        {
            getXrefs1 inValue = new getXrefs1();
            inValue.projectNumber = projectNumber;
            inValue.fileId = fileId;
            getXrefsResponse retVal = ((Controller)(this)).getXrefs(inValue);
            return retVal.getXrefsResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ccpAddInvoiceAttachmentResponse1 Controller.ccpAddInvoiceAttachment(ccpAddInvoiceAttachment1 request)
        {
            return base.Channel.ccpAddInvoiceAttachment(request);
        }
        
        public string ccpAddInvoiceAttachment(int collectionId, int invoiceId, CCP_FileVW[] ccpFiles)
        {
            ccpAddInvoiceAttachment1 inValue = new ccpAddInvoiceAttachment1();
            inValue.collectionId = collectionId;
            inValue.invoiceId = invoiceId;
            inValue.ccpFiles = ccpFiles;
            ccpAddInvoiceAttachmentResponse1 retVal = ((Controller)(this)).ccpAddInvoiceAttachment(inValue);
            return retVal.ccpAddInvoiceAttachmentResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        saveFilesResponse1 Controller.saveFiles(saveFiles1 request)
        {
            return base.Channel.saveFiles(request);
        }
        
        public string saveFiles(string projectNumber, FileVW[] filesToSave, int dirId)
        {
            saveFiles1 inValue = new saveFiles1();
            inValue.projectNumber = projectNumber;
            inValue.filesToSave = filesToSave;
            inValue.dirId = dirId;
            saveFilesResponse1 retVal = ((Controller)(this)).saveFiles(inValue);
            return retVal.saveFilesResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        setMetadataResponse1 Controller.setMetadata(setMetadata1 request)
        {
            return base.Channel.setMetadata(request);
        }
        
        public string setMetadata(MetadataVW metadataVW)
        {
            setMetadata1 inValue = new setMetadata1();
            inValue.metadataVW = metadataVW;
            setMetadataResponse1 retVal = ((Controller)(this)).setMetadata(inValue);
            return retVal.setMetadataResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ccpGetInvoicesResponse Controller.ccpGetInvoices(ccpGetInvoices1 request)
        {
            return base.Channel.ccpGetInvoices(request);
        }
        
        public InvoiceVW[] ccpGetInvoices(int contractId)
        {
            ccpGetInvoices1 inValue = new ccpGetInvoices1();
            inValue.contractId = contractId;
            ccpGetInvoicesResponse retVal = ((Controller)(this)).ccpGetInvoices(inValue);
            return retVal.ccpGetInvoices;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getFilesFromDirectoryResponse Controller.getFilesFromDirectory(getFilesFromDirectory1 request)
        {
            return base.Channel.getFilesFromDirectory(request);
        }
        
        public FileVW[] getFilesFromDirectory(string projectNumber, int dirId, bool withAttachment)
        {
            getFilesFromDirectory1 inValue = new getFilesFromDirectory1();
            inValue.projectNumber = projectNumber;
            inValue.dirId = dirId;
            inValue.withAttachment = withAttachment;
            getFilesFromDirectoryResponse retVal = ((Controller)(this)).getFilesFromDirectory(inValue);
            return retVal.getFilesFromDirectoryResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getSubDirectoriesResponse Controller.getSubDirectories(getSubDirectories1 request)
        {
            return base.Channel.getSubDirectories(request);
        }
        
        public DirVW[] getSubDirectories(string projectNumber, int dirId)
        {
            getSubDirectories1 inValue = new getSubDirectories1();
            inValue.projectNumber = projectNumber;
            inValue.dirId = dirId;
            getSubDirectoriesResponse retVal = ((Controller)(this)).getSubDirectories(inValue);
            return retVal.getSubDirectoriesResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getDocListingFilesResponse Controller.getDocListingFiles(getDocListingFiles1 request)
        {
            return base.Channel.getDocListingFiles(request);
        }
        
        public DocListingFileVW[] getDocListingFiles(string projectNumber, int docListingFolderId)
        {
            getDocListingFiles1 inValue = new getDocListingFiles1();
            inValue.projectNumber = projectNumber;
            inValue.docListingFolderId = docListingFolderId;
            getDocListingFilesResponse retVal = ((Controller)(this)).getDocListingFiles(inValue);
            return retVal.getDocListingFilesResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getUserDataResponse1 Controller.getUserData(getUserData1 request)
        {
            return base.Channel.getUserData(request);
        }
        
        public UserVW getUserData()
        {
            getUserData1 inValue = new getUserData1();
            getUserDataResponse1 retVal = ((Controller)(this)).getUserData(inValue);
            return retVal.getUserDataResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        authenticateCoreFMKeyResponse1 Controller.authenticateCoreFMKey(authenticateCoreFMKey1 request)
        {
            return base.Channel.authenticateCoreFMKey(request);
        }
        
        public string authenticateCoreFMKey(string coreFMKey)
        {
            authenticateCoreFMKey1 inValue = new authenticateCoreFMKey1();
            inValue.coreFMKey = coreFMKey;
            authenticateCoreFMKeyResponse1 retVal = ((Controller)(this)).authenticateCoreFMKey(inValue);
            return retVal.authenticateCoreFMKeyResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getFileVersionResponse1 Controller.getFileVersion(getFileVersion1 request)
        {
            return base.Channel.getFileVersion(request);
        }
        
        public FileVW getFileVersion(string projectNumber, int fileVersion, int fileId, bool withAttachment)
        {
            getFileVersion1 inValue = new getFileVersion1();
            inValue.projectNumber = projectNumber;
            inValue.fileVersion = fileVersion;
            inValue.fileId = fileId;
            inValue.withAttachment = withAttachment;
            getFileVersionResponse1 retVal = ((Controller)(this)).getFileVersion(inValue);
            return retVal.getFileVersionResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getHierarchyResponse Controller.getHierarchy(getHierarchy1 request)
        {
            return base.Channel.getHierarchy(request);
        }
        
        public DirVW[] getHierarchy(string projectNumber)
        {
            getHierarchy1 inValue = new getHierarchy1();
            inValue.projectNumber = projectNumber;
            getHierarchyResponse retVal = ((Controller)(this)).getHierarchy(inValue);
            return retVal.getHierarchyResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getTopDirectoryResponse1 Controller.getTopDirectory(getTopDirectory1 request)
        {
            return base.Channel.getTopDirectory(request);
        }
        
        public DirVW getTopDirectory(string projectNumber)
        {
            getTopDirectory1 inValue = new getTopDirectory1();
            inValue.projectNumber = projectNumber;
            getTopDirectoryResponse1 retVal = ((Controller)(this)).getTopDirectory(inValue);
            return retVal.getTopDirectoryResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        publishNewFileResponse1 Controller.publishNewFile(publishNewFile1 request)
        {
            return base.Channel.publishNewFile(request);
        }
        
        public FileVW publishNewFile(string projectNumber, int fileId, int docListingFolderId, int approvalProcedureId)
        {
            publishNewFile1 inValue = new publishNewFile1();
            inValue.projectNumber = projectNumber;
            inValue.fileId = fileId;
            inValue.docListingFolderId = docListingFolderId;
            inValue.approvalProcedureId = approvalProcedureId;
            publishNewFileResponse1 retVal = ((Controller)(this)).publishNewFile(inValue);
            return retVal.publishNewFileResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        authenticateResponse1 Controller.authenticate(authenticate1 request)
        {
            return base.Channel.authenticate(request);
        }
        
        public string authenticate(string username, string password)
        {
            authenticate1 inValue = new authenticate1();
            inValue.username = username;
            inValue.password = password;
            authenticateResponse1 retVal = ((Controller)(this)).authenticate(inValue);
            return retVal.authenticateResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getFileUploaderNameResponse1 Controller.getFileUploaderName(getFileUploaderName1 request)
        {
            return base.Channel.getFileUploaderName(request);
        }
        
        public string getFileUploaderName(string projectNumber, int fileId, int fileVersion)
        {
            getFileUploaderName1 inValue = new getFileUploaderName1();
            inValue.projectNumber = projectNumber;
            inValue.fileId = fileId;
            inValue.fileVersion = fileVersion;
            getFileUploaderNameResponse1 retVal = ((Controller)(this)).getFileUploaderName(inValue);
            return retVal.getFileUploaderNameResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ccpGetInvoiceResponse1 Controller.ccpGetInvoice(ccpGetInvoice1 request)
        {
            return base.Channel.ccpGetInvoice(request);
        }
        
        public InvoiceVW ccpGetInvoice(int collectionId, int invoiceId)
        {
            ccpGetInvoice1 inValue = new ccpGetInvoice1();
            inValue.collectionId = collectionId;
            inValue.invoiceId = invoiceId;
            ccpGetInvoiceResponse1 retVal = ((Controller)(this)).ccpGetInvoice(inValue);
            return retVal.ccpGetInvoiceResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ccpCreateInvoiceResponse1 Controller.ccpCreateInvoice(ccpCreateInvoice1 request)
        {
            return base.Channel.ccpCreateInvoice(request);
        }
        
        public InvoiceVW ccpCreateInvoice(int collectionId, int contractId, InvoiceVW invoiceVW)
        {
            ccpCreateInvoice1 inValue = new ccpCreateInvoice1();
            inValue.collectionId = collectionId;
            inValue.contractId = contractId;
            inValue.invoiceVW = invoiceVW;
            ccpCreateInvoiceResponse1 retVal = ((Controller)(this)).ccpCreateInvoice(inValue);
            return retVal.ccpCreateInvoiceResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getDocListingFileResponse1 Controller.getDocListingFile(getDocListingFile1 request)
        {
            return base.Channel.getDocListingFile(request);
        }
        
        public FileVW getDocListingFile(string projectNumber, int docListingFileId, bool withAttachment)
        {
            getDocListingFile1 inValue = new getDocListingFile1();
            inValue.projectNumber = projectNumber;
            inValue.docListingFileId = docListingFileId;
            inValue.withAttachment = withAttachment;
            getDocListingFileResponse1 retVal = ((Controller)(this)).getDocListingFile(inValue);
            return retVal.getDocListingFileResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getUserLanguageResponse1 Controller.getUserLanguage(getUserLanguage1 request)
        {
            return base.Channel.getUserLanguage(request);
        }
        
        public string getUserLanguage()
        {
            getUserLanguage1 inValue = new getUserLanguage1();
            getUserLanguageResponse1 retVal = ((Controller)(this)).getUserLanguage(inValue);
            return retVal.getUserLanguageResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        setDirectoryResponse1 Controller.setDirectory(setDirectory1 request)
        {
            return base.Channel.setDirectory(request);
        }
        
        public string setDirectory(string projectNumber, DirVW directory)
        {
            setDirectory1 inValue = new setDirectory1();
            inValue.projectNumber = projectNumber;
            inValue.directory = directory;
            setDirectoryResponse1 retVal = ((Controller)(this)).setDirectory(inValue);
            return retVal.setDirectoryResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getDistributionListFilesResponse Controller.getDistributionListFiles(getDistributionListFiles1 request)
        {
            return base.Channel.getDistributionListFiles(request);
        }
        
        public FileVW[] getDistributionListFiles(string projectNumber, int distributionListID, bool withDownloadURL)
        {
            getDistributionListFiles1 inValue = new getDistributionListFiles1();
            inValue.projectNumber = projectNumber;
            inValue.distributionListID = distributionListID;
            inValue.withDownloadURL = withDownloadURL;
            getDistributionListFilesResponse retVal = ((Controller)(this)).getDistributionListFiles(inValue);
            return retVal.getDistributionListFilesResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        searchDirsResponse Controller.searchDirs(searchDirs1 request)
        {
            return base.Channel.searchDirs(request);
        }
        
        public DirVW[] searchDirs(string projectNumber, DirVW dir)
        {
            searchDirs1 inValue = new searchDirs1();
            inValue.projectNumber = projectNumber;
            inValue.dir = dir;
            searchDirsResponse retVal = ((Controller)(this)).searchDirs(inValue);
            return retVal.searchDirsResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ccpDeleteInvoiceResponse1 Controller.ccpDeleteInvoice(ccpDeleteInvoice1 request)
        {
            return base.Channel.ccpDeleteInvoice(request);
        }
        
        public string ccpDeleteInvoice(int invoiceId)
        {
            ccpDeleteInvoice1 inValue = new ccpDeleteInvoice1();
            inValue.invoiceId = invoiceId;
            ccpDeleteInvoiceResponse1 retVal = ((Controller)(this)).ccpDeleteInvoice(inValue);
            return retVal.ccpDeleteInvoiceResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        searchFilesResponse Controller.searchFiles(searchFiles1 request)
        {
            return base.Channel.searchFiles(request);
        }
        
        public FileVW[] searchFiles(string projectNumber, FileVW file)
        {
            searchFiles1 inValue = new searchFiles1();
            inValue.projectNumber = projectNumber;
            inValue.file = file;
            searchFilesResponse retVal = ((Controller)(this)).searchFiles(inValue);
            return retVal.searchFilesResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        moveDirectoryResponse1 Controller.moveDirectory(moveDirectory1 request)
        {
            return base.Channel.moveDirectory(request);
        }
        
        public string moveDirectory(string projectNumber, int srcDirectoryId, int destDirectoryId)
        {
            moveDirectory1 inValue = new moveDirectory1();
            inValue.projectNumber = projectNumber;
            inValue.srcDirectoryId = srcDirectoryId;
            inValue.destDirectoryId = destDirectoryId;
            moveDirectoryResponse1 retVal = ((Controller)(this)).moveDirectory(inValue);
            return retVal.moveDirectoryResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        updateDirectoryResponse1 Controller.updateDirectory(updateDirectory1 request)
        {
            return base.Channel.updateDirectory(request);
        }
        
        public string updateDirectory(string projectNumber, DirVW directoryToUpdate)
        {
            updateDirectory1 inValue = new updateDirectory1();
            inValue.projectNumber = projectNumber;
            inValue.directoryToUpdate = directoryToUpdate;
            updateDirectoryResponse1 retVal = ((Controller)(this)).updateDirectory(inValue);
            return retVal.updateDirectoryResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        setFileLockedResponse1 Controller.setFileLocked(setFileLocked1 request)
        {
            return base.Channel.setFileLocked(request);
        }
        
        public bool setFileLocked(string projectNumber, int fileId, bool locked, string lockedNote)
        {
            setFileLocked1 inValue = new setFileLocked1();
            inValue.projectNumber = projectNumber;
            inValue.fileId = fileId;
            inValue.locked = locked;
            inValue.lockedNote = lockedNote;
            setFileLockedResponse1 retVal = ((Controller)(this)).setFileLocked(inValue);
            return retVal.setFileLocked;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getMetadataResponse1 Controller.getMetadata(getMetadata1 request)
        {
            return base.Channel.getMetadata(request);
        }
        
        public MetadataVW getMetadata(string projectNumber, int fileId)
        {
            getMetadata1 inValue = new getMetadata1();
            inValue.projectNumber = projectNumber;
            inValue.fileId = fileId;
            getMetadataResponse1 retVal = ((Controller)(this)).getMetadata(inValue);
            return retVal.getMetadataResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getProjectsResponse Controller.getProjects(getProjects1 request)
        {
            return base.Channel.getProjects(request);
        }
        
        public ProjectVW[] getProjects()
        {
            getProjects1 inValue = new getProjects1();
            getProjectsResponse retVal = ((Controller)(this)).getProjects(inValue);
            return retVal.getProjectsResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        makeDirectoryResponse1 Controller.makeDirectory(makeDirectory1 request)
        {
            return base.Channel.makeDirectory(request);
        }
        
        public DirVW makeDirectory(string projectNumber, DirVW directoryToCreate)
        {
            makeDirectory1 inValue = new makeDirectory1();
            inValue.projectNumber = projectNumber;
            inValue.directoryToCreate = directoryToCreate;
            makeDirectoryResponse1 retVal = ((Controller)(this)).makeDirectory(inValue);
            return retVal.makeDirectoryResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getDistributionListFilesStructureResponse Controller.getDistributionListFilesStructure(getDistributionListFilesStructure1 request)
        {
            return base.Channel.getDistributionListFilesStructure(request);
        }
        
        public DistributionListFileVW[] getDistributionListFilesStructure(string projectNumber, int distributionListID, bool withDownloadURL)
        {
            getDistributionListFilesStructure1 inValue = new getDistributionListFilesStructure1();
            inValue.projectNumber = projectNumber;
            inValue.distributionListID = distributionListID;
            inValue.withDownloadURL = withDownloadURL;
            getDistributionListFilesStructureResponse retVal = ((Controller)(this)).getDistributionListFilesStructure(inValue);
            return retVal.getDistributionListFilesStructureResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getDistributionFilesResponse Controller.getDistributionFiles(getDistributionFiles1 request)
        {
            return base.Channel.getDistributionFiles(request);
        }
        
        public FileVW[] getDistributionFiles(string projectNumber)
        {
            getDistributionFiles1 inValue = new getDistributionFiles1();
            inValue.projectNumber = projectNumber;
            getDistributionFilesResponse retVal = ((Controller)(this)).getDistributionFiles(inValue);
            return retVal.getDistributionFilesResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        moveFileResponse1 Controller.moveFile(moveFile1 request)
        {
            return base.Channel.moveFile(request);
        }
        
        public string moveFile(string projectNumber, int fileId, int destDirectoryId)
        {
            moveFile1 inValue = new moveFile1();
            inValue.projectNumber = projectNumber;
            inValue.fileId = fileId;
            inValue.destDirectoryId = destDirectoryId;
            moveFileResponse1 retVal = ((Controller)(this)).moveFile(inValue);
            return retVal.moveFileResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getDistributionListsResponse Controller.getDistributionLists(getDistributionLists1 request)
        {
            return base.Channel.getDistributionLists(request);
        }
        
        public DistributionListVW[] getDistributionLists(string projectNumber)
        {
            getDistributionLists1 inValue = new getDistributionLists1();
            inValue.projectNumber = projectNumber;
            getDistributionListsResponse retVal = ((Controller)(this)).getDistributionLists(inValue);
            return retVal.getDistributionListsResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getFilesFromDirectoryWithPreviewResponse Controller.getFilesFromDirectoryWithPreview(getFilesFromDirectoryWithPreview1 request)
        {
            return base.Channel.getFilesFromDirectoryWithPreview(request);
        }
        
        public FileVW[] getFilesFromDirectoryWithPreview(string projectNumber, int dirId, bool withAttachment, int previewType)
        {
            getFilesFromDirectoryWithPreview1 inValue = new getFilesFromDirectoryWithPreview1();
            inValue.projectNumber = projectNumber;
            inValue.dirId = dirId;
            inValue.withAttachment = withAttachment;
            inValue.previewType = previewType;
            getFilesFromDirectoryWithPreviewResponse retVal = ((Controller)(this)).getFilesFromDirectoryWithPreview(inValue);
            return retVal.getFilesFromDirectoryWithPreviewResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getDistributionFileResponse1 Controller.getDistributionFile(getDistributionFile1 request)
        {
            return base.Channel.getDistributionFile(request);
        }
        
        public FileVW getDistributionFile(string projectNumber, int fileId, bool withAttachment)
        {
            getDistributionFile1 inValue = new getDistributionFile1();
            inValue.projectNumber = projectNumber;
            inValue.fileId = fileId;
            inValue.withAttachment = withAttachment;
            getDistributionFileResponse1 retVal = ((Controller)(this)).getDistributionFile(inValue);
            return retVal.getDistributionFileResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getDirectoryResponse1 Controller.getDirectory(getDirectory1 request)
        {
            return base.Channel.getDirectory(request);
        }
        
        public DirVW getDirectory(string projectNumber, int dirId)
        {
            getDirectory1 inValue = new getDirectory1();
            inValue.projectNumber = projectNumber;
            inValue.dirId = dirId;
            getDirectoryResponse1 retVal = ((Controller)(this)).getDirectory(inValue);
            return retVal.getDirectoryResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ccpGetCollectionsResponse Controller.ccpGetCollections(ccpGetCollections1 request)
        {
            return base.Channel.ccpGetCollections(request);
        }
        
        public CCP_CollectionVW[] ccpGetCollections()
        {
            ccpGetCollections1 inValue = new ccpGetCollections1();
            ccpGetCollectionsResponse retVal = ((Controller)(this)).ccpGetCollections(inValue);
            return retVal.ccpGetCollections;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        deleteDirectoryResponse1 Controller.deleteDirectory(deleteDirectory1 request)
        {
            return base.Channel.deleteDirectory(request);
        }
        
        public string deleteDirectory(string projectNumber, int directoryId)
        {
            deleteDirectory1 inValue = new deleteDirectory1();
            inValue.projectNumber = projectNumber;
            inValue.directoryId = directoryId;
            deleteDirectoryResponse1 retVal = ((Controller)(this)).deleteDirectory(inValue);
            return retVal.deleteDirectoryResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getFileHistoryResponse Controller.getFileHistory(getFileHistory1 request)
        {
            return base.Channel.getFileHistory(request);
        }
        
        public FileHistoryVW[] getFileHistory(string projectNumber, int fileId)
        {
            getFileHistory1 inValue = new getFileHistory1();
            inValue.projectNumber = projectNumber;
            inValue.fileId = fileId;
            getFileHistoryResponse retVal = ((Controller)(this)).getFileHistory(inValue);
            return retVal.getFileHistoryResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getDocListingFileHistoryVersionResponse Controller.getDocListingFileHistoryVersion(getDocListingFileHistoryVersion1 request)
        {
            return base.Channel.getDocListingFileHistoryVersion(request);
        }
        
        public FileHistoryVW[] getDocListingFileHistoryVersion(string projectNumber, int docListingFileId, int fileVersion)
        {
            getDocListingFileHistoryVersion1 inValue = new getDocListingFileHistoryVersion1();
            inValue.projectNumber = projectNumber;
            inValue.docListingFileId = docListingFileId;
            inValue.fileVersion = fileVersion;
            getDocListingFileHistoryVersionResponse retVal = ((Controller)(this)).getDocListingFileHistoryVersion(inValue);
            return retVal.getDocListingFileHistoryVersionResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getDocListingsResponse Controller.getDocListings(getDocListings1 request)
        {
            return base.Channel.getDocListings(request);
        }
        
        public DocListingVW[] getDocListings(string projectNumber)
        {
            getDocListings1 inValue = new getDocListings1();
            inValue.projectNumber = projectNumber;
            getDocListingsResponse retVal = ((Controller)(this)).getDocListings(inValue);
            return retVal.getDocListingsResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getDocListingFoldersResponse Controller.getDocListingFolders(getDocListingFolders1 request)
        {
            return base.Channel.getDocListingFolders(request);
        }
        
        public DocListingFolderVW[] getDocListingFolders(string projectNumber, int docListingId)
        {
            getDocListingFolders1 inValue = new getDocListingFolders1();
            inValue.projectNumber = projectNumber;
            inValue.docListingId = docListingId;
            getDocListingFoldersResponse retVal = ((Controller)(this)).getDocListingFolders(inValue);
            return retVal.getDocListingFoldersResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getDocListingFileVersionResponse1 Controller.getDocListingFileVersion(getDocListingFileVersion1 request)
        {
            return base.Channel.getDocListingFileVersion(request);
        }
        
        public FileVW getDocListingFileVersion(string projectNumber, int fileVersion, int docListingFileId, bool withAttachment)
        {
            getDocListingFileVersion1 inValue = new getDocListingFileVersion1();
            inValue.projectNumber = projectNumber;
            inValue.fileVersion = fileVersion;
            inValue.docListingFileId = docListingFileId;
            inValue.withAttachment = withAttachment;
            getDocListingFileVersionResponse1 retVal = ((Controller)(this)).getDocListingFileVersion(inValue);
            return retVal.getDocListingFileVersionResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        publishNewFileVersionResponse1 Controller.publishNewFileVersion(publishNewFileVersion1 request)
        {
            return base.Channel.publishNewFileVersion(request);
        }
        
        public FileVW publishNewFileVersion(string projectNumber, int fileId, int approvalProcedureId)
        {
            publishNewFileVersion1 inValue = new publishNewFileVersion1();
            inValue.projectNumber = projectNumber;
            inValue.fileId = fileId;
            inValue.approvalProcedureId = approvalProcedureId;
            publishNewFileVersionResponse1 retVal = ((Controller)(this)).publishNewFileVersion(inValue);
            return retVal.publishNewFileVersionResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getDocListingFileHistoryResponse Controller.getDocListingFileHistory(getDocListingFileHistory1 request)
        {
            return base.Channel.getDocListingFileHistory(request);
        }
        
        public FileHistoryVW[] getDocListingFileHistory(string projectNumber, int docListingFileId)
        {
            getDocListingFileHistory1 inValue = new getDocListingFileHistory1();
            inValue.projectNumber = projectNumber;
            inValue.docListingFileId = docListingFileId;
            getDocListingFileHistoryResponse retVal = ((Controller)(this)).getDocListingFileHistory(inValue);
            return retVal.getDocListingFileHistoryResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getFileHistoryVersionResponse Controller.getFileHistoryVersion(getFileHistoryVersion1 request)
        {
            return base.Channel.getFileHistoryVersion(request);
        }
        
        public FileHistoryVW[] getFileHistoryVersion(string projectNumber, int docListingFileId, int docListingFileVersion)
        {
            getFileHistoryVersion1 inValue = new getFileHistoryVersion1();
            inValue.projectNumber = projectNumber;
            inValue.docListingFileId = docListingFileId;
            inValue.docListingFileVersion = docListingFileVersion;
            getFileHistoryVersionResponse retVal = ((Controller)(this)).getFileHistoryVersion(inValue);
            return retVal.getFileHistoryVersionResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ccpGetContractsResponse Controller.ccpGetContracts(ccpGetContracts1 request)
        {
            return base.Channel.ccpGetContracts(request);
        }
        
        public CCP_ContractVW[] ccpGetContracts(int contractGroupId)
        {
            ccpGetContracts1 inValue = new ccpGetContracts1();
            inValue.contractGroupId = contractGroupId;
            ccpGetContractsResponse retVal = ((Controller)(this)).ccpGetContracts(inValue);
            return retVal.ccpGetContracts;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getFileResponse1 Controller.getFile(getFile1 request)
        {
            return base.Channel.getFile(request);
        }
        
        public FileVW getFile(string projectNumber, int fileId, bool withAttachment)
        {
            getFile1 inValue = new getFile1();
            inValue.projectNumber = projectNumber;
            inValue.fileId = fileId;
            inValue.withAttachment = withAttachment;
            getFileResponse1 retVal = ((Controller)(this)).getFile(inValue);
            return retVal.getFileResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getFileContributorsDataResponse Controller.getFileContributorsData(getFileContributorsData1 request)
        {
            return base.Channel.getFileContributorsData(request);
        }
        
        public FileVW[] getFileContributorsData(string projectNumber, int[] fileIds)
        {
            getFileContributorsData1 inValue = new getFileContributorsData1();
            inValue.projectNumber = projectNumber;
            inValue.fileIds = fileIds;
            getFileContributorsDataResponse retVal = ((Controller)(this)).getFileContributorsData(inValue);
            return retVal.getFileContributorsData;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getCompanyDataResponse1 Controller.getCompanyData(getCompanyData1 request)
        {
            return base.Channel.getCompanyData(request);
        }
        
        public CompanyVW getCompanyData()
        {
            getCompanyData1 inValue = new getCompanyData1();
            getCompanyDataResponse1 retVal = ((Controller)(this)).getCompanyData(inValue);
            return retVal.getCompanyDataResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getApprovedProceduresResponse Controller.getApprovedProcedures(getApprovedProcedures1 request)
        {
            return base.Channel.getApprovedProcedures(request);
        }
        
        public ApprovedProcedureVW[] getApprovedProcedures(string projectNumber)
        {
            getApprovedProcedures1 inValue = new getApprovedProcedures1();
            inValue.projectNumber = projectNumber;
            getApprovedProceduresResponse retVal = ((Controller)(this)).getApprovedProcedures(inValue);
            return retVal.getApprovedProceduresResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ccpGetContractGroupsResponse Controller.ccpGetContractGroups(ccpGetContractGroups1 request)
        {
            return base.Channel.ccpGetContractGroups(request);
        }
        
        public CCP_ContractGroupVW[] ccpGetContractGroups(int caseId)
        {
            ccpGetContractGroups1 inValue = new ccpGetContractGroups1();
            inValue.caseId = caseId;
            ccpGetContractGroupsResponse retVal = ((Controller)(this)).ccpGetContractGroups(inValue);
            return retVal.ccpGetContractGroups;
        }
    }
}
