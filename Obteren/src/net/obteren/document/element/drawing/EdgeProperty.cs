/*
 * Holds four optional integer edge values (left, top, right, bottom), where null means the edge is
 * unset. The int getters report an unset edge as 0, and the is*Set methods tell an unset edge
 * apart from an explicit 0. dupWithOverrides builds a new instance in which each non-null argument
 * replaces the matching value. ProcessEdge uses it to lay an override edge over a current one for
 * PropertyChaining. equals and hashCode compare the four fields including their nullness, and
 * serialization goes through the ikvm Serialization helpers.
 */
using System;
using System.Runtime.Serialization;
using ikvm.@internal;
using net.obteren.util;

namespace net.obteren.document.element.drawing
{

[Serializable]
	public sealed class EdgeProperty : java.lang.Object, java.io.Serializable.__Interface, ISerializable
{

	/// <summary>
	/// Null marks the edge as unset; every getter and isSet/isNotZero test depends on this
	/// distinction.
	/// </summary>
	internal java.lang.Integer leftValue;

	internal java.lang.Integer topValue;

	internal java.lang.Integer rightValue;

	internal java.lang.Integer bottomValue;

	/// <summary>
	/// One shared ProcessEdge instance, created by the static constructor and exposed untyped
	/// through the processEdge property.
	/// </summary>
	internal static EdgeProperty.ProcessEdge processEdgeValue;

	public int getBottom()
{
		return bottomValue != null ? bottomValue.intValue() : 0;
	}

	/// <summary>
	/// Arguments are stored as given, so null arguments leave those edges unset.
	/// </summary>
	public EdgeProperty(java.lang.Integer left, java.lang.Integer top, java.lang.Integer right, java.lang.Integer bottom)
{
		this.leftValue = left;
		this.topValue = top;
		this.rightValue = right;
		this.bottomValue = bottom;
	}

	public EdgeProperty()
{
		this.bottomValue = null;
		this.rightValue = null;
		this.topValue = null;
		this.leftValue = null;
	}

	public EdgeProperty(EdgeProperty src)
{
		this.leftValue = src.leftValue;
		this.topValue = src.topValue;
		this.rightValue = src.rightValue;
		this.bottomValue = src.bottomValue;
	}

	/// <summary>
	/// Null arguments keep this instance's value and this instance is not changed, e.g.
	/// (1,2,null,4) with overrides (null,7,5,null) gives (1,7,5,4). The Integer objects are shared,
	/// not copied.
	/// </summary>
	public EdgeProperty dupWithOverrides(java.lang.Integer left, java.lang.Integer top, java.lang.Integer right, java.lang.Integer bottom)
{
		return new EdgeProperty(left == null ? this.leftValue : left, top == null ? this.topValue : top, right == null ? this.rightValue : right, bottom == null ? this.bottomValue : bottom);
	}

	public int getLeft()
{
		return leftValue != null ? this.leftValue.intValue() : 0;
	}

	public int getTop()
{
		return topValue != null ? this.topValue.intValue() : 0;
	}

	public int getRight()
{
		return rightValue != null ? this.rightValue.intValue() : 0;
	}

	public bool isLeftSet()
{
		return leftValue != null;
	}

	public bool isTopSet()
{
		return topValue != null;
	}

	public bool isRightSet()
{
		return rightValue != null;
	}

	public bool isBottomSet()
{
		return bottomValue != null;
	}

	public void _assign(EdgeProperty src, int mode)
{
	}

	public bool isSet()
{
		return leftValue != null || topValue != null || rightValue != null || bottomValue != null;
	}

	/// <summary>
	/// Unset edges count as zero, so (null,0,null,0) returns false here while isSet returns true
	/// for it.
	/// </summary>
	public bool isNotZero()
{
		bool allZero = (leftValue == null || this.leftValue.intValue() == 0)
			&& (topValue == null || this.topValue.intValue() == 0)
			&& (rightValue == null || this.rightValue.intValue() == 0)
			&& (bottomValue == null || this.bottomValue.intValue() == 0);
		return !allZero;
	}

