/*
 * Holds an immutable pair of an id string and an integer value, with equals and hashCode defined
 * on both fields so instances can act as value keys. Instances are built from the two values or
 * copied field by field from another instance.
 */
using System;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using net.obteren.env;
namespace net.obteren.document.element.word
{
	public sealed class FitTextProperty : java.lang.Object
	{
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private string id;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private int val;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			184,
			136,
			108,
			108
		})]
		public FitTextProperty(FitTextProperty src) : base()
		{
			// The copy shares the id string, which is safe because neither field is ever
			// reassigned.
			id = src.id;
			val = src.val;
		}

		public int getVal()
		{
			return val;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			11,
			119,
			108
		})]
		public override int hashCode()
		{
			// A null id hashes as 0, so an id of null with val 5 gives 31 * 0 + 5 = 5.
			int hash = id != null ? java.lang.String.instancehelper_hashCode(id) : 0;
			hash = 31 * hash + val;
			return hash;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			167,
			104,
			103,
			103
		})]
		public FitTextProperty(string id, int val) : base()
		{
			this.id = id;
			this.val = val;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			175,
			104,
			103,
			103
		})]
		private FitTextProperty() : base()
		{
			// Private empty form: null id and zero value.
			id = null;
			val = 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			191,
			102,
			147,
			135,
			112,
			159,
			8
		})]
		public override bool equals(object o)
		{
			if (this == o)
			{
				return true;
			}
			// Requires the exact same runtime type, not just a compatible one.
			if (o == null || this.GetType() != o.GetType())
			{
				return false;
			}
			FitTextProperty fitTextProperty = (FitTextProperty)o;
			if (val != fitTextProperty.val)
			{
				return false;
			}
			// Two null ids count as equal, and a null id never equals a non-null one.
			if (id != null)
			{
				return java.lang.String.instancehelper_equals(id, fitTextProperty.id);
			}
			return fitTextProperty.id == null;
		}

		public string getId()
		{
			return id;
		}
	}
}
