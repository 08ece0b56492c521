// Replacement for iText 5 (com.itextpdf.text.pdf.PdfName) over iTextSharp.LGPLv2.Core: a PDF name. The names the
// project reads through their converted (hashed) field names carry the names its callers use them for: structure
// types, attribute keys and annotation/action keys of tagged (PDF/UA) output.

using System.Collections.Concurrent;
using System.Runtime.Serialization;
using I = iTextSharp.text.pdf;

namespace com.itextpdf.text.pdf
{
	public class PdfName : PdfObject, java.lang.Comparable
	{
		private static ConcurrentDictionary<string, PdfName> shared;

		// Marked content and attributes.
		public static readonly PdfName ARTIFACT;
		public static readonly PdfName E;
		public static readonly PdfName MODDATE;
		/// <summary>A (the action of an annotation).</summary>
		public static readonly PdfName agwf;
		/// <summary>Alt (alternative text of a structure element).</summary>
		public static readonly PdfName agxe;
		/// <summary>Artifact (marked content that is not part of the structure).</summary>
		public static readonly PdfName agxs;
		/// <summary>BBox (layout attribute of a figure).</summary>
		public static readonly PdfName agyi;
		/// <summary>ColSpan (table attribute of a cell).</summary>
		public static readonly PdfName ahaz;
		/// <summary>Column (scope of a header cell).</summary>
		public static readonly PdfName ahba;
		/// <summary>Contents (text of an annotation).</summary>
		public static readonly PdfName ahbi;
		/// <summary>D (destination of a go-to action).</summary>
		public static readonly PdfName ahca;
		/// <summary>Figure (structure type).</summary>
		public static readonly PdfName ahfl;
		/// <summary>GoTo (action type).</summary>
		public static readonly PdfName ahhi;
		/// <summary>H1 to H6 (heading structure types).</summary>
		public static readonly PdfName ahhs;
		public static readonly PdfName ahht;
		public static readonly PdfName ahhu;
		public static readonly PdfName ahhv;
		public static readonly PdfName ahhw;
		public static readonly PdfName ahhx;
		/// <summary>Height (layout attribute).</summary>
		public static readonly PdfName ahic;
		/// <summary>L (list structure type).</summary>
		public static readonly PdfName ahke;
		/// <summary>Layout (attribute owner).</summary>
		public static readonly PdfName ahkn;
		/// <summary>Lbl (list label structure type).</summary>
		public static readonly PdfName ahko;
		/// <summary>LBody (list body structure type).</summary>
		public static readonly PdfName ahkp;
		/// <summary>LI (list item structure type).</summary>
		public static readonly PdfName ahks;
		/// <summary>Link (structure type and annotation subtype).</summary>
		public static readonly PdfName ahkx;
		/// <summary>Span (structure type of a run of text).</summary>
		public static readonly PdfName ahna;
		/// <summary>O (owner of an attribute set).</summary>
		public static readonly PdfName ahng;
		/// <summary>P (paragraph structure type).</summary>
		public static readonly PdfName ahoo;
		/// <summary>RowSpan (table attribute of a cell).</summary>
		public static readonly PdfName ahsr;
		/// <summary>S (type of an action).</summary>
		public static readonly PdfName ahsx;
		/// <summary>Scope (table attribute of a header cell).</summary>
		public static readonly PdfName ahta;
		/// <summary>Subtype (of an annotation or an artifact).</summary>
		public static readonly PdfName ahux;
		/// <summary>Table, TD, TR and TH (table structure types).</summary>
		public static readonly PdfName ahvf;
		public static readonly PdfName ahvi;
		public static readonly PdfName ahvj;
		public static readonly PdfName ahvs;
		/// <summary>URI (action type, and the key of its address).</summary>
		public static readonly PdfName ahxt;
		/// <summary>Width (layout attribute).</summary>
		public static readonly PdfName ahze;
		/// <summary>Alt (alternative text of an image or an imported page).</summary>
		public static readonly PdfName uym;

		// Names the replacement itself writes.
		internal static readonly PdfName DOCUMENT;
		internal static readonly PdfName MCID;
		internal static readonly PdfName LANG;
		internal static readonly PdfName TYPE;
		internal static readonly PdfName PAGINATION;

		static PdfName()
		{
			shared = new ConcurrentDictionary<string, PdfName>();
			ARTIFACT = make("Artifact");
			E = make("E");
			MODDATE = make("ModDate");
			agwf = make("A");
			agxe = make("Alt");
			agxs = ARTIFACT;
			agyi = make("BBox");
			ahaz = make("ColSpan");
			ahba = make("Column");
			ahbi = make("Contents");
			ahca = make("D");
			ahfl = make("Figure");
			ahhi = make("GoTo");
			ahhs = make("H1");
			ahht = make("H2");
			ahhu = make("H3");
			ahhv = make("H4");
			ahhw = make("H5");
			ahhx = make("H6");
			ahic = make("Height");
			ahke = make("L");
			ahkn = make("Layout");
			ahko = make("Lbl");
			ahkp = make("LBody");
			ahks = make("LI");
			ahkx = make("Link");
			ahna = make("Span");
			ahng = make("O");
			ahoo = make("P");
			ahsr = make("RowSpan");
			ahsx = make("S");
			ahta = make("Scope");
			ahux = make("Subtype");
			ahvf = make("Table");
			ahvi = make("TD");
			ahvj = make("TR");
			ahvs = make("TH");
			ahxt = make("URI");
			ahze = make("Width");
			uym = agxe;
			DOCUMENT = make("Document");
			MCID = make("MCID");
			LANG = make("Lang");
			TYPE = make("Type");
			PAGINATION = make("Pagination");
		}

		private static PdfName make(string name)
		{
			return shared.GetOrAdd(name, n => new PdfName(new I.PdfName(n)));
		}

		/// <summary>The shared instance of a name read back from a dictionary.</summary>
		internal static PdfName intern(I.PdfName name)
		{
			return shared.GetOrAdd(I.PdfName.DecodeName(name.ToString()), n => new PdfName(name));
		}

		/// <summary>Class initialization hook the converted subclasses call.</summary>
		public static void __clinit()
		{
		}

		private PdfName(I.PdfName name)
			: base(name)
		{
		}

		public PdfName(string name)
			: base(new I.PdfName(name))
		{
		}

		protected PdfName(SerializationInfo info, StreamingContext context)
			: base(null)
		{
		}

		internal I.PdfName name
		{
			get { return (I.PdfName)inner; }
		}

		int global::System.IComparable.CompareTo(object obj)
		{
			return compareTo(obj);
		}

		public virtual int compareTo(object obj)
		{
			return name.CompareTo(((PdfName)obj).name);
		}

		public override bool equals(object obj)
		{
			return obj is PdfName other && name.Equals(other.name);
		}

		public override int hashCode()
		{
			return name.GetHashCode();
		}
	}
}
