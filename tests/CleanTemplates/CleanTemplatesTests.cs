/*
 * Runs the CleanTemplates program as a separate mono process on a template written into a
 * temporary folder, and checks what it prints and its exit code. The constructor makes the folder
 * with an "out" subfolder and Dispose deletes it. xUnit creates a new instance for each test, so
 * every test gets its own folder. Run writes the template, starts the process with that folder as
 * the working directory so the bare file name and "out" resolve inside it, and returns the exit
 * code, standard output and standard error.
 */
using System;
using System.Diagnostics;
using System.IO;
using Tests.Api;
using Xunit;

namespace Tests.CleanTemplates
{
    /// <summary>
    /// `mono CleanTemplates.exe [options] spec outdir` as the README starts it. With no licence key the engine refuses to
    /// clean (the cleaning itself is tested behind the check in CleanTests).
    /// </summary>
    public class CleanTemplatesTests : IDisposable
    {
        /// <summary>
        /// The Guid gives each test instance a folder name of its own, so tests never share files.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "cleantemplates-" + Guid.NewGuid());

        public CleanTemplatesTests()
        {
            // The program writes cleaned templates into "out"; the unknown-extension test checks
            // that it stays empty.
            Directory.CreateDirectory(Path.Combine(dir, "out"));
        }

        public void Dispose()
        {
            // The recursive delete also removes whatever the program wrote into "out".
            Directory.Delete(dir, true);
        }

        private (int exit, string output, string errors) Run(string file, byte[] content, string options)
        {
            File.WriteAllBytes(Path.Combine(dir, file), content);
            // The assembly holding the CleanTemplates type is the program itself, so its path goes
            // to mono in quotes to survive spaces.
            var exe = typeof(global::CleanTemplates.CleanTemplates).Assembly.Location;
            var start = new ProcessStartInfo("mono", "\"" + exe + "\" " + options + " " + file + " out")
            {
                WorkingDirectory = dir, RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false
            };
            using (var program = Process.Start(start))
            {
                // Standard error is read asynchronously while standard output is drained; reading
                // them one after the other could block if the child fills the error pipe first.
                var errors = program.StandardError.ReadToEndAsync();
                var output = program.StandardOutput.ReadToEnd();
                // The exit code can only be read once the process has ended.
                program.WaitForExit();
                return (program.ExitCode, output, errors.Result);
            }
        }

        [Theory]
        [InlineData("letter.docx", "-po -tt -v9 -fe -json:orders -xml", "letter.docx")]
        [InlineData("sheet.xlsx", "-pp -tf -v14 -ru -sql:db -odata", "sheet.xlsx")]
        [InlineData("slides.pptx", "-ps -tc -sq -xml:feed -json", "slides.pptx")]
        [InlineData("old.rtf", "-tp", "old.docx")]
        public void CleansEachTemplateKindWithOptionsUpToTheLicenceCheck(string file, string options, string cleaned)
        {
            // The content is chosen by extension: XLSX, PPTX, a minimal RTF holding the name tag
            // as plain text, and DOCX for everything else.
            var content = file.EndsWith(".xlsx") ? Templates.Xlsx(Templates.NameTag) : file.EndsWith(".pptx") ? Templates.Pptx(Templates.NameTag)
                : file.EndsWith(".rtf") ? System.Text.Encoding.ASCII.GetBytes("{\\rtf1\\ansi{\\fonttbl{\\f0 Arial;}}\\f0 " + Templates.NameTag + "\\par}") : Templates.Docx(Templates.NameTag);
            var (exit, output, errors) = Run(file, content, options);
            Assert.Contains("Cleaning templates:" + Environment.NewLine + "  original: " + Path.Combine(dir, file), output);
            // For "old.rtf" the cleaned name is "old.docx", the Word output the InlineData gives.
            Assert.Contains("  cleaned: " + Path.Combine(dir, "out", cleaned), output);
            // A licence exception on standard error, together with a non-zero exit, shows the run
            // got past option parsing and file naming.
            Assert.Contains("net.obteren.util.LicenseException", errors);
            Assert.NotEqual(0, exit);
        }

        [Fact]
        public void StopsOnAnUnknownExtensionOrOption()
        {
            // An unknown extension only prints a message and exits with 0.
            var (exit, output, _) = Run("notes.odt", new byte[] { 1 }, "-tt");
            Assert.Equal(0, exit);
            Assert.Contains("Unknown file extension: odt", output);
            Assert.Empty(Directory.GetFiles(Path.Combine(dir, "out")));

            // An unknown option ends with a non-zero exit and names the option on standard error.
            var (badExit, _, errors) = Run("letter.docx", Templates.Docx("text"), "-zz");
            Assert.NotEqual(0, badExit);
            Assert.Contains("unknown option -zz", errors);
        }
    }
}
