/*
 * Holds the seven borders of a document element (four outer sides plus horizontal, vertical and
 * between) and two optional strings, display and offsetFrom. It offers immutable-style updates:
 * every dupWithOverrides, scale and setNullBordersToNone call builds a new instance and leaves
 * this one unchanged. The nested ProcessBorder merges one hierarchy level's borders into an
 * accumulated result as part of PropertyChaining. Equality, hashing and toString cover the seven
 * sides only. Only the two string-taking constructors and copyOfWithDefaultNone set display and
 * offsetFrom, so every other derived copy has both as null.
 */
using System;
using System.Runtime.Serialization;
using System.Security;
namespace net.obteren.document
{
	[global::IKVM.Attributes.Implements(new string[]
	{
		"java.io.Serializable"
	})]
	[Serializable]
	public sealed class BorderProperty : java.lang.Object, java.io.Serializable.__Interface, ISerializable
	{
		// Merge step for border properties. It is constructed with four flags saying which sides
		// of the element lie on an outer edge. process is then called once per level, with the
		// previous result fed back in as combinedResult.
		public class ProcessBorder : java.lang.Object, PropertyChaining.ProcessProperty
		{
			/// <summary>
			/// Edge flags from the constructor. process copies them into locals before any change,
			/// so a tableStyleType that forces a side to edge for one call does not carry over to
			/// the next call.
			/// </summary>
			private bool leftIsEdge;
			private bool topIsEdge;
			private bool rightIsEdge;
			private bool bottomIsEdge;
			/// <summary>
			/// Returns true when the combined border should be kept instead of this level's border.
			/// That needs a non-null, non-nil combined border, a hierarchy other than 1, 5, 8 or 9,
			/// and a non-null level border that isBorderNone treats as none. For example, hierarchy
			/// 2, a level border of type none and a combined single line keeps the combined line.
			/// </summary>
			[global::IKVM.Attributes.LineNumberTable(new byte[]
			{
				161,
				125,
				209,
				130,
				207,
				105,
				235,
				59
			})]
			private bool shouldOverrideBorder(int propertyType, int hierarchy, Border levelBorder, Border combinedBorder)
			{
				// A missing combined border has nothing to keep, and hierarchies 1, 5 and 9 always
				// take the level's value.
				if (combinedBorder == null || hierarchy == 9 || hierarchy == 5 || hierarchy == 1)
				{
					return false;
				}
				return !(levelBorder == null || hierarchy == 8 || hierarchy == 9 || !this.isBorderNone(levelBorder, propertyType) || combinedBorder.isNil());
			}
			/// <summary>
			/// Paragraph properties never count as none here, so a paragraph's explicit none border
			/// always replaces the combined one.
			/// </summary>
			[global::IKVM.Attributes.LineNumberTable(new byte[]
			{
				161,
				140,
				108,
				130
			})]
			private bool isBorderNone(Border border, int propertyType)
			{
				return propertyType != PropertyChaining.PROPERTY_PARA && border.isNone();
			}
			/// <summary>
			/// Each flag marks whether that side of the element is on an outer edge. That decides
			/// whether process uses the level's outer-side border or its inner horizontal or
			/// vertical border.
			/// </summary>
			[global::IKVM.Attributes.LineNumberTable(new byte[]
			{
				159,
				36,
				169,
				105,
				103,
				103,
				103,
				103
			})]
			public ProcessBorder(bool leftIsEdge, bool topIsEdge, bool rightIsEdge, bool bottomIsEdge)
			{
				this.leftIsEdge = leftIsEdge;
				this.topIsEdge = topIsEdge;
				this.rightIsEdge = rightIsEdge;
				this.bottomIsEdge = bottomIsEdge;
			}
			/// <summary>
			/// Both objects must be BorderProperty instances, or the casts throw. If the level sets
			/// none of its seven sides, the combined object is returned unchanged. Otherwise each
			/// side takes one of three values. It keeps the combined border when
			/// shouldOverrideBorder says so. It takes the level's inner border when the side is not
			/// an edge and the hierarchy is 1, 2, 8 or 9. In every other case it takes the level's
			/// own side.
			/// </summary>
			[global::IKVM.Attributes.LineNumberTable(new byte[]
			{
				161,
				66,
				103,
				135,
				121,
				120,
				170,
				246,
				70,
				118,
				119,
				119,
				119,
				119,
				119,
				183,
				127,
				1,
				255,
				28,
				69,
				102,
				226,
				69,
				102,
				226,
				69,
				204,
				108,
				127,
				2,
				127,
				2,
				127,
				2,
				154,
				114,
				114,
				237,
				56,
				230,
				74
			})]
			public virtual PropertyChaining.ProcessStatus process(object combinedResult, object thisLevel, int hierarchy, int tableStyleType, int propertyType)
			{
				BorderProperty combined = (BorderProperty)combinedResult;
				BorderProperty levelProperty = (BorderProperty)thisLevel;
				if (levelProperty.getLeft() != null || levelProperty.getTop() != null || levelProperty.getRight() != null || levelProperty.getBottom() != null || levelProperty.getHorizontal() != null || levelProperty.getVertical() != null || levelProperty.getBetween() != null)
				{
					// For inner-border hierarchies, a side that is not an edge draws from the
					// level's horizontal or vertical border instead of its outer side.
					bool useInnerBorders = hierarchy == 8 || hierarchy == 2 || hierarchy == 9 || hierarchy == 1;
					bool overrideLeft = shouldOverrideBorder(propertyType, hierarchy, levelProperty.left, combined.left);
					bool overrideRight = shouldOverrideBorder(propertyType, hierarchy, levelProperty.right, combined.right);
					bool overrideBottom = shouldOverrideBorder(propertyType, hierarchy, levelProperty.bottom, combined.bottom);
					bool overrideTop = shouldOverrideBorder(propertyType, hierarchy, levelProperty.top, combined.top);
					bool overrideHorizontal = shouldOverrideBorder(propertyType, hierarchy, levelProperty.horizontal, combined.horizontal);
					bool overrideVertical = shouldOverrideBorder(propertyType, hierarchy, levelProperty.vertical, combined.vertical);
					bool overrideBetween = shouldOverrideBorder(propertyType, hierarchy, levelProperty.between, combined.between);
					bool leftEdge = this.leftIsEdge;
					bool topEdge = this.topIsEdge;
					bool rightEdge = this.rightIsEdge;
					bool bottomEdge = this.bottomIsEdge;
					// Style types 1, 3, 6 and 8 treat top and bottom as edges. Types 2, 4, 5 and 7
					// treat left and right as edges. Types 9 to 12 treat all four sides as edges.
					// Any other value keeps the constructor's flags.
					switch (tableStyleType)
					{
						case 1:
						case 3:
						case 6:
						case 8:
							topEdge = bottomEdge = true;
							break;
						case 2:
						case 4:
						case 5:
						case 7:
							leftEdge = rightEdge = true;
							break;
						case 9:
						case 10:
						case 11:
						case 12:
							leftEdge = topEdge = rightEdge = bottomEdge = true;
							break;
					}
					// Example: hierarchy 2, leftIsEdge false, tableStyleType 0 and no override
					// give left the level's vertical border. If that vertical is null,
					// dupWithOverrides keeps the combined left. The new object carries null
					// display and offsetFrom.
					combined = combined.dupWithOverrides(overrideLeft ? combined.getLeft() : ((!leftEdge && useInnerBorders) ? levelProperty.getVertical() : levelProperty.getLeft()), overrideTop ? combined.getTop() : ((!topEdge && useInnerBorders) ? levelProperty.getHorizontal() : levelProperty.getTop()), overrideRight ? combined.getRight() : ((!rightEdge && useInnerBorders) ? levelProperty.getVertical() : levelProperty.getRight()), overrideBottom ? combined.getBottom() : ((!bottomEdge && useInnerBorders) ? levelProperty.getHorizontal() : levelProperty.getBottom()), overrideHorizontal ? combined.getHorizontal() : levelProperty.getHorizontal(), overrideVertical ? combined.getVertical() : levelProperty.getVertical(), overrideBetween ? combined.getBetween() : levelProperty.getBetween());
				}
				return new PropertyChaining.ProcessStatus(combined, false);
			}
		}
		// Shared instance with all seven sides set to Border.DEFAULT_NONE. It is built in the
		// static constructor and returned by copyOfWithDefaultNone for null input.
		public static BorderProperty DEFAULT_NONE;
		public const string LEFT = "left";
		public const string TOP = "top";
		public const string RIGHT = "right";
		public const string BOTTOM = "bottom";
		public const string HORIZONTAL = "horizontal";
		public const string VERTICAL = "vertical";
		public const string BETWEEN = "between";
		// Default selector for the sides-based dupWithOverrides, which matches side names by
		// substring.
		public const string ALL = "left;top;right;bottom;horizontal;vertical;between";
		public const string DISPLAY_ALL_PAGES = "allPages";
		public const string DISPLAY_FIRST_PAGE = "firstPage";
		public const string DISPLAY_NOT_FIRST_PAGE = "notFirstPage";
		public const string OFFSET_FROM_PAGE = "page";
		public const string OFFSET_FROM_TEXT = "text";
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private Border top;
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private Border left;
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private Border bottom;
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private Border right;
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private Border horizontal;
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private Border vertical;
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private Border between;
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private string display;
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private string offsetFrom;
		public Border getLeft()
		{
			return this.left;
		}
		public Border getTop()
		{
			return this.top;
		}
		public Border getRight()
		{
			return this.right;
		}
		public Border getBottom()
		{
			return this.bottom;
		}
		public Border getHorizontal()
		{
			return this.horizontal;
		}
		public Border getVertical()
		{
			return this.vertical;
		}
		public Border getBetween()
		{
			return this.between;
		}
		// A null argument keeps this object's border for that side, so this overload cannot clear
		// a side to null. The copy has null display and offsetFrom.
		[global::IKVM.Attributes.LineNumberTable(151)]
		public BorderProperty dupWithOverrides(Border left, Border top, Border right, Border bottom, Border horizontal, Border vertical, Border between)
		{
			return new BorderProperty((left != null) ? left : this.left, (top != null) ? top : this.top, (right != null) ? right : this.right, (bottom != null) ? bottom : this.bottom, (horizontal != null) ? horizontal : this.horizontal, (vertical != null) ? vertical : this.vertical, (between != null) ? between : this.between);
		}
		// Seven-side constructor; display and offsetFrom are always null here.
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			55,
			104,
			114,
			103,
			103,
			103,
			104,
			104,
			104,
			104
		})]
		public BorderProperty(Border left, Border top, Border right, Border bottom, Border horizontal, Border vertical, Border between)
		{
			this.offsetFrom = null;
			this.display = null;
			this.left = left;
			this.top = top;
			this.right = right;
			this.bottom = bottom;
			this.horizontal = horizontal;
			this.vertical = vertical;
			this.between = between;
		}
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			77,
			104,
			103,
			103,
			103,
			104,
			104,
			104,
			104,
			104,
			104
		})]
		public BorderProperty(string display, string offsetFrom, Border left, Border top, Border right, Border bottom, Border horizontal, Border vertical, Border between)
		{
			this.display = display;
			this.offsetFrom = offsetFrom;
			this.left = left;
			this.top = top;
			this.right = right;
			this.bottom = bottom;
			this.horizontal = horizontal;
			this.vertical = vertical;
			this.between = between;
		}
		// Applies type, width and color to each side whose name occurs in sides, and copies the
		// other sides over as they are. A null sides value selects all seven sides. An existing
		// border is updated through Border.dupWithOverrides, which also receives makeVisible. A
		// missing border is created fresh from type, width and color, so type and width must be
		// non-null whenever a selected side is null. Example: sides "left;top" updates left and
		// top and copies the other five. The result has null display and offsetFrom.
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			89,
			163,
			99,
			103,
			102,
			127,
			56,
			127,
			56,
			127,
			56,
			127,
			56,
			127,
			56,
			127,
			56,
			255,
			57,
			57
		})]
		public BorderProperty dupWithOverrides(string sides, java.lang.Integer type, java.lang.Integer width, ColorProperty color, bool makeVisible)
		{
			if (sides == null)
			{
				sides = "left;top;right;bottom;horizontal;vertical;between";
			}
			Border newLeft;
			// Matching uses Contains, so any string that includes "left", such as "left;right",
			// selects this side.
			if (sides.Contains("left"))
			{
				if (this.left != null)
				{
					newLeft = this.left.dupWithOverrides(type, width, color, makeVisible);
				}
				else
				{
					// makeVisible is not passed to a newly created border; it reaches only
					// existing borders through their dupWithOverrides.
					newLeft = new Border(type.intValue(), width.intValue(), color);
				}
			}
			else
			{
				newLeft = this.left;
			}
			Border newTop;
			if (sides.Contains("top"))
			{
				if (this.top != null)
				{
					newTop = this.top.dupWithOverrides(type, width, color, makeVisible);
				}
				else
				{
					newTop = new Border(type.intValue(), width.intValue(), color);
				}
			}
			else
			{
				newTop = this.top;
			}
			Border newRight;
			if (sides.Contains("right"))
			{
				if (this.right != null)
				{
					newRight = this.right.dupWithOverrides(type, width, color, makeVisible);
				}
				else
				{
					newRight = new Border(type.intValue(), width.intValue(), color);
				}
			}
			else
			{
				newRight = this.right;
			}
			Border newBottom;
			if (sides.Contains("bottom"))
			{
				if (this.bottom != null)
				{
					newBottom = this.bottom.dupWithOverrides(type, width, color, makeVisible);
				}
				else
				{
					newBottom = new Border(type.intValue(), width.intValue(), color);
				}
			}
			else
			{
				newBottom = this.bottom;
			}
			Border newHorizontal;
			if (sides.Contains("horizontal"))
			{
				if (this.horizontal != null)
				{
					newHorizontal = this.horizontal.dupWithOverrides(type, width, color, makeVisible);
				}
				else
				{
					newHorizontal = new Border(type.intValue(), width.intValue(), color);
				}
			}
			else
			{
				newHorizontal = this.horizontal;
			}
			Border newVertical;
			if (sides.Contains("vertical"))
			{
				if (this.vertical != null)
				{
					newVertical = this.vertical.dupWithOverrides(type, width, color, makeVisible);
				}
				else
				{
					newVertical = new Border(type.intValue(), width.intValue(), color);
				}
			}
			else
			{
				newVertical = this.vertical;
			}
			Border newBetween;
			if (sides.Contains("between"))
			{
				if (this.between != null)
				{
					newBetween = this.between.dupWithOverrides(type, width, color, makeVisible);
				}
				else
				{
					newBetween = new Border(type.intValue(), width.intValue(), color);
				}
			}
			else
			{
				newBetween = this.between;
			}
			return new BorderProperty(newLeft, newTop, newRight, newBottom, newHorizontal, newVertical, newBetween);
		}
		// Returns the given border unchanged, or a new Border.fromTwips(0, 0, null) when it is
		// null. setNullBordersToNone uses it to fill empty sides.
		[global::IKVM.Attributes.LineNumberTable(410)]
		private Border createNewBorder(Border border)
		{
			if (border != null)
			{
				return border;
			}
			return Border.fromTwips(0, 0, null);
		}
		// Four-side form; horizontal, vertical and between start as null.
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			41,
			112
		})]
		public BorderProperty(Border left, Border top, Border right, Border bottom) : this(left, top, right, bottom, null, null, null)
		{
		}
		// Same null-keeps-current rule as the seven-border overload, applied to display and
		// offsetFrom as well, so these two strings survive in the copy.
		[global::IKVM.Attributes.LineNumberTable(173)]
		public BorderProperty dupWithOverrides(string display, string offsetFrom, Border left, Border top, Border right, Border bottom, Border horizontal, Border vertical, Border between)
		{
			return new BorderProperty((display != null) ? display : this.display, (offsetFrom != null) ? offsetFrom : this.offsetFrom, (left != null) ? left : this.left, (top != null) ? top : this.top, (right != null) ? right : this.right, (bottom != null) ? bottom : this.bottom, (horizontal != null) ? horizontal : this.horizontal, (vertical != null) ? vertical : this.vertical, (between != null) ? between : this.between);
		}
		// Same as the five-argument overload with makeVisible false.
		[global::IKVM.Attributes.LineNumberTable(198)]
		public BorderProperty dupWithOverrides(string sides, java.lang.Integer type, java.lang.Integer width, ColorProperty color)
		{
			return this.dupWithOverrides(sides, type, width, color, false);
		}
		public string getDisplay()
		{
			return this.display;
		}
		public string getOffsetFrom()
		{
			return this.offsetFrom;
		}
		// Looks up a side by its exact name constant; matching is case-sensitive and, unlike
		// dupWithOverrides, does not use substrings. Any other value, including null and the ALL
		// list, throws IllegalArgumentException. A known side that is unset returns null.
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			160,
			187,
			109,
			103,
			109,
			103,
			109,
			103,
			109,
			103,
			109,
			103,
			109,
			103,
			109,
			103
		})]
		public Border getBorder(string side)
		{
			if ("left".Equals(side))
			{
				return this.left;
			}
			if ("top".Equals(side))
			{
				return this.top;
			}
			if ("right".Equals(side))
			{
				return this.right;
			}
			if ("bottom".Equals(side))
			{
				return this.bottom;
			}
			if ("horizontal".Equals(side))
			{
				return this.horizontal;
			}
			if ("vertical".Equals(side))
			{
				return this.vertical;
			}
			if ("between".Equals(side))
			{
				return this.between;
			}
			string message = new java.lang.StringBuilder().append("side ").append(side).append(" not a legal border side").toString();
			throw new java.lang.IllegalArgumentException(message);
		}
		// Counts only the four outer sides that are non-null and not nil, so the result is 0 to 4.
		// Horizontal, vertical and between are never counted.
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			160,
			210,
			98,
			117,
			100,
			117,
			100,
			117,
			100,
			117,
			100
		})]
		public int getNumLines()
		{
			int lineCount = 0;
			if (this.left != null && !this.left.isNil())
			{
				lineCount++;
			}
			if (this.top != null && !this.top.isNil())
			{
				lineCount++;
			}
			if (this.right != null && !this.right.isNil())
			{
				lineCount++;
			}
			if (this.bottom != null && !this.bottom.isNil())
			{
				lineCount++;
			}
			return lineCount;
		}
		// True when each of the seven sides is null or reports isNil. An object with all sides
		// null is therefore nil.
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			160,
			227,
			117,
			98,
			117,
			98,
			117,
			98,
			117,
			98,
			117,
			98,
			117,
			98,
			117,
			98
		})]
		public bool isNil()
		{
			return (this.top == null || this.top.isNil()) && (this.left == null || this.left.isNil()) && (this.bottom == null || this.bottom.isNil()) && (this.right == null || this.right.isNil()) && (this.horizontal == null || this.horizontal.isNil()) && (this.vertical == null || this.vertical.isNil()) && (this.between == null || this.between.isNil());
		}
		// Like isNil, but it tests each side's type field directly against Border.NIL instead of
		// calling the side's isNil.
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			160,
			249,
			119,
			98,
			119,
			98,
			119,
			98,
			119,
			98,
			119,
			98,
			119,
			98,
			119,
			98
		})]
		public bool isNilExclusive()
		{
			return (this.top == null || this.top.type == Border.NIL) && (this.left == null || this.left.type == Border.NIL) && (this.bottom == null || this.bottom.type == Border.NIL) && (this.right == null || this.right.type == Border.NIL) && (this.horizontal == null || this.horizontal.type == Border.NIL) && (this.vertical == null || this.vertical.type == Border.NIL) && (this.between == null || this.between.type == Border.NIL);
		}
		// True when each of the seven sides is null or reports isNone. It is false as soon as one
		// side is set and not none.
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			161,
			11,
			117,
			98,
			117,
			98,
			117,
			98,
			117,
			98,
			117,
			98,
			117,
			98,
			117,
			98
		})]
		public bool isNone()
		{
			return (this.top == null || this.top.isNone()) && (this.left == null || this.left.isNone()) && (this.bottom == null || this.bottom.isNone()) && (this.right == null || this.right.isNone()) && (this.horizontal == null || this.horizontal.isNone()) && (this.vertical == null || this.vertical.isNone()) && (this.between == null || this.between.isNone());
		}
		// Builds a copy in which each null side is filled by createNewBorder and each non-null
		// side is reused as is. display and offsetFrom are not carried over.
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			161,
			29,
			109,
			109,
			109,
			109,
			110,
			110,
			110
		})]
		public BorderProperty setNullBordersToNone()
		{
			Border newTop = this.createNewBorder(this.top);
			Border newLeft = this.createNewBorder(this.left);
			Border newRight = this.createNewBorder(this.right);
			Border newBottom = this.createNewBorder(this.bottom);
			Border newHorizontal = this.createNewBorder(this.horizontal);
			Border newVertical = this.createNewBorder(this.vertical);
			Border newBetween = this.createNewBorder(this.between);
			// The constructor takes left first, so newLeft and newTop are passed in
			// swapped order. This keeps each value on its own side.
			return new BorderProperty(newLeft, newTop, newRight, newBottom, newHorizontal, newVertical, newBetween);
		}
		// Two objects are equal when all seven sides match: both null, or equal by Border.equals.
		// display and offsetFrom are ignored, which keeps this consistent with hashCode.
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			161,
			150,
			102,
			147,
			135,
			127,
			8,
			127,
			8,
			127,
			8,
			127,
			8,
			127,
			8,
			127,
			8
		})]
		public override bool equals(object o)
		{
			if (this == o)
			{
				return true;
			}
			if (o == null || this.GetType() != o.GetType())
			{
				return false;
			}
			BorderProperty borderProperty = (BorderProperty)o;
			if ((this.top != null) ? !this.top.equals(borderProperty.top) : (borderProperty.top != null))
			{
				return false;
			}
			if ((this.left != null) ? !this.left.equals(borderProperty.left) : (borderProperty.left != null))
			{
				return false;
			}
			if ((this.bottom != null) ? !this.bottom.equals(borderProperty.bottom) : (borderProperty.bottom != null))
			{
				return false;
			}
			if ((this.right != null) ? !this.right.equals(borderProperty.right) : (borderProperty.right != null))
			{
				return false;
			}
			if ((this.horizontal != null) ? !this.horizontal.equals(borderProperty.horizontal) : (borderProperty.horizontal != null))
			{
				return false;
			}
			if ((this.vertical != null) ? !this.vertical.equals(borderProperty.vertical) : (borderProperty.vertical != null))
			{
				return false;
			}
			return (this.between != null) ? this.between.equals(borderProperty.between) : (borderProperty.between == null);
		}
		// Combines the seven side hashes in the order top, left, bottom, right, horizontal,
		// vertical, between, using multiplier 31. A null side adds 0. Arithmetic wraps on
		// overflow, because C# int math is unchecked by default. Example: all sides null gives 0,
		// and a lone between with hash h gives h.
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			161,
			168,
			119,
			124,
			124,
			124,
			124,
			124,
			124
		})]
		public override int hashCode()
		{
			int hash = (this.top == null) ? 0 : this.top.hashCode();
			hash = 31 * hash + ((this.left == null) ? 0 : this.left.hashCode());
			hash = 31 * hash + ((this.bottom == null) ? 0 : this.bottom.hashCode());
			hash = 31 * hash + ((this.right == null) ? 0 : this.right.hashCode());
			hash = 31 * hash + ((this.horizontal == null) ? 0 : this.horizontal.hashCode());
			hash = 31 * hash + ((this.vertical == null) ? 0 : this.vertical.hashCode());
			return 31 * hash + ((this.between == null) ? 0 : this.between.hashCode());
		}
		// Shows the seven sides, starting with between; display and offsetFrom are not shown.
		[global::IKVM.Attributes.LineNumberTable(551)]
		public override string toString()
		{
			return new java.lang.StringBuilder().append("BorderProperty{between=").append(this.between).append(", top=").append(this.top).append(", left=").append(this.left).append(", bottom=").append(this.bottom).append(", right=").append(this.right).append(", horizontal=").append(this.horizontal).append(", vertical=").append(this.vertical).append('}').toString();
		}
		// Scales each non-null side by pct through Border.scale and keeps null sides null. The
		// copy has null display and offsetFrom.
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			161,
			194,
			115,
			120,
			120,
			120,
			120,
			120,
			120,
			236,
			57
		})]
		public BorderProperty scale(double pct)
		{
			Border scaledLeft = (this.left != null) ? this.left.scale(@pct) : null;
			Border scaledTop = (this.top != null) ? this.top.scale(@pct) : null;
			Border scaledRight = (this.right != null) ? this.right.scale(@pct) : null;
			Border scaledBottom = (this.bottom != null) ? this.bottom.scale(@pct) : null;
			Border scaledHorizontal = (this.horizontal != null) ? this.horizontal.scale(@pct) : null;
			Border scaledVertical = (this.vertical != null) ? this.vertical.scale(@pct) : null;
			Border scaledBetween = (this.between != null) ? this.between.scale(@pct) : null;
			return new BorderProperty(scaledLeft, scaledTop, scaledRight, scaledBottom, scaledHorizontal, scaledVertical, scaledBetween);
		}
		// Returns a copy with no nulls. Null sides become Border.DEFAULT_NONE, a null display
		// becomes "allPages" and a null offsetFrom becomes "page". A null argument instead returns
		// the shared DEFAULT_NONE itself, whose display and offsetFrom stay null.
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			161,
			210,
			99,
			166,
			103,
			103,
			103,
			103,
			104,
			104,
			136
		})]
		public static BorderProperty copyOfWithDefaultNone(BorderProperty borderProperty)
		{
			if (borderProperty == null)
			{
				return BorderProperty.DEFAULT_NONE;
			}
			Border srcLeft = borderProperty.getLeft();
			Border srcRight = borderProperty.getRight();
			Border srcTop = borderProperty.getTop();
			Border srcBottom = borderProperty.getBottom();
			Border srcHorizontal = borderProperty.getHorizontal();
			Border srcVertical = borderProperty.getVertical();
			Border srcBetween = borderProperty.getBetween();
			string display = (borderProperty.display != null) ? borderProperty.display : "allPages";
			string offsetFrom = (borderProperty.offsetFrom != null) ? borderProperty.offsetFrom : "page";
			Border left = (srcLeft != null) ? srcLeft : Border.DEFAULT_NONE;
			Border top = (srcTop != null) ? srcTop : Border.DEFAULT_NONE;
			Border right = (srcRight != null) ? srcRight : Border.DEFAULT_NONE;
			Border bottom = (srcBottom != null) ? srcBottom : Border.DEFAULT_NONE;
			Border horizontal = (srcHorizontal != null) ? srcHorizontal : Border.DEFAULT_NONE;
			Border vertical = (srcVertical != null) ? srcVertical : Border.DEFAULT_NONE;
			Border between = (srcBetween != null) ? srcBetween : Border.DEFAULT_NONE;
			return new BorderProperty(display, offsetFrom, left, top, right, bottom, horizontal, vertical, between);
		}
		// Serialization is handed to the IKVM runtime's writeObject, which pairs with the
		// readObject call in the protected constructor below.
		[global::IKVM.Attributes.HideFromJava]
		[SecurityCritical]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			global::ikvm.@internal.Serialization.writeObject(this, info);
		}
		// Deserialization constructor used by .NET serialization; the IKVM runtime's readObject
		// fills the fields from info.
		[global::IKVM.Attributes.HideFromJava]
		protected BorderProperty(SerializationInfo info, StreamingContext context)
		{
			global::ikvm.@internal.Serialization.readObject(this, info);
		}
		// Runs before first use of the class, so DEFAULT_NONE is set before copyOfWithDefaultNone
		// can return it.
		[global::IKVM.Attributes.LineNumberTable(23)]
		static BorderProperty()
		{
			BorderProperty.DEFAULT_NONE = new BorderProperty(Border.DEFAULT_NONE, Border.DEFAULT_NONE, Border.DEFAULT_NONE, Border.DEFAULT_NONE, Border.DEFAULT_NONE, Border.DEFAULT_NONE, Border.DEFAULT_NONE);
		}
	}
}
