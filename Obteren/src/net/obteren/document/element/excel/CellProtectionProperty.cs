using System;

namespace net.obteren.document.element.excel
{
	/// <summary>
	/// Holds the hidden and locked flags as boxed booleans, where null means the flag is left
	/// unspecified so that merges can skip it.
	/// </summary>
	[Serializable]
	public class CellProtectionProperty : net.obteren.document.Property
	{
		//////////////////////////////////////////////////////////////////////
		// ATTRIBUTES
		public java.lang.Boolean hidden;

		public java.lang.Boolean locked;

		// true if this cell hidden. REF: Excel element 'hidden'
		// true if this cell is locked. REF: Excel element 'locked'
		//////////////////////////////////////////////////////////////////////
		// PUBLIC ACCESSOR METHODS
		/// <summary>Creates an unset copy of this Cell Protection object.</summary>
		/// <remarks>Creates an unset copy of this Cell Protection object.</remarks>
		public CellProtectionProperty()
		{
		}

		/// <summary>Copies a cell protection object.</summary>
		/// <remarks>Copies a cell protection object.</remarks>
		public CellProtectionProperty(net.obteren.document.element.excel.CellProtectionProperty
			 src)
		{
			// Copies the flag references as they are, so an unset flag stays unset; src must not
			// be null.
			hidden = src.hidden;
			locked = src.locked;
		}

		/// <summary>If true, the cell is hidden.</summary>
		/// <remarks>If true, the cell is hidden.</remarks>
		public virtual bool isHidden()
		{
			// An unset flag counts as false here, although equals and isSet still treat null
			// differently from false.
			return (hidden != null && hidden.booleanValue());
		}

		/// <summary>If true, the cell is locked.</summary>
		/// <remarks>If true, the cell is locked.</remarks>
		public virtual bool isLocked()
		{
			// An unset locked flag also reads as false.
			return (locked != null && locked.booleanValue());
		}

		//////////////////////////////////////////////////////////////////////
		// PUBLIC METHODS
		/// <summary>Copies non-null mergable data from the source object.</summary>
		/// <remarks>Copies non-null mergable data from the source object.</remarks>
		/// <param name="mode">the type of merge to do. See the MERGE_ constants.</param>
		public virtual void assign(net.obteren.document.element.excel.CellProtectionProperty
			 src, int mode)
		{
			// calcAssignMode decides each field separately from whether the target and the source
			// have a value and from the merge mode, so the two flags can merge differently.
			if (calcAssignMode(hidden != null, src.hidden != null, mode))
				hidden = src.hidden;
			if (calcAssignMode(locked != null, src.locked != null, mode))
				locked = src.locked;
		}

		/// <summary>Resets all elements in this class to null.</summary>
		/// <remarks>Resets all elements in this class to null.</remarks>
		public override void reset()
		{
			// After reset, isSet returns false and both getters report false.
			locked = null;
			hidden = null;
		}

		/// <summary>Returns if any of this classes properties are set.</summary>
		/// <remarks>Returns if any of this classes properties are set.</remarks>
		public override bool isSet()
		{
			// True when at least one flag is set, even if it is set to false.
			return !(hidden == null && locked == null);
		}

		/// <summary>Returns if this object is equal to the other object.</summary>
		/// <remarks>Returns if this object is equal to the other object.</remarks>
		public override bool equals(object o)
		{
			if (this == o)
				return true;
			// Matching the exact runtime type keeps subclasses from comparing equal to this class,
			// which keeps equality symmetric.
			if (o == null || GetType() != o.GetType())
				return false;
			net.obteren.document.element.excel.CellProtectionProperty @that = (net.obteren.document.element.excel.CellProtectionProperty
				)o;
			// Null and false stay different here, unlike isHidden and isLocked.
			if (hidden != null ? !hidden.equals(@that.hidden) : @that.hidden
				 != null)
				return false;
			if (locked != null ? !locked.equals(@that.locked) : @that.locked
				 != null)
				return false;
			return true;
		}

		/// <summary>Returns the unique hash for this object.</summary>
		/// <remarks>Returns the unique hash for this object.</remarks>
		public override int hashCode()
		{
			int result;
			// Uses the same field order as equals; an unset object hashes to 0.
			result = (hidden != null ? hidden.hashCode() : 0);
			result = 31 * result + (locked != null ? locked.hashCode() : 0);
			return result;
		}
	}
}
