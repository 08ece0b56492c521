/*
 * Holds an image produced for HTML output, with its file name, raw bytes and format, and derives a
 * file extension from the format.
 */
namespace net.obteren.api.csharp
{
    public class HtmlBitmap
    {
        /// <summary>
        /// The numbers are fixed; UNKNOWN, or any value not listed, falls to the default branch of
        /// Extension.
        /// </summary>
        public enum FORMAT
        {
            UNKNOWN = 0,
            PNG = 1,
            JPG = 2,
            TIF = 3,
            BMP = 4,
            GIF = 5,
            WMF = 6,
            WMZ = 7,
            EMF = 8,
            EMZ = 9,
        }

        private readonly string filename;

        private readonly byte[] data;

        private readonly FORMAT format;

        public HtmlBitmap(string filename, byte[] data, FORMAT format)
        {
            this.filename = filename;
            this.data = data;
            this.format = format;
        }

        public string Filename => filename;

        /// <summary>
        /// Gets the file name extension of the file.
        /// </summary>
        public string Extension
        {
            get
            {
                // Each listed format returns a fixed extension, and JPG gives "jpeg", not "jpg";
                // any other value uses the file name instead.
                switch (format)
                {
                    case FORMAT.BMP:
                        return "bmp";
                    case FORMAT.EMF:
                        return "bmp";
                    case FORMAT.EMZ:
                        return "bmp";
                    case FORMAT.GIF:
                        return "gif";
                    case FORMAT.JPG:
                        return "jpeg";
                    case FORMAT.PNG:
                        return "png";
                    case FORMAT.TIF:
                        return "bmp";
                    case FORMAT.WMF:
                        return "bmp";
                    case FORMAT.WMZ:
                        return "bmp";
                    default:
                        // Takes the text after the last dot, so "chart.svg" gives "svg"; with no
                        // dot LastIndexOf returns -1, so the whole name is returned.
                        return filename.Substring(filename.LastIndexOf('.') + 1);
                }
            }
        }

        public byte[] Filedata => data;

        public FORMAT BitmapFormat => format;
    }
}
