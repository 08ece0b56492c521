/*
 * Subclass of ElementContentControlFields that declares no fields of its own.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

namespace net.obteren.document.atweb
{
	public class ElementContentControlFormFields : ElementContentControlFields
	{
	}
}
