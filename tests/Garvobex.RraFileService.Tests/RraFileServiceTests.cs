/*
 * Tests RraFileService on a temporary folder laid out as rig serial, "From Machine" and year, with
 * file write times set by hand. It checks filtering by date, rig and extension, and the type,
 * serial, date and bytes of each result. The folder is removed in finally even when an assertion
 * fails.
 */
using Garvobex.Um.Core;

namespace Garvobex.RraFileService.Tests
{
    public class RraFileServiceTests
    {
        [Fact]
        public void Lists_the_rig_files_written_after_a_date()
        {
            var rra = Directory.CreateTempSubdirectory().FullName;
            try
            {
                var folder = Directory.CreateDirectory(Path.Combine(rra, "AB12", "From Machine", "2021")).FullName;
                void Write(string name, string text, DateTime written)
                {
                    File.WriteAllText(Path.Combine(folder, name), text);
                    File.SetLastWriteTime(Path.Combine(folder, name), written);
                }
                // Written before the from-date, so it is left out.
                Write("old.log", "", new DateTime(2021, 1, 1));
                Write("new.xml", "<DRPQual/>", new DateTime(2021, 3, 4, 10, 0, 0, 700));
                // Upper-case LOG still matches the "log" extension.
                Write("new.LOG", "", new DateTime(2021, 3, 5));
                // txt is not among the requested extensions.
                Write("notes.txt", "", new DateTime(2021, 3, 5));

                var service = new RraFileService(new FileSystem(), new FileTypeEstablisher());
                // The serial's space is dropped from the folder name; a rig without a folder gives nothing.
                var files = service.GetFilesFrom(new DateTime(2021, 3, 1), rra, new[] { "AB 12", "ZZ9" }, new[] { "xml", "log" })
                    .OrderBy(f => f.FileName).ToList();

                Assert.Equal(new[] { ("new.LOG", LogFileType.BoomerQualityLog), ("new.xml", LogFileType.IredesQualityLog) }, files.Select(f => (f.FileName, f.Type)));
                // The result carries the serial as requested, with its space, and the date with
                // the 700 ms dropped.
                Assert.Equal(("AB 12", new DateTime(2021, 3, 4, 10, 0, 0), "<DRPQual/>"), (files[1].RigSerial, files[1].CreationDate, System.Text.Encoding.UTF8.GetString(files[1].Bytes)));
                // Written at 10:00:00.7, the file counts as 10:00:00 and is not after that date.
                Assert.DoesNotContain(service.GetFilesFrom(new DateTime(2021, 3, 4, 10, 0, 0), rra, new[] { "AB12" }, new[] { "xml" }), f => true);
            }
            finally
            {
                Directory.Delete(rra, true);
            }
        }
    }
}
