/*
 * Describes which attributes each kind of template tag may carry, and checks a parsed tag against
 * that description. The array overload of validateTag picks the entry whose tag type equals the
 * tag's XML type and passes it to the single-entry overload. It then applies a rule that only
 * OutTag has. The single-entry overload reads the tag's attribute map in three steps: it checks
 * the select attribute group, then required attributes, then each attribute's value against the
 * type of its matching TagItem. TagItem holds the metadata for one attribute and derives a display
 * name from the attribute name when it is built; the strict flag decides whether unrecognised
 * attributes and a disallowed datasource throw.
 */
using System;
using java.util;

using net.obteren.document;

namespace net.obteren.tags
{
    /// <summary>
    /// This is used to describe each supported tag. Used to validate it and build the Template Editor.
    /// </summary>
    public class TagAttributes : java.lang.Object
    {
        /// <summary>
        /// Make sure this tag is valid or throws an Exception. Normally if you use an illegal attribute, it will just ignore it. If
        /// strict is true, it will also throw an exception.
        ///
        /// REMEMBER: anything added here typically needs updating in the Template Editor as well!
        /// </summary>
        /// <exception cref="net.windward.tags.TagException">if invalid.</exception>
        public static void validateTag(BaseTag xmlTag, TagAttributes[] tagAttrs, bool strict)
        {
            // find correct attribute structure.
            for (int i = 0; i < tagAttrs.Length; i++)
            {
                // Entries are matched by comparing their tag type with the tag's XML type, and the
                // break means only the first match is validated. If no entry matches, no attribute
                // checks run at all and only the OutTag rule below applies.
                if (tagAttrs[i].getTagType() == xmlTag.getXmlType())
                {
                    // Delegates to the single-entry overload, which throws TagException on the
                    // first problem it finds, so later checks here are skipped for that tag.
                    TagAttributes.validateTag(xmlTag, tagAttrs[i], strict);
                    break;
                }
            }
            // This rule runs whether or not a matching entry was found.
            if (xmlTag is OutTag)
            {
                OutTag oTag = (OutTag)xmlTag;
                // The comparison is case-sensitive and exact, so when wrap is present a type of
                // "bitmap" or "Bitmap" is rejected just like a missing or different type.
                if (oTag.containsAttribute("wrap") && !"BITMAP".Equals(oTag.getAttribute("type")))
                    throw new TagException(TagException.WRONG_ATTRIBUTES, "Wrap can only be used with type='BITMAP'", xmlTag);
            }
        }

