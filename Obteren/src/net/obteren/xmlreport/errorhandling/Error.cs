/*
 * Error is a kind of Issue that adds no state or behaviour of its own. Both constructors pass a
 * type, a tag and, where given, a message straight to the Issue base.
 */
using System;
using System.Runtime.CompilerServices;

namespace net.obteren.xmlreport.errorhandling
{
	/// <summary>
	/// Error
	/// </summary>
	public class Error : Issue
	{
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 167, 107 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Error(net.obteren.xmlreport.errorhandling.Issue.Type type, Tag tag, string message)
			: base(type, tag, message)
		{
		}

		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 163, 106 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Error(net.obteren.xmlreport.errorhandling.Issue.Type type, Tag tag)
			: base(type, tag)
		{
		}
	}
}
