/*
 * Reads every file entry of a zip stream into memory and returns them as a list of name and
 * byte-array pairs. readAllFiles walks the entries in archive order with getNextEntry, copies each
 * non-directory entry's bytes through a fixed buffer into a growing byte stream, and wraps the
 * result in ZipFileContents. That constructor passes the entry name through FileUtils.standardize
 * before storing it.
 */
namespace net.obteren.env
{
    public class ZipReader : java.lang.Object
    {
        public class ZipFileContents : java.lang.Object
        {
            private string filename;

            private byte[] data;

            public ZipFileContents(string filename, byte[] data)
            {
                // The stored name is the standardized form, so getFilename can differ from the raw
                // entry name in the archive.
                this.filename = net.obteren.util.FileUtils.standardize(filename);
                this.data = data;
            }

            public virtual string getFilename()
            {
                return filename;
            }

            public virtual byte[] getData()
            {
                return data;
            }
        }

        private const int BUFFER_SIZE = 8192;

        public ZipReader()
        {
        }

        /// <summary>
        /// An archive with no file entries yields an empty list; each file entry adds exactly one
        /// ZipFileContents.
        /// </summary>
        public static java.util.ArrayList readAllFiles(java.io.InputStream @in)
        {
            java.util.zip.ZipInputStream zipInputStream = new java.util.zip.ZipInputStream(@in);
            byte[] array = new byte[BUFFER_SIZE];
            java.util.ArrayList arrayList = new java.util.ArrayList();
            while (true)
            {
                java.util.zip.ZipEntry nextEntry;
                if ((nextEntry = zipInputStream.getNextEntry()) == null)
                {
                    break;
                }

                if (!nextEntry.isDirectory())
                {
                    string name = nextEntry.getName();
                    java.io.ByteArrayOutputStream byteArrayOutputStream = new java.io.ByteArrayOutputStream();
                    while (true)
                    {
                        int bytesRead;
                        // On a ZipInputStream, read returns -1 at the end of the current entry
                        // rather than the whole archive, so this loop copies exactly one entry.
                        if ((bytesRead = zipInputStream.read(array, 0, BUFFER_SIZE)) == -1)
                        {
                            break;
                        }

                        byteArrayOutputStream.write(array, 0, bytesRead);
                    }

                    byteArrayOutputStream.flush();
                    arrayList.add(new ZipFileContents(name, byteArrayOutputStream.toByteArray()));
                    byteArrayOutputStream.close();
                }

                // Runs for directory entries too, so the stream is positioned for the next
                // getNextEntry call either way.
                zipInputStream.closeEntry();
            }

            return arrayList;
        }
    }
}
