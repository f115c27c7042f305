using System.Collections;

namespace SaveArrayViewer
{
	internal class FileFunctions
	{
		/// <summary>
		/// Returns the same enumerator on a non-blank line, or null once exhausted. Items must be
		/// strings.
		/// </summary>
		public static IEnumerator ReadToNextValidLine(IEnumerator itr)
		{
			while (itr.MoveNext() == true)
			{
				if (((string)itr.Current).Trim().Length > 0)
					return itr;
			}
			return null;
		}

		public static void SplitString(string str, out string lhs, out string rhs)
		{
			int i;

			i = str.IndexOf('=');
			// Without '=', the whole string is the key and the value is empty.
			if (i < 0)
			{
				lhs = str;
				rhs = "";
				return;
			}
			lhs = str.Substring(0, i);
			rhs = str.Substring(i +1);
		}

		public static string RelativeToAbsolutePath(string basePath, string filename)
		{
			bool isRelative = false;

			if (filename.IndexOf(".\\") == 0)
			{
				filename = filename.Substring(2);
				isRelative = true;
			}
			// Each leading "..\" drops the last folder of basePath; e.g. "C:\a\b" with "..\..\x"
			// gives "C:\x". A basePath with no backslash throws here.
			while (filename.IndexOf("..\\") == 0)
			{
				int index = basePath.LastIndexOf('\\');
				basePath = basePath.Substring(0, index);
				filename = filename.Substring(3);
				isRelative = true;
			}
			if (isRelative == true)
				return string.Format("{0}\\{1}", basePath, filename);
			else
				return filename;
		}
	}
}
