/*
 * Describes one report template variable: its name, GUID, type, permission flags, default and
 * allowed values, date offset and data source. Variables are built either through the constructors
 * or from XML by SingleFromXml, usually through FromXml. SingleFromXml maps the type and
 * cal-offset attributes onto the two enums. It collects literal values through GetValues and
 * GetValue, then overwrites the flag fields on the new object directly. The copy constructors copy
 * scalar fields but share the same value lists with their source, so a change to one list is seen
 * through both objects.
 */
using System;
using System.Collections.Generic;

namespace net.obteren.xmlreport
{
    public class TemplateVariable : java.lang.Object
    {
        /// <summary>
        /// The XML type attribute has no INTEGER or FLOAT spelling: SingleFromXml derives both from
        /// "NUMBER" plus the decimal attribute.
        /// </summary>
        public enum VAR_TYPE { BOOLEAN, CURRENCY, DATE, INTEGER, FLOAT, SELECT, TEXT, AUTO_SELECT };

        /// <summary>
        /// Each offset carries a numeric code equal to its ordinal plus one, and SingleFromXml's
        /// cal-offset switch uses the same codes. For example, TODAY has ordinal 1 and code 2, so
        /// cal-offset="2" selects it.
        /// </summary>
        public sealed class CAL_OFFSET : java.lang.Enum
        {
            public static readonly CAL_OFFSET FIXED = new CAL_OFFSET("FIXED", 0, 1);
            public static readonly CAL_OFFSET TODAY = new CAL_OFFSET("TODAY", 1, 2);
            public static readonly CAL_OFFSET START_OF_WEEK = new CAL_OFFSET("START_OF_WEEK", 2, 3);
            public static readonly CAL_OFFSET START_OF_MONTH = new CAL_OFFSET("START_OF_MONTH", 3, 4);
            public static readonly CAL_OFFSET START_OF_QUARTER = new CAL_OFFSET("START_OF_QUARTER", 4, 5);
            public static readonly CAL_OFFSET START_OF_YEAR = new CAL_OFFSET("START_OF_YEAR", 5, 6);

            private readonly int numVal;

            private CAL_OFFSET(string name, int ordinal, int numVal) : base(name, ordinal)
            {
                this.numVal = numVal;
            }

            /// <summary>
            /// This is the one-based code, not the ordinal; for START_OF_YEAR it returns 6, while
            /// its ordinal is 5.
            /// </summary>
            public int getNumVal()
            {
                return numVal;
            }
        }

        private string _name;
        private string _udtGuid;
        private bool _required;
        /// <summary>
        /// The four permission flags start as true. Only the two constructors taking explicit
        /// flags, and SingleFromXml, change them; the other constructors leave all four true.
        /// </summary>
        private bool _allowAll = true;
        private bool _allowList = true;
        private bool _allowFilter = true;
        private bool _allowSort = true;
        private VAR_TYPE _varType;
        /// <summary>
        /// Holds TemplateVariableValue entries wrapping literal values. It may be null when the
        /// first constructor is given null.
        /// </summary>
        private java.util.List _defaultValues;
        private java.util.List _allowedValues;
        /// <summary>
        /// The initializer is overwritten by every constructor. The first two constructors store
        /// whatever offset is passed, including null.
        /// </summary>
        private CAL_OFFSET _calOffset = CAL_OFFSET.FIXED;
        private string _description = "";
        /// <summary>
        /// Stays null unless set by a constructor taking a data source or by SingleFromXml.
        /// </summary>
        private string _datasource;
        /// <summary>
        /// Set only through setAutoMetadata or by copying. SingleFromXml fills it only for
        /// AUTO_SELECT variables.
        /// </summary>
        private string _autoMetadata;

