/*
 * Parses, rebuilds and applies conditional formatting written as a compact rule string. Rules are
 * separated by ";;", and each rule holds a condition, a format list and a stop flag separated by
 * "::". A format list holds formats separated by "//", each written as a name, "!!" and a value.
 * The constructor and ConditionalRule turn such a string into rule objects that getUpdatedRuleset
 * can write back out. handleOutTagConditionalFormatting reads the same syntax straight from a
 * tag's condition attribute, evaluates each condition as a macro and passes each format of a
 * matching rule to ProcessConditionalFormat, together with the current character and cell.
 */
using Exception = java.lang.Exception;
using ArrayList = java.util.ArrayList;
using Object = java.lang.Object;
using Boolean = java.lang.Boolean;
using ByteCodeHelper = IKVM.Runtime.ByteCodeHelper;
using CharSequence = java.lang.CharSequence;
using ElementText = net.obteren.document.element.ElementText;
using Logger = net.obteren.env.Logger;
using StringBuilder = java.lang.StringBuilder;
using String = java.lang.String;
using ObterenMacroState = net.obteren.xmlreport.ObterenMacroState;


namespace net.obteren.xmlreport.xsnv.conditionalformatter
{

    using Context = net.obteren.report.data.Context;
    using NodeStack = net.obteren.xmlreport.xsnv.NodeStack;
    using ProcessFormatState = net.obteren.report.data.ProcessFormatState;
    using ElementChar = net.obteren.document.element.ElementChar;
    using ElementCell = net.obteren.document.element.table.ElementCell;
    using MacroEvaluator = net.obteren.util.macro.MacroEvaluator;
    using IMacroState = net.obteren.util.macro.IMacroState;
    using StringUtils = net.obteren.util.StringUtils;
    using OutTag = net.obteren.tags.OutTag;
    /// <summary>
    /// Holds the parsed rules of one rule string; the static handler below works without an
    /// instance and does not use them.
    /// </summary>
    public class ConditionalFormatter : Object
    {
        /// <summary>
        /// Splits the trimmed rule string on ";;" and each entry on "::", keeping empty tokens, so
        /// an entry's token count reflects every separator it contains.
        /// </summary>
        public ConditionalFormatter(string r)
        {
            this.rules = new ArrayList();

            baseRuleset = r;
            string[] rList = org.apache.commons.lang3.StringUtils.splitByWholeSeparatorPreserveAllTokens(String.instancehelper_trim(baseRuleset), COND_TOKEN_INTERRULE);
            // A blank rule string splits into an empty array, leaving the rule list empty.
            if (rList.Length == 0)
                return;

            for (int i = 0; i < rList.Length; i++)
            {
                string[] rule = org.apache.commons.lang3.StringUtils.splitByWholeSeparatorPreserveAllTokens(String.instancehelper_trim(rList[i]), COND_TOKEN_INTRARULE);
                // Parsing stops at the first entry that does not have exactly three parts, and the
                // rules added before it are kept; e.g. "=a>1::bold!!yes::true;;=b::italic!!yes"
                // yields one rule, because the second entry has only two parts.
                if (rule.Length != 3)
                    return;

                string cond = String.instancehelper_trim(rule[0]);
                string form = String.instancehelper_trim(rule[1]);
                string sstop = String.instancehelper_trim(rule[2]);
                // Only a case-insensitive "true" sets the stop flag; any other text, including
                // "yes", gives false.
                Boolean stop = Boolean.valueOf(String.instancehelper_equalsIgnoreCase(sstop, "true"));

                rules.add(new ConditionalRule(this, cond, form, stop));
            }
        }

        /// <summary>
        /// Returns the live list, so edits made through it show up in getUpdatedRuleset.
        /// </summary>
        public virtual ArrayList getRules()
        {
            return rules;
        }

        /// <summary>
        /// getUpdatedRuleset casts every element to ConditionalRule, so the list must hold only
        /// those.
        /// </summary>
        public virtual void setRules(ArrayList rules)
        {
            this.rules = rules;
        }

