/*
 * Carries a template-parsing failure together with an integer category code, one of the TYPE_
 * constants, so callers can branch on getType() instead of reading message text. Constructors
 * either take a caller message or build one as "path:<path>, element:<num>". getMessage and
 * toString both append "; type=<code>" to what the base exception reports.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using ikvm.@internal;
using IKVM.Attributes;
using net.obteren.@env;
using StringBuilder = java.lang.StringBuilder;

namespace net.obteren.format
{
	[Serializable]
	public class TemplateParseException : ObterenException
	{
		/// <summary>
		/// These category codes are what gets stored in type. Values 1 to 5 are distinct, so
		/// getType() can be compared directly against them.
		/// </summary>
		public const int TYPE_NOT_OPENXML_FILE = 1;

		public const int TYPE_PARSE_ERROR = 2;

		public const int TYPE_FILE_NOT_FOUND = 3;

		public const int TYPE_DECODE_ERROR = 4;
		public const int TYPE_LIMITATION = 5;
		
		/// <summary>
		/// Every public constructor sets this, and getType, getMessage and toString read it. The
		/// serialization constructor does not assign it, so it stays at zero there.
		/// </summary>
		private int type;

		[LineNumberTable(new byte[] { 12, 234, 40, 231, 89, 103 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TemplateParseException(string message, Exception cause, int type) : base(message, cause)
		{
			this.type = 0;
			this.type = type;
		}

		[LineNumberTable(new byte[] { 26, 233, 26, 231, 103, 103 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TemplateParseException(string message, int type) : base(message)
		{
			this.type = 0;
			this.type = type;
		}

		[LineNumberTable(new byte[] { 53, 255, 21, 159, 191, 231, 160, 66, 103 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TemplateParseException(Exception cause, int typ, string path, int num) : base(
			new StringBuilder().append("path:").append(path).append(", element:").append(num).toString(), cause)
		{
			type = 0;
			type = typ;
		}

		/// <summary>
		/// Only TYPE_NOT_OPENXML_FILE gets a fixed explanatory message. Any other code passes an
		/// empty message, leaving getMessage to report little beyond the type.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 189, 248, 55, 231, 74, 103 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TemplateParseException(int type) : base((type != TYPE_NOT_OPENXML_FILE) ? "" : "This is not a supported template format. Obteren only supports DOCX, PPTX, & XLSX")
				
		{
			this.type = 0;
			this.type = type;
		}

		[LineNumberTable(new byte[] { 39, 255, 19, 13, 231, 116, 103 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TemplateParseException(int typ, string path, int num) : base(
			new StringBuilder().append("path:").append(path).append(", element:").append(num).toString())
		{
			type = 0;
			type = typ;
		}

		public virtual int getType()
		{
			return type;
		}

		[LineNumberTable(122)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string getMessage()
		{
			// Appends the code. A failure with message "path:a, element:3" and type 2 reads
			// "path:a, element:3; type=2".
			return new StringBuilder().append(base.getMessage()).append("; type=").append(type).toString();
		}


		[LineNumberTable(new byte[] { 77, 112, 63, 14 })]
		[MethodImpl(MethodImplOptions.NoInlining)]		
		public override string toString()
		{
			return new StringBuilder()
				.append("TemplateParseException{").append(base.toString()).append("; type=").append(type)
				.append('}').toString();
		}

		[HideFromJava]
		protected TemplateParseException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