	public override bool equals(object o)
{
		if (this == o)
{
			return true;
		}
		// Requires the exact same runtime type.
		if (o == null || this.GetType() != o.GetType())
{
			return false;
		}
		EdgeProperty that = (EdgeProperty) o;
		// Two unset edges compare equal; an unset edge never equals a set one, even a set 0.
		if (leftValue != null ? !this.leftValue.equals(that.leftValue) : that.leftValue != null)
{
			return false;
		}
		if (topValue != null ? !this.topValue.equals(that.topValue) : that.topValue != null)
{
			return false;
		}
		if (rightValue != null ? !this.rightValue.equals(that.rightValue) : that.rightValue != null)
{
			return false;
		}
		if (bottomValue != null ? !this.bottomValue.equals(that.bottomValue) : that.bottomValue != null)
{
			return false;
		}
		return true;
	}

	public override int hashCode()
{
		// Unset edges hash as 0 and each step multiplies by 31, so objects that are equal under
		// equals get the same hash.
		int result = leftValue == null ? 0 : this.leftValue.hashCode();
		result = 31 * result + (topValue == null ? 0 : this.topValue.hashCode());
		result = 31 * result + (rightValue == null ? 0 : this.rightValue.hashCode());
		result = 31 * result + (bottomValue == null ? 0 : this.bottomValue.hashCode());
		return result;
	}

	public override string toString()
{
		return new java.lang.StringBuilder().append("EdgeProperty{left=").append(leftValue).append(", top=").append(topValue).append(", right=").append(rightValue).append(", bottom=").append(bottomValue).append('}').toString();
	}

	static EdgeProperty()
{
		EdgeProperty.processEdgeValue = new EdgeProperty.ProcessEdge();
	}

	public static implicit operator java.io.Serializable(EdgeProperty value)
	{
		return java.io.Serializable.Cast(value);
	}

	[System.Security.SecurityCritical]
	void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
	{
		global::ikvm.@internal.Serialization.writeObject(this, info);
	}

	protected EdgeProperty(SerializationInfo info, StreamingContext context)
	{
		global::ikvm.@internal.Serialization.readObject(this, info);
	}

	public static object processEdge
	{
		get
		{
			return EdgeProperty.processEdgeValue;
		}
		set
		{
			// A value that is not a ProcessEdge makes this cast throw InvalidCastException.
			EdgeProperty.processEdgeValue = (EdgeProperty.ProcessEdge) value;
		}
	}

	public java.lang.Integer left
	{
		get
		{
			return this.leftValue;
		}
		private set
		{
			this.leftValue = value;
		}
	}

	public java.lang.Integer top
	{
		get
		{
			return this.topValue;
		}
		private set
		{
			this.topValue = value;
		}
	}

	public java.lang.Integer right
	{
		get
		{
			return this.rightValue;
		}
		private set
		{
			this.rightValue = value;
		}
	}

	public java.lang.Integer bottom
	{
		get
		{
			return this.bottomValue;
		}
		private set
		{
			this.bottomValue = value;
		}
	}

	internal class ProcessEdge : java.lang.Object, PropertyChaining.ProcessProperty
{
		internal ProcessEdge()
{
		}

		/// <summary>
		/// Both arguments must be EdgeProperty instances or the casts throw; a null overrides
		/// throws when isSet is called.
		/// </summary>
		public virtual PropertyChaining.ProcessStatus process(object current, object overrides, int level, int mode, int flags)
{
			EdgeProperty result = (EdgeProperty) current;
			EdgeProperty overrideEdge = (EdgeProperty) overrides;
			// If the override has no edge set, current is returned as the same instance with no
			// copy made.
			if (overrideEdge.isSet())
{
				// Only the edges that are set on the override are re-boxed; the nulls passed on
				// make dupWithOverrides keep current's values for those edges.
				java.lang.Integer newLeft = overrideEdge.isLeftSet() ? java.lang.Integer.valueOf(overrideEdge.getLeft()) : null;
				java.lang.Integer newRight = overrideEdge.isRightSet() ? java.lang.Integer.valueOf(overrideEdge.getRight()) : null;
				java.lang.Integer newTop = overrideEdge.isTopSet() ? java.lang.Integer.valueOf(overrideEdge.getTop()) : null;
				java.lang.Integer newBottom = overrideEdge.isBottomSet() ? java.lang.Integer.valueOf(overrideEdge.getBottom()) : null;
				result = result.dupWithOverrides(newLeft, newTop, newRight, newBottom);
			}
			return new PropertyChaining.ProcessStatus(result, false);
		}
	}
}
}
