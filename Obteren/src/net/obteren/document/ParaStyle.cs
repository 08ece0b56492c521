using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using IKVM.Attributes;
using IKVM.Runtime;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.table;
using net.obteren.env;
using net.obteren.util;
using net.obteren.xmlreport;
using net.obteren.xmlreport.xsnv;
using java.io;
using java.lang;
using java.util;
using Object = java.lang.Object;
using String = java.lang.String;

namespace net.obteren.document
{

    /// <summary>
    /// This class contains information about a paragraph-type style.
    /// </summary>
    [Implements(new[] {"net.obteren.document.IPropParent", "java.io.Serializable", "java.lang.Comparable"})]
    [System.Serializable]
    public partial class ParaStyle : Object, IPropParent, java.io.Serializable.__Interface, Comparable, ISerializable
    {
        // Style kinds kept in styleType. Only TABLE changes which class is built; the other three
        // all stay ParaStyle and differ only in this number.
        public const int PARAGRAPH = 1;
        public const int CHARACTER = 2;
        public const int TABLE = 3;
        public const int LIST = 4;

        /// <summary>
        /// Name of the style -- this is the display name currently.  In OOXML, it is the display name.
        /// </summary>
        private string name;

        /// <summary>
        /// In OOXML, the id of the style (referenced from the doc).  In OO, it is the display name.
        /// </summary>
        private string id;

        // used only in OOXML
        private string uiPriority;

        // this is keyed off id in OOXML
        private java.lang.Boolean custom;

        // this is keyed off id in OOXML
        private java.lang.Boolean primary;

        // order the styles appeared in the file (not necessarily sorted) - used only in OOXML
        private int num;

        // what type of style is this (PARAGRAPH, CHARACTER, TABLE, LIST)
        protected internal int styleType;

        /// <summary>
        /// This style we are based on (so it inherits defaults from it).
        /// </summary>
        private string basedOn;

        // used only in OOXML
        private string linkStyle;

        /// <summary>
        /// The paragraph properties for this style.
        /// </summary>
        private ElementParaProps paraProps;

        /// <summary>
        /// The character properties for this style.
        /// </summary>
        private net.obteren.document.element.ElementChar runProps;

        /// <summary>
        /// Is this style the default for this type?  If it is and there is more than one default, the first is used.  If
        /// no default is listed, a dummy default is created with everything just defaults.
        /// </summary>
        private bool defaultStyle = false;

        /// <summary>
        /// Is this style used (or just defined but never referenced)?
        /// </summary>
        private bool used = false;

        // Null means the document gave no value, as opposed to an explicit false.
        private java.lang.Boolean locked;

        private java.lang.Boolean semiHidden;

        private java.lang.Boolean unhideWhenUsed;

        // Owning header. It is not copied from the source in the copy constructor; the caller's
        // header is used instead.
        private DocHeader hdr;


        /// <summary>
        /// The document header that contains this paragraph.
        /// </summary>
        /// @return the header for this document. 
        public virtual DocHeader getHdr()
        {
            return hdr;
        }

        /// <summary>
        /// Gets the properties for a paragraph.
        /// </summary>
        /// @return the paragraph properties. 
        public virtual ElementParaProps getParaProps()
        {
            return paraProps;
        }

        /// <summary>
        /// Gets the character properties for a paragraph.
        /// </summary>
        /// @return the character properties.
        public virtual net.obteren.document.element.ElementChar getRunProps()
        {
            return runProps;
        }


        /// <summary>
        /// Creates a text style from the passed in text style.
        /// </summary>
        /// @param hdr the document header that style is to apply to. 
        /// @param src the text style to copy. 
        [LineNumberTable(new byte[] {160, 76, 105, 104, 111, 138})]
        public static ParaStyle createStyle(DocHeader hdr, ParaStyle src)
        {
            // A table-type style is always rebuilt as a TableStyle, even when src is a plain
            // ParaStyle, so the copy has the table-specific state its type calls for.
            if (src.getStyleType() == TABLE) {
                return src is TableStyle
                    ? new TableStyle(hdr, (TableStyle) src)
                    : new TableStyle(hdr, src);
            }
            return new ParaStyle(hdr, src);
        }
        
