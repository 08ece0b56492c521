using System;
using System.Runtime.Serialization;
using net.obteren.document.atweb;
namespace net.obteren.document.element
{
	[Serializable]
public partial class ElementTab:Element
	{
	internal bool absolute;
	internal char relativeTo;
	internal int width;
	// The tab stop this tab goes to (null for a default stop), and where layout put it.
	internal TabAttributes attributes;
	internal int xPos;

		public ElementTab(ElementTab src) : base(src)
		{
			
			// The attributes object is shared with src, not cloned. Changing it through one tab is
			// visible through the other.
			this.attributes = src.attributes;
			this.width = src.width;
			// xPos is not copied, so the copy starts with the default xPos until layout sets it.
			this.absolute = src.absolute;
			this.relativeTo = src.relativeTo;
		}
		
		public virtual ElementTab duplicate(int copyProps, int copyBody)
		{
			return new ElementTab(this);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Bridge)]
		public override global::net.obteren.document.element.Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
		{
			return duplicate(i1, i2);
		}

		public ElementTab()
		{
			// Tag attributes
			attributes = null; // TabAttributes
			
			// The width of active characters to advance (default of 720 is normal
			// tab size).
			width = 720;
			
			// absolute is left at its default of false, and width uses the 720-twip default.
			relativeTo = 'm';
		}
		public ElementTab(TabAttributes tab)
		{
			// Tag attributes
			attributes = tab; // TabAttributes
			
			// The width of active characters to advance (default of 720 is normal
			// tab size).
			width = tab.getPosition();
			
			relativeTo = 'm';
		}
		
		/// <returns> true if object is "equal to" the contained Element (with object
		/// being boxed before comparison).
		/// </returns>
		public override bool equals(object obj)
		{
			if (!(obj is ElementTab))
				return false;
			ElementTab tab = (ElementTab) obj;
			// When both sides have null attributes they count as a match. When only one side is
			// null they do not.
			if (tab.attributes == null)
			{
				if (attributes != null)
					return false;
			}
			else if (!tab.attributes.equals(attributes))
				return false;
			// xPos is not compared, so two tabs at different page positions with the same settings
			// are equal.
			if (tab.width != this.width)
				return false;
			if (tab.absolute != absolute)
				return false;
			if (tab.relativeTo != relativeTo)
				return false;
			
			return true;
		}

		/// <returns> a hash code for this object
		/// </returns>
		public override int hashCode()
		{
			// absolute and xPos are left out of the hash. Tabs that differ only in those values
			// still hash alike, which stays consistent with equals. The char relativeTo widens to
			// its code point before the XOR.
			return width ^ relativeTo ^ ((attributes != null)?attributes.hashCode():0);
		}

		/// <returns> the Element type (used by Element.getType()).
		/// </returns>
		public override int getType()
		{
			return TYPE_TAB;
		}

		/// <returns> the tab attributes, or null if these are stored in character attributes.
		/// </returns>
		public virtual TabAttributes getAttributes()
		{
			return attributes;
		}
		
		/// <summary> Only used internally.
		/// 
		/// </summary>
		/// <param name="attributes">null if these are stored in character attributes.
		/// </param>
		public virtual void  setAttributes(TabAttributes attributes)
		{
			this.attributes = attributes;
		}
		
		/// <summary> Only used internally.
		/// 
		/// </summary>
		/// <param name="twips">the x position to use for this tab.
		/// </param>
		public virtual void  setXPos(int twips)
		{
			this.xPos = twips;
		}
		
		/// <summary> Get the absolute position relative to the left side of the page.
		/// 
		/// </summary>
		/// <returns> the position (in twips).
		/// </returns>
		public virtual int getXPos()
		{
			return xPos;
		}
		
		/// <summary> Only used internally.
		/// 
		/// </summary>
		/// <param name="twips">the width to use for this tab.
		/// </param>
		public virtual void  setWidth(int twips)
		{
			this.width = twips;
		}
		
		/// <summary> Get the width of this tab.
		/// 
		/// </summary>
		/// <returns> the width (in twips).
		/// </returns>
		public virtual int getWidth()
		{
			return width;
		}

		public virtual bool isAbsolute()
		{
			return absolute;
		}
		
		public virtual void  setAbsolute(bool absolute)
		{
			this.absolute = absolute;
		}
		
		/// <returns> the value of relativeTo.
		/// </returns>
		public virtual char getRelativeTo()
		{
			return relativeTo;
		}
		
		/// <summary> Only used internally.
		/// 
		/// </summary>
		/// <param name="relativeTo">the value to use for relativeTo.
		/// </param>
		public virtual void  setRelativeTo(char relativeTo)
		{
			this.relativeTo = relativeTo;
		}

		/// <summary> Returns the queryable name of this element, or NULL if this tag cannot be queried.
		/// </summary>
		/// <returns> the queryable name (inparticular, PARAGRAPH returns "p").
		/// </returns>
		public override System.String queryableName()
		{
			return "tab";
		}
		
		/// <returns> a string representation of the object.
		/// </returns>
		public override System.String toString()
		{
			return "tab{x:" + xPos + ",w:" + width + "," + (attributes == null ? "null" : attributes.ToString()) + '}';
		}

		/// <summary> Scale all of the metrics and recalc the extents after all things like font size and margins
		/// have been adusted. If pct is 200, double the size. If pct is 150, increase by 50 percent.
		/// </summary>
		/// <pre> super.scale() must be called to scale any super classes that need it.
		/// </pre>
		/// <param name="pct">the scaling as a percent.
		/// 
		/// </param>
		/// <seealso cref="ElementContainer.scale(double)">
		/// 
		/// </seealso>
		public override void  scale(ElementSection section, double pct)
		{
			base.scale(section, (double) pct);
			
			// xPos is scaled through the section, while width is scaled on its own. The base scale
			// runs first so that inherited metrics are adjusted before these ones. For example, at
			// pct 150 a 720-twip width is meant to become 1080.
			xPos = Element.scaleX(section, xPos, (double) pct);
			width = Element.scaleWidth(width, (double) pct);
		}
		public ElementTab(net.obteren.document.atweb.ElementTabFields fields):base(fields)
		{
			
			// Each value is taken from fields only when it is present. Otherwise the field
			// initialiser value stays.
			if (null != fields.width)
				width = fields.width.intValue();
			if (null != fields.absolute)
				absolute = fields.absolute.booleanValue();
			if (null != fields.relativeTo)
				relativeTo = fields.relativeTo.charValue();
			
            // This runs on every construction from fields, after all values have been applied.
            net.obteren.env.TRAP.trap();
		}
		
		public virtual net.obteren.document.element.Element duplicateElement(int i1, int i2)
		{
			return duplicate(i1, i2);
		}
		
        protected ElementTab(SerializationInfo a, StreamingContext b) : base(a, b)
        {
        }

	}
}
