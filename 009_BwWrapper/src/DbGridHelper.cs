/*
 * Parses an XML export file into a list of BwDbFields. Each DbField element inside DbFields
 * becomes one entry, and each LookupField element attaches its Lookup children to the entry whose
 * FieldId equals the LookupField's Name attribute. ReadDbXml reads the file once with a
 * forward-only reader. It hands that same reader to the two ReadToEnd helpers, which advance it to
 * the matching end element. A LookupField is therefore matched only against DbFields that appear
 * earlier in the file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace BwWrapper
{
    public class DbGridHelper
    {
        public List<BwDbFields> ReadDbXml(string XmlInFile)
        {
            XmlTextReader reader = null;
            List<BwDbFields> DbFields = new List<BwDbFields>();
            // Whitespace nodes are skipped and external resources are not resolved. The finally
            // block closes the reader even when a parse error propagates to the caller.
            try{reader = new XmlTextReader(XmlInFile);reader.WhitespaceHandling = WhitespaceHandling.None;reader.XmlResolver = null;while (reader.Read()){switch (reader.NodeType){case XmlNodeType.Element:if (reader.Name == "Document"){string xmlversion = reader.GetAttribute("ExportVersion");}if (reader.Name == "DbFields"){ReadToEndOfDbFields(reader, "DbField", "DbFields", ref DbFields);}if (reader.Name == "LookupField"){ReadToEndOfDbLookupField(reader, "Lookup", "LookupField", ref DbFields, reader.GetAttribute("Name"));}break; }}} finally{if (reader != null) reader.Close();}
            return DbFields;
        }
        /// <summary>
        /// Returns the first entry with a matching FieldId, so duplicates after it are never
        /// reached, or null when none match.
        /// </summary>
        private BwDbFields GetDbMain(List<BwDbFields> BwFields, string Fname)
        {
            foreach(BwDbFields F in BwFields)
            {
                if (F.FieldId == Fname) return F;
            }
            return null;
        }
        private void ReadToEndOfDbLookupField(XmlReader reader, string nodename, string endname, ref List<BwDbFields> dbfields,String FieldName)
        {
            List<BwDbLookupFields> Fields = new List<BwDbLookupFields>();
            BwDbFields main = GetDbMain(dbfields, FieldName);
            // When nothing matches, the reader is left in place; the main loop in ReadDbXml then
            // meets the Lookup children as plain elements and ignores them.
            if (main == null) return;
            // A self-closing element has no children and no end element, so reading on would
            // consume nodes after it.
            if (reader.IsEmptyElement) return;
            bool I = true;
            while (I)
            {
                reader.Read();
                // Only the end element named endname stops the loop; other end tags are passed
                // over. Each Lookup keeps the parent FieldName.
                if (reader.NodeType == XmlNodeType.EndElement){if (reader.Name == endname){I = false;}}
                else{if (reader.Name == nodename){BwDbLookupFields F = new BwDbLookupFields(FieldName,reader.GetAttribute("ListId"),reader.GetAttribute("Type"),reader.GetAttribute("DisplayValue"));main.Dbfields.Add(F);}}
            }
        }
        private void ReadToEndOfDbFields(XmlReader reader, string nodename, string endname, ref List<BwDbFields> dbfields)
        {
            if (reader.IsEmptyElement) return;
            bool I = true;
            while (I)
            {
                reader.Read();
                // A missing Locked attribute converts to false, while text other than a boolean
                // throws. Each field starts with an empty lookup list that
                // ReadToEndOfDbLookupField fills later.
                if (reader.NodeType == XmlNodeType.EndElement){if (reader.Name == endname){I = false;}}
                else{if (reader.Name == nodename){BwDbFields F = new BwDbFields(reader.GetAttribute("Name"),reader.GetAttribute("FieldId"),reader.GetAttribute("Type"),Convert.ToBoolean(reader.GetAttribute("Locked")),reader.GetAttribute("Size"),new List<BwDbLookupFields>());dbfields.Add(F);}}
            }
        }
    }
}
