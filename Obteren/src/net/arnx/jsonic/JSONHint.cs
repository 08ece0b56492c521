/*
 * Exposes the JSONHint annotation as a sealed .NET attribute for methods and fields, with the
 * members name, format, type, ignore, serialized, anonym and ordinal. Each member has a write-only
 * property, used when the attribute is applied in .NET syntax, that stores the value under its
 * member name through setValue. An explicit interface method reads the value back by the same key.
 * The key strings must match in both places, or a stored value is never read.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

using IKVM.Attributes;
using IKVM.Runtime;

using ikvm.@internal;
using ikvm.extensions;

using java.lang;

namespace net.arnx.jsonic
{
	[Modifiers(Modifiers.Final)]
	[AttributeUsage(AttributeTargets.Method | AttributeTargets.Field)]
	[Implements(new string[] {
			"net.arnx.jsonic.JSONHint"
		})]
	public sealed class JSONHintAttribute : AnnotationAttributeBase, JSONHint
	{
		
		// The array form loads every member at once through setDefinition, instead of using the
		// per-member setters below.
		[EditorBrowsable(EditorBrowsableState.Never)]
		public JSONHintAttribute(object[] args)
			: this()
		{
			setDefinition(args);
		}

		
		public JSONHintAttribute()
			: base(ClassLiteral<JSONHint>.Value)
		{
		}

		[HideFromJava]
		public string name
		{
			[HideFromJava]
			set
			{
				// The key passed to setValue must equal the one that JSONHint.name() reads.
				setValue("name", (object)value);
			}
		}

		string JSONHint.name()
		{
			// The cast throws if the object stored under "name" is not null and not a string.
			return (string)(object)getValue("name");
		}

		[HideFromJava]
		public string format
		{
			[HideFromJava]
			set
			{
				setValue("format", (object)value);
			}
		}

		string JSONHint.format()
		{
			return (string)(object)getValue("format");
		}

		[HideFromJava]
		public Type type
		{
			[HideFromJava]
			set
			{
				setValue("type", (object)value);
			}
		}

		java.lang.Class JSONHint.type()
		{
			return (java.lang.Class)(object)getValue("type");
		}

		[HideFromJava]
		public bool ignore
		{
			[HideFromJava]
			set
			{
				setValue("ignore", (object)value);
			}
		}

		// The booleans and ordinal go through the typed getters getBooleanValue and getIntValue
		// rather than a cast of the stored object.
		bool JSONHint.ignore()
		{
			return getBooleanValue("ignore");
		}

		[HideFromJava]
		public bool serialized
		{
			[HideFromJava]
			set
			{
				setValue("serialized", (object)value);
			}
		}

		bool JSONHint.serialized()
		{
			return getBooleanValue("serialized");
		}

		[HideFromJava]
		public string anonym
		{
			[HideFromJava]
			set
			{
				setValue("anonym", (object)value);
			}
		}

		string JSONHint.anonym()
		{
			return (string)(object)getValue("anonym");
		}

		[HideFromJava]
		public int ordinal
		{
			[HideFromJava]
			set
			{
				setValue("ordinal", (object)value);
			}
		}

		int JSONHint.ordinal()
		{
			return getIntValue("ordinal");
		}
	}
}