        public TemplateVariable(string name, string udtGuid, bool required, 
            VAR_TYPE varType, java.lang.Iterable defaultValues, java.lang.Iterable allowedValues, CAL_OFFSET calOffset, string description)
        {
            this._name = name;
            this._udtGuid = udtGuid;
            this._required = required;
            this._varType = varType;
            // A non-null argument must really be a java.util.ArrayList, or the cast throws
            // InvalidCastException. The list object is stored, not copied, so later changes by the
            // caller show up here.
            this._defaultValues = defaultValues == null ? null : (java.util.ArrayList) defaultValues;
            this._allowedValues = allowedValues == null ? null : (java.util.ArrayList) allowedValues;
            this._calOffset = calOffset;
            this._description = description;
        }
        public TemplateVariable(string name, string udtGuid, bool required, 
            VAR_TYPE varType, object defValue, CAL_OFFSET calOffset, string description)
        {
            this._name = name;
            this._udtGuid = udtGuid;
            this._required = required;
            this._varType = varType;

            // Both lists are always created here, so neither getter returns null for objects built
            // this way. A null defValue leaves the default list empty rather than holding a null
            // entry.
            this._defaultValues = new java.util.ArrayList();
            if (defValue != null)
                this._defaultValues.add(new TemplateVariableValue(TemplateVariableValue.VALUE_REFERENCE.LITERAL, defValue));


            this._allowedValues = new java.util.ArrayList();
            this._calOffset = calOffset;
            this._description = description;
        }
        /// <summary>  
        /// Create a new Template variable.
        /// @param name              name of this variable.
        /// @param udtGuid           the GUID of the variable as used in the UDT.
        /// @param required          true if a value is required for this variable.
        /// @param allowAll          true if the template administrator is allowed to 'pass all' (ie, have no value).
        /// @param allowList         true if the template administrator is allowed to give a list of values.
        /// @param allowFilter       true if a filter can be applied.
        /// @param allowSort         true if the sort order can be changed.
        /// @param varType           the type of this variable.
        /// @param defValue           the default value.
        /// @param description       the description for this variable.
        /// @param datasource        the data source string (ie, &lt; udt:"full-sproc-name" &gt;
        /// </summary>
        public TemplateVariable(string name, string udtGuid, bool required,
            bool allowAll, bool allowList, bool allowFilter, bool allowSort, VAR_TYPE varType,
            object defValue, string description, string datasource)
        {
            // Unlike the constructors above, this one takes the four permission flags explicitly,
            // and it always uses the FIXED calendar offset.
            this._name = name;
            this._udtGuid = udtGuid;
            this._required = required;
            this._allowAll = allowAll;
            this._allowList = allowList;
            this._allowFilter = allowFilter;
            this._allowSort = allowSort;
            this._varType = varType;

            this._defaultValues = new java.util.ArrayList();
            if (defValue != null)
                this._defaultValues.add(new TemplateVariableValue(TemplateVariableValue.VALUE_REFERENCE.LITERAL, defValue));

