using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

namespace net.obteren.document.atweb
{
	/// <summary>
	/// End marker for a choice region; links back to the choice region it ends.
	/// </summary>
	public class ElementChoiceEndFields : ElementPsuedoEndFields
	{
		public net.obteren.document.element.word.ElementChoice choice;
	}
}
