/*
 * Declares the XML shapes exchanged with a controller service: directories, files with their
 * metadata, and projects. Each type is in the ControllerNs.Uri namespace, while its child elements
 * carry no namespace. A FileVW embeds one MetadataVW and carries the raw content and preview as
 * byte arrays. The remaining classes declare no members, so XmlSerializer writes them as empty
 * elements and skips any child content it reads into them.
 */
using System;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace BwWrapper.dk.valnetix.ws
{
    [Serializable, XmlType(Namespace = ControllerNs.Uri)]
    public class DirVW
    {
        /// <summary>
        /// Element names are the field names exactly as spelled, so renaming a field changes the
        /// wire format.
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public int id;
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string title;
        /// <summary>
        /// The attribute applies to both fields of this declaration, so each is its own unqualified
        /// element.
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public int parentHierarchyNode, childCount;
    }

    [Serializable, XmlType(Namespace = ControllerNs.Uri)]
    public class FileVW
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public int id;
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string name, type;
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public long size, version;
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public bool locked;
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public DateTime lastUpdated;
        /// <summary>
        /// A null metadata is left out of the XML rather than written as an empty element.
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public MetadataVW metadata;
        /// <summary>
        /// XmlSerializer carries byte arrays as base64 text, so the content and preview grow by
        /// about a third on the wire.
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public byte[] dataHandler, previewHandler;
    }

    [Serializable, XmlType(Namespace = ControllerNs.Uri)]
    public class MetadataVW
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public int filesId;
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public long version, size;
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public DateTime mdate;
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string MD5;
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public bool locked;
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public int completionRate;
        /// <summary>
        /// The @ prefix only lets the C# keyword serve as a field name; the element itself is
        /// called ref.
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string @ref, ref2, ref3, ref4, docNo, revName, revDate, scale, scaleUnit, note,
            meta1, meta2, meta3, meta4, meta5, meta6, meta7, meta8, meta9, meta10,
            meta11, meta12, meta13, meta14, meta15, meta16, meta17, meta18, meta19, meta20, category, type;
    }

    [Serializable, XmlType(Namespace = ControllerNs.Uri)]
    public class ProjectVW
    {
        /// <summary>
        /// Value-type fields such as this id are always written, and a missing element reads back
        /// as 0.
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public int id;
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string name, projectNumber;
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public int metadataTemplateID;
    }

    [Serializable, XmlType(Namespace = ControllerNs.Uri)] public class UserVW { }
    [Serializable, XmlType(Namespace = ControllerNs.Uri)] public class CompanyVW { }
    [Serializable, XmlType(Namespace = ControllerNs.Uri)] public class DocListingVW { }
    [Serializable, XmlType(Namespace = ControllerNs.Uri)] public class DocListingFolderVW { }
    [Serializable, XmlType(Namespace = ControllerNs.Uri)] public class DocListingFileVW { }
    [Serializable, XmlType(Namespace = ControllerNs.Uri)] public class CCP_CaseVW { }
    [Serializable, XmlType(Namespace = ControllerNs.Uri)] public class CCP_FileVW { }
    [Serializable, XmlType(Namespace = ControllerNs.Uri)] public class CCP_CollectionVW { }
    [Serializable, XmlType(Namespace = ControllerNs.Uri)] public class CCP_ContractVW { }
    [Serializable, XmlType(Namespace = ControllerNs.Uri)] public class CCP_ContractGroupVW { }
    [Serializable, XmlType(Namespace = ControllerNs.Uri)] public class DistributionListVW { }
    [Serializable, XmlType(Namespace = ControllerNs.Uri)] public class DistributionListFileVW { }
    [Serializable, XmlType(Namespace = ControllerNs.Uri)] public class InvoiceVW { }
    [Serializable, XmlType(Namespace = ControllerNs.Uri)] public class FileHistoryVW { }
    [Serializable, XmlType(Namespace = ControllerNs.Uri)] public class DirContentVW { }
    [Serializable, XmlType(Namespace = ControllerNs.Uri)] public class ApprovedProcedureVW { }
}
