/*
 * Holds one char together with a flag recording whether it was explicitly set, with the same
 * members as the byte-valued property. The value constructor leaves the flag false, setValue
 * raises it, setValueNoDirty leaves it alone and reset clears both. There are two merge methods:
 * the single-argument assign only fills an unset property from a set source, while the mode-based
 * assign defers to the inherited calcAssignMode and calcSet.
 */
using System;
namespace net.obteren.document
{
	[Serializable]
	public class CharProperty : Property
	{
		private char value;
		private bool @set;
		
		public virtual char getValue()
		{
			return value;
		}
		public virtual void  setValue(char value)
		{
			this.value = value;
			this.@set = true;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public CharProperty()
		{
			this.value = '\0';
			this.@set = false;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public CharProperty(char value)
		{
			this.value = value;
			this.@set = false;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public CharProperty(CharProperty src)
		{
			value = src.value;
			@set = src.@set;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void  assign(CharProperty src)
		{
			// Copies only when this side is unset and the source is set; because it goes through
			// setValue, this flag is raised too, so a later call with another source does nothing.
			if (!@set && src.@set)
			{
				setValue(src.getValue());
			}
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void  assign(CharProperty src, int mode)
		{
			// Compared before the copy so calcSet receives the original match, not the post-copy
			// one.
			bool same = value == src.value;
			bool change = false;
			if (calcAssignMode(@set, src.@set, mode) && ((mode & COPY_NONE) == 0))
			{
				value = src.value;
				change = true;
			}
			@set = calcSet(same, @set, src.@set, change, mode);
		}
		
		public override void  reset()
		{
			value = '\0';
			@set = false;
		}
		public override bool isSet()
		{
			return @set;
		}
		public virtual void  setValueNoDirty(char value)
		{
			this.value = value;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override bool equals(System.Object o)
		{
			if (this == o)
			{
				return true;
			}
			if (o == null || GetType() != o.GetType())
			{
				return false;
			}
			
			CharProperty that = (CharProperty) o;
			
			// Both the flag and the char must match, so two unset properties holding different
			// chars are unequal.
			if (this.@set != that.@set)
			{
				return false;
			}
			if (value != that.value)
			{
				return false;
			}
			
			return true;
		}
		public override int hashCode()
		{
			int result;
			// Example: 'A' is 65, and with the flag set the result is 65 + 31 = 96.
			result = value;
			result += (this.@set?31:0);
			return result;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override System.String toString()
		{
			// Example: 'A' with the flag set gives "A(true)".
			return new java.lang.StringBuilder().append(value).append("(").append(this.@set).append(')').toString();
		}
		
		[IKVM.Attributes.HideFromJava()]
		protected CharProperty(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}
	}
}
