/*
 * Defines two paragraph elements: ElementParaCopy, built either from an existing ElementPara or
 * from a fields object, and ElementParaEnd, which marks the close of a paragraph and holds a
 * reference to the ElementPara that opened it. getPara and getStartElement both return that
 * reference. An end marker's copies share the same paragraph instance rather than cloning it.
 * Equality between end markers ignores which paragraph they belong to.
 */
using net.obteren.document.atweb;

namespace net.obteren.document.element {
	[System.Serializable]
	[IKVM.Attributes.Implements(new string[] { "net.windward.document.element.IElementCopy" })]
	public class ElementParaCopy : ElementPara, IElementCopy {
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public static void __clinit() {
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] { 159, 166, 107 })]
		public ElementParaCopy(ElementPara src) : base(src, 1, 1) {
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] { 159, 170, 105 })]
		public ElementParaCopy(ElementParaCopyFields fields) : base(fields) {
		}
		
		[IKVM.Attributes.HideFromJava]
		static ElementParaCopy() {
			// Runs ElementPara's static setup before this type is used, since this class's own
			// __clinit does nothing.
			ElementPara.__clinit();
		}
		
		[IKVM.Attributes.HideFromJava]
		protected ElementParaCopy(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {
		}
	}
	
	[System.Serializable]
	public partial class ElementParaEnd : ElementPsuedoEnd {
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] { 159, 172, 104, 103 })]
		public ElementParaEnd(ElementPara para) {
			// Stored without a null check, so an end marker may have no paragraph; toString prints
			// "null" in that case.
			this.para = para;
		}
		
		public virtual ElementPara getPara() {
			return para;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] { 159, 182, 105, 108 })]
		public ElementParaEnd(ElementParaEnd src) : base((Element)src) {
			// The copy points at the same ElementPara instance as src.
			para = src.para;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(85)]
		public virtual ElementParaEnd duplicate(int copyProps, int copyBody) {
			// copyProps and copyBody are ignored, so every duplicate is the same kind of copy made
			// by the copy constructor.
			return new ElementParaEnd(this);
		}
		
		public override Element getStartElement() {
			// Returns the same object as getPara, typed as Element for callers that work through
			// the base class.
			return para;
		}
		
		[IKVM.Attributes.LineNumberTable(73)]
		public override bool equals(object obj) {
			// True for any ElementParaEnd, even one tied to a different paragraph, and false for
			// null because the is test fails on null.
			return obj is ElementParaEnd;
		}
		
		public override int getType() {
			return 35;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(103)]
		public override string toString() {
			// For example, a paragraph whose reference id is 7 gives "ElementParaEnd: 7", and a
			// missing paragraph gives "ElementParaEnd: null".
			return new java.lang.StringBuilder().append("ElementParaEnd: ").append((object)para != null ? new java.lang.StringBuilder().append("").append(para.getReferenceId()).toString() : "null").toString();
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] { 57, 105, 116 })]
		public ElementParaEnd(ElementParaEndFields fields) : base(fields) {
			// para is set only when the fields object supplies one, so a null there leaves the
			// field unassigned.
			if ((object)fields.para != null) {
				para = fields.para;
			}
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Bridge | IKVM.Attributes.Modifiers.Synthetic)]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[IKVM.Attributes.LineNumberTable(21)]
		public override Element __nc300ce21ddeb9bdf232e1829(int copyProps, int copyBody) {
			// Forwards to duplicate, so a call made through the Element-typed method still returns
			// an ElementParaEnd.
			return duplicate(copyProps, copyBody);
		}
		
		[IKVM.Attributes.HideFromJava]
		protected ElementParaEnd(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {
		}
	}
}
