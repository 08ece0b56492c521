/*
 * Defines a warning-level issue that adds no state or behaviour of its own: both constructors pass
 * their arguments straight to the Issue base.
 */
using System;
using System.Runtime.CompilerServices;
using java.lang;
using ikvm.@internal;
using ikvm.runtime;
using IKVM.Attributes;
using Modifiers = IKVM.Attributes.Modifiers;

namespace net.obteren.xmlreport.errorhandling
{
	public class Warning : global::net.obteren.xmlreport.errorhandling.Issue
	{
		/// <summary>
		/// Forwards type, tag and message unchanged and checks none of them here.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			167,
			107
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Warning(global::net.obteren.xmlreport.errorhandling.Issue.Type type, global::net.obteren.xmlreport.Tag tag, string message) : base(type, tag, message)
		{
		}

		/// <summary>
		/// Same as above, but without a message.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			163,
			106
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Warning(global::net.obteren.xmlreport.errorhandling.Issue.Type type, global::net.obteren.xmlreport.Tag tag) : base(type, tag)
		{
		}
	}
}