            this._allowedValues = new java.util.ArrayList();
            this._calOffset = CAL_OFFSET.FIXED;
            this._description = description;
            this._datasource = datasource;
        }
        /// <summary>  
        /// Create a new Template variable.
        /// @param name              name of this variable.
        /// @param udtGuid           the GUID of the variable as used in the UDT.
        /// @param required          true if a value is required for this variable.
        /// @param allowAll          true if the template administrator is allowed to 'pass all' (ie, have no value).
        /// @param allowList         true if the template administrator is allowed to give a list of values.
        /// @param allowFilter       true if a filter can be applied.
        /// @param allowSort         true if the sort order can be changed.
        /// @param varType           the type of this variable.
        /// @param defaultValues     the default values.
        /// @param allowedValues     the allowed values.
        /// @param description       the description for this variable.
        /// @param datasource        the data source string (ie, &lt; udt:"full-sproc-name" &gt;
        /// </summary>
        public TemplateVariable(string name, string udtGuid, bool required,
                                   bool allowAll, bool allowList, bool allowFilter, bool allowSort, VAR_TYPE varType,
                                   java.lang.Iterable defaultValues, java.lang.Iterable allowedValues, 
                                   string description, string datasource)
        {
            this._name = name;
            this._udtGuid = udtGuid;
            this._required = required;
            this._allowAll = allowAll;
            this._allowList = allowList;
            this._allowFilter = allowFilter;
            this._allowSort = allowSort;
            this._varType = varType;
            // No null check here: a null argument casts to null and is stored. A non-ArrayList
            // Iterable throws InvalidCastException. The caller's list is kept by reference.
            this._defaultValues = (java.util.ArrayList)defaultValues;
            this._allowedValues = (java.util.ArrayList)allowedValues;
            this._calOffset = CAL_OFFSET.FIXED;
            this._description = description;
            this._datasource = datasource;
             
        }
        public TemplateVariable(string name, TemplateVariable src)
        {
            this._name = name;
            // Copies everything from src except the name, so one definition can be reused under
            // another name.
            this._udtGuid = src.getUdtGuid();
            this._required = src.isRequired();
            this._allowAll = src.isAllowAll();
            this._allowList = src.isAllowList();
            this._allowFilter = src.isAllowFilter();
            this._allowSort = src.isAllowSort();
            this._varType = src.getVarType();

            // The lists are shared with src, not cloned: adding a value through either object's
            // getter changes both.
            this._defaultValues = src._defaultValues;
            this._allowedValues = src._allowedValues;

            this._calOffset = src.getCalOffset();
            this._description = src._description;
            this._datasource = src.getDataSource();
            this._autoMetadata = src.getAutoMetadata();
        }
        public TemplateVariable(TemplateVariable src)
        {
            this._name = src.getName();
            this._udtGuid = src.getUdtGuid();
            this._required = src.isRequired();
            this._allowAll = src.isAllowAll();
            this._allowList = src.isAllowList();
            this._allowFilter = src.isAllowFilter();
            this._allowSort = src.isAllowSort();
            this._varType = src.getVarType();

            // Identical to the renaming copy above but keeps src's name; the value lists are
            // likewise shared.
            this._defaultValues = src._defaultValues;
            this._allowedValues = src._allowedValues;

            this._calOffset = src.getCalOffset();
            this._description = src._description;
            this._datasource = src.getDataSource();
            this._autoMetadata = src.getAutoMetadata();
        }
        public virtual string getDescription()
        {
            return this._description;
        }
        /// <summary>
        /// Returns the stored list itself, so callers that modify it change this variable and any
        /// copy sharing the list.
        /// </summary>
        public virtual java.util.List getAllowedValues()
        {
            return this._allowedValues;
        }
        public virtual java.util.List getDefaultValues()
        {
            return this._defaultValues;
        }
        public virtual string getUdtGuid()
        {
            return this._udtGuid;
        }
        public virtual bool isRequired()
        {
            return this._required;
        }
        public virtual bool isAllowAll()
        {
            return this._allowAll;
        }
        public virtual bool isAllowList()
        {
            return this._allowList;
        }
        public virtual bool isAllowFilter()
        {
            return this._allowFilter;
        }
        public virtual bool isAllowSort()
        {
            return this._allowSort;
        }
        public virtual VAR_TYPE getVarType()
        {
            return this._varType;
        }
        public virtual CAL_OFFSET getCalOffset()
        {
            return this._calOffset;
        }
        public virtual string getDataSource()
        {
            return this._datasource;
        }
        public virtual string getAutoMetadata()
        {
            return this._autoMetadata;
        }
        public virtual void setAutoMetadata(string value)
        {
            this._autoMetadata = value;
        }

        public virtual string getName()
        {
            return this._name;
        }

        /// <summary>
        /// Read the list of template variables from the XML.
        /// <param name="xml">the Obteren XML. </param>
        /// @throws Exception
        /// </summary>
        [Obsolete]
        public static java.util.ArrayList FromXml(net.obteren.env.xml.TinyElement xml)
        {
            // Without a template-vars child the result is an empty list, never null.
            net.obteren.env.xml.TinyElement tempVars = (net.obteren.env.xml.TinyElement)xml.selectSingleNode("./template-vars");
            if (tempVars == null)
                return new java.util.ArrayList();
            java.util.ArrayList ret = new java.util.ArrayList();
            net.obteren.env.xml.TinyList vars = tempVars.selectNodes("./var");
            if (vars != null)
            {
                // One TemplateVariable is added per var child, in the order the node list yields
                // them. Any exception from SingleFromXml propagates out of this method.
                for (java.util.Iterator iter = vars.iterator(); iter.hasNext(); )
                    ret.add(SingleFromXml((net.obteren.env.xml.TinyElement) iter.next()));
            }
            return ret;
        }
        
