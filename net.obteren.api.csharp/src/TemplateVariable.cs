/*
 * Holds one template variable's definition (name, type, required flag, select permissions, default
 * and allowed values, date offset, datasource and queries) and converts it between three forms.
 * Constructors build it from plain arguments, from another instance, or from the
 * net.obteren.xmlreport variable object. ToXml writes it as a "var" element with nested value
 * lists, and FromXml/SingleFromXml read that element back. On reading, the "type" attribute (plus
 * "decimal" for NUMBER) picks the VAR_TYPE, and GetValue turns each value's text into a typed
 * object using the type name stored beside it in "default-type".
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Xml;
using net.obteren.env;
using java.util;
using Ixberia.net.obteren.utils;

#endregion

namespace net.obteren.api.csharp
{
    /// <summary>
    /// Apart from IsInherited, Datasource and AutoMetadata, an instance cannot be changed after
    /// construction, because every other field is readonly and exposed only through getters.
    /// </summary>
    public class TemplateVariable
    {
        #region Enums
        /// <summary>
        /// ToXml writes this enum as its integer value in "cal-offset", and SingleFromXml casts
        /// that integer straight back. The member order is therefore the stored form: FIXED is 0,
        /// TODAY 1, START_OF_WEEK 2, START_OF_MONTH 3, START_OF_QUARTER 4 and START_OF_YEAR 5.
        /// Reordering or inserting members would change the meaning of XML already written.
        /// </summary>
        public enum CAL_OFFSET
        {
            FIXED,
            TODAY,
            START_OF_WEEK,
            START_OF_MONTH,
            START_OF_QUARTER,
            START_OF_YEAR
        }

        /// <summary>
        /// ToXml writes these as text names, not numbers. FLOAT and INTEGER share the name "NUMBER"
        /// and are told apart only by the "decimal" attribute. By position AUTO_SELECT is 7, which
        /// is the value the AutoMetadata remarks refer to.
        /// </summary>
        public enum VAR_TYPE
        {
            BOOLEAN,
            CURRENCY,
            DATE,
            INTEGER,
            FLOAT,
            SELECT,
            TEXT,
            AUTO_SELECT
        }

        #endregion

        #region Member variables
        private readonly string _name;
        private readonly string _udtGuid;
        private readonly bool _required;
        private readonly bool _allowAll;
        private readonly bool _allowList;
        private readonly bool _allowFilter;
        private readonly bool _allowSort;
        private readonly VAR_TYPE _varType;
        /// <summary>
        /// Every constructor sets this to a list, so it is never null. The copy constructors share
        /// the source's list instead of making a new one.
        /// </summary>
        private readonly List<TemplateVariableValue> _defaultValues;
        private readonly List<TemplateVariableValue> _allowedValues;
        private readonly CAL_OFFSET _calOffset;
        private readonly string _description;
        /// <summary>
        /// Not readonly, because the Datasource property has a setter.
        /// </summary>
        private string _datasource;
        private readonly string _select;
        private readonly string _selectAllFormat;
        /// <summary>
        /// Not readonly, and no constructor takes it as an argument. SingleFromXml sets it through
        /// the AutoMetadata setter after construction, while the copy and xmlreport constructors
        /// assign it directly.
        /// </summary>
        private string _autoMetadata;
        #endregion

        #region Constructors
        /// <summary>
        /// General constructor used for the non-select types. It leaves datasource, select and
        /// selectFormat null and autoMetadata unset.
        /// </summary>
        public TemplateVariable(string name, string udtGuid, bool required, VAR_TYPE varType, object defValue, CAL_OFFSET calOffset, string description)
        {
            // All four select permissions are forced to true here, which is what the property
            // remarks "Always true for non-selects" rely on.
            _allowAll = _allowFilter = _allowList = _allowSort = true;
            _name = name;
            _udtGuid = udtGuid;
            _required = required;
            _varType = varType;
            // A null default gives an empty list, so ToXml writes no default-values element. Any
            // other object becomes a single LITERAL value; for example, 5 becomes a one-item list
            // holding 5.
            if (defValue == null)
                _defaultValues = new List<TemplateVariableValue>();
            else
                _defaultValues = new List<TemplateVariableValue> {new TemplateVariableValue(TemplateVariableValue.VALUE_REFERENCE.LITERAL, defValue)};
            _allowedValues = new List<TemplateVariableValue>();
            _calOffset = calOffset;
            _description = description;
        }

        /// <summary>
        /// Constructor for SELECT variable (predefined value)
        /// </summary>
        /// <param name="name">Name of variable</param>
        /// <param name="udtGuid">GUID (null if none)</param>
        /// <param name="required">If required or false if can accept empty.</param>
        /// <param name="allowAll">True if all is valid (program does not make a selection).</param>
        /// <param name="allowList">True if more than one value can be selected in program.</param>
        /// <param name="allowFilter">True if the program can use a filter to pick the value (data context only)</param>
        /// <param name="allowSort">True if the program can select a sort for data (data context only)</param>
        /// <param name="varType">Type of value.</param>
        /// <param name="defValue">Default value.</param>
        /// <param name="description">Description of variable or NULL or empty if none.</param>
        public TemplateVariable(string name, string udtGuid, bool required, bool allowAll, bool allowList, bool allowFilter, bool allowSort, VAR_TYPE varType, object defValue, string description, string datasource, string select, string selectFormat)
        {
            _name = name;
            _udtGuid = udtGuid;
            _required = required;
            _allowAll = allowAll;
            _allowList = allowList;
            _allowFilter = allowFilter;
            _allowSort = allowSort;
            _varType = varType;
            if (defValue == null)
                _defaultValues = new List<TemplateVariableValue>();
            else
                _defaultValues = new List<TemplateVariableValue> { new TemplateVariableValue(TemplateVariableValue.VALUE_REFERENCE.LITERAL, defValue) };
            _allowedValues = new List<TemplateVariableValue>();
            // Select variables carry no date offset, so this is always FIXED here, and ToXml only
            // writes it for DATE anyway.
            _calOffset = TemplateVariable.CAL_OFFSET.FIXED;
            _description = description;
            _datasource = datasource;
            _select = select;
            _selectAllFormat = selectFormat;
        }

        /// <summary>
        /// Like the first constructor, but it takes whole value sequences. ToList copies each
        /// sequence into a new list, so later changes to the caller's collection don't show here. A
        /// null sequence makes ToList throw ArgumentNullException. SingleFromXml uses this
        /// constructor for every type except SELECT and AUTO_SELECT.
        /// </summary>
        public TemplateVariable(string name, string udtGuid, bool required, VAR_TYPE varType, IEnumerable<TemplateVariableValue> defaultValues, IEnumerable<TemplateVariableValue> allowedValues, CAL_OFFSET calOffset, string description)
        {
            _allowAll = _allowFilter = _allowList = _allowSort = true;
            _name = name;
            _udtGuid = udtGuid;
            _required = required;
            _varType = varType;
            _defaultValues = defaultValues.ToList();
            _allowedValues = allowedValues.ToList();
            _calOffset = calOffset;
            _description = description;
        }

        /// <summary>
        /// Constructor for SELECT variable (data identified)
        /// </summary>
        /// <param name="name">Name of variable</param>
        /// <param name="udtGuid">GUID (null if none)</param>
        /// <param name="required">If required or false if can accept empty.</param>
        /// <param name="allowAll">True if all is valid (program does not make a selection).</param>
        /// <param name="allowList">True if more than one value can be selected in program.</param>
        /// <param name="allowFilter">True if the program can use a filter to pick the value (data context only)</param>
        /// <param name="allowSort">True if the program can select a sort for data (data context only)</param>
        /// <param name="varType">Type of value.</param>
        /// <param name="defaultValues">Default value.</param>
        /// <param name="description">Description of variable or NULL or empty if none.</param>
        /// <param name="datasource">Name of datasource for values</param>
        /// <param name="select">Query to return human-readable values (1 or 2 columns)</param>
        /// <param name="selectAllFormat">Query to return human-readable format value when all values are selected</param>
        public TemplateVariable(string name, string udtGuid, bool required, bool allowAll, bool allowList, bool allowFilter, bool allowSort, VAR_TYPE varType, IEnumerable<TemplateVariableValue> defaultValues, IEnumerable<TemplateVariableValue> allowedValues, string description, string datasource, string select, string selectFormat)
        {
            _name = name;
            _udtGuid = udtGuid;
            _required = required;
            _allowAll = allowAll;
            _allowList = allowList;
            _allowFilter = allowFilter;
            _allowSort = allowSort;
            _varType = varType;
            // Both sequences are copied with ToList, so a null argument throws. SingleFromXml
            // passes its parsed lists here for SELECT and AUTO_SELECT variables.
            _defaultValues = defaultValues.ToList();
            _allowedValues = allowedValues.ToList();
            _calOffset = TemplateVariable.CAL_OFFSET.FIXED;
            _description = description;
            _datasource = datasource;
            _select = select;
            _selectAllFormat = selectFormat;
        }

        /// <summary>
        /// Copy constructor... so we cna adjust the name (mostly for query).
        /// </summary>
        /// <param name="name"></param>
        /// <param name="src"></param>
        public TemplateVariable(string name, TemplateVariable src)
        {
            _name = name;
            _udtGuid = src.UdtGuid;
            _required = src.Required;
            _allowAll = src.AllowAll;
            _allowList = src.AllowList;
            _allowFilter = src.AllowFilter;
            _allowSort = src.AllowSort;
            _varType = src.VarType;
            // The default and allowed value lists are shared with src, not copied: adding to
            // DefaultValues or AllowedValues on either instance changes both.
            _defaultValues = src._defaultValues;
            _allowedValues = src._allowedValues;
            _calOffset = src.CalOffset;
            // Reads the field rather than the Description property, so a null description stays
            // null instead of turning into an empty string.
            _description = src._description;
            _datasource = src.Datasource;
            _select = src.Select;
            _autoMetadata = src.AutoMetadata;
            _selectAllFormat = src.SelectFormat;
            // IsInherited is copied too, so a renamed copy of an inherited variable is still
            // skipped by the static ToXml.
            IsInherited = src.IsInherited;
        }

        /// <summary>
        /// Copy constructor... mostly for overrides.
        /// </summary>
        /// <param name="src"></param>
        public TemplateVariable(TemplateVariable src)
        {
            _name = src.Name;
            _udtGuid = src.UdtGuid;
            _required = src.Required;
            _allowAll = src.AllowAll;
            _allowList = src.AllowList;
            _allowFilter = src.AllowFilter;
            _allowSort = src.AllowSort;
            _varType = src.VarType;
            // As in the renaming constructor, both value lists stay shared with src.
            _defaultValues = src._defaultValues;
            _allowedValues = src._allowedValues;
            _calOffset = src.CalOffset;
            _description = src._description;
            _datasource = src.Datasource;
            _select = src.Select;
            _autoMetadata = src.AutoMetadata;
            _selectAllFormat = src.SelectFormat;
            IsInherited = src.IsInherited;
        }

        /// <summary>
        /// Converts the variable type from the net.obteren.xmlreport package. Its enums are mapped
        /// member by member through the two dictionaries below, and its java.util lists are walked
        /// element by element.
        /// </summary>
        public TemplateVariable(net.obteren.xmlreport.TemplateVariable src)
        {
            // The dictionaries pair each xmlreport enum member with the member of the same name
            // here. A source value missing from a dictionary would make the indexer throw
            // KeyNotFoundException.
            var calOffset = new Dictionary<net.obteren.xmlreport.TemplateVariable.CAL_OFFSET, TemplateVariable.CAL_OFFSET>
            {
                { net.obteren.xmlreport.TemplateVariable.CAL_OFFSET.FIXED, CAL_OFFSET.FIXED },
                { net.obteren.xmlreport.TemplateVariable.CAL_OFFSET.START_OF_MONTH, CAL_OFFSET.START_OF_MONTH },
                { net.obteren.xmlreport.TemplateVariable.CAL_OFFSET.START_OF_QUARTER, CAL_OFFSET.START_OF_QUARTER },
                { net.obteren.xmlreport.TemplateVariable.CAL_OFFSET.START_OF_WEEK, CAL_OFFSET.START_OF_WEEK },
                { net.obteren.xmlreport.TemplateVariable.CAL_OFFSET.START_OF_YEAR, CAL_OFFSET.START_OF_YEAR },
                { net.obteren.xmlreport.TemplateVariable.CAL_OFFSET.TODAY, CAL_OFFSET.TODAY }
            };
            var varType = new Dictionary<net.obteren.xmlreport.TemplateVariable.VAR_TYPE, TemplateVariable.VAR_TYPE>
            {
                { net.obteren.xmlreport.TemplateVariable.VAR_TYPE.AUTO_SELECT, TemplateVariable.VAR_TYPE.AUTO_SELECT },
                { net.obteren.xmlreport.TemplateVariable.VAR_TYPE.BOOLEAN, TemplateVariable.VAR_TYPE.BOOLEAN },
                { net.obteren.xmlreport.TemplateVariable.VAR_TYPE.CURRENCY, TemplateVariable.VAR_TYPE.CURRENCY },
                { net.obteren.xmlreport.TemplateVariable.VAR_TYPE.DATE, TemplateVariable.VAR_TYPE.DATE },
                { net.obteren.xmlreport.TemplateVariable.VAR_TYPE.FLOAT, TemplateVariable.VAR_TYPE.FLOAT },
                { net.obteren.xmlreport.TemplateVariable.VAR_TYPE.INTEGER, TemplateVariable.VAR_TYPE.INTEGER },
                { net.obteren.xmlreport.TemplateVariable.VAR_TYPE.SELECT, TemplateVariable.VAR_TYPE.SELECT },
                { net.obteren.xmlreport.TemplateVariable.VAR_TYPE.TEXT, TemplateVariable.VAR_TYPE.TEXT }
            };

            _name = src.getName();
            _udtGuid = src.getUdtGuid();
            _required = src.isRequired();
            _allowAll = src.isAllowAll();
            _allowList = src.isAllowList();
            _allowFilter = src.isAllowFilter();
            _allowSort = src.isAllowSort();
            _description = src.getDescription();
            _datasource = src.getDataSource();
            _autoMetadata = src.getAutoMetadata();
            // A source offset or type that is missing from its dictionary throws
            // KeyNotFoundException here, before the value lists are converted.
            _calOffset = calOffset[src.getCalOffset()];
            _varType = varType[src.getVarType()];
            _defaultValues = ConvertTemplateVariableValue(src.getDefaultValues());
            _allowedValues = ConvertTemplateVariableValue(src.getAllowedValues());
            // Select is always null for variables built this way, SelectFormat is never assigned
            // and stays null, and IsInherited keeps its default of false.
            _select = null;
        }
        #endregion

        #region XmlReport 5.0 Convert Methods
        /// <summary>
        /// Walks a java.util.List by index with size and get, wrapping each element in a
        /// TemplateVariableValue. An empty list gives an empty result. An element that is not an
        /// xmlreport TemplateVariableValue makes the cast throw InvalidCastException.
        /// </summary>
        private List<TemplateVariableValue> ConvertTemplateVariableValue(List list)
        {
            var result = new List<TemplateVariableValue>();

            for (var count = 0; count < list.size(); count++)
            {
                result.Add(new TemplateVariableValue((net.obteren.xmlreport.TemplateVariableValue)list.get(count)));
            }

            return result;
        }
        #endregion

        #region Properties
        /// <summary>
        /// If this is a data variable that has been inherited from another context.
        /// </summary>
        public bool IsInherited { get; set; }
        /// <summary>
        /// The name of the variable.
        /// </summary>
        public string Name => _name;

        /// <summary>
        /// The GUID (unique id) of the query this variable is attached to. Used to match with a Query object in ReportContext.VarQueries.
        /// </summary>
        public string UdtGuid => _udtGuid;

        /// <summary>
        /// If this variable is required or accepts an empty value.
        /// </summary>
        public bool Required => _required;

        /// <summary>
        /// If "all" is valid for a select value  (program does not make a selection).
        /// Always true for non-selects.
        /// </summary>
        public bool AllowAll => _allowAll;

        /// <summary>
        /// If the user is allowed to select more than one value for a select value (instead of 1).
        /// Always true for non-selects.
        /// </summary>
        public bool AllowList => _allowList;

        /// <summary>
        /// If the user is allowed to supply a filter using this select value (programs may ignore).
        /// Always true for non-selects.
        /// </summary>
        public bool AllowFilter => _allowFilter;

        /// <summary>
        /// If the user is allowed to apply a sort using this select value (programs may ignore).
        /// Always true for non-selects.
        /// </summary>
        public bool AllowSort => _allowSort;

        /// <summary>
        /// The variable type; see enum.
        /// </summary>
        public VAR_TYPE VarType => _varType;

        /// <summary>
        /// Default values if datasource set to camel-case name of variable type, else null.
        /// </summary>
        public IList<TemplateVariableValue> DefaultValues => _defaultValues;

        /// <summary>
        /// Always a valid value for select or empty if datasource set. If programs supports it, may be a SQL query 
        /// where first column indicates value quoted by singe quote if a string) and 2nd is label.
        /// </summary>
        public IList<TemplateVariableValue> AllowedValues => _allowedValues;

        /// <summary>
        /// Calculation offset for date values (DATE variables)
        /// </summary>
        public CAL_OFFSET CalOffset => _calOffset;

        /// <summary>
        /// Description of variable.
        /// </summary>
        public string Description => (string.IsNullOrEmpty(_description) ? string.Empty : _description);

        /// <summary>
        /// Name of datasource which provides values.
        /// Always null for non-selects.
        /// </summary>
        public string Datasource { get => _datasource;
            set => _datasource = value; }

        /// <summary>
        /// Query to return valid values for this variable (from the datasource).
        /// Always null for non-selects.
        /// </summary>
        public string Select => _select;

        /// <summary>
        /// Query to return human-readable format value when all values are selected.
        /// Always null for non-selects.
        /// </summary>
        public string SelectFormat => _selectAllFormat;

		/// <summary>
        /// Explicit metadata (as string) if variable was an AUTO-SELECT; may be null even if VarType = 7 if 
        /// was not an auto select or not generated by a program that handled those.
        /// </summary>
		public string AutoMetadata { get => _autoMetadata;
            set => _autoMetadata = value; }
        #endregion

        /// <summary>
        /// Converts variable to XML and returns the post-header (only write "var").
        /// </summary>
        /// <param name="xmlWriter"></param>
        /// <param name="nodeName">node name (var)</param>
        public void ToXml(XmlWriter xmlWriter, string nodeName)
        {
            // Writes attributes first and then the nested value lists. An INTEGER named "n" that
            // is required, with no values, comes out as <var name="n" required="true"
            // type="NUMBER" decimal="0"/>.
            xmlWriter.WriteStartElement(nodeName);
            xmlWriter.WriteAttributeString("name", Name);
            // A null or empty guid writes no attribute, and SingleFromXml then reads a missing
            // guid as null.
            if (!string.IsNullOrEmpty(UdtGuid))
                xmlWriter.WriteAttributeString("guid", UdtGuid);
            xmlWriter.WriteAttributeString("required", Required ? "true" : "false");
            // The allow flags are written only for select types. SingleFromXml reads a missing
            // flag as false, but the non-select constructor sets all of them true anyway, so a
            // round trip keeps them true.
            if (VarType == VAR_TYPE.SELECT || VarType == VAR_TYPE.AUTO_SELECT)
            {
                xmlWriter.WriteAttributeString("allow-all", AllowAll ? "true" : "false");
                xmlWriter.WriteAttributeString("allow-list", AllowList ? "true" : "false");
                xmlWriter.WriteAttributeString("allow-filter", AllowFilter ? "true" : "false");
                xmlWriter.WriteAttributeString("allow-sort", AllowSort ? "true" : "false");
            }

            switch (VarType)
            {
                case VAR_TYPE.CURRENCY:
                    xmlWriter.WriteAttributeString("type", "CURRENCY");
                    break;

                case VAR_TYPE.DATE:
                    xmlWriter.WriteAttributeString("type", "DATE");
                    // Writes the enum's integer value; for example, START_OF_MONTH becomes "3".
                    xmlWriter.WriteAttributeString("cal-offset", Convert.ToString((int)CalOffset));
                    break;

                // The "decimal" value is what tells FLOAT and INTEGER apart on reading.
                // SingleFromXml treats a missing or "0" decimal as INTEGER and anything else as
                // FLOAT, so "4" reads back as FLOAT.
                case VAR_TYPE.FLOAT:
                    xmlWriter.WriteAttributeString("type", "NUMBER");
                    xmlWriter.WriteAttributeString("decimal", "4");
                    break;

                case VAR_TYPE.INTEGER:
                    xmlWriter.WriteAttributeString("type", "NUMBER");
                    xmlWriter.WriteAttributeString("decimal", "0");
                    break;

                case VAR_TYPE.SELECT:
                    xmlWriter.WriteAttributeString("type", "SELECT");
                    break;

                case VAR_TYPE.TEXT:
                    xmlWriter.WriteAttributeString("type", "TEXT");
                    break;
                case VAR_TYPE.AUTO_SELECT:
                    xmlWriter.WriteAttributeString("type", "AUTO-SELECT");
                    if (!string.IsNullOrEmpty(AutoMetadata))
                        xmlWriter.WriteAttributeString("auto-select-metadata", AutoMetadata);
                    break;
                case VAR_TYPE.BOOLEAN:
                    xmlWriter.WriteAttributeString("type", "BOOLEAN");
                    break;

                // Each of the eight named members has a case above, so only a VarType cast from an
                // integer outside 0 to 7 reaches this branch.
                default:
                    throw new ArgumentOutOfRangeException();
            }
            // Description maps null to empty, so this single test skips both null and empty
            // descriptions.
            if (!string.IsNullOrEmpty(Description))
                xmlWriter.WriteAttributeString("description", Description);
            if (!string.IsNullOrEmpty(Datasource))
                xmlWriter.WriteAttributeString("datasource", Datasource);
            // Select and SelectFormat are written whenever they are non-null, even when empty.
            // SingleFromXml turns a missing select attribute into an empty string for select
            // types, so after one round trip a select variable writes select="".
            if (Select != null)
                xmlWriter.WriteAttributeString("select", Select);
            if (SelectFormat != null)
                xmlWriter.WriteAttributeString("select-format", SelectFormat);
            // Defaults are written only as the nested default-values element. The single "default"
            // attribute on var, which SingleFromXml also accepts, is never produced here.
            if (DefaultValues != null && _defaultValues.Count > 0)
            {
                TRAP.trap((_defaultValues.Count > 1));
                WriteValues(DefaultValues, "default-values", xmlWriter);
            }
            if (AllowedValues != null && _allowedValues.Count > 0)
            {
                TRAP.trap();
                WriteValues(AllowedValues, "allowed-values", xmlWriter);
            }
            xmlWriter.WriteEndElement();//var
        }

        /// <summary>
        /// Writes each value as &lt;value source=... default=... default-type=.../&gt;. The
        /// default-type is the CLR Type.Name (for example "Int64", "Decimal", "DateTime", "String"
        /// or "Boolean"), which is the key GetValue(string, string) switches on when reading. A
        /// long 5 is written as default="5" default-type="Int64" and reads back as a long.
        /// </summary>
        private static void WriteValues(IEnumerable<TemplateVariableValue> values, string nodeName, XmlWriter xmlWriter)
        {
            xmlWriter.WriteStartElement(nodeName);
            foreach (var value in values)
            {
                xmlWriter.WriteStartElement("value");
                if (!string.IsNullOrEmpty(value.Label))
                    xmlWriter.WriteAttributeString("label", value.Label);
                // The reference kind is written here, but GetValues ignores "source" on reading
                // and always creates LITERAL values.
                xmlWriter.WriteAttributeString("source", value.ValueReference.ToString());
                if (value.Value is DateTime)
                {
                    // SpecifyKind relabels the value as UTC without shifting its clock time, so
                    // the round-trip "o" format ends with "Z". GetValue parses that back as UTC
                    // and keeps only the date part.
                    DateTime d = DateTime.SpecifyKind((DateTime)value.Value, DateTimeKind.Utc);
                    xmlWriter.WriteAttributeString("default", d.ToString("o"));
                    xmlWriter.WriteAttributeString("default-type", typeof(DateTime).Name);
                }
                else if (value.Value is string)
                {
                    // An empty string writes neither default nor default-type. GetValues skips
                    // value elements without a default, so empty strings disappear on reading, and
                    // the same is true of null values.
                    if (!string.IsNullOrEmpty((string)value.Value))
                    {
                        xmlWriter.WriteAttributeString("default", (string)value.Value);

                        xmlWriter.WriteAttributeString("default-type", typeof(string).Name);
                    }
                }
                else if (value.Value != null)
                {
                    // Any other type is written with ToString and its short type name. A double
                    // 1.5, for example, gives "1.5" and "Double", which GetValue(string, string)
                    // handles.
                    xmlWriter.WriteAttributeString("default", value.Value.ToString());
                    xmlWriter.WriteAttributeString("default-type", value.Value.GetType().Name);
                }
                xmlWriter.WriteEndElement();//value
            }
            xmlWriter.WriteEndElement(); //default-values OR allowed-values
        }

        /// <summary>
        /// Wraps all variables in one template-vars element and skips inherited ones, so only
        /// variables defined in this context are stored. An empty sequence still writes an empty
        /// template-vars element.
        /// </summary>
        public static void ToXml(XmlWriter xmlWriter, IEnumerable<TemplateVariable> vars)
        {
            xmlWriter.WriteStartElement("template-vars");
            foreach (var tempvar in vars)
            {
                if (!tempvar.IsInherited)
                    tempvar.ToXml(xmlWriter, "var");
            }
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Create TemplateVariable from XML.
        /// </summary>
        /// <param name="elem"></param>
        /// <returns>empty if none found.</returns>
        public static IList<TemplateVariable> FromXml(XmlElement elem)
        {
            // Only a direct template-vars child of elem is searched. Without one, the result is an
            // empty array, which is fixed-size, so a caller calling Add on it gets
            // NotSupportedException.
            XmlNode nodeVars = elem.SelectSingleNode("./template-vars");
            if (nodeVars == null)
                return new TemplateVariable[0];

            IList<TemplateVariable> vars = new List<TemplateVariable>();
            XmlNodeList nodeVarList = nodeVars.SelectNodes("./var");
            if (nodeVarList != null)
            {
                // Each var child becomes one variable, in document order. Any other child elements
                // of template-vars are ignored.
                foreach (XmlElement nodeVar in nodeVarList)
                    vars.Add(SingleFromXml(nodeVar));
            }

            return vars;
        }

        /// <summary>
        /// Rebuilds one variable from a var element written by ToXml, and also reads the older
        /// layout with a "dataset" child and a "default" attribute on var itself.
        /// </summary>
        public static TemplateVariable SingleFromXml(XmlElement nodeVar)
        {
            string name = nodeVar.HasAttribute("name") ? nodeVar.GetAttribute("name") : string.Empty;
            string description = nodeVar.HasAttribute("description") ? nodeVar.GetAttribute("description") : string.Empty;
            string attr = nodeVar.HasAttribute("required") ? nodeVar.GetAttribute("required") : string.Empty;
            // A flag is true only for the exact text "true"; "True", "1" or a missing attribute
            // all read as false.
            bool required = (attr == "true");
            attr = nodeVar.HasAttribute("allow-all") ? nodeVar.GetAttribute("allow-all") : string.Empty;
            bool allowAll = (attr == "true");
            attr = nodeVar.HasAttribute("allow-list") ? nodeVar.GetAttribute("allow-list") : string.Empty;
            bool allowList = (attr == "true");
            attr = nodeVar.HasAttribute("allow-filter") ? nodeVar.GetAttribute("allow-filter") : string.Empty;
            bool allowFilter = (attr == "true");
            attr = nodeVar.HasAttribute("allow-sort") ? nodeVar.GetAttribute("allow-sort") : string.Empty;
            bool allowSort = (attr == "true");
            attr = nodeVar.HasAttribute("type") ? nodeVar.GetAttribute("type") : string.Empty;
            TemplateVariable.CAL_OFFSET calOffset = TemplateVariable.CAL_OFFSET.FIXED;
            // TEXT is also the result when "type" is missing or has an unknown value, because the
            // default branch below sets it.
            VAR_TYPE varType = VAR_TYPE.TEXT;
            switch (attr)
            {
                case "CURRENCY":
                    varType = VAR_TYPE.CURRENCY;
                    break;

                case "DATE":
                    varType = VAR_TYPE.DATE;
                    attr = nodeVar.HasAttribute("cal-offset") ? nodeVar.GetAttribute("cal-offset") : string.Empty;
                    // The number is cast straight to the enum. Non-numeric text makes
                    // Convert.ToInt32 throw FormatException; for example, "2" gives START_OF_WEEK.
                    if (!string.IsNullOrEmpty(attr))
                        calOffset = (TemplateVariable.CAL_OFFSET)Convert.ToInt32(attr);
                    break;

                case "NUMBER":
                    attr = nodeVar.HasAttribute("decimal") ? nodeVar.GetAttribute("decimal") : string.Empty;
                    // A missing or "0" decimal gives INTEGER and any other text gives FLOAT,
                    // matching the "0" and "4" that ToXml writes.
                    if (string.IsNullOrEmpty(attr) || attr == "0")
                        varType = VAR_TYPE.INTEGER;
                    else
                        varType = VAR_TYPE.FLOAT;
                    break;

                case "SELECT":
                    varType = VAR_TYPE.SELECT;
                    break;
                case "AUTO-SELECT":
                    Trap.trap();
                    varType = VAR_TYPE.AUTO_SELECT;
                    break;
                case "BOOLEAN":
                    varType = VAR_TYPE.BOOLEAN;
                    break;

                default:
                    TRAP.trap(attr != "TEXT");
                    varType = VAR_TYPE.TEXT;
                    break;
            }

            string select = null;
            string selectAll = null;
            // The select queries are read only for select types; every other type keeps both of
            // them null.
            if (varType == VAR_TYPE.SELECT || varType == VAR_TYPE.AUTO_SELECT)
            {
                select = nodeVar.HasAttribute("select") ? nodeVar.GetAttribute("select") : string.Empty;
                selectAll = nodeVar.HasAttribute("select-format") ? nodeVar.GetAttribute("select-format") : string.Empty;
                // The older layout keeps the queries on a child "dataset" element. It is used only
                // when the select attribute is empty, and when that element exists it replaces
                // both values, including a select-format already read from var.
                if (string.IsNullOrEmpty(select))
                {
                    // deprecated version
                    XmlElement nodeData = nodeVar.SelectSingleNode("dataset") as XmlElement;
                    if (nodeData != null)
                    {
                        select = nodeData.HasAttribute("select") ? nodeData.GetAttribute("select") : string.Empty;
                        selectAll = nodeData.HasAttribute("select-format") ? nodeData.GetAttribute("select-format") : string.Empty;
                    }
                }
            }

            List<TemplateVariableValue> defaultValues;
            List<TemplateVariableValue> allowValues;
            string defString = nodeVar.HasAttribute("default") ? nodeVar.GetAttribute("default") : string.Empty;
            // A "default" attribute directly on var takes precedence: it becomes the single
            // LITERAL default, and any nested default-values and allowed-values are ignored,
            // leaving the allowed list empty.
            if (!string.IsNullOrEmpty(defString))
            {
                Trap.trap();
                string defType = nodeVar.HasAttribute("default-type") ? nodeVar.GetAttribute("default-type") : string.Empty;
                defaultValues = new List<TemplateVariableValue>();
                defaultValues.Add(new TemplateVariableValue(TemplateVariableValue.VALUE_REFERENCE.LITERAL, GetValue(defString, defType)));
                allowValues = new List<TemplateVariableValue>();
            }
            else
            {
                // GetValues returns an empty array when the wrapper element is missing, so both
                // lists are empty rather than null.
                defaultValues = GetValues(nodeVar, "default-values").ToList();
                allowValues = GetValues(nodeVar, "allowed-values").ToList();
            }

            // A missing guid becomes null rather than the empty string used for the other missing
            // attributes.
            string udtGuid = nodeVar.HasAttribute("guid") ? nodeVar.GetAttribute("guid") : null;

            TemplateVariable tempVar;
            // Select types go through the constructor that keeps the parsed allow flags,
            // datasource and queries. Every other type goes through the general constructor, which
            // sets the allow flags to true whatever was read; calOffset is FIXED here unless the
            // DATE case changed it.
            switch (varType)
            {
                case VAR_TYPE.SELECT:
                case VAR_TYPE.AUTO_SELECT:
                    // A missing datasource becomes an empty string; ToXml omits it again on
                    // writing.
                    string datasource = nodeVar.HasAttribute("datasource") ? nodeVar.GetAttribute("datasource") : string.Empty;
                    tempVar = new TemplateVariable(name, udtGuid, required, allowAll, allowList, allowFilter, allowSort, varType, defaultValues, allowValues, description, datasource, select, selectAll);
                    break;
                default:
                    tempVar = new TemplateVariable(name, udtGuid, required, varType, defaultValues, allowValues, calOffset, description);
                    break;
            }
            // No constructor takes the metadata, so it is set through the property afterwards, and
            // only when the attribute is non-empty.
            if (varType == VAR_TYPE.AUTO_SELECT)
            {
                Trap.trap();
                attr = nodeVar.HasAttribute("auto-select-metadata") ? nodeVar.GetAttribute("auto-select-metadata") : string.Empty;
                if (attr.Length > 0)
                    tempVar.AutoMetadata = attr;
            }

            return tempVar;
        }

        /// <summary>
        /// Collects the value children of the wrapper element named by nodeName. Each value with a
        /// non-empty "default" becomes a LITERAL value typed by its "default-type"; the rest are
        /// skipped.
        /// </summary>
        private static IList<TemplateVariableValue> GetValues(XmlNode nodeVar, string nodeName)
        {
            List<TemplateVariableValue> list = new List<TemplateVariableValue>();
            XmlNodeList valNodes = nodeVar.SelectNodes("./" + nodeName + "/value");
            if (valNodes != null)
            {
                foreach (XmlElement nodeVal in valNodes)
                {
                    string defString = nodeVal.HasAttribute("default") ? nodeVal.GetAttribute("default") : string.Empty;
                    if (!string.IsNullOrEmpty(defString))
                    {
                        string defType = nodeVal.HasAttribute("default-type") ? nodeVal.GetAttribute("default-type") : string.Empty;
                        list.Add(new TemplateVariableValue(TemplateVariableValue.VALUE_REFERENCE.LITERAL, GetValue(defString, defType)));
                    }
                }
            }
            // Returns a fixed-size array; the callers in this class copy it with ToList before
            // storing it.
            return list.ToArray();
        }

        /// <summary>
        /// Switches on the Type.Name text that WriteValues stores. A failed parse returns null for
        /// the Decimal, integer, floating-point and Boolean cases. Unknown type names, like
        /// "String", return the text unchanged.
        /// </summary>
        private static object GetValue(string defString, string defType)
        {
            switch (defType)
            {
                case "Decimal":
                    decimal dec;
                    if (Decimal.TryParse(defString, out dec))
                        return dec;
                    TRAP.trap();
                    return null;

                case "DateTime":
                    // RoundtripKind keeps the UTC marker written by WriteValues, and .Date drops
                    // the time of day, so "...T15:30:00Z" becomes midnight of the same day in UTC.
                    // Unparseable text makes DateTime.Parse throw FormatException instead of
                    // returning null.
                    DateTime dat = DateTime.Parse(defString, null, DateTimeStyles.RoundtripKind).Date;
                    return DateTime.SpecifyKind(dat, DateTimeKind.Utc);

                case "Int16":
                // All three integer names come back as long, so a value written as "Int32" is
                // re-labelled "Int64" on its next write.
                case "Int32":
                case "Int64":
                    long lng;
                    if (long.TryParse(defString, out lng))
                        return lng;
                    TRAP.trap();
                    return null;

                // Accepts both lowercase spellings and the Type.Name forms "Single" and "Double";
                // all of them parse into a double.
                case "float":
                case "single":
                case "double":
                case "Single":
                case "Double":
                    TRAP.trap();
                    double dbl;
                    if (double.TryParse(defString, out dbl))
                        return dbl;
                    TRAP.trap();
                    return null;

                case "Boolean":
                    bool bol;
                    if (Boolean.TryParse(defString, out bol))
                        return bol;
                    TRAP.trap();
                    return null;

                case "String":
                    return defString;

                default:
                    return defString;
            }
        }


        /// <summary>
        /// Parses text by variable type instead of by CLR type name. A failed BOOLEAN parse returns
        /// false, while failed CURRENCY, FLOAT and INTEGER parses return null. SELECT and
        /// AUTO_SELECT fall through to the default and return the text unchanged.
        /// </summary>
        public static object GetValue(string defString, VAR_TYPE defType)
        {
            switch (defType)
            {
                case VAR_TYPE.BOOLEAN:
                    TRAP.trap();
                    bool bol;
                    if (Boolean.TryParse(defString, out bol))
                        return bol;
                    TRAP.trap();
                    return false;

                case VAR_TYPE.CURRENCY:
                    TRAP.trap();
                    decimal dec;
                    if (Decimal.TryParse(defString, out dec))
                        return dec;
                    TRAP.trap();
                    return null;

                case VAR_TYPE.DATE:
                    Trap.trap();
                    // Like the DateTime case in the other overload, this keeps only the date part
                    // marked as UTC, and it throws FormatException on bad text and
                    // ArgumentNullException on null.
                    DateTime dat = DateTime.Parse(defString, null, DateTimeStyles.RoundtripKind).Date;
                    return DateTime.SpecifyKind(dat, DateTimeKind.Utc);

                case VAR_TYPE.FLOAT:
                    double dbl;
                    if (double.TryParse(defString, out dbl))
                        return dbl;
                    TRAP.trap();
                    return null;

                case VAR_TYPE.INTEGER:
                    TRAP.trap();
                    long lng;
                    if (long.TryParse(defString, out lng))
                        return lng;
                    TRAP.trap();
                    return null;

                case VAR_TYPE.TEXT:
                    return defString;

                default:
                    TRAP.trap();
                    return defString;
            }
        }
        /// <summary>
        /// Picks a variable type from a database column type. DbType.UInt64, for example, maps to
        /// INTEGER.
        /// </summary>
        public static VAR_TYPE ConvertToVarType(DbType type)
        {
            switch (type)
            {
                case DbType.Date:
                case DbType.DateTime:
                    TRAP.trap();
                    return VAR_TYPE.DATE;
                case DbType.Int16:
                case DbType.Int32:
                case DbType.Int64:
                case DbType.UInt16:
                case DbType.UInt32:
                case DbType.UInt64:
                    return VAR_TYPE.INTEGER;
                // Currency and Decimal columns map to FLOAT, not CURRENCY, so a variable built
                // this way is written with type "NUMBER" and decimal "4".
                case DbType.Currency:
                case DbType.Decimal:
                case DbType.Double:
                case DbType.Single:
                    TRAP.trap();
                    return VAR_TYPE.FLOAT;
            }
            // we don't bother with anything else.
            TRAP.trap();
            // Every other column type, including Boolean, string and GUID types, becomes TEXT.
            return VAR_TYPE.TEXT;
        }
    }
}
