/*
 * Binds the data label settings of a chart's dLbls element through JAXB and resolves the label
 * position on request. Seven optional boolean child elements land in XmlBooleanProperty fields.
 * The dLblPos element is kept as raw text in a generic XmlValueProperty. getLabelPosition turns
 * that text into the nested PositionType enum through fromValue, which upper-cases it and looks up
 * a constant by name. PositionType follows Java enum rules: its static constructor builds nine
 * constants with ordinals 0 to 8, fills the allValues array in that order, and static properties
 * give .NET callers the same instances.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using javax.xml.bind;
using javax.xml.bind.annotation;
using net.obteren.document.xml;
using net.obteren.format.drawingml.shape;
using net.obteren.format.drawingml.text;

namespace net.obteren.format.chartml
{
	/// <summary>
	/// Data label settings bound by JAXB from a dLbls element. Each show* flag stays null when its
	/// element is absent.
	/// </summary>
	[XmlRootElement(new object[]
	{
		(byte)64,
		"Ljavax/xml/bind/annotation/XmlRootElement;",
		"name",
		"dLbls"
	})]
	public class LabelLayoutProperties : BaseXmlProperty
	{
		// Java enum for the dLblPos values. Constant names are the upper-cased forms of the
		// attribute text, which fromValue relies on.
		[Serializable]
		[InnerClass(null, Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		[Signature("Ljava/lang/Enum<Lnet/windward/format/chartml/LabelLayoutProperties$PositionType;>;")]
		[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
		[XmlType(new object[]
		{
			(byte)64,
			"Ljavax/xml/bind/annotation/XmlType;",
			"name",
			"dLblPos"
		})]
		[XmlEnum(new object[]
		{
			(byte)64,
			"Ljavax/xml/bind/annotation/XmlEnum;"
		})]
		public sealed class PositionType : java.lang.Enum
		{
			// __Enum lists the nine names in the order the static constructor assigns ordinals, so
			// its integer values match the Java ordinals, from CTR as 0 through INBASE as 8.
			[Serializable]
			[HideFromJava]
			public enum __Enum
			{
				CTR,
				INEND,
				OUTEND,
				BESTFIT,
				L,
				R,
				T,
				B,
				INBASE
			}

			// Each of these nine static fields is assigned once, in the static constructor, and
			// holds the single instance for its constant; the upper-case properties further down
			// return these same objects.
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static LabelLayoutProperties.PositionType ctr;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static LabelLayoutProperties.PositionType inEnd;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static LabelLayoutProperties.PositionType outEnd;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static LabelLayoutProperties.PositionType bestFit;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static LabelLayoutProperties.PositionType l;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static LabelLayoutProperties.PositionType r;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static LabelLayoutProperties.PositionType t;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static LabelLayoutProperties.PositionType b;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static LabelLayoutProperties.PositionType inBase;

			// allValues is filled in ordinal order, and values() hands out only clones of it.
			[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
			private static LabelLayoutProperties.PositionType[] allValues;

			[LineNumberTable(44), MethodImpl(MethodImplOptions.NoInlining)]
			public static LabelLayoutProperties.PositionType[] values()
			{
				// A clone is returned so callers cannot reorder or replace the shared constants.
				return (LabelLayoutProperties.PositionType[])LabelLayoutProperties.PositionType.allValues.Clone();
			}

			// The lookup is case-sensitive and needs the exact constant name, such as "OUTEND".
			// java.lang.Enum.valueOf throws IllegalArgumentException for a name it does not know,
			// which is why fromValue upper-cases its input first.
			[LineNumberTable(44), MethodImpl(MethodImplOptions.NoInlining)]
			public static PositionType valueOf(string name)
			{
				return (LabelLayoutProperties.PositionType)java.lang.Enum.valueOf(ClassLiteral<LabelLayoutProperties.PositionType>.Value, name);
			}

			// The ordinal must match the position in allValues and in __Enum, because Enum
			// ordering and values() depend on it.
			[LineNumberTable(46), MethodImpl(MethodImplOptions.NoInlining), Signature("()V")]
			private PositionType(string name, int ordinal) 
				: base(name, ordinal)
			{
			}

			// The result is the upper-cased constant name, not the text read from XML. For
			// example, fromValue("outEnd") gives outEnd, whose value() is "OUTEND", so the
			// original letter case is not kept.
			[LineNumberTable(53), MethodImpl(MethodImplOptions.NoInlining)]
			public string value()
			{
				return base.name();
			}

			[LineNumberTable(new byte[]
			{
				7,
				107,
				134
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public static LabelLayoutProperties.PositionType fromValue(string v)
			{
				// Example: "inBase" becomes "INBASE" and resolves to inBase, ordinal 8, while "l"
				// becomes "L" and resolves to l, ordinal 4.
				LabelLayoutProperties.PositionType result;
				// A null or empty value falls back to bestFit, the same default used when the
				// element is missing.
				bool flag = v == null || java.lang.String.instancehelper_isEmpty(v);
				if (flag)
				{
					result = LabelLayoutProperties.PositionType.bestFit;
				}
				else
				{
					// Matching is done by upper-casing, so "inEnd" and "INEND" both resolve. Any
					// text that names no constant makes valueOf throw IllegalArgumentException.
					result = LabelLayoutProperties.PositionType.valueOf(java.lang.String.instancehelper_toUpperCase(v));
				}
				return result;
			}

			[LineNumberTable(new byte[]
			{
				159,
				189,
				112,
				112,
				112,
				240,
				58
			})]
			static PositionType()
			{
				// Constant names are given without underscores so they match upper-cased XML text
				// such as "outEnd".
				LabelLayoutProperties.PositionType.ctr = new LabelLayoutProperties.PositionType("CTR", 0);
				// The ordinals passed here must stay in the same order as the allValues array
				// built below and as the members of __Enum.
				LabelLayoutProperties.PositionType.inEnd = new LabelLayoutProperties.PositionType("INEND", 1);
				LabelLayoutProperties.PositionType.outEnd = new LabelLayoutProperties.PositionType("OUTEND", 2);
				LabelLayoutProperties.PositionType.bestFit = new LabelLayoutProperties.PositionType("BESTFIT", 3);
				LabelLayoutProperties.PositionType.l = new LabelLayoutProperties.PositionType("L", 4);
				LabelLayoutProperties.PositionType.r = new LabelLayoutProperties.PositionType("R", 5);
				LabelLayoutProperties.PositionType.t = new LabelLayoutProperties.PositionType("T", 6);
				LabelLayoutProperties.PositionType.b = new LabelLayoutProperties.PositionType("B", 7);
				LabelLayoutProperties.PositionType.inBase = new LabelLayoutProperties.PositionType("INBASE", 8);
				// allValues is built only after all nine constants exist, so none of its slots is
				// null.
				LabelLayoutProperties.PositionType.allValues = new LabelLayoutProperties.PositionType[]
				{
					LabelLayoutProperties.PositionType.ctr,
					LabelLayoutProperties.PositionType.inEnd,
					LabelLayoutProperties.PositionType.outEnd,
					LabelLayoutProperties.PositionType.bestFit,
					LabelLayoutProperties.PositionType.l,
					LabelLayoutProperties.PositionType.r,
					LabelLayoutProperties.PositionType.t,
					LabelLayoutProperties.PositionType.b,
					LabelLayoutProperties.PositionType.inBase
				};
			}

			// These properties give .NET callers the constants under their upper-case names.
			// HideFromJava keeps the getters out of the Java-side view, where the static fields
			// already serve that role.
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static PositionType CTR
			{
				[HideFromJava]
				get
				{
					return LabelLayoutProperties.PositionType.ctr;
				}
			}

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static PositionType INEND
			{
				[HideFromJava]
				get
				{
					return LabelLayoutProperties.PositionType.inEnd;
				}
			}

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static PositionType OUTEND
			{
				[HideFromJava]
				get
				{
					return LabelLayoutProperties.PositionType.outEnd;
				}
			}

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static PositionType BESTFIT
			{
				[HideFromJava]
				get
				{
					return LabelLayoutProperties.PositionType.bestFit;
				}
			}

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static PositionType L
			{
				[HideFromJava]
				get
				{
					return LabelLayoutProperties.PositionType.l;
				}
			}

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static PositionType R
			{
				[HideFromJava]
				get
				{
					return LabelLayoutProperties.PositionType.r;
				}
			}

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static PositionType T
			{
				[HideFromJava]
				get
				{
					return LabelLayoutProperties.PositionType.t;
				}
			}

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static PositionType B
			{
				[HideFromJava]
				get
				{
					return LabelLayoutProperties.PositionType.b;
				}
			}

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static PositionType INBASE
			{
				[HideFromJava]
				get
				{
					return LabelLayoutProperties.PositionType.inBase;
				}
			}
		}

		// Each show* field is bound to the child element named in its XmlElement attribute. The
		// field stays null until unmarshalling finds that element, so readers must tell an absent
		// element apart from a false value.
		[XmlElement(new object[]
		{
			(byte)64,
			"Ljavax/xml/bind/annotation/XmlElement;",
			"name",
			"showLegendKey"
		})]
		internal XmlValueProperty.XmlBooleanProperty showLegendKey;

		[XmlElement(new object[]
		{
			(byte)64,
			"Ljavax/xml/bind/annotation/XmlElement;",
			"name",
			"showVal"
		})]
		internal XmlValueProperty.XmlBooleanProperty showVal;

		[XmlElement(new object[]
		{
			(byte)64,
			"Ljavax/xml/bind/annotation/XmlElement;",
			"name",
			"showCatName"
		})]
		internal XmlValueProperty.XmlBooleanProperty showCatName;

		[XmlElement(new object[]
		{
			(byte)64,
			"Ljavax/xml/bind/annotation/XmlElement;",
			"name",
			"showSerName"
		})]
		internal XmlValueProperty.XmlBooleanProperty showSerName;

		[XmlElement(new object[]
		{
			(byte)64,
			"Ljavax/xml/bind/annotation/XmlElement;",
			"name",
			"showPercent"
		})]
		internal XmlValueProperty.XmlBooleanProperty showPercent;

		[XmlElement(new object[]
		{
			(byte)64,
			"Ljavax/xml/bind/annotation/XmlElement;",
			"name",
			"showBubbleSize"
		})]
		internal XmlValueProperty.XmlBooleanProperty showBubbleSize;

		[XmlElement(new object[]
		{
			(byte)64,
			"Ljavax/xml/bind/annotation/XmlElement;",
			"name",
			"showLeaderLines"
		})]
		internal XmlValueProperty.XmlBooleanProperty showLeaderLines;

		// The position is stored as raw text rather than as a PositionType. Conversion is put off
		// until getLabelPosition, so unknown text only fails when that method is called, not while
		// the XML is read.
		[XmlElement(new object[]
		{
			(byte)64,
			"Ljavax/xml/bind/annotation/XmlElement;",
			"name",
			"dLblPos"
		})]
		private XmlValueProperty dLblPos;

		[LineNumberTable(new byte[]
		{
			159,
			180,
			104,
			134
		}), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual LabelLayoutProperties.PositionType getLabelPosition()
		{
			LabelLayoutProperties.PositionType result;
			// A missing dLblPos element means best fit. A present element with empty text reaches
			// the same result through fromValue.
			bool flag = this.dLblPos == null;
			if (flag)
			{
				result = LabelLayoutProperties.PositionType.bestFit;
			}
			else
			{
				// Example: text "t" is upper-cased to "T" and gives t, ordinal 6. Text that names
				// no constant makes valueOf throw, and that exception passes out of this method to
				// the caller.
				result = LabelLayoutProperties.PositionType.fromValue(this.dLblPos.getValue());
			}
			return result;
		}

		// JAXB needs a public no-argument constructor to create the object before it sets the
		// bound fields. Every field therefore starts out null, and getLabelPosition returns
		// bestFit until dLblPos is set.
		[LineNumberTable(new byte[]
		{
			159,
			154,
			232,
			96
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public LabelLayoutProperties()
		{
		}
	}
}
