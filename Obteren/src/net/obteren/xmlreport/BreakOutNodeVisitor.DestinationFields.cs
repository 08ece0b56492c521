using net.obteren.document.element;
using net.obteren.document.element.table;
using net.obteren.document.element.word;

namespace net.obteren.xmlreport
{
	/// <summary>
	/// Where the tag break-out writes: the section and table of the destination document, and the
	/// element each location record points at.
	/// </summary>
	public partial class BreakOutNodeVisitor
	{
		/// <summary>The section of the destination document being written.</summary>
		private ElementSection sectOn;

		/// <summary>The table being written, null outside a table.</summary>
		private ElementTable tableOn;

		internal partial class TextboxLocation
		{
			/// <summary>The text box whose tags are moved.</summary>
			internal ElementTextbox textbox;
		}

		internal partial class AltContLocation
		{
			/// <summary>The alternate content whose fallback body may be used.</summary>
			internal ElementAlternateContent altCont;
		}

		internal partial class CombinedContent
		{
			internal partial class CharPos
			{
				/// <summary>The run (character properties) the character is in.</summary>
				internal ElementChar chr;
			}
		}
	}
}
