[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
[System.ServiceModel.MessageContractAttribute(WrapperName="FileObject", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
public class FileObject {
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
    public string FileName;
    
    public FileObject() {
    }
    
    public FileObject(string FileName) {
        this.FileName = FileName;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
[System.ServiceModel.MessageContractAttribute(WrapperName="FileStreamObject", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
public class FileStreamObject {
    
    [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
    public string FileName;
    
    [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
    public long Length;
    
    [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
    public string Project;
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
    public System.IO.Stream FileByteStream;
    
    public FileStreamObject() {
    }
    
    public FileStreamObject(string FileName, long Length, string Project, System.IO.Stream FileByteStream) {
        this.FileName = FileName;
        this.Length = Length;
        this.Project = Project;
        this.FileByteStream = FileByteStream;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
public class UploadFileResponse {
    
    public UploadFileResponse() {
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
public class ServiceTFMClient : System.ServiceModel.ClientBase<IServiceTFM>, IServiceTFM {
    
    public ServiceTFMClient() {
    }
    
    public ServiceTFMClient(string endpointConfigurationName) : 
            base(endpointConfigurationName) {
    }
    
    public ServiceTFMClient(string endpointConfigurationName, string remoteAddress) : 
            base(endpointConfigurationName, remoteAddress) {
    }
    
    public ServiceTFMClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
            base(endpointConfigurationName, remoteAddress) {
    }
    
    public ServiceTFMClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
            base(binding, remoteAddress) {
    }
    
    public bool InsertAcceptPayment(out TIPS_WCF.AcceptPayment pay_out, TIPS_WCF.AcceptPayment pay) {
        return base.Channel.InsertAcceptPayment(out pay_out, pay);
    }
    
    public TIPS_WCF.AcceptPayment GetAcceptPayment(TIPS_WCF.AcceptPayment pay) {
        return base.Channel.GetAcceptPayment(pay);
    }
    
    public bool IsAccepted(int CodeID) {
        return base.Channel.IsAccepted(CodeID);
    }
    
    public bool SendAcceptMail(out TIPS_WCF.AcceptPayment outParam, TIPS_WCF.AcceptPayment inParam) {
        return base.Channel.SendAcceptMail(out outParam, inParam);
    }
    
    public bool AddProj(TIPS_WCF.CodeInfo info, string proj) {
        return base.Channel.AddProj(info, proj);
    }
    
    public bool BlockCode(TIPS_WCF.CodeInfo info, bool block) {
        return base.Channel.BlockCode(info, block);
    }
    
    public bool CheckKey(out TIPS_WCF.CodeInfo resultInfo, TIPS_WCF.CodeInfo info) {
        return base.Channel.CheckKey(out resultInfo, info);
    }
    
    public bool CheckUser(out TIPS_WCF.CodeInfo resultInfo, TIPS_WCF.CodeInfo info) {
        return base.Channel.CheckUser(out resultInfo, info);
    }
    
    public bool CheckUserByID(out TIPS_WCF.CodeInfo resultInfo, int codeid) {
        return base.Channel.CheckUserByID(out resultInfo, codeid);
    }
    
    public bool DeleteCodeInfo(TIPS_WCF.CodeInfo info) {
        return base.Channel.DeleteCodeInfo(info);
    }
    
    public string[] DisplayAll(TIPS_WCF.CodeInfo info) {
        return base.Channel.DisplayAll(info);
    }
    
    public string GenerateKey(TIPS_WCF.CodeInfo info) {
        return base.Channel.GenerateKey(info);
    }
    
    public TIPS_WCF.CodeInfo[] GetAll(TIPS_WCF.CodeInfo info) {
        return base.Channel.GetAll(info);
    }
    
    public string[] GetAllCompanies(TIPS_WCF.CodeInfo info) {
        return base.Channel.GetAllCompanies(info);
    }
    
    public int GetAllCount() {
        return base.Channel.GetAllCount();
    }
    
    public string[] GetAllCountryCodes(TIPS_WCF.CodeInfo info) {
        return base.Channel.GetAllCountryCodes(info);
    }
    
    public string[] GetAllProducts(TIPS_WCF.CodeInfo info) {
        return base.Channel.GetAllProducts(info);
    }
    
    public string[] GetAllPayInfos(TIPS_WCF.CodeInfo info) {
        return base.Channel.GetAllPayInfos(info);
    }
    
    public string[] GetAllPayStatuses(TIPS_WCF.CodeInfo info) {
        return base.Channel.GetAllPayStatuses(info);
    }
    
    public bool InsertInfo(out int rows, TIPS_WCF.CodeInfo info, bool sendmail) {
        return base.Channel.InsertInfo(out rows, info, sendmail);
    }
    
    public bool SendNewEmail(out TIPS_WCF.CodeInfo resultInfo, int codeid, string email) {
        return base.Channel.SendNewEmail(out resultInfo, codeid, email);
    }
    
    public bool SetBIM(TIPS_WCF.CodeInfo info, bool bim) {
        return base.Channel.SetBIM(info, bim);
    }
    
    public bool SetDefaultValues(out TIPS_WCF.CodeInfo resultInfo, TIPS_WCF.CodeInfo info) {
        return base.Channel.SetDefaultValues(out resultInfo, info);
    }
    
    public bool SetLog(TIPS_WCF.CodeInfo info, bool log) {
        return base.Channel.SetLog(info, log);
    }
    
    public bool SetQMS(TIPS_WCF.CodeInfo info, bool qms) {
        return base.Channel.SetQMS(info, qms);
    }
    
    public bool UpdateInfo(TIPS_WCF.CodeInfo info) {
        return base.Channel.UpdateInfo(info);
    }
    
    public string[] GetSubDirectories(string directory) {
        return base.Channel.GetSubDirectories(directory);
    }
    
    public string[] GetFiles(string directory) {
        return base.Channel.GetFiles(directory);
    }
    
    public int RetrieveFile(out byte[] bytes, string filename, int amountToRead, int offset) {
        return base.Channel.RetrieveFile(out bytes, filename, amountToRead, offset);
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    FileStreamObject IServiceTFM.DownloadFile(FileObject request) {
        return base.Channel.DownloadFile(request);
    }
    
    public long DownloadFile(ref string FileName, out string Project, out System.IO.Stream FileByteStream) {
        FileObject inValue = new FileObject();
        inValue.FileName = FileName;
        FileStreamObject retVal = ((IServiceTFM)(this)).DownloadFile(inValue);
        FileName = retVal.FileName;
        Project = retVal.Project;
        FileByteStream = retVal.FileByteStream;
        return retVal.Length;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    UploadFileResponse IServiceTFM.UploadFile(FileStreamObject request) {
        return base.Channel.UploadFile(request);
    }

    public void UploadFile(string FileName, long Length, string Project, System.IO.Stream FileByteStream) {
        FileStreamObject inValue = new FileStreamObject();
        inValue.FileName = FileName;
        inValue.Length = Length;
        inValue.Project = Project;
        inValue.FileByteStream = FileByteStream;
        UploadFileResponse retVal = ((IServiceTFM)(this)).UploadFile(inValue);
    }
    
    public string GetDateFormat() {
        return base.Channel.GetDateFormat();
    }
    
    public string GetKeyMessageText(TIPS_WCF.CodeInfo info) {
        return base.Channel.GetKeyMessageText(info);
    }
    
    public string GetAcceptMessageText(TIPS_WCF.CodeInfo info, string localization) {
        return base.Channel.GetAcceptMessageText(info, localization);
    }
    
    public string GetMonthlyFee(string localization) {
        return base.Channel.GetMonthlyFee(localization);
    }
    
    public bool SendEmailMessage(out string error, string[] email_address, string email_subject, string email_body) {
        return base.Channel.SendEmailMessage(out error, email_address, email_subject, email_body);
    }
    
    public TIPS_WCF.TreeNodes[] GetAllNodes(string bwpn) {
        return base.Channel.GetAllNodes(bwpn);
    }
    
    public TIPS_WCF.TreeNodes[] GetNodes(TIPS_WCF.TreeNodes node) {
        return base.Channel.GetNodes(node);
    }
    
    public int InsertFolder(TIPS_WCF.TreeNodes node) {
        return base.Channel.InsertFolder(node);
    }
    
    public int DeleteFolder(TIPS_WCF.TreeNodes node) {
        return base.Channel.DeleteFolder(node);
    }
    
    public int MoveFolder(TIPS_WCF.TreeNodes node) {
        return base.Channel.MoveFolder(node);
    }
    
    public int CopyFolder(TIPS_WCF.TreeNodes node) {
        return base.Channel.CopyFolder(node);
    }
    
    public int InsertFile(TIPS_WCF.TreeNodes node) {
        return base.Channel.InsertFile(node);
    }
    
    public int DeleteFile(TIPS_WCF.TreeNodes node) {
        return base.Channel.DeleteFile(node);
    }
    
    public int MoveFile(TIPS_WCF.TreeNodes node) {
        return base.Channel.MoveFile(node);
    }
    
    public int CopyFile(TIPS_WCF.TreeNodes node) {
        return base.Channel.CopyFile(node);
    }
    
    public TIPS_WCF.TreeNodes[] GetFilesInFolder(TIPS_WCF.TreeNodes node) {
        return base.Channel.GetFilesInFolder(node);
    }
    
    public int CountFolders(TIPS_WCF.TreeNodes node) {
        return base.Channel.CountFolders(node);
    }
    
    public int CountFiles(TIPS_WCF.TreeNodes node) {
        return base.Channel.CountFiles(node);
    }
    
    public TIPS_WCF.TreeNodes GetTopNode(string bwpn) {
        return base.Channel.GetTopNode(bwpn);
    }
    
    public TIPS_WCF.UserLog[] GetAllLog(TIPS_WCF.UserLog info) {
        return base.Channel.GetAllLog(info);
    }
    
    public TIPS_WCF.UserLog[] GetAllSynkInfo() {
        return base.Channel.GetAllSynkInfo();
    }
    
    public string GetLastUse(int codeID) {
        return base.Channel.GetLastUse(codeID);
    }
    
    public string[] GetLog(TIPS_WCF.UserLog info) {
        return base.Channel.GetLog(info);
    }
    
    public int GetLogCount(int codeID) {
        return base.Channel.GetLogCount(codeID);
    }
    
    public string[] GetProjects(int codeID) {
        return base.Channel.GetProjects(codeID);
    }
    
    public bool InsertLog(TIPS_WCF.UserLog info) {
        return base.Channel.InsertLog(info);
    }
}

namespace TIPS_WCF {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="AcceptPayment", Namespace="http://schemas.datacontract.org/2004/07/TIPS_WCF")]
    public class AcceptPayment : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private int iCodeIDField;
        
        private int iIDField;
        
        private string sAcceptCommField;
        
        private string sAcceptTimeField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int iCodeID {
            get {
                return this.iCodeIDField;
            }
            set {
                this.iCodeIDField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int iID {
            get {
                return this.iIDField;
            }
            set {
                this.iIDField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string sAcceptComm {
            get {
                return this.sAcceptCommField;
            }
            set {
                this.sAcceptCommField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string sAcceptTime {
            get {
                return this.sAcceptTimeField;
            }
            set {
                this.sAcceptTimeField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="CodeInfo", Namespace="http://schemas.datacontract.org/2004/07/TIPS_WCF")]
    public class CodeInfo : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private bool bBIMactivatedField;
        
        private bool bBlockedField;
        
        private bool bLoggingField;
        
        private bool bQMSactivatedField;
        
        private int iIDField;
        
        private string sAppCodeField;
        
        private string sAppKeyField;
        
        private string sAppNameField;
        
        private string sBWCompField;
        
        private string sBWProjsField;
        
        private string sBWUserField;
        
        private string sCheckCommField;
        
        private string sCommentField;
        
        private string sCompanyField;
        
        private string sEmailField;
        
        private string sGenTimeField;
        
        private string sNameField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool bBIMactivated {
            get {
                return this.bBIMactivatedField;
            }
            set {
                this.bBIMactivatedField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool bBlocked {
            get {
                return this.bBlockedField;
            }
            set {
                this.bBlockedField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool bLogging {
            get {
                return this.bLoggingField;
            }
            set {
                this.bLoggingField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool bQMSactivated {
            get {
                return this.bQMSactivatedField;
            }
            set {
                this.bQMSactivatedField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int iID {
            get {
                return this.iIDField;
            }
            set {
                this.iIDField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string sAppCode {
            get {
                return this.sAppCodeField;
            }
            set {
                this.sAppCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string sAppKey {
            get {
                return this.sAppKeyField;
            }
            set {
                this.sAppKeyField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string sAppName {
            get {
                return this.sAppNameField;
            }
            set {
                this.sAppNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string sBWComp {
            get {
                return this.sBWCompField;
            }
            set {
                this.sBWCompField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string sBWProjs {
            get {
                return this.sBWProjsField;
            }
            set {
                this.sBWProjsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string sBWUser {
            get {
                return this.sBWUserField;
            }
            set {
                this.sBWUserField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string sCheckComm {
            get {
                return this.sCheckCommField;
            }
            set {
                this.sCheckCommField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string sComment {
            get {
                return this.sCommentField;
            }
            set {
                this.sCommentField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string sCompany {
            get {
                return this.sCompanyField;
            }
            set {
                this.sCompanyField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string sEmail {
            get {
                return this.sEmailField;
            }
            set {
                this.sEmailField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string sGenTime {
            get {
                return this.sGenTimeField;
            }
            set {
                this.sGenTimeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string sName {
            get {
                return this.sNameField;
            }
            set {
                this.sNameField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="TreeNodes", Namespace="http://schemas.datacontract.org/2004/07/TIPS_WCF")]
    public class TreeNodes : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string BWProjField;
        
        private string FileNameField;
        
        private string FolderNameField;
        
        private string HashCodeField;
        
        private int KeyField;
        
        private string OrgPathField;
        
        private int ParentKeyField;
        
        private int SubNodesField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BWProj {
            get {
                return this.BWProjField;
            }
            set {
                this.BWProjField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FileName {
            get {
                return this.FileNameField;
            }
            set {
                this.FileNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FolderName {
            get {
                return this.FolderNameField;
            }
            set {
                this.FolderNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string HashCode {
            get {
                return this.HashCodeField;
            }
            set {
                this.HashCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Key {
            get {
                return this.KeyField;
            }
            set {
                this.KeyField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OrgPath {
            get {
                return this.OrgPathField;
            }
            set {
                this.OrgPathField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ParentKey {
            get {
                return this.ParentKeyField;
            }
            set {
                this.ParentKeyField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int SubNodes {
            get {
                return this.SubNodesField;
            }
            set {
                this.SubNodesField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="UserLog", Namespace="http://schemas.datacontract.org/2004/07/TIPS_WCF")]
    public class UserLog : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private int iCodeIDField;
        
        private int iIDField;
        
        private string sGenTimeField;
        
        private string sInfoField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int iCodeID {
            get {
                return this.iCodeIDField;
            }
            set {
                this.iCodeIDField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int iID {
            get {
                return this.iIDField;
            }
            set {
                this.iIDField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string sGenTime {
            get {
                return this.sGenTimeField;
            }
            set {
                this.sGenTimeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string sInfo {
            get {
                return this.sInfoField;
            }
            set {
                this.sInfoField = value;
            }
        }
    }
}
