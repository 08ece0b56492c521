namespace net.obteren.document.element.word
{
	/// <summary>
	/// Where a permission range that spans headers and footers ends, beyond the location codes of
	/// ElementPerm (body to cell, 0 to 4): such an end is written after the headers and footers.
	/// </summary>
	public sealed class RangePermHeaderFooterPlacement : java.lang.Object
	{
		/// <summary>Before the end of the other three headers and footers of the section.</summary>
		public const int BEFORE_END_OF_OTHER_THREE_HF = 5;

		/// <summary>At the end of the other three headers and footers of the section.</summary>
		public const int END_OF_OTHER_THREE_HF = 6;

		/// <summary>At the end of all the headers and footers of the section.</summary>
		public const int END_OF_ALL_HF = 7;

		private RangePermHeaderFooterPlacement()
		{
		}
	}
}
