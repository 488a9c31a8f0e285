/*
 * Declares the WCF operations of one service in the suite. Together they cover payment acceptance,
 * records of CodeInfo keys and users, lists built from those records, folder and file listing with
 * chunked and streamed file transfer, mail and message texts, a TreeNodes folder and file tree,
 * and UserLog entries. Each method is one request and reply exchange. Results come back either as
 * the return value or through out parameters, which WCF carries in the reply message beside the
 * return value. Many operations return a bool and hand the data back through such an out
 * parameter.
 */
using System.ServiceModel;

// The TIPS service contract, as the generated ServiceTFMClient (Reference.cs) calls it.
[ServiceContract]
public interface IServiceTFM
{
    /// <summary>
    /// The out parameter comes first and the input second. The caller gets the stored AcceptPayment
    /// back alongside the bool, so a false result can still carry an object.
    /// </summary>
    [OperationContract] bool InsertAcceptPayment(out TIPS_WCF.AcceptPayment pay_out, TIPS_WCF.AcceptPayment pay);
    [OperationContract] TIPS_WCF.AcceptPayment GetAcceptPayment(TIPS_WCF.AcceptPayment pay);
    [OperationContract] bool IsAccepted(int CodeID);
    [OperationContract] bool SendAcceptMail(out TIPS_WCF.AcceptPayment outParam, TIPS_WCF.AcceptPayment inParam);
    [OperationContract] bool AddProj(TIPS_WCF.CodeInfo info, string proj);
    [OperationContract] bool BlockCode(TIPS_WCF.CodeInfo info, bool block);
    [OperationContract] bool CheckKey(out TIPS_WCF.CodeInfo resultInfo, TIPS_WCF.CodeInfo info);
    [OperationContract] bool CheckUser(out TIPS_WCF.CodeInfo resultInfo, TIPS_WCF.CodeInfo info);
    /// <summary>
    /// Looks up the same out CodeInfo as CheckUser, but by a plain int id instead of a filled-in
    /// CodeInfo.
    /// </summary>
    [OperationContract] bool CheckUserByID(out TIPS_WCF.CodeInfo resultInfo, int codeid);
    [OperationContract] bool DeleteCodeInfo(TIPS_WCF.CodeInfo info);
    [OperationContract] string[] DisplayAll(TIPS_WCF.CodeInfo info);
    [OperationContract] string GenerateKey(TIPS_WCF.CodeInfo info);
    [OperationContract] TIPS_WCF.CodeInfo[] GetAll(TIPS_WCF.CodeInfo info);
    [OperationContract] string[] GetAllCompanies(TIPS_WCF.CodeInfo info);
    [OperationContract] int GetAllCount();
    [OperationContract] string[] GetAllCountryCodes(TIPS_WCF.CodeInfo info);
    [OperationContract] string[] GetAllProducts(TIPS_WCF.CodeInfo info);
    [OperationContract] string[] GetAllPayInfos(TIPS_WCF.CodeInfo info);
    [OperationContract] string[] GetAllPayStatuses(TIPS_WCF.CodeInfo info);
    /// <summary>
    /// Besides the bool, the service reports an int row count through rows. sendmail is passed on
    /// as a flag with the insert.
    /// </summary>
    [OperationContract] bool InsertInfo(out int rows, TIPS_WCF.CodeInfo info, bool sendmail);
    [OperationContract] bool SendNewEmail(out TIPS_WCF.CodeInfo resultInfo, int codeid, string email);
    [OperationContract] bool SetBIM(TIPS_WCF.CodeInfo info, bool bim);
    [OperationContract] bool SetDefaultValues(out TIPS_WCF.CodeInfo resultInfo, TIPS_WCF.CodeInfo info);
    [OperationContract] bool SetLog(TIPS_WCF.CodeInfo info, bool log);
    [OperationContract] bool SetQMS(TIPS_WCF.CodeInfo info, bool qms);
    [OperationContract] bool UpdateInfo(TIPS_WCF.CodeInfo info);
    [OperationContract] string[] GetSubDirectories(string directory);
    [OperationContract] string[] GetFiles(string directory);
    /// <summary>
    /// Reads a piece of a file: the caller names a byte count and an offset, and gets the bytes
    /// through the out array alongside an int result. Reading a whole file takes repeated calls
    /// with a moved offset.
    /// </summary>
    [OperationContract] int RetrieveFile(out byte[] bytes, string filename, int amountToRead, int offset);
    /// <summary>
    /// Unlike RetrieveFile, the download and the upload exchange whole message objects (FileObject,
    /// FileStreamObject, UploadFileResponse) rather than loose parameters.
    /// </summary>
    [OperationContract] FileStreamObject DownloadFile(FileObject request);
    [OperationContract] UploadFileResponse UploadFile(FileStreamObject request);
    [OperationContract] string GetDateFormat();
    [OperationContract] string GetKeyMessageText(TIPS_WCF.CodeInfo info);
    [OperationContract] string GetAcceptMessageText(TIPS_WCF.CodeInfo info, string localization);
    [OperationContract] string GetMonthlyFee(string localization);
    /// <summary>
    /// Takes several recipient addresses in one call. On failure, error returns text through the
    /// out parameter beside the false result.
    /// </summary>
    [OperationContract] bool SendEmailMessage(out string error, string[] email_address, string email_subject, string email_body);
    /// <summary>
    /// Both tree reads return arrays of TreeNodes. GetAllNodes is keyed by the bwpn string, and
    /// GetNodes by a node passed in.
    /// </summary>
    [OperationContract] TIPS_WCF.TreeNodes[] GetAllNodes(string bwpn);
    [OperationContract] TIPS_WCF.TreeNodes[] GetNodes(TIPS_WCF.TreeNodes node);
    /// <summary>
    /// The folder and file edits from here to CountFiles all take one TreeNodes and return an int
    /// rather than a bool.
    /// </summary>
    [OperationContract] int InsertFolder(TIPS_WCF.TreeNodes node);
    [OperationContract] int DeleteFolder(TIPS_WCF.TreeNodes node);
    [OperationContract] int MoveFolder(TIPS_WCF.TreeNodes node);
    [OperationContract] int CopyFolder(TIPS_WCF.TreeNodes node);
    [OperationContract] int InsertFile(TIPS_WCF.TreeNodes node);
    [OperationContract] int DeleteFile(TIPS_WCF.TreeNodes node);
    [OperationContract] int MoveFile(TIPS_WCF.TreeNodes node);
    [OperationContract] int CopyFile(TIPS_WCF.TreeNodes node);
    [OperationContract] TIPS_WCF.TreeNodes[] GetFilesInFolder(TIPS_WCF.TreeNodes node);
    [OperationContract] int CountFolders(TIPS_WCF.TreeNodes node);
    [OperationContract] int CountFiles(TIPS_WCF.TreeNodes node);
    [OperationContract] TIPS_WCF.TreeNodes GetTopNode(string bwpn);
    [OperationContract] TIPS_WCF.UserLog[] GetAllLog(TIPS_WCF.UserLog info);
    [OperationContract] TIPS_WCF.UserLog[] GetAllSynkInfo();
    [OperationContract] string GetLastUse(int codeID);
    [OperationContract] string[] GetLog(TIPS_WCF.UserLog info);
    [OperationContract] int GetLogCount(int codeID);
    [OperationContract] string[] GetProjects(int codeID);
    [OperationContract] bool InsertLog(TIPS_WCF.UserLog info);
}