        /// <summary>
        /// Make sure this tag is valid or throws an Exception. Normally if you use an illegal attribute, it will just ignore it. If
        /// strict is true, it will also throw an exception.
        ///
        /// REMEMBER: anything added here typically needs updating in the Template Editor as well!
        /// </summary>
        /// <exception cref="net.windward.tags.TagException">if invalid.</exception>
        public static void validateTag(BaseTag xmlTag, TagAttributes ta, bool strict)
        {
            // The attribute map is read with string casts further down, so keys and values are
            // assumed to be strings.
            Map atts = xmlTag.getAttributes();

            // A bean attribute relaxes two rules below: a missing select attribute is tolerated,
            // and unrecognised attributes are not rejected even in strict mode.
            bool isBean = (atts.get("bean") != null);

            string selected;
            // When the entry has a select item, its allowed array lists alternative attribute
            // names of which at most one may appear on the tag.
            if (ta.getSelect() != null)
            {
                // one (or more) of the select tags MUST be defined
                selected = null;
                // Tracks the first alternative found. Finding a second one throws: with allowed
                // {"select","var"} and both present, the message is "Cannot have both select and
                // var".
                for (int i = 0; i < ta.getSelect().getAllowed().Length; i++)
                {
                    if (atts.get((ta.getSelect().getAllowed()[i])) != null)
                    {
                        if (selected != null)
                            throw new TagException(TagException.WRONG_ATTRIBUTES, "Cannot have both " + selected + " and " + ta.getSelect().getAllowed()[i], xmlTag);

                        selected = ta.getSelect().getAllowed()[i];
                    }
                }
                // The error is raised when no alternative was found or when the tag's node is null
                // or empty, even if an alternative attribute exists. The select item must also be
                // required and the tag must not be bean-managed. Chart and case tags get their own
                // escape conditions below.
                if ((selected == null || xmlTag.getNode() == null || "".Equals(xmlTag.getNode())) && ta.getSelect().isRequired() && !isBean)
                {
                    if (xmlTag is ChartTag)
                    {
                        // A chart tag passes if it carries the key that BaseTag.indexProperty
                        // builds for index 0 from the "graph{0}-select" pattern.
                        if (!atts.containsKey(BaseTag.indexProperty("graph{0}-select", 0)))
                            throw new TagException(TagException.WRONG_ATTRIBUTES, "Must have a select attribute", xmlTag);
                    }
                    else
                        if (xmlTag is CaseTag)
                        {
                            string sDef = (string)atts.get("defaultCase");
                            // The default-case flag is lowercased and trimmed first, so " TRUE "
                            // counts as true; a missing or any other value throws.
                            if (sDef == null || !"true".Equals((sDef.ToLower().Trim())))
                                throw new TagException(TagException.WRONG_ATTRIBUTES, "Must have a select attribute", xmlTag);
                        }
                        else
                            throw new TagException(TagException.WRONG_ATTRIBUTES, "Must have a select attribute", xmlTag);
                }
            }

            // Only items that are required and whose template type equals TYPE_INT are enforced as
            // present. Constructors that take no template type leave it at 0, which equals
            // TYPE_INT, so required items built that way are enforced too.
            for (int i = 0; i < ta.getAttributes().Length; i++)
            {
                TagItem ti = ta.getAttributes()[i];
                if (ti.isRequired() && ti.getTemplateType() == TagItem.TYPE_INT && atts.get(ti.getName()) == null)
                    throw new TagException(TagException.WRONG_ATTRIBUTES, "Missing attribute " + ti.getName(), xmlTag);
            }

            // A datasource on a tag whose entry disallows it is rejected only in strict mode;
            // otherwise the loop below skips it silently.
            if (strict && atts.get("datasource") != null && !ta.isUseDatasource())
                throw new TagException(TagException.WRONG_ATTRIBUTES, "Datasource is not a legal attribute for this tag", xmlTag);

            // Checks every attribute on the tag. Bean, datasource and select-alternative keys are
            // skipped because they were handled above.
            for (Iterator it = atts.entrySet().iterator(); it.hasNext(); )
            {
                Map.Entry me = (Map.Entry)it.next();

                // skip bean managed attributes
                if ("bean".Equals((string)me.getKey()))
                    continue;

                // skip datasource attribute
                if ("datasource".Equals(me.getKey().ToString()))
                    continue;

                // Select alternatives have no TagItem in the attribute list, so without this skip
                // they would be reported as unrecognised in strict mode.
                if (ta.getSelect() != null)
                {
                    bool bol = false;
                    for (int i = 0; i < ta.getSelect().getAllowed().Length; i++)
                    {
                        if (me.getKey().Equals(ta.getSelect().getAllowed()[i]))
                        {
                            bol = true;
                            break;
                        }
                    }
                    if (bol)
                        continue;
                }

                // bolFound means a same-named TagItem accepted the value. bolIllegal means some
                // same-named enum item rejected it with a non-integer template type. The search
                // continues after such a rejection, so a later TagItem with the same name can
                // still accept the value.
                bool bolFound = false;
                bool bolIllegal = false;
                for (int i = 0; i < ta.getAttributes().Length; i++)
                {
                    TagItem ti = ta.getAttributes()[i];
					// Both casts happen for every TagItem scanned, so a non-string value would
					// fail here even before a name match.
					string attrName = (string)me.getKey();
					string attrValue = (string)me.getValue();
                    if (ti.getName().Equals(attrName))
                    {
                        bolFound = true;
                        // Only enum, integer and variable types have their values checked; a name
                        // match of any other type counts as found with no value check.
                        switch (ti.getType())
                        {
                            case TagItem.TYPE_ENUM:
                                bool bolOk = false;
                                for (int j = 0; j < ti.getAllowed().Length; j++)
                                {
                                    // Both sides are uppercased, so matching ignores case: "left"
                                    // is accepted when "LEFT" or "Left" is allowed.
                                    string sValue = ti.getAllowed()[j].ToUpper();
                                    if (sValue.Equals(attrValue.ToUpper()))
                                    {
                                        bolOk = true;
                                        break;
                                    }
                                }
                                if (!bolOk)
                                {
                                    // If the template type is TYPE_INT, including the default 0, a
                                    // bad enum value throws at once. Otherwise the match is
                                    // cancelled and marked illegal so the search can go on.
                                    if (ti.getTemplateType() == TagItem.TYPE_INT)
                                        throw new TagException(TagException.WRONG_ATTRIBUTES, "Attribute " + attrName + " has an illegal value", xmlTag);
                                    bolFound = false;
                                    bolIllegal = true;
                                }
                                break;
                            case TagItem.TYPE_INT:
                                try
                                {
                                    // Java's Integer.parseInt accepts an optional sign and decimal
                                    // digits within the 32-bit range. Values such as "12.5", "" or
                                    // "3000000000" throw NumberFormatException, which is turned
                                    // into a TagException.
                                    java.lang.Integer.parseInt(attrValue);
                                }
                                catch (java.lang.NumberFormatException)
                                {
                                    throw new TagException(TagException.WRONG_ATTRIBUTES, "Attribute " + attrName + " requires an integer for it's value", xmlTag);
                                }
                                break;
                            case TagItem.TYPE_VARIABLE:
                                // The value must pass StringUtils.isVariableName, and the error
                                // message describes the expected character set.
                                if (!net.obteren.util.StringUtils.isVariableName(attrValue))
                                    throw new TagException(TagException.WRONG_ATTRIBUTES, "Attribute " + attrName + " name is limited to a-z, 0-9, & -_", xmlTag);
                                break;
                        }
                        // The first TagItem that accepts the value ends the search; a cancelled
                        // enum match leaves bolFound false, so scanning continues.
                        if (bolFound)
                            break;
                    }
                }
                // An enum value that no same-named TagItem accepted throws regardless of strict
                // mode.
                if (bolIllegal && !bolFound)
                    throw new TagException(TagException.WRONG_ATTRIBUTES, "Attribute " + me.getKey() + " has an illegal value", xmlTag);

                // extra attribute is legal on charttag (graphics)
                if (xmlTag is ChartTag)
                {
                    // Chart tags may carry any key starting with "graph" or "format-". The
                    // exemption applies only to the unrecognised check, because illegal values
                    // were already rejected above.
                    if (((string)me.getKey()).StartsWith("graph"))
                        continue;
                    if (((string)me.getKey()).StartsWith("format-"))
                        continue;
                }
                // Unrecognised attributes are ignored unless strict is set and the tag is not
                // bean-managed.
                if (strict && !bolFound && !isBean)
                    throw new TagException(TagException.WRONG_ATTRIBUTES, "The attribute " + me.getKey() + " is not recognized", xmlTag);
            }
        }

