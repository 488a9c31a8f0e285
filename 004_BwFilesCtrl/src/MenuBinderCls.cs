/*
 * Pairs a menu index with a file name in a small holder object; both are strings and can be
 * changed after construction.
 */
using System.Windows.Forms;

namespace BwFilesCtrl
{
	public class MenuBinderCls
	{
		private string _menuIndex;
		private string _fileName;
		public string MenuIndex 
			{
			get{ return _menuIndex;}
			set{ _menuIndex =  value;}
			}
		public string FileName 
			{
			get{ return _fileName;}
			set{ _fileName =  value;}
			}
		public MenuBinderCls(string MenuIndex, string FileName)
		{
			_menuIndex	= MenuIndex;
			_fileName	= FileName;
		}		
	}
}
