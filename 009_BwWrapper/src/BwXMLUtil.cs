/*
 * Reads and writes small XML files with the forward-only XmlTextReader and XmlTextWriter.
 * GetLanguage and ReadBWSyncXml scan a file for a container element (Fields, Items) and hand the
 * reader to a helper that consumes the container's children up to its end tag. The helper leaves
 * the shared reader there, so the outer Read loop resumes after the block. WriteBWSyncXml writes
 * the layout that ReadBWSyncXml reads, taking rows from a ListView. The writer it gets from
 * CreateNewXMLFile must be finished with CloseXMLFile.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;

namespace BwWrapper
{
    public class BwXMLUtil
    {
        #region LanguageFunctions

        // Get the Language Xml file as a list of language values
	    public static ArrayList GetLanguage(string XmlFile)
	    {
		    var retCol = new ArrayList();

		    XmlTextReader reader = null;
		    List<BwDbFields> lst = new List<BwDbFields>();
		    try
		    {
			    // Load the file and ignore all whitespace.
			    if (System.IO.File.Exists(XmlFile) == false)
                {
				    // A missing file gives an empty list rather than an exception.
				    return retCol;
                }
			    reader = new XmlTextReader(XmlFile);
			    // With no resolver, external references such as DTDs are not fetched while the
			    // file is read.
			    reader.XmlResolver = null;
			    reader.WhitespaceHandling = WhitespaceHandling.None;

			    // Parse the file and read the Fields node.
			    while (reader.Read())
			    {
				    switch (reader.NodeType)
				    {
					    case XmlNodeType.Element:
						    if (reader.Name == "Fields") //(the className with multiple values)
						    {
							    // If the file holds several Fields elements, the list from the
							    // last one replaces the earlier ones.
							    retCol = GetLanguageValues(reader, "Fields");
						    }
						    break;
				    }
			    }

			    return retCol;
		    }
		    finally
		    {
			    if (reader != null)
			    {
				    reader.Close();
			    }
		    }
	    }

	    // Get the field values from the xml Fields-node
	    private static ArrayList GetLanguageValues(XmlReader reader, string endname)
	    {
		    var retCol = new ArrayList();
		    // A self-closing <Fields/> has no end tag, so reading on from it would run into later
		    // nodes; it yields an empty list instead.
		    if (reader.IsEmptyElement)
		    {
			    return retCol;
		    }

		    bool fl = true;
		    while (fl)
		    {
			    reader.Read();
			    // An unterminated file stops the loop at end of input, and whatever Field entries
			    // were read so far are returned.
			    if (reader.EOF)
			    {
				    break;
			    }

			    // Only the end tag named endname stops the loop. The end tags of non-empty Field
			    // elements are passed over.
			    if (reader.NodeType == XmlNodeType.EndElement)
			    {
				    if (reader.Name == endname)
				    {
					    break;
				    }
			    }
			    else
			    {
				    if (reader.Name == "Field") //(check if the element is a Field)
				    {
					    // A missing attribute comes back as null and reaches BwLanguage as null.
					    var classname = reader.GetAttribute("ClassName");
					    var name = reader.GetAttribute("Name");
					    var val = reader.GetAttribute("Value");
					    var comment = reader.GetAttribute("Comment");

					    BwLanguage la = new BwLanguage(classname, name, val, comment);
					    retCol.Add(la);
				    }
			    }
		    }

		    return retCol;
	    }
        #endregion

        #region pro
        public string GetXmlTemplate(string XmlInFile, string projectId)
        {
            return "New";
        }

        /// <summary>
        /// Returns the TemplateName of the first nodename element whose ProjectId equals CheckName.
        /// It returns "" if the container is empty or the end tag comes first.
        /// </summary>
        private string GetProject(XmlReader reader, string nodename, string endname, string CheckName)
        {
            if (reader.IsEmptyElement)
            {
                return ("");
            }

            bool fl = true;
            while (fl)
            {
                reader.Read();
                if (reader.EOF) { break; }

                if (reader.NodeType == XmlNodeType.EndElement)
                {
                    if (reader.Name == endname)
                    {
                        break;
                    }
                }
                else
                {
                    //(check if the element is the wanted node)
                    if (reader.Name == nodename) 
                    {
                        if (reader.GetAttribute("ProjectId") == CheckName)
                            return reader.GetAttribute("TemplateName");

                    }
                }
            }
            return ("") ;
        }
        #endregion



        public XmlTextWriter CreateNewXMLFile(string filename, string comments)
        {
            // With a null encoding the writer produces UTF-8.
            XmlTextWriter TextWriter = new XmlTextWriter(filename, null);
            // Indent the document
            TextWriter.Formatting = Formatting.Indented;
            // Write down the XML declaration
            TextWriter.WriteStartDocument(false);
            TextWriter.WriteComment(comments);

            // The writer is still open here, and the caller owns it until CloseXMLFile.
            return TextWriter;
        }

        public bool CloseXMLFile(XmlTextWriter TextWriter)
        {
            // Flushing before closing writes out any buffered output. The method returns true
            // whenever no exception is thrown.
            TextWriter.Flush();
            TextWriter.Close();

            return true;
        }

        #region BWSynchronize
        public void WriteBWSyncXml(string XMLOutFile, string ExcelFile, string ProjectName, string ProjectId, ListView Lw)
        {

            // Layout: a Document root holding ExcelInfo, BWInfo and one Items element with an Item
            // per ListView row.
            XmlTextWriter TextWriter = CreateNewXMLFile(XMLOutFile, "Cyvovo MibeRo - XML Eksport");
            TextWriter.WriteStartElement("Document");
            TextWriter.WriteAttributeString("ExportVersion", "0.1");
            TextWriter.WriteAttributeString("ExportType", "Analyze");  
            // The date follows the current culture's format, so it differs between machines.
            TextWriter.WriteAttributeString("ExportDate", System.DateTime.Now.ToString());
            TextWriter.WriteAttributeString("User", SystemInformation.UserName);
     
            TextWriter.WriteStartElement("ExcelInfo");
            TextWriter.WriteAttributeString("Filename", ExcelFile);
            TextWriter.WriteEndElement();
            
            TextWriter.WriteStartElement("BWInfo");  
            TextWriter.WriteAttributeString("ProjectName", ProjectName);
            TextWriter.WriteAttributeString("ProjectID", ProjectId);
            TextWriter.WriteEndElement();

            TextWriter.WriteStartElement("Items");

            foreach (ListViewItem item in Lw.Items)
            {
                TextWriter.WriteStartElement("Item");
                TextWriter.WriteAttributeString("ExcelName", item.Text);
                // "as string" gives null when the Tag holds something other than a string.
                TextWriter.WriteAttributeString("ExcelId", item.Tag as string);
                // Each row needs at least two columns, because SubItems[1] is read. A one-column
                // row throws ArgumentOutOfRangeException.
                TextWriter.WriteAttributeString("BWName", item.SubItems[1].Text);
                TextWriter.WriteAttributeString("BWId", item.SubItems[1].Tag as string);
                TextWriter.WriteEndElement();
            }

            // Closes Items first and then Document; the two end calls must stay in this order to
            // match the starts.
            TextWriter.WriteEndElement();

            TextWriter.WriteEndElement();
            CloseXMLFile(TextWriter);


        }

        /// <summary>
        /// The ref values change only when their elements appear, and a missing attribute sets them
        /// to null. XlsLst is appended to, not cleared. There is no existence check here, so a bad
        /// path throws to the caller after the finally block closes the reader.
        /// </summary>
        public void ReadBWSyncXml(string XmlInFile, ref string ProjectID, ref string ProjectName, ref string ExelFile, ref List<ExcelSyncCls> XlsLst)
        {
            XmlTextReader reader = null;
            try
            {
                // Load the file and ignore all whitespace.
                reader = new XmlTextReader(XmlInFile);
                reader.XmlResolver = null;
                reader.WhitespaceHandling = WhitespaceHandling.None;

                //
                // read all elements
                while (reader.Read())
                {
                    switch (reader.NodeType)
                    {
                        case XmlNodeType.Element:
                            //read ExcelInfo
                            if (reader.Name == "ExcelInfo")
                            {
                                ExelFile = reader.GetAttribute("Filename");
                            }
                            //read BWInfo
                            if (reader.Name == "BWInfo")
                            {
                                ProjectID = reader.GetAttribute("ProjectID");
                                ProjectName = reader.GetAttribute("ProjectName");
                            }

                            if (reader.Name == "Items") //(the items with multiple values)
                            {
                                // The returned string carries nothing; the entries arrive through
                                // XlsLst.
                                var couldname = GetBWSyncFields(reader, "Item", "Items", ref XlsLst);
                            }

                            break;
                    }
                }

            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }

        // Get the field values from the node
        private string GetBWSyncFields(XmlReader reader, string nodename, string endname, ref List<ExcelSyncCls> XlsLst)
        {
            // An empty <Items/> adds nothing and returns at once, for the same end-tag reason as
            // in GetLanguageValues.
            if (reader.IsEmptyElement)
            {
                return ("");
            }

            // Parse the nodes until the end element.
            bool fl = true;
            while (fl)
            {
                reader.Read();
                if (reader.EOF)
                {
                    break;
                }

                if (reader.NodeType == XmlNodeType.EndElement)
                {
                    if (reader.Name == endname)
                    {
                        break;
                    }
                }
                else
                {
                    //(check if the element is an Item)
                    if (reader.Name == nodename)
                    {
                        // Attribute order is ExcelName, ExcelId, BWName, BWId, matching what
                        // WriteBWSyncXml writes per Item.
                        ExcelSyncCls x = new ExcelSyncCls(reader.GetAttribute("ExcelName"), reader.GetAttribute("ExcelId"),
                                                          reader.GetAttribute("BWName"), reader.GetAttribute("BWId"));
                        XlsLst.Add(x);                                
                    }
                }
            }
	        return ("");
        }
        #endregion
   }
}
