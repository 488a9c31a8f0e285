using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Text;
using System.Windows.Forms;
using BwWrapper.dk.valnetix.ws;

using FileVW = BwWrapper.dk.valnetix.ws.FileVW;
using DirVW = BwWrapper.dk.valnetix.ws.DirVW;
using ProjectVW = BwWrapper.dk.valnetix.ws.ProjectVW;
using MetadataVW = BwWrapper.dk.valnetix.ws.MetadataVW;
using DocListingVW = BwWrapper.dk.valnetix.ws.DocListingVW;
using DocListingFolderVW = BwWrapper.dk.valnetix.ws.DocListingFolderVW;
using DocListingFileVW = BwWrapper.dk.valnetix.ws.DocListingFileVW;

namespace BwWrapper
{
	/// <summary>
	/// Wraps the generated ControllerClient proxy; every service call goes through the one client
	/// held in _valnetixWS.
	/// </summary>
	public class ValneTixBLL
	{
		/// <summary>
		/// The static field is shared by all instances, and DoStartup overwrites it with whatever
		/// address it is given.
		/// </summary>
		public static string EndPoint = "https://ws.bim2share.no/DociaWS/services/controller";

		private string _password;
		private string _username;
		private ControllerClient _valnetixWS;

		public string Password
		{
			get { return _password; }
			set { _password = value; }
		}

		public string Username
		{
			get { return _username; }
			set { _username = value; }
		}

        public ValneTixBLL(string endPoint)
        {
            ValneTixBLL.EndPoint = endPoint;
        }


		/// <summary>
		/// The client of the last Login; without one, DoStartup makes a new, unauthenticated one.
		/// </summary>
		public ControllerClient ValnetixWS
		{
			get
			{
				if (_valnetixWS == null) DoStartup(EndPoint);
				return _valnetixWS;
			}
		}

		/// <summary>
		/// This only tells whether a client object exists, not whether the service accepted the
		/// login.
		/// </summary>
		public bool IsLoggedIn()
		{
			if (_valnetixWS != null)
			{
				return true;
			}
			return false;
		}

		#region valnetix

		public void DoStartup(string endpointAddress)
		{
			EndPoint = endpointAddress;

			var ep = new EndpointAddress(EndPoint);
			// int.MaxValue allows replies of up to about 2 GB, such as file attachments sent as
			// MTOM.
			const int maxLen = int.MaxValue;
			var t_Timeout = new TimeSpan(0, 30, 0);

			var binding = new BasicHttpsBinding();
			binding.MessageEncoding = WSMessageEncoding.Mtom;
			// AllowCookies keeps the session cookie set by authenticate, so later calls on the
			// same client count as logged in.
			binding.AllowCookies = true;
			binding.MaxReceivedMessageSize = maxLen;
			binding.MaxBufferSize = maxLen;
			binding.MaxBufferPoolSize = maxLen;
			binding.BypassProxyOnLocal = false;
			binding.HostNameComparisonMode = HostNameComparisonMode.StrongWildcard;
			binding.TextEncoding = Encoding.UTF8;
			// Streamed mode lets large attachments pass without being buffered whole.
			binding.TransferMode = TransferMode.Streamed;
			binding.UseDefaultWebProxy = true;
			binding.Security.Mode = BasicHttpsSecurityMode.Transport;
			binding.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
			binding.Security.Transport.ProxyCredentialType = HttpProxyCredentialType.None;
			binding.Security.Message.ClientCredentialType = BasicHttpMessageCredentialType.UserName;
			binding.Security.Message.AlgorithmSuite = System.ServiceModel.Security.SecurityAlgorithmSuite.Default;
			binding.OpenTimeout = t_Timeout;
			binding.CloseTimeout = t_Timeout;
			binding.SendTimeout = t_Timeout;
			binding.ReceiveTimeout = t_Timeout;

			_valnetixWS = new ControllerClient(binding, ep);
		}

