using System.Runtime.Serialization;
using java.util;
using net.obteren.document.element;

namespace net.obteren.tags {

	/// <summary>*************************************************************************** 
	/// A Bookmark is a marking in the document that can be used 
	/// as a target for hyperlinks tags (HyperlinkTag Class). 
	/// 
	/// </summary>
	[System.Serializable]
	public class BookmarkTag : BaseTag {

		/// <summary>************************************************************************ 
		/// An object of this class is created when Data Loader process detects a bookmark tag. It will throw an exception if the tag is not self-contained, unless errors are ignored. 
		/// </summary>
		/// <param name="map"> Including the properties for this tag
		/// 
		/// </param>
		/// <param name="selfContained"> Set to true if this is a self-contained tag, otherwise set to false
		/// 
		/// </param>
		/// <param name="ignoreErrors"> True if any errors this tag sees should be ignored, false to throw exceptions on errors.
		/// 
		/// </param>
		/// <exception cref="TagException"> Thrown if data structure is not as expected during Data Loading process.
		///  
		/// </exception>
		public BookmarkTag(Map map, bool selfContained, bool ignoreErrors) : base(map, 26, 0) {
			// A tag that is not self-contained is rejected with error 12, unless ignoreErrors is
			// true; in that case it is accepted as it is.
			if (!selfContained && ignoreErrors == false)
				throw new TagException(12, this);
		}

		internal BookmarkTag(BookmarkTag src) : base(src) {
		}

		/// <summary>
		/// Both copy arguments are ignored; a bookmark has no body, so a copy constructor call is
		/// all that is needed.
		/// </summary>
		public virtual BookmarkTag duplicate(int copyProps, int copyBody) {
			return new BookmarkTag(this);
		}

		public override string tagNodeName() {
			return "Bookmark";
		}

		/// <summary>************************************************************************ 
		/// Return XML form of this specific tag. 
		/// 
		/// </summary>
		/// <param name="obfuscatePasswords">yes to remove passwords, no to leave in
		/// 
		/// </param>
		/// <returns> XML text
		///  
		/// </returns>
		/// <exception cref="TagException"> Thrown if any TAG properties are in conflict. </exception>
		protected internal override string toText(bool obfuscatePasswords) {
			// Type 26 must match the type passed to the base constructor and the value that
			// getXmlType returns.
			return toTagText("<wr:bookmark", 26, true, obfuscatePasswords);
		}

		/// <summary>************************************************************************ 
		/// This method produces the text for display. 
		/// 
		/// </summary>
		/// <param name="type">XML_TYPE_*
		/// 
		/// </param>
		/// <returns> text representing anchor
		///  
		/// </returns>
		public override string toDisplay(int type) {
			return toDisplay(type, "[bookmark]");
		}

		/// <summary>********************************* 
		/// For internal use only. 
		/// 
		/// </summary>
		/// <returns> tag type specific to parsing source XML. 
		/// </returns>
		public override int getXmlType() {
			return 26;
		}

		/// <summary>
		/// A fixed placeholder that does not list the tag's properties; use toText for the full XML
		/// form.
		/// </summary>
		public override string toString() {
			return "<wr:bookmark ... />";
		}

		public virtual net.obteren.document.element.Element __nc300ce21ddeb9bdf232e1829(int i1,int i2) { return duplicate(i1,i2); }
		protected BookmarkTag(SerializationInfo info, StreamingContext context) : base(info, context) {}
	}

}