        /// <summary>
        /// Compared against BaseTag.getXmlType() when the array overload of validateTag picks an
        /// entry.
        /// </summary>
        public virtual System.Int32 getTagType()
        {
            return tagType;
        }

        public virtual net.obteren.document.RgbColor getColor()
        {
            return color;
        }

        /// <summary>
        /// Read by validateTag to decide whether a datasource attribute is legal in strict mode.
        /// </summary>
        public virtual bool isUseDatasource()
        {
            return useDatasource;
        }

        /// <summary>
        /// Null means the tag has no select group, and validateTag then skips both select checks.
        /// </summary>
        public virtual TagItem getSelect()
        {
            return select;
        }

        /// <summary>
        /// Read on every validation pass, so it must not be null; validateTag reads its Length
        /// directly.
        /// </summary>
        public virtual TagItem[] getAttributes()
        {
            return attributes;
        }

        /// <summary>
        /// Replaces the list in place and returns the new array, the value of the assignment. Later
        /// validateTag calls see the replacement.
        /// </summary>
        public virtual TagItem[] setAttributes(TagItem[] attributes)
        {
            return this.attributes = attributes;
        }

        /// <summary>
        /// Matched against the XML type of the tag being validated.
        /// </summary>
        private int tagType;

        /// <summary>
        /// Stored and exposed through getColor; the validation code does not use it.
        /// </summary>
        private RgbColor color;

        /// <summary>
        /// The select item whose allowed array names the mutually exclusive select attributes.
        /// </summary>
        private TagItem select;

        /// <summary>
        /// The attributes the tag recognises, searched by name for each attribute on the tag.
        /// </summary>
        private TagItem[] attributes;

        /// <summary>
        /// Whether the tag may carry a datasource attribute.
        /// </summary>
        private bool useDatasource;