		/// <summary>
		/// An existing client returns true at once without checking the credentials; call Logout
		/// first to log in as another user.
		/// </summary>
		public bool Login(string username, string password, ref string Reason)
		{
			bool isLog = false;

			if (_valnetixWS != null)
			{
				return true;
			}
			try
			{
				DoStartup(EndPoint);

				var logStatus = _valnetixWS.authenticate(username, password);
				_username = username;
				_password = password;
				isLog = true;
				// Any reply other than the exact text "200 OK" counts as refused; the reply
				// becomes Reason, and the stored credentials and the client are dropped.
				if (logStatus != "200 OK") // "200 OK"
				{
					Reason = logStatus;
					_username = "";
					_password = "";
					isLog = false;
					_valnetixWS = null;
				}
			}
			catch (Exception ex)
			{
				var exMess = ex.Message;
				// On an exception Reason gets the message and false is returned; the client built
				// by DoStartup is dropped.
				Reason = exMess;
				_valnetixWS = null;
			}
			return isLog;
		}

		public bool Logout()
		{
			bool isOk = false;
			try
			{
				// Setting the client to null lets the next Login build a new client and
				// authenticate again.
				if (_valnetixWS != null)
				{
					_valnetixWS.Close();
					_valnetixWS = null;
				}
				isOk = true;
			}
			catch (Exception)
			{
			}

			return isOk;
		}

