namespace net.obteren.env.xml
{
	/// <summary>
	/// This allows implements of TinyRead to receive calls when special system points are reached,
	/// such as hitting a tag.
	/// </summary>
	public interface TinyReadHandler
	{
		/// <summary>
		/// Callbacks in SAX order: startDocument, then nested start and end element calls with
		/// characters between them, then endDocument.
		/// </summary>
		void startDocument(TinyReadDocument trd);

		void endDocument();

		void startPrefixMapping(string str1, string str2);

		void endPrefixMapping(string str);

		void startElement(string str1, string str2, string str3, TinyReadAttributes tra);

		void endElement(string str1, string str2, string str3);

		/// <summary>
		/// Text arrives as a slice of a shared buffer (array, start, length); copy it out instead
		/// of keeping the array.
		/// </summary>
		void characters(char[] charr, int i1, int i2);
	}

}
