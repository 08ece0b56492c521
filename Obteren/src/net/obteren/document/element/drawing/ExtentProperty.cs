#pragma warning disable 1522, 109, 1591
using System;

namespace net.obteren.document.element.drawing
{
	/// <summary>
	/// Represents the width and height of an object.<br/>
	/// Hashcode, equals and clone done.<br/>
	/// </summary>
	
	[Serializable]	public class ExtentProperty : java.lang.Object
	{
		/// <summary>
		/// Null marks a dimension as not set; isWidthSet and isHeightSet depend on this rather than
		/// on zero.
		/// </summary>
		private java.lang.Integer       width;
		private java.lang.Integer       height;
		public ExtentProperty(
			java.lang.Integer    width,
			java.lang.Integer    height
		)
		{
			this.width   = width;
			this.height  = height;
		}
		
		/// <summary>
		/// Clear the width and height.
		/// </summary>
		/// 
		public ExtentProperty()
		{
			// Both null, so isSet returns false and both getters return 0.
			width   = null;
			height  = null;
		}
		
		/// <summary>
		/// Create a copy of src.
		/// </summary>
		/// <param name="src">Source Property</param>
		/// 
		public ExtentProperty(ExtentProperty src)
		{
			width   = src.width;
			height  = src.height;
		}
		
		/// <summary>
		/// Gets the overridden width (in twips).
		/// <br/>
		/// This may not exist and if so 0 will be returned.
		/// </summary>
		/// <returns>
		/// Overridden width in twips.
		/// </returns>
		/// 
		public virtual int getWidth()
		{
			return get(width);
		}

		/// <summary>
		/// Gets the overridden height (in twips).
		/// <br/>
		/// This may not exist and if so 0 will be returned.
		/// </summary>
		/// <returns>
		/// Overridden height in twips.
		/// </returns>
		/// 
		public virtual int getHeight()
		{
			return get(height);
		}
		
		/// <summary>
		/// Maps an unset dimension to 0, so a caller cannot tell an explicit 0 from an unset value
		/// without the isSet checks.
		/// </summary>
		private int get(java.lang.Integer value)
		{
			return ((object)value == null ? 0 : value.intValue());
		}
		
		/// <summary>
		/// Each non-null argument replaces that dimension; a null argument keeps the current one.
		/// For example, width 1440 and null height on a copy with height 720 gives width 1440 and
		/// height 720.
		/// </summary>
		public virtual ExtentProperty dupWithOverrides(
			java.lang.Integer    width,
			java.lang.Integer    height
		)
		{
			// The original is left unchanged; a new property is always returned.
			return new ExtentProperty(
			    (object)width  == null ? this.width  : width,
			    (object)height == null ? this.height : height
			);
		}
		
		public virtual bool isSet()
		{
			return (object)width != null || (object)height != null;
		}
		
		public virtual bool isWidthSet()
		{
			return (object)width != null;
		}
		
		public virtual bool isHeightSet()
		{
			return (object)height != null;
		}
		
		/// <summary>
		/// Compares the boxed values, so an unset dimension equals only another unset one, never an
		/// explicit 0.
		/// </summary>
		public override bool equals(object o)
		{
			if ((object)this == o)
			    return true;
			// Exact type match, so a subclass instance never equals a base instance even with the
			// same sizes.
			if (o == null || GetType() != o.GetType())
			    return false;
			
			ExtentProperty that = (ExtentProperty) o;
			
			return new org.apache.commons.lang3.builder.EqualsBuilder()
			               .append((object)width,  (object)that.width )
			               .append((object)height, (object)that.height)
			               .isEquals();
		}
		
		/// <summary>
		/// Uses the same two fields as equals so equal objects share a hash code.
		/// </summary>
		public override int hashCode()
		{
			return new org.apache.commons.lang3.builder.HashCodeBuilder(17, 37)
			               .append((object)width)
			               .append((object)height)
			               .toHashCode();
		}
		
		public override string toString()
		{
			return new java.lang.StringBuilder("ExtentProperty{")
			          .append("width:")  .append((object)width)
			          .append(", height:") .append((object)height)
			          .append('}')
			          .toString();
		}
	}
}