        /// <summary>
        /// Joins each rule's getUpdatedRule with ";;" between entries and none after the last; an
        /// empty list gives "". The result is built from the current rule objects, not from
        /// baseRuleset.
        /// </summary>
        public virtual string getUpdatedRuleset()
        {
            string rc = "";
            for (int i = 0; i < rules.size(); i += 1)
            {
                ConditionalRule rule = (ConditionalRule)rules.get(i);
                if (i != 0)
                    rc = new StringBuilder().append(rc).append(COND_TOKEN_INTERRULE).toString();
                rc = new StringBuilder().append(rc).append(rule.getUpdatedRule()).toString();
            }

            return rc;
        }
        /// <summary>
        /// One logger is shared by all instances and by the static handler.
        /// </summary>
        static ConditionalFormatter()
        {
            ConditionalFormatter.log = Logger.getLogger(ikvm.@internal.ClassLiteral<ConditionalFormatter>.Value);
        }
        /// <summary>
        /// Format names that may appear before "!!" in a format, as in "fontsize!!12".
        /// </summary>
        public const string COND_FORMAT = "format";
        public const string COND_BOLD = "bold";
        public const string COND_ITALIC = "italic";
        public const string COND_UNDERLINE = "underline";
        public const string COND_FORECOLOR = "forecolor";
        public const string COND_BACKCOLOR = "backcolor";
        public const string COND_STRIKETHROUGH = "strikethrough";
        public const string COND_FONTSIZE = "fontsize";
        public const string COND_FONTNAME = "fontname";
        public const string COND_CELLCOLOR = "cellcolor";
        public const string COND_BORDER = "border";
        public const string COND_TOPBORDER = "topborder";
        public const string COND_BOTTOMBORDER = "bottomborder";
        public const string COND_LEFTBORDER = "leftborder";
        public const string COND_RIGHTBORDER = "rightborder";
        public const string COND_BORDERCOLOR = "bordercolor";
        public const string COND_TOPBORDERCOLOR = "topbordercolor";
        public const string COND_BOTTOMBORDERCOLOR = "bottombordercolor";
        public const string COND_LEFTBORDERCOLOR = "leftbordercolor";
        public const string COND_RIGHTBORDERCOLOR = "rightbordercolor";
        public const string COND_ALIGNMENT = "alignment";
        public const string COND_VERTICALALIGNMENT = "vertalignment";
        /// <summary>
        /// Separators in a rule string, from outermost to innermost.
        /// </summary>
        public const string COND_TOKEN_INTERRULE = ";;";
        public const string COND_TOKEN_INTRARULE = "::";
        public const string COND_TOKEN_INTERFORMAT = "//";
        public const string COND_TOKEN_VALUE = "!!";
        /// <summary>
        /// The string passed to the constructor, kept unchanged.
        /// </summary>
        private string baseRuleset;
        private ArrayList rules;
        private static Logger log;
        /// <summary>
        /// Rules are handled in order, and each one whose condition is true has all of its formats
        /// applied before the next rule is tried.
        /// </summary>
        public static void handleOutTagConditionalFormatting(Context ctx, NodeStack nodeStack, OutTag tag, ElementText textElem, ObterenMacroState wms, object rawValue)
        {
            string condition = null;
            ElementChar charOn;
            ElementCell cellOn;
            try
            {
                condition = tag.getAttribute("condition");
                if (!(StringUtils.isNullOrEmpty(condition)))
                {
                    // The character and cell are fetched once and shared by every rule and format;
                    // cellOn may be null, in which case cell rules do nothing.
                    charOn = ctx.getDestBody().getCharOn();

                    cellOn = (ElementCell)textElem.getParentOfType(net.obteren.document.element.Element.TYPE_CELL);

                    string[] conditions = org.apache.commons.lang3.StringUtils.splitByWholeSeparatorPreserveAllTokens(String.instancehelper_trim(condition), COND_TOKEN_INTERRULE);
                    foreach (string cond in conditions)
                    {
                        string[] codes = org.apache.commons.lang3.StringUtils.splitByWholeSeparatorPreserveAllTokens(String.instancehelper_trim(cond), COND_TOKEN_INTRARULE);
                        // An entry with fewer than two "::" parts is skipped rather than ending
                        // the loop, and a missing third part counts as a false stop flag.
                        if (codes.Length < 2)
                            continue;

                        string conditionEval = String.instancehelper_trim(codes[0]);
                        string formatCode = String.instancehelper_trim(codes[1]);
                        string stopStr = (codes.Length < 3) ? "false" : String.instancehelper_trim(codes[2]);

                        // Conditions are evaluated as macro formulas, so a missing leading "=" is
                        // added with a warning; e.g. "x>5" becomes "=x>5".
                        if (!String.instancehelper_startsWith(conditionEval, "="))
                        {
                            log.warn(String.format("Condition [%s] doesn't start with [%s].  Fixing.", new object[]
                            {conditionEval, "=" }));
                            conditionEval = new StringBuilder().append("=").append(conditionEval).toString();
                        }

                        // Evaluates against the top node of the tag's data source and the node
                        // stack, using the context's locale and the report's properties.
                        bool result = MacroEvaluator.evaluateBoolean(conditionEval, null, nodeStack.getTopNode(tag.getDataSourceName()), nodeStack.getArray(), ctx.getLocale(), wms, ctx.getReport().getProperties());
                        if (result == true)
                        {
                            // There is some conditional formatting
                            if ((!Object.ReferenceEquals(cellOn, null)))
                                cellOn.setIsConditionalFormatApplied(true);

                            // Each "//"-separated format of the matching rule is applied in turn.
                            string[] formats = org.apache.commons.lang3.StringUtils.splitByWholeSeparatorPreserveAllTokens(String.instancehelper_trim(formatCode), COND_TOKEN_INTERFORMAT);
                            foreach (string format in formats)
                            {
                                string text = String.instancehelper_trim(format);
                                ProcessConditionalFormat pcf = new ProcessConditionalFormat();
                                // A fresh state per format keeps one format's formattedText from
                                // carrying into the next.
                                ProcessFormatState pfs = createFormatState(ctx, nodeStack, wms, charOn, cellOn);
                                pcf.applyFormatConditionCodeToElement(text, tag, pfs, rawValue);

                                string ft = pfs.formattedText;
                                // Only a non-empty result replaces the element's text, so when
                                // several formats produce text the last one wins.
                                if (!(org.apache.commons.lang3.StringUtils.isEmpty(CharSequence.Cast(ft))))
                                    textElem.setText(pfs.formattedText);
                            }

                            // A true stop flag ends rule processing after this rule's formats have
                            // been applied.
                            if (String.instancehelper_equalsIgnoreCase(stopStr, "true"))
                                break;
                        }
                    }
                }
            }
            catch (System.Exception caught)
            {
                // Java exceptions from parsing, evaluation or formatting are logged with the whole
                // condition attribute and swallowed, so the remaining output still proceeds;
                // exceptions that do not map to a Java exception are rethrown.
                Exception ex = ByteCodeHelper.MapException<Exception>(caught, ByteCodeHelper.MapFlags.None);
                if (ex == null)
                    throw;
                log.warn(new StringBuilder().append("applyConditionalFormatting(").append(condition).append(")").toString(), ex);
            }
        }
        /// <summary>
        /// Builds a state on the shared character and cell and gives it the locale, node stack and
        /// macro state that formats need for evaluating macros.
        /// </summary>
        private static ProcessFormatState createFormatState(Context ctx, NodeStack nodeStack, ObterenMacroState macroState, ElementChar charOn, ElementCell cellOn)
        {
            ProcessFormatState ret = new ProcessFormatState(charOn, cellOn);
            ret.locale = ctx.getLocale();
            ret.nodeStack = nodeStack;
            ret.macroState = macroState;
            return ret;
        }
        /// <summary>
        /// One parsed rule: its condition, the raw format text, that text split into index-aligned
        /// name and setting lists, and the stop flag.
        /// </summary>
        public class ConditionalRule : Object
        {
            public ConditionalRule(ConditionalFormatter owner, string cond, string form, Boolean flag)
            {
                this.owner = owner;

                this.formatName = new ArrayList();
                this.formatSetting = new ArrayList();
                condition = cond;
                format = form;
                // Splits the format text on "//" and each piece at its first "!!"; e.g.
                // "fontsize!!12//bold" gives names ["fontsize","bold"] and settings ["12",""].
                string[] formList = org.apache.commons.lang3.StringUtils.splitByWholeSeparatorPreserveAllTokens(String.instancehelper_trim(form), COND_TOKEN_INTERFORMAT);

                for (int j = 0; j < formList.Length; j++)
                {
                    string trimmed = String.instancehelper_trim(formList[j]);
                    int equalPos = String.instancehelper_indexOf(trimmed, COND_TOKEN_VALUE);
                    if (equalPos == -1)
                    {
                        formatName.add(trimmed);
                        formatSetting.add("");
                    }
                    else
                    {
                        string name = String.instancehelper_substring(trimmed, 0, equalPos);
                        string val = String.instancehelper_substring(trimmed, equalPos + String.instancehelper_length(COND_TOKEN_VALUE));
                        formatName.add(name);
                        formatSetting.add(val);
                    }
                }
                stopIfTrueFlag = flag;
            }
            /// <summary>
            /// Keeps the given lists themselves rather than copies, so later changes to them alter
            /// this rule. Rebuilds format as name!!setting pairs joined by "//"; listSetting needs
            /// at least as many entries as listName.
            /// </summary>
            public ConditionalRule(ConditionalFormatter owner, string cond, ArrayList listName, ArrayList listSetting, Boolean flag)
            {
                this.owner = owner;

                formatName = new ArrayList();
                formatSetting = new ArrayList();
                this.condition = cond;
                this.formatName = listName;
                this.formatSetting = listSetting;
                this.format = "";
                for (int j = 0; j < listName.size(); j++)
                {
                    if (j != 0)
                        format = new StringBuilder().append(format).append(COND_TOKEN_INTERFORMAT).toString();
                    format = new StringBuilder().append(format).append(listName.get(j)).append(COND_TOKEN_VALUE).append(listSetting.get(j)).toString();
                }
                stopIfTrueFlag = flag;
            }

