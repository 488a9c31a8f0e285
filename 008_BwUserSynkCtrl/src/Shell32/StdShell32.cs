/*
 * Declares the Windows Shell automation interfaces Folder and FolderItem as COM interop types.
 * They carry only a folder title, item lookup by name, per-column detail text and an item name,
 * and ParseName yields a FolderItem that can be passed to GetDetailsOf.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;


namespace Shell32
{
    [ComImport]
    [Guid("BBCBDE60-C3FF-11CE-8350-444553540000")]
    [DefaultMember("Title")]
    [TypeIdentifier]
    public interface Folder
    {
        /// <summary>
        /// Dispatch ID 0 makes Title the default member, matching the DefaultMember attribute.
        /// </summary>
        [DispId(0)]
        string Title
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743813)]
        [return: MarshalAs(UnmanagedType.Interface)]
        FolderItem ParseName([In] [MarshalAs(UnmanagedType.BStr)] string bName);

        /// <summary>
        /// The item travels as a VARIANT, and iColumn selects which detail column's text comes back
        /// as a string.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743817)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetDetailsOf([In] [MarshalAs(UnmanagedType.Struct)] object vItem, [In] int iColumn);
    }
}


namespace Shell32
{
    [ComImport]
    [Guid("FAC32C80-CBE4-11CE-8350-444553540000")]
    [DefaultMember("Name")]
    [TypeIdentifier]
    public interface FolderItem
    {
        [DispId(0)]
        string Name
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
    }
}
