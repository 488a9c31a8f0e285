/*
 * Decides and handles what may be dropped onto a Windows Forms target. ShowDragStatus only sets
 * the drag effect from the data formats on offer. FilterFiles, called on drop, fills the caller's
 * list with BwFileHelper entries tied to the active project node. It tries three sources in turn:
 * an AutoCAD drag stream, Outlook-style virtual files and plain Explorer file paths, moving to the
 * next when a step throws. Files from the first two sources are written into the local files
 * catalog, while plain dropped files are listed where they already are.
 */
using System;
using System.Collections.Generic;
using System.IO;

using System.Windows.Forms;

namespace BwWrapper
{
    public class BwDragDropCls
    {

        /// <summary>
        /// Checks formats in a fixed order and the first match wins. The AutoCAD r17, r18 and r19
        /// streams come first, each read in its own try so a failed read or cast just moves on.
        /// Then FileGroupDescriptor gives Copy or Link, a ListView drag gives Copy, an Explorer
        /// file drop gives All, and anything else gives None.
        /// </summary>
        public static void ShowDragStatus(object sender, System.Windows.Forms.DragEventArgs e, bool IsDragging)
        {
            if (IsDragging)
            {
                // Disable dragging and dropping from the  
                // listview until the current edit is  
                // finished.  
                e.Effect = DragDropEffects.None;
              
            }
            else
            {
                MemoryStream ms = null;
                try
                {
                        ms = (MemoryStream)e.Data.GetData("AutoCAD.r17");
                    if (ms != null)
                    {
                        e.Effect = DragDropEffects.Copy;
                        return;
                    }
                }
                catch { }
                try
                {
                    ms = (MemoryStream)e.Data.GetData("AutoCAD.r18");
                    if (ms != null)
                    {
                        e.Effect = DragDropEffects.Copy;
                        return;
                    }
                }
                catch { }
                try
                {
                    ms = (MemoryStream)e.Data.GetData("AutoCAD.r19");
                    if (ms != null)
                    {
                        e.Effect = DragDropEffects.Copy;
                        return;
                    }
                
            }
                catch { }
            if (e.Data.GetDataPresent("FileGroupDescriptor"))
                    {
                        e.Effect = DragDropEffects.Copy | DragDropEffects.Link;
                    }
                else if (e.Data.GetDataPresent("System.Windows.Forms.ListView", true))
                {
                    e.Effect = DragDropEffects.Copy;
                }
                else if (e.Data.GetDataPresent(DataFormats.FileDrop))
                        e.Effect = DragDropEffects.All;
                else
                        e.Effect = DragDropEffects.None;
                
            }
        }

