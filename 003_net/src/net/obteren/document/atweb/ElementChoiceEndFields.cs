using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

namespace net.obteren.document.atweb
{
	/// <summary>
	/// Adds no members; it ends a choice region.
	/// </summary>
	public class ElementChoiceEndFields : ElementPsuedoEndFields
	{
	}
}
