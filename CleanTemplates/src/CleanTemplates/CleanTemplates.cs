/*
 * Cleans one or more Office templates from the command line and writes the cleaned copies to an
 * output directory. Every argument except the last two is read in order as an option or a
 * datasource. These set shared values that apply to every file: parameter mode, tag style, smart
 * quoting, template version and expression fixing. Each input file then gets a template type from
 * its extension and is streamed through Report.Clean into a new file in the output directory.
 */
using System;
using System.Collections.Generic;
using System.IO;

using net.obteren.api.csharp;
using ObterenInterfaces.net.obteren.datasource;
using Ixberia.net.obteren.utils;

namespace CleanTemplates
{
    /// <summary>
    /// Clean a template.
    /// </summary>
    public class CleanTemplates
    {
        /// <summary>
        /// Entry point for running CleanTemplates from the command line.
        /// </summary>
        public static void Main(string[] args)
        {
            // The last two arguments are always the template specification and the output
            // directory, so fewer than two means nothing can run and only the usage text is
            // printed.
            if (args.Length < 2)
            {
                Console.Out.WriteLine("usage [options] template_file(s) output_directory.");
                Console.Out.WriteLine("Options are:");
                Console.Out.WriteLine("  -po Parameter Only parameter mode.");
                Console.Out.WriteLine("  -pp Parameter Plus parameter mode. This is the default.");
                Console.Out.WriteLine("  -ps Substitution parameter mode.");
                Console.Out.WriteLine("  -ru Remove Unused styles, etc. OFF. The default is ON.");
                Console.Out.WriteLine("  -sq Smart quote OFF - remove quotes around ${vars}. The default is ON. Must be before -sql/xml.");
                Console.Out.WriteLine("  -tc Content Control tags (macro in Excel).");
                Console.Out.WriteLine("  -tf Field tags (macro in Excel).");
                Console.Out.WriteLine("  -tp Field Plus tags (macro in Excel). This is the default.");
                Console.Out.WriteLine("  -tt Text tags.");
                Console.Out.WriteLine("  -v9 Template was created in version 9 or earlier. Setting this wrong will change select types incorrectly.");
                Console.Out.WriteLine("  -v14 Template was created in version 14 or earlier. Setting this wrong will change select types incorrectly.");
                Console.Out.WriteLine("  -fe Attempt to fix evaluable expressions.");
                Console.Out.WriteLine("Datasources are:");
                Console.Out.WriteLine("  -json:name");
                Console.Out.WriteLine("  -odata:name");
                Console.Out.WriteLine("  -sql:name");
                Console.Out.WriteLine("  -xml:name");
                return;
            }
            // Report.Init is called once, before any Report type is built or Report.Clean is
            // called.
            Report.Init();

            // default the options
            bool removeUnused = true;
            Report.TAG_STYLE tagStyle = Report.TAG_STYLE.FIELD_PLUS;
            List<Report.CleanDatasource> datasources = new List<Report.CleanDatasource>();
            DataSourceWrapper.PARAM_MODE paramMode = DataSourceWrapper.PARAM_MODE.PARAM_PLUS;
            bool smartQuote = true;
            // -1 means no -v option was given, and that value is passed to Report.Clean as it is.
            int version = -1;
            bool fixEvals = false;

            // Stops two short of the end so the template specification and output directory are
            // never read as options; when one option is repeated, the later one wins.
            for (int i = 0; i < args.Length - 2; i++)
            {
                // Keeps the text up to and including the first colon, so "-sql:Orders" becomes
                // "-sql:" and the name "Orders" is cut out later with Substring(option.Length).
                // Without a colon, or with a colon at index 0, the whole argument is the option.
                string option = args[i].IndexOf(':') > 0 ? args[i].Substring(0, args[i].IndexOf(':') + 1) : args[i];
                switch (option)
                {
                    case "-ps":
                        paramMode = DataSourceWrapper.PARAM_MODE.PARAM_SUBSTITUTION;
                        break;

                    case "-pp":
                        paramMode = DataSourceWrapper.PARAM_MODE.PARAM_PLUS;
                        break;

                    case "-po":
                        paramMode = DataSourceWrapper.PARAM_MODE.PARAM_ONLY;
                        break;

                    // Each datasource copies smartQuote when it is built, so -sq only affects
                    // datasources listed after it.
                    case "-sq":
                        smartQuote = false;
                        break;

                    case "-ru":
                        removeUnused = false;
                        break;

                    case "-tt":
                        tagStyle = Report.TAG_STYLE.TEXT;
                        break;

                    case "-tf":
                        tagStyle = Report.TAG_STYLE.FIELD;
                        break;

                    case "-tp":
                        tagStyle = Report.TAG_STYLE.FIELD_PLUS;
                        break;

                    case "-tc":
                        tagStyle = Report.TAG_STYLE.CONTENT;
                        break;

                    case "-v9":
                        version = 9;
                        break;

                    case "-v14":
                        version = 14;
                        break;

                    case "-fe":
                        fixEvals = true;
                        break;

                    // A datasource given with no colon gets an empty name.
                    case "-json":
                        datasources.Add(new Report.CleanDatasource(Report.CleanDatasource.DATASOURCE_TYPE.JSON, "", smartQuote));
                        break;

                    case "-json:":
                        datasources.Add(new Report.CleanDatasource(Report.CleanDatasource.DATASOURCE_TYPE.JSON, args[i].Substring(option.Length), smartQuote));
                        break;

                    case "-odata":
                        datasources.Add(new Report.CleanDatasource(Report.CleanDatasource.DATASOURCE_TYPE.OData, "", smartQuote));
                        break;

                    case "-odata:":
                        datasources.Add(new Report.CleanDatasource(Report.CleanDatasource.DATASOURCE_TYPE.OData, args[i].Substring(option.Length), smartQuote));
                        break;

                    case "-sql":
                        datasources.Add(new Report.CleanDatasource(Report.CleanDatasource.DATASOURCE_TYPE.SQL, "", smartQuote));
                        break;

                    case "-sql:":
                        datasources.Add(new Report.CleanDatasource(Report.CleanDatasource.DATASOURCE_TYPE.SQL, args[i].Substring(option.Length), smartQuote));
                        break;

                    case "-xml":
                        datasources.Add(new Report.CleanDatasource(Report.CleanDatasource.DATASOURCE_TYPE.XML, "", smartQuote));
                        break;

                    case "-xml:":
                        datasources.Add(new Report.CleanDatasource(Report.CleanDatasource.DATASOURCE_TYPE.XML, args[i].Substring(option.Length), smartQuote));
                        break;

                    // Nothing here catches this exception, so a bad option ends the program before
                    // any file is opened.
                    default:
                        throw new ArgumentException("unknown option " + args[i]);
                }
            }
            string[] inputFiles = FileUtils.GetAllFiles(args[args.Length - 2]);
            string outputDir = args[args.Length - 1];
            // The output directory is checked before the file list, so a missing directory is
            // reported even when no files match.
            if (!Directory.Exists(outputDir))
            {
                Console.Error.WriteLine("The directory " + Path.GetFullPath(outputDir) + " does not exist");
                return;
            }
            if (inputFiles.Length == 0)
            {
                Console.Out.WriteLine("no files match the specification " + Path.GetFullPath(args[args.Length - 2]));
                return;
            }

            Console.Out.WriteLine("Cleaning templates:");
            for (int i = 0; i < inputFiles.Length; i++)
            {
                string original = Path.GetFullPath(inputFiles[i]);
                // Takes the text after the last dot, lowercased. A path with no dot gives the
                // whole path, which falls to the default case.
                string ext = original.Substring(original.LastIndexOf('.') + 1).ToLower().Trim();
                Report.TEMPLATE_TYPE type;
                switch (ext)
                {
                    case "xml":
                    case "rtf":
                    case "dotx":
                    case "docx":
                        // RTF and XML inputs are written as .docx, so "in/Report.rtf" becomes
                        // "out/Report.docx". A .dotx input keeps .dotx.
                        if (ext == "rtf" || ext == "xml")
                            ext = "docx";
                        type = Report.TEMPLATE_TYPE.WORD;
                        break;

                    case "dotm":
                    case "docm":
                        type = Report.TEMPLATE_TYPE.WORD;
                        break;

                    case "xlsx":
                        type = Report.TEMPLATE_TYPE.EXCEL;
                        break;

                    case "xlsm":
                        type = Report.TEMPLATE_TYPE.EXCEL;
                        break;

                    case "pptx":
                        type = Report.TEMPLATE_TYPE.POWERPOINT;
                        break;

                    // Returning here ends the whole run. Files later in the list are not
                    // processed, and cleaned files already written stay in place.
                    default:
                        Console.Out.WriteLine("Unknown file extension: " + ext);
                        return;
                }
                Console.Out.WriteLine("  original: " + original);
                using (Stream fsOriginal = new FileStream(original, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    // Builds the output from the output directory, the input's base name and the
                    // extension chosen above. Two inputs such as a.docx and a.rtf map to the same
                    // output, so the later one replaces the earlier.
                    string cleaned = Path.GetFullPath(Path.Combine(outputDir, Path.GetFileNameWithoutExtension(original)) + "." + ext);
                    Console.Out.WriteLine("  cleaned: " + cleaned);
                    // This comparison ignores case and runs before the output stream is opened. If
                    // the output path matches the input, the input is never truncated, and the run
                    // stops.
                    if (cleaned.ToLower() == original.ToLower())
                    {
                        Console.Error.WriteLine("You may not overwrite the original template with the cleaned template.");
                        return;
                    }
                    // FileMode.Create truncates any existing file with this name in the output
                    // directory.
                    using (Stream fsCleaned = new FileStream(cleaned, FileMode.Create, FileAccess.ReadWrite, FileShare.None))
                    {
                        // The same options and datasource list are passed for every file, and
                        // ToArray gives each call its own array.
                        Report.Clean(fsOriginal, fsCleaned, type, removeUnused, tagStyle, datasources.ToArray(), paramMode, version, fixEvals);
                    }
                }
            }
            // This line is reached only if no file caused an early return.
            Console.Out.WriteLine("cleaning complete!");
        }
    }
}
