/*
 * Holds a tag's text together with an error message as a fixed pair. The constructor sets both
 * strings once, and the two getters only read them back.
 */
using System;
using System.Runtime.CompilerServices;

namespace net.obteren.xmlreport.errorhandling
{
	/// <summary>
	/// CleanTemplateError
	/// </summary>
	public class CleanTemplateError : global::java.lang.Object
	{
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private string tagText;

		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private string errorMessage;

		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 160, 104, 103, 103 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CleanTemplateError(string tagText, string errorMessage)
		{
			// Arguments are stored as given with no null check, so either getter can return null.
			this.tagText = tagText;
			this.errorMessage = errorMessage;
		}

		public virtual string getTagText()
		{
			return tagText;
		}

		public virtual string getErrorMessage()
		{
			return errorMessage;
		}
	}
}
