/*
 * Holds an underline style as an integer type code, a color and an optional DOCX name string, and
 * converts between codes and DOCX names in both directions. Instances are built from a code, from
 * a name, from another instance or with defaults. The name constructor derives type from the
 * string, while the (type, color) constructor derives val from type through getDocxVal. getDocxVal
 * prefers a stored non-empty val over the code, and getPptxVal reuses it except for single
 * underline. equals and hashCode both use color, type and val, and serialization is routed through
 * IKVM's Java serialization helpers.
 */
using System;
using System.Runtime.Serialization;
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;
using java.lang;
using Object = java.lang.Object;
using String = java.lang.String;
namespace net.obteren.document
{
	[Implements(new string[] {"java.io.Serializable"})]
	[Serializable]
	public sealed class UnderlineProperty : Object, java.io.Serializable.__Interface, ISerializable
	{
		// Shared instance made by the parameterless constructor, so it has type UNDER_NONE, an
		// automatic color and no stored name.
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static UnderlineProperty NO_UNDERLINE
		{
			[HideFromJava]
			get
			{
				return noUnderline;
			}
			
		}
		
		static UnderlineProperty()
		{
            noUnderline = new UnderlineProperty();
		}
		
		internal static UnderlineProperty noUnderline;
		
		// Style codes 0 to 17 are the values stored in type; getDocxVal and docxValueToType map
		// each code to and from its DOCX name, e.g. UNDER_DOTTED_HEAVY (10) and "dottedHeavy".
		public const int UNDER_NONE = 0;
		
		public const int UNDER_DASH = 1;
		
		public const int UNDER_DASH_DOT_HEAVY = 2;
		
		public const int UNDER_DASH_LONG = 3;
		
		public const int UNDER_DASH_LONG_HEAVY = 4;
		
		public const int UNDER_DASHED_HEAVY = 5;
		
		public const int UNDER_DOT_DASH = 6;
		
		public const int UNDER_DOT_DOT_DASH = 7;
		
		public const int UNDER_DOT_DOT_DASH_HEAVY = 8;
		
		public const int UNDER_DOTTED = 9;
		
		public const int UNDER_DOTTED_HEAVY = 10;
		
		public const int UNDER_DOUBLE = 11;
		
		public const int UNDER_SINGLE = 12;
		
		public const int UNDER_THICK = 13;
		
		public const int UNDER_WORDS = 14;
		
		public const int UNDER_WAVE = 15;
		
		public const int UNDER_WAVY_DOUBLE = 16;
		
		public const int UNDER_WAVY_HEAVY = 17;
		
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private ColorProperty color;
		
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private int type;
		
		// DOCX name given at construction or derived from type. It takes part in equals and
		// hashCode, so two instances with equal type and color differ when one has val null and
		// the other has a name.
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private string val;
		
		[LineNumberTable(new byte[]
			{
				160, 159, 102, 147, 135, 112, 127, 8, 159, 
				8
			})]
		public override bool equals(object o)
		{
			UnderlineProperty want = this;
			if (this == o)
				return true;
			if (o == null || want.GetType() != o.GetType())
				return false;
			UnderlineProperty that = (UnderlineProperty) o;
			if (type != that.type)
				return false;
			// Null-aware comparison: two null colors match, but a null against a non-null does
			// not; val is compared the same way below.
			if (color != null?!color.equals(that.color):that.color != null)
				return false;
			if (val != null?!String.instancehelper_equals(val, that.val):that.val != null)
				return false;
			return true;
		}
		
		public ColorProperty getColor()
		{
			return color;
		}
		
		public int getType()
		{
			return type;
		}
		
		[LineNumberTable(new byte[]
			{
				36, 104, 103, 103, 108
			})]
		public UnderlineProperty(int type, ColorProperty color)
		{
			this.type = type;
			this.color = color;
			// val is still null at this point, so getDocxVal falls through to the switch and
			// derives the name from type; e.g. type 5 gives "dashedHeavy".
			val = getDocxVal();
		}
		
		[LineNumberTable(new byte[]
			{
				160, 173, 119, 108, 124
			})]
		public override int hashCode()
		{
			// Combines the same three fields that equals compares, so equal instances get equal
			// hashes.
			int result = color == null?0:color.hashCode();
			result = 31 * result + type;
			result = 31 * result + (val == null?0:String.instancehelper_hashCode(val));
			return result;
		}
		
		[LineNumberTable(new byte[]
			{
				118, 118, 135, 159, 54, 134, 134, 134, 134, 134, 
				134, 134, 134, 134, 134, 134, 134, 134, 134, 134, 
				134, 134, 134
			})]
		public string getDocxVal()
		{
			// A stored non-empty name is returned as is; only a null or empty val is mapped from
			// type.
			if (val != null && String.instancehelper_length(val) > 0)
				return val;
			
			switch (type)
			{
				
				case 1:
					return "dash";
				
				case 2:
					return "dashDotHeavy";
				
				case 5:
					return "dashedHeavy";
				
				case 3:
					return "dashLong";
				
				case 4:
					return "dashLongHeavy";
				
				case 6:
					return "dotDash";
				
				case 7:
					return "dotDotDash";
				
				case 8:
					return "dotDotDashHeavy";
				
				case 9:
					return "dotted";
				
				case 10:
					return "dottedHeavy";
				
				case 11:
					return "double";
				
				case 0:
					return "none";
				
				case 12:
					return "single";
				
				case 13:
					return "thick";
				
				case 15:
					return "wave";
				
				case 16:
					return "wavyDouble";
				
				case 17:
					return "wavyHeavy";
				
				case 14:
					return "words";
				
				// Codes outside 0 to 17 fall back to "single", the same name UNDER_SINGLE gets.
				default:
					return "single";
				
			}
		}
		