        /// <summary>
        /// Stores every argument by plain assignment, so the arrays are shared with the caller, not
        /// copied.
        /// </summary>
        public TagAttributes(int tagType, RgbColor color, TagItem select, TagItem[] attributes, bool useDatasource)
        {
            this.tagType = tagType;
            this.color = color;
            this.select = select;
            this.attributes = attributes;
            this.useDatasource = useDatasource;
        }

        /// <summary>
        /// This represents a single attribute for a tag.
        /// </summary>
        public class TagItem : java.lang.Object
        {
            /// <summary>
            /// This represents an unknown size number.
            /// </summary>
            public const int TYPE_INT = 0;

            /// <summary>
            /// This represents a string.
            /// </summary>
            public const int TYPE_STRING = 1;

            /// <summary>
            /// This represents a string in the form a-zA-Z0-9_- .
            /// </summary>
            public const int TYPE_VARIABLE = 2;

            /// <summary>
            /// This represents an string that matches one of the members in the allowed string array.
            /// </summary>
            public const int TYPE_ENUM = 3;

            /// <summary>
            /// Special use: one of the select tags.
            /// </summary>
            public const int TYPE_SELECT = 4;

            /// <summary>
            /// This represents a true or false.
            /// </summary>
            public const int TYPE_BOOLEAN = 5;

            /// <summary>
            /// This represents an string that matches one of the members in the allowed string array but deals with
            /// Unknown entries brtter.
            /// </summary>
            public const int TYPE_ENUM_PLUS = 6;

            /// <summary>
            /// This represents an string that matches one of the members in the allowed string array.
            /// </summary>
            public const int TYPE_ENUM_NOCHECK = 7;

            /// <summary>
            /// This represents an string that matches one of the members in the allowed string array and is turned into a Globals entry.
            /// </summary>
            public const int TYPE_FORMATTING = 8;

            /// <summary>
            /// This represents an string of format "Operator Value [Operator Value...]" where operator.
            /// </summary>
            public const int TYPE_CONDITIONAL_FORMATTING = 9;

            /// <summary>
            /// This represents a legal template variable.
            /// </summary>
            public const int TYPE_VARIABLES = 11;

            /// <summary>
            /// This represents a string that matches one of the members in the allowed string array. Can have multiple values.
            /// </summary>
            public const int TYPE_MULTIPLE_ENUM = 12;

            /// <summary>
            /// This represents a string containing a connection to a datasource.
            /// </summary>
            public const int TYPE_CONNECTION_STRING = 13;

            /// <summary>
            /// This represents a string containing an anchor to another section of a template.
            /// </summary>
            public const int TYPE_ANCHOR = 14;

            /// <summary>
            /// This is used so we can conveniently group some tags together on the template editor.
            /// </summary>
            public const int DISPLAY_TAG = 0;

            /// <summary>
            /// This is used so we can conveniently group some common tags (like shape) together on the template editor.
            /// </summary>
            public const int DISPLAY_COMMON = 1;

            /// <summary>
            /// This is used so we can conveniently group some tags together on the template editor that we do not want
            /// to display on it (because they can only be created through the drawing editor, not directly).
            /// </summary>
            public const int DISPLAY_HIDE = 2;

            /// <summary>
            /// This is used so we can conveniently group some shapes (like border or background) together on the template editor.
            /// </summary>
            public const int DISPLAY_SHAPE_TAG = 3;

            /// <summary>
            /// This is used to conveniently group some shapes (like font or alignment) together on the template editor.
            /// </summary>
            public const int DISPLAY_TEXT_TAG = 4;

            //section categories
            public const String SECTION_BASIC = "Basic";
            public const String SECTION_ADVANCED = "Advanced";
            public const String SECTION_IMAGE = "Image";
            public const String SECTION_CHART = "Chart";
            public const String SECTION_FOREACH_EXPANSION = "ForEach Tag Expansion";
            public const String SECTION_IF_STRUCTURE = "If Tag Structure";
            public const String SECTION_IMPORT = "Import Handling";
            public const String SECTION_OPTIONAL = "Optional";

