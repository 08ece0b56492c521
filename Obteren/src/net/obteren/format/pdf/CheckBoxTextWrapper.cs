using System;
using ikvm.runtime;
using net.obteren;
namespace net.obteren.format.pdf
{
	
	/// <summary> Holds checkbox text together with the iText font to draw it with.
	/// </summary>
	public class CheckBoxTextWrapper : java.lang.Object
	{
		
		/// <summary> checkbox text</summary>
		private string text;
		
		/// <summary> font to use</summary>
		private com.itextpdf.text.pdf.BaseFont font;
		
		/// <summary>
		/// Stores the references as given. Neither argument is checked for null.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public CheckBoxTextWrapper(string text, com.itextpdf.text.pdf.BaseFont font)
		{
			this.text = text;
			this.font = font;
		}
		
		/// <summary>get the text </summary>
		public virtual string getText()
		{
			return this.text;
		}
		
		/// <summary>get the font </summary>
		public virtual com.itextpdf.text.pdf.BaseFont getFont()
		{
			return this.font;
		}
	}
}
