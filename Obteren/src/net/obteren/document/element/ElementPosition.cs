using System;

namespace net.obteren.document.element
{
	[Serializable]
	public abstract class ElementPosition : Element
	{
		//////////////////////////////////////////////////////////////////////
		// ATTRIBUTES
		/// <summary>The X position of this element.</summary>
		protected internal int xPos;

		/// <summary>The Y position of this element.</summary>
		protected internal int yPos;

		//////////////////////////////////////////////////////////////////////
		// PUBLIC ACCESS METHODS
		/// <summary>
		/// Returns if the other element points to the same place and has the same X &amp; Y pos.
		/// </summary>
		/// <remarks>
		/// Returns if the other element points to the same place and has the same X &amp; Y pos.
		/// </remarks>
		public override bool equals(object obj)
		{
			// Equality looks only at X and Y, so two different element types at the same position
			// compare equal, including an element and one of its subclasses.
			if (!(obj is net.obteren.document.element.ElementPosition))
				return false;
			if (((net.obteren.document.element.ElementPosition)obj).xPos != xPos)
				return false;
			if (((net.obteren.document.element.ElementPosition)obj).yPos != yPos)
				return false;
			// Nothing from the base element is compared, and hashCode uses the same two fields, so
			// equal objects always hash alike.
			return true;
		}

		/// <summary>Returns the Y position of this element.</summary>
		/// <remarks>Returns the Y position of this element.</remarks>
		public virtual int getYPos()
		{
			return yPos;
		}

		/// <summary>Returns the X position of this element.</summary>
		/// <remarks>Returns the X position of this element.</remarks>
		public virtual int getXPos()
		{
			return xPos;
		}

		/// <summary>Sets the X position of this element.</summary>
		/// <remarks>Sets the X position of this element.</remarks>
		public virtual void setXPos(int pos)
		{
			xPos = pos;
		}

		/// <summary>Sets the Y position of this element.</summary>
		/// <remarks>Sets the Y position of this element.</remarks>
		public virtual void setYPos(int pos)
		{
			yPos = pos;
		}

		//////////////////////////////////////////////////////////////////////
		// PROTECTED METHODS
		/// <summary>
		/// Called by constructors when a complete new object is created (no source
		/// object to base it on).
		/// </summary>
		/// <remarks>
		/// Called by constructors when a complete new object is created (no source
		/// object to base it on).
		/// </remarks>
		protected internal ElementPosition()
		{
			// Every new element starts at the origin (0,0) until a position is set.
			xPos = 0;
			yPos = 0;
		}

		/// <summary>Called by constructors when duping an existing object.</summary>
		/// <remarks>Called by constructors when duping an existing object.</remarks>
		protected internal ElementPosition(net.obteren.document.element.ElementPosition src
			) : base(src)
		{
			// The base copy runs first, then the position is copied, so a duplicate sits at the
			// same place as its source.
			xPos = src.xPos;
			yPos = src.yPos;
		}

		protected internal ElementPosition(net.obteren.document.atweb.ElementPositionFields fields) : base(fields)
		{
			if (fields.xPos != null)
				xPos = fields.xPos.intValue();
			if (fields.yPos != null)
				yPos = fields.yPos.intValue();
		}

		protected ElementPosition(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}

		/// <summary>hashes the position.</summary>
		/// <remarks>hashes the position.</remarks>
		public override int hashCode()
		{
			// XOR makes mirrored positions collide: (3,5) and (5,3) both hash to 6, and any (n,n)
			// hashes to 0.
			return xPos ^ yPos;
		}

		/// <summary>
		/// Copies info from the specified source row.
		/// <p>
		/// The following member variables are copied from the source:<br>
		/// xPos, yPos
		/// </summary>
		/// <remarks>
		/// Copies info from the specified source row.
		/// <p>
		/// The following member variables are copied from the source:<br>
		/// xPos, yPos
		/// </remarks>
		public virtual void assign(net.obteren.document.element.ElementPosition src)
		{
			// Only the position is copied here; the source must not be null.
			xPos = src.xPos;
			yPos = src.yPos;
		}

		/// <summary>Returns the X &amp; Y Position.</summary>
		/// <remarks>Returns the X &amp; Y Position.</remarks>
		public override string toString()
		{
			// Gives "x,y" with no spaces, for example "120,45".
			return new java.lang.StringBuilder().append(xPos).append(",").append(yPos).toString();
		}

		/// <summary>
		/// Processes a scaling request (for when printing bitmaps, all elements must be scaled
		/// to the pixel resolution of the bitmap).
		/// </summary>
		/// <remarks>
		/// Processes a scaling request (for when printing bitmaps, all elements must be scaled
		/// to the pixel resolution of the bitmap).
		/// </remarks>
		/// <param name="section">the section being scaled.</param>
		/// <param name="pct">the section.</param>
		/// <exception cref="ObriTro.ReportException">if error scaling element.</exception>
		public override void scale(net.obteren.document.element.ElementSection section, double
			 pct)
		{
			// The base scale runs before the position is changed, and X and Y go through separate
			// scaleX and scaleY calls on the current values, so each call scales the position once
			// more.
			base.scale(section, pct);
			setXPos(net.obteren.document.element.Element.scaleX(section, getXPos(), pct));
			setYPos(net.obteren.document.element.Element.scaleY(section, getYPos(), pct));
		}
	}
}
