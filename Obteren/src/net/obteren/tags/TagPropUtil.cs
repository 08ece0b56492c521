using net.obteren.tags;
using net.obteren.util;

namespace net.obteren.tags
{
	/// <summary>Performs common utility functions for BaseTag for the IKVM environment.</summary>
	/// <remarks>Performs common utility functions for BaseTag for the IKVM environment.</remarks>
	public class TagPropUtil
	{
        /// <summary>
        /// update headers boolean
        /// </summary>
        public static string getOverwriteParentHeaderValue(string tagAttrib)
        {
            if (tagAttrib == null || string.IsNullOrEmpty(tagAttrib))
                return "first";
            else if (tagAttrib == "true")
                return "none";
            else if (tagAttrib == "false")
                return "first";
            return tagAttrib;
        }

        /// <summary>
        /// Converts old term <c>overwrite-parent-headers</c> 
        /// to accommodate new "Maintain Parent Headers" dialog. 
        /// </summary>
        /// <param name="tag">Tag to convert</param>
        /// <returns>Converted tag</returns>
        public static BaseTag handleTagConversions(BaseTag tag)
        {
            if (tag.containsAttribute("overwrite-parent-headers"))
            {
                tag.setAttribute("overwrite-parent-headers",
                                 getOverwriteParentHeaderValue(tag.getAttribute("overwrite-parent-headers")));
            }
            return tag;
        }

    }
}
