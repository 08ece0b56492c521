/*
 * The end counterpart to ElementPermStart; both are built on ElementPerm. It reports type 54 and
 * adds no fields beyond the location that ElementPerm holds, so copies come entirely from the base
 * copy constructor.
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
	public class ElementPermEnd : ElementPerm
	{
		[LineNumberTable(new byte[]{159, 163, 105})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementPermEnd(ElementPermEnd src)
			: base(src)
		{
		}

		[LineNumberTable(33)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ElementPermEnd duplicate(int copyProps, int copyBody)
		{
			return new ElementPermEnd(this);
		}

		/// <summary>
		/// The location goes straight to ElementPerm, and no other state is set here.
		/// </summary>
		[LineNumberTable(new byte[]{159, 155, 105})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementPermEnd(int location)
			: base(location)
		{
		}

		public override int getType()
		{
			return 54;
		}
		[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[LineNumberTable(6)]
		public virtual Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
		{
			// Forwards to duplicate, returning the copy as Element.
			return this.duplicate(i1, i2);
		}

		[HideFromJava]
		protected ElementPermEnd(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