            /// <summary>
            /// Attribute name matched exactly against keys in the tag's attribute map; it is null
            /// for select items.
            /// </summary>
            private String name;
            private String description;
            /// <summary>
            /// One of the TYPE_ constants; validateTag checks values only for TYPE_ENUM, TYPE_INT
            /// and TYPE_VARIABLE.
            /// </summary>
            private int type;
            /// <summary>
            /// For a select item, this decides whether a select attribute must be present; for
            /// other items it matters only when templateType is TYPE_INT.
            /// </summary>
            private bool required;
            /// <summary>
            /// Permitted values for enum items, compared ignoring case. For select items it lists
            /// the alternative attribute names instead.
            /// </summary>
            private String[] allowed;
            private int[] selectType;
            private String def;
            /// <summary>
            /// Starts as DISPLAY_TAG, and constructors without a display argument keep that value.
            /// </summary>
            private int display = DISPLAY_TAG;
            /// <summary>
            /// Starts as null, and constructors without a section argument keep it that way.
            /// </summary>
            private String section = null;
            private string propEnabled;
            /// <summary>
            /// Left at 0 by constructors without a template type argument. 0 equals TYPE_INT, which
            /// makes required items mandatory and bad enum values fatal in validateTag.
            /// </summary>
            private int templateType;
            /// <summary>
            /// Set only by the constructor that takes both flags; false otherwise, as is xsnvOnly.
            /// </summary>
            private bool tp2Only;
            private bool xsnvOnly;
            private string displayName;

            /// <summary>
            /// Builds an optional item, so required is false; templateType stays 0. Every
            /// constructor ends by deriving displayName from name through TagPropNamesUtil.
            /// </summary>
            public TagItem(String name, String description, int type, String def, String[] allowed, String section)
            {
                this.name = name;
                this.description = description;
                this.type = type;
                this.required = false;
                this.allowed = allowed;
                this.def = def;
                this.section = section;
                this.propEnabled = null;
                this.displayName = TagPropNamesUtil.getDisplayName(name);
            }

            /// <summary>
            /// Optional or required item with no allowed values and no default; templateType stays
            /// 0, so a required item is enforced as present.
            /// </summary>
            public TagItem(String name, String description, int type, bool required, String section)
            {
                this.name = name;
                this.description = description;
                this.type = type;
                this.required = required;
                this.allowed = null;
                this.def = null;
                this.section = section;
                this.propEnabled = null;
                this.displayName = TagPropNamesUtil.getDisplayName(name);
            }

            /// <summary>
            /// Same as the previous form but with an explicit display group instead of DISPLAY_TAG.
            /// </summary>
            public TagItem(int display, String name, String description, int type, bool required, String section)
            {
                this.display = display;
                this.name = name;
                this.description = description;
                this.type = type;
                this.required = required;
                this.allowed = null;
                this.def = null;
                this.section = section;
                this.propEnabled = null;
                this.displayName = TagPropNamesUtil.getDisplayName(name);
            }

            public TagItem(int display, String name, String description, int type, String def, String[] allowed, String section)
            {
                this.display = display;
                this.name = name;
                this.description = description;
                this.type = type;
                this.required = false;
                this.allowed = allowed;
                this.def = def;
                this.section = section;
                this.propEnabled = null;
                this.displayName = TagPropNamesUtil.getDisplayName(name);
            }

            /// <summary>
            /// Sets templateType explicitly. A value other than TYPE_INT exempts the item from the
            /// required-presence check, and a bad enum value is recorded as illegal instead of
            /// thrown at once.
            /// </summary>
            public TagItem(int display, String name, int templateType, String description, int type, bool required, String section)
            {
                this.display = display;
                this.name = name;
                this.templateType = templateType;
                this.description = description;
                this.type = type;
                this.required = required;
                this.allowed = null;
                this.def = null;
                this.section = section;
                this.propEnabled = null;
                this.displayName = TagPropNamesUtil.getDisplayName(name);
            }

            /// <summary>
            /// Optional enum-style item with an explicit template type and a default value.
            /// </summary>
            public TagItem(String name, int templateType, String description, int type, String def, String[] allowed, String section)
            {
                this.name = name;
                this.templateType = templateType;
                this.description = description;
                this.type = type;
                this.required = false;
                this.allowed = allowed;
                this.def = def;
                this.section = section;
                this.propEnabled = null;
                this.displayName = TagPropNamesUtil.getDisplayName(name);
            }

            /// <summary>
            /// Explicit template type plus an allowed-values array, with no default.
            /// </summary>
            public TagItem(String name, int templateType, String description, int type, bool required, String[] allowed, String section)
            {
                this.name = name;
                this.section = section;
                this.templateType = templateType;
                this.description = description;
                this.type = type;
                this.required = required;
                this.allowed = allowed;
                this.def = null;
                this.propEnabled = null;
                this.displayName = TagPropNamesUtil.getDisplayName(name);
            }

