/*
 * Parses a string of XML-style attributes, such as a = "x &amp; y" b='z', into key/value pairs and
 * hands them out as a java.util.Iterator. It also offers static encode and decode helpers that
 * convert between raw text and XML escape sequences. The iterator always parses one pair ahead:
 * the constructor parses the first pair, and each next() returns that pending pair and then parses
 * the following one. The fields attribString, pos and nextPair carry the parse state between
 * calls. Each value is passed through decode before it is stored.
 */
using System;
namespace net.obteren.util
{
	using NoSuchElementException = java.util.NoSuchElementException;
	using java.lang;
	using UnsupportedEncodingException = java.io.UnsupportedEncodingException;
	
	/// <summary> XMLParser is a simple XML parser and contains several public static utility
	/// methods.
	/// </summary>
	
	public class XmlParser:java.lang.Object, java.util.Iterator
	{
		/// <summary> Convert special characters to XML escape sequences.</summary>
		/// <param name="src">     String to encode.
		/// </param>
		/// <param name="compressWhitespace">     if true, collapse multiple whitespace chars to
		/// 1 space (' ') and remove all whitespace chars from the beginning
		/// and end of the string.
		/// </param>
		/// <returns> encoded String.
		/// </returns>
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTableAttribute(new byte[]{159, 87, 98, 102, 142, 136, 107, 105, 119, 102, 100, 165, 159, 49, 108, 133, 108, 133, 108, 133, 108, 133, 108, 133, 108, 130, 108, 130, 108, 162, 101, 159, 4, 232, 22, 233, 111})]
		public static global::System.String encode(global::System.String src, bool compressWhitespace)
		{
			int compress = compressWhitespace?1:0;
			StringBuffer sb = new StringBuffer();
			
			for (int ii = 0; ii < src.Length; ii++)
			{
				// The character is held as an int so that the default case can compare it with 127
				// and print its code in hex.
				int cc = src[ii];
				if ((compress != 0) && Character.isWhitespace((char) cc))
				{
					sb.append(' ');
					// This consumes the whole run of whitespace, so "a\t\n b" becomes "a b". The
					// following ii-- undoes the last step because the for loop increments ii
					// again.
					while ((ii < src.Length) && Character.isWhitespace(src[ii]))
						ii++;
					ii--;
				}
				else
				{
					switch (cc)
					{
						
						case '\t':  sb.append("&#x09;"); break;

						case '\n':  sb.append("&#x0A;"); break;

						case '\r':  sb.append("&#x0D;"); break;

						case '<':  sb.append("&lt;"); break;

						case '>':  sb.append("&gt;"); break;

						case '&':  sb.append("&amp;"); break;

						case '\'':  sb.append("&apos;"); break;

						case '\"':  sb.append("&quot;"); break;

						default: 
							// Non-ASCII characters become lowercase hex references, for example
							// 'é' (233) becomes "&#xe9;".
							if (cc > 127)
								sb.append("&#x").append(Integer.toHexString(cc)).append(";");
							else
								sb.append((char) cc);
							break;
						
					}
				}
			}
			
			// The trim applies in both modes, so leading and trailing raw spaces are dropped even
			// when compressWhitespace is false.
			return sb.toString().Trim();
		}
		
		/// <summary> Convert escape sequences to special characters.</summary>
		/// <param name="src">     String to decode.
		/// </param>
		/// <returns> decoded String.
		/// </returns>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.ThrowsAttribute(new global::System.String[]{"java.io.UnsupportedEncodingException"})]
		[IKVM.Attributes.LineNumberTableAttribute(new byte[]{105, 102, 110, 107, 110, 197, 106, 100, 159, 12, 107, 98, 109, 142, 109, 142, 109, 142, 109, 142, 109, 142, 141, 121, 116, 98, 129, 162, 141, 121, 116, 98, 129, 162, 232, 16, 233, 116})]
		public static global::System.String decode(global::System.String src)
		{
			StringBuffer sb = new StringBuffer();
			for (int ii = 0; ii < src.Length; ii++)
			{
				if (src[ii] != '&')
					sb.append(src[ii]);
				else
				{
					// Every '&' must have a later ';'. Text like "a & b" with no ';' after it
					// throws instead of passing through.
					int end = src.IndexOf(';', ii);
					if (end == - 1)
						throw new UnsupportedEncodingException("unknown &*; sequence: " + src.Substring(ii));
					
					global::System.String esc = src.Substring(ii, (end + 1) - ii);
					// Moving ii to the ';' means the loop's increment resumes right after the
					// entity.
					ii = end;
					
					if (esc.Equals("&lt;"))							sb.append('<');
					else if (esc.Equals("&gt;"))							sb.append('>');
					else if (esc.Equals("&amp;"))							sb.append('&');
					else if (esc.Equals("&apos;"))				sb.append('\'');
					else if (esc.Equals("&quot;"))					sb.append('"');
					else if (esc.StartsWith("&#x", StringComparison.Ordinal))
					{
						try
						{
							// The digits lie between "&#x" and ';'. For "&#x41;", Substring(3,
							// 6-4) gives "41", which is 65, or 'A'. A reference that does not
							// parse adds nothing to the output.
							int val = Integer.parseInt(esc.Substring(3, esc.Length - 4), 16);
							sb.append((char) val);
						}
						catch (java.lang.NumberFormatException nfe)
						{
							/* empty */
						}
					}
					else if (esc.StartsWith("&#", StringComparison.Ordinal))
					{
						try
						{
							// This is the decimal form: for "&#65;", Substring(2, 5-3) gives "65",
							// or 'A'.
							int val = Integer.parseInt(esc.Substring(2, esc.Length - 3), 10);
							sb.append((char) val);
						}
						catch (java.lang.NumberFormatException nfe)
						{
							/* empty */
						}
					}
					else
						sb.append(esc);
				}
			}
			
			return sb.toString().Trim();
		}
		
