/*
 * Holds one XML element as a property value, together with a flag that records whether it was
 * explicitly set. A new property, or one after reset, carries an empty element that declares its
 * own prefix. That prefix's URI comes from the PPTX namespace table, and the property counts as
 * unset. The assign overloads merge in another property's value, and the one-argument form only
 * fills an unset property from a set one.
 */
using java.lang;
using net.obteren.document;
using net.obteren.format.pptx;
using System.Runtime.Serialization;

namespace net.obteren.env.xml
{
	[System.Serializable]
	public class TinyElementProperty : Property
	{
		private TinyElement value;

		private bool set;

		public TinyElementProperty(TinyElementProperty tep)
		{
			// The element reference is shared, so changes made through either property's element
			// show in both.
			value = tep.value;
			set = tep.set;
		}

		public TinyElementProperty(string str)
		{
			// For example, "a:ln" gives prefix a, and the value becomes <a:ln xmlns:a="uri"/> with
			// the uri looked up for a.
			string prefix = String.instancehelper_substring(str, 0, String.instancehelper_indexOf(str, ":"));
			string uri = (string)PptxControl.pptxNamespaces.get(prefix);
			value = TinyElement.fromTagName(str, new java.lang.StringBuilder().append("xmlns:").append(prefix).toString(), uri);
			set = false;
		}

		public virtual void assign(TinyElementProperty tep, int i)
		{
			if (!Property.calcAssignMode(set, tep.set, i))
			{
				return;
			}
			int equal;
			if (!useEqual(i))
			{
				equal = 1;
			}
			else if (value == null)
			{
				equal = ((tep.value == null) ? 1 : 0);
			}
			else
			{
				equal = (Object.instancehelper_equals(value, tep.value) ? 1 : 0);
			}
			int copied = 0;
			// The value is copied only when the COPY_NONE bit is clear in i. calcSet then
			// recomputes the flag from the equality, both flags and whether a copy happened.
			if ((i & COPY_NONE) == 0)
			{
				value = tep.value;
				copied = 1;
			}
			set = calcSet(equal != 0, set, tep.set, copied != 0, i);
		}

		public virtual void setValue(TinyElement te)
		{
			value = te;
			set = true;
		}

		public virtual TinyElement getValue()
		{
			return value;
		}

		public virtual void assign(TinyElementProperty tep)
		{
			if (!set && tep.set)
			{
				setValue(tep.getValue());
			}
		}

		public override void reset()
		{
			// Needs a non-null value, because it rebuilds the empty element from the current
			// qualified name.
			string qualifiedName = value.getQualifiedName();
			string prefix = String.instancehelper_substring(qualifiedName, 0, String.instancehelper_indexOf(qualifiedName, ":"));
			string uri = (string)PptxControl.pptxNamespaces.get(prefix);
			value = TinyElement.fromTagName(qualifiedName, new java.lang.StringBuilder().append("xmlns:").append(prefix).toString(), uri);
			set = false;
		}

		public virtual void setValue(TinyElementProperty tep)
		{
			value = tep.value;
			set = tep.set;
		}

		public override bool isSet()
		{
			return set;
		}

		public virtual void setValueNoDirty(TinyElement te)
		{
			// Unlike setValue, this leaves the set flag unchanged.
			value = te;
		}

		public override bool equals(object obj)
		{
			if (this == obj)
			{
				return true;
			}
			if (obj == null || GetType() != obj.GetType())
			{
				return false;
			}
			TinyElementProperty tinyElementProperty = (TinyElementProperty)obj;
			if (set != tinyElementProperty.set)
			{
				return false;
			}
			// Compares values by reference, whereas assign compares them with equals.
			if (value != tinyElementProperty.value)
			{
				return false;
			}
			return true;
		}

		protected TinyElementProperty(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