            /// <summary>
            /// Like the display-and-template-type form, and also records the propEnabled property
            /// name.
            /// </summary>
            public TagItem(int display, String name, int templateType, String description, int type, bool required, String section, String propEnabled)
            {
                this.display = display;
                this.name = name;
                this.templateType = templateType;
                this.description = description;
                this.type = type;
                this.required = required;
                this.allowed = null;
                this.def = null;
                this.section = section;
                this.propEnabled = propEnabled;
                this.displayName = TagPropNamesUtil.getDisplayName(name);
            }

            /// <summary>
            /// Builds a select item: name and description are null, required is true, and allowed
            /// holds the alternative attribute names. validateTag lets at most one of them appear
            /// on a tag. displayName is computed from a null name.
            /// </summary>
            public TagItem(String[] allowed, int[] selectType, int type)
            {
                this.display = DISPLAY_TAG;
                this.section = null;
                this.name = null;
                this.description = null;
                this.type = type;
                this.required = true;
                this.allowed = allowed;
                this.selectType = selectType;
                this.def = null;
                this.propEnabled = null;
                this.displayName = TagPropNamesUtil.getDisplayName(name);
            }

            /// <summary>
            /// The only constructor that sets tp2Only and xsnvOnly.
            /// </summary>
            public TagItem(String name, String description, int type, String def, String[] allowed, String section, bool tp2, bool xsnv)
            {
                this.name = name;
                this.description = description;
                this.type = type;
                this.required = false;
                this.allowed = allowed;
                this.def = def;
                this.section = section;
                this.tp2Only = tp2;
                this.xsnvOnly = xsnv;
                this.propEnabled = null;
                this.displayName = TagPropNamesUtil.getDisplayName(name);
            }

            /// <summary>
            /// Required flag and propEnabled with an explicit template type; allowed and default
            /// stay null.
            /// </summary>
            public TagItem(String name, int templateType, String description, int type, bool required, String section, String propEnabled)
            {
                this.name = name;
                this.templateType = templateType;
                this.description = description;
                this.type = type;
                this.required = required;
                this.allowed = null;
                this.def = null;
                this.section = section;
                this.propEnabled = propEnabled;
                this.displayName = TagPropNamesUtil.getDisplayName(name);
            }

            public TagItem(String name, String description, int type, bool required, String section, String propEnabled)
            {
                this.name = name;
                this.description = description;
                this.type = type;
                this.required = required;
                this.allowed = null;
                this.def = null;
                this.section = section;
                this.propEnabled = propEnabled;
                this.displayName = TagPropNamesUtil.getDisplayName(name);
            }

            /// <summary>
            /// Optional item with allowed values, a default and propEnabled; templateType stays 0.
            /// </summary>
            public TagItem(String name, String description, int type, String def, String[] allowed, String section, String propEnabled)
            {
                this.name = name;
                this.description = description;
                this.type = type;
                this.required = false;
                this.allowed = allowed;
                this.def = def;
                this.section = section;
                this.propEnabled = propEnabled;
                this.displayName = TagPropNamesUtil.getDisplayName(name);
            }

            public TagItem(int display, String name, String description, int type, bool required, String section, String propEnabled)
            {
                this.display = display;
                this.name = name;
                this.description = description;
                this.type = type;
                this.required = required;
                this.allowed = null;
                this.def = null;
                this.section = section;
                this.propEnabled = propEnabled;
                this.displayName = TagPropNamesUtil.getDisplayName(name);
            }

            public TagItem(int display, String name, String description, int type, String def, String[] allowed, String section, String propEnabled)
            {
                this.display = display;
                this.name = name;
                this.description = description;
                this.type = type;
                this.required = false;
                this.allowed = allowed;
                this.def = def;
                this.section = section;
                this.propEnabled = propEnabled;
                this.displayName = TagPropNamesUtil.getDisplayName(name);
            }

            public TagItem(String name, int templateType, String description, int type, String def, String[] allowed, String section, String propEnabled)
            {
                this.name = name;
                this.templateType = templateType;
                this.description = description;
                this.type = type;
                this.required = false;
                this.allowed = allowed;
                this.def = def;
                this.section = section;
                this.propEnabled = propEnabled;
                this.displayName = TagPropNamesUtil.getDisplayName(name);
            }