        /// <summary>
        /// Get the Identifier for the style.
        ///  
        /// In OOXML, the id of the style (referenced from the doc).
        /// </summary>
        /// @return identifier 
        [LineNumberTable(new byte[] {160, 136, 109, 103})]
        public virtual string getId()
        {
            // An empty id falls back to the name, so a style created without an id is still found
            // by its name. A null id is not handled here and will fail in the length call.
            return String.instancehelper_length(id) == 0 ? name : id;
        }



        /// <summary>
        /// Gets the index to the style (order document was read) - used only in OOXML.
        /// </summary>
        /// @return index
        public virtual int getNum()
        {
            return num;
        }

        /// <summary>
        /// Creates a text style based on existing text style. 
        /// </summary>
        /// @param hdr the document header that style is to apply to. 
        /// @param src the text style to copy. 
        [LineNumberTable(new byte[] {104, 136, 108, 108, 108, 108, 108, 108, 108, 108, 108, 108, 119, 119, 108, 108, 108, 140, 103})]
        protected internal ParaStyle(DocHeader header, ParaStyle src)
        {
            // Strings and Boolean flags are shared with src, while the paragraph and run
            // properties get new copies owned by this style. Editing the copy's properties
            // therefore leaves the source untouched.
            basedOn = src.basedOn;
            defaultStyle = src.defaultStyle;
            id = src.id;
            linkStyle =


                src.linkStyle;
            locked = src.locked;
            semiHidden = src.semiHidden;
            unhideWhenUsed = src.unhideWhenUsed;
            name = src.name;
            uiPriority
                = src.uiPriority;
            num = src.num;
            paraProps = new ElementParaProps(this, src.paraProps);
            runProps = new ElementChar(this, src.runProps);
            styleType = src.styleType;
            used = src.used;
            custom = src.custom;
            primary = src.primary;
            // The header comes from the argument, so a style copied from another document belongs
            // to the target header.
            hdr = header;
        }


        /// <summary>
        /// Creates a text style of the indicated type (paragrph, character, list, table).
        /// </summary>
        /// @param hdr the document header that style is to apply to. 
        /// @param type the type of style (ParaStyle.PARAGRAPY, ParaStyle.CHARACTER, ParaStyle.LIST, ParaStyle.TABLE).
        /// @return empty text style. 
        [LineNumberTable(new byte[] {160, 69, 100, 105})]
        public static ParaStyle createStyle(DocHeader hdr, int type)
        {
            // TABLE yields a TableStyle; every other value, unknown ones included, yields a plain
            // ParaStyle with that type number.
            return type == TABLE ? new TableStyle(hdr) : new ParaStyle(hdr, type);
        }

        /// <summary>
        /// Sets the relatively constant name of the style (not user friendly). 
        /// @param style name of the style. 
        /// </summary>
        public virtual void setName(string style)
        {
            name = style;
        }

        /// <summary>
        /// Sets the index to the style (order document was read) - used only in OOXML.
        /// </summary>
        /// @param index 
        public virtual void setNum(int index)
        {
            num = index;
        }

        /// <summary>
        /// Sets if this is the default style of this type -- only one style of each type should be the default. 
        /// @param defaultStyle is this the default style of this type. 
        /// </summary>
        public virtual void setDefaultStyle(bool defaultStyle)
        {
            // This is the same as a direct assignment; only one default per type is expected, but
            // nothing here enforces it.
            int a1 = defaultStyle ? 1 : 0;
            this.defaultStyle = a1 != 0;
        }

        /// <summary>
        /// Returns (PARAGRAPH, CHARACTER, TABLE, LIST).
        /// </summary>
        /// @return type type of style.
        public virtual int getStyleType()
        {
            return styleType;
        }

        /// <summary>
        /// Sets the document header
        /// </summary>
        /// @param hdr the header to set. 
        public virtual void setHdr(DocHeader hdr)
        {
            this.hdr = hdr;
        }

