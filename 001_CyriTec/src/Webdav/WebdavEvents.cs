/*
 * Callback signatures for WebDAV operations. Copy, delete, move, upload and file-system operation
 * callbacks take a success flag, a status code and the response text. Folder refresh has separate
 * failure and success callbacks keyed by the folder href. PropFind completion combines both and
 * adds the item list.
 */
using System.Collections.Generic;

namespace Webdav
{
public delegate void CopyCompleteDel(bool requestSuccessfull, int statusCode, string responseStr ) ;
public delegate void DeleteCompleteDel(bool requestSuccessfull, int statusCode, string responseStr ) ;
public delegate void MoveCompleteDel(bool requestSuccessfull, int statusCode, string responseStr ) ;
public delegate void UploadCompleteDel(bool requestSuccessfull, int statusCode, string responseStr ) ;
public delegate void RefreshFolderFailedDel(string folderHref, int statusCode, string responseStr);
public delegate void RefreshFolderSuccessDel(string folderHref, List<WebdavItemInfo> files);
public delegate void PropfindCompleteDel(string folderHref, bool requestSuccessfull, int statusCode, string responseStr, List<WebdavItemInfo> files);
public delegate void FsOpResponseDel(bool requestSuccessfull, int statusCode, string FsOpResponse);

}
