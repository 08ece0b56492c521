/*
 * Splits a CSS declaration block into name and value tokens, and turns each pair into a
 * CssAttribute held by getAttributes. All parsing runs in the constructor. The field index is a
 * cursor shared by the token readers. The stop flag ends the scan when a name has nothing after
 * it.
 */
#pragma warning disable 1591

namespace net.obteren.format.htm.parse
{
	using NumberUtils = net.obteren.util.number.NumberUtils;
	using BigDecimal = java.math.BigDecimal;
	using java.lang;
	using StringBuffer = java.lang.StringBuffer;
	using Character = java.lang.Character;
	using IKVM.Attributes;

	internal class CssDeclarationBlock : Object
	{
		[ModifiersAttribute(Modifiers.Private | Modifiers.Final)]
		private CssAttributeCollection attributes;

		private int index;

		private bool isStopScanForMissingValAtEnd;

		[ModifiersAttribute(Modifiers.Private | Modifiers.Final)]
		private string block;


		private string getNameToken()
		{
			StringBuffer tokBuf = new StringBuffer();
			int c = this.block[this.index];
			// Reads up to the ':' (58). Running off the end sets the stop flag and yields null.
			while (c != 58)
			{
				tokBuf.append((char)c);
				Character nextChar = this.getNextChar();
				if (nextChar != null)
				{
					c = nextChar.charValue();
				}
				if (this.isStopScanForMissingValAtEnd)
				{
					return null;
				}
			}
			this.index++;
			// A colon that is the last character leaves no value to read.
			if (this.index >= this.block.Length)
			{
				this.isStopScanForMissingValAtEnd = true;
				return null;
			}
			return tokBuf.toString().Trim();
		}


		private string getValueToken()
		{
			StringBuffer tokBuf = new StringBuffer();
			// Reads up to the ';' (59) or through the last character. On ';' the cursor stays on
			// it, and the constructor steps past it.
			for (int c = this.block[this.index]; c != 59; c = this.block[this.index])
			{
				tokBuf.append((char)c);
				if (this.index == this.block.Length - 1)
				{
					return tokBuf.toString().Trim();
				}
				this.index++;
			}
			return tokBuf.toString().Trim();
		}


		private Character getNextChar()
		{
			this.index++;
			int length = this.block.Length;
			if (this.index >= length)
			{
				this.isStopScanForMissingValAtEnd = true;
				return null;
			}
			return Character.valueOf(this.block[this.index]);
		}


		public CssDeclarationBlock(string block)
		{
			this.isStopScanForMissingValAtEnd = false;
			this.attributes = new CssAttributeCollection();
			this.block = block;
			if (block == null || block.Trim().Length < 1)
				return;
			this.index = 0;
			// Trace for "color: red; width: 50%": the name is "color" and the value is "red". The
			// cursor then steps past ';' to 11. Next the name is "width" and the value "50%" runs
			// to the last char.
			while (this.index < block.Length)
			{
				string name = getNameToken();
				if (this.isStopScanForMissingValAtEnd)
				{
					return;
				}
				string val = getValueToken();
				// A null result for an unknown name is skipped. A TemplateParseException drops
				// only this declaration.
				try
				{
					CssAttribute cssAttrib = CssAttribute.CreateAttribute(name, val);
					if (cssAttrib != null)
						this.attributes.add(cssAttrib);
				}
				catch (TemplateParseException)
				{
				}
				this.index++;
			}
		}


		public virtual CssAttributeCollection getAttributes()
		{
			return this.attributes;
		}
	}
}
