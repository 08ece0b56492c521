/*
 * Acts on a tag element's name and val attributes for two names only. WR_TAGPROCESSOR sets the tag
 * processor version in the document header. AUTOTAGPROFILE appends its value to the parser's data
 * blocks and completes the auto-tag data. An empty name or value, and any other name, are ignored.
 */
namespace net.obteren.format.pptx
{
    internal class ppt_tagControl : PptxControl
    {
        // line 373
        internal ppt_tagControl()
        {
        }

        internal override void startElement(
			net.obteren.format.pptx.PptxParser parser, 
			string name, 
			net.obteren.format.OfficeMLParserBase.OfficeMLAttributes attributes)
        {
            string tagName = attributes.getValue("name");
            
			if (tagName == null || tagName.Length == 0)
            {
                return;
            }
			
			int version;
			if (global::System.String.CompareOrdinal(tagName, "WR_TAGPROCESSOR") == 0)
			{
				version = java.lang.Integer.parseInt(attributes.getValue("val"));

				parser.doc.getHeader().setTagProcessorVersion(version);
				// An existing data.processor setting is kept; only version 2 sets DataNodeVisitor
				// when none is configured.
				if (!net.obteren.env.ObterenWrapper.containsProperty("data.processor") && version == 2)
				{
					parser.getProc().
						getProperties().set("data.processor", "net.obteren.report.data.DataNodeVisitor");
				}
				return;
			}
			if (global::System.String.CompareOrdinal(tagName, "AUTOTAGPROFILE") != 0)
			{
				return;
			}
			string tagValue = attributes.getValue("val");
			if (tagValue == null || tagValue.Length == 0)
			{
				return;
			}

			parser.dataBlocks.add(tagValue);

			java.lang.Exception ex = null;
			try
			{
				parser.completeAutoTagData();
			}
			catch (global::System.Exception caught)
			{
				// Maps the caught exception to a java.lang.Exception; if no mapping results, the
				// original is rethrown unchanged.
				ex = global::IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(caught, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				if (ex == null)
				{
					throw;
				}
			}
			if (ex != null)
			{
				java.lang.Exception cause = ex;
				int code = TemplateParseException.TYPE_PARSE_ERROR;
				string stackPath = parser.getStackPath();
				int numElements = parser.numElements;
				// The error carries the parse error type, the element stack path and the element
				// count at the point of failure.
				TemplateParseException parseException = new TemplateParseException(cause, code, stackPath, numElements);

				throw parseException;
			}
        }
    }
}
