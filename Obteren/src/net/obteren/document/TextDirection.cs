/*
 * Represents a text flow direction as an angle in degrees plus two flags, characters rotated and
 * bottom-up, and maps it to one of six WordML direction codes and their DOCX strings. Instances
 * come from raw fields, from a copy, or from one of the six codes. getWordMLDirection snaps the
 * angle to 0, 90 or 270 and combines that with the flags, and getDocxValue turns the code into a
 * string. Equality and hashing use all three raw fields, so two instances with the same code can
 * still differ.
 */
using IKVM.Attributes;
using ikvm.runtime;
using net.obteren.env;
using net.obteren.util;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
namespace net.obteren.document
{
	[Implements(new string[]
	{
		"java.io.Serializable"
	})]
	[global::System.Serializable]
	public class TextDirection : java.lang.Object, java.io.Serializable.__Interface, ISerializable
	{
		// Created by the static constructor with angle 0 and both flags false, which maps to code
		// 0, and exposed through DEFAULT_TEXT_DIRECTION.
		internal static TextDirection defaultTextDirection;
		// For each of these six codes d, new TextDirection(d).getWordMLDirection() returns d.
		public const int TEXT_DIR_LEFT_RIGHT_TOP_BOTTOM = 0;
		public const int TEXT_DIR_BOTTOM_TOP_LEFT_RIGHT = 1;
		public const int TEXT_DIR_LEFT_RIGHT_TOP_BOTTOM_VERTICAL = 2;
		public const int TEXT_DIR_TOP_BOTTOM_LEFT_RIGHT_VERTICAL = 3;
		public const int TEXT_DIR_TOP_BOTTOM_RIGHT_LEFT = 4;
		public const int TEXT_DIR_TOP_BOTTOM_RIGHT_LEFT_VERTICAL = 5;
		// Not range-checked; the snapping in getWordMLDirection decides how any value is read.
		private int angle;
		private bool charsRotated;
		private bool bottomUp;
		public virtual bool isVertical()
		{
			// True exactly when getWordMLDirection snaps to 90 or 270; 45 and 315 count as
			// horizontal, 46 as vertical.
			return 45 < this.angle && this.angle < 315;
		}
		[LineNumberTable(new byte[]
		{
			6,
			136,
			103,
			114
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TextDirection()
		{
			TextDirection textDirection = this;
			this.charsRotated = false;
			textDirection.bottomUp = false;
			this.angle = 0;
		}
		public virtual int getAngle()
		{
			return this.angle;
		}
		[LineNumberTable(new byte[]
		{
			160,
			88,
			102,
			147,
			135,
			112,
			112,
			144
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool equals(object o)
		{
			TextDirection @this = this;
			bool result;
			if (this == o)
			{
				result = true;
			}
			else
			{
				// Requires an exact class match, so a subclass instance never equals a base
				// instance even with the same fields.
				if (o != null && @this.GetType() == o.GetType())
				{
					TextDirection textDirection = (TextDirection)o;
					// Compares raw angles, so angles 90 and 100 are unequal even though both yield
					// code 4.
					if (this.angle != textDirection.angle)
					{
						result = false;
					}
					else
					{
						if (this.bottomUp != textDirection.bottomUp)
						{
							result = false;
						}
						else
						{
							if (this.charsRotated != textDirection.charsRotated)
							{
								result = false;
							}
							else
							{
								result = true;
							}
						}
					}
				}
				else
				{
					result = false;
				}
			}
			return result;
		}
		public override int hashCode()
		{
			// The flags add 512 and 1024 to the angle; for example, angle 90 with characters
			// rotated gives 602.
			return this.angle + ((!this.charsRotated) ? 0 : 512) + ((!this.bottomUp) ? 0 : 1024);
		}
		public virtual int getWordMLDirection()
		{
			int snappedAngle;
			// An angle of 45 or less, including a negative one, or of 315 or more snaps to 0; 46
			// to 180 snaps to 90; 181 to 314 snaps to 270. For example, 200 snaps to 270 and gives
			// code 1.
			if (this.angle <= 45 || 315 <= this.angle)
			{
				snappedAngle = 0;
			}
			else
			{
				if (this.angle <= 180)
				{
					snappedAngle = 90;
				}
				else
				{
					snappedAngle = 270;
				}
			}
			int result;
			if (snappedAngle == 0)
			{
				if (this.charsRotated)
				{
					result = 2;
				}
				else
				{
					result = 0;
				}
			}
			else
			{
				// At 270 both flags are ignored.
				if (snappedAngle == 270)
				{
					result = 1;
				}
				else
				{
					// At 90, bottomUp is checked before charsRotated, so angle 90 with both flags
					// set yields 3.
					if (this.bottomUp)
					{
						result = 3;
					}
					else
					{
						if (this.charsRotated)
						{
							result = 5;
						}
						else
						{
							result = 4;
						}
					}
				}
			}
			return result;
		}
		[LineNumberTable(new byte[]
		{
			12,
			104,
			108,
			108,
			108
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TextDirection(TextDirection src)
		{
			this.angle = src.angle;
			this.bottomUp = src.bottomUp;
			this.charsRotated = src.charsRotated;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			125,
			68,
			104,
			103,
			103,
			103
		})]
		public TextDirection(int angle, bool charsRotated, bool bottomUp)
		{
			this.angle = angle;
			this.charsRotated = charsRotated;
			this.bottomUp = bottomUp;
		}
		[LineNumberTable(new byte[]
		{
			28,
			136,
			159,
			4,
			107,
			103,
			103,
			133,
			103,
			103,
			103,
			130,
			103,
			103,
			103,
			130,
			101,
			104,
			103,
			103,
			130,
			104,
			103,
			103,
			130,
			104,
			103,
			103,
			130,
			136
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TextDirection(int direction)
		{
			// Each case sets all three fields to values that getWordMLDirection maps back to the
			// same code.
			switch (direction)
			{
			case 0:
				this.angle = 0;
				this.charsRotated = false;
				this.bottomUp = false;
				return;
			case 1:
				this.angle = 270;
				this.charsRotated = false;
				this.bottomUp = false;
				return;
			case 2:
				this.angle = 0;
				this.charsRotated = true;
				this.bottomUp = false;
				return;
			case 3:
				TRAP.trap();
				this.angle = 90;
				this.charsRotated = true;
				this.bottomUp = true;
				return;
			case 4:
				this.angle = 90;
				this.charsRotated = false;
				this.bottomUp = false;
				return;
			case 5:
				this.angle = 90;
				this.charsRotated = true;
				this.bottomUp = false;
				return;
			// If the assert call returns, the fields keep their default zero and false values,
			// which is the same state as code 0.
			default:
				AssertException._assert(false);
				return;
			}
		}
		public virtual bool isCharsRotated()
		{
			return this.charsRotated;
		}
		public virtual bool isBottomUp()
		{
			return this.bottomUp;
		}
		[LineNumberTable(new byte[]
		{
			160,
			68,
			159,
			6,
			134,
			134,
			134,
			134,
			134,
			134,
			102
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getDocxValue(int reportType)
		{
			// Any angle ends up as one of the six strings, because only the snapped code is used.
			switch (this.getWordMLDirection())
			{
			case 0:
				return "lrTb";
			case 1:
				return "btLr";
			case 2:
				return "lrTbV";
			case 3:
				return "tbLrV";
			case 4:
				return "tbRl";
			case 5:
				return "tbRlV";
			default:
				// getWordMLDirection returns only 0 to 5, so this falls back to the horizontal
				// string.
				AssertException._assert(false);
				return "lrTb";
			}
		}
		static TextDirection()
		{
			TextDirection.defaultTextDirection = new TextDirection();
		}
		[HideFromJava]
		public static implicit operator java.io.Serializable(TextDirection o)
		{
			return java.io.Serializable.Cast(o);
		}
		[SecurityCritical]
		[HideFromJava]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			ikvm.@internal.Serialization.writeObject(this, info);
		}
		void ISerializable.GetObjectData(SerializationInfo param_0, StreamingContext param_1)
		{
			this.GetObjectData(param_0, param_1);
		}
		[HideFromJava]
		protected TextDirection(SerializationInfo info, StreamingContext context)
		{
			// Fields are restored by the IKVM serialization helper instead of by the assignments
			// the other constructors make.
			ikvm.@internal.Serialization.readObject(this, info);
		}
		public static TextDirection DEFAULT_TEXT_DIRECTION
		{
			[HideFromJava]
			get
			{
				return TextDirection.defaultTextDirection;
			}
		}
	}
}