        /// <summary>  
        /// Read a single variable from the XML.
        /// <param name="xml">the Obteren XML for this variable. </param>
        /// @throws Exception
        /// </summary>
        [Obsolete]
        public static TemplateVariable SingleFromXml(net.obteren.env.xml.TinyElement xml) 
        {
            // Each missing attribute becomes "" so the later Equals and switch calls never see
            // null.
            string name = (xml.getAttribute("name") == null ? "" : xml.getAttribute("name"));
            string desc = (xml.getAttribute("description") == null ? "" : xml.getAttribute("description"));
            string @string = (xml.getAttribute("required") == null ? "" : xml.getAttribute("required"));
            // Only the exact, case-sensitive text "true" counts. "True", "1" or a missing
            // attribute all give false.
            bool required = @string.Equals("true");
            string datasource = (xml.getAttribute("datasource") == null ? "" : xml.getAttribute("datasource"));
            @string = (xml.getAttribute("allow-all") == null ? "" : xml.getAttribute("allow-all"));
            // A missing allow-* attribute yields false here, even though the fields default to
            // true in the other constructors.
            bool allowAll = @string.Equals("true");
            @string = (xml.getAttribute("allow-list") == null ? "" : xml.getAttribute("allow-list"));
            bool allowList = @string.Equals("true");
            @string = (xml.getAttribute("allow-filter") == null ? "" : xml.getAttribute("allow-filter"));
            bool allowFilter = @string.Equals("true");
            @string = (xml.getAttribute("allow-sort") == null ? "" : xml.getAttribute("allow-sort"));
            bool allowSort = @string.Equals("true");
            @string = (xml.getAttribute("type") == null ? "" : xml.getAttribute("type"));
            CAL_OFFSET calOffset = CAL_OFFSET.FIXED;
            VAR_TYPE varType;

            // The match is case-sensitive. Any unlisted or missing type, including "TEXT", falls
            // to the default branch and becomes TEXT.
            switch(@string) 
            {
                case "CURRENCY":
                    varType = VAR_TYPE.CURRENCY;
                    break;
                case "DATE":
                    varType = VAR_TYPE.DATE;
                    @string = (xml.getAttribute("cal-offset") == null ? "" : xml.getAttribute("cal-offset"));
                    // A blank cal-offset keeps FIXED. A non-numeric value makes Integer.parseInt
                    // throw, and that exception is not caught in this method.
                    if (!isNullOrWhitespace(@string)) 
                    {
                        // Codes outside 1 to 6 match no case and leave FIXED. For example,
                        // cal-offset="4" gives START_OF_MONTH, and "9" stays FIXED.
                        switch(java.lang.Integer.parseInt(@string))
                        {
                            case 1:
                                calOffset = CAL_OFFSET.FIXED;
                                break;
                            case 2:
                                calOffset = CAL_OFFSET.TODAY;
                                break;
                            case 3:
                                calOffset = CAL_OFFSET.START_OF_WEEK;
                                break;
                            case 4:
                                calOffset = CAL_OFFSET.START_OF_MONTH;
                                break;
                            case 5:
                                calOffset = CAL_OFFSET.START_OF_QUARTER;
                                break;
                            case 6:
                                calOffset = CAL_OFFSET.START_OF_YEAR;
                                break;
                        }
                    }
                    break;
                case "NUMBER":
                    @string = (xml.getAttribute("decimal") == null ? "" : xml.getAttribute("decimal"));
                    
                    // decimal missing, blank or "0" gives INTEGER; any other text, such as "2",
                    // gives FLOAT. The value is not parsed, so even "abc" gives FLOAT.
                    if (isNullOrWhitespace(@string) || @string.Equals("0")) 
                        varType = VAR_TYPE.INTEGER;
                    else
                        varType = VAR_TYPE.FLOAT;
                    
                    break;
                case "SELECT":
                    varType = VAR_TYPE.SELECT;
                    break;
                case "AUTO-SELECT":
                    varType = VAR_TYPE.AUTO_SELECT;
                    break;
                case "BOOLEAN":
                    varType = VAR_TYPE.BOOLEAN;
                    break;
                default:
                    varType = VAR_TYPE.TEXT;
                    break;   
            }
            java.lang.Iterable defValues;
            java.lang.Iterable allowedValues;
            try {
                string value = (xml.getAttribute("default") == null ? "" : xml.getAttribute("default"));
                // A non-blank single default attribute takes priority. It yields one literal
                // default and an empty allowed list, and any nested default-values or
                // allowed-values elements are then ignored.
                if (!isNullOrWhitespace(value))
                {
                    string @type = (xml.getAttribute("default-type") == null ? "" : xml.getAttribute("default-type"));
                    defValues = new java.util.ArrayList();
                    ((java.util.ArrayList)defValues).add(new TemplateVariableValue(TemplateVariableValue.VALUE_REFERENCE.LITERAL, GetValue(value, type)));
                    allowedValues = new java.util.ArrayList();

                }
                else
                {
                    defValues = GetValues(xml, "default-values");
                    allowedValues = GetValues(xml, "allowed-values");
                }
            }
            catch (Exception) {
                // If building the single default throws, the variable falls back to the nested
                // value lists. An exception thrown by GetValues here is not caught.
                defValues = GetValues(xml, "default-values");
                allowedValues = GetValues(xml, "allowed-values");
            }

            string udtGuid;
            try {
                // A missing guid attribute leaves the GUID null, unlike the other attributes,
                // which become "".
                udtGuid = (xml.getAttribute("guid") == null ? null : xml.getAttribute("guid"));
            }
            catch (Exception) {
                udtGuid = null;
            }

            // The constructor casts both lists to ArrayList. This works because every path above
            // builds an ArrayList or gets one from GetValues.
            var ret = new TemplateVariable(name, udtGuid, required, varType, defValues, allowedValues, calOffset, desc);
            {
                // These fields are assigned after construction because the constructor used here
                // takes no flags or data source.
                ret._allowAll = allowAll;
                ret._allowFilter = allowFilter;
                ret._allowList = allowList;
                ret._allowSort = allowSort;
                ret._datasource = datasource;
                ret._allowedValues = (java.util.List) allowedValues;
                ret._defaultValues = (java.util.List) defValues;
                if (varType.Equals(VAR_TYPE.AUTO_SELECT)) 
                {
                    @string = (xml.getAttribute("auto-select-metadata")==null ? "" : xml.getAttribute("auto-select-metadata"));
                    // An empty auto-select-metadata attribute leaves the metadata null rather than
                    // setting "".
                    if (java.lang.String.instancehelper_length(@string) > 0)
                       ret.setAutoMetadata(@string);
               }
            }

            return ret;
        }