            public virtual string getCondition()
            {
                return condition;
            }

            public virtual string getFormat()
            {
                return format;
            }

            public virtual ArrayList getFormatName()
            {
                return formatName;
            }

            public virtual ArrayList getFormatSetting()
            {
                return formatSetting;
            }

            public virtual Boolean getStopIfTrueFlag()
            {
                return stopIfTrueFlag;
            }

            /// <summary>
            /// Writes the rule as condition "::" formats "::" flag, built from the name and setting
            /// lists rather than from format. Every format gets "!!" even with an empty setting, so
            /// "bold" comes back as "bold!!". E.g. condition "=a", names ["bold"], settings ["yes"]
            /// and flag true give "=a::bold!!yes::true".
            /// </summary>
            public virtual string getUpdatedRule()
            {
                string rc = condition;
                rc = new StringBuilder().append(rc).append(COND_TOKEN_INTRARULE).toString();
                for (int j = 0; j < formatName.size(); j++)
                {
                    if (j != 0)
                        rc = new StringBuilder().append(rc).append(COND_TOKEN_INTERFORMAT).toString();
                    rc = new StringBuilder().append(rc).append(formatName.get(j)).toString();
                    rc = new StringBuilder().append(rc).append(COND_TOKEN_VALUE).toString();
                    rc = new StringBuilder().append(rc).append(formatSetting.get(j)).toString();
                }
                rc = new StringBuilder().append(rc).append(COND_TOKEN_INTRARULE).toString();
                rc = new StringBuilder().append(rc).append(stopIfTrueFlag.toString()).toString();
                return rc;
            }
            private string condition;
            private string format;
            private ArrayList formatName;
            private ArrayList formatSetting;
            private Boolean stopIfTrueFlag;
            internal ConditionalFormatter owner;
        }
    }


}
