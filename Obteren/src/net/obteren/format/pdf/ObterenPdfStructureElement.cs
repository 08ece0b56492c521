/*
 * A serializable PdfStructureElement that adds no behaviour of its own. Its constructor passes the
 * parent dictionary, structure type and accessible element id straight to the base. Its static
 * constructor runs the base class's static initialization before anything else.
 */
using System;
using System.Runtime.Serialization;

namespace net.obteren.format.pdf
{
	[Serializable]
	public class ObterenPdfStructureElement : com.itextpdf.text.pdf.PdfStructureElement
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public static void __clinit()
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] { 159, 164, 107 })]
		public ObterenPdfStructureElement(com.itextpdf.text.pdf.PdfDictionary parent, com.itextpdf.text.pdf.PdfName structureType, com.itextpdf.text.AccessibleElementId elementId)
			: base(parent, structureType, elementId)
		{
		}

		[IKVM.Attributes.HideFromJava]
		static ObterenPdfStructureElement()
		{
			com.itextpdf.text.pdf.PdfStructureElement.__clinit();
		}

		/// <summary>
		/// Used when an instance is deserialized.
		/// </summary>
		[IKVM.Attributes.HideFromJava]
		protected ObterenPdfStructureElement(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
