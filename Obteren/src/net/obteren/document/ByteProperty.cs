/*
 * Holds one byte value together with a flag recording whether it was explicitly set. The
 * constructors and setValueNoDirty leave or copy the flag, setValue raises it, and reset clears
 * both fields. assign merges another instance according to a mode, using the inherited
 * calcAssignMode and calcSet to decide whether to copy and what the flag becomes. equals, hashCode
 * and toString all read the byte as signed.
 */
using System;
namespace net.obteren.document
{
	[Serializable]
	public class ByteProperty : Property
	{
		private byte value;
		private bool @set;
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public ByteProperty()
		{
			unchecked
			{
				this.value = 0;
				this.@set = false;
			}
		}
		
		/// <summary>
		/// Stores the given value but keeps the flag false, so isSet reports false until setValue
		/// or assign raises it.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public ByteProperty(byte value)
		{
			unchecked
			{
				this.value = (byte)((sbyte) value);
				this.@set = false;
			}
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public ByteProperty(ByteProperty src)
		{
			unchecked
			{
				value = src.value;
				@set = src.@set;
			}
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void  assign(ByteProperty src, int mode)
		{
			unchecked
			{
				// Captured before any copy, so calcSet sees whether the two values matched
				// originally rather than after the overwrite.
				bool same = value == src.value;
				bool change = false;
				// The value is copied only when calcAssignMode agrees and the mode carries no
				// COPY_NONE bit; the flag is recomputed in either case.
				if (calcAssignMode(@set, src.@set, mode) && ((mode & COPY_NONE) == 0))
				{
					value = src.value;
					change = true;
				}
				@set = calcSet(same, @set, src.@set, change, mode);
			}
		}
		
		public override void  reset()
		{
			unchecked
			{
				value = 0;
				@set = false;
			}
		}
		public virtual byte getValue()
		{
			unchecked
			{
				return value;
			}
		}
		public virtual void  setValue(byte value)
		{
			unchecked
			{
				this.value = value;
				@set = true;
			}
		}
		public override bool isSet()
		{
			unchecked
			{
				return @set;
			}
		}
		/// <summary>
		/// Changes the value without touching the flag, so an unset property stays unset.
		/// </summary>
		public virtual void  setValueNoDirty(byte value)
		{
			unchecked
			{
				this.value = value;
			}
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override bool equals(System.Object o)
		{
			unchecked
			{
				if (this == o)
				{
					return true;
				}
				// Requires the exact same runtime type, so an instance of a subclass never equals
				// a plain ByteProperty.
				if (o == null || GetType() != o.GetType())
				{
					return false;
				}
				
				ByteProperty that = (ByteProperty) o;
				
				if (this.@set != that.@set)
				{
					return false;
				}
				if ((sbyte) value != (sbyte) that.value)
				{
					return false;
				}
				
				return true;
			}
		}
		public override int hashCode()
		{
			unchecked
			{
				// Example: value 200 reads as -56 signed, and with the flag set this returns -56 +
				// 31 = -25.
				return (sbyte) value + (this.@set?31:0);
			}
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override System.String toString()
		{
			unchecked
			{
				// Example: value 65 with the flag set gives "65/A(true)".
				return new java.lang.StringBuilder().append((sbyte) value).append("/").append((char) (sbyte) value).append("(").append(this.@set).append(')').toString();
			}
		}
		
		[IKVM.Attributes.HideFromJava()]
		protected ByteProperty(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}
	}
}
