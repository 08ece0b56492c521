namespace net.obteren.document.element
{
	/// <summary>
	/// A form text field. getTextFormat returns one of FORMAT_TEXT or FORMAT_DOCX, while getFormat
	/// returns a string, so the two are not interchangeable.
	/// </summary>
	public interface IElementFormText : IElementForm
	{
		/// <summary>
		/// The text formats getTextFormat returns (the interface's constants, in the IKVM shape).
		/// </summary>
		public static class __Fields
		{
			/// <summary>
			/// Text format is raw ASCII text.
			/// </summary>
			public const int FORMAT_TEXT = 0;

			/// <summary>
			/// Text format is Word Open Xml wordprocessing.
			/// </summary>
			public const int FORMAT_DOCX = 1;
		}

		/// <returns> the Strings of entries (can be null).  </returns>
		string getDefaultText();

		/// <param name="str"> the Strings of entries (can be null).  </param>
		void setDefaultText(string str);

		/// <returns> the format of this form (strings in the pdfs dictionaries)  </returns>
		string getFormat();

		/// <summary>
		/// The maximum number of characters that can be entered in the field.
		/// </summary>
		/// <returns> the maximum length the text can be.  </returns>
		int getMaxLength();

		/// <summary>
		/// Type of text being added.
		/// </summary>
		/// <returns> the type this field is (date, time, image,...).  </returns>
		string getFieldType();

		/// <summary>
		/// Format of the text field.
		/// </summary>
		/// <returns> Format of the text field. (text|docx)  </returns>
		int getTextFormat();
	}

}
