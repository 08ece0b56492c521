/*
 * Opening element that pairs with ElementPermEnd, adding colFirst, colLast, ed and edGrp
 * properties to the state ElementPerm keeps. Built from a location, an instance starts with
 * default properties. Copied, it gets property objects constructed from the source's. Built from a
 * fields object, it takes whatever that object supplies. The getters hand out the held property
 * objects, and getType reports TYPE_PERM_START.
 */
namespace net.obteren.document.element.word
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.Serialization;
	using EditorBrowsableAttribute = System.ComponentModel.EditorBrowsableAttribute;
	using EditorBrowsableState = System.ComponentModel.EditorBrowsableState;
	using IKVM.Attributes;
	using IKVM.Runtime;
	using net.obteren.document.atweb;
	[Serializable]
	public class ElementPermStart : ElementPerm
	{
		internal global::net.obteren.document.IntProperty colFirst;
		internal global::net.obteren.document.IntProperty colLast;
		internal global::net.obteren.document.StringProperty ed;
		internal global::net.obteren.document.StringProperty edGrp;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 175, 105, 113, 113, 113, 113 })]
		public ElementPermStart(ElementPermStart src) : base(src)
		{
			// New property objects are constructed from src's, so the copy and the source do not
			// hold the same instances.
			colFirst = new IntProperty(src.colFirst);
			colLast = new IntProperty(src.colLast);
			ed = new StringProperty(src.ed);
			edGrp = new StringProperty(src.edGrp);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(49)]
		public virtual ElementPermStart duplicate(int copyProps, int copyBody)
		{
			// Always copies all four properties, whatever the flags say.
			return new ElementPermStart(this);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Bridge)]
		public override global::net.obteren.document.element.Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
		{
			return duplicate(i1, i2);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 163, 105, 107, 107, 107, 107 })]
		public ElementPermStart(int location)  : base(location)
		{
			// Every property gets a default instance, so no getter returns null for an element
			// made this way.
			colFirst = new IntProperty();
			colLast = new IntProperty();
			ed = new StringProperty();
			edGrp = new StringProperty();
		}

		public override int getType()
		{
			return TYPE_PERM_START;
		}

		public virtual IntProperty getColFirst()
		{
			return colFirst;
		}

		public virtual IntProperty getColLast()
		{
			return colLast;
		}

		public virtual StringProperty getEd()
		{
			return ed;
		}

		public virtual StringProperty getEdGrp()
		{
			return edGrp;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 49, 105, 116, 116, 116, 116 })]
		public ElementPermStart(ElementPermStartFields fields)  : base(fields)
		{
			// Unlike the location constructor, this one creates no defaults first. A property the
			// fields object leaves null stays null here, and its getter returns null.
			if (fields.colFirst != null)
				colFirst = fields.colFirst;
			if (fields.colLast != null)
				colLast = fields.colLast;
			if (fields.ed != null)
				ed = fields.ed;
			if (fields.edGrp != null)
				edGrp = fields.edGrp;
		}

		[HideFromJava]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected ElementPermStart(SerializationInfo a, StreamingContext b)  : base(a, b)
		{
		}
	}
}
