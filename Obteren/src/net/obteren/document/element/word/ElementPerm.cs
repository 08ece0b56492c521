/*
 * Defines an abstract document element that records where it sits (one of the LOCATION_ codes) and
 * carries a StringProperty id. Three constructors build it: from a location code with an empty id,
 * as a copy of another instance, or from stored fields. The getters hand out the held values
 * directly.
 */
using System;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using net.obteren.env;
namespace net.obteren.document.element.word
{
	[Serializable]
	public abstract class ElementPerm : Element
	{
		/// <summary>
		/// Location codes are stored exactly as given; nothing here checks their range.
		/// </summary>
		public const int LOCATION_BODY = 0;

		public const int LOCATION_PARA = 1;

		public const int LOCATION_TABLE = 2;

		public const int LOCATION_ROW = 3;

		public const int LOCATION_CELL = 4;

		private int location;

		private StringProperty id;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			176,
			104,
			103,
			107
		})]
		protected internal ElementPerm(int location) : base()
		{
			this.location = location;
			id = new StringProperty();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			186,
			105,
			108,
			113
		})]
		public ElementPerm(ElementPerm src) : base(src)
		{
			location = src.location;
			id = new StringProperty(src.id);
		}

		/// <summary>
		/// Builds the marker from its stored state; a null id starts empty, as in the other
		/// constructors.
		/// </summary>
		protected internal ElementPerm(net.obteren.document.atweb.ElementPermFields fields) : base(fields)
		{
			// With no stored location the field keeps its default 0, which is LOCATION_BODY.
			if (fields.location != null)
			{
				location = fields.location.intValue();
			}
			// A non-null stored id is kept as that same object, not wrapped in a new property.
			id = fields.id != null ? fields.id : new StringProperty();
		}

		public virtual int getLocation()
		{
			return location;
		}

		public virtual StringProperty getId()
		{
			// Returns the held instance rather than a copy.
			return id;
		}

		[HideFromJava]
		protected ElementPerm(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}
	}
}
