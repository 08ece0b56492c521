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
using System.Runtime.Serialization;
using Exception=System.Exception;
using String=System.String;

namespace net.obteren.document.element.field
{
	/// <summary>
	/// This contains an element field, a piece of text in the document that is extracted from the documents
	/// properties and is expanded dynamically in the output based the fields rules. This particular class
	/// contains text for the subject of the document in the summary portion of the document properties.
	/// </summary>
	[Serializable]
	public class ElementFieldSubject : ElementFieldText 
	{
		/// <summary>
		/// Creates the field showing the given text.
		/// </summary>
		public ElementFieldSubject(bool isSimple, ElementChar charField, string instrText, ListBody body, string text)
			: base(isSimple, charField, instrText, body, text)
		{
		}

		/// <summary>
		/// The subject adds no state of its own; the text and format are copied by
		/// ElementFieldText.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 179, 106 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ElementFieldSubject(ElementFieldSubject src, int copyMode)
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
		[LineNumberTable((ushort)49)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ElementFieldSubject duplicate(int copyProps, int copyBody)
		{
			// Only copyBody is passed on; copyProps does not change the copy.
			return new ElementFieldSubject(this, copyBody);
		}

		/// <summary>
		/// All stored settings are read by ElementFieldText.
		/// </summary>
		[LineNumberTable(new byte[] { 3, 105 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ElementFieldSubject(ElementFieldSubjectFields fields) : base(fields)
		{
		}
		/// <summary>
		/// Returns the copy typed as Element for callers that only hold the base type.
		/// </summary>
		[LineNumberTable(11)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
        [EditorBrowsable(EditorBrowsableState.Never)]
		public override Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
		{
			return this.duplicate(i1, i2);
		}
		[HideFromJava]
        protected ElementFieldSubject(SerializationInfo _param1, StreamingContext _param2)
            : base(_param1, _param2)
        {
        }
    }
}
