using System;
using System.Runtime.Serialization;
using net.obteren.document.atweb;
namespace net.obteren.document.element
{
	/// <summary> An element representing a symbol.
	/// </summary>
	[Serializable]
public partial class ElementSymbol:ElementDisplay
	{
	internal bool display;
	internal int symbol;

		
		/// <summary> Get the type of symbol being used (see content.dataitem.ElementSymbolFields.setSymbol for a
		/// list of symbol types.
		/// </summary>
		/// <returns> the index into symbols of what symbol is stored.
		/// </returns>
		public virtual int getSymbol()
		{
			return symbol;
		}
		
		public virtual net.obteren.document.element.Element duplicateElement(int i1, int i2)
		{
			return duplicate(i1, i2);
		}
		
		/// <returns> true if symbol is displayed (TRUE) or hidden (FALSE).
		/// </returns>
		public virtual bool isDisplay()
		{
			return display;
		}
		
		/// <summary>
		/// The copyProps and copyBody arguments are ignored, so this always returns a full copy.
		/// </summary>
		public virtual ElementSymbol duplicate(int copyProps, int copyBody)
		{
			return new ElementSymbol(this);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Bridge)]
		public override global::net.obteren.document.element.Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
		{
			return duplicate(i1, i2);
		}
		
		public ElementSymbol(ElementSymbol src) : base(src)
		{
			
			// Only the symbol index is copied here. The display flag is copied only if the base
			// copy constructor carries it, and this code does not show that.
			this.symbol = src.symbol;
		}
		
        protected ElementSymbol(SerializationInfo a, StreamingContext b) : base(a, b)
        {
        }
		
		/// <summary> Construct an element specifying the symbol to use.
		/// </summary>
		/// <param name="symbol">the index into symbols of what symbol to store.
		/// </param>
		public ElementSymbol(int symbol)
		{
			
			this.symbol = symbol;
		}
		
		/// <summary> Set the type of symbol being used (see content.dataitem.ElementSymbolFields.setSymbol for a
		/// list of symbol types.
		/// </summary>
		/// <param name="symbol">the index into symbols of what symbol to store.
		/// </param>
		public virtual void  setSymbol(int symbol)
		{
			this.symbol = symbol;
		}
		/// <summary>
		/// A hidden symbol keeps its symbol index. Only the flag returned by isDisplay changes.
		/// </summary>
		public virtual void  setDisplay(bool display)
		{
			this.display = display;
		}
		/// <summary> Return the text to be used for this element.<br>
		/// This is a virtual text field - empty if Element not based on a character.
		/// </summary>
		/// <returns> the text for this element.
		/// </returns>
		public override System.String getText()
		{
			// Only symbol 2 produces visible text, a single dash. Every other symbol index gives
			// an empty string.
			if (symbol == 2)
				return "-";
			else
				return "";
		}
		/// <summary> Calculate the type number for this Element.
		/// </summary>
		/// <returns> the Element type (Element.ELEMENTTYPE_SYMBOL).
		/// </returns>
		public override int getType()
		{
			return TYPE_SYMBOL;
		}
		
		public ElementSymbol(net.obteren.document.atweb.ElementSymbolFields fields):base(fields)
		{
			
			// Fields left null keep the defaults from field initialisation. A partial field set
			// only overrides what it actually holds.
			if (null != fields.symbol)
				symbol = fields.symbol.intValue();
			if (null != fields.display)
				display = fields.display.booleanValue();
		}
	}
}