            /// <summary>
            /// No section argument, so section is set to null.
            /// </summary>
            public TagItem(int display, String name, String description, int type, bool required)
            {
                this.display = display;
                this.name = name;
                this.description = description;
                this.type = type;
                this.section = null;
                this.required = required;
                this.allowed = null;
                this.def = null;
                this.propEnabled = null;
                this.displayName = TagPropNamesUtil.getDisplayName(name);
            }

            /// <summary>
            /// Neither display nor section is assigned, so they keep DISPLAY_TAG and null from
            /// their initialisers.
            /// </summary>
            public TagItem(String name, String description, int type, bool required)
            {
                this.name = name;
                this.description = description;
                this.type = type;
                this.required = required;
                this.allowed = null;
                this.def = null;
                this.propEnabled = null;
                this.displayName = TagPropNamesUtil.getDisplayName(name);
            }

            /// <summary>
            /// Select item like the three-argument form, but the caller decides whether a select
            /// attribute is mandatory.
            /// </summary>
            public TagItem(String[] allowed, int[] selectType, int type, bool required)
            {
                this.display = DISPLAY_TAG;
                this.section = null;
                this.name = null;
                this.description = null;
                this.type = type;
                this.required = required;
                this.allowed = allowed;
                this.selectType = selectType;
                this.def = null;
                this.propEnabled = null;
                this.displayName = TagPropNamesUtil.getDisplayName(name);
            }

            public virtual String[] getAllowed()
            {
                return allowed;
            }

            public virtual String getName()
            {
                return name;
            }

            /// <summary>
            /// Required flag with allowed values; section stays null and templateType stays 0.
            /// </summary>
            public TagItem(String name, String description, int type, bool required, String[] allowed)
            {
                this.name = name;
                this.description = description;
                this.type = type;
                this.required = required;
                this.allowed = allowed;
                this.def = null;
                this.propEnabled = null;
                this.displayName = TagPropNamesUtil.getDisplayName(name);
            }

            /// <summary>
            /// Optional item with a default and allowed values but no section.
            /// </summary>
            public TagItem(String name, String description, int type, String def, String[] allowed)
            {
                this.name = name;
                this.description = description;
                this.type = type;
                this.required = false;
                this.allowed = allowed;
                this.def = def;
                this.propEnabled = null;
                this.displayName = TagPropNamesUtil.getDisplayName(name);
            }

            /// <summary>
            /// Optional item with an explicit template type, a default and allowed values; section
            /// stays null.
            /// </summary>
            public TagItem(String name, int templateType, String description, int type, String def, String[] allowed)
            {
                this.name = name;
                this.templateType = templateType;
                this.description = description;
                this.type = type;
                this.required = false;
                this.allowed = allowed;
                this.def = def;
                this.propEnabled = null;
                this.displayName = TagPropNamesUtil.getDisplayName(name);
            }

            /// <summary>
            /// Optional item with an explicit display group, a default and allowed values; section
            /// stays null.
            /// </summary>
            public TagItem(int display, String name, String description, int type, String def, String[] allowed)
            {
                this.display = display;
                this.name = name;
                this.description = description;
                this.type = type;
                this.required = false;
                this.allowed = allowed;
                this.def = def;
                this.propEnabled = null;
                this.displayName = TagPropNamesUtil.getDisplayName(name);
            }

            /// <summary>
            /// Fixed at construction, so changing name later is not possible and the two stay
            /// consistent.
            /// </summary>
            public virtual String getDisplayName()
            {
                return this.displayName;
            }

            /// <summary>
            /// 0, which equals TYPE_INT, unless a constructor with a template type argument set it.
            /// </summary>
            public virtual int getTemplateType()
            {
                return templateType;
            }

            public virtual String getDescription()
            {
                return description;
            }

            public virtual int getType()
            {
                return type;
            }

            public virtual bool isRequired()
            {
                return required;
            }

            public virtual int[] getSelectType()
            {
                return selectType;
            }

            /// <summary>
            /// Null for every constructor that takes no def argument.
            /// </summary>
            public virtual String getDefault()
            {
                return def;
            }

            public virtual int getDisplay()
            {
                return display;
            }

            public virtual String getSection()
            {
                return section;
            }

            public virtual bool isTp2Only()
            {
                return tp2Only;
            }

            public virtual bool isXsnvOnly()
            {
                return xsnvOnly;
            }

            /// <summary>
            /// Null unless one of the constructors taking propEnabled was used.
            /// </summary>
            public virtual string getPropEnabled()
            {
                return propEnabled;
            }
        }
    }
}
