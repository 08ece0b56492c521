/*
 * An element that holds a document's DocHeader and its body as a ListBody.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

namespace net.obteren.document.atweb
{
	public class DocumentFields : ElementFields
	{
		public DocHeader hdr;
		public ListBody body;
	}
}
