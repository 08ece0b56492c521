/*
 * Issue records one problem found while handling a report tag: its category, the tag involved, a
 * message and the time it was created. The static factories pick the subclass. newInstance asks
 * the tag's error-handling setting whether to build an Error or a Warning, and both paths run the
 * text through formatMessage first. newUnsupportedFeature skips that formatting and has no tag.
 * Equality and hashing use type, tag and message only, so the timestamp never makes two issues
 * differ. The nested Type class is a Java-style enum with seven constants.
 */
using System;
using System.Runtime.CompilerServices;
using System.Text;
using IKVM.Attributes;
using net.obteren.tags;
using ikvm.@internal;

namespace net.obteren.xmlreport.errorhandling
{
	public abstract class Issue : java.lang.Object
	{
		/// <summary>
		/// Stamped with the current time in the two-argument constructor and left out of equals and
		/// hashCode.
		/// </summary>
		private java.util.Date date;
		private Type @type;
		private Tag tag;
		/// <summary>
		/// Stays null if only the two-argument constructor runs.
		/// </summary>
		private string message;

		/// <summary>
		/// Returns an Error when the tag's error handling says to report errors, otherwise a
		/// Warning. The tag is dereferenced here, so callers must pass a non-null tag, unlike with
		/// newWarning.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 182, 109, 139
		}), MethodImpl(MethodImplOptions.NoInlining)]
		public static Issue newInstance(Type @type, BaseTag tag, string message)
		{
			return ((!tag.getErrorHandling().reportError()) ? newWarning(type, tag, message) : newError(type, tag,
				message));
		}

		/// <summary>
		/// Accepts a null tag. In that case the text is only "warning: " followed by the message.
		/// </summary>
		[LineNumberTable(55), MethodImpl(MethodImplOptions.NoInlining)]
		public static Issue newWarning(Type type, BaseTag tag, string message)
		{
			return new Warning(type, tag, formatMessage("warning", tag, message));
		}

		/// <summary>
		/// Reached only through newInstance, so the tag here is never null.
		/// </summary>
		[LineNumberTable(48), MethodImpl(MethodImplOptions.NoInlining)]
		private static Issue newError(Type issueType, BaseTag tag, string message)
		{
			return new Error(issueType, tag, formatMessage("error", tag, message));
		}

		/// <summary>
		/// Joins prefix, tag name, message and tag text, with ": " between each part. For example,
		/// prefix "warning", nickname "total", message "bad value" and tag text T give "warning:
		/// total: bad value: T".
		/// </summary>
		[LineNumberTable(new byte[]
		{
			16, 135, 131, 105,
			108, 191, 4, 105,
			108, 136, 131, 105,
			108, 173
		}), MethodImpl(MethodImplOptions.NoInlining)]
		private static string formatMessage(string prefix, BaseTag tag, string message)
		{
			java.lang.StringBuilder builder = new java.lang.StringBuilder(prefix);
			if (tag != null)
			{
				// The separator is added only when something is already in the builder, so an
				// empty prefix never produces a leading ": ".
				if (builder.length() > 0)
				{
					builder.append(": ");
				}
				// An empty nickname falls back to the tag name. Nickname "" and tag name "cell"
				// give "cell".
				string tagName = ((java.lang.String.instancehelper_length(tag.getNickname()) <= 0)
					? tag.getTagName()
					: tag.getNickname());
				builder.append(tagName);
			}
			if (builder.length() > 0)
			{
				builder.append(": ");
			}
			builder.append(message);
			if (tag != null)
			{
				if (builder.length() > 0)
				{
					builder.append(": ");
				}
				// safeToText is appended last, so the tag's own text follows the message.
				builder.append(tag.safeToText());
			}
			return builder.toString();
		}

		/// <summary>
		/// Sets the date at construction, so an issue's time is when it was created, not when it is
		/// reported.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			77, 104, 107,
			103, 103
		}), MethodImpl(MethodImplOptions.NoInlining)]
		internal Issue(Type issueType, Tag tag)
		{
			this.date = new java.util.Date();
			this.type = issueType;
			this.tag = tag;
		}

		/// <summary>
		/// The message is stored as given, without formatMessage, with no tag and type
		/// UNSUPPORTED_FEATURE, and the result is always a Warning.
		/// </summary>
		[LineNumberTable(59), MethodImpl(MethodImplOptions.NoInlining)]
		public static Issue newUnsupportedFeature(string message)
		{
			return new Warning(Issue.Type.UNSUPPORTED_FEATURE, null, message);
		}

		[LineNumberTable(new byte[]
		{
			84, 106, 103
		}), MethodImpl(MethodImplOptions.NoInlining)]
		internal Issue(Type issueType, Tag tag, string message)
			: this(issueType, tag)
		{
			this.message = message;
		}

		public virtual java.util.Date getDate()
		{
			return this.date;
		}

		public virtual Type getType()
		{
			return this.type;
		}

		public virtual Tag getTag()
		{
			return this.tag;
		}

		public virtual string getMessage()
		{
			return this.message;
		}

		/// <summary>
		/// Decided by the runtime subclass, not by the Type field.
		/// </summary>
		[LineNumberTable(180)]
		public virtual bool isError()
		{
			return this is Error;
		}

		[LineNumberTable(189)]
		public virtual bool isWarning()
		{
			return this is Warning;
		}

		/// <summary>
		/// The runtime subclass is not compared, so a Warning and an Error with the same type, tag
		/// and message are equal. The date is ignored as well.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			160, 80, 100, 98,
			104, 130, 103, 122,
			115, 11
		}), MethodImpl(MethodImplOptions.NoInlining)]
		public override bool equals(object obj)
		{
			bool result;
			if (this == obj)
			{
				result = true;
			}
			else if (!(obj is Issue))
			{
				result = false;
			}
			else
			{
				Issue other = (Issue) obj;
				// The type is compared by reference because each constant is a single shared
				// instance. Objects.equals lets a null tag or message match another null.
				result = ((this.@type == other.@type) &&
				          java.util.Objects.equals(this.tag, other.tag) && java.util.Objects.equals(this.message, other.message)
					? true
					: false);
			}
			return result;
		}

		/// <summary>
		/// Hashes the same three fields that equals compares. Keep the two in step when adding
		/// fields.
		/// </summary>
		[LineNumberTable(207), MethodImpl(MethodImplOptions.NoInlining)]
		public override int hashCode()
		{
			return java.util.Objects.hash(new object[3]
			{
				this.type,
				this.tag,
				this.message
			});
		}

		/// <summary>
		/// Java-style enum. Each constant is an instance created once in the static constructor and
		/// exposed through a read-only property.
		/// </summary>
		[InnerClass(null, Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		[Signature("Ljava/lang/Enum<Lnet/obteren/xmlreport/errorhandling/Issue$Type;>;")]
		[Modifiers(Modifiers.Public | Modifiers.Super | Modifiers.Final | Modifiers.Enum)]
		[Serializable]
		public sealed class Type : java.lang.Enum
		{
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Type typeValue;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Type formattingValue;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Type selectValue;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Type nodeDoesNotExistValue;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Type nodeNullValue;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Type verifyValue;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Type unsupportedFeatureValue;

			/// <summary>
			/// Holds the constants in ordinal order and backs values().
			/// </summary>
			[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
			private static Type[] allValues;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Type TYPE
			{
				[HideFromJava]
				get { return typeValue; }
			}

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Type FORMATTING
			{
				[HideFromJava]
				get { return formattingValue; }
			}

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Type SELECT
			{
				[HideFromJava]
				get { return selectValue; }
			}

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Type NODE_DOES_NOT_EXIST
			{
				[HideFromJava]
				get { return nodeDoesNotExistValue; }
			}

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Type NODE_NULL
			{
				[HideFromJava]
				get { return nodeNullValue; }
			}

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Type VERIFY
			{
				[HideFromJava]
				get { return verifyValue; }
			}

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Type UNSUPPORTED_FEATURE
			{
				[HideFromJava]
				get { return unsupportedFeatureValue; }
			}

			/// <summary>
			/// Lists the same names in the same order as the ordinals assigned below.
			/// </summary>
			[HideFromJava, Serializable]
			public enum __Enum
			{
				TYPE,

				FORMATTING,

				SELECT,

				NODE_DOES_NOT_EXIST,

				NODE_NULL,

				VERIFY,

				UNSUPPORTED_FEATURE
			}

			[LineNumberTable(new byte[]
			{
				48, 208, 208, 208, 208,
				240, 69, 240, 69, 240,
				34
			})]
			static Type()
			{
				// Ordinals run 0 to 6 in this order, and allValues must keep the same order.
				typeValue = new Type("TYPE", 0);
				formattingValue = new Type("FORMATTING", 1);
				selectValue = new Type("SELECT", 2);
				nodeDoesNotExistValue = new Type("NODE_DOES_NOT_EXIST", 3);
				nodeNullValue = new Type("NODE_NULL", 4);
				verifyValue = new Type("VERIFY", 5);
				unsupportedFeatureValue = new Type("UNSUPPORTED_FEATURE", 6);
				allValues = new Type[]
				{
					typeValue,
					formattingValue,
					selectValue,
					nodeDoesNotExistValue,
					nodeNullValue,
					verifyValue,
					unsupportedFeatureValue
				};
			}

			[LineNumberTable(94), MethodImpl(MethodImplOptions.NoInlining)]
			[Signature("()V")]
			private Type(string name, int ordinal)
				: base(name, ordinal)
			{
				GC.KeepAlive(this);
			}

			[LineNumberTable(94), MethodImpl(MethodImplOptions.NoInlining)]
			public static Type[] values()
			{
				// Returns a copy, so callers can't reorder or replace entries in the shared array.
				return (Type[]) allValues.Clone();
			}

			[LineNumberTable(94), MethodImpl(MethodImplOptions.NoInlining)]
			public static Type valueOf(string name)
			{
				// Looks the constant up by its exact name through java.lang.Enum.valueOf, which
				// throws IllegalArgumentException for a name that matches none.
				return (Type) java.lang.Enum.valueOf(ClassLiteral<Type>.Value, name);
			}
		}
	}
}
