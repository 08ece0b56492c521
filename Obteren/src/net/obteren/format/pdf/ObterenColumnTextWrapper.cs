/*
 * A ColumnText on the given canvas whose inherited bidiLine can be replaced from outside, for
 * example with an ObterenBidiLine that does no right trimming.
 */
namespace net.obteren.format.pdf
{
	public class ObterenColumnTextWrapper : com.itextpdf.text.pdf.ColumnText
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] { 159, 160, 105 })]
		public ObterenColumnTextWrapper(com.itextpdf.text.pdf.PdfContentByte canvas)
			: base(canvas)
		{
		}

		public virtual void setBidiLine(ObterenBidiLine bidiLine)
		{
			this.bidiLine = bidiLine;
		}
	}
}