        /// <summary>
        /// Converts the text according to a type name. Decimal, integer and floating types return
        /// null when parsing fails. DateTime falls back to the original text, and any unknown type,
        /// including "", returns the text as is.
        /// </summary>
        private static object GetValue(string value, string type)
        {
            if (type.Equals("Decimal"))
            {
                try {
                    // With setParseBigDecimal(true), parse returns a BigDecimal, keeping the exact
                    // decimal digits. Separators follow the default locale.
                    var format = new java.text.DecimalFormat();
                    format.setParseBigDecimal(true);
                    java.math.BigDecimal ret = (java.math.BigDecimal) format.parse(value);
                    return ret;
                }
                catch (Exception) {
                }
                net.obteren.env.TRAP.trap();
                return null;
            }
            else if (type.Equals("DateTime"))
            {
                try {
                    // If the formatter throws, the raw string is returned instead of null.
                    return net.obteren.util.StringTagFormatter.dataToRaw(value, "DATE", "", java.util.Locale.getDefault(), false);
                }
                catch (Exception) {
                }
                return value;
            }
            else if (type.Equals("Int16") || type.Equals("Int32") || type.Equals("Int64"))
            {
                try {
                    // All three integer widths are read as a Long. For example, "42" gives 42L,
                    // while "4.2" or "" throws and leads to null.
                    java.lang.Long ret = java.lang.Long.valueOf(java.lang.Long.parseLong(value));
                    return ret;
                }
                catch (Exception) {
                }
                net.obteren.env.TRAP.trap();
                return null;
            }
            else if (type.Equals("float") || type.Equals("single") || type.Equals("double") || type.Equals("Single") || type.Equals("Double"))
            {
                net.obteren.env.TRAP.trap();
                try {
                    // Both the float and the double spellings become a java.lang.Double, so "1.5"
                    // as "single" still becomes the Double 1.5.
                    double dbl = (double) java.lang.Double.parseDouble(value);
                    java.lang.Double ret = java.lang.Double.valueOf(dbl);
                    return ret;
                }
                catch (Exception) {
                }
                net.obteren.env.TRAP.trap();
                return null;
            }
            else if (type.Equals("Boolean"))
                return java.lang.Boolean.valueOf(value);
            else if (type.Equals("String"))
                return value;


