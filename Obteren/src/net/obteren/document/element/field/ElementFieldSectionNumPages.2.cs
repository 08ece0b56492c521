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
	/// <summary>This returns the number of pages in a section.
	/// </summary>
	[Serializable]
	public class ElementFieldSectionNumPages : ElementFieldNumber 
	{
        /// <summary>
        /// Empty static method. Calling it has no effect beyond making sure the class is loaded.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
		public static void __clinit()
		{
		}

		/// <summary>
		/// This field has no state of its own; ElementFieldNumber copies everything.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 186, 106 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ElementFieldSectionNumPages(ElementFieldSectionNumPages src, int copyMode)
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
		[LineNumberTable((ushort)56)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ElementFieldSectionNumPages duplicate(int copyProps, int copyBody)
		{
			// Only copyBody is passed on; copyProps does not change the copy.
			return new ElementFieldSectionNumPages(this, copyBody);
		}

		/// <summary>This is where a dynamic field sets it's value. It defines the value the first time it's set. On
		/// subsequent calls, the doc is fully formatted and it should just be setting fix variables. If it has to call other
		/// methods (e.g. calc another fields value) it should either do that the first time (all fields data should be fully
		/// populated the first time) or should, for each element it is calculated with, have a value for the element_state.
		/// element_state is a map with element keys and values that the element uses to track its state. element_state
		/// belongs to the field, so grouping works.
		///
		/// Anything that may be changed under the same element must be tracked in element_state. No writes should be done
		/// if this instance != targetElement.
		/// </summary>
		[LineNumberTable(new byte[] { 18, 121 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void setResult(FieldData fd, ElementChar chr)
		{
			// Uses the page count of the current section, formatted by the inherited number
			// format. fd.getSection() must return a section by the time this is called.
			setResultText(formatNumber(fd.getSection().getNumPages()));
		}

		[LineNumberTable((ushort)78)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string toString()
		{
			return new global::java.lang.StringBuilder().append("field-numpages{").append(base.toString()).append("}").toString();
		}

		[LineNumberTable(new byte[] { 32, 105 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ElementFieldSectionNumPages(ElementFieldSectionNumPagesFields fields) : base(fields)
		{
		}
		[LineNumberTable(23)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
        [EditorBrowsable(EditorBrowsableState.Never)]
		public virtual Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
		{
			return this.duplicate(i1, i2);
		}
        /// <summary>
        /// Calls ElementFieldNumber.__clinit whenever this class is initialised, so that class is
        /// always set up first.
        /// </summary>
        [HideFromJava]
		static ElementFieldSectionNumPages()
		{
			ElementFieldNumber.__clinit();
		}
		[HideFromJava]
        protected ElementFieldSectionNumPages(SerializationInfo _param1, StreamingContext _param2)
            : base(_param1, _param2)
        {
        }
    }
}
