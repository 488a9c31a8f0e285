/*
 * Computes an MD5 checksum of a file and returns it as text: "0x" plus 32 uppercase hex digits,
 * "Not Exists" for a missing path, or "0xLocked" when reading fails.
 */
using System.IO;

using System.Security.Cryptography;
using System.Text;


namespace BwWrapper
{
    public class MD5
    {
        public string MD5Hash(string path)
        {
            if (!File.Exists(path)) return "Not Exists"; 
             MD5CryptoServiceProvider x = new MD5CryptoServiceProvider();
            StringBuilder sb = new StringBuilder();
            try
            {

                // FileShare.ReadWrite lets the file be hashed while another process has it open
                // for writing.
                using (FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, (8192)))
                {
                    x = new MD5CryptoServiceProvider();              
                        x.ComputeHash(fileStream);
                        fileStream.Close();
                        fileStream.Dispose();
                }
        
                    byte[] bytes = x.Hash;
                  
                    foreach (var b in bytes)
                    {
                        // X2 gives two uppercase digits per byte; for example, 10 becomes 0A.
                        string text = string.Format("{0:X2}", b);
                        sb.Append(text);
                    }
                bytes = null;
               
            }
            catch { sb.Append("Locked"); }
            x.Clear();
            x = null;
            return "0x"+ sb?.ToString();

        }
       
    }


}
