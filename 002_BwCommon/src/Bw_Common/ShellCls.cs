/*
 * Opens the shell's Properties sheet for a path by filling a SHELLEXECUTEINFO and passing it to
 * ShellExecuteEx from shell32.
 */
using System;
using System.Runtime.InteropServices;

namespace Bw_Common
{
	public static class ShellCls
	{
		/// <summary>
		/// The field order and types follow the Win32 structure, since it is passed by reference to
		/// native code.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		struct SHELLEXECUTEINFO
		{
			public int cbSize;
			public uint fMask;
			public IntPtr hwnd;
			public string lpVerb, lpFile, lpParameters, lpDirectory;
			public int nShow;
			public IntPtr hInstApp, lpIDList;
			public string lpClass;
			public IntPtr hkeyClass;
			public uint dwHotKey;
			public IntPtr hIcon, hProcess;
		}

		[DllImport("shell32.dll", CharSet = CharSet.Auto)]
		static extern bool ShellExecuteEx(ref SHELLEXECUTEINFO lpExecInfo);

		// Opens the Windows shell's Properties dialog of a file or folder.
		public static void ShowFileProperties(string Filename)
		{
			SHELLEXECUTEINFO info = new SHELLEXECUTEINFO();
			// cbSize must hold the marshalled size of the structure for the call to accept it.
			info.cbSize = Marshal.SizeOf(info);
			info.fMask = 0x0C; // SEE_MASK_INVOKEIDLIST
			info.lpVerb = "properties";
			info.lpFile = Filename;
			info.nShow = 5; // SW_SHOW
			// The bool result is ignored, so a missing path raises no error here.
			ShellExecuteEx(ref info);
		}
	}
}
