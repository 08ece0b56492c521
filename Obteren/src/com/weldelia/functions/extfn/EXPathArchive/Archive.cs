/*
 * Implements XPath functions over ZIP archives held as xs:base64Binary: listing entry names and
 * metadata as elements or maps, reading entry contents as bytes or decoded text, and building,
 * updating or deleting entries to produce new archive bytes. Readers parse the input with a
 * ZipInputStream over a byte array, while create, update and delete write a fresh archive through
 * a ZipOutputStream into a new byte array. Caller arguments are first turned into lists of Entry
 * objects by toExtractionEntries or toInsertionEntries. Those lists are consumed by
 * extractEntries, delete, updateFromEntries or createFromEntries, which remove matched requests as
 * they scan, so whatever is left means missing names or new entries. The type-name tables and the
 * shared charset decoders are filled once in the static constructor and are only read afterwards.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using ikvm.@internal;
using IKVM.Attributes;
using java.io;
using java.lang;
using java.math;
using java.nio;
using java.nio.charset;
using java.nio.file;
using java.util;
using java.util.zip;
using net.sf.saxon;
using net.sf.saxon.@event;
using net.sf.saxon.expr;
using net.sf.saxon.expr.parser;
using net.sf.saxon.functions;
using net.sf.saxon.ma.map;
using net.sf.saxon.om;
using net.sf.saxon.sapling;
using net.sf.saxon.s9api;
using net.sf.saxon.trans;
using net.sf.saxon.tree.iter;
using net.sf.saxon.type;
using net.sf.saxon.value;

namespace com.weldelia.functions.extfn.EXPathArchive
{
    /// <summary>
    /// XPath extension functions for reading, listing, creating, updating and deleting archive
    /// entries held as xs:base64Binary. Every operation works on in-memory byte arrays and returns
    /// a new value, leaving its input unchanged.
    /// </summary>
    public class Archive : java.lang.Object
    {
        /// <summary>
        /// Set once in the static constructor. Both version() and the VERSION property return this
        /// same object.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        internal static BigDecimalValue versionNumber;

        /// <summary>
        /// Every member the functions use is static, so an instance carries no state of its own.
        /// </summary>
        [LineNumberTable(40)]
        public Archive()
        {
        }

        public static BigDecimalValue version()
        {
            return versionNumber;
        }

        /// <summary>
        /// Property view of versionNumber. It gives the same value as version().
        /// </summary>
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public static BigDecimalValue VERSION { [HideFromJava] get {
            return versionNumber;
        }}

        /// <summary>
        /// The error namespace and prefix below have the same values as these. Note that error and
        /// qnameNS pass the prefix and namespace as string literals and do not read these
        /// constants, so editing a constant alone does not change the names they produce.
        /// </summary>
        public const string NAMESPACE = "http://expath.org/ns/archive";

        public const string PREFIX = "arch";

        public const string ERROR_NAMESPACE = "http://expath.org/ns/archive";

        public const string ERROR_PREFIX = "arch";

        private const bool USE_ELEMENTS = false;

        /// <summary>
        /// Local parts of the error QNames built in error. The methods in this class pass matching
        /// string literals, so renaming one of these constants does not change the codes that are
        /// raised.
        /// </summary>
        private const string ERROR_UNKNOWN_ENTRY = "unknown-entry";

        private const string ERROR_ENTRY_DATA_MISMATCH = "entry-data-mismatch";

        private const string ERROR_UNKNOWN_ENCODING = "unknown-encoding";

        private const string ERROR_DECODING = "decoding-error";

        private const string ERROR_OPTION = "option-error";

        /// <summary>
        /// Maps each ArchiveType to the lower-case name callers see, for example ZIP to "zip". It
        /// is filled by ArchiveTypeNames in the static constructor and read by optionsMap and
        /// options.
        /// </summary>
        [Signature("Ljava/util/HashMap<Lcom/weldelia/functions/extfn/EXPathArchive/Archive$ArchiveType;Ljava/lang/String;>;")]
        private static HashMap archiveTypes;

        /// <summary>
        /// Maps each CompressionType to its display name. It is read forward when an entry's method
        /// is reported, and in reverse by stringToCompressionType when a caller's compression
        /// option is parsed.
        /// </summary>
        [Signature("Ljava/util/HashMap<Lcom/weldelia/functions/extfn/EXPathArchive/Archive$CompressionType;Ljava/lang/String;>;")]
        private static HashMap compressionTypes;

        /// <summary>
        /// Shared decoders keyed by upper-case charset name. They hold state, so each call decodes
        /// with a new decoder made from the shared one's charset and error actions.
        /// </summary>
        [Signature("Ljava/util/HashMap<Ljava/lang/String;Ljava/nio/charset/CharsetDecoder;>;")]
        private static HashMap decoders;

        /// <summary>
        /// Turns a sequence of names, or of maps whose keys are names, into Entry objects that each
        /// carry the shared options. Output keeps input order, and a map's names follow its key
        /// iteration order. For example, ("a.txt", map{"b": 1}) gives entries for a.txt and then b.
        /// The list is fresh on every call, which matters because extractEntries and delete remove
        /// items from it.
        /// </summary>
        [LineNumberTable(new byte[]
		{
			160, 125, 102, 99, 130, 135, 106, 104,
			140, 107, 150, 98, 216
		})]
        [SignatureAttribute("(Lnet/sf/saxon/om/Sequence;Lcom/weldelia/functions/extfn/EXPathArchive/Entry;)Ljava/util/ArrayList<Lcom/weldelia/functions/extfn/EXPathArchive/Entry;>;")]
        [Modifiers(Modifiers.Private | Modifiers.Static)]
        [Throws(new string[]
		{
			"net.sf.saxon.trans.XPathException"
		})]
        private static ArrayList toExtractionEntries(Sequence items, Entry options)
        {
            ArrayList arrayList = new ArrayList();
            // A null sequence gives an empty list. Callers then find nothing to extract and report
            // nothing as missing.
            if (items == null)
            {
                return arrayList;
            }
            // Saxon iterators signal the end with null and not with an exception, which is why
            // both loops here stop on a null item.
            SequenceIterator sequenceIterator = items.iterate();
            while (true)
            {
                Item item = sequenceIterator.next();
                if (item == null)
                {
                    break;
                }
                // A map contributes its keys as entry names and its values are ignored. Any other
                // item contributes its string value.
                if (item is MapItem)
                {
                    AtomicIterator atomicIterator = ((MapItem)item).keys();
                    while (true)
                    {
                        AtomicValue atomicValue = atomicIterator.next();
                        if (atomicValue == null)
                        {
                            break;
                        }
                        // Every entry is built from the same options Entry, so all of them share
                        // its settings, such as the encoding.
                        arrayList.add(new Entry(options, atomicValue.getStringValue()));
                    }
                }
                else
                {
                    arrayList.add(new Entry(options, item.getStringValue()));
                }
            }
            return arrayList;
        }

        /// <summary>
        /// Used by the binary and map extractors and by delete, where no encoding applies. It
        /// passes a null options Entry straight through to the Entry constructor.
        /// </summary>
        [LineNumberTable(224)]
        [SignatureAttribute("(Lnet/sf/saxon/om/Sequence;)Ljava/util/ArrayList<Lcom/weldelia/functions/extfn/EXPathArchive/Entry;>;")]
        [Modifiers(Modifiers.Private | Modifiers.Static)]
        [Throws(new string[]
		{
			"net.sf.saxon.trans.XPathException"
		})]
        private static ArrayList toExtractionEntries(Sequence items)
        {
            return toExtractionEntries(items, null);
        }

        /// <summary>
        /// Always throws. Code after a call never runs, and _extractMap and extractText rely on
        /// this to stop before they use a null decoder.
        /// </summary>
        [LineNumberTable(new byte[]
		{
			24, 103, 118
		})]
        [Modifiers(Modifiers.Private | Modifiers.Static)]
        [Throws(new string[]
		{
			"net.sf.saxon.trans.XPathException"
		})]
        private static void error(string message, string errCode)
        {
            XPathException ex = new XPathException(message);
            // Every error raised here uses the arch prefix and the archive namespace, with a local
            // error code such as unknown-entry.
            ex.setErrorCodeQName(new StructuredQName("arch", "http://expath.org/ns/archive", errCode));
            throw ex;
        }

        /// <summary>
        /// Walks every key of compressionTypes and compares its display name with str. The result
        /// goes into Entry.setCompression, and a null there later falls into the deflate branch of
        /// createFromEntries, because null is not STORED.
        /// </summary>
        [LineNumberTable(new byte[]
		{
			57, 127, 5, 120, 130, 98
		})]
        [Modifiers(Modifiers.Private | Modifiers.Static)]
        private static CompressionType stringToCompressionType(string str)
        {
            Iterator enumerator = compressionTypes.keySet().iterator();
            while (true)
            {
                if (!enumerator.hasNext())
                {
                    break;
                }
                CompressionType compressionType = (CompressionType)enumerator.next();
                // This is a reverse lookup by display name, such as "stored" or "deflate". The
                // match is case-sensitive, and an unknown string gives null.
                if (((string)compressionTypes.get(compressionType)).Equals(str))
                {
                    return compressionType;
                }
            }
            return null;
        }

        /// <summary>
        /// HashTrieMap is immutable. Each add returns a new map and leaves the one passed in
        /// untouched, so callers must keep the returned value or the new key is lost. Keys are
        /// always wrapped as xs:string.
        /// </summary>
        [LineNumberTable(343)]
        [Modifiers(Modifiers.Public | Modifiers.Static)]
        [Throws(new string[]
		{
			"net.sf.saxon.trans.XPathException"
		})]
        public static HashTrieMap add(HashTrieMap map, string key, AtomicValue val)
        {
            return map.addEntry(new StringValue(key), val);
        }

        /// <summary>
        /// Stores the text as an xs:string value.
        /// </summary>
        [LineNumberTable(347)]
        [Modifiers(Modifiers.Public | Modifiers.Static)]
        [Throws(new string[]
		{
			"net.sf.saxon.trans.XPathException"
		})]
        public static HashTrieMap add(HashTrieMap map, string key, string val)
        {
            return add(map, key, new StringValue(val));
        }

        /// <summary>
        /// Stores the number as an Int64Value, so callers of entriesMap see position and sizes as
        /// integers and not as strings.
        /// </summary>
        [LineNumberTable(351)]
        [Modifiers(Modifiers.Public | Modifiers.Static)]
        [Throws(new string[]
		{
			"net.sf.saxon.trans.XPathException"
		})]
        public static HashTrieMap add(HashTrieMap map, string key, long val)
        {
            return add(map, key, new Int64Value(val));
        }

        /// <summary>
        /// Nests a whole map as the value. entriesMap uses this to hang each entry's metadata map
        /// under the entry name.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Static)]
        [LineNumberTable(338)]
        [Throws(new string[]
		{
			"net.sf.saxon.trans.XPathException"
		})]
        private static HashTrieMap add(HashTrieMap map, string key, HashTrieMap val)
        {
            return map.addEntry(new StringValue(key), val);
        }

        /// <summary>
        /// Reads every local header in stream order and returns the ZipEntry objects. The stream is
        /// consumed and closed, so a caller that needs the data itself must open a new stream over
        /// the bytes.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Static)]
        [LineNumberTable(new byte[]
		{
			160, 243, 134, 106, 104, 136, 102
		})]
        [SignatureAttribute("(Ljava/util/zip/ZipInputStream;)Ljava/util/ArrayList<Ljava/util/zip/ZipEntry;>;")]
        [Throws(new string[]
		{
			"java.io.IOException",
			"java.net.URISyntaxException"
		})]
        private static ArrayList getEntries(ZipInputStream zipInputStream)
        {
            ArrayList arrayList = new ArrayList();
            while (true)
            {
                ZipEntry nextEntry = zipInputStream.getNextEntry();
                if (nextEntry == null)
                {
                    break;
                }
                arrayList.add(nextEntry);
                // Only headers are collected. closeEntry skips each entry's data, and the stream
                // is closed before returning.
                zipInputStream.closeEntry();
            }
            zipInputStream.close();
            return arrayList;
        }

        /// <summary>
        /// Used by entries, entriesMap and compressionMethods to turn ZipEntry.getMethod into a
        /// CompressionType. The result is then looked up in compressionTypes for display, so an
        /// UNKNOWN method shows as "unknown".
        /// </summary>
        [LineNumberTable(new byte[]
		{
			68, 100, 134, 99, 134
		})]
        [Modifiers(Modifiers.Private | Modifiers.Static)]
        private static CompressionType zipCompressions(int zipCompression)
        {
            // Method 8 is deflate and method 0 is stored, following the ZIP method numbers used by
            // java.util.zip. Every other method maps to UNKNOWN.
            if (zipCompression == 8)
            {
                return CompressionType.DEFLATE;
            }
            if (zipCompression == 0)
            {
                return CompressionType.STORED;
            }
            return CompressionType.UNKNOWN;
        }

        /// <summary>
        /// Builds element names in the archive namespace with the arch prefix. Used for the entry,
        /// dir and options elements.
        /// </summary>
        [Modifiers(Modifiers.Static | Modifiers.Private), LineNumberTable(157)]
        private static QName qnameNS(string local) { 
            return new QName("arch", "http://expath.org/ns/archive", local);
        }

        /// <summary>
        /// Gives a name with no namespace and no prefix, the form the attribute and startElement
        /// helpers below take.
        /// </summary>
        [LineNumberTable(146)]
        [Modifiers(Modifiers.Private | Modifiers.Static)]
        private static NodeName qname(string local)
        {
            return new NoNamespaceName(local);
        }

        /// <summary>
        /// Writes an untyped attribute with no location and no properties to the outputter. The
        /// overload below first formats the number as decimal text.
        /// </summary>
        [LineNumberTable(new byte[]
		{
			160, 77, 159, 10
		})]
        [Modifiers(Modifiers.Private | Modifiers.Static)]
        [Throws(new string[]
		{
			"net.sf.saxon.trans.XPathException"
		})]
        private static void attribute(Outputter outputter, NodeName name, string value)
        {
            outputter.attribute(name, BuiltInAtomicType.UNTYPED_ATOMIC, value, Loc.NONE, 0);
        }

        /// <summary>
        /// Same as the string overload once the number has been converted with Long.toString. For
        /// example, 1024 is written as "1024".
        /// </summary>
        [LineNumberTable(new byte[]
		{
			160, 92, 159, 20
		})]
        [Modifiers(Modifiers.Private | Modifiers.Static)]
        [Throws(new string[]
		{
			"net.sf.saxon.trans.XPathException"
		})]
        private static void attribute(Outputter outputter, NodeName name, long value)
        {
            outputter.attribute(name, BuiltInAtomicType.UNTYPED_ATOMIC, java.lang.Long.valueOf(value).toString(), Loc.NONE, 0);
        }

        /// <summary>
        /// Opens an untyped element on the outputter. The caller is responsible for closing it
        /// through the same outputter.
        /// </summary>
        [LineNumberTable(new byte[]
		{
			160, 106, 116
		})]
        [Modifiers(Modifiers.Private | Modifiers.Static)]
        [Throws(new string[]
		{
			"net.sf.saxon.trans.XPathException"
		})]
        private static void startElement(Outputter outputter, NodeName name)
        {
            outputter.startElement(name, Untyped.getInstance(), Loc.NONE, 0);
        }

        /// <summary>
        /// Wraps bytes as a single xs:base64Binary item, the result shape that delete returns.
        /// </summary>
        [LineNumberTable(135)]
        [SignatureAttribute("([B)Lnet/sf/saxon/om/One<Lnet/sf/saxon/value/Base64BinaryValue;>;")]
        [Modifiers(Modifiers.Private | Modifiers.Static)]
        private static One one(byte[] bytes)
        {
            return new One(new Base64BinaryValue(bytes));
        }

        /// <summary>
        /// Returns a map from entry name to a map of that entry's metadata: position, size,
        /// compressed-size, last-modified, compression and, when returnContent is true, content.
        /// For example, an archive holding a.txt and then b/ gives {"a.txt": {"position": 1, ...},
        /// "b/": {"position": 2, ...}}. The archive is read in a single forward pass over one
        /// ZipInputStream.
        /// </summary>
        [Modifiers(Modifiers.Public | Modifiers.Static)]
        [LineNumberTable(new byte[]
		{
			161, 61, 102, 97, 112, 107, 166, 99,
			142, 103, 119, 110, 144, 110, 144, 110,
			110, 37, 167, 127, 10, 136, 109, 140,
			109, 42, 135, 134, 112, 102, 101, 102
		})]
        [Throws(new string[]
		{
			"java.io.IOException",
			"net.sf.saxon.trans.XPathException",
			"java.net.URISyntaxException"
		})]
        public static MapItem entriesMap(XPathContext context, Base64BinaryValue @in, BooleanValue returnContent)
        {
            HashTrieMap hashTrieMap = new HashTrieMap();
            ZipInputStream input = new ZipInputStream(new ByteArrayInputStream(@in.getBinaryValue()));
            // This 4096-byte buffer only bounds each read. Content of any size is gathered in
            // byteArrayOutputStream.
            byte[] array = new byte[4096];
            ByteArrayOutputStream byteArrayOutputStream = new ByteArrayOutputStream();
            // Positions are 1-based and follow archive order. For example, the third entry read
            // gets position 3.
            int num = 1;
            while (true)
            {
                ZipEntry nextEntry = input.getNextEntry();
                if (nextEntry == null)
                {
                    break;
                }
                HashTrieMap hashTrieMap2 = new HashTrieMap();
                HashTrieMap map = hashTrieMap2;
                string key = "position";
                int num2 = num;
                num = num2 + 1;
                hashTrieMap2 = add(map, key, num2);
                long size;
                // ZipInputStream reports -1 for sizes and time the local header did not record.
                // Such keys are left out of the map and not written as -1.
                if ((size = nextEntry.getSize()) != -1L)
                {
                    hashTrieMap2 = add(hashTrieMap2, "size", size);
                }
                if ((size = nextEntry.getCompressedSize()) != -1L)
                {
                    hashTrieMap2 = add(hashTrieMap2, "compressed-size", size);
                }
                if ((size = nextEntry.getTime()) != -1L)
                {
                    // last-modified holds the xs:dateTime string built from the Java millisecond
                    // time, and not a typed dateTime value.
                    hashTrieMap2 = add(hashTrieMap2, "last-modified", DateTimeValue.fromJavaTime(size).getStringValue());
                }
                // compression is always present, unlike the optional keys above. A method other
                // than stored or deflate shows as "unknown".
                hashTrieMap2 = add(hashTrieMap2, "compression", (string)compressionTypes.get(zipCompressions(nextEntry.getMethod())));
                // The entry data is read only when requested. The same buffer is reused and reset
                // after each entry, so contents never leak between entries.
                if (returnContent.getBooleanValue())
                {
                    int n;
                    // read returns -1 at the end of the current entry and not at the end of the
                    // archive, so this loop gathers exactly one entry's uncompressed bytes.
                    while ((n = input.read(array)) > 0)
                    {
                        byteArrayOutputStream.write(array, 0, n);
                    }
                    hashTrieMap2 = add(hashTrieMap2, "content", new Base64BinaryValue(byteArrayOutputStream.toByteArray()));
                    byteArrayOutputStream.reset();
                }
                // The outer map is keyed by entry name. When a name repeats, the later entry
                // replaces the earlier one, but its position still counts both.
                hashTrieMap = add(hashTrieMap, nextEntry.getName(), hashTrieMap2);
                // Moves past any unread data so the next getNextEntry starts at the following
                // header. When content was not requested, this call is what skips the entry's
                // data.
                input.closeEntry();
            }
            input.close();
            return hashTrieMap;
        }

        /// <summary>
        /// Identifies the container by its leading bytes alone, through EXPathBinary.part. Nothing
        /// after those bytes is checked, so the result says only which signature the data starts
        /// with.
        /// </summary>
        [LineNumberTable(new byte[]
		{
			160, 206, 127, 4, 123, 127, 7, 134,
			127, 7, 134
		})]
        [Modifiers(Modifiers.Public | Modifiers.Static)]
        [Throws(new string[]
		{
			"net.sf.saxon.trans.XPathException"
		})]
        public static ArchiveType archiveType(Base64BinaryValue @in)
        {
            Base64BinaryValue left = new Base64BinaryValue(new byte[]
			{
				80,
				75,
				3,
				4
			});
            Base64BinaryValue left2 = new Base64BinaryValue(new byte[]
			{
				31,
				139
			});
            // The first four bytes are compared against the fixed signature for ZIP, and the first
            // two against the one for GZIP. Anything else is reported as unknown.
            if (object.Equals(EXPathBinary.part(new One(@in), One.integer(0L), One.integer(4L)).head(), left))
            {
                return ArchiveType.ZIP;
            }
            if (object.Equals(EXPathBinary.part(new One(@in), One.integer(0L), One.integer(2L)).head(), left2))
            {
                return ArchiveType.GZIP;
            }
            return ArchiveType.UNKNOWN;
        }

        /// <summary>
        /// Parses the archive separately from any other reader: getEntries collects every header,
        /// and the loop folds their methods into one CompressionType. For example, methods 8, 8, 0
        /// give DEFLATE after the first two entries and MIXED at the third. A leading entry whose
        /// method maps to UNKNOWN leaves the fold unset, so the next entry decides.
        /// </summary>
        [LineNumberTable(new byte[]
		{
			160, 255, 102, 97, 47, 159, 0, 108,
			104, 100, 100, 134, 98
		})]
        [Modifiers(Modifiers.Private | Modifiers.Static)]
        [Throws(new string[]
		{
			"java.io.IOException",
			"net.sf.saxon.trans.XPathException",
			"java.net.URISyntaxException"
		})]
        private static CompressionType compressionMethods(Base64BinaryValue @in)
        {
            CompressionType compressionType = CompressionType.UNKNOWN;
            Iterator enumerator = getEntries(new ZipInputStream(new ByteArrayInputStream(@in.getBinaryValue())))
				.iterator();
            while (true)
            {
                if (!enumerator.hasNext())
                {
                    break;
                }
                ZipEntry zipEntry = (ZipEntry)enumerator.next();
                CompressionType compressionType2 = zipCompressions(zipEntry.getMethod());
                // The first entry sets the type. Any later entry with a different method gives
                // MIXED, and an archive with no entries stays UNKNOWN.
                if (compressionType == CompressionType.UNKNOWN)
                {
                    compressionType = compressionType2;
                }
                else if (compressionType != compressionType2)
                {
                    return CompressionType.MIXED;
                }
            }
            return compressionType;
        }

        [LineNumberTable(333)]
        [Modifiers(Modifiers.Public | Modifiers.Static)]
        [Throws(new string[]
		{
			"net.sf.saxon.trans.XPathException"
		})]
        public static CompressionType compressionType(Base64BinaryValue @in)
        {
            return CompressionType.UNKNOWN;
        }

        /// <summary>
        /// Takes the requests left over after a scan and raises unknown-entry naming every one of
        /// them. An empty list returns normally. Names appear in the order they remain in the list.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Static)]
        [LineNumberTable(new byte[]
		{
			161, 132, 107, 127, 16, 107, 127, 18,
			107, 251, 61, 233, 70, 159, 7
		})]
        [SignatureAttribute("(Ljava/util/ArrayList<Lcom/weldelia/functions/extfn/EXPathArchive/Entry;>;)V")]
        [Throws(new string[]
		{
			"net.sf.saxon.trans.XPathException"
		})]
        private static void checkUnfound(ArrayList entries)
        {
            if (!entries.isEmpty())
            {
                // Builds a message such as "No entries a, b found in archive", using the singular
                // form for one name.
                string text = "No entr" + ((entries.size() != 1) ? "ies" : "y");
                int i = 0;
                while (i < entries.size())
                {
                    text = text + " " + ((Entry)entries.get(i)).name;
                    if (i != entries.size() - 1)
                    {
                        text += ",";
                    }
                    i++;
                }
                error(text + " found in archive", "unknown-entry");
            }
        }

        /// <summary>
        /// Finds the requested entries in one pass and returns them in request order. Each result
        /// carries the request's options plus the entry's bytes. The options list is modified here,
        /// so callers pass a fresh one. For example, requests (b, a, b) on an archive holding a
        /// then b give the results b, a, b.
        /// </summary>
        [SignatureAttribute("(Lnet/sf/saxon/value/Base64BinaryValue;Ljava/util/ArrayList<Lcom/weldelia/functions/extfn/EXPathArchive/Entry;>;)Ljava/util/ArrayList<Lcom/weldelia/functions/extfn/EXPathArchive/Entry;>;")]
        [LineNumberTable(new byte[]
		{
			161, 146, 108, 102, 107, 102, 97, 145,
			103, 122, 105, 105, 141, 110, 140, 125,
			47, 198, 102, 204, 103, 101, 103, 102,
			127, 0, 117, 98
		})]
        [Throws(new string[]
		{
			"java.io.IOException",
			"net.sf.saxon.trans.XPathException"
		})]
        [Modifiers(Modifiers.Private | Modifiers.Static)]
        private static ArrayList extractEntries(Base64BinaryValue @in, ArrayList options)
        {
            // Shallow copy that keeps the requested order and any duplicates, because options
            // loses items as names are found below.
            ArrayList arrayList = (ArrayList)options.clone();
            ArrayList arrayList2 = new ArrayList();
            byte[] array = new byte[4096];
            ByteArrayOutputStream byteArrayOutputStream = new ByteArrayOutputStream();
            ZipInputStream zipInputStream = new ZipInputStream(new ByteArrayInputStream(@in.getBinaryValue()));
            // Maps entry name to its extracted Entry. When the archive holds the same name twice,
            // only the first occurrence is read, because every request for that name is removed
            // after its first match.
            HashMap hashMap = new HashMap();
            ZipEntry nextEntry;
            // Scanning stops early once every requested name has been found. Whatever is left in
            // options afterwards is exactly the set of names missing from the archive.
            while ((nextEntry = zipInputStream.getNextEntry()) != null && !options.isEmpty())
            {
                string text = nextEntry.getName();
                Entry entry = new Entry(text);
                // The lookup relies on Entry equality matching by name alone, since the probe
                // Entry built here carries only the name.
                if (options.contains(entry))
                {
                    int n;
                    while ((n = zipInputStream.read(array)) > 0)
                    {
                        byteArrayOutputStream.write(array, 0, n);
                    }
                    // Results are keyed by entry name. A name requested twice gets one decoded
                    // result, which the final loop then returns twice.
                    hashMap.put(text, new Entry((Entry)options.get(options.indexOf(entry)), new Base64BinaryValue(byteArrayOutputStream.toByteArray())));
                    // Clears the accumulator so the next matched entry starts empty.
                    byteArrayOutputStream.reset();
                    // Removes every duplicate of this name, so a repeated request is not reported
                    // as missing by checkUnfound.
                    while (options.remove(entry))
                    {
                    }
                }
                // Also skips the data of entries that were not requested, without decompressing it
                // into the buffer.
                zipInputStream.closeEntry();
            }
            zipInputStream.close();
            // Runs only after the whole archive has been read, so a single error lists every
            // missing name at once.
            checkUnfound(options);
            Iterator enumerator = arrayList.iterator();
            while (enumerator.hasNext())
            {
                Entry entry = (Entry)enumerator.next();
                // Each requested name appears in hashMap at this point, because checkUnfound has
                // already thrown for any name that was never found.
                arrayList2.add(hashMap.get(entry.name));
            }
            return arrayList2;
        }

        /// <summary>
        /// Extracts the named entries and returns one item per request. An Entry that carries an
        /// encoding gives a decoded xs:string, and one without gives the raw xs:base64Binary, so a
        /// single call can mix text and binary results. extractMap passes no options Entry to
        /// toExtractionEntries, so each result depends on what the Entry constructor sets.
        /// </summary>
        [LineNumberTable(new byte[]
		{
			162, 5, 102, 127, 5, 107, 118, 99,
			191, 10, 103, 109, 105, 106, 105, 109,
			105, 105, 143, 105, 143, 143, 110, 114,
			127, 11, 98, 141, 101
		})]
        [Modifiers(Modifiers.Private | Modifiers.Static)]
        [SignatureAttribute("(Lnet/sf/saxon/value/Base64BinaryValue;Ljava/util/ArrayList<Lcom/weldelia/functions/extfn/EXPathArchive/Entry;>;)[Lnet/sf/saxon/value/AtomicValue;")]
        [Throws(new string[]
		{
			"java.io.IOException",
			"net.sf.saxon.trans.XPathException",
			"java.net.URISyntaxException"
		})]
        private static AtomicValue[] _extractMap(Base64BinaryValue @in, ArrayList options)
        {
            ArrayList arrayList = new ArrayList();
            Iterator enumerator = extractEntries(@in, options).iterator();
            while (true)
            {
                if (!enumerator.hasNext())
                {
                    break;
                }
                Entry entry = (Entry)enumerator.next();
                if (entry.encoding != null)
                {
                    // The lookup is by exact key, so the encoding must already be upper case and
                    // one of the names registered in the static constructor.
                    CharsetDecoder charsetDecoder = (CharsetDecoder)decoders.get(entry.encoding);
                    if (charsetDecoder == null)
                    {
                        error("Unsupported encoding in text encode/decode:" + entry.encoding, "unknown-encoding");
                    }
                    // Copies the shared decoder's malformed and unmappable actions, so the REPORT
                    // setting from the static constructor carries over to this fresh decoder.
                    charsetDecoder = charsetDecoder.charset().newDecoder().onMalformedInput(charsetDecoder.malformedInputAction()).onUnmappableCharacter(charsetDecoder.unmappableCharacterAction());
                    byte[] binaryValue = entry.content.getBinaryValue();
                    ByteBuffer byteBuffer = ByteBuffer.wrap(binaryValue);
                    // The char buffer holds one char per input byte. That is enough for the
                    // single- and multi-byte charsets registered here, since none of them yields
                    // more chars than bytes.
                    char[] array = new char[binaryValue.Length];
                    CharBuffer charBuffer = CharBuffer.wrap(array);
                    // Decoders are shared statics and hold state, so a new one is used for each entry.
                    // The true flag marks this as the whole input.
                    CoderResult coderResult = charsetDecoder.decode(byteBuffer, charBuffer, true);
                    // With REPORT, a bad byte sequence stops decode, which returns an error result
                    // instead of throwing. The checks below turn that result into decoding-error,
                    // and the first matching check throws.
                    if (coderResult.isError())
                    {
                        if (coderResult.isMalformed())
                        {
                            error("Malformed input in decoding", "decoding-error");
                        }
                        if (coderResult.isUnmappable())
                        {
                            error("Unmappable input in decoding", "decoding-error");
                        }
                        error("Other error in decoding", "decoding-error");
                    }
                    // Only the chars actually produced are kept. For example, 6 UTF-8 bytes for
                    // "héllo" fill 5 of the 6 slots.
                    char[] decoded = new char[charBuffer.position()];
                    java.lang.System.arraycopy(array, 0, decoded, 0, charBuffer.position());
                    arrayList.add(new StringValue(new string(decoded)));
                }
                else
                {
                    arrayList.add(entry.content);
                }
            }
            // The sized array gives an AtomicValue[] in request order, one element per requested
            // name.
            return (AtomicValue[])arrayList.toArray(new AtomicValue[arrayList.size()]);
        }

        /// <summary>
        /// Builds a template Entry holding the chosen encoding. toExtractionEntries copies it into
        /// every request, so all of the requested entries decode with the same charset.
        /// </summary>
        [SignatureAttribute("(Lnet/sf/saxon/om/One<Lnet/sf/saxon/value/Base64BinaryValue;>;Lnet/sf/saxon/om/ZeroOrMore<Lnet/sf/saxon/value/StringValue;>;Lnet/sf/saxon/om/One<Lnet/sf/saxon/value/StringValue;>;)Lnet/sf/saxon/om/ZeroOrMore<+Lnet/sf/saxon/value/StringValue;>;")]
        [LineNumberTable(new byte[]
		{
			161, 211, 102, 123
		})]
        [Throws(new string[]
		{
			"java.io.IOException",
			"net.sf.saxon.trans.XPathException",
			"java.net.URISyntaxException"
		})]
        [Modifiers(Modifiers.Static | Modifiers.Public)]
        public static ZeroOrMore extractText(One @in, ZeroOrMore entries, One encoding)
        {
            Entry entry = new Entry();
            // The encoding name is upper-cased so that "utf-8" and "UTF-8" pick the same decoder.
            entry.setEncoding(((StringValue)encoding.head()).getStringValue().ToUpper());
            return extractText((Base64BinaryValue)@in.head(), toExtractionEntries(entries, entry));
        }

        /// <summary>
        /// Decodes each extracted entry with its Entry's encoding and returns the strings in
        /// request order. Unlike _extractMap, there is no binary fallback here: a null encoding
        /// finds no decoder in the HashMap and ends in unknown-encoding. The decode steps repeat
        /// those of _extractMap, so the two must be changed together.
        /// </summary>
        [SignatureAttribute("(Lnet/sf/saxon/value/Base64BinaryValue;Ljava/util/ArrayList<Lcom/weldelia/functions/extfn/EXPathArchive/Entry;>;)Lnet/sf/saxon/om/ZeroOrMore<+Lnet/sf/saxon/value/StringValue;>;")]
        [LineNumberTable(new byte[]
		{
			161, 220, 102, 127, 5, 118, 99, 191,
			10, 103, 109, 105, 106, 105, 109, 105,
			105, 143, 105, 143, 143, 110, 114, 127,
			11, 101
		})]
        [Throws(new string[]
		{
			"java.io.IOException",
			"net.sf.saxon.trans.XPathException",
			"java.net.URISyntaxException"
		})]
        [Modifiers(Modifiers.Private | Modifiers.Static)]
        private static ZeroOrMore extractText(Base64BinaryValue @in, ArrayList options)
        {
            ArrayList arrayList = new ArrayList();
            Iterator enumerator = extractEntries(@in, options).iterator();
            while (true)
            {
                if (!enumerator.hasNext())
                {
                    break;
                }
                Entry entry = (Entry)enumerator.next();
                CharsetDecoder charsetDecoder = (CharsetDecoder)decoders.get(entry.encoding);
                if (charsetDecoder == null)
                {
                    error("Unsupported encoding in text encode/decode:" + entry.encoding, "unknown-encoding");
                }
                charsetDecoder = charsetDecoder.charset().newDecoder().onMalformedInput(charsetDecoder.malformedInputAction()).onUnmappableCharacter(charsetDecoder.unmappableCharacterAction());
                byte[] binaryValue = entry.content.getBinaryValue();
                ByteBuffer byteBuffer = ByteBuffer.wrap(binaryValue);
                char[] array = new char[binaryValue.Length];
                CharBuffer charBuffer = CharBuffer.wrap(array);
                CoderResult coderResult = charsetDecoder.decode(byteBuffer, charBuffer, true);
                if (coderResult.isError())
                {
                    if (coderResult.isMalformed())
                    {
                        error("Malformed input in decoding", "decoding-error");
                    }
                    if (coderResult.isUnmappable())
                    {
                        error("Unmappable input in decoding", "decoding-error");
                    }
                    error("Other error in decoding", "decoding-error");
                }
                char[] decoded = new char[charBuffer.position()];
                java.lang.System.arraycopy(array, 0, decoded, 0, charBuffer.position());
                arrayList.add(new StringValue(new string(decoded)));
            }
            return new ZeroOrMore(arrayList);
        }

        /// <summary>
        /// Same as extractText, but the names come from a map. entries is passed as the One
        /// sequence itself, so toExtractionEntries meets the map as its single item, takes its keys
        /// as names and ignores its values.
        /// </summary>
        [Modifiers(Modifiers.Static | Modifiers.Public), SignatureAttribute("(Lnet/sf/saxon/om/One<Lnet/sf/saxon/value/Base64BinaryValue;>;Lnet/sf/saxon/om/One<Lnet/sf/saxon/ma/map/MapItem;>;Lnet/sf/saxon/om/One<Lnet/sf/saxon/value/StringValue;>;)Lnet/sf/saxon/om/ZeroOrMore<+Lnet/sf/saxon/value/StringValue;>;"), LineNumberTable(new byte[]
		{
			162, 47, 102, 123
		})]
        [Throws(new string[]
		{
			"java.io.IOException",
			"net.sf.saxon.trans.XPathException",
			"java.net.URISyntaxException"
		})]
        public static ZeroOrMore extractTextMap(One @in, One entries, One encoding)
        {
            Entry entry = new Entry();
            entry.setEncoding(((StringValue)encoding.head()).getStringValue().ToUpper());
            return extractText((Base64BinaryValue)@in.head(), toExtractionEntries(entries, entry));
        }

        /// <summary>
        /// Rebuilds the archive without the named entries. Every kept entry is fully decompressed
        /// and written again under its original method. The options list is consumed, one request
        /// for each dropped entry. When a name occurs twice in the archive and is requested once,
        /// the first occurrence is dropped and the later copy is kept.
        /// </summary>
        [Modifiers(Modifiers.Static | Modifiers.Private), LineNumberTable(new byte[]
		{
			162, 73, 107, 102, 102, 103, 97, 155,
			111, 105, 105, 109, 98, 110, 140, 110,
			110, 110, 110, 110, 104, 108, 102, 102,
			98, 137, 103, 101, 135, 250, 71, 226,
			58, 98, 179, 168, 102
		})]
        [Throws(new string[]
		{
			"java.io.IOException",
			"net.sf.saxon.trans.XPathException"
		}), SignatureAttribute("(Lnet/sf/saxon/om/One<Lnet/sf/saxon/value/Base64BinaryValue;>;Ljava/util/ArrayList<Lcom/weldelia/functions/extfn/EXPathArchive/Entry;>;)Lnet/sf/saxon/om/One<Lnet/sf/saxon/value/Base64BinaryValue;>;")]
        private static One delete(One @in, ArrayList options)
        {
            // byteArrayOutputStream collects one kept entry's uncompressed data at a time, and
            // byteArrayOutputStream2 receives the whole new archive.
            byte[] array = new byte[4096];
            ByteArrayOutputStream byteArrayOutputStream = new ByteArrayOutputStream();
            ByteArrayOutputStream byteArrayOutputStream2 = new ByteArrayOutputStream();
            ZipOutputStream zipOutputStream = new ZipOutputStream(byteArrayOutputStream2);
            ZipInputStream zipInputStream = new ZipInputStream(new ByteArrayInputStream(((Base64BinaryValue)@in.head()).getBinaryValue()));
            ZipEntry nextEntry;
            while ((nextEntry = zipInputStream.getNextEntry()) != null)
            {
                string name = nextEntry.getName();
                Entry entry = new Entry(name);
                // Entries not named in options are copied through unchanged, keeping their method,
                // size, CRC and time. Named entries are dropped and removed from options, so only
                // the names never seen are left for checkUnfound.
                if (!options.contains(entry))
                {
                    int n;
                    while ((n = zipInputStream.read(array)) > 0)
                    {
                        byteArrayOutputStream.write(array, 0, n);
                    }
                    // A new ZipEntry is built instead of reusing nextEntry. Only the name, method,
                    // size, CRC and time are copied, so header fields such as the comment and
                    // extra data are not carried over.
                    ZipEntry zipEntry = new ZipEntry(nextEntry.getName());
                    zipEntry.setMethod(nextEntry.getMethod());
                    zipEntry.setSize(nextEntry.getSize());
                    zipEntry.setCrc(nextEntry.getCrc());
                    zipEntry.setTime(nextEntry.getTime());
                    zipOutputStream.putNextEntry(zipEntry);
                    zipOutputStream.write(byteArrayOutputStream.toByteArray());
                    zipOutputStream.closeEntry();
                    byteArrayOutputStream.reset();
                }
                else
                {
                    options.remove(entry);
                }
                // closeEntry also skips any unread data of a dropped entry, so the next
                // getNextEntry starts at the correct header.
                zipInputStream.closeEntry();
            }
            zipInputStream.close();
            // Deleting every entry leaves an archive with no entries, and ZipOutputStream.close
            // reports that as a ZipException. This handler is meant to let that case through and
            // rethrow any other error.
            try
            {
                zipOutputStream.close();
            }
            catch (ZipException ex)
            {
                if (ex.getMessage() != "ZIP file must have at least one entry")
                {
                    throw ex;
                }
            }
            // The check runs after the output has been finished. A missing name therefore raises
            // unknown-entry, and the rebuilt archive is discarded.
            checkUnfound(options);
            // The bytes are complete only because zipOutputStream was closed above, which writes
            // the central directory.
            return one(byteArrayOutputStream2.toByteArray());
        }

        /// <summary>
        /// Lists entry names in archive order as xs:string items. Directory entries and repeated
        /// names are included, and no entry data is decompressed.
        /// </summary>
        [LineNumberTable(new byte[]
		{
			161, 15, 102, 113, 127, 1, 127, 10,
			98
		})]
        [Modifiers(Modifiers.Public | Modifiers.Static)]
        [Throws(new string[]
		{
			"java.io.IOException",
			"net.sf.saxon.trans.XPathException",
			"java.net.URISyntaxException"
		}), SignatureAttribute("(Lnet/sf/saxon/value/Base64BinaryValue;)Lnet/sf/saxon/om/ZeroOrMore<+Lnet/sf/saxon/value/StringValue;>;")]
        public static ZeroOrMore entryNames(Base64BinaryValue @in)
        {
            ArrayList arrayList = new ArrayList();
            ZipInputStream zipInputStream = new ZipInputStream(new ByteArrayInputStream(@in.getBinaryValue()));
            Iterator enumerator = getEntries(zipInputStream).iterator();
            while (true)
            {
                if (!enumerator.hasNext())
                {
                    break;
                }
                ZipEntry zipEntry = (ZipEntry)enumerator.next();
                arrayList.add(new StringValue(zipEntry.getName()));
            }
            return new ZeroOrMore(arrayList);
        }

        /// <summary>
        /// Returns one parentless element per entry, in archive order, built with Saxon's sapling
        /// API and turned into a NodeInfo under the context's configuration. Metadata comes from
        /// the headers alone, and no entry data is read. For example, a directory entry "docs/"
        /// becomes an arch:dir element whose text is docs/.
        /// </summary>
        [SignatureAttribute("(Lnet/sf/saxon/expr/XPathContext;Lnet/sf/saxon/value/Base64BinaryValue;)Ljava/util/ArrayList<Lnet/sf/saxon/om/NodeInfo;>;")]
        [LineNumberTable(new byte[]
		{
			161, 27, 107, 139, 113, 103, 135, 127,
			3, 116, 110, 159, 10, 110, 159, 10,
			110, 154, 127, 10, 112, 117, 101
		})]
        [Modifiers(Modifiers.Public | Modifiers.Static)]
        [Throws(new string[]
		{
			"java.io.IOException",
			"net.sf.saxon.trans.XPathException",
			"java.net.URISyntaxException"
		})]
        public static ArrayList entries(XPathContext context, Base64BinaryValue @in)
        {
            QName qName = qnameNS("entry");
            QName qName2 = qnameNS("dir");
            ZipInputStream zipInputStream = new ZipInputStream(new ByteArrayInputStream(@in.getBinaryValue()));
            ArrayList entries = getEntries(zipInputStream);
            ArrayList arrayList = new ArrayList();
            Iterator enumerator = entries.iterator();
            while (true)
            {
                if (!enumerator.hasNext())
                {
                    break;
                }
                ZipEntry zipEntry = (ZipEntry)enumerator.next();
                // Directories become dir elements and other entries become entry elements. The
                // entry name is the element's text, and the metadata goes into attributes that are
                // omitted when unknown.
                SaplingElement saplingElement = new SaplingElement(zipEntry.isDirectory() ? qName2 : qName);
                long num;
                if ((num = zipEntry.getSize()) != -1L)
                {
                    saplingElement = saplingElement.withAttr("size", num.ToString());
                }
                if ((num = zipEntry.getCompressedSize()) != -1L)
                {
                    saplingElement = saplingElement.withAttr("compressed-size", num + "");
                }
                if ((num = zipEntry.getTime()) != -1L)
                {
                    saplingElement = saplingElement.withAttr("last-modified", DateTimeValue.fromJavaTime(num).getStringValue());
                }
                saplingElement = saplingElement.withAttr("compression", (string)compressionTypes.get(zipCompressions(zipEntry.getMethod())));
                saplingElement = saplingElement.withText(zipEntry.getName());
                // Each element becomes a separate tree. The list holds independent nodes, not
                // children of one parent.
                arrayList.add(saplingElement.toNodeInfo(context.getConfiguration()));
            }
            return arrayList;
        }

        /// <summary>
        /// Metadata-only form. Passing false means only the headers are read.
        /// </summary>
        [LineNumberTable(425)]
        [Modifiers(Modifiers.Static | Modifiers.Public)]
        [Throws(new string[]
		{
			"java.io.IOException",
			"net.sf.saxon.trans.XPathException",
			"java.net.URISyntaxException"
		})]
        public static MapItem entriesMap(XPathContext context, Base64BinaryValue @in)
        {
            return entriesMap(context, @in, BooleanValue.FALSE);
        }

        /// <summary>
        /// Reads the input twice: once for the leading bytes in archiveType and once fully in
        /// compressionMethods. For example, a ZIP whose entries are all deflated gives {"format":
        /// "zip", "compression": "deflate"}.
        /// </summary>
        [LineNumberTable(new byte[]
		{
			161, 103, 102, 127, 2, 127, 2
		})]
        [Throws(new string[]
		{
			"java.io.IOException",
			"net.sf.saxon.trans.XPathException",
			"java.net.URISyntaxException"
		})]
        [Modifiers(Modifiers.Public | Modifiers.Static)]
        public static MapItem optionsMap(XPathContext context, Base64BinaryValue @in)
        {
            HashTrieMap hashTrieMap = new HashTrieMap();
            // Format is detected from the leading bytes. Compression is read by scanning every
            // entry header.
            hashTrieMap = add(hashTrieMap, "format", (string)archiveTypes.get(archiveType(@in)));
            return add(hashTrieMap, "compression", (string)compressionTypes.get(compressionMethods(@in)));
        }

        /// <summary>
        /// Returns an arch:options element whose format and compression attributes carry display
        /// names taken from archiveTypes and compressionTypes.
        /// </summary>
        [LineNumberTable(new byte[]
		{
			161, 112, 240, 71, 108, 127, 0, 149
		})]
        [Modifiers(Modifiers.Public | Modifiers.Static)]
        [Throws(new string[]
		{
			"net.sf.saxon.trans.XPathException"
		})]
        public static NodeInfo options(XPathContext context, Base64BinaryValue @in)
        {
            SaplingElement saplingElement = new SaplingElement(qnameNS("options"));
            saplingElement = saplingElement.withAttr("format", (string)archiveTypes.get(archiveType(@in))).withAttr("compression", (string)compressionTypes
				.get(compressionType(@in)));
            return saplingElement.toNodeInfo(context.getConfiguration());
        }

        /// <summary>
        /// Returns the raw bytes of the named entries in request order, one item per requested
        /// name, repeats included. A missing name raises unknown-entry before anything is returned.
        /// </summary>
        [SignatureAttribute("(Lnet/sf/saxon/om/One<Lnet/sf/saxon/value/Base64BinaryValue;>;Lnet/sf/saxon/om/ZeroOrMore<Lnet/sf/saxon/value/StringValue;>;)Lnet/sf/saxon/om/ZeroOrMore<Lnet/sf/saxon/value/Base64BinaryValue;>;")]
        [LineNumberTable(new byte[]
		{
			161, 184, 102, 127, 17, 109, 98
		})]
        [Modifiers(Modifiers.Static | Modifiers.Public)]
        [Throws(new string[]
		{
			"java.io.IOException",
			"net.sf.saxon.trans.XPathException",
			"java.net.URISyntaxException"
		})]
        public static ZeroOrMore extractBinary(One @in, ZeroOrMore entries)
        {
            ArrayList arrayList = new ArrayList();
            Iterator enumerator = extractEntries((Base64BinaryValue)@in.head(), toExtractionEntries(entries)).iterator();
            while (true)
            {
                if (!enumerator.hasNext())
                {
                    break;
                }
                Entry entry = (Entry)enumerator.next();
                arrayList.add(entry.content);
            }
            return new ZeroOrMore(arrayList);
        }

        /// <summary>
        /// Takes the names from the keys of a single map. entries.head() is that map, and
        /// toExtractionEntries iterates it as a one-item sequence.
        /// </summary>
        [Modifiers(Modifiers.Static | Modifiers.Public), SignatureAttribute("(Lnet/sf/saxon/om/One<Lnet/sf/saxon/value/Base64BinaryValue;>;Lnet/sf/saxon/om/One<Lnet/sf/saxon/ma/map/MapItem;>;)Lnet/sf/saxon/om/ZeroOrMore<Lnet/sf/saxon/value/Base64BinaryValue;>;"), LineNumberTable(new byte[]
		{
			161, 194, 102, 127, 22, 109, 98
		})]
        [Throws(new string[]
		{
			"java.io.IOException",
			"net.sf.saxon.trans.XPathException",
			"java.net.URISyntaxException"
		})]
        public static ZeroOrMore extractBinaryMap(One @in, One entries)
        {
            ArrayList arrayList = new ArrayList();
            Iterator enumerator = extractEntries((Base64BinaryValue)@in.head(), toExtractionEntries((Sequence)entries.head())).iterator();
            while (true)
            {
                if (!enumerator.hasNext())
                {
                    break;
                }
                Entry entry = (Entry)enumerator.next();
                arrayList.add(entry.content);
            }
            return new ZeroOrMore(arrayList);
        }

        /// <summary>
        /// Defaults the encoding to UTF-8, which the three-argument form then upper-cases and looks
        /// up.
        /// </summary>
        [Modifiers(Modifiers.Static | Modifiers.Public), LineNumberTable(574)]
        [Throws(new string[]
		{
			"java.io.IOException",
			"net.sf.saxon.trans.XPathException",
			"java.net.URISyntaxException"
		}), SignatureAttribute("(Lnet/sf/saxon/om/One<Lnet/sf/saxon/value/Base64BinaryValue;>;Lnet/sf/saxon/om/ZeroOrMore<Lnet/sf/saxon/value/StringValue;>;)Lnet/sf/saxon/om/ZeroOrMore<+Lnet/sf/saxon/value/StringValue;>;")]
        public static ZeroOrMore extractText(One @in, ZeroOrMore entries)
        {
            return extractText(@in, entries, One.@string("UTF-8"));
        }

        /// <summary>
        /// Each key of the map names an entry. The form of each result is decided per entry in
        /// _extractMap.
        /// </summary>
        [SignatureAttribute("(Lnet/sf/saxon/om/One<Lnet/sf/saxon/value/Base64BinaryValue;>;Lnet/sf/saxon/om/One<Lnet/sf/saxon/ma/map/MapItem;>;)[Lnet/sf/saxon/value/AtomicValue;")]
        [LineNumberTable(622)]
        [Throws(new string[]
		{
			"java.io.IOException",
			"net.sf.saxon.trans.XPathException",
			"java.net.URISyntaxException"
		})]
        [Modifiers(Modifiers.Public | Modifiers.Static)]
        public static AtomicValue[] extractMap(One @in, One entries)
        {
            return _extractMap((Base64BinaryValue)@in.head(), toExtractionEntries((Sequence)entries.head()));
        }

        /// <summary>
        /// Defaults the encoding to UTF-8 for map-based text extraction.
        /// </summary>
        [Modifiers(Modifiers.Public | Modifiers.Static), LineNumberTable(667)]
        [Throws(new string[]
		{
			"java.io.IOException",
			"net.sf.saxon.trans.XPathException",
			"java.net.URISyntaxException"
		}), SignatureAttribute("(Lnet/sf/saxon/om/One<Lnet/sf/saxon/value/Base64BinaryValue;>;Lnet/sf/saxon/om/One<Lnet/sf/saxon/ma/map/MapItem;>;)Lnet/sf/saxon/om/ZeroOrMore<+Lnet/sf/saxon/value/StringValue;>;")]
        public static ZeroOrMore extractTextMap(One @in, One entries)
        {
            return extractTextMap(@in, entries, One.@string("UTF-8"));
        }

        /// <summary>
        /// Removes the named entries and returns the new archive as a single xs:base64Binary.
        /// Unknown names raise unknown-entry.
        /// </summary>
        [SignatureAttribute("(Lnet/sf/saxon/om/One<Lnet/sf/saxon/value/Base64BinaryValue;>;Lnet/sf/saxon/om/ZeroOrMore<Lnet/sf/saxon/value/StringValue;>;)Lnet/sf/saxon/om/One<Lnet/sf/saxon/value/Base64BinaryValue;>;")]
        [LineNumberTable(new byte[]
		{
			162, 56, 104, 130
		})]
        [Modifiers(Modifiers.Static | Modifiers.Public)]
        [Throws(new string[]
		{
			"java.io.IOException",
			"net.sf.saxon.trans.XPathException"
		})]
        public static One delete(One @in, ZeroOrMore entries)
        {
            // An empty name sequence returns the input unchanged, without parsing the archive.
            if (entries.head() == null)
            {
                return @in;
            }
            return delete(@in, toExtractionEntries(entries));
        }

        /// <summary>
        /// Like delete, but the names are the keys of a map. The empty check sees the One's head,
        /// which is the map itself. An empty map therefore still goes through the full rebuild and
        /// returns a re-encoded copy instead of the input value.
        /// </summary>
        [Modifiers(Modifiers.Static | Modifiers.Public), SignatureAttribute("(Lnet/sf/saxon/om/One<Lnet/sf/saxon/value/Base64BinaryValue;>;Lnet/sf/saxon/om/One<Lnet/sf/saxon/ma/map/MapItem;>;)Lnet/sf/saxon/om/One<Lnet/sf/saxon/value/Base64BinaryValue;>;"), LineNumberTable(new byte[]
		{
			162, 65, 104, 130
		})]
        [Throws(new string[]
		{
			"java.io.IOException",
			"net.sf.saxon.trans.XPathException"
		})]
        public static One deleteMap(One @in, One entries)
        {
            if (entries.head() == null)
            {
                return @in;
            }
            return delete(@in, toExtractionEntries((Sequence)entries));
        }

        /// <summary>
        /// Names already in the archive have their data replaced in place, and new names are
        /// appended at the end. The input value itself is never modified.
        /// </summary>
        [Modifiers(Modifiers.Static | Modifiers.Public), LineNumberTable(745)]
        [Throws(new string[]
		{
			"java.io.IOException",
			"net.sf.saxon.trans.XPathException"
		}), SignatureAttribute("(Lnet/sf/saxon/om/One<Lnet/sf/saxon/value/Base64BinaryValue;>;Lnet/sf/saxon/om/ZeroOrMore<Lnet/sf/saxon/value/StringValue;>;Lnet/sf/saxon/om/ZeroOrMore<Lnet/sf/saxon/value/Base64BinaryValue;>;)Lnet/sf/saxon/value/Base64BinaryValue;")]
        public static Base64BinaryValue update(One @in, ZeroOrMore entries, ZeroOrMore values)
        {
            // The names and values sequences must have the same length, because they are paired by
            // position.
            return updateFromEntries((Base64BinaryValue)@in.head(), toInsertionEntries(entries, values));
        }

        /// <summary>
        /// Takes names and contents from a map of maps. The fresh Entry supplies the shared
        /// compression, but updateFromEntries never reads an Entry's compression. A position key
        /// only changes where a new entry is appended among the others, and replaced entries keep
        /// their place in the archive.
        /// </summary>
        [Modifiers(Modifiers.Static | Modifiers.Public), SignatureAttribute("(Lnet/sf/saxon/om/One<Lnet/sf/saxon/value/Base64BinaryValue;>;Lnet/sf/saxon/om/One<Lnet/sf/saxon/ma/map/MapItem;>;)Lnet/sf/saxon/value/Base64BinaryValue;"), LineNumberTable(751)]
        [Throws(new string[]
		{
			"java.io.IOException",
			"net.sf.saxon.trans.XPathException"
		})]
        public static Base64BinaryValue updateMap(One @in, One entries)
        {
            return updateFromEntries((Base64BinaryValue)@in.head(), toInsertionEntries((MapItem)entries.head(), new Entry()));
        }

        /// <summary>
        /// Copies the archive entry by entry into a new ZipOutputStream, replacing the data of
        /// matched entries and keeping the others, then appends the requests that matched nothing.
        /// The options list is consumed along the way. For example, updating (b, c) on an archive
        /// holding a then b yields a, b with new bytes, then c.
        /// </summary>
        [Modifiers(Modifiers.Static | Modifiers.Private), LineNumberTable(new byte[]
		{
			162, 130, 107, 102, 102, 103, 97, 177,
			103, 111, 105, 105, 105, 110, 109, 122,
			111, 103, 110, 110, 104, 109, 102, 105,
			101, 98, 110, 140, 110, 110, 110, 104,
			108, 102, 134, 103, 101, 103, 127, 3,
			110, 105, 111, 103, 110, 110, 104, 109,
			102, 101, 102
		})]
        [Throws(new string[]
		{
			"java.io.IOException"
		}), SignatureAttribute("(Lnet/sf/saxon/value/Base64BinaryValue;Ljava/util/ArrayList<Lcom/weldelia/functions/extfn/EXPathArchive/Entry;>;)Lnet/sf/saxon/value/Base64BinaryValue;")]
        private static Base64BinaryValue updateFromEntries(Base64BinaryValue @in, ArrayList options)
        {
            byte[] array = new byte[4096];
            ByteArrayOutputStream byteArrayOutputStream = new ByteArrayOutputStream();
            ByteArrayOutputStream byteArrayOutputStream2 = new ByteArrayOutputStream();
            ZipOutputStream zipOutputStream = new ZipOutputStream(byteArrayOutputStream2);
            ZipInputStream zipInputStream = new ZipInputStream(new ByteArrayInputStream(@in.getBinaryValue()));
            // One CRC32 object serves every entry written here and is reset before each use.
            CRC32 cRC = new CRC32();
            ZipEntry nextEntry;
            while ((nextEntry = zipInputStream.getNextEntry()) != null)
            {
                string text = nextEntry.getName();
                Entry entry = new Entry(text);
                // The output header starts from the input's name and method. For a replaced entry
                // only size and CRC are set after this, so the original timestamp is not copied.
                ZipEntry zipEntry = new ZipEntry(text);
                zipEntry.setMethod(nextEntry.getMethod());
                // An existing entry with a matching name is rewritten in place with the new
                // content, and the matched option is removed. Options still left after the scan
                // are new names, which are appended at the end.
                if (options.contains(entry))
                {
                    Base64BinaryValue content = ((Entry)options.get(options.indexOf(entry))).content;
                    // Size and CRC are set from the new bytes before putNextEntry. For a STORED
                    // entry, ZipOutputStream needs both values up front.
                    zipEntry.setSize(content.getLengthInOctets());
                    cRC.reset();
                    cRC.update(content.getBinaryValue());
                    zipEntry.setCrc(cRC.getValue());
                    zipOutputStream.putNextEntry(zipEntry);
                    zipOutputStream.write(content.getBinaryValue());
                    zipOutputStream.closeEntry();
                    // Only the first matching option is removed. A second option with the same
                    // name stays in the list and is appended as a further entry after the scan.
                    options.remove(entry);
                }
                else
                {
                    // An unchanged entry is fully decompressed and then recompressed with its
                    // original method. The buffer is reset after each entry so that entries never
                    // share bytes.
                    int n;
                    while ((n = zipInputStream.read(array)) > 0)
                    {
                        byteArrayOutputStream.write(array, 0, n);
                    }
                    // Size and CRC are copied from the input header. They can be -1 when the
                    // source stored them in a data descriptor after the entry data.
                    zipEntry.setSize(nextEntry.getSize());
                    zipEntry.setCrc(nextEntry.getCrc());
                    zipEntry.setTime(nextEntry.getTime());
                    zipOutputStream.putNextEntry(zipEntry);
                    zipOutputStream.write(byteArrayOutputStream.toByteArray());
                    zipOutputStream.closeEntry();
                    byteArrayOutputStream.reset();
                }
                // Skips whatever remains of the current input entry. For a replaced entry, none of
                // the old data was read.
                zipInputStream.closeEntry();
            }
            zipInputStream.close();
            Iterator enumerator = options.iterator();
            while (enumerator.hasNext())
            {
                Entry entry = (Entry)enumerator.next();
                // These are appended entries. No method is set, so ZipOutputStream's default
                // applies, and no timestamp is copied.
                ZipEntry zipEntry = new ZipEntry(entry.name);
                Base64BinaryValue content = entry.content;
                zipEntry.setSize(content.getLengthInOctets());
                cRC.reset();
                cRC.update(content.getBinaryValue());
                zipEntry.setCrc(cRC.getValue());
                zipOutputStream.putNextEntry(zipEntry);
                zipOutputStream.write(content.getBinaryValue());
                zipOutputStream.closeEntry();
            }
            // Closing finishes the last entry and writes the central directory. The returned bytes
            // form a complete archive only after this call.
            zipOutputStream.close();
            return new Base64BinaryValue(byteArrayOutputStream2.toByteArray());
        }

        /// <summary>
        /// Pairs names with contents by position to build Entry objects. For example, names (a, b)
        /// with values (x, y) give a→x and b→y, while names (a, b) with values (x) raise
        /// entry-data-mismatch on the second step.
        /// </summary>
        [LineNumberTable(new byte[]
		{
			160, 148, 102, 103, 135, 108, 109, 113,
			143, 99, 130, 116, 101
		})]
        [Modifiers(Modifiers.Private | Modifiers.Static)]
        [Throws(new string[]
		{
			"net.sf.saxon.trans.XPathException"
		}), SignatureAttribute("(Lnet/sf/saxon/om/ZeroOrMore<Lnet/sf/saxon/value/StringValue;>;Lnet/sf/saxon/om/ZeroOrMore<Lnet/sf/saxon/value/Base64BinaryValue;>;)Ljava/util/ArrayList<Lcom/weldelia/functions/extfn/EXPathArchive/Entry;>;")]
        private static ArrayList toInsertionEntries(ZeroOrMore names, ZeroOrMore values)
        {
            ArrayList arrayList = new ArrayList();
            SequenceIterator nameIterator = names.iterate();
            SequenceIterator valueIterator = values.iterate();
            while (true)
            {
                StringValue name = (StringValue)nameIterator.next();
                Base64BinaryValue value = (Base64BinaryValue)valueIterator.next();
                // The two sequences are read in lockstep. When one runs out before the other, this
                // raises entry-data-mismatch.
                if ((name == null) != (value == null))
                {
                    error("Entry name and value sequences have different lengths", "entry-data-mismatch");
                }
                // Both iterators are exhausted together here, so empty inputs on both sides give
                // an empty list.
                if (name == null)
                {
                    break;
                }
                arrayList.add(new Entry(name.getStringValue(), value));
            }
            return arrayList;
        }

        /// <summary>
        /// Turns a map of name to entry-map into Entry objects, applying options.compression first
        /// and then each entry's own override. options must not be null, because its compression is
        /// read for every entry. For example, {"a": map{"content": x}, "b": map{"content": y,
        /// "position": 1}} gives the list b, a.
        /// </summary>
        [LineNumberTable(new byte[]
		{
			160, 166, 103, 102, 162, 124, 124, 124,
			110, 121, 107, 123, 109, 110, 120, 142,
			174, 191, 13, 2, 97, 143, 99, 143,
			133, 137, 101, 99, 136
		})]
        [Modifiers(Modifiers.Private | Modifiers.Static)]
        [Throws(new string[]
		{
			"net.sf.saxon.trans.XPathException"
		}), SignatureAttribute("(Lnet/sf/saxon/ma/map/MapItem;Lcom/weldelia/functions/extfn/EXPathArchive/Entry;)Ljava/util/ArrayList<Lcom/weldelia/functions/extfn/EXPathArchive/Entry;>;")]
        private static ArrayList toInsertionEntries(MapItem items, Entry options)
        {
            AtomicIterator atomicIterator = items.keys();
            ArrayList arrayList = new ArrayList();
            Entry entry = null;
            // The lookup keys are built once and reused for every entry in the map.
            StringValue stringValue = new StringValue("content");
            StringValue stringValue2 = new StringValue("compression");
            StringValue stringValue3 = new StringValue("position");
            while (true)
            {
                AtomicValue atomicValue = atomicIterator.next();
                if (atomicValue == null)
                {
                    break;
                }
                // Each map value must itself be a map holding at least a "content" key with binary
                // data. Keys other than content, compression and position are ignored.
                MapItem mapItem = (MapItem)items.get(atomicValue).iterate().next();
                // Only the first item of the content value is used as the entry's bytes.
                Entry entry2 = new Entry(atomicValue.getStringValue(), (Base64BinaryValue)mapItem.get(stringValue).iterate().next());
                // The shared option applies first, and the per-entry "compression" key, when
                // present, overrides it.
                entry2.setCompression(options.compression);
                GroundedValue groundedValue;
                if ((groundedValue = mapItem.get(stringValue2)) != null)
                {
                    string stringValue4 = ((StringValue)groundedValue.iterate().next()).getStringValue();
                    // An unrecognised compression string gives null here, because
                    // stringToCompressionType has no fallback.
                    entry2.setCompression(stringToCompressionType(stringValue4));
                }
                if ((groundedValue = mapItem.get(stringValue3)) != null)
                {
                    // Only the type is checked: the value must be an integer, and its number is
                    // discarded. Any entry carrying "position" is moved to the front of the list.
                    try
                    {
                        ((Int64Value)groundedValue.iterate().next()).longValue();
                    }
                    catch (System.Exception)
                    {
                        error("The value of 'position' property must be an integer", "option-error");
                    }
                    // At most one entry may carry "position". A second one fails with
                    // option-error.
                    if (entry != null)
                    {
                        error("Only one entry can be declared as position:1", "option-error");
                    }
                    entry = entry2;
                }
                else
                {
                    arrayList.add(entry2);
                }
            }
            if (entry != null)
            {
                // The positioned entry goes first, so it is written as the first entry of the
                // archive. The remaining entries follow in the map's key iteration order.
                arrayList.add(0, entry);
            }
            return arrayList;
        }

        /// <summary>
        /// Writes a new archive holding the entries in list order, each under its name as given.
        /// Because toInsertionEntries moves a positioned entry to the front, that entry is written
        /// first. Two entries with the same name make putNextEntry throw a ZipException, which is
        /// an IOException.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Static)]
        [LineNumberTable(new byte[]
		{
			162, 210, 102, 135, 102, 127, 0, 110,
			105, 105, 105, 105, 141, 121, 111, 102,
			109, 109, 104, 141, 102, 101, 102
		})]
        [Throws(new string[]
		{
			"java.io.IOException",
			"net.sf.saxon.trans.XPathException"
		}), SignatureAttribute("(Ljava/util/ArrayList<Lcom/weldelia/functions/extfn/EXPathArchive/Entry;>;)Lnet/sf/saxon/value/Base64BinaryValue;")]
        private static Base64BinaryValue createFromEntries(ArrayList options)
        {
            ByteArrayOutputStream byteArrayOutputStream = new ByteArrayOutputStream();
            ZipOutputStream zipOutputStream = new ZipOutputStream(byteArrayOutputStream);
            CRC32 cRC = new CRC32();
            Iterator enumerator = options.iterator();
            while (enumerator.hasNext())
            {
                Entry entry = (Entry)enumerator.next();
                ZipEntry zipEntry = new ZipEntry(entry.name);
                Base64BinaryValue content = entry.content;
                // Directory entries are written with no data, size 0 and CRC 0. STORED output
                // requires size and CRC to be known before the entry is opened.
                if (entry.isDir())
                {
                    zipEntry.setSize(0L);
                    zipEntry.setCrc(0L);
                    zipOutputStream.putNextEntry(zipEntry);
                }
                else
                {
                    // Any compression other than STORED, including null and UNKNOWN, is written as
                    // deflate (method 8). STORED is written as method 0.
                    zipEntry.setMethod((entry.compression != CompressionType.STORED) ? 8 : 0);
                    // The CRC object is reused across entries, so it is reset before every entry.
                    zipEntry.setSize(content.getLengthInOctets());
                    cRC.reset();
                    cRC.update(content.getBinaryValue());
                    zipEntry.setCrc(cRC.getValue());
                    zipOutputStream.putNextEntry(zipEntry);
                    zipOutputStream.write(content.getBinaryValue());
                }
                // Closes the entry in both branches, so a directory entry is written with no data.
                zipOutputStream.closeEntry();
            }
            // Finishes the archive and writes its central directory before the bytes are read out.
            zipOutputStream.close();
            return new Base64BinaryValue(byteArrayOutputStream.toByteArray());
        }

        /// <summary>
        /// Builds a new archive from parallel name and content sequences. Mismatched lengths raise
        /// entry-data-mismatch before any output is written, because all pairing is done first.
        /// </summary>
        [Modifiers(Modifiers.Static | Modifiers.Public), LineNumberTable(814)]
        [Throws(new string[]
		{
			"java.io.IOException",
			"net.sf.saxon.trans.XPathException"
		}), SignatureAttribute("(Lnet/sf/saxon/om/ZeroOrMore<Lnet/sf/saxon/value/StringValue;>;Lnet/sf/saxon/om/ZeroOrMore<Lnet/sf/saxon/value/Base64BinaryValue;>;)Lnet/sf/saxon/value/Base64BinaryValue;")]
        public static Base64BinaryValue create(ZeroOrMore entries, ZeroOrMore values)
        {
            return createFromEntries(toInsertionEntries(entries, values));
        }

        /// <summary>
        /// Uses a fresh Entry as the shared options, so the only explicit compression choice comes
        /// from each entry's own compression key.
        /// </summary>
        [LineNumberTable(820), SignatureAttribute("(Lnet/sf/saxon/om/One<Lnet/sf/saxon/ma/map/MapItem;>;)Lnet/sf/saxon/value/Base64BinaryValue;")]
        [Modifiers(Modifiers.Public | Modifiers.Static)]
        [Throws(new string[]
		{
			"java.io.IOException",
			"net.sf.saxon.trans.XPathException"
		})]
        public static Base64BinaryValue createMap(One entries)
        {
            return createFromEntries(toInsertionEntries((MapItem)entries.head(), new Entry()));
        }

        /// <summary>
        /// Reads only the compression key of options, and every other key is ignored. For example,
        /// map{"compression": "stored"} makes every entry that has no key of its own STORED. An
        /// unrecognised name turns into null, and createFromEntries then writes deflate.
        /// </summary>
        [LineNumberTable(new byte[]
		{
			162, 200, 102, 127, 12, 99, 159, 1
		})]
        [SignatureAttribute("(Lnet/sf/saxon/om/One<Lnet/sf/saxon/ma/map/MapItem;>;Lnet/sf/saxon/om/One<Lnet/sf/saxon/ma/map/MapItem;>;)Lnet/sf/saxon/value/Base64BinaryValue;")]
        [Throws(new string[]
		{
			"java.io.IOException",
			"net.sf.saxon.trans.XPathException"
		})]
        [Modifiers(Modifiers.Public | Modifiers.Static)]
        public static Base64BinaryValue createMap(One entries, One options)
        {
            Entry entry = new Entry();
            MapItem mapItem = (MapItem)options.head();
            StringValue key = new StringValue("compression");
            GroundedValue groundedValue;
            if ((groundedValue = mapItem.get(key)) != null)
            {
                // This value becomes the default compression for every entry that does not set its
                // own.
                entry.setCompression(stringToCompressionType(((StringValue)groundedValue.iterate().next()).getStringValue()));
            }
            return createFromEntries(toInsertionEntries((MapItem)entries.head(), entry));
        }

        [LineNumberTable(new byte[]
		{
			159, 183, 253, 107, 234, 77, 234, 127,
			170, 112, 108, 113, 112, 108, 113, 112,
			108, 113, 112, 108, 113, 112, 108, 113
		})]
        static Archive()
        {
            // The decoders report malformed input rather than replacing it, so bad bytes raise
            // decoding-error. Unmappable input keeps the decoder default.
            versionNumber = new BigDecimalValue(new BigDecimal(0.1));
            // These two tables fill themselves in their own constructors, defined at the end of
            // this class.
            archiveTypes = new ArchiveTypeNames();
            compressionTypes = new CompressionTypeNames();
            decoders = new HashMap();
            // Each charset gets one decoder stored under its upper-case name. Both "US-ASCII" and
            // "ASCII" are registered, so either spelling resolves.
            CharsetDecoder charsetDecoder = Charset.forName("UTF-8").newDecoder();
            charsetDecoder.onMalformedInput(CodingErrorAction.REPORT);
            decoders.put("UTF-8", charsetDecoder);
            charsetDecoder = Charset.forName("UTF-16").newDecoder();
            charsetDecoder.onMalformedInput(CodingErrorAction.REPORT);
            decoders.put("UTF-16", charsetDecoder);
            charsetDecoder = Charset.forName("US-ASCII").newDecoder();
            charsetDecoder.onMalformedInput(CodingErrorAction.REPORT);
            decoders.put("US-ASCII", charsetDecoder);
            charsetDecoder = Charset.forName("ASCII").newDecoder();
            charsetDecoder.onMalformedInput(CodingErrorAction.REPORT);
            decoders.put("ASCII", charsetDecoder);
            charsetDecoder = Charset.forName("ISO-8859-1").newDecoder();
            charsetDecoder.onMalformedInput(CodingErrorAction.REPORT);
            decoders.put("ISO-8859-1", charsetDecoder);
        }

        /// <summary>
        /// Enum of the container formats that archiveType reports. __Enum lists the same constants
        /// in the same order as a plain C# enum.
        /// </summary>
        [InnerClass(null, Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        [Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Super | Modifiers.Enum), Serializable, SignatureAttribute("Ljava/lang/Enum<Lcom/weldelia/functions/extfn/EXPathArchive/Archive$ArchiveType;>;")]
        public sealed class ArchiveType : java.lang.Enum
        {
            /// <summary>
            /// Returns a copy of the constant array, so changes to the result cannot alter the
            /// shared array.
            /// </summary>
            [LineNumberTable(79)]
            public new static ArchiveType[] values() { return (ArchiveType[])ArchiveType.@__ValuesField.Clone(); }

            [LineNumberTable(79)]
            public new static ArchiveType valueOf(string name) { return (ArchiveType)java.lang.Enum.valueOf(ClassLiteral<ArchiveType>.Value, name); }

            [SignatureAttribute("()V"), LineNumberTable(79)]
            private ArchiveType(string name, int ordinal) : base(name, ordinal) { System.GC.KeepAlive(this); }

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static ArchiveType UNKNOWN { [HideFromJava] get { return ArchiveType.unknownType; } }

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static ArchiveType ZIP { [HideFromJava] get { return ArchiveType.zipType; } }

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static ArchiveType GZIP { [HideFromJava] get { return ArchiveType.gzipType; } }

            /// <summary>
            /// The ordinals passed here fix each constant's position in values() and match the
            /// order of __Enum.
            /// </summary>
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static ArchiveType unknownType = new ArchiveType("UNKNOWN", 0);

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static ArchiveType zipType = new ArchiveType("ZIP", 1);

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static ArchiveType gzipType = new ArchiveType("GZIP", 2);

            [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Synthetic | Modifiers.Final)]
            private static ArchiveType[] @__ValuesField = new ArchiveType[]
		    {
			    unknownType,
			    zipType,
			    gzipType
		    };

            [Serializable]
            [HideFromJava]
            public enum __Enum
            {
                UNKNOWN,
                ZIP,
                GZIP
            }
        }

        /// <summary>
        /// Compression kinds for entries and whole archives. MIXED comes from compressionMethods
        /// when entries differ, or from a caller's "mixed" option string. createFromEntries writes
        /// every value other than STORED as deflate.
        /// </summary>
        [InnerClass(null, Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        [Serializable, Modifiers(Modifiers.Super | Modifiers.Final | Modifiers.Public | Modifiers.Enum), SignatureAttribute("Ljava/lang/Enum<Lcom/weldelia/functions/extfn/EXPathArchive/Archive$CompressionType;>;")]
        public sealed class CompressionType : java.lang.Enum
        {
            [LineNumberTable(92)]
            public new static CompressionType[] values() { return (CompressionType[])CompressionType.@__ValuesField.Clone(); }

            [SignatureAttribute("()V"), LineNumberTable(92)]
            private CompressionType(string name, int ordinal) : base(name, ordinal) { System.GC.KeepAlive(this); }

            [LineNumberTable(92)]
            public new static CompressionType valueOf(string name) { return (CompressionType)java.lang.Enum.valueOf(ClassLiteral<CompressionType>.Value, name); }

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static CompressionType STORED { [HideFromJava] get { return CompressionType.storedType; } }

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static CompressionType DEFLATE { [HideFromJava] get { return CompressionType.deflateType; } }

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static CompressionType UNKNOWN { [HideFromJava] get { return CompressionType.unknownType; } }

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static CompressionType MIXED { [HideFromJava] get { return CompressionType.mixedType; } }

            /// <summary>
            /// Ordinals 0 to 3 set each constant's position in values() and match the order of
            /// __Enum.
            /// </summary>
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static CompressionType storedType = new CompressionType("STORED", 0);

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static CompressionType deflateType = new CompressionType("DEFLATE", 1);

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static CompressionType unknownType = new CompressionType("UNKNOWN", 2);

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static CompressionType mixedType = new CompressionType("MIXED", 3);

            [Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Static | Modifiers.Synthetic)]
            private static CompressionType[] @__ValuesField = new CompressionType[]
		    {
			    storedType,
			    deflateType,
			    unknownType,
			    mixedType
		    };

            [Serializable, HideFromJava]
            public enum __Enum
            {
                STORED,
                DEFLATE,
                UNKNOWN,
                MIXED
            }
        }

        /// <summary>
        /// HashMap subclass whose constructor adds a display name for each of the three archive
        /// types. The protected constructor supports .NET serialization.
        /// </summary>
        [EnclosingMethod(null, null, null)]
        [Serializable]
        [System.Runtime.CompilerServices.SpecialName, SignatureAttribute("Ljava/util/HashMap<Lcom/weldelia/functions/extfn/EXPathArchive/Archive$ArchiveType;Ljava/lang/String;>;")]
        internal sealed class ArchiveTypeNames : HashMap
        {
            [LineNumberTable(new byte[] { 34, 136, 113, 113, 113 }), MethodImpl(MethodImplOptions.NoInlining)] internal ArchiveTypeNames()
            {
                base.put(ArchiveType.ZIP, "zip");
                base.put(ArchiveType.GZIP, "gzip");
                base.put(ArchiveType.UNKNOWN, "unknown");
            }

            [HideFromJava]
            protected ArchiveTypeNames(SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            { }
        }

        /// <summary>
        /// HashMap subclass whose constructor adds a display name for each of the four compression
        /// types. These are the strings that stringToCompressionType matches against.
        /// </summary>
        [EnclosingMethod(null, null, null)]
        [SignatureAttribute("Ljava/util/HashMap<Lcom/weldelia/functions/extfn/EXPathArchive/Archive$CompressionType;Ljava/lang/String;>;")]
        [Serializable, System.Runtime.CompilerServices.SpecialName]
        internal sealed class CompressionTypeNames : HashMap
        {
            [MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[] { 47, 136, 113, 113, 113, 113 })] internal CompressionTypeNames()
            {
                base.put(CompressionType.STORED, "stored");
                base.put(CompressionType.DEFLATE, "deflate");
                base.put(CompressionType.UNKNOWN, "unknown");
                base.put(CompressionType.MIXED, "mixed");
            }

            [HideFromJava]
            protected CompressionTypeNames(SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            { }
        }
    }
}
