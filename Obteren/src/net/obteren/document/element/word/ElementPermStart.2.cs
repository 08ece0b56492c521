/*
 * The start element of an ElementPerm pair, with type 53. Besides the location kept by
 * ElementPerm, it holds two integer properties, colFirst and colLast, and two string properties,
 * ed and edGrp. The location constructor gives each property a new empty object. The copy
 * constructor builds new property objects from the source's, so a source and its copy never share
 * property instances. The getters return the held objects themselves, not copies.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using IKVM.Runtime;

namespace net.obteren.document.element.word
{
	[Serializable]
	public partial class ElementPermStart : ElementPerm
	{
		[LineNumberTable(new byte[]{159, 175, 105, 113, 113, 113, 113})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementPermStart(ElementPermStart src)
			: base(src)
		{
			this.colFirst = new IntProperty(src.colFirst);
			this.colLast = new IntProperty(src.colLast);
			this.ed = new StringProperty(src.ed);
			this.edGrp = new StringProperty(src.edGrp);
		}

		[LineNumberTable(49)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ElementPermStart duplicate(int copyProps, int copyBody)
		{
			return new ElementPermStart(this);
		}

		[LineNumberTable(new byte[]{159, 163, 105, 107, 107, 107, 107})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementPermStart(int location)
			: base(location)
		{
			// Empty property objects are created here so the getters have an instance to return on
			// a newly built element.
			this.colFirst = new IntProperty();
			this.colLast = new IntProperty();
			this.ed = new StringProperty();
			this.edGrp = new StringProperty();
		}
		
		public override int getType()
		{
			return 53;
		}
		
		public virtual IntProperty getColFirst()
		{
			return this.colFirst;
		}
		
		public virtual IntProperty getColLast()
		{
			return this.colLast;
		}
		
		public virtual StringProperty getEd()
		{
			return this.ed;
		}
		
		public virtual StringProperty getEdGrp()
		{
			return this.edGrp;
		}
		[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[LineNumberTable(9)]
		public virtual Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
		{
			// Forwards to duplicate, returning the copy as Element.
			return this.duplicate(i1, i2);
		}

		[HideFromJava]
		protected ElementPermStart(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
