/*
 * Temporarily swaps a parser's current content type and later puts back the value it replaced. It
 * acts only when the handler is an OfficeMLParserBase. For any other handler, both replace and
 * restore do nothing.
 */
using System;

using TinyReadHandler = net.obteren.env.xml.TinyReadHandler;


namespace net.obteren.format
{
	public class ContentTypeSaver : java.lang.Object
	{
		private OfficeMLParserBase parserBase;
		private string savedCt;
		private bool isSaved;

		private void  setHandler(TinyReadHandler handler)
		{
			if (handler is OfficeMLParserBase)
				parserBase = (OfficeMLParserBase) handler;
		}

		private void  saveContentType()
		{
			savedCt = parserBase.getContentType();
			isSaved = true;

		}

		public ContentTypeSaver(TinyReadHandler handler) : base()
		{
			setHandler(handler);
		}

		/// <summary>
		/// Returns this so the call can be chained onto the constructor. A second replace
		/// overwrites the saved value, so restore goes back only to the value before the latest
		/// replace.
		/// </summary>
		public virtual ContentTypeSaver replace(string newCt)
		{
			if (parserBase != null)
			{
				saveContentType();
				parserBase.setContentType(newCt);
			}
			return this;
		}

		public virtual void  restore()
		{
			// isSaved is never cleared, so calling restore again reapplies the same saved value.
			if (parserBase != null && isSaved)
			{
				parserBase.setContentType(savedCt);
			}
		}
	}
	
}