            // Type names are matched case-sensitively, so for example "int32" also ends here and
            // keeps the string.
            return value;
        }

        /// <summary>
        /// Read a set of values from the XML.
        /// <param name="xml">the Obteren XML for this variable set. </param>
        /// <param name="name">the name of the set ("default-values" or "allowed-values"). </param>
        /// @throws Exception
        /// </summary>
        private static java.util.List GetValues(net.obteren.env.xml.TinyElement xml, string name)
        {
            // The result is always a new list, possibly empty, never null.
            java.util.ArrayList numbers = new java.util.ArrayList();
            // Only value elements directly under a child named by the name argument are read, for
            // example ./allowed-values/value.
            net.obteren.env.xml.TinyList temp_vars = xml.selectNodes("./" + name + "/value");
            if (temp_vars != null)
            {
                for (java.util.Iterator temps = temp_vars.iterator(); temps.hasNext(); )
                {
                    net.obteren.env.xml.TinyElement temp = (net.obteren.env.xml.TinyElement) temps.next();
                    // Each value element stores its text in its own default attribute, with its
                    // type in default-type, just like the variable's single-default form.
                    string value = (temp.getAttribute("default")==null ? "" : temp.getAttribute("default"));
                    // Blank values are skipped instead of being added as empty entries.
                    if (isNullOrWhitespace(value))
                        continue;
                    string type = (temp.getAttribute("default-type")==null ? "" : temp.getAttribute("default-type"));
                    numbers.add(new TemplateVariableValue(TemplateVariableValue.VALUE_REFERENCE.LITERAL, GetValue(value, type)));
                }
            }
            return numbers;

        }

        /// <summary>  
        /// True if the string is null, empty, or only whitespace.
        /// </summary>
        private static bool isNullOrWhitespace(string str) {
            // The explicit length check makes "" count as blank, because isWhitespace returns
            // false for an empty string.
            return str == null || java.lang.String.instancehelper_length(str) == 0 || isWhitespace(str);
        }
        
        /// <seealso cref="isNullOrWhitespace"/>
        private static bool isWhitespace(string s) {
            // Uses Java's Character.isWhitespace rule, so for example tabs and line breaks count
            // as whitespace.
            int strLen = java.lang.String.instancehelper_length(s);
            if (strLen > 0) 
            {
                for (int i = 0; i < strLen; i++) 
                {
                    if (!java.lang.Character.isWhitespace(java.lang.String.instancehelper_charAt(s, i)))
                        return false;
                }
                return true;
            }
            // Reached only for an empty string; callers rely on isNullOrWhitespace to treat that
            // case as blank.
            return false;
        }
    }
}