        /// <summary>
        /// Gets the name of the style.  Some name/id values are "standard" (like "heading 1", "footer", etc).
        /// </summary>
        /// @return style
        public virtual string getName()
        {
            return name;
        }

        /// <summary>
        /// Is this the default style of this type -- only one style of each type should be the default. 
        /// @return is this the default style of this type.
        /// </summary>
        public virtual bool isDefaultStyle()
        {
            return defaultStyle;
        }

        /// <summary>
        /// Sets the id attribute of the style.  Some name/id values are "standard" (like "heading 1", "footer", etc).
        /// 
        /// In OOXML, the id of the style (referenced from the doc).
        /// </summary>
        /// @param id of style. 
        public virtual void setId(string id)
        {
            this.id = id;
        }


        /// <summary>
        /// Creates a text style of the passed in style of the given type.
        /// 
        /// This method is for internal use.
        /// </summary>
        /// @param hdr the document header that style is to apply to. 
        /// @param type the type of style (ParaStyle.PARAGRPAH, ParaStyle.CHARACTER, ParaStyle.LIST, ParaStyle.TABLE). 
        [LineNumberTable(new byte[] {85, 136, 107, 107, 103, 108, 108, 103, 135, 103, 103})]
        protected internal ParaStyle(DocHeader hdr, int type)
        {
            // Name and id start empty, not null, so getId, hashCode and equals can call string
            // methods on them without a null check.
            name = "";
            id = "";
            num =
                0;
            paraProps = new ElementParaProps(this);
            runProps = new ElementChar(this);
            defaultStyle = false;
            used = false;
            styleType = type;
            this.hdr = hdr;
        }

        [LineNumberTable(new byte[] {161, 217, 127, 160, 66, 63, 22})]
        public override string toString()
        {
            // Output looks like "Style{3,99,Normal,paragraph,<para>,<run>". The uiPriority part is
            // left out when it is null, and the paragraph properties are left out for character
            // styles. An unknown styleType throws here.
            return new StringBuilder().append("Style{").append(num).append(",").append(uiPriority == null ? "" : new StringBuilder().append(uiPriority).append(",").toString()).append(name).append(",").append(styleTypeToString(styleType)).append(",").append(styleType != CHARACTER ? new StringBuilder().append(paraProps.toString()).append(",").toString() : "").append(runProps.toString()).toString();
        }

        [LineNumberTable(new byte[] {160, 252, 127, 8, 130, 127, 6, 97})]
        public virtual int getHeadingLevel()
        {
            // Needs more than 7 characters and a case-insensitive "heading" prefix. For example,
            // "Heading 2" gives 2 and "heading" alone gives -1. The rest is trimmed before
            // parsing, so "heading  3 " gives 3. Non-numeric text gives -1, but a negative number
            // such as "heading -4" is returned as -4.
            if (String.instancehelper_length(name) <= 7 || String.instancehelper_compareToIgnoreCase(String.instancehelper_substring(name, 0, 7), "heading") != 0)
                return -1;
            int head;
            try
            {
                head = Integer.parseInt(String.instancehelper_trim(String.instancehelper_substring(name, 7)));
            }
            catch (NumberFormatException)
            {
                return -1;
            }
            return head;
        }

        /// <summary>
        /// Returns the "istd" value of our parent.
        /// </summary>
        /// @return istd value. 
        public virtual string getBasedOn()
        {
            return basedOn;
        }

        /// <summary>
        /// Creates a text style with the passed in style (id) of the given type.
        /// 
        /// This method is for internal use.
        /// </summary>
        /// @param doc the document 
        /// @param styleId the id. 
        /// @param type the type of style (ParaStyle.PARAGRPAH, ParaStyle.CHARACTER, ParaStyle.LIST, ParaStyle.TABLE). 
        [LineNumberTable(new byte[] {64, 136, 103, 107, 103, 108, 108, 103, 135, 103, 108})]
        protected internal ParaStyle(Document doc, string styleId, int type)
        {
            // Unlike the header-based constructor, the id is set here, so getId returns styleId
            // and not the empty name.
            id = styleId;
            name = "";
            num = 0;
            paraProps = new ElementParaProps(this);
            runProps = new ElementChar(this);
            defaultStyle = false;
            used = false;
            styleType = type;
            hdr = doc.getHeader();
        }

