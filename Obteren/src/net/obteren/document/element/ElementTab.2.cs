/*
 * Holds a tab element: the tab stop it goes to, the width it advances in twips, whether it is
 * absolute, what it is relative to, and the x position that layout later sets with setXPos. New
 * tabs start from the defaults, from a TabAttributes stop or as a copy of another tab, and
 * duplicate and its Element-typed forwarder both go through the copy constructor. Equality and
 * hashing cover the stop, width and flags but not xPos, and scale adjusts xPos and width after the
 * base class has scaled its own state.
 */
namespace net.obteren.document.element {
	
	[System.Serializable]
	public partial class ElementTab : net.obteren.document.element.Element {
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] {22, 105, 108, 108, 108, 108})]
        public ElementTab(net.obteren.document.element.ElementTab src)
			 : base((net.obteren.document.element.Element) src) {
			// Copies only the stop, width and flags; xPos keeps its default, so a copy needs a
			// fresh layout pass before getXPos means anything.
			attributes = src.attributes;
			width = src.width;
			absolute = src.absolute;
			relativeTo = src.relativeTo;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(88)]
        public virtual net.obteren.document.element.ElementTab duplicate(int copyProps, int copyBody) {
			// Both arguments are ignored, so every copy is the same full copy of this tab.
			return new global::net.obteren.document.element.ElementTab(this);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] {159, 190, 136, 103, 107, 104})]
        public ElementTab() {
			attributes = null;
			// 720 twips is half an inch, the width used when there is no explicit stop.
			width = 720;
			relativeTo = 'm';
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] {10, 136, 103, 108, 104})]
        public ElementTab(net.obteren.document.element.TabAttributes tab) {
			attributes = tab;
			// The width is taken from the stop's position, so tab must not be null here.
			width = tab.getPosition();
			relativeTo = 'm';
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] {52, 104, 130, 135, 127, 6, 130, 110, 130, 110, 130, 110, 130})]
        public override bool equals(object obj) {
			// This also returns false for null, since the is test fails on null.
			if (!(obj is net.obteren.document.element.ElementTab)) {
				return false;
			}
			var other = (net.obteren.document.element.ElementTab) obj;
			// Two null stops count as equal; a non-null stop is compared with its own equals.
			if (other.attributes == null ? attributes != null : !other.attributes.equals(attributes)) {
				return false;
			}
			if (other.width != this.width) {
				return false;
			}
			if (other.absolute != this.absolute) {
				return false;
			}
			if (other.relativeTo != this.relativeTo) {
				return false;
			}
			// xPos is left out, so two tabs laid out at different positions can still be equal.
			return true;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(131)]
        public override int hashCode() {
			// Matches equals, because it only uses fields that equals compares. For example, width
			// 720, relativeTo 'm' (char code 109) and no stop give 720 ^ 109 = 701.
			return width ^ (int) relativeTo ^ (attributes != null ? attributes.hashCode() : 0);
		}
		
		public override int getType() {
			return 8;
		}
		
		public virtual net.obteren.document.element.TabAttributes getAttributes() {
			return attributes;
		}
		
		public virtual void setAttributes(net.obteren.document.element.TabAttributes attributes) {
			this.attributes = attributes;
		}
		
		public virtual void setXPos(int twips) {
			xPos = twips;
		}
		
		public virtual int getXPos() {
			return xPos;
		}
		
		public virtual void setWidth(int twips) {
			width = twips;
		}
		
		public virtual int getWidth() {
			return width;
		}
		
		public virtual bool isAbsolute() {
			return absolute;
		}
		
		public virtual void setAbsolute(bool absolute) {
			var flag = (absolute ? 1 : 0);
            // Gives the same result as storing absolute directly.
            this.absolute = flag != 0;
		}
		
		public virtual char getRelativeTo() {
			return relativeTo;
		}
		
		public virtual void setRelativeTo(char relativeTo) {
			var code = (int) relativeTo;
            // Going through an int leaves the char value unchanged.
            this.relativeTo = (char) code;
		}
		
		public override string queryableName() {
			return "tab";
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(241)]
        public override string toString() {
			// A null stop shows as "null", because the Java StringBuilder appends null that way.
			return (new global::java.lang.StringBuilder()).append("tab{x:").append(xPos).append(",w:").append(width).append(",").append(attributes).append('}').toString();
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] {160, 139, 105, 116, 115})]
        public override void scale(net.obteren.document.element.ElementSection section, double pct) {
			// The base class is scaled first, then this tab's own xPos and width.
			base.scale(section, pct);
			xPos = scaleX(section, xPos, pct);
			width = scaleWidth(width, pct);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Bridge | IKVM.Attributes.Modifiers.Synthetic)]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)][IKVM.Attributes.LineNumberTable(23)]
        public virtual net.obteren.document.element.Element __nc300ce21ddeb9bdf232e1829(int i1, int i2) {
			// Lets callers that only hold an Element get a copy of this tab.
			return (net.obteren.document.element.Element) this.duplicate(i1, i2);
		}
		
		/// <summary>
		/// Only passes the serialized data to the base constructor and sets none of this class's
		/// fields itself.
		/// </summary>
		[IKVM.Attributes.HideFromJava]
		protected ElementTab(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			 : base(info, context) {
			
		}
	}
}
