#pragma warning disable 1522, 109, 1591, 1690
using System;

namespace net.obteren.document.element.drawing
{

	/**
	 * Describes the common properties to be applied to a group shape.
	 * These include the group Bounds and modifications to the coordinate space for this group of shapes.
	 *
	 * hashCode, equals, and clone done.<br/>
	 */
		
	[Serializable()]
	public class GroupShapeProperties : java.lang.Object
	{
		/**
		 * Transform data.
		 *
		 * Do not call this directly, use @class Transform unless it is raw XML being processed.
		 */
		private net.obteren.document.element.drawing.Transform transform;

		/**
		 * Holds XML when storing raw XML. Other formats than XML may be added in the future and then this will be modified.
		 */
		private  string xml;

		/**
		 * Create a copy of a source property.
		 *
		 * @param src Source Property
		 */
		internal GroupShapeProperties(GroupShapeProperties src)
		    : base()
		{
			// The XML string is shared while the transform below is copied into a new object, so
			// changing the copy's transform leaves the source's transform alone.
			this.xml = src.xml;

			// A missing transform stays null in the copy, so hasTransform gives the same answer on
			// both.
			if (src.transform != null)
			{
				this.transform = new net.obteren.document.element.drawing.Transform(src.transform);
			}
		}

		/**
		 * Get the XML.
		 *
		 * @return XML.
		 */
		public virtual  string getXml()
		{
			return this.xml;
		}

		/**
		 * Comparison routine.
		 *
		 * @param obj Object to compare
		 * @return true if equal otherwise false
		 */
		public override  bool equals(object obj)
		{
			// This check comes before the identity test; a null argument fails here and returns
			// false.
			if (!(obj is GroupShapeProperties))
			{
				return false;
			}
			if (obj == this)
			{
				return true;
			}

			GroupShapeProperties other = (GroupShapeProperties)obj;
			// Both the raw XML and the transform take part, so two groups with the same transform
			// but different XML are not equal.
			return new org.apache.commons.lang3.builder.EqualsBuilder()
			    .append(xml, other.xml)
			    .append(transform, other.transform)
			    .isEquals();
		}

		/// <summary>
		/// Built from the same fields as equals so equal objects hash alike.
		/// </summary>
		public override  int hashCode()
		{
			return new org.apache.commons.lang3.builder.HashCodeBuilder(13, 17)
			    .append(xml)
			    .append(transform)
			    .toHashCode();
		}

        /**
         * Create empty @class GroupShapeProperties.
         */
        public GroupShapeProperties()
		    : base()
		{
		}

		[IKVM.Attributes.HideFromJava]
		protected GroupShapeProperties(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		    : base()
		{
			ikvm.@internal.Serialization.readObject(this, info);
		}

		/**
		 * Does this contain a transform?
		 *
		 * @return true if it has a transform
		 */
		public virtual  bool hasTransform()
		{
			// Only reports whether a transform object is present, not whether it holds any values.
			return this.transform != null;
		}

		/**
		 * Get the shape's transform.
		 *
		 * @return the transform
		 */
		public virtual  net.obteren.document.element.drawing.Transform getTransform()
		{
			// Returns the stored object itself, so changes made through it affect this group.
			return this.transform;
		}

		/**
		 * Assign a transform to the shape.
		 *
		 * @param val the new transform
		 */
		public virtual  void setTransform(net.obteren.document.element.drawing.Transform val)
		{
			// Null is accepted and clears the transform.
			this.transform = val;
		}

		/**
		 * Sets the XML.
		 *
		 * @param xml XML.
		 */
		public virtual void setXml(string xml)
		{
			this.xml = xml;
		}
	}
}