        /// <summary>
        /// CopyedFiles is cleared first, so on return it holds only this drop's files, and it stays
        /// empty when the user declines or nothing usable is found. In the confirmation prompt, [?]
        /// becomes the file count, [#] the folder name, and a literal backslash-n a line break.
        /// </summary>
        public static void FilterFiles(object sender, System.Windows.Forms.DragEventArgs e,
            ProjectNodeTag ActivPrNode, ref List<BwFileHelper> CopyedFiles, bool AskUser, string FolderName, string UserQuest, string QuestMark)
        {
            CopyedFiles.Clear();

            BwMetods aa = new BwMetods();
            // Destination folder for files copied or saved from the AutoCAD and Outlook sources.
            string localfilepath = aa.GetLocalFilesCatalog("", "", false, true);
            int filecount = 0;
           
            try
            {


                // Uses the same format order as ShowDragStatus; the first stream that can be read
                // is used.
                MemoryStream ms = null;
                try
                {
                    ms = (MemoryStream)e.Data.GetData("AutoCAD.r17");
                }
                catch { }
                if (ms == null)
                {
                    try
                    {
                        ms = (MemoryStream)e.Data.GetData("AutoCAD.r18");
                    }
                    catch { }
                }
                if (ms == null)
                {
                    try
                    {
                        ms = (MemoryStream)e.Data.GetData("AutoCAD.r19");
                    }
                    catch { }
                }

                if (ms != null)
                    {

                    Byte[] aaa = ms.ToArray();
                    // The stream starts with a UTF-16 path: 260 bytes give 130 characters, cut at
                    // the first null. If no null occurs, IndexOf returns -1, Substring throws, and
                    // the outer catch sends control on to the Outlook step.
                    string s = System.Text.Encoding.Unicode.GetString(aaa, 0, 260);
                    s = s.Substring(0, s.IndexOf("\0"));                  
                    FrmSingleLineInput frm = new FrmSingleLineInput();
                    frm.Opacity = 0.99;
                    frm.ShowInTaskbar = false;
                    frm.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                    string ss = "";
                    frm.SetTextInfo(ss);
                    frm.FormBorderStyle = FormBorderStyle.FixedDialog;
                    frm.ControlBox = false;
                    frm.MaximizeBox = false;
                    frm.MinimizeBox = false;
                    frm.Text = "New File";
                    frm.ShowDialog();


                string filename = frm.SelectedFile;
                    // An empty name ends the drop with CopyedFiles left empty.
                    if (filename == "") return;
                    // For example, "plan" becomes "plan.dwg", while "PLAN.DWG" is kept as typed.
                    if (!filename.EndsWith(".DWG", StringComparison.CurrentCultureIgnoreCase)) filename = filename + ".dwg";
                    filename = localfilepath + "\\" + filename;
                    // The source path read from the stream is copied into the catalog under the
                    // new name, overwriting any file already there. The entry is added only if the
                    // copy is then found on disk.
                    FileInfo fi = new FileInfo(s);
                    if (fi.Exists)
                    {
                        fi.CopyTo(filename, true);
                        fi = new FileInfo(filename);
                        if (fi.Exists)
                        {
                            BwFileHelper x = new BwFileHelper();
                            x.folderid = ActivPrNode.Id;
                            x.projectnumber = ActivPrNode.ProjectNumber;
                            x.fileName = System.IO.Path.GetFileName(filename);
                            x.localfilepath = System.IO.Path.GetDirectoryName(filename);                          
                            CopyedFiles.Add(x);
                        }
                    }

                    // Once an AutoCAD stream was found, the method ends here even if nothing was
                    // copied, so the other sources and the final prompt are skipped.
                    return;
                   
                }
            }
          
            catch { }
            // skip becomes true only when the Outlook step throws, for example when no
            // FileGroupDescriptorW data is present; only then are plain dropped files tried.
            bool skip = false;
            try
            {
                OutlookDataObject dataObject = new OutlookDataObject(e.Data);
                string[] filenames = (string[])dataObject.GetData("FileGroupDescriptorW");

                if (AskUser)
                {
                    UserQuest = UserQuest.Replace("[?]", "<" + filenames.Length.ToString() + ">");
                    UserQuest = UserQuest.Replace("[#]", "<" + FolderName + ">");
                    UserQuest = UserQuest.Replace("\\n", "\r\n");
                    System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show(UserQuest, QuestMark, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (result != System.Windows.Forms.DialogResult.Yes) return;
                }

                // Names and content streams are paired by index.
                MemoryStream[] filestreams = (MemoryStream[])dataObject.GetData("FileContents");


                for (int i = 0; i < filenames.Length; i++)
                {
                    string fn = System.IO.Path.GetFileName(filenames[i]);
                    MemoryStream fs = filestreams[i];
                        // Only .msg names over 100 characters are shortened, by cutting the stem
                        // until the whole name fits. For example, a 120-character name ending in
                        // .msg keeps the first 96 characters of its stem. Long names with other
                        // extensions keep their length.
                        if (fn.Length > 100)
                        {
                            string extension = System.IO.Path.GetExtension(fn);
                            if (extension.Equals(".MSG", StringComparison.CurrentCultureIgnoreCase))
                            {
                                string fn2 = fn.Substring(0, fn.Length - extension.Length);
                                while (fn2.Length + extension.Length > 100)
                                {
                                    fn2 = fn2.Substring(0, fn2.Length - 1);
                                }
                                fn = fn2 + extension;
                               
                            }
                            }
                        
                            // File.Create replaces any file of the same name in the catalog.
                            FileStream outputStream = File.Create(localfilepath + "\\" + fn);
                            fs.WriteTo(outputStream);
                            outputStream.Close();

                            BwFileHelper x = new BwFileHelper();
                            x.folderid = ActivPrNode.Id;
                            x.projectnumber = ActivPrNode.ProjectNumber;
                            x.fileName = System.IO.Path.GetFileName(fn);
                            x.localfilepath = localfilepath;                           
                            CopyedFiles.Add(x);
                       
                        

                }
            }
            catch
            {
                // Entries added before the failure stay in the list, and the file-drop step below
                // appends to them.
                skip = true;
            }
            if (!skip) return;
            try
            {

               
                // Dropped paths are recorded in place, not copied: the entry's localfilepath is
                // the file's own folder, and paths that no longer exist are skipped.
                string[] files = (string[])e.Data.GetData(DataFormats.FileDrop, false);
              
                 filecount = 0;
                for (; filecount < files.Length; filecount++)
                {
                    FileInfo fi = new FileInfo(files[filecount]);
                    if (fi.Exists)
                    {
                        BwFileHelper x = new BwFileHelper();
                        x.folderid = ActivPrNode.Id;
                        x.projectnumber = ActivPrNode.ProjectNumber;
                        x.fileName = System.IO.Path.GetFileName(files[filecount]);
                        x.localfilepath = System.IO.Path.GetDirectoryName(files[filecount]);
                        CopyedFiles.Add(x);
                    }
                   
                }
            }
      
            catch { }
            // Reached only through the file-drop step, which has not yet asked the user; any
            // answer other than Yes empties the list.
            if (CopyedFiles.Count > 0)
            {
                if (AskUser)
                        {
                            UserQuest = UserQuest.Replace("[?]", "<" + CopyedFiles.Count.ToString() + ">");
                            UserQuest = UserQuest.Replace("[#]", "<" + FolderName + ">");
                            UserQuest = UserQuest.Replace("\\n", "\r\n");
                            System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show(UserQuest, QuestMark, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                            if (result != System.Windows.Forms.DialogResult.Yes)
                            {
                                CopyedFiles.Clear();                               
                        }
                        }
            }
          
         
        }




    }
}