        [LineNumberTable(new byte[] {161, 227, 154, 134, 134, 134, 166})]
        private static string styleTypeToString(int type)
        {
            // Used only by toString; an unknown type throws a RuntimeException instead of
            // returning a placeholder.
            switch (type)
            {
                case CHARACTER:
                    return "character";
                case LIST:
                    return "list";
                case PARAGRAPH:
                    return "paragraph";
                case TABLE:
                    return "table";
                default:
                    throw new RuntimeException("unknown type");
            }
        }
        
        /// <summary>
        /// Creates a style of the passed in style (id) of the given type.
        /// This method is for internal use.
        /// </summary>
        /// @param doc the document 
        /// @param styleId the id. 
        /// @param type the type of style (ParaStyle.PARAGRPAH, ParaStyle.CHARACTER, ParaStyle.LIST, ParaStyle.TABLE). 
        [LineNumberTable(new byte[] {127, 100, 106})]
        public static ParaStyle createStyle(Document doc, string styleId, int type)
        {
            return type == TABLE ? new TableStyle(doc, styleId) : new ParaStyle(doc, styleId, type);
        }

        [LineNumberTable(new byte[] {160, 85, 105, 101, 130, 111, 103, 162, 100, 101, 103, 143})]
        public static ParaStyle changeStyleType(ParaStyle src, int type)
        {
            // Same type means nothing to change, so the same instance comes back unchanged.
            if (src.styleType == type)
            {
                TRAP.trap();
                return src;
            }
            // This holds when both types are table or both are not, since == binds tighter than
            // the outer comparison. The class does not need to change, so src is retyped in place
            // and returned, and the caller's object is changed.
            if (src.styleType == TABLE == (type == TABLE))
            {
                src.styleType = type;
                return src;
            }
            // This path converts table to non-table. src is retyped first, so the copy takes the
            // new type. The returned object is a new one, and src is also left changed.
            if (type != TABLE)
            {
                TRAP.trap();
                src.styleType = type;
                return new ParaStyle(src.hdr, src);
            }
            // This path converts non-table to table. The TableStyle constructor sets the copy's
            // type to TABLE; src is left unchanged.
            return new TableStyle(src.hdr, src);
        }


        /// <summary>
        /// Resolves theme conflicts in the paragraph and character properties.
        /// @param resolver 
        /// </summary>
        [LineNumberTable(new byte[] {160, 107, 108, 110})]
        public virtual void resolveThemes(ThemeConflictResolver resolver)
        {
            // Both property sets must be resolved; the run properties matter for every style type,
            // including character styles that show no paragraph properties in toString.
            paraProps.resolveThemes(resolver);
            runProps.resolveThemes(resolver);
        }


        /// <summary>
        /// Sets the uiPriority value.  UiPriority only used for OOXML docs.
        /// @param up update priority value (stored as a string since TC won't recognize).
        /// </summary>
        public virtual void setUiPriority(string up)
        {
            uiPriority = up;
        }

        /// <summary>
        /// Returns the uiPriority value.  UiPriority only used for OOXML docs.
        /// @return the up uiPriority setting. 
        /// </summary>
        public virtual string getUiPriority()
        {
            return uiPriority;
        }

        /// <summary>
        /// Sets the "istd" value of our parent.
        /// @param istd value corresponding to parent. 
        /// </summary>
        public virtual void setBasedOn(string basedOn)
        {
            this.basedOn = basedOn;
        }

        /// <summary>
        /// Returns linked style (OOXML only).
        /// @return corresponding char style. 
        /// </summary>
        public virtual string getLinkStyle()
        {
            return linkStyle;
        }

        /// <summary>
        /// Sets linked style
        /// @param linkStyle corresponding char style. 
        /// </summary>
        public virtual void setLinkStyle(string linkStyle)
        {
            this.linkStyle = linkStyle;
        }

