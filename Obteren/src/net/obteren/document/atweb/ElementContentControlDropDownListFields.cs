/*
 * Same fields as the combo box holder; it declares nothing new.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

namespace net.obteren.document.atweb
{
	public class ElementContentControlDropDownListFields : ElementContentControlComboBoxFields
	{
	}
}
