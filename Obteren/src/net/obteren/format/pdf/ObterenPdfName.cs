/*
 * Holds six extra PDF names (Placement, Block, Header, Footer, Tag and Figure) as statics that the
 * static constructor creates once, and exposes them through read-only static properties. The class
 * derives from PdfName, but the shared names themselves are plain PdfName instances, not
 * ObterenPdfName ones.
 */
using System;
using System.Runtime.Serialization;

namespace net.obteren.format.pdf
{
	[Serializable]
	public class ObterenPdfName : com.itextpdf.text.pdf.PdfName
	{
		/// <summary>
		/// Assigned once by the static constructor and internal, so code in this assembly can read
		/// it without going through the property.
		/// </summary>
		internal static com.itextpdf.text.pdf.PdfName placementName;

		internal static com.itextpdf.text.pdf.PdfName blockName;

		internal static com.itextpdf.text.pdf.PdfName headerName;

		internal static com.itextpdf.text.pdf.PdfName footerName;

		internal static com.itextpdf.text.pdf.PdfName tagName;

		internal static com.itextpdf.text.pdf.PdfName figureName;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public static void __clinit()
		{
		}

		/// <summary>
		/// Creates a name from any string; the shared names below are built with PdfName's
		/// constructor, not this one.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] { 159, 165, 105 })]
		public ObterenPdfName(string name)
			: base(name)
		{
		}

		/// <summary>
		/// Runs PdfName's static initialization first and then builds each name from its literal,
		/// so every property returns the same instance on each call.
		/// </summary>
		[IKVM.Attributes.LineNumberTable(new byte[] { 159, 138, 101, 111, 111, 111 })]
		static ObterenPdfName()
		{
			com.itextpdf.text.pdf.PdfName.__clinit();
			placementName = new com.itextpdf.text.pdf.PdfName("Placement");
			blockName = new com.itextpdf.text.pdf.PdfName("Block");
			headerName = new com.itextpdf.text.pdf.PdfName("Header");
			footerName = new com.itextpdf.text.pdf.PdfName("Footer");
			tagName = new com.itextpdf.text.pdf.PdfName("Tag");
			figureName = new com.itextpdf.text.pdf.PdfName("Figure");
		}

		/// <summary>
		/// Serialization constructor; hands the stored data to PdfName's own.
		/// </summary>
		[IKVM.Attributes.HideFromJava]
		protected ObterenPdfName(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		/// <summary>
		/// Returns the instance made in the static constructor; nothing in this class reassigns it.
		/// </summary>
		[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Final)]
		public static com.itextpdf.text.pdf.PdfName PLACEMENT
		{
			[IKVM.Attributes.HideFromJava]
			get
			{
				return placementName;
			}
		}

		[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Final)]
		public static com.itextpdf.text.pdf.PdfName BLOCK
		{
			[IKVM.Attributes.HideFromJava]
			get
			{
				return blockName;
			}
		}

		[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Final)]
		public static com.itextpdf.text.pdf.PdfName HEADER
		{
			[IKVM.Attributes.HideFromJava]
			get
			{
				return headerName;
			}
		}

		[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Final)]
		public static com.itextpdf.text.pdf.PdfName FOOTER
		{
			[IKVM.Attributes.HideFromJava]
			get
			{
				return footerName;
			}
		}

		/// <summary>The key of the structure tag a template's accessible attributes name (with the value Figure).</summary>
		public static com.itextpdf.text.pdf.PdfName TAG
		{
			// Same shared instance on every read.
			get
			{
				return tagName;
			}
		}

		/// <summary>The Figure structure tag.</summary>
		public static com.itextpdf.text.pdf.PdfName Figure
		{
			get
			{
				return figureName;
			}
		}
	}
}
