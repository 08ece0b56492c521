/*
 * ExcelFeatureSupport fills the FeatureSupport registry with spreadsheet XML elements and
 * attributes, each tied to a feature name shown to users. Some entries are marked supported and
 * most unsupported. Entries are keyed by an element alone, or by an element inside a parent
 * context (a single name or a list of names), optionally narrowed by an attribute value, where "*"
 * stands alongside specific values. initializeFeatureSupportMap runs the shape helper first, then
 * a handful of direct registrations, then the remaining helpers in a fixed order. Data validation
 * differs from the rest: it builds a composite feature with per-status messages and attaches
 * element triggers to it.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace net.obteren.xmlreport.errorhandling.officefeature
{
	public class ExcelFeatureSupport : FeatureSupport
	{
		/// <summary>
		/// The three supported "rect" entries cover mc:Fallback and mc:Choice paths. The same shape
		/// geometry under a plain anchor path is registered as an unsupported textbox or shape
		/// instead.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			26, 127, 0, 63, 8, 229,
			76, 127, 0, 63, 8, 229,
			77, 127, 0, 63, 8, 229,
			78, 127, 0, 63, 8, 229, 75,
			127, 0, 63, 8, 229, 74, 127,
			0, 63, 8, 229, 74, 255, 14,
			69, 191, 6
		}), MethodImpl(MethodImplOptions.NoInlining)]
		private void initXlsxShapeSupport()
		{
			// The context here is a list of three ancestor names rather than one parent name, so
			// the entry applies only along that nested path.
			addContextSupportedAttributeFeature(
				java.util.Arrays.asList((object[]) new string[3]
				{
					"mc:Fallback",
					"xdr:sp",
					"xdr:spPr"
				}), "a:prstGeom", "prst", "rect", "Excel Compatibility Shape", new int[2]
				{
					2,
					3
				});
			addContextSupportedAttributeFeature(
				java.util.Arrays.asList((object[]) new string[3]
				{
					"mc:Fallback",
					"xdr:pic",
					"xdr:spPr"
				}), "a:prstGeom", "prst", "rect", "Excel Compatibility Shape", new int[2]
				{
					2,
					3
				});
			addContextSupportedAttributeFeature(
				java.util.Arrays.asList((object[]) new string[3]
				{
					"mc:Choice",
					"xdr:sp",
					"xdr:spPr"
				}), "a:prstGeom", "prst", "rect", "Excel Compatibility Shape", new int[2]
				{
					2,
					3
				});
			// twoCellAnchor, oneCellAnchor and absoluteAnchor each get their own entry with the
			// same feature name and number list.
			addContextUnsupportedAttributeFeature(
				java.util.Arrays.asList((object[]) new string[3]
				{
					"xdr:twoCellAnchor",
					"xdr:sp",
					"xdr:spPr"
				}), "a:prstGeom", "prst", "rect", "Excel Textbox / Shape", new int[2]
				{
					2,
					3
				});
			addContextUnsupportedAttributeFeature(
				java.util.Arrays.asList((object[]) new string[3]
				{
					"xdr:oneCellAnchor",
					"xdr:sp",
					"xdr:spPr"
				}), "a:prstGeom", "prst", "rect", "Excel Textbox / Shape", new int[2]
				{
					2,
					3
				});
			addContextUnsupportedAttributeFeature(
				java.util.Arrays.asList((object[]) new string[3]
				{
					"xdr:absoluteAnchor",
					"xdr:sp",
					"xdr:spPr"
				}), "a:prstGeom", "prst", "rect", "Excel Textbox / Shape", new int[2]
				{
					2,
					3
				});
			// Registered after the specific "rect" entries and keyed on any prst value under
			// xdr:spPr. How it is weighed against those entries is decided by FeatureSupport.
			addContextUnsupportedAttributeFeature("xdr:spPr", "a:prstGeom", "prst", "*", "Excel Shapes", new int[2]
			{
				2,
				3
			});
			// Custom geometry is unsupported regardless of its attributes, because no attribute is
			// given.
			addContextUnsupportedFeature("xdr:spPr", "a:custGeom", "Excel Custom Shapes", new int[2]
			{
				2,
				3
			});
		}

		/// <summary>
		/// Each sparkline type value maps to its own feature name. "stacked" is reported as
		/// Win/Loss.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			121, 223, 19, 255, 9, 69,
			255, 19, 69, 191, 21
		}), MethodImpl(MethodImplOptions.NoInlining)]
		private void initXlsxSparklineSupport()
		{
			addContextUnsupportedAttributeFeature("x:extLst", "x14:sparklineGroup", "type", "line",
				"Sparklines (Line)", new int[3]
				{
					9,
					2,
					3
				});
			// Adds the sparklineGroup element under x:extLst with no attribute condition, using
			// the Line feature name.
			addContextUnsupportedFeature("x:extLst", "x14:sparklineGroup", "Sparklines (Line)", new int[3]
			{
				9,
				2,
				3
			});
			addContextUnsupportedAttributeFeature("x:extLst", "x14:sparklineGroup", "type", "column",
				"Sparklines (Column)", new int[3]
				{
					9,
					2,
					3
				});
			addContextUnsupportedAttributeFeature("x:extLst", "x14:sparklineGroup", "type", "stacked",
				"Sparklines (Win/Loss)", new int[3]
				{
					9,
					2,
					3
				});
		}

		/// <summary>
		/// Themes and format schemes are registered in pairs. The "Office" name is supported, while
		/// the "*" entry for the same element and attribute is unsupported.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			108, 127, 10, 191, 10, 191,
			19, 159, 21
		}), MethodImpl(MethodImplOptions.NoInlining)]
		private void initXlsxThemeAndEffectSupport()
		{
			addContextSupportedAttributeFeature("a:themeElements", "a:clrScheme", "name", "Office", "Excel Themes",
				new int[1]
				{
					3
				});
			addContextUnsupportedAttributeFeature("a:themeElements", "a:clrScheme", "name", "*", "Excel Themes",
				new int[1]
				{
					3
				});
			addContextSupportedAttributeFeature("a:themeElements", "a:fmtScheme", "name", "Office",
				"Excel Page Layout Effects", new int[3]
				{
					9,
					2,
					3
				});
			addContextUnsupportedAttributeFeature("a:themeElements", "a:fmtScheme", "name", "*",
				"Excel Page Layout Effects", new int[3]
				{
					9,
					2,
					3
				});
		}

		/// <summary>
		/// oMathPara and oMath are registered without a context, so they match wherever they occur.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			160, 77, 190, 254, 69, 159,
			16
		}), MethodImpl(MethodImplOptions.NoInlining)]
		private void initXlsxEquationSupport()
		{
			addUnsupportedFeature("m:oMathPara", "Mathematical Equations", new int[2]
			{
				2,
				3
			});
			addUnsupportedFeature("m:oMath", "Mathematical Equations", new int[2]
			{
				2,
				3
			});
			// Only OLE objects whose progId is "Equation.3" are registered here.
			addContextUnsupportedAttributeFeature("xdr:wsDr", "xdr:oleObj", "progId", "Equation.3",
				"Legacy Microsoft Equation 3.0", new int[2]
				{
					2,
					3
				});
		}

		/// <summary>
		/// Plain comments and threaded comments are separate features with the same number list.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			160, 91, 127, 9, 127, 11
		}), MethodImpl(MethodImplOptions.NoInlining)]
		private void initXlsxReviewSupport()
		{
			addContextUnsupportedFeature("x:comments", "comment", "Excel Comments", new int[3]
			{
				9,
				2,
				3
			});
			addContextUnsupportedFeature("ThreadedComments", "threadedComment", "Excel Threaded Comments", new int[3]
			{
				9,
				2,
				3
			});
		}

		[LineNumberTable(new byte[]
		{
			160, 112, 222, 159, 1
		}), MethodImpl(MethodImplOptions.NoInlining)]
		private void initXlsxTableSupport()
		{
			// Registered both with the "x:" prefix and without it, so the prefix doesn't decide
			// whether the element is caught.
			addUnsupportedFeature("x:tableStyleInfo", "Format as Table", new int[2]
			{
				2,
				3
			});
			addUnsupportedFeature("tableStyleInfo", "Format as Table", new int[2]
			{
				2,
				3
			});
		}

		/// <summary>
		/// Matches o:signatureline only inside v:shape.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			15, 159, 6
		}), MethodImpl(MethodImplOptions.NoInlining)]
		private void initXlsxSignatureLineSupport()
		{
			addContextUnsupportedFeature("v:shape", "o:signatureline", "Signature Lines", new int[2]
			{
				2,
				3
			});
		}

		/// <summary>
		/// Six header and footer elements, each registered in prefixed and unprefixed form under
		/// x:headerFooter, giving twelve entries with one shared feature name.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			160, 96, 127, 0, 127, 0,
			127, 0, 127, 0, 127, 0,
			127, 0, 127, 0, 127, 0,
			127, 0, 127, 0, 127, 0,
			127, 2
		}), MethodImpl(MethodImplOptions.NoInlining)]
		private void initXlsxHeaderFooterSupport()
		{
			addContextUnsupportedFeature("x:headerFooter", "x:oddHeader", "Header/Footer", new int[1]
			{
				3
			});
			addContextUnsupportedFeature("x:headerFooter", "oddHeader", "Header/Footer", new int[1]
			{
				3
			});
			addContextUnsupportedFeature("x:headerFooter", "x:oddFooter", "Header/Footer", new int[1]
			{
				3
			});
			addContextUnsupportedFeature("x:headerFooter", "oddFooter", "Header/Footer", new int[1]
			{
				3
			});
			addContextUnsupportedFeature("x:headerFooter", "x:evenHeader", "Header/Footer", new int[1]
			{
				3
			});
			addContextUnsupportedFeature("x:headerFooter", "evenHeader", "Header/Footer", new int[1]
			{
				3
			});
			addContextUnsupportedFeature("x:headerFooter", "x:evenFooter", "Header/Footer", new int[1]
			{
				3
			});
			addContextUnsupportedFeature("x:headerFooter", "evenFooter", "Header/Footer", new int[1]
			{
				3
			});
			addContextUnsupportedFeature("x:headerFooter", "x:firstHeader", "Header/Footer", new int[1]
			{
				3
			});
			addContextUnsupportedFeature("x:headerFooter", "firstHeader", "Header/Footer", new int[1]
			{
				3
			});
			addContextUnsupportedFeature("x:headerFooter", "x:firstFooter", "Header/Footer", new int[1]
			{
				3
			});
			addContextUnsupportedFeature("x:headerFooter", "firstFooter", "Header/Footer", new int[1]
			{
				3
			});
		}

		/// <summary>
		/// The composite feature must exist before its support statuses and triggers are attached.
		/// Two statuses are set: partial support with a note that only lists work, and unsupported,
		/// each with its own number list.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			160, 121, 113, 156, 159, 0,
			113, 115
		}), MethodImpl(MethodImplOptions.NoInlining)]
		private void initXlsxDataValidationSupport()
		{
			FeatureSupport.CompositeFeature compositeFeature =
				createCompositeFeature("Data Validation", "Data Validation");
			setCompositeFeatureSupport(compositeFeature,
				FeatureSupportResult.SupportStatus.PARTIALLY_SUPPORTED,
				"Only Data Validation Lists are supported", new int[1]
				{
					9
				});
			setCompositeFeatureSupport(compositeFeature, FeatureSupportResult.SupportStatus.UNSUPPORTED,
				"Data Validation not supported", new int[2]
				{
					2,
					3
				});
			// Two triggers lead to the same composite: dataValidations directly in the worksheet
			// and the x14 form inside an extension list.
			addContextCompositeFeatureTrigger(compositeFeature, "x:worksheet", "dataValidations");
			addContextCompositeFeatureTrigger(compositeFeature, "x:extLst", "x14:dataValidations");
		}

		[LineNumberTable(new byte[]
		{
			159, 163, 104
		}), MethodImpl(MethodImplOptions.NoInlining)]
		public ExcelFeatureSupport()
		{
		}

		/// <summary>
		/// Populates the registry by calling the helpers and the inline registrations in sequence.
		/// Calling it twice would register every entry again.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 169, 166, 223, 9, 223,
			4, 223, 14, 254, 71, 191,
			19, 102, 102, 102, 102, 102,
			134, 102, 104
		}), MethodImpl(MethodImplOptions.NoInlining)]
		public override void initializeFeatureSupportMap()
		{
			initXlsxShapeSupport();
			addContextUnsupportedFeature("xdr:wsDr", "am3d:model3d", "3D Models", new int[3]
			{
				9,
				2,
				3
			});
			addContextUnsupportedFeature("x:conditionalFormatting", "cfRule", "Conditional Formatting", new int[2]
			{
				2,
				3
			});
			// Matches any outlineLevelRow value on sheetFormatPr, with no parent context.
			addUnsupportedAttributeFeature("sheetFormatPr", "outlineLevelRow", "*", "Outline Grouping", new int[3]
			{
				9,
				2,
				3
			});
			// The presence of calcChain alone is reported under the Outline Subtotals feature
			// name.
			addUnsupportedFeature("calcChain", "Outline Subtotals", new int[2]
			{
				2,
				3
			});
			// The cell-image entry keys on element "s" inside rvStructures whose "t" attribute
			// equals "_localImage".
			addContextUnsupportedAttributeFeature("rvStructures", "s", "t", "_localImage", "Cell Image", new int[3]
			{
				9,
				2,
				3
			});
			initXlsxSparklineSupport();
			initXlsxThemeAndEffectSupport();
			initXlsxEquationSupport();
			initXlsxReviewSupport();
			initXlsxTableSupport();
			initXlsxSignatureLineSupport();
			initXlsxHeaderFooterSupport();
			initXlsxDataValidationSupport();
		}
	}
}
