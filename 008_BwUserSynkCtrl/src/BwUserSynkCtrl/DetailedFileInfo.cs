/*
 * Holds an integer ID paired with a string value; both can be set through properties and are given
 * by the constructor, defaulting to zero and empty.
 */
using System;
using System.Windows.Forms;


namespace BwUserSynkCtrl
{
  public class DetailedFileInfo
  {
    private Int32 iID = 0;
    public Int32 ID
    {
      get { return iID; }
      set { iID = value; }
    }

    private String sValue = "";
    public String Value
    {
      get { return sValue; }
      set { sValue = value; }
    }

    public DetailedFileInfo(Int32 ID, String Value)
    {
      iID = ID;
      sValue = Value;
    }
  }
}
