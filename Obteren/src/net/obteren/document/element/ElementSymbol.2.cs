/*
 * Wraps an integer symbol code with a display flag as a displayable element. Its text comes from
 * the code alone, and copies are built by the copy constructor, which both duplicate methods
 * reach.
 */
namespace net.obteren.document.element {
	
	[System.Serializable]
	public partial class ElementSymbol : net.obteren.document.element.ElementDisplay {
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] {159, 189, 105, 108})]
        public ElementSymbol(net.obteren.document.element.ElementSymbol src)
			 : base((net.obteren.document.element.ElementDisplay) src) {
			// The base copy runs first; only the symbol is then copied here.
			symbol = src.symbol;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(101)]
        public virtual net.obteren.document.element.ElementSymbol duplicate(int copyProps, int copyBody) {
			// Both arguments are ignored, so every call gives the same full copy.
			return new global::net.obteren.document.element.ElementSymbol(this);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] {159, 179, 104, 103})]
        public ElementSymbol(int symbol) {
            this.symbol = symbol;
		}
		
		public virtual int getSymbol() {
			return symbol;
		}
		
		public virtual bool isDisplay() {
			return display;
		}
		
		public virtual void setDisplay(bool display) {
			var flag = (display ? 1 : 0);
            this.display = flag != 0;
		}
		
		public virtual void setSymbol(int symbol) {
			this.symbol = symbol;
		}
		
		public override string getText() {
			// Only code 2 has text; for example symbol 5 falls through and gives an empty string.
			switch (symbol) {

				case 2:
				{
					return "-";
				}
			}
			return "";
		}
		
		public override int getType() {
			return 0x37;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Bridge | IKVM.Attributes.Modifiers.Synthetic)]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)][IKVM.Attributes.LineNumberTable(16)]
        public override net.obteren.document.element.Element __nc300ce21ddeb9bdf232e1829(int i1, int i2) {
			// Forwards to duplicate so a caller holding an Element still gets an ElementSymbol
			// copy.
			return (net.obteren.document.element.Element) this.duplicate(i1, i2);
		}
		
		/// <summary>
		/// Hands the serialization data to the base class and sets no field itself.
		/// </summary>
		[IKVM.Attributes.HideFromJava]
		protected ElementSymbol(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			 : base(info, context) {
			
		}
	}
}