        /// <summary>
        /// Sets whether this style has been used or is just defined in the header.
        /// @param inUse is the style in use. 
        /// </summary>
        public virtual void setUsed(bool inUse)
        {
            int a = inUse ? 1 : 0;
            used = a != 0;
        }

        /// <summary>
        /// Returns whether this style has been used or is just defined in the header.
        /// @return inUse is the style in use. 
        /// </summary>
        public virtual bool isUsed()
        {
            return used;
        }


        /// <summary>
        /// Returns locked status.
        /// @return locked 
        /// </summary>
        public virtual java.lang.Boolean getLocked()
        {
            return locked;
        }

        /// <summary>
        /// Sets locked status.
        /// @param locked 
        /// </summary>
        public virtual void setLocked(java.lang.Boolean locked)
        {
            this.locked = locked;
        }


        /// <summary>
        /// Sets hidden status.
        /// @param semiHidden
        /// </summary>
        [LineNumberTable(new byte[] {159, 39, 98, 108})]
        public virtual void setSemiHidden(bool semiHidden)
        {
            // Boxed so the field can tell "set false" apart from "never set" (null). The setter
            // itself always stores a non-null value.
            int a = semiHidden ? 1 : 0;
            this.semiHidden = java.lang.Boolean.valueOf(a != 0);
        }

        /// <summary>
        /// Sets hidden status.
        /// @param unhideWhenUsed
        /// </summary>
        [LineNumberTable(new byte[] {159, 37, 98, 108})]
        public virtual void setUnhideWhenUsed(bool unhideWhenUsed)
        {
            int a = unhideWhenUsed ? 1 : 0;
            this.unhideWhenUsed = java.lang.Boolean.valueOf(a != 0);
        }

        /// <summary>
        /// Returns hidden status.
        /// @return hidden 
        /// </summary>
        public virtual java.lang.Boolean getUnhideWhenUsed()
        {
            return unhideWhenUsed;
        }

        /// <summary>
        /// Returns hidden status.
        /// @return semiHidden 
        /// </summary>
        public virtual java.lang.Boolean getSemiHidden()
        {
            return semiHidden;
        }

        /// <summary>
        /// Sets whether this style is custom.
        /// </summary>
        [LineNumberTable(new byte[] {159, 32, 162, 108})]
        public virtual void setCustom(bool isCustom)
        {
            int a = isCustom ? 1 : 0;
            custom = java.lang.Boolean.valueOf(a != 0);
        }

        /// <summary>
        /// Returns whether this style is custom.
        /// </summary>
        [LineNumberTable(448)]
        public virtual bool isCustom()
        {
            // Null, meaning not set, reads as false here; use hasCustom to tell it apart from an
            // explicit false.
            return (custom != null) && custom.booleanValue();
        }

        /// <summary>
        /// Does this style have a custom value set -- if not, it needs to inherit from its base.
        /// </summary>
        public virtual bool hasCustom()
        {
            return custom != null;
        }

        /// <summary>
        /// Indicates the primarystyle value is set
        /// </summary>
        [LineNumberTable(new byte[] {161, 88, 108})]
        public virtual void setPrimary()
        {
            // There is no way to store false or go back to null, so once set, hasPrimary stays
            // true.
            primary = java.lang.Boolean.valueOf(true);
        }

        /// <summary>
        /// Does this style have a PrimaryStyle value set -- if not, it needs to inherit from its base.
        /// </summary>
        public virtual bool hasPrimary()
        {
            return primary != null;
        }


        public virtual DocHeader getDocHeader()
        {
            return hdr;
        }

        // Returns the name and never falls back to the id, unlike getId.
        public virtual string getStyleOrDefault()
        {
            return name;
        }

        // A style is never a list element or a paragraph, table, row or cell, so every element
        // lookup here returns false or null.
        public virtual bool isSubList()
        {
            return false;
        }

        public virtual ParaSubList getSubList()
        {
            return null;
        }

