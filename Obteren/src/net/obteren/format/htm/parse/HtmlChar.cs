/*
 * A character element built while parsing HTML that also remembers the HtmlTag that created it
 * and, when copied, the character it came from. toString adds the tag's level to the base
 * element's text.
 */
using System.Runtime.Serialization;

namespace net.obteren.format.htm.parse {
	[System.Serializable]
	public partial class HtmlChar : net.obteren.document.element.ElementChar {

		public virtual void setCreatorTag(HtmlTag tag) {
			creatorTag = tag;
		}

		public virtual void setPrevChar(net.obteren.document.element.ElementChar prevChar) {
			this.prevChar = prevChar;
		}

		public HtmlChar(net.obteren.document.element.ElementPara para, HtmlTag creatorTag) {
			setCreatorTag(creatorTag);
		}

		/// <summary>
		/// srcAndPrevChar is copied by the base constructor and also kept as prevChar.
		/// </summary>
		public HtmlChar(net.obteren.document.element.ElementChar srcAndPrevChar, HtmlTag creatorTag) : base(srcAndPrevChar) {
			setCreatorTag(creatorTag);
			setPrevChar(srcAndPrevChar);
		}

		public virtual HtmlTag getCreatorTag() {
			return creatorTag;
		}

		public virtual net.obteren.document.element.ElementChar getPrevChar() {
			return prevChar;
		}

		public override string toString() {
			string s = base.toString();
			if (creatorTag == null)
				return s;
			// Cuts the final character of the base text so that the level can go before a new
			// closing brace; without a creator tag the text is returned as is.
			s = s.Substring(0, (s.Length) - 1);
			s += ", level:" + creatorTag.getLevel() + "}";
			return s;
		}
		protected HtmlChar(SerializationInfo info, StreamingContext context) : base(info, context) {}

		// meta data
		private HtmlTag creatorTag;

		private net.obteren.document.element.ElementChar prevChar;
	}
}
