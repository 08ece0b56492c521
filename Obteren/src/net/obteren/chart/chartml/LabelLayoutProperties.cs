/*
 * Binds a c:dLbls element through XML element attributes, keeping each show flag as an
 * XmlBooleanProperty and the label position as raw text. getLabelPosition turns that text into a
 * PositionType through fromValue, so one text-to-constant rule is shared. PositionType follows the
 * Java enum pattern: its static constructor creates nine constants with ordinals 0 to 8 and fills
 * VALUES, which values() copies and valueOf searches.
 */
using System;
using javax.xml.bind.annotation;
using ikvm.@internal;
using net.obteren.document.xml;


namespace net.obteren.chart.chartml
{
	/// <summary>
	/// Bound from a c:dLbls element. The fields hold the show flags and the label position.
	/// </summary>
	[XmlRootElement(name = "dLbls")]
	public class LabelLayoutProperties : BaseXmlProperty
	{
		/// <summary>
		/// The show flags have no getters in this class, and each stays null when its element is
		/// absent from the XML.
		/// </summary>
		[XmlElement(name = "showLegendKey")]
		internal XmlValueProperty.XmlBooleanProperty showLegendKey;
		[XmlElement(name = "showVal")]
		internal XmlValueProperty.XmlBooleanProperty showVal;
		[XmlElement(name = "showCatName")]
		internal XmlValueProperty.XmlBooleanProperty showCatName;
		[XmlElement(name = "showSerName")]
		internal XmlValueProperty.XmlBooleanProperty showSerName;
		[XmlElement(name = "showPercent")]
		internal XmlValueProperty.XmlBooleanProperty showPercent;
		[XmlElement(name = "showBubbleSize")]
		internal XmlValueProperty.XmlBooleanProperty showBubbleSize;
		[XmlElement(name = "showLeaderLines")]
		internal XmlValueProperty.XmlBooleanProperty showLeaderLines;
		/// <summary>
		/// The position is held as untyped text, so converting it, and any exception for an unknown
		/// name, happens only inside getLabelPosition.
		/// </summary>
		[XmlElement(name = "dLblPos")]
		private XmlValueProperty dLblPos;

		public virtual LabelLayoutProperties.PositionType getLabelPosition()
		{
			// With no dLblPos the position defaults to BESTFIT.
			bool noPosition = this.dLblPos == null;
			LabelLayoutProperties.PositionType result;
			if (noPosition)
			{
				result = LabelLayoutProperties.PositionType.BESTFIT;
			}
			else
			{
				// An element that is present but has null or empty text still yields BESTFIT
				// through fromValue; text such as "ctr" yields CTR.
				result = LabelLayoutProperties.PositionType.fromValue(this.dLblPos.getValue());
			}
			return result;
		}

		/// <summary>
		/// All fields start null, so every element counts as absent until it is filled in.
		/// </summary>
		public LabelLayoutProperties()
		{
		}

		[XmlType(name = "dLblPos")]
		[XmlEnum]
		public sealed class PositionType : java.lang.Enum
		{
			public static readonly LabelLayoutProperties.PositionType CTR;
			public static readonly LabelLayoutProperties.PositionType INEND;
			public static readonly LabelLayoutProperties.PositionType OUTEND;
			public static readonly LabelLayoutProperties.PositionType BESTFIT;
			public static readonly LabelLayoutProperties.PositionType L;
			public static readonly LabelLayoutProperties.PositionType R;
			public static readonly LabelLayoutProperties.PositionType T;
			public static readonly LabelLayoutProperties.PositionType B;
			public static readonly LabelLayoutProperties.PositionType INBASE;
			private static LabelLayoutProperties.PositionType[] VALUES;

			public static LabelLayoutProperties.PositionType[] values()
			{
				// Returns a copy, so callers cannot change VALUES.
				return (LabelLayoutProperties.PositionType[])LabelLayoutProperties.PositionType.VALUES.Clone();
			}

			public static LabelLayoutProperties.PositionType valueOf(string name)
			{
				// Enum.valueOf compares names exactly and is case-sensitive, so "ctr" throws
				// IllegalArgumentException here, whereas fromValue upper-cases the text first.
				return (LabelLayoutProperties.PositionType)java.lang.Enum.valueOf(ClassLiteral<LabelLayoutProperties.PositionType>.Value, name);
			}

			/// <summary>
			/// The constructor is private, so the nine constants made in the static constructor are
			/// the only instances; each name passed in must match its constant for valueOf to find
			/// it.
			/// </summary>
			private PositionType(string name, int ordinal) : base(name, ordinal)
			{
			}

			public string value()
			{
				// The upper-case constant name is returned, not the text that was read, so
				// fromValue("outEnd").value() gives "OUTEND".
				return base.name();
			}

			public static LabelLayoutProperties.PositionType fromValue(string v)
			{
				// Null or empty text maps to BESTFIT. Other text is upper-cased before lookup, so
				// "outEnd" gives OUTEND and "inEnd" gives INEND. Names outside the constants make
				// Enum.valueOf throw IllegalArgumentException.
				bool isBlank = v == null || java.lang.String.instancehelper_isEmpty(v);
				LabelLayoutProperties.PositionType result;
				if (isBlank)
				{
					result = LabelLayoutProperties.PositionType.BESTFIT;
				}
				else
				{
					result = LabelLayoutProperties.PositionType.valueOf(java.lang.String.instancehelper_toUpperCase(v));
				}
				return result;
			}

			static PositionType()
			{
				LabelLayoutProperties.PositionType.CTR = new LabelLayoutProperties.PositionType("CTR", 0);
				LabelLayoutProperties.PositionType.INEND = new LabelLayoutProperties.PositionType("INEND", 1);
				LabelLayoutProperties.PositionType.OUTEND = new LabelLayoutProperties.PositionType("OUTEND", 2);
				LabelLayoutProperties.PositionType.BESTFIT = new LabelLayoutProperties.PositionType("BESTFIT", 3);
				LabelLayoutProperties.PositionType.L = new LabelLayoutProperties.PositionType("L", 4);
				LabelLayoutProperties.PositionType.R = new LabelLayoutProperties.PositionType("R", 5);
				LabelLayoutProperties.PositionType.T = new LabelLayoutProperties.PositionType("T", 6);
				LabelLayoutProperties.PositionType.B = new LabelLayoutProperties.PositionType("B", 7);
				LabelLayoutProperties.PositionType.INBASE = new LabelLayoutProperties.PositionType("INBASE", 8);
				// Array order matches ordinals 0 to 8.
				LabelLayoutProperties.PositionType.VALUES = new LabelLayoutProperties.PositionType[]
				{
					LabelLayoutProperties.PositionType.CTR,
					LabelLayoutProperties.PositionType.INEND,
					LabelLayoutProperties.PositionType.OUTEND,
					LabelLayoutProperties.PositionType.BESTFIT,
					LabelLayoutProperties.PositionType.L,
					LabelLayoutProperties.PositionType.R,
					LabelLayoutProperties.PositionType.T,
					LabelLayoutProperties.PositionType.B,
					LabelLayoutProperties.PositionType.INBASE
				};
			}
		}
	}
}
