using System;
using System.Text;

namespace Bw_Common
{
	public static class InfoClass
	{
		public static char Chr(int CharCode)
		{
			return (char)CharCode;
		}

		// Mirrors the printable ASCII range ('!' <-> '~'), so a second call gives the text back.
		public static string Scramble(this string Text)
		{
			if (Text == null)
				return null;
			char[] chars = Text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				if (chars[i] >= '!' && chars[i] <= '~')
					chars[i] = (char)('!' + '~' - chars[i]);
			}
			return new string(chars);
		}

		// CRC-32 of the UTF-8 text, as eight upper-case hex digits.
		public static string MakeCrc(string Text)
		{
			uint crc = 0xFFFFFFFF;
			foreach (byte b in Encoding.UTF8.GetBytes(Text))
			{
				crc ^= b;
				for (int k = 0; k < 8; k++)
					crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
			}
			return (~crc).ToString("X8");
		}

		public static string fOSMachineName()
		{
			return Environment.MachineName;
		}

		public static string GetInfo()
		{
			return Environment.OSVersion.Platform + " " + Environment.ProcessorCount;
		}
	}
}
