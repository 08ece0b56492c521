/*
 * Overrides the two right-trim hooks of iText's BidiLine so that each returns endIdx as given,
 * which means a line range keeps its trailing characters. ObterenColumnTextWrapper.setBidiLine is
 * how a column gets to use an instance.
 */
namespace net.obteren.format.pdf
{
	public class ObterenBidiLine : com.itextpdf.text.pdf.BidiLine
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public static void __clinit()
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] { 159, 169, 104 })]
		public ObterenBidiLine()
			: base()
		{
		}

		/// <summary>
		/// startIdx is ignored, and the result equals endIdx even when the range is empty.
		/// </summary>
		public override int trimRight(int startIdx, int endIdx)
		{
			return endIdx;
		}

		public override int trimRightEx(int startIdx, int endIdx)
		{
			return endIdx;
		}

		[IKVM.Attributes.HideFromJava]
		static ObterenBidiLine()
		{
			com.itextpdf.text.pdf.BidiLine.__clinit();
		}
	}
}
