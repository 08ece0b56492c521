/*
 * An abstract base that passes a tag name and attribute string to ParseModelHtmlTag and adds
 * nothing else. Concrete subclasses supply both values.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using IKVM.Runtime;
using net.obteren.format.htm.parse;

#pragma warning disable 1591

namespace net.obteren.format.htm.parse
{
	[SourceFile("HtmlTokenizer.java")]
	[Serializable]
	internal abstract class HtmlSelfContainedTag : net.obteren.format.htm.parse.ParseModelHtmlTag
	{
		/// <summary>
		/// Protected internal, so only subclasses or code in the same assembly can create
		/// instances.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal HtmlSelfContainedTag(string name, string attributes)
			: base(name, attributes)
		{
		}

		/// <summary>
		/// An empty hook, kept reachable so that subclass static constructors can chain through it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		protected internal static void __clinit()
		{
		}

		[HideFromJava]
		static HtmlSelfContainedTag()
		{
			// Runs ParseModelHtmlTag's hook so that the base static setup happens before this type
			// is used.
			global::net.obteren.format.htm.parse.ParseModelHtmlTag.__clinit();
		}

		[HideFromJava]
		protected HtmlSelfContainedTag(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
