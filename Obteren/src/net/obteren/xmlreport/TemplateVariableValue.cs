/*
 * Describes one template variable value: a name and label, a VALUE_REFERENCE kind and the value
 * object. The constructors replace a null name, label or value with an empty string, while the
 * kind is stored as given and may be null. The copy constructor duplicates all four fields.
 * convertValueToJavaRuntime can later replace an IxriZa value with its temporal form in place.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace net.obteren.xmlreport
{
	public class TemplateVariableValue : java.lang.Object
	{
		private string name;

		private TemplateVariableValue.VALUE_REFERENCE valueReference;

		private string label;

		private object value;

		/// <summary>
		/// Works in place, so copies made earlier keep the old object, while later getValue calls
		/// and later copies see the converted one.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			10,
			109,
			118
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void convertValueToJavaRuntime()
		{
			// Only IxriZa values are swapped for their temporal form; every other value,
			// including the empty-string default, is left unchanged.
			if (this.value is net.obteren.util.datetime.IxriZa)
			{
				this.value = ((net.obteren.util.datetime.IxriZa)this.value).getTemporal();
			}
		}

		/// <summary>
		/// Builds an unnamed, unlabelled value: (SELECT, null) gives name "", label "" and value
		/// "".
		/// </summary>
		[LineNumberTable(new byte[]
		{
			59,
			104,
			107,
			103,
			113,
			107
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TemplateVariableValue(TemplateVariableValue.VALUE_REFERENCE valueReference, object value)
		{
			this.name = "";
			this.valueReference = valueReference;
			this.value = ((value != null) ? value : "");
			this.label = "";
		}

		public virtual string getName()
		{
			return this.name;
		}

		public virtual void setName(string name)
		{
			this.name = name;
		}

		public virtual TemplateVariableValue.VALUE_REFERENCE getValueReference()
		{
			return this.valueReference;
		}

		public virtual string getLabel()
		{
			return this.label;
		}

		public virtual object getValue()
		{
			return this.value;
		}

		/// <summary>
		/// Full form: new TemplateVariableValue(null, LITERAL, null, "x") gives name "", label ""
		/// and value "x".
		/// </summary>
		[LineNumberTable(new byte[]
		{
			46,
			104,
			113,
			103,
			113,
			115
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TemplateVariableValue(string name, TemplateVariableValue.VALUE_REFERENCE valueReference, string label, object value)
		{
			this.name = ((name != null) ? name : "");
			this.valueReference = valueReference;
			this.label = ((label != null) ? label : "");
			this.value = ((value != null) ? value : "");
		}

		/// <summary>
		/// Like the two-argument form but also keeps a label. The argument order is reference,
		/// value, label, which differs from the four-argument form.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			73,
			104,
			107,
			103,
			113,
			113
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TemplateVariableValue(TemplateVariableValue.VALUE_REFERENCE valueReference, object value, string label)
		{
			this.name = "";
			this.valueReference = valueReference;
			this.label = ((label != null) ? label : "");
			this.value = ((value != null) ? value : "");
		}

		/// <summary>
		/// Copies field by field with no null checks. The value object is shared, not cloned, and a
		/// null src throws NullReferenceException.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			85,
			104,
			108,
			108,
			108,
			108
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TemplateVariableValue(TemplateVariableValue src)
		{
			this.name = src.name;
			this.valueReference = src.valueReference;
			this.label = src.label;
			this.value = src.value;
		}

		/// <summary>
		/// Java-style enum of the three value kinds. Each constant is a single instance created in
		/// the static constructor, so comparing references identifies a kind.
		/// </summary>
		[Serializable]
		[InnerClass(null, Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		[Signature("Ljava/lang/Enum<Lnet/obteren/xmlreport/TemplateVariableValue$VALUE_REFERENCE;>;")]
		[Modifiers(Modifiers.Public | Modifiers.Super | Modifiers.Final | Modifiers.Enum)]
		public sealed class VALUE_REFERENCE : java.lang.Enum
		{
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static TemplateVariableValue.VALUE_REFERENCE literal;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static TemplateVariableValue.VALUE_REFERENCE paramValue;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static TemplateVariableValue.VALUE_REFERENCE select;

			[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
			private static TemplateVariableValue.VALUE_REFERENCE[] allValues;

			[MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public static void staticInit()
			{
			}

			[LineNumberTable(67)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			[Signature("()V")]
			private VALUE_REFERENCE(string name, int ordinal) : base(name, ordinal)
			{
				GC.KeepAlive(this);
			}

			/// <summary>
			/// Returns a fresh clone on each call, so writing into the result cannot change the
			/// shared allValues array.
			/// </summary>
			[LineNumberTable(67)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public static TemplateVariableValue.VALUE_REFERENCE[] values()
			{
				return (TemplateVariableValue.VALUE_REFERENCE[])TemplateVariableValue.VALUE_REFERENCE.allValues.Clone();
			}

			/// <summary>
			/// Looks up a constant by its exact name, such as "PARAM_VALUE". As with
			/// java.lang.Enum.valueOf, an unknown name throws IllegalArgumentException.
			/// </summary>
			[LineNumberTable(67)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public static TemplateVariableValue.VALUE_REFERENCE valueOf(string name)
			{
				return (TemplateVariableValue.VALUE_REFERENCE)java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<TemplateVariableValue.VALUE_REFERENCE>.Value, name);
			}

			/// <summary>
			/// The order here fixes the ordinals 0, 1 and 2 and the order that values() returns;
			/// reordering these lines changes both.
			/// </summary>
			[LineNumberTable(new byte[]
			{
				22,
				208,
				208,
				240,
				51
			})]
			static VALUE_REFERENCE()
			{
				TemplateVariableValue.VALUE_REFERENCE.literal = new TemplateVariableValue.VALUE_REFERENCE("LITERAL", 0);
				TemplateVariableValue.VALUE_REFERENCE.paramValue = new TemplateVariableValue.VALUE_REFERENCE("PARAM_VALUE", 1);
				TemplateVariableValue.VALUE_REFERENCE.select = new TemplateVariableValue.VALUE_REFERENCE("SELECT", 2);
				TemplateVariableValue.VALUE_REFERENCE.allValues = new TemplateVariableValue.VALUE_REFERENCE[]
				{
					TemplateVariableValue.VALUE_REFERENCE.literal,
					TemplateVariableValue.VALUE_REFERENCE.paramValue,
					TemplateVariableValue.VALUE_REFERENCE.select
				};
			}

			/// <summary>
			/// These properties return the same instances as the static fields.
			/// </summary>
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static TemplateVariableValue.VALUE_REFERENCE LITERAL
			{
				[HideFromJava]
				get
				{
					return TemplateVariableValue.VALUE_REFERENCE.literal;
				}
			}

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static TemplateVariableValue.VALUE_REFERENCE PARAM_VALUE
			{
				[HideFromJava]
				get
				{
					return TemplateVariableValue.VALUE_REFERENCE.paramValue;
				}
			}

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static TemplateVariableValue.VALUE_REFERENCE SELECT
			{
				[HideFromJava]
				get
				{
					return TemplateVariableValue.VALUE_REFERENCE.select;
				}
			}

			/// <summary>
			/// Plain .NET enum with the same three names in ordinal order.
			/// </summary>
			[Serializable]
			[HideFromJava]
			public enum __Enum
			{
				LITERAL,
				PARAM_VALUE,
				SELECT
			}
		}
	}
}