		[LineNumberTable(new byte[]
			{
				160, 99, 99, 162, 109, 99, 109, 99, 109, 98, 
				109, 99, 109, 131, 109, 98, 109, 98, 109, 98, 
				109, 98, 109, 98, 109, 98, 109, 98, 109, 98, 
				109, 99, 109, 99, 109, 99, 109, 99, 109, 131, 
				101
			})]
		private static int docxValueToType(string a)
		{
			// A null name maps to UNDER_NONE; each known DOCX name maps back to the code that
			// getDocxVal gives it.
			if (a == null)
				return 0;
			if (String.instancehelper_equals(a, "single"))
				return 12;
			if (String.instancehelper_equals(a, "double"))
				return 11;
			if (String.instancehelper_equals(a, "none"))
				return 0;
			if (String.instancehelper_equals(a, "thick"))
				return 13;
			if (String.instancehelper_equals(a, "words"))
				return 14;
			if (String.instancehelper_equals(a, "dash"))
				return 1;
			if (String.instancehelper_equals(a, "dashDotHeavy"))
				return 2;
			if (String.instancehelper_equals(a, "dashedHeavy"))
				return 5;
			if (String.instancehelper_equals(a, "dashLong"))
				return 3;
			if (String.instancehelper_equals(a, "dashLongHeavy"))
				return 4;
			if (String.instancehelper_equals(a, "dotDash"))
				return 6;
			if (String.instancehelper_equals(a, "dotDotDash"))
				return 7;
			if (String.instancehelper_equals(a, "dotDotDashHeavy"))
				return 8;
			if (String.instancehelper_equals(a, "dotted"))
				return 9;
			if (String.instancehelper_equals(a, "dottedHeavy"))
				return 10;
			if (String.instancehelper_equals(a, "wave"))
				return 15;
			if (String.instancehelper_equals(a, "wavyDouble"))
				return 16;
			if (String.instancehelper_equals(a, "wavyHeavy"))
				return 17;
			// An unrecognized name calls TRAP.trap() and, if that returns, is treated as single
			// underline.
			net.obteren.env.TRAP.trap();
			return UNDER_SINGLE;
		}
		
		[LineNumberTable(new byte[]
			{
				25, 104, 117, 103, 103
			})]
		public UnderlineProperty()
		{
			// Default state: no underline, an automatic color and no stored name.
			color = new ColorProperty(RgbProperty.AUTO);
			type = 0;
			val = null;
		}
		
		[LineNumberTable(new byte[]
			{
				46, 104, 103, 107, 103
			})]
		public UnderlineProperty(int type)
		{
			// Unlike the (type, color) constructor, this leaves val null and uses black.
			this.type = type;
			color = ColorProperty.BLACK;
			val = null;
		}
		
		[LineNumberTable(new byte[]
			{
				58, 104, 103, 103, 108
			})]
		public UnderlineProperty(string val, ColorProperty color)
		{
			this.color = color;
			this.val = val;
			// val keeps the given string and type is derived from it, e.g. "wavyDouble" gives 16.
			type = docxValueToType(val);
		}
		
		[LineNumberTable(new byte[]
			{
				68, 104, 118, 108, 108
			})]
		public UnderlineProperty(UnderlineProperty src)
		{
			// The color is a new ColorProperty built from the source color, while type and val are
			// copied directly.
			color = new ColorProperty(src.color);
			type = src.type;
			val = src.val;
		}
		
		[LineNumberTable(new byte[]
			{
				80, 100, 63, 1
			})]
		public UnderlineProperty dupWithOverrides(Integer type, ColorProperty color)
		{
			// A null argument keeps this instance's value. The result goes through the (type,
			// color) constructor, so its val is derived from the type rather than copied from this
			// instance.
			return new UnderlineProperty(type == null?this.type:type.intValue(), color == null?this.color:color);
		}
		
		[LineNumberTable(new byte[]
			{
				106, 145, 134
			})]
		public string getPptxVal()
		{
			// Single underline is written as "sng"; any other type returns getDocxVal, which
			// includes a stored val.
			if (type != UNDER_SINGLE)
				return getDocxVal();
			return "sng";
		}
		
		public static bool equals(UnderlineProperty prop1, UnderlineProperty prop2)
		{
			// A null first argument gives false even when the second is also null.
			if (prop1 == null)
				return false;
			return prop1.equals(prop2);
		}
		
		[LineNumberTable(new byte[]
			{
				159, 3, 69, 104, 103, 103, 103, 103, 103, 103, 
				103, 103, 103, 103, 103, 103, 103, 243
			})]
		public override string toString()
		{
			// Produces text such as Underline{color=..., type=12, val='single'}.
			StringBuilder sb = new StringBuilder();
			sb.append("Underline{color=");
			sb.append(color);
			sb.append(new StringBuilder().append(", type=").append(type).append(", val='").toString());
			sb.append(val);
			sb.append('\'');
			sb.append('}');
			return sb.toString();
		}
		
		[System.Security.SecurityCritical]
		[HideFromJava]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Both serialization members hand the fields to IKVM's Java serialization helpers.
			ikvm.@internal.Serialization.writeObject(this, info);
		}
		
		[HideFromJava]
		protected UnderlineProperty(SerializationInfo info, StreamingContext context)
		{
			ikvm.@internal.Serialization.readObject(this, info);
		}
	}
}
