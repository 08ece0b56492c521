/*
 * A picture element that acts as a group of shapes: it owns a ListBody of child elements plus four
 * optional drawing-property objects, and createElementEnd produces the matching end element. The
 * copy constructor builds fresh property objects from each non-null one in the source but starts
 * with an empty body, so child shapes are not carried over. equals and hashCode combine the base
 * picture's result with the four property objects through the commons-lang builders and leave the
 * body out. The static constructor runs ElementPict's initialisation before this class is used.
 */
using IKVM.Attributes;
using net.obteren.util.xml;
using org.apache.commons.lang3.builder;
using System;
using System.Runtime.CompilerServices;

namespace net.obteren.document.element.drawing
{
	[Serializable]
	[Implements(new string[] { "net.obteren.document.IElementBody" })]
	public partial class ElementGroupShape : ElementPict, IElementBody
	{
		// The group's drawing parts, and the shapes in the group.
		internal NVProperties nvProperties;
		internal NVGroupShapeProperties nvGroupShapeProperties;
		internal GroupShapeProperties properties;
		internal ExtensionList extensionList;
		// Created with this group as owner by every constructor except the serialization one;
		// getElementBody returns it.
		internal ListBody body;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(196)]
		public virtual ElementGroupShape duplicate(int copyProps, int copyBody)
		{
			// Both flags are ignored; the result always comes from the copy constructor.
			return new ElementGroupShape(this);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Bridge)]
		public override global::net.obteren.document.element.Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
		{
			return duplicate(i1, i2);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 190, 106, 140, 121, 121, 121, 121
		})]
		public ElementGroupShape(ElementGroupShape src) : 
			base(src, false)
		{
			// The new body is empty: the source's children are not copied.
			this.body = new ListBody(this);
			// Null parts stay null in the copy; set ones are passed to a new instance's
			// constructor, so source and copy do not share these objects.
			if (src.nvProperties != null)
			{
				this.nvProperties = new NVProperties(src.nvProperties);
			}
			if (src.nvGroupShapeProperties != null)
			{
				this.nvGroupShapeProperties = new NVGroupShapeProperties(src.nvGroupShapeProperties);
			}
			if (src.properties != null)
			{
				this.properties = new GroupShapeProperties(src.properties);
			}
			if (src.extensionList != null)
			{
				this.extensionList = new ExtensionList(src.extensionList);
			}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 180, 106, 108
		})]
		public ElementGroupShape(ElementPict src) : 
			base(src, false)
		{
			// Only the base picture data comes from src; all four group property objects start
			// null.
			this.body = new ListBody(this);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 170, 104, 108
		})]
		public ElementGroupShape()
		{
			this.body = new ListBody(this);
		}
		
		public virtual bool hasNVProperties()
		{
			return this.nvProperties != null;
		}
		
		public virtual NVProperties getNVProperties()
		{
			return this.nvProperties;
		}
		
		public virtual void setNVProperties(NVProperties v)
		{
			this.nvProperties = v;
		}
		
		public virtual bool hasNVGroupShapeProperties()
		{
			return this.nvGroupShapeProperties != null;
		}
		
		public virtual NVGroupShapeProperties getNVGroupShapeProperties()
		{
			return this.nvGroupShapeProperties;
		}
		
		public virtual void setNVGroupShapeProperties(NVGroupShapeProperties val)
		{
			this.nvGroupShapeProperties = val;
		}
		
		public virtual bool hasProperties()
		{
			return this.properties != null;
		}
		
		public virtual GroupShapeProperties getProperties()
		{
			return this.properties;
		}
		
		public virtual void setProperties(GroupShapeProperties val)
		{
			this.properties = val;
		}
		
		public virtual bool hasExtensionList()
		{
			return this.extensionList != null;
		}
		
		public virtual ExtensionList getExtensionList()
		{
			return this.extensionList;
		}
		
		public virtual void setExtensionList(ExtensionList v)
		{
			this.extensionList = v;
		}
		
		public virtual ListBody getElementBody()
		{
			return this.body;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(185)]
		public virtual Element createElementEnd()
		{
			// Gives the end marker that closes this group, built with a reference to it.
			return new ElementGroupShapeEnd(this);
		}
		
		public virtual bool isDynamic()
		{
			// A group is reported as not dynamic in every case.
			return false;
		}
		
		public override int getType()
		{
			return TYPE_GROUP_SHAPE;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			160, 93, 104, 130, 100, 130, 135, 103, 
			118, 113, 113, 113, 101, 231, 58
		})]
		public override bool equals(object obj)
		{
			// The type check comes first, so a null argument returns false.
			if (!(obj is ElementGroupShape))
			{
				return false;
			}
			if (obj == this)
			{
				return true;
			}
			ElementGroupShape elementGroupShape = (ElementGroupShape)obj;
			// The body is not compared, so groups with different children but equal properties
			// count as equal.
			return new EqualsBuilder().appendSuper(base.equals(obj)).append(this.nvProperties, elementGroupShape.nvProperties).append(this.nvGroupShapeProperties, elementGroupShape.nvGroupShapeProperties).append(this.properties, elementGroupShape.properties).append(this.extensionList, elementGroupShape.extensionList).isEquals();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			160, 112, 104, 112, 107, 107, 107, 101, 
			231, 58
		})]
		public override int hashCode()
		{
			// 3 is the builder's odd starting value and 5 its odd multiplier; the fields match
			// those in equals, so equal groups hash alike.
			return new HashCodeBuilder(3, 5).appendSuper(base.hashCode()).append(this.nvProperties).append(this.nvGroupShapeProperties).append(this.properties).append(this.extensionList).toHashCode();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void __clinit()
		{
		}
		
		[HideFromJava]
		static ElementGroupShape()
		{
			// Makes sure the base picture class's static set-up has run before this class's.
			ElementPict.__clinit();
		}
		
		[HideFromJava]
		protected ElementGroupShape(global::System.Runtime.Serialization.SerializationInfo a, global::System.Runtime.Serialization.StreamingContext b) : 
			base(a, b)
		{
		}
	}
}
