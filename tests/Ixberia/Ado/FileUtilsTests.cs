/*
 * Checks that FileUtils.GetAllFiles handles a wildcard spec, a bare folder and a single file path,
 * using three files in a uniquely named temp folder that is removed afterwards.
 */
using System;
using System.IO;
using System.Linq;
using global::Ixberia.net.obteren.utils;
using Xunit;

namespace Tests.Ixberia.Ado
{
    public class FileUtilsTests
    {
        [Fact]
        public void GetAllFilesMatchesASpecInAFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "ixberia-" + Guid.NewGuid());
            Directory.CreateDirectory(dir);
            try
            {
                foreach (string name in new[] { "a.dat", "b.dat", "c.txt" })
                    File.WriteAllText(Path.Combine(dir, name), name);
                // The names are sorted because the result order is not relied on; *.dat leaves out
                // c.txt.
                Assert.Equal(new[] { "a.dat", "b.dat" }, FileUtils.GetAllFiles(Path.Combine(dir, "*.dat")).Select(Path.GetFileName).OrderBy(n => n));
                Assert.Equal(3, FileUtils.GetAllFiles(dir).Length);
                string file = Path.Combine(dir, "c.txt");
                // A path to one file returns just that path, unchanged.
                Assert.Equal(new[] { file }, FileUtils.GetAllFiles(file));
            }
            finally
            {
                // The recursive delete runs even after a failed assertion.
                Directory.Delete(dir, true);
            }
        }
    }
}