		public class AttribPair:java.lang.Object
		{
			public virtual global::System.String getKey()
			{
				return key;
			}
			
			public virtual global::System.String getValue()
			{
				return value;
			}
			
			private global::System.String key;
			private global::System.String value;

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[IKVM.Attributes.LineNumberTableAttribute(new byte[]{159, 179, 104, 108, 108})]
			public AttribPair(global::System.String key, global::System.String value):base()
			{
				// Trimming here also removes the leading whitespace that parse leaves in the key
				// substring.
				this.key = key.Trim();
				this.value = value.Trim();
			}
		}
		private global::System.String attribString;
		/// <summary>
		/// Index in attribString where the scan for the next key begins; it is set just past the
		/// closing quote of the last value.
		/// </summary>
		private int pos;
		/// <summary>
		/// This holds the pair already parsed but not yet returned. Null means the input is
		/// exhausted.
		/// </summary>
		private AttribPair nextPair;

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.ThrowsAttribute(new global::System.String[]{"java.io.UnsupportedEncodingException"})]
		[IKVM.Attributes.LineNumberTableAttribute(new byte[]{13, 232, 53, 103, 231, 76, 108, 104})]
		public XmlParser(global::System.String attributes):base()
		{
			this.pos = 0;
			this.nextPair = null;
			this.attribString = attributes.Trim();
			// Parsing eagerly means that malformed first attributes make the constructor throw.
			parse();
		}
		
		public virtual bool hasNext()
		{
			return nextPair == null?false:true;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.ThrowsAttribute(new global::System.String[]{"java.util.NoSuchElementException"})]
		[IKVM.Attributes.LineNumberTableAttribute(new byte[]{78, 104, 107, 135, 184, 2, 97, 145})]
		public virtual object next()
		{
			if (nextPair == null)
				throw new NoSuchElementException();
			AttribPair returnValue = nextPair;
			
			// Parsing the following pair before returning is what keeps hasNext accurate. A parse
			// error is reported as NoSuchElementException with the original message.
			try
			{
				parse();
			}
			catch (UnsupportedEncodingException use)
			{
				throw new NoSuchElementException(use.getMessage());
			}
			return returnValue;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.ThrowsAttribute(new global::System.String[]{"java.io.UnsupportedEncodingException"})]
		[IKVM.Attributes.LineNumberTableAttribute(new byte[]{22, 199, 103, 127, 2, 134, 110, 101, 127, 4, 102, 179, 115, 102, 112, 127, 17, 164, 115, 102, 109, 106, 127, 17, 112, 100, 159, 17, 127, 1, 191, 0, 2, 97, 159, 22})]
		private void parse()
		{
			
			// Clearing this first ensures that hasNext becomes false when only whitespace remains.
			nextPair = null;
			try
			{
				int trimPos = pos;
				while ((trimPos < attribString.Length) && Character.isWhitespace(attribString[trimPos]))
					trimPos++;
				
				if (trimPos >= attribString.Length)
					return ;
				
				while (!Character.isWhitespace(attribString[trimPos]) && attribString[trimPos] != '=')
					trimPos++;
				// The key is cut from pos rather than from the first non-space character, so it
				// can carry leading whitespace; AttribPair trims it.
				global::System.String key = attribString.Substring(pos, trimPos - pos);
				
				// Indexing past the end of the string, for example with input "key" and no '=',
				// throws IndexOutOfRangeException. The catch below turns that into a parse error.
				while (Character.isWhitespace(attribString[trimPos]))
					trimPos++;
				
				if (attribString[trimPos] != '=')
					throw new UnsupportedEncodingException("unknown entity: " + attribString.Substring(trimPos));
				else
					trimPos++;
				
				while (Character.isWhitespace(attribString[trimPos]))
					trimPos++;
				int quote = attribString[trimPos];
				if (quote != '\'' && quote != '\"')
					throw new UnsupportedEncodingException("unknown entity: " + attribString.Substring(trimPos));
				
				// The value runs to the next matching quote character. Because there is no escape
				// for the quote inside the value, an embedded quote of the same kind must be
				// written as an entity.
				int end = attribString.IndexOf((char) quote, trimPos + 1);
				if (end == - 1)
					throw new UnsupportedEncodingException("unknown entity: " + attribString.Substring(trimPos));
				
				// For ` a = "x &amp; y" b='z'`, this stores ("a", "x & y") and moves pos just past
				// the closing quote, so the next call reads ("b", "z").
				nextPair = new AttribPair(key, decode(attribString.Substring(trimPos + 1, end - trimPos - 1)));
				pos = end + 1;
			}
			catch (global::System.IndexOutOfRangeException)
			{
				// The message shows the input from the start of the attribute that failed to
				// parse.
				throw new UnsupportedEncodingException("unknown entity: " + attribString.Substring(pos));
			}
		}
		
		// remove from iterator - not implemented but required since we implement
		// iterator.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.ThrowsAttribute(new global::System.String[]{"java.lang.UnsupportedOperationException"})]
		[IKVM.Attributes.LineNumberTableAttribute(new byte[]{143})]
		public virtual void  remove()
		{
			throw new UnsupportedOperationException("XmlParser does not support remove");
		}


        // forEachRemaining() - iterator method required by Java 8, but not used in 
        // .Net
        //
        public virtual void forEachRemaining(java.util.function.Consumer action)
		{
			// This drains the pairs that remain in document order, and it stops with the same
			// exception as next() if a later pair is malformed.
			while (hasNext())
				action.accept(next());
		}
	}
}
