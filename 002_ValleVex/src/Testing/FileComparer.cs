/*
 * Compares two texts line by line and throws FilesDifferException at the first difference. The
 * texts can come from file paths, in-memory strings or open readers. Every public overload fills
 * in empty ignore lists and placeholder file names, then reaches one private comparison loop. That
 * loop reads both sides through MoveReaderToValidLine, which skips ignored lines, and it closes
 * both readers before deciding whether to throw.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace ValleVex.Testing
{
    // NOTE THAT this class is NOT EASILY MOCKED!
    // Doing so would ruin the architecture in bigger projects.
    public class FileComparer
    {
        public static void AssertWithContentString(string fakeFileContent1, string fakeFileContent2)
        {
            AssertWithContentString(fakeFileContent1, fakeFileContent2, new List<string>(), new List<int>());
        }

        public static void AssertWithContentString(string fakeFileContent1, string fakeFileContent2, IEnumerable<string> ignoreStrings)
        {
            AssertWithContentString(fakeFileContent1, fakeFileContent2, ignoreStrings, new List<int>());
        }

        public static void AssertWithContentString(string fakeFileContent1, string fakeFileContent2, IEnumerable<string> ignoreStrings, IEnumerable<int> ignoreLineNumbers)
        {
            // Each string is encoded as UTF-16 into its own memory stream, so both sides decode
            // the same way before comparison.
            var memoryStream1 = StreamUtil.CreateStreamReaderFromString(fakeFileContent1);
            var memoryStream2 = StreamUtil.CreateStreamReaderFromString(fakeFileContent2);

            AssertFilesAreEqual(memoryStream1, memoryStream2, ignoreStrings, ignoreLineNumbers);
        }
        
        public static void AssertFilesAreEqual(string file1, string file2)
		{
			AssertFilesAreEqual(file1, file2, new List<string>());
		}
        
        public static void AssertFilesAreEqual(string file1, string file2, IEnumerable<string> ignoreStrings)
        {
            AssertFilesAreEqual(file1, file2, ignoreStrings, new List<int>());
        }

        public static void AssertFilesAreEqual(string file1, string file2, IEnumerable<string> ignoreStrings, IEnumerable<int> ignoreLineNumbers)
        {
            // Both files stay open until the comparison loop closes them.
            var reader1 = new StreamReader(file1);
            var reader2 = new StreamReader(file2);

            AssertFilesAreEqual(file1, file2, reader1, reader2, ignoreStrings, ignoreLineNumbers);
        }

        public static void AssertFilesAreEqual(StreamReader reader1, StreamReader reader2, IEnumerable<string> ignoreStrings)
        {
            // The fake names appear only in the failure message, since there are no real paths for
            // readers.
            AssertFilesAreEqual("FakeFile1", "FakeFile2", reader1, reader2, ignoreStrings, new List<int>());
        }
        public static void AssertFilesAreEqual(StreamReader reader1, StreamReader reader2, IEnumerable<string> ignoreStrings, IEnumerable<int> ignoreLineNumbers)
        {
            AssertFilesAreEqual("FakeFile1", "FakeFile2", reader1, reader2, ignoreStrings, ignoreLineNumbers);
        }

        private static void AssertFilesAreEqual(string file1, string file2, StreamReader reader1, StreamReader reader2,
            IEnumerable<string> ignoreStrings, IEnumerable<int> ignoreLineNumbers)
        {
            // The counters are 1-based and include skipped lines, so the message reports each
            // line's real position in its own source.
            int lineNumber1 = 0, lineNumber2 = 0;
            string line1;
            string line2;

            do
            {
                line1 = MoveReaderToValidLine(reader1, ref lineNumber1, ignoreStrings, ignoreLineNumbers);
                line2 = MoveReaderToValidLine(reader2, ref lineNumber2, ignoreStrings, ignoreLineNumbers);

                // Both sides ending together means the texts matched, so the check below stays
                // silent.
                if (line1 == null && line2 == null) break;
            } while (line1 != null && line2 != null && line1.Equals(line2));

            reader1.Close();
            reader2.Close();

            // A non-null line here is either a mismatch or extra content on one side. A side that
            // has ended shows as blank in the message.
            if (line1 != null || line2 != null)
            {
                var message = "The files differs: " + Environment.NewLine +
                              "File 1, line " + lineNumber1 + ": " + line1 + Environment.NewLine +
                              "File 2, line " + lineNumber2 + ": " + line2 + Environment.NewLine +
                              "File 1: " + file1 + Environment.NewLine +
                              "File 2: " + file2;

                throw new FilesDifferException(message);
            }
        }

        /// <summary>
        /// Reads forward until it finds a line that is not at an ignored line number and contains
        /// none of the ignore strings, or until it reaches the end, which returns null.
        /// </summary>
        private static string MoveReaderToValidLine(StreamReader reader, ref int lineNumber, IEnumerable<string> ignoreStrings, IEnumerable<int> ignoreLineNumbers)
        {
            string line;
            do
            {
                line = reader.ReadLine();
                lineNumber++;

                // Returning on null comes before the ignore test, which would otherwise call
                // Contains on a null line.
                if (line == null) return null;
            } 
            while (ignoreLineNumbers.Contains(lineNumber) || ignoreStrings.Any(line.Contains));

            return line;
        }

		public static void AssertFilesAreEqual(Stream stream, string file, List<string> ignoreStrings)
		{
			// Rewinds first, so a stream that was just written to is read from its start.
			stream.Seek(0, SeekOrigin.Begin);
			
			var reader1 = new StreamReader(stream);
			var reader2 = new StreamReader(file);

			AssertFilesAreEqual(reader1, reader2, ignoreStrings);
		}

		public static void AssertFilesAreEqual(MemoryStream stream, string exportedFilePath)
		{
			AssertFilesAreEqual(stream, exportedFilePath, new List<string>());
		}
	}
}
