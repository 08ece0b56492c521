/*
 * Builds the error text for template-tag failures and keeps the tag attribute names alongside
 * their display labels. `TagException` keeps an integer type code, a nesting level and the
 * offending tag. Each constructor passes its arguments to `formatMessage` before the base class is
 * built, so the message is fixed at construction time. `formatMessage` cleans the cause and detail
 * text with `cleanText`, puts the cause message first, and then adds a phrase chosen by the type
 * code. `TagPropNamesUtil` fills a static map once and looks names up in it in both directions.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Runtime.Serialization;
using net.obteren;
using net.obteren.env;

namespace net.obteren.tags
{
    /// <summary>Exception thrown if there's an error parsing the template file.</summary>
    /// <remarks>Exception thrown if there's an error parsing the template file.</remarks>
    /// <seealso cref="net.obteren.xmlreport.XmlReport">net.obteren.xmlreport.XmlReport</seealso>
    [System.Serializable]
    public class TagException : net.obteren.env.ObterenException
    {
        /// <summary>Returns the tag (if any) in the template file that caused the exception.</summary>
        /// <remarks>Returns the tag (if any) in the template file that caused the exception.</remarks>
        /// <returns>The tag (if any) in the template file that caused the exception.</returns>
        public virtual net.obteren.tags.BaseTag getTag()
        {
            // Returns the tag handed to the constructor, or the source exception's tag for the
            // copy constructor.
            return this.tag;
        }

        /// <summary>
        /// These type codes are passed to the constructors and returned by `getType`;
        /// `formatMessage` switches on them to pick the message phrase, so each value must stay
        /// distinct.
        /// </summary>
        public const int BAD_BITMAP = 7;

        public const int BAD_FILE = 6;

        public const int BAD_HTML = 8;

        public const int ILLEGAL_ATTRIBUTE_NAME = 14;

        public const int ILLEGAL_FILE_TYPE = 4;

        public const int MISSING_END_FOREACH = 19;

        public const int MISSING_END_IF = 20;

        public const int MISSING_END_LINK = 21;

        public const int MISSING_END_SWITCH = 25;

        public const int MISSING_FILE = 5;

        public const int NESTED_LINK = 9;

        public const int NOT_SELF_CONTAINED = 12;

        public const int SELF_CONTAINED = 11;

        public const int UNEXPECTED_ELSE = 2;

        public const int UNEXPECTED_END_FOREACH = 22;

        public const int UNEXPECTED_END_IF = 23;

        public const int UNEXPECTED_END_LINK = 24;

        public const int UNEXPECTED_END_SWITCH = 26;

        public const int UNEXPECTED_CASE = 27;

        public const int UNKNOWN_TAG = 13;

        public const int WRONG_ATTRIBUTES = 10;

        public const int IN_TABLE = 15;

        public const int NO_NODE_VALUE = 16;

        public const int MULTIPLE_NODE_VALUES = 17;

        public const int ILLEGAL_LOCATION = 18;

        public const int CHART_TYPE_NOT_IN_CHARTML = 28;

        public const int CHART_PROVIDER_NOT_LOADED = 29;

        public const int ANCHOR_NOT_FOUND = 30;

        public const int IF_NOT_FOUND = 31;

        public const int DUPLICATE_TAG_IDS = 32;

        /// <summary>
        /// Holds one of the type codes above; `formatMessage` reads the same value when the message
        /// is built.
        /// </summary>
        private int type;

        /// <summary>
        /// Counts the missing end tags for the `MISSING_END_*` codes; it stays 0 for constructors
        /// that take no level.
        /// </summary>
        private int level;

        /// <summary>
        /// Stored exactly as given to the constructor; no constructor checks it.
        /// </summary>
        private net.obteren.tags.BaseTag tag;

        private static System.String formatMessage(System.String txt, int type, int level, System.Exception cause)
        {
            // The cause message comes first, so with a cause of "Disk full", `BAD_FILE` and
            // "a.txt" the result is "Disk full: File I/O error reading: a.txt".
            System.String msg = cause == null ? "" : TagException.cleanText(cause.Message);
            System.String txtClean = txt == null ? "" : TagException.cleanText(txt);
            System.Text.StringBuilder smsg = new System.Text.StringBuilder(msg);
            // The ": " separator is added only when a cause message exists, so without a cause the
            // text starts directly with the phrase for the type.
            if (smsg.Length > 0)
                smsg.Append(": ");
            switch (type)
            {
                case BAD_BITMAP:
                    smsg.Append("Bad bitmap in file: ").Append(txtClean);
                    break;

                case BAD_FILE:
                    smsg.Append("File I/O error reading: ").Append(txtClean);
                    break;

                case BAD_HTML:
                    smsg.Append("Bad html: ").Append(txtClean);
                    break;

                case ILLEGAL_ATTRIBUTE_NAME:
                    smsg.Append("Has ${} in var or varStatus in command: ").Append(txtClean);
                    break;

                case ILLEGAL_FILE_TYPE:
                    smsg.Append("filename ").Append(txtClean).Append(" does not end in BMP, GIF, JP(E)G, PDF, PNG, PNM, RAW, TIFF, TXT, RTF, WBMP, or XML");
                    break;

                // For level 2 this gives "Template ended with 2 missing [EndForEach] tags"; for
                // level 1 or 0 the plural "s" is left off. Any detail text is then added after a
                // colon.
                case MISSING_END_FOREACH:
                    smsg.Append("Template ended with ").Append(level).Append(" missing [EndForEach] tag").Append(level <= 1 ? "" : "s");
                    TagException.appendMessageIfExists(txtClean, smsg);
                    break;

                case MISSING_END_IF:
                    smsg.Append("Template ended with ").Append(level).Append(" missing [EndIf] tag").Append(level <= 1 ? "" : "s");
                    TagException.appendMessageIfExists(txtClean, smsg);
                    break;

                case MISSING_END_LINK:
                    smsg.Append("Template ended with ").Append(level).Append(" missing [EndLink] tag").Append(level <= 1 ? "" : "s");
                    TagException.appendMessageIfExists(txtClean, smsg);
                    break;

                case MISSING_END_SWITCH:
                    smsg.Append("Template ended with ").Append(level).Append(" missing [EndSwitch] tag").Append(level <= 1 ? "" : "s");
                    TagException.appendMessageIfExists(txtClean, smsg);
                    break;

                case MISSING_FILE:
                    smsg.Append("file: ").Append(txtClean).Append(" could not be found");
                    break;

                case NESTED_LINK:
                    smsg.Append("nested <link:...> command: ").Append(txtClean);
                    break;

                case NOT_SELF_CONTAINED:
                    smsg.Append("Tag must be self-contained: ").Append(txtClean);
                    break;

                case SELF_CONTAINED:
                    smsg.Append("Tag cannot be self-contained: ").Append(txtClean);
                    break;

                case UNEXPECTED_ELSE:
                    smsg.Append("A <wr:else/> with no matching (preceeding) <wr:if...>");
                    break;

                case UNEXPECTED_END_FOREACH:
                    smsg.Append("An end tag </wr:forEach> with no preceeding start tag: ").Append(txtClean);
                    break;

                case UNEXPECTED_END_IF:
                    smsg.Append("An end tag </wr:if> with no preceeding start tag: ").Append(txtClean);
                    break;

                case UNEXPECTED_END_LINK:
                    smsg.Append("An end tag </wr:link> with no preceeding start tag: ").Append(txtClean);
                    break;

                case UNEXPECTED_END_SWITCH:
                    smsg.Append("An end tag </wr:switch> with no preceeding start tag: ").Append(txtClean);
                    break;

                case UNKNOWN_TAG:
                    smsg.Append("An unknown tag: ").Append(txtClean);
                    break;

                case WRONG_ATTRIBUTES:
                    smsg.Append("Incorrect attributes in the command: ").Append(txtClean);
                    break;

                case IN_TABLE:
                    smsg.Append("Tag ").Append(txtClean).Append(" cannot be placed inside a table");
                    break;

                case NO_NODE_VALUE:
                    smsg.Append("Tag ").Append(txtClean).Append(" has no value in it's node.");
                    break;

                case ILLEGAL_LOCATION:
                    smsg.Append("Tag ").Append(txtClean).Append(" - cannot be placed at this location.");
                    break;

                case ANCHOR_NOT_FOUND:
                    smsg.Append("Tag ").Append(txtClean).Append(" - matching forEach tag not found.");
                    break;

                case CHART_TYPE_NOT_IN_CHARTML:
                    smsg.Append("Tag ").Append(txtClean).Append(" specifies chart types that do not appear in the Office chart.");
                    break;

                // Codes with no case above, such as `MULTIPLE_NODE_VALUES`, `UNEXPECTED_CASE`,
                // `CHART_PROVIDER_NOT_LOADED`, `IF_NOT_FOUND` and `DUPLICATE_TAG_IDS`, all fall
                // through to this generic prefix.
                default:
                    smsg.Append("TagException - ").Append(txtClean);
                    break;
            }
            // `Trim` removes the trailing space left when the detail text is empty; for example,
            // `BAD_FILE` with no text yields "File I/O error reading:".
            return smsg.ToString().Trim();
        }

        /// <summary>
        /// Replaces typographic quote characters with ASCII ones so the message uses plain quotes;
        /// returns an empty string for null.
        /// </summary>
        private static System.String cleanText(System.String txt)
        {
            if (txt == null)
                return "";
            System.Text.StringBuilder buf = new System.Text.StringBuilder(txt);
            for (int pos = 0; pos < buf.Length; pos++)
            {
                char c = buf[pos];
                if (c == '\u2018' || c == '\u2019' || c == '\u0092')
                    buf[pos] = '\'';
                else if (c == '\u201C' || c == '\u201D' || c == '\u0094')
                    buf[pos] = '"';
            }
            return buf.ToString();
        }

        /// <summary>
        /// Used only by the `MISSING_END_*` cases, where the detail text is optional; nothing is
        /// added when the text is null or empty.
        /// </summary>
        private static void appendMessageIfExists(System.String message, System.Text.StringBuilder smsg)
        {
            if (message != null && !string.IsNullOrEmpty(message))
                smsg.Append(": ").Append(message);
        }

        /// <summary>Constructor.</summary>
        /// <remarks>Constructor.</remarks>
        public TagException(int type, System.String txt, net.obteren.tags.BaseTag tag) : base(formatMessage(txt, type, 0, null))
        {
            // No level is given here, so a `MISSING_END_*` type produces "Template ended with 0
            // missing [...] tag". The cause is null, so the message has no prefix.
            this.type = 0;
            this.level = 0;
            this.type = type;
            this.tag = tag;
        }

        /// <summary>Constructor.</summary>
        /// <remarks>Constructor.</remarks>
        public TagException(int type, net.obteren.tags.BaseTag tag) : base(formatMessage("", type, 0, null))
        {
            // The detail text is empty, so the phrase for each type appears without its detail,
            // and the trailing space is trimmed.
            this.type = 0;
            this.level = 0;
            this.type = type;
            this.tag = tag;
        }

        /// <summary>Constructor.</summary>
        /// <remarks>Constructor.</remarks>
        public TagException(int type, System.String txt, net.obteren.tags.BaseTag tag, System.Exception cause) : base(formatMessage(txt, type, 0, cause), cause)
        {
            // The cause's message becomes the message prefix, and the cause is also passed to the
            // base class.
            this.type = 0;
            this.level = 0;
            this.type = type;
            this.tag = tag;
        }

        /// <summary>Constructor.</summary>
        /// <remarks>Constructor.</remarks>
        public TagException(int type, int level, System.String txt, net.obteren.tags.BaseTag tag, System.Exception cause) : base(formatMessage(txt, type, level, cause), null)
        {
            // The level sets the count and the plural in `MISSING_END_*` messages. The cause
            // contributes its message text as the prefix.
            this.type = 0;
            this.level = 0;
            this.type = type;
            this.level = level;
            this.tag = tag;
        }

        /// <summary>Copy constructor appending to end of old one.</summary>
        /// <remarks>Copy constructor appending to end of old one.</remarks>
        public TagException(net.obteren.tags.TagException src, System.String txt) : base(formatMessage(txt, src.type, src.level, null), (src))
        {
            // The message is rebuilt from the source's type and level plus the new text, without a
            // cause prefix. The source exception is passed as the inner exception, and its type,
            // level and tag carry over.
            type = 0;
            level = 0;
            type = src.type;
            level = src.level;
            tag = src.tag;
        }

        /// <summary>Constructor.</summary>
        /// <remarks>Constructor.</remarks>
        public TagException(int type, int level, net.obteren.tags.BaseTag tag) : base(formatMessage(null, type, level, null), null)
        {
            // The detail text is null, which `formatMessage` turns into an empty string, so
            // `MISSING_END_*` messages carry only the count.
            this.type = 0;
            this.level = 0;
            this.type = type;
            this.level = level;
            this.tag = tag;
        }

        /// <summary>Returns the type of exception.</summary>
        /// <remarks>Returns the type of exception.</remarks>
        /// <returns>The type of exception.</returns>
        /// <seealso cref="#BAD_BITMAPBAD_BITMAP">#BAD_BITMAPBAD_BITMAP</seealso>
        /// <seealso cref="#BAD_FILEBAD_FILE">#BAD_FILEBAD_FILE</seealso>
        /// <seealso cref="#BAD_HTMLBAD_HTML">#BAD_HTMLBAD_HTML</seealso>
        /// <seealso cref="#ILLEGAL_ATTRIBUTE_NAMEILLEGAL_ATTRIBUTE_NAME">#ILLEGAL_ATTRIBUTE_NAMEILLEGAL_ATTRIBUTE_NAME</seealso>
        /// <seealso cref="#ILLEGAL_FILE_TYPEILLEGAL_FILE_TYPE">#ILLEGAL_FILE_TYPEILLEGAL_FILE_TYPE</seealso>
        /// <seealso cref="#MISSING_END_FOREACHMISSING_END_FOREACH">#MISSING_END_FOREACHMISSING_END_FOREACH</seealso>
        /// <seealso cref="#MISSING_END_IFMISSING_END_IF">#MISSING_END_IFMISSING_END_IF</seealso>
        /// <seealso cref="#MISSING_END_LINKMISSING_END_LINK">#MISSING_END_LINKMISSING_END_LINK</seealso>
        /// <seealso cref="#MISSING_END_SWITCHMISSING_END_SWITCH">#MISSING_END_SWITCHMISSING_END_SWITCH</seealso>
        /// <seealso cref="#MISSING_FILEMISSING_FILE">#MISSING_FILEMISSING_FILE</seealso>
        /// <seealso cref="#NESTED_LINKNESTED_LINK">#NESTED_LINKNESTED_LINK</seealso>
        /// <seealso cref="#NOT_SELF_CONTAINEDNOT_SELF_CONTAINED">#NOT_SELF_CONTAINEDNOT_SELF_CONTAINED</seealso>
        /// <seealso cref="#SELF_CONTAINEDSELF_CONTAINED">#SELF_CONTAINEDSELF_CONTAINED</seealso>
        /// <seealso cref="#UNEXPECTED_ELSEUNEXPECTED_ELSE">#UNEXPECTED_ELSEUNEXPECTED_ELSE</seealso>
        /// <seealso cref="#UNEXPECTED_END_FOREACHUNEXPECTED_END_FOREACH">#UNEXPECTED_END_FOREACHUNEXPECTED_END_FOREACH</seealso>
        /// <seealso cref="#UNEXPECTED_END_IFUNEXPECTED_END_IF">#UNEXPECTED_END_IFUNEXPECTED_END_IF</seealso>
        /// <seealso cref="#UNEXPECTED_END_LINKUNEXPECTED_END_LINK">#UNEXPECTED_END_LINKUNEXPECTED_END_LINK</seealso>
        /// <seealso cref="#UNEXPECTED_END_SWITCHUNEXPECTED_END_SWITCH">#UNEXPECTED_END_SWITCHUNEXPECTED_END_SWITCH</seealso>
        /// <seealso cref="#UNKNOWN_TAGUNKNOWN_TAG">#UNKNOWN_TAGUNKNOWN_TAG</seealso>
        /// <seealso cref="#WRONG_ATTRIBUTESWRONG_ATTRIBUTES">#WRONG_ATTRIBUTESWRONG_ATTRIBUTES</seealso>
        /// <seealso cref="#IN_TABLEIN_TABLE">#IN_TABLEIN_TABLE</seealso>
        /// <seealso cref="#NO_NODE_VALUENO_NODE_VALUE">#NO_NODE_VALUENO_NODE_VALUE</seealso>
        /// <seealso cref="#MULTIPLE_NODE_VALUESMULTIPLE_NODE_VALUES">#MULTIPLE_NODE_VALUESMULTIPLE_NODE_VALUES</seealso>
        /// <seealso cref="#ILLEGAL_LOCATIONILLEGAL_LOCATION">#ILLEGAL_LOCATIONILLEGAL_LOCATION</seealso>
        /// <seealso cref="#CHART_TYPE_NOT_IN_CHARTMLCHART_TYPE_NOT_IN_CHARTML">#CHART_TYPE_NOT_IN_CHARTMLCHART_TYPE_NOT_IN_CHARTML</seealso>
        /// <seealso cref="#CHART_PROVIDER_NOT_LOADEDCHART_PROVIDER_NOT_LOADED">#CHART_PROVIDER_NOT_LOADEDCHART_PROVIDER_NOT_LOADED</seealso>
        /// <seealso cref="#ANCHOR_NOT_FOUNDANCHOR_NOT_FOUND">#ANCHOR_NOT_FOUNDANCHOR_NOT_FOUND</seealso>
        /// <seealso cref="#IF_NOT_FOUNDIF_NOT_FOUND">#IF_NOT_FOUNDIF_NOT_FOUND</seealso>
        /// <seealso cref="#DUPLICATE_TAG_IDS">#DUPLICATE_TAG_IDS</seealso>
        public virtual int getType()
        {
            // Compare the result against the constants above; the value is whatever code the
            // constructor received, and no range check is made.
            return this.type;
        }

        /// <summary>Returns the number of ending tags missing (if type is one of: MissingEndFor, MissingEndIf, or MissingEndLink).</summary>
        /// <remarks>Returns the number of ending tags missing (if type is one of: MissingEndFor, MissingEndIf, or MissingEndLink).</remarks>
        /// <returns>The number of ending tags missing (if type is one of: MissingEndFor, MissingEndIf, or MissingEndLink).</returns>
        public virtual int getLevel()
        {
            // Holds a meaningful count only when the exception was built by a constructor that
            // takes a level, or copied from one; otherwise it is 0.
            return this.level;
        }
        /// <summary>For internal use only.</summary>
        /// <remarks>For internal use only.</remarks>
        protected TagException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
    }

}





namespace net.obteren.tags
{
	/// <summary>
	/// Translates between tag attribute names, such as "varStatus", and the labels shown to users,
	/// such as "Status Variable Name", in both directions.
	/// </summary>
	public class TagPropNamesUtil
	{
        /// <summary>
        /// Filled once by the static constructor and shared by every lookup method; `propertyMap`
        /// returns this same instance.
        /// </summary>
        private static java.util.Map lookup;
        static TagPropNamesUtil()
        {
            // Each row is an attribute name followed by its label. All labels are distinct, which
            // lets `getPropertyName` reverse the mapping without ambiguity.
            string[,] names =
            {
                { "nickname", "Display Name" },
                { "var", "Variable Name" },
                { "varStatus", "Status Variable Name" },
                { "type", "Type" },
                { "format", "Format" },
                { "condition", "Condition" },
                { "reference-type", "Reference Type" },
                { "datasource", "Data Source" },
                { "defaultCase", "Default Case" },
                { "barcode-format", "Barcode" },
                { "notEmpty", "Not Empty" },
                { "deleteRow", "Delete Row" },
                { "image-alt-text", "Alternative Image Text" },
                { "chart-alt-text", "Alternative Chart Text" },
                { "image-crop", "Crop Image" },
                { "image-size", "Resize Image" },
                { "image-source", "Select Image Source" },
                { "horz-align", "Horizontal Alignment" },
                { "horz-position", "Horizontal Position" },
                { "vert-align", "Vertical Alignment" },
                { "vert-position", "Vertical Position" },
                { "height", "Height" },
                { "width", "Width" },
                { "begin", "Begin" },
                { "step", "Step" },
                { "end", "End" },
                { "restart", "Restart" },
                { "break", "Break" },
                { "name", "Name" },
                { "block", "Block" },
                { "order", "Order" },
                { "use-parent-format", "Use Parent Format" },
                { "use-child-styles", "Import Child Styles" },
                { "inline", "Inline" },
                { "connection-string", "Authentication String" },
                { "default", "Default Text" },
                { "display", "Display" },
                { "enabled", "Enabled" },
                { "description", "Description" },
                { "wrap", "Wrap" },
                { "overwrite-parent-headers", "Maintain Parent Headers" },
                { "anchor", "Anchor" },
                { "input", "Input Format" },
                { "error-handling", "Error Handling" },
                { "formula-expansion", "Formula Expansion" },
                { "vertical-merge-across-iterations", "Vertical Merge Across Iterations" },
                { "horizontal-merge-across-iterations", "Horizontal Merge Across Iterations" },
            };
            // If a later row reused an attribute name, `put` would replace the earlier label.
            lookup = new java.util.HashMap();
            for (int i = 0; i < names.GetLength(0); i++)
                lookup.put(names[i, 0], names[i, 1]);
        }

        /// <summary>
        /// Exposes the map itself, keyed by attribute name with labels as values.
        /// </summary>
        public static java.util.Map propertyMap { get => lookup; }

        /// <summary>
        /// For example, "var" returns "Variable Name", while an unknown name such as "foo" is
        /// returned unchanged. Null is not a key in the map, so null comes back as null.
        /// </summary>
        public static string getDisplayName(string propName)
        {
            if (lookup.containsKey(propName))
                return (string)lookup.get(propName);
            return propName;
        }

        /// <summary>
        /// Finds the attribute name for a given label, for example "Display Name" returns
        /// "nickname". This is the reverse of `getDisplayName`.
        /// </summary>
        public static string getPropertyName(string propName)
        {
            // The map is keyed by attribute name, so this search scans every entry. Because the
            // labels are unique, the unordered iteration of the hash map does not change the
            // result.
            java.util.Iterator entries = lookup.entrySet().iterator();
            while (entries.hasNext())
            {
                java.util.Map.Entry entry = (java.util.Map.Entry)entries.next();
                // Both sides are typed as `string`, so `==` compares values, matching exactly and
                // case-sensitively; for example, "display name" will not find "nickname".
                if ((string)entry.getValue() == propName)
                    return (string)entry.getKey();
            }
            // If no label matches, the input is returned unchanged, which mirrors the fallback in
            // `getDisplayName`.
            return propName;
        }
    }
}