        public virtual ElementPara getPara()
        {
            return null;
        }

        public virtual ElementTable getTable()
        {
            return null;
        }

        public virtual ElementRow getRow()
        {
            return null;
        }

        public virtual ElementCell getCell()
        {
            return null;
        }

        [LineNumberTable(new byte[] {161, 177, 102, 147, 135, 112, 112, 117, 117, 117, 117, 117, 117, 117, 149})]
        public override bool equals(object o)
        {
            if (this == o)
                return true;
            // Uses the exact runtime class, so a TableStyle never equals a ParaStyle with the same
            // fields.
            if (o == null || GetType() != o.GetType())
                return false;
            ParaStyle o2 = (ParaStyle) o;
            // num, uiPriority, used, locked, semiHidden, unhideWhenUsed and hdr are left out, so
            // two styles read at different positions can still be equal. hashCode must use the
            // same field set, apart from skipped fields, to stay consistent.
            if (defaultStyle != o2.defaultStyle)
                return false;
            if (styleType != o2.styleType)
                return false;
            if (!Objects.equals(basedOn, o2.basedOn))
                return false;
            if (!runProps.equals(o2.runProps))
                return false;
            // id and name are compared without a null guard, so they are expected to be non-null,
            // as both constructors ensure.
            if (!String.instancehelper_equals(id, o2.id))
                return false;
            if (!Objects.equals(linkStyle, o2.linkStyle))
                return false;
            if (!String.instancehelper_equals(name, o2.name))
                return false;
            if (!paraProps.equals(o2.paraProps))
                return false;
            if (!Objects.equals(custom, o2.custom))
                return false;
            if (!Objects.equals(primary, o2.primary))
                return false;
            return true;
        }

        [LineNumberTable(new byte[] {161, 197, 108, 113, 108, 124, 124, 113, 113, 114, 124, 124})]
        public override int hashCode()
        {
            // Standard 31-multiplier mix over the fields that equals compares. Integer overflow
            // wraps silently, which is expected. Name and id must be non-null here.
            int hashCode = String.instancehelper_hashCode(name);
            hashCode = 31*hashCode + String.instancehelper_hashCode(id);
            hashCode = 31*hashCode + styleType;
            hashCode = 31*hashCode + (basedOn == null ? 0 : String.instancehelper_hashCode(basedOn));
            hashCode = 31*hashCode + (linkStyle == null ? 0 : String.instancehelper_hashCode(linkStyle));
            hashCode = 31*hashCode + paraProps.hashCode();
            hashCode = 31*hashCode + runProps.hashCode();
            hashCode = 31*hashCode + (!defaultStyle ? 0 : 1);
            hashCode = 31*hashCode + (custom == null ? 0 : custom.hashCode());
            hashCode = 31*hashCode + (primary == null ? 0 : primary.hashCode());
            return hashCode;
        }

        /// <summary>
        /// {@inheritDoc}
        /// 
        /// In OOXML sorts by index in document (Num).
        /// </summary>
        [LineNumberTable(592)]
        public virtual int compareTo(object src)
        {
            // Orders by read position, so the order does not match equals. Two styles with the
            // same num compare as 0 even when they differ. Values are small read indexes, so the
            // subtraction does not overflow in practice.
            return num - ((ParaStyle) src).num;
        }


        // Bridges .NET IComparable to the Java compareTo, so both sorting paths give the same
        // order.
        int IComparable.CompareTo(object obj)
        {
            return this.compareTo(obj);
        }

        [SecurityCritical]
        [HideFromJava]
        protected virtual void
            GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Hands serialization to the IKVM runtime, so .NET serialization follows the Java
            // field layout.
            ikvm.@internal.Serialization.writeObject(this, info);
        }

        void ISerializable.GetObjectData(SerializationInfo p0, StreamingContext p1)
        {
            GetObjectData(p0, p1);
        }

        [HideFromJava]
        protected ParaStyle(SerializationInfo info, StreamingContext context)
        {
            ikvm.@internal.Serialization.readObject(this, info);
        }
}

}
