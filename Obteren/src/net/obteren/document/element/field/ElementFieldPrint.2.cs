using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

using net.obteren.util.xml ;
using net.obteren.document.atweb;

using IKVM.Attributes;
using ikvm.@internal;
using IKVM.Runtime;

using net.obteren.document.element;
using net.obteren.document.element.field;
using net.obteren.util;
using net.obteren.xmlreport.data;
using System.Runtime.Serialization;
using Exception=System.Exception;
using String=System.String;

namespace net.obteren.document.element.field
{
	/// <summary>
	/// This contains an element field, a piece of text in the document that is extracted from the documents properties and is
	/// expanded dynamically in the output based the fields rules. This particular class contains the text of a print field.
	/// </summary>
	[Serializable]
	public class ElementFieldPrint : ElementFieldText 
	{
		/// <summary>
		/// A print field adds no state of its own, so copying is left entirely to ElementFieldText.
		/// </summary>
		[LineNumberTable(new byte[] { 1, 106 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ElementFieldPrint(ElementFieldPrint src, int copyMode)
			: base(src, copyMode)
		{
		}
		/// <summary>
		/// Duplicates this object, with the new one having the same state.
		/// "Not"Element.CopyAll|For a full explanation see Element.duplicate.
		///
		/// @param copyProps "Not"Element.CopyAll|if only the properties, not the element body, should be return.
		/// @param copyBody "Not"Element.CopyAll|if only the element body, not the peroperties, should be return.
		/// </summary>
		[LineNumberTable((ushort)64)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ElementFieldPrint duplicate(int copyProps, int copyBody)
		{
			// Only copyBody reaches the copy constructor; copyProps is not used here. Note that
			// ElementFieldText.duplicate asserts copyBody is zero, but this override does not.
			return new ElementFieldPrint(this, copyBody);
		}
		/// <summary>
		/// Returns the copy typed as Element for callers that only hold the base type.
		/// </summary>
		[LineNumberTable(23)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
        [EditorBrowsable(EditorBrowsableState.Never)]
		public override Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
		{
			return this.duplicate(i1, i2);
		}
		[HideFromJava]
        protected ElementFieldPrint(SerializationInfo _param1, StreamingContext _param2)
            : base(_param1, _param2)
        {
        }
    }
}
