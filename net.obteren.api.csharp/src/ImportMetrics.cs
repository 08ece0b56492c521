/*
 * Copies a tree of ImportInfo records into a matching tree of ImportMetrics. Each node holds a
 * type, tag, file name and its converted children, and instances are created only through Convert.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using net.obteren.xmlreport;

namespace net.obteren.api.csharp
{
    public class ImportMetrics
    {
        /// <summary>
        /// The engine's int type is cast straight into this enum, so these numbers must match the
        /// engine's values.
        /// </summary>
        public enum IMPORT_TYPE
        {
            UNDEFINED = 0,
            TEMPLATE = 1,
            BITMAP = 2,
            PDF = 3,
            TXT = 4,
        }

        private readonly IMPORT_TYPE type;

        private readonly string tag;

        private readonly string filename;

        private readonly List<ImportMetrics> children;

        private ImportMetrics(IMPORT_TYPE type, string tag, string filename, List<ImportMetrics> children)
        {
            this.type = type;
            this.tag = tag;
            this.filename = filename;
            this.children = children;
        }

        internal static IList<ImportMetrics> Convert(IEnumerable<ImportInfo> info)
        {
            // Null input yields an empty array rather than null.
            if (info == null)
                return new ImportMetrics[0];
            List<ImportMetrics> metrics = new List<ImportMetrics>();
            foreach (ImportInfo row in info)
            {
                List<ImportMetrics> children;
                // Recurses into the children; a record with none gets an empty list, so Children
                // is never null for a converted node.
                if (row.getChildren().Length == 0)
                    children = new List<ImportMetrics>();
                else
                    children = Convert(row.getChildren()).ToList();
                metrics.Add(new ImportMetrics((IMPORT_TYPE) row.getType(), row.getTag(), row.getFilename(), children));
            }

            // Returned as an array, so the resulting IList cannot grow or shrink.
            return metrics.ToArray();
        }

        public IMPORT_TYPE Type => type;

        public string Tag => tag;

        public string Filename => filename;

        public System.Collections.Generic.ICollection<ImportMetrics> Children => children;
    }
}