		/** the first project is the project implicitly defined by the project number */
		public ProjectVW[] GetProjects()
		{
			try
			{
				// An error is shown in a message box and null is returned.
				return _valnetixWS.getProjects();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
			return null;
		}


		/**
	 * Gets the language of the logged in user (ISO 639-1).
	 */
		public string GetUserLanguage()
		{
			return _valnetixWS.getUserLanguage();
		}

		#endregion

		#region directory
		/// <summary>
		/// On an error this returns an empty DirVW, not null.
		/// </summary>
		public DirVW GetTopDirectory(string projectNumber)
		{
			var reDirVW = new DirVW();

			try
			{
				return _valnetixWS.getTopDirectory(projectNumber);
			}
			catch
			{
			}
			return reDirVW;
		}


		/** Get the top directory of the specified project.
	 * Return the directory, or null if not found.
	 */
		public DirVW GetTopDirFromOldDb(string projectNumber)
		{
			DirVW retDir = null;

			// check parrent
			if (retDir == null)
			{
				var allHirirarchi = _valnetixWS.getHierarchy(projectNumber);
				if (allHirirarchi != null)
				{
					foreach (DirVW d in allHirirarchi)
					{
						if (d.parentHierarchyNode == 0) //  means no parrent = top node
						{
							retDir = d;
							break;
						}
					}
				}
			}

			if (retDir == null)
			{
				// try with Prosjekt in nor
				var dv = new DirVW();
				dv.title = "Prosjekt";
				var allHirirarchi = _valnetixWS.searchDirs(projectNumber, dv);
				if (allHirirarchi != null)
				{
					foreach (DirVW d in allHirirarchi)
					{
						if (d.parentHierarchyNode == 0) //  means no parrent = top node
						{
							retDir = d;
							break;
						}
					}
				}
			}

			if (retDir == null)
			{
				// try with project in English
				var dv = new DirVW();
				dv.title = "Project";
				var allHirirarchi = _valnetixWS.searchDirs(projectNumber, dv);
				if (allHirirarchi != null)
				{
					foreach (DirVW d in allHirirarchi)
					{
						if (d.parentHierarchyNode == 0) //  means no parrent = top node
						{
							retDir = d;
							break;
						}
					}
				}
			}

			return retDir;
		}

		/** Get directory with the specified id from the specified project.
* Return the directory, or an empty directory if it could not be fetched.
*/

		public DirVW GetDirectory(string projectNumber, int directoryId)
		{
			var dirVw = new DirVW();
			try
			{
				return _valnetixWS.getDirectory(projectNumber, directoryId);
			}
			catch
			{
			}
			return dirVw;
		}


		/** Get list of all sub-directories of the specified directory */
		public DirVW[] GetSubDirectories(string projectNumber, int directoryId)
		{
			// An error or a null reply both give an empty array.
			var reDirVW = new DirVW[0];
			try
			{
				reDirVW = _valnetixWS.getSubDirectories(projectNumber, directoryId);
			}
			catch (Exception exp)
			{
				string s = exp.Message;
			}

			if (reDirVW == null)
			{
				reDirVW = new DirVW[0];
			}
			return reDirVW;
		}







		/// <summary>
		/// Unlike the wrappers around it, this does not catch exceptions and may return null.
		/// </summary>
		public DirVW[] GetHierarchy(string projectNumber)
		{
			return _valnetixWS.getHierarchy(projectNumber);
		}

		#endregion

		#region files
		/** Get list of all files in the specified directory.
       * @param withAttatchment true to get attachment too
       */
		public FileVW[] GetFilesFromDirectory(string projectNumber, int directoryId, bool withAttatchment, ref string Status)
		{
			var reFilesVW = new FileVW[0];
			try
			{
				reFilesVW = _valnetixWS.getFilesFromDirectory(projectNumber, directoryId, withAttatchment);
			}
			catch (Exception ex )
			{
                Status = ex.Message;

			}

			if (reFilesVW == null)
			{
				reFilesVW = new FileVW[0];
			}
			return reFilesVW;
		}

        /** Get the file with the specified id from the specified project.
   * Return the file, or an empty file if it could not be fetched.
   * @param withAttachment true to get attachment too
   */
        public FileVW GetFileWithPreview(string projectNumber, int fileId, bool withAttachment, int previewType)
        {
            var reFileVw = new FileVW();
            try
            {
                // A null reply is returned as null; only an exception gives the empty FileVW.
                reFileVw =  _valnetixWS.getFileWithPreview(projectNumber, fileId, withAttachment, previewType);
            }
            catch (Exception )
            {
            }
            return reFileVw;
        }

        /** Lock/unlock the specified file in the specified project. */

        public bool SetFileLock(string projectNumber, int fileId, bool locked, string lockednote)
        {
           bool isLockStatus = false;
            try
            {
                // An error gives false, the same as a refused lock change.
                isLockStatus = _valnetixWS.setFileLocked(projectNumber, fileId, locked, lockednote);
            }
            catch (Exception)
            {
            }
            return isLockStatus;
        }

        /** Get the file with the specified id from the specified project.
    Return the file, or an empty file if it could not be fetched.
    @param withAttachment true to get attachment too
    */
        public FileVW GetFile(string projectNumber, int fileId, bool withAttachment)
        {
            var reFileVW = new FileVW();
            try
            {
                reFileVW = _valnetixWS.getFile(projectNumber, fileId, withAttachment);
            }
            catch (Exception)
            {
            }
            return reFileVW;
        }

        /** Get the file with the specified version and id from the specified project.
       * Return the file, or an empty file and the error in Status if it could not be fetched.
       * @param withAttachment true to get attachment too
       */
        public FileVW GetDocFileVersion(string projectNumber, int version, int fileId, bool withAttachment, ref string Status)
        {
            var reFilesVW = new FileVW();
            try
            {
                reFilesVW =  _valnetixWS.getFileVersion(projectNumber, version, fileId, withAttachment);
            }
            catch (Exception ex )
            {
                Status = ex.Message;
                
            }
            return reFilesVW;
        }

        public string SaveFiles(string projectNumber, FileVW[] files, int dirId)
        {
            return _valnetixWS.saveFiles(projectNumber, files, dirId);
        }

        /** Get list of all (referenced) files in the specified file */
        public FileVW[] GetXrefs(string projectNumber, int fileid)
        {
            return _valnetixWS.getXrefs(projectNumber, fileid);
        }
        #endregion

        #region search

        /** Search for files (or documents of type map) using simple wildcard search (* OR ?) */
        public FileVW[] SearchFiles(string projectNumber, FileVW files)
        {
            var reFileWV = new FileVW[0];
            try
            {
                reFileWV =  _valnetixWS.searchFiles(projectNumber, files);
            }
            catch (Exception exp)
            {
                string s = exp.Message;
            }
            return reFileWV;
        }

        /** Search for directories (not maps). In the search string (title) use simple wildcard search (* OR ?) */
        public DirVW[] SearchDirs(string projectNumber, DirVW dir)
        {
            return _valnetixWS.searchDirs(projectNumber, dir);
        }
        #endregion


        #region File treatment
        /// <summary>
        /// This call takes no project number, unlike the other directory calls.
        /// </summary>
        public DirVW GetFileDirectory(int fileid)
        {
            var retDirW = new DirVW();

            try
            {
               retDirW = _valnetixWS.getFileDirectory(fileid);
            }
            catch 
            {
            }
            return retDirW;
        }

        /** Create a new directory in the specified project.
       * The parentid specified in the directory params defines the parent directory. */
        public DirVW MakeFileDirectory(string projectNumber, DirVW ParentDirectory)
        {
            var rDir = _valnetixWS.makeDirectory(projectNumber, ParentDirectory);
            return rDir;
        }

        /** Update the directory with the specified id from the specified project.
        * Only the name of the directory is updated. */
        public string UpdateDirectory(string projectNumber, DirVW ParentDirectory)
        {
            return _valnetixWS.updateDirectory(projectNumber, ParentDirectory);
        }

        #endregion



        #region metedata
        /** Get metadata for the specified file */
        public MetadataVW GetMetaData(string projectNumber, int fileid)
        {
            var reMetaData = new MetadataVW();
            try
            {
              // On an error this returns an empty MetadataVW, not null.
              return  _valnetixWS.getMetadata(projectNumber, fileid);
            }
            catch
            {
            }
            return reMetaData;
        }

        /** Change metadata for the specified file */
        public string SetMetaData(MetadataVW MetaData)
        {
            return _valnetixWS.setMetadata(MetaData);
        }
        #endregion

        #region DocList
        /** Delete the specified file */
        public string DeleteFile(string projectNumber, int fileid)
        {
            return _valnetixWS.deleteFile(projectNumber, fileid);
        }
        #endregion


       

		#region docliinging

		/** Get all document listings i.e. published file listings in the specified project.
		 */
        public DocListingVW[] GetDocListings(string projectNumber, ref string Status)
		{
            var reDocWV = new DocListingVW[0];
			try
			{
					reDocWV = _valnetixWS.getDocListings(projectNumber);
			}
			catch (Exception ex )
			{
			    Status = ex.Message;
            }
			return reDocWV;
		}

		/** Get the folders of a document listing with the specified id from the specified project.
		 * Always returns documents with files (as the new GUI does not support empty folders). */
        public DocListingFolderVW[] GetDocListingFolders(string projectNumber, int docListingId, ref string Status)
		{
            var reDocWV = new DocListingFolderVW[0];
			try
			{
				reDocWV = _valnetixWS.getDocListingFolders(projectNumber, docListingId);
			}
			catch (Exception ex )
			{
                Status = ex.Message;
            }
			return reDocWV;
		}

		/** Get the named files of a document listing with the specified id from the specified project */
        public DocListingFileVW[] GetDocListingFiles(string projectNumber, int docListingId, ref string Status)
		{
            var reDocWV = new DocListingFileVW[0];
			try
			{
				reDocWV = _valnetixWS.getDocListingFiles(projectNumber, docListingId);
			}
			catch (Exception ex )
			{
                Status = ex.Message;
			}
			return reDocWV;
		}


        /** Get file from document listing */
        public FileVW GetDocListingFile(string projectNumber, int docListingId, bool withAttachment, ref string Status)
        {
            var reFilesVW = new FileVW();
            try
            {
               reFilesVW =  _valnetixWS.getDocListingFile(projectNumber, docListingId, withAttachment);
            }
            catch (Exception  ex )
            {
                Status = ex.Message;
            }
            return reFilesVW;    
        }
			#endregion

        #region Distrubuted files
        /** Get files in distribution */
        public FileVW[] GetDistributionFiles(string projectNumber, ref string Status)
        {
            var reFilesVW = new FileVW[0];
            try
            {
                reFilesVW =  _valnetixWS.getDistributionFiles(projectNumber);
            }
            catch (Exception ex)
            {
                Status = ex.Message;
            }
            return reFilesVW;
        }

        /** Get file from distribution */
        public FileVW GetDistributionFile(string projectNumber, int fileId, bool withAttachment)
        {
            // Exceptions reach the caller uncaught.
            return  _valnetixWS.getDistributionFile(projectNumber, fileId, withAttachment);
        }
        #endregion

        #region ExtraInfo
        /** Get name of user that uploaded the file from the specified project.
       * Return user name, or an empty string if it could not be fetched.
       */
        public string GetFileUploaderName(string projectNumber, int fileId, int fileVersiont)
        {
            try
            {
                // Any error gives "", as promised above.
                return  _valnetixWS.getFileUploaderName(projectNumber, fileId, fileVersiont);
            }
            catch
            {
            }

            return "";
        }
        #endregion
    }
}
