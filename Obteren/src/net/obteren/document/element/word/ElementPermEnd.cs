/*
 * Closing element that pairs with ElementPermStart; both derive from ElementPerm. It keeps no
 * fields of its own, so each constructor, whether it takes a location, a source element, a fields
 * object or serialization data, just hands its argument to ElementPerm. getType reports
 * TYPE_PERM_END.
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
	public class ElementPermEnd : ElementPerm
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 163, 105 })]
		public ElementPermEnd(ElementPermEnd src) : base(src)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(33)]
		public virtual ElementPermEnd duplicate(int copyProps, int copyBody)
		{
			// Neither flag changes the copy; the base copy constructor carries all the state.
			return new ElementPermEnd(this);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Bridge)]
		public override global::net.obteren.document.element.Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
		{
			// Forwards to duplicate so the copy can be obtained through the Element type.
			return duplicate(i1, i2);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 155, 105 })]
		public ElementPermEnd(int location)  : base(location)
		{
		}

		public override int getType()
		{
			return TYPE_PERM_END;
		}

		/// <summary>
		/// Any values in the fields object are applied by ElementPerm; nothing is read here.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 188, 105 })]
		public ElementPermEnd(ElementPermEndFields fields)  : base(fields)
		{
		}

		[HideFromJava]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected ElementPermEnd(SerializationInfo a, StreamingContext b)  : base(a, b)
		{
		}
	}
}
