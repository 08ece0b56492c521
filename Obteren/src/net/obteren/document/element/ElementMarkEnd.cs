/*
 * Marks the end of a bookmark by holding a reference to the ElementMark that opened it. A copy
 * shares that same mark object rather than cloning it, so renaming the mark is seen by every end
 * that points to it. isMatch pairs an end with a start by name alone, while equals and hashCode
 * delegate to the mark and so also take its text into account.
 */
namespace net.obteren.document.element {
	[System.Serializable]
	public partial class ElementMarkEnd : net.obteren.document.element.Element {
		/// <summary>
		/// Must be set before isMatch, equals or hashCode is called, because all three dereference
		/// it.
		/// </summary>
		internal net.obteren.document.element.ElementMark mark;

		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 
		159, 183, 105, 108
		})]
		public ElementMarkEnd(net.obteren.document.element.ElementMarkEnd src) : base(src) {
			mark = @src.mark;
		}
		
		/// <summary>
		/// Ignores both flags; the new end refers to the same mark instance as this one.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable((ushort)54)]
		public virtual net.obteren.document.element.ElementMarkEnd duplicate(int copyProps, int copyBody) {
			return new net.obteren.document.element.ElementMarkEnd(this);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 
		159, 172, 136, 103
		})]
		public ElementMarkEnd(net.obteren.document.element.ElementMark start) : base() {
			mark = start;
		}
		
		/// <summary>
		/// Example: an end for a mark named 'Intro' with text 'a' matches a start named 'Intro'
		/// with text 'b', even though ends built on those two marks are not equal. The argument
		/// must be non-null.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable((ushort)63)]
		public virtual bool isMatch(net.obteren.document.element.ElementMark mark) {
			return this.mark.getName().Equals(mark.getName());
		}
		
		public virtual net.obteren.document.element.ElementMark getMark() {
			return mark;
		}
		
		public virtual void setMark(net.obteren.document.element.ElementMark mark) {
			this.mark = mark;
		}
		
		/// <summary>
		/// Calls ElementMark.equals on the other end's mark, so two ends are equal only when their
		/// marks share both name and text.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable((ushort)96)]
		public override bool equals(object obj) {
			return obj is net.obteren.document.element.ElementMarkEnd && ((net.obteren.document.element.ElementMarkEnd)obj).mark.equals(mark);
		}
		
		/// <summary>
		/// Uses the mark's hash, so ends that are equal by equals hash alike.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable((ushort)108)]
		public override int hashCode() {
			return mark.hashCode();
		}
		
		public override int getType() {
			return TYPE_MARK_END;
		}
		
		/// <summary>
		/// Returns the same fixed text for every end; it does not include the mark's name.
		/// </summary>
		public override string toString() {
			return "{mark-end}";
		}
		
		/// <summary>
		/// Forwards to duplicate, so callers holding a base Element get a typed ElementMarkEnd
		/// copy.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[global::IKVM.Attributes.LineNumberTable((ushort)21)]
		public override net.obteren.document.element.Element __nc300ce21ddeb9bdf232e1829(int i1, int i2) {
			return duplicate(i1, i2);
		}
		
		[global::IKVM.Attributes.HideFromJava]
		protected ElementMarkEnd(System.Runtime.Serialization.SerializationInfo gINFO, System.Runtime.Serialization.StreamingContext gCONTEXT) : base(gINFO, gCONTEXT) {
		}
	}
}
