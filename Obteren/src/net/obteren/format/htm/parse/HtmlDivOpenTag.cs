/*
 * Represents an opening div tag that keeps the fixed name "div" and the caller's text. It also
 * carries two flags about a line break before the div, which are false after construction and
 * change only through their setters.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using IKVM.Runtime;

namespace net.obteren.format.htm.parse
{
	[Serializable]
	[SourceFile("HtmlTokenizer.java")]
	internal class HtmlDivOpenTag : HtmlOpenTag
	{
		/// <summary>
		/// Whether a line break is to come before this div; it is read and written only through
		/// isNewLineBefore and setNewLineBefore.
		/// </summary>
		private bool boolNewLineBefore;

		/// <summary>
		/// Records whether that preceding line break has been accounted for. No code here links it
		/// to boolNewLineBefore, so callers must keep the two flags consistent themselves.
		/// </summary>
		private bool boolNewLineBeforeAccountedFor;

		[LineNumberTable(new byte[] { 165, 195, 238, 57, 199, 199 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public HtmlDivOpenTag(string text) : base("div", text)
		{
			boolNewLineBefore = false;
			boolNewLineBeforeAccountedFor = false;
		}

		public virtual bool isNewLineBefore()
		{
			return boolNewLineBefore;
		}

		public virtual void setNewLineBefore(bool _newLineBefore)
		{
			boolNewLineBefore = _newLineBefore;
		}

		public virtual bool isNewLineBeforeAccountedFor()
		{
			return boolNewLineBeforeAccountedFor;
		}

		public virtual void setNewLineBeforeAccountedFor(bool _newLineBeforeAccountedFor)
		{
			boolNewLineBeforeAccountedFor = _newLineBeforeAccountedFor;
		}

		[HideFromJava]
		protected HtmlDivOpenTag(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
