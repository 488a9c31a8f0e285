/*
 * Streams a capture XML file node by node and fills the caller's header, field list, drawing list
 * and registration list from it. For each node it stores the node's name under its depth in the
 * static levelNames map. It then joins the names for depths 0 to the current depth into a slash
 * path, so a text node, whose name is empty, gives a path ending in "/". Each block below compares
 * that path, and usually the node type, to start a new object on a start tag, fill a property from
 * text or attributes, or add the finished object to its parent on the end tag. The objects being
 * built live in locals that last across loop passes, so each value is stored on whichever object
 * the last matching start tag created.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml;

namespace BwProjectCtrl
{
    internal class CaptureXmlReader
    {
        /// <summary>
        /// Shared by every call of both readers and never cleared. Keys are added in depth order 0,
        /// 1, 2 because the reader only goes one level deeper at a time, and the path building
        /// relies on the dictionary enumerating them in that order. Deeper entries left over from
        /// earlier nodes or files do no harm, because the path stops at the current depth and each
        /// depth up to it was just set by an ancestor of the current node.
        /// </summary>
        static Dictionary<int, string> levelNames = new Dictionary<int, string>();


        /// <summary>
        /// Moves the reader forward one node. If that node is text, its value is returned;
        /// otherwise "" is returned, SkipRead is set to true and the reader is left on that node.
        /// </summary>
        private static string getValue(ref XmlTextReader reader, ref bool SkipRead)
        {
            string strValue = "";

            reader.Read();
            if (reader.NodeType == XmlNodeType.Text)
                strValue = reader.Value;
            else
                SkipRead = true;

            return strValue;
        }

        /// <summary>
        /// Appends to the lists passed in and does not replace them. Any exception ends reading
        /// with its message shown, and the outputs then hold whatever was read before it.
        /// </summary>
        public static void CaptureReadXml(string filename, ref HeaderClass header, ref List<FieldsClass> fields, ref List<RegistrationsClass> registrations, ref List<DrawingsClass> Drawings)
        {
            // header and the four lists are written to, not created, so each must be non-null; a
            // null one throws at its first matching node, which the catch below reports before
            // ending the read.
            XmlTextReader reader = null;

            // Holds the field_id of the last field_item tag so the text node that follows can be
            // paired with it.
            string field_items_FieldID = "";

            // Working objects for the element being read; each is replaced on its start tag and
            // handed to its parent on its end tag.
            List<FieldItemsClass> field_items = new List<FieldItemsClass>();
            RegistrationsClass registration = new RegistrationsClass();
            Status_Log_EntryClass status_log = new Status_Log_EntryClass();
            PlacementClass placement = new PlacementClass();
            AttatchmentClass attachment = new AttatchmentClass();
            DrawingsClass drawing = new DrawingsClass();

            try
            {
                reader = new XmlTextReader(filename);
                // With no resolver, external DTDs or entities named in the file are not fetched.
                reader.XmlResolver = null;

                // Whitespace between tags is not returned as nodes, so any name-less node that
                // reaches the path checks is content such as text, not indentation.
                reader.WhitespaceHandling = WhitespaceHandling.None;
                while (reader.Read())
                {
                    string nodeName = reader.Name;

                    // Update level names dictionary
                    int currentDepth = reader.Depth;
                    if (levelNames.ContainsKey(currentDepth))
                    {
                        levelNames[currentDepth] = reader.Name;
                    }
                    else
                    {
                        levelNames.Add(currentDepth, reader.Name);
                    }

                    // Build the full path
                    int levelNum = 0;
                    // Example: the text inside <capture><header><city> is at depth 3 with an empty
                    // name, so capture, header, city and "" give "capture/header/city/", while the
                    // <city> tag itself at depth 2 gives "capture/header/city".
                    string path = "";
                    foreach (KeyValuePair<int, string> entry in levelNames)
                    {
                        if (path == "")
                            path += entry.Value;
                        else
                            path = path + "/" + entry.Value;

                        // Counting after appending takes exactly currentDepth + 1 entries, depths
                        // 0 through currentDepth.
                        levelNum++;
                        if (levelNum > currentDepth)
                            break;
                    }

                    // Process based on path
                    if (path == "capture/header/project/")
                    {
                        // Other name-less node types on this path are ignored; only Text sets the
                        // value, and an empty <project/> leaves Project unchanged.
                        if (reader.NodeType == XmlNodeType.Text)
                            header.Project = reader.Value;
                    }

                    if (path == "capture/header/address/")
                    {
                        if (reader.NodeType == XmlNodeType.Text)
                            header.Address = reader.Value;
                    }

                    if (path == "capture/header/city/")
                    {
                        if (reader.NodeType == XmlNodeType.Text)
                            header.City = reader.Value;
                    }

                    if (path == "capture/header/country/")
                    {
                        if (reader.NodeType == XmlNodeType.Text)
                            header.Country = reader.Value;
                    }

                    if (path == "capture/header/applicable_for/")
                    {
                        if (reader.NodeType == XmlNodeType.Text)
                            header.Applicable_for = reader.Value;
                    }

                    // The date is kept as raw text; nothing here parses it.
                    if (path == "capture/header/generated_date/")
                    {
                        if (reader.NodeType == XmlNodeType.Text)
                            header.Generated_date = reader.Value;
                    }

                    if (path == "capture/header/generated_by/")
                    {
                        if (reader.NodeType == XmlNodeType.Text)
                            header.Generated_by = reader.Value;
                    }

                    if (path == "capture/fields/field")
                    {
                        // The field is built from attributes of the tag alone, and GetAttribute
                        // returns null for any that are absent.
                        string id = reader.GetAttribute("id");
                        string tag = reader.GetAttribute("tag");
                        string type = reader.GetAttribute("type");
                        string name = reader.GetAttribute("name");

                        // FieldsClass takes tag, type, name, id in that order, not the order read
                        // above.
                        FieldsClass field = new FieldsClass(tag, type, name, id);

                        fields.Add(field);
                    }

                    if (path == "capture/drawings/drawing")
                    {
                        if (reader.NodeType == XmlNodeType.Element)
                        {
                            // A fresh object per start tag keeps each drawing's values separate;
                            // the end-tag block below adds this same object to Drawings.
                            drawing = new DrawingsClass();
                            drawing.Id = reader.GetAttribute("id");
                        }
                    }

                    if (path == "capture/drawings/drawing/description/")
                    {
                        if (reader.NodeType == XmlNodeType.Text)
                            drawing.Description = reader.Value;
                    }

                    if (path == "capture/drawings/drawing/file/name/")
                    {
                        if (reader.NodeType == XmlNodeType.Text)
                            drawing.Name = reader.Value;
                    }

                    if (path == "capture/drawings/drawing/file/url/")
                    {
                        if (reader.NodeType == XmlNodeType.Text)
                            drawing.Url = reader.Value;
                    }

                    if (path == "capture/drawings/drawing")
                    {
                        if (reader.NodeType == XmlNodeType.EndElement)
                        {
                            Drawings.Add(drawing);
                        }
                    }

                    if (path == "capture/registrations/registration")
                    {
                        // Replacing the object here loses nothing, because the previous
                        // registration was already added to registrations on its own end tag.
                        if (reader.NodeType == XmlNodeType.Element)
                            registration = new RegistrationsClass();
                    }

                    if (path == "capture/registrations/registration/status_log/entry")
                    {
                        if (reader.NodeType == XmlNodeType.Element)
                            status_log = new Status_Log_EntryClass();
                    }

                    if (path == "capture/registrations/registration/status_log/entry/status/")
                    {
                        if (reader.NodeType == XmlNodeType.Text)
                            status_log.Status = reader.Value;
                    }

                    if (path == "capture/registrations/registration/status_log/entry/comment/")
                    {
                        if (reader.NodeType == XmlNodeType.Text)
                            status_log.Comment = reader.Value;
                    }

                    if (path == "capture/registrations/registration/status_log/entry/create_date/")
                    {
                        if (reader.NodeType == XmlNodeType.Text)
                            status_log.Create_date = reader.Value;
                    }

                    if (path == "capture/registrations/registration/status_log/entry/created_by")
                    {
                        // Company and user come from attributes of the created_by tag, not from
                        // text nodes.
                        status_log.Company = reader.GetAttribute("company");
                        status_log.User = reader.GetAttribute("user");
                    }

                    if (path == "capture/registrations/registration/status_log/entry")
                    {
                        if (reader.NodeType == XmlNodeType.Element)
                            status_log = new Status_Log_EntryClass();
                    }

                    if (path == "capture/registrations/registration/status_log/entry")
                    {
                        if (reader.NodeType == XmlNodeType.EndElement)
                        {
                            // Each entry's end tag assigns it to the registration, so when a
                            // status_log holds several entries the registration keeps the last
                            // one.
                            registration.Status_Log = status_log;
                        }
                    }

                    if (path == "capture/registrations/registration/field_items")
                    {
                        // A new list per start tag is needed because the previous registration
                        // holds the old list object itself; appending to it would add these items
                        // to that registration too.
                        if (reader.NodeType == XmlNodeType.Element)
                            field_items = new List<FieldItemsClass>();
                    }

                    if (path == "capture/registrations/registration/field_items/field_item")
                    {
                        field_items_FieldID = reader.GetAttribute("field_id");

                        // is empty tag
                        if (reader.AttributeCount == 2)
                        {
                            FieldItemsClass fieldItem = new FieldItemsClass(field_items_FieldID, "");
                            field_items.Add(fieldItem);
                        }
                    }

                    if (path == "capture/registrations/registration/field_items/field_item/")
                    {
                        string strValue = "";
                        if (reader.NodeType == XmlNodeType.Text)
                            strValue = reader.Value;

                        // Pairs the text with the field_id remembered from the start tag. Example:
                        // <field_item field_id="7">abc</field_item> reaches here on its text node
                        // and adds Id "7" with Value "abc".
                        FieldItemsClass fieldItem2 = new FieldItemsClass(field_items_FieldID, strValue);
                        field_items.Add(fieldItem2);
                    }

                    if (path == "capture/registrations/registration/field_items")
                    {
                        if (reader.NodeType == XmlNodeType.EndElement)
                        {
                            // Assigns the list object itself, not a copy; the start-tag block
                            // above replaces the local list before any later items are added.
                            registration.Field_Items = field_items;
                        }
                    }

                    if (path == "capture/registrations/registration/placement")
                    {
                        // Placement is built from attributes and assigned at once, so no end-tag
                        // step is needed; values stay strings, and any that are absent become
                        // null.
                        placement = new PlacementClass();
                        placement.X = reader.GetAttribute("x");
                        placement.Y = reader.GetAttribute("y");
                        placement.Drawing_id = reader.GetAttribute("drawing_id");
                        registration.Placement = placement;
                    }

                    if (path == "capture/registrations/registration/attachments/attachment")
                    {
                        if (reader.NodeType == XmlNodeType.Element)
                            attachment = new AttatchmentClass();
                    }

                    if (path == "capture/registrations/registration/attachments/attachment/name/")
                    {
                        if (reader.NodeType == XmlNodeType.Text)
                            attachment.Name = reader.Value;
                    }

                    if (path == "capture/registrations/registration/attachments/attachment/url/")
                    {
                        if (reader.NodeType == XmlNodeType.Text)
                            attachment.Url = reader.Value;
                    }

                    if (path == "capture/registrations/registration/attachments/attachment")
                    {
                        // Adds to the list each RegistrationsClass creates for itself, so no list
                        // is set up here.
                        if (reader.NodeType == XmlNodeType.EndElement)
                            registration.Attatchments.Add(attachment);
                    }

                    if (path == "capture/registrations/registration")
                    {
                        if (reader.NodeType == XmlNodeType.EndElement)
                        {
                            // A registration is added only on its end tag; if the file ends or
                            // fails inside one, the exception stops the read and that registration
                            // is left out.
                            registrations.Add(registration);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
            finally
            {
                // reader is still null if the constructor threw, so there is nothing to close.
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }

        /// <summary>
        /// Walks the file with the same path building but only shows each node's path in its own
        /// message box, and swallows any exception, so a failure ends the walk with no message.
        /// </summary>
        public static void CaptureReadXml_Old(string filename)
        {
            string strValue = "";

            int field_Drawing_id = -1;
            string field_Drawing_dwr = "";
            ArrayList fields_items = new ArrayList();

            XmlTextReader reader = null;

            try
            {
                reader = new XmlTextReader(filename);
                reader.XmlResolver = null;

                reader.WhitespaceHandling = WhitespaceHandling.None;
                while (reader.Read())
                {
                    string nodeName = reader.Name;

                    // Update level names dictionary
                    int currentDepth = reader.Depth;
                    if (levelNames.ContainsKey(currentDepth))
                    {
                        levelNames[currentDepth] = reader.Name;
                    }
                    else
                    {
                        levelNames.Add(currentDepth, reader.Name);
                    }

                    // Build the full path
                    int levelNum = 0;
                    string path = "";
                    foreach (KeyValuePair<int, string> entry in levelNames)
                    {
                        if (path == "")
                            path += entry.Value;
                        else
                            path = path + "/" + entry.Value;

                        // The depth check comes before the increment here, so one more entry is
                        // taken: for a node at depth 1 the path holds the names for depths 0, 1
                        // and 2 whenever a depth-2 entry exists, which may be left over from an
                        // earlier node.
                        if (levelNum > currentDepth)
                            break;
                        levelNum++;
                    }

                    // For debugging, you can output the path
                    System.Windows.Forms.MessageBox.Show(path);
                }
            }
            catch
            {
            }
        }
    }
}
