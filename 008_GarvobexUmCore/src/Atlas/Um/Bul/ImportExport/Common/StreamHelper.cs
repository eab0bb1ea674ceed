/*
 * Extension that skips leading whitespace on a text reader, so the next read starts at content.
 */
using System.IO;

namespace Atlas.Um.Bul.ImportExport.Common
{
	public static class StreamHelper
	{
		public static void ConsumeWhiteSpace(this TextReader reader)
		{
			// Peek returns -1 at end of input, and cast to char that is none of the four
			// whitespace characters, so the loop stops there.
			while (IsWhiteSpace((char) reader.Peek()))
				reader.Read();
		}
		
		public static bool IsWhiteSpace(char c)
		{
			return c == '\r' || c == '\n' || c == ' ' || c == '\t';
		}
	}
}
