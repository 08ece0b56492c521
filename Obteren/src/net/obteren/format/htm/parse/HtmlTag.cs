/*
 * Holds one node of a parsed tag tree: a space-free name, an ordered list of TagAttribute objects
 * each flagged as CSS or plain, a parent link, a child list, an optional text run, a level and a
 * closing flag. The two-argument constructor links parent and child both ways, but setParent,
 * addChild and setChildren each change only one side of that link. Attribute lookups scan this
 * tag's own list first and, when asked, walk the parent chain upward, so the nearest ancestor's
 * value wins. getCssAttributes merges CSS attributes this way, keeping the first one found for
 * each name, and toString renders the opening tag with its plain attributes and text.
 */
namespace net.obteren.format.htm.parse {
    using System;
    
    
    /// <summary>
    /// One node in the tag tree: name, attributes in insertion order, parent link, children, and an
    /// optional text run after the opening tag.
    /// </summary>
    public class HtmlTag : global::java.lang.Object {
        
        /// <summary>
        /// Every constructor sets this through setName or copies it from a tag that did, so it
        /// holds no space characters.
        /// </summary>
        private string name;
        
        /// <summary>
        /// Duplicate names are allowed because neither addAttribute checks. Each name lookup
        /// returns the first match, so a later attribute with the same name is hidden from
        /// getAttribute and hasAttribute.
        /// </summary>
        [global::IKVM.Attributes.SignatureAttribute("Ljava/util/List<Lnet/obteren/format/htm/parse/TagAttribute;>;")]
        private global::java.util.List attributes;
        
        /// <summary>
        /// Null for a root tag; every upward search ends when it reaches null here.
        /// </summary>
        private global::net.obteren.format.htm.parse.HtmlTag parent;
        
        /// <summary>
        /// getChildren hands out this list itself, so a caller's changes to it change this tag's
        /// children.
        /// </summary>
        [global::IKVM.Attributes.SignatureAttribute("Ljava/util/List<Lnet/obteren/format/htm/parse/HtmlTag;>;")]
        private global::java.util.List children;
        
        /// <summary>
        /// Null means no text, and toString then ends right after the closing angle bracket.
        /// </summary>
        private string text;
        
        /// <summary>
        /// -1 until setLevel is called, as set by the name-only constructor.
        /// </summary>
        private int level;
        
        /// <summary>
        /// There is no setter; only the three-argument and copy constructors set it to anything but
        /// false.
        /// </summary>
        private bool closing;
        
        /// <summary>
        /// Link to an earlier tag; it is kept apart from parent and is never used for lookups in
        /// this class.
        /// </summary>
        private global::net.obteren.format.htm.parse.HtmlTag previous;
        
        public virtual int getLevel() {
            return this.level;
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                159,
                187,
                105,
                135,
                104,
                110})]
        public HtmlTag(string name, global::net.obteren.format.htm.parse.HtmlTag parent) : 
                this(name) {
            // this(name) has already set parent to null, so this assignment must come after the
            // chained call to take effect.
            this.parent = parent;
            if (this.parent != null) {
                // Appends to the end of the parent's list, so siblings keep the order in which
                // they were created.
                this.parent.addChild(this);
            }
        }
        
        /// <summary>
        /// Replaces any earlier text; passing null removes it from toString output.
        /// </summary>
        public virtual void setText(string text) {
            this.text = text;
        }
        
        public virtual string getName() {
            return this.name;
        }
        
        public virtual string getText() {
            return this.text;
        }
        
        public virtual bool isClosing() {
            return this.closing;
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                159,
                129,
                98,
                138,
                103})]
        public HtmlTag(string name, global::net.obteren.format.htm.parse.HtmlTag parent, bool closing) : 
                this(name, parent) {
            // The chained constructor has already added this tag to the parent's children, so at
            // that moment the flag was still false.
            this.closing = closing;
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                159,
                135,
                98,
                104,
                108,
                108,
                108,
                108,
                103,
                99,
                107,
                141,
                118,
                150})]
        public HtmlTag(global::net.obteren.format.htm.parse.HtmlTag src, bool closing) {
            // Copied as is, without going through setName. text is not copied, so every copy
            // starts with null text.
            this.name = src.name;
            // The copy points at the same parent but is not added to that parent's children,
            // unlike a tag built with the two-argument constructor. A null src fails at the first
            // field read.
            this.parent = src.parent;
            this.level = src.level;
            this.previous = src.previous;
            this.closing = closing;
            // A closing copy starts with empty attribute and child lists, so it never shares state
            // with src.
            if (closing) {
                this.attributes = new global::java.util.ArrayList();
                this.children = new global::java.util.ArrayList();
            }
            else {
                // An opening copy gets new lists with the same entries: adding to or removing from
                // one tag's lists does not change the other's, but the attribute and child objects
                // are shared.
                this.attributes = new global::java.util.ArrayList(src.attributes);
                this.children = new global::java.util.ArrayList(src.children);
            }
        }
        
        public virtual void setPrevious(global::net.obteren.format.htm.parse.HtmlTag prev) {
            this.previous = prev;
        }
        
        /// <summary>
        /// Appends without a name check. If the name already exists, the earlier entry keeps
        /// winning in getAttribute and hasAttribute.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                159,
                124,
                98,
                116})]
        public virtual void addAttribute(string name, string value, bool css) {
            this.attributes.add(new global::net.obteren.format.htm.parse.TagAttribute(name, value, css));
        }
        
        /// <summary>
        /// No range check; any int is stored, including values below -1.
        /// </summary>
        public virtual void setLevel(int level) {
            this.level = level;
        }
        
        public virtual global::net.obteren.format.htm.parse.HtmlTag getParent() {
            return this.parent;
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.SignatureAttribute("(Z)Ljava/util/List<Lnet/obteren/format/htm/parse/TagAttribute;>;")]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                159,
                98,
                98,
                102,
                127,
                1,
                114,
                104,
                130,
                102,
                104,
                103,
                127,
                6,
                127,
                5,
                105,
                98,
                206})]
        public virtual global::java.util.List getCssAttributes(bool searchParents) {
            // A new list is built on each call, so callers may change it freely; the TagAttribute
            // objects in it are the same ones the tags hold.
            global::java.util.ArrayList ret = new global::java.util.ArrayList();
            global::java.util.Iterator it = this.attributes.iterator();
            for (; it.hasNext(); ) {
                global::net.obteren.format.htm.parse.TagAttribute attr = (global::net.obteren.format.htm.parse.TagAttribute)it.next();
                // Repeated names on this same tag keep only the first one.
                if (attr.isCss() && !this.listContainsCssAttribute(ret, attr)) {
                    ret.add(attr);
                }
            }
            // Example: this tag has color=red (CSS) and width=5 (plain); its parent has
            // color=blue, width=10 and font=x (all CSS); its grandparent has font=y (CSS). The
            // result is color=red, then font=x. The parent's color is skipped because color is
            // already in the result, and its width is skipped because this tag has a width of its
            // own. The grandparent's font is skipped because the parent's font came first.
            if (searchParents) {
                global::net.obteren.format.htm.parse.HtmlTag myp = this.parent;
                // Ancestors are visited nearest first, so a nearer ancestor's value takes a name
                // before a farther one can.
                for (; myp != null; myp = myp.getParent()) {
                    global::java.util.Iterator i = myp.getAttributes().iterator();
                    for (; i.hasNext(); ) {
                        global::net.obteren.format.htm.parse.TagAttribute attr = (global::net.obteren.format.htm.parse.TagAttribute)i.next();
                        // The tagAlreadyContainsAttribute check also checks non-CSS attributes. A
                        // plain attribute on this tag with the same name therefore hides an
                        // inherited CSS value.
                        if (attr.isCss() && !this.listContainsCssAttribute(ret, attr) && !this.tagAlreadyContainsAttribute(this.attributes, attr)) {
                            ret.add(attr);
                        }
                    }
                }
            }
            return ret;
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                160,
                125,
                127,
                1,
                110,
                98,
                130})]
        public virtual bool hasAttribute(string attr) {
            // Names are compared with exact, case-sensitive equals, and the CSS flag is not
            // checked, so CSS and plain attributes both count.
            global::java.util.Iterator it = this.attributes.iterator();
            for (; it.hasNext(); ) {
                global::net.obteren.format.htm.parse.TagAttribute tagAttr = (global::net.obteren.format.htm.parse.TagAttribute)it.next();
                if (global::java.lang.String.instancehelper_equals(tagAttr.getName(), attr)) {
                    return true;
                }
            }
            return false;
        }
        
        [global::IKVM.Attributes.SignatureAttribute("()Ljava/util/List<Lnet/obteren/format/htm/parse/HtmlTag;>;")]
        public virtual global::java.util.List getChildren() {
            // The live list is returned, not a copy.
            return this.children;
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                161,
                56,
                127,
                1,
                127,
                1,
                104,
                127,
                28,
                98,
                155,
                104,
                156})]
        public override string toString() {
            // Example: name "td", attributes align=left (plain) and color=red (CSS), text "Hi"
            // gives "<td  align=left>Hi". Each attribute is preceded by two spaces, values are not
            // quoted, CSS attributes and children are left out, and no closing tag is written.
            string @out = new global::java.lang.StringBuilder().append("<").append(this.name).toString();
            global::java.util.Iterator it = this.attributes.iterator();
            for (; it.hasNext(); ) {
                global::net.obteren.format.htm.parse.TagAttribute attr = (global::net.obteren.format.htm.parse.TagAttribute)it.next();
                if (!attr.isCss()) {
                    @out = new global::java.lang.StringBuilder().append(@out).append("  ").append(attr.getName()).append("=").append(attr.getValue()).toString();
                }
            }
            // The bracket is added even when there are no plain attributes, giving for instance
            // "<tr>".
            @out = new global::java.lang.StringBuilder().append(@out).append(">").toString();
            if (this.text != null) {
                @out = new global::java.lang.StringBuilder().append(@out).append(this.text).toString();
            }
            return @out;
        }
        
        /// <summary>
        /// replaceAll takes a regular expression, and this pattern matches only the space
        /// character, so tabs and line breaks stay in the name.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                41,
                118})]
        public virtual void setName(string name) {
            // All spaces are taken out, so "t d" becomes "td". This keeps name checks such as
            // isTableElement working for names written with stray spaces. A null name throws here.
            this.name = global::java.lang.String.instancehelper_replaceAll(name, " ", "");
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                159,
                161,
                104,
                103,
                103,
                107,
                107,
                103,
                103,
                103})]
        public HtmlTag(string name) {
            // The name is set first, and the rest of the fields are then reset to a root with no
            // attributes, no children and no previous link.
            this.setName(name);
            this.parent = null;
            // Each tag gets its own new lists, so tags never share them unless setAttributes or
            // setChildren is called.
            this.attributes = new global::java.util.ArrayList();
            this.children = new global::java.util.ArrayList();
            this.level = -1;
            this.closing = false;
            this.previous = null;
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                160,
                251,
                109})]
        public virtual void addChild(global::net.obteren.format.htm.parse.HtmlTag tag) {
            // Only the list changes: the child's parent link is not set here, and adding the same
            // tag twice puts it in the list twice.
            this.children.add(tag);
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                63,
                127,
                1,
                110,
                98,
                130})]
        private global::net.obteren.format.htm.parse.TagAttribute getAttribute(string attrName) {
            // Private helper for the public lookups. It returns the first attribute whose name
            // equals attrName exactly, or null if there is none.
            global::java.util.Iterator it = this.attributes.iterator();
            for (; it.hasNext(); ) {
                global::net.obteren.format.htm.parse.TagAttribute attr = (global::net.obteren.format.htm.parse.TagAttribute)it.next();
                if (global::java.lang.String.instancehelper_equals(attr.getName(), attrName)) {
                    return attr;
                }
            }
            return null;
        }
        
        /// <summary>
        /// getCssAttributes uses this on the list it is building, so each name goes into the result
        /// at most once.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.SignatureAttribute("(Ljava/util/List<Lnet/obteren/format/htm/parse/TagAttribute;>;Lnet/obteren/format/htm/parse/Ta" +
            "gAttribute;)Z")]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                160,
                101,
                123,
                115,
                98,
                130})]
        private bool listContainsCssAttribute(global::java.util.List l, global::net.obteren.format.htm.parse.TagAttribute cssAttr) {
            global::java.util.Iterator it = l.iterator();
            for (; it.hasNext(); ) {
                global::net.obteren.format.htm.parse.TagAttribute t = (global::net.obteren.format.htm.parse.TagAttribute)it.next();
                // Matching is by name only. The value and the CSS flag are ignored.
                if (global::java.lang.String.instancehelper_equals(cssAttr.getName(), t.getName())) {
                    return true;
                }
            }
            return false;
        }
        
        [global::IKVM.Attributes.SignatureAttribute("()Ljava/util/List<Lnet/obteren/format/htm/parse/TagAttribute;>;")]
        public virtual global::java.util.List getAttributes() {
            return this.attributes;
        }
        
        /// <summary>
        /// Same name-only test as listContainsCssAttribute. getCssAttributes calls it on this tag's
        /// full own list, so an own attribute of any kind blocks an inherited one with the same
        /// name.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.SignatureAttribute("(Ljava/util/List<Lnet/obteren/format/htm/parse/TagAttribute;>;Lnet/obteren/format/htm/parse/Ta" +
            "gAttribute;)Z")]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                160,
                111,
                123,
                115,
                98,
                98})]
        private bool tagAlreadyContainsAttribute(global::java.util.List l, global::net.obteren.format.htm.parse.TagAttribute attribute) {
            global::java.util.Iterator it = l.iterator();
            for (; it.hasNext(); ) {
                global::net.obteren.format.htm.parse.TagAttribute t = (global::net.obteren.format.htm.parse.TagAttribute)it.next();
                if (global::java.lang.String.instancehelper_equals(t.getName(), attribute.getName())) {
                    return true;
                }
            }
            return false;
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.SignatureAttribute("(Ljava/util/ArrayList<Ljava/lang/String;>;Ljava/lang/String;)Lnet/obteren/format/htm/" +
            "parse/HtmlTag;")]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                161,
                41,
                185,
                103,
                165})]
        public virtual global::net.obteren.format.htm.parse.HtmlTag getParentTagWithAttr(global::java.util.ArrayList tagTypes, string attr) {
            // This tag is tested before its ancestors, so it returns itself when its own name is
            // in tagTypes and it has attr. Names are matched with the list's contains, so they
            // must match exactly.
            if (tagTypes.contains(this.getName()) && this.hasAttribute(attr)) {
                return this;
            }
            // Reaching the root with no match gives null.
            if (this.getParent() == null) {
                return null;
            }
            // Recurses once per ancestor. Example: tagTypes holds "table" and "td", attr is
            // "bgcolor", and this is a tr inside a td that has bgcolor. The tr's name is not in
            // the list, so the call moves up and returns the td.
            return this.getParent().getParentTagWithAttr(tagTypes, attr);
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                13,
                109})]
        public virtual void addAttribute(global::net.obteren.format.htm.parse.TagAttribute attribute) {
            // The given object itself is stored, so later changes to it show through this tag. No
            // duplicate check is made.
            this.attributes.add(attribute);
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                159,
                110,
                66,
                104,
                99,
                130,
                99,
                103,
                99,
                104,
                99,
                162,
                233,
                69})]
        public virtual global::net.obteren.format.htm.parse.TagAttribute getAttribute(string attr, bool searchParents) {
            // Own attributes come first and are matched by exact name whatever their CSS flag.
            global::net.obteren.format.htm.parse.TagAttribute ret = this.getAttribute(attr);
            if (ret != null) {
                return ret;
            }
            // Example: this tag has no width, its parent has width=5, and its grandparent has
            // width=9. The loop stops at the parent and returns width=5.
            if (searchParents) {
                global::net.obteren.format.htm.parse.HtmlTag myp = this.getParent();
                for (; myp != null; myp = myp.getParent()) {
                    ret = myp.getAttribute(attr);
                    if (ret != null) {
                        return ret;
                    }
                }
            }
            // Null when no tag in the searched range has the name, or when searchParents is false
            // and this tag lacks it.
            return null;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.SignatureAttribute("(Ljava/lang/String;)Ljava/util/List<Lnet/obteren/format/htm/parse/TagAttribute;>;")]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                99,
                102,
                127,
                1,
                126,
                104,
                98})]
        public virtual global::java.util.List getAttributesContaining(string attr) {
            // Matching is by substring, not equality. Example: "border" matches "border",
            // "border-left" and "border-left-width". Results keep this tag's attribute order;
            // parents are not searched.
            global::java.util.ArrayList ret = new global::java.util.ArrayList();
            global::java.util.Iterator it = this.attributes.iterator();
            for (; it.hasNext(); ) {
                global::net.obteren.format.htm.parse.TagAttribute a = (global::net.obteren.format.htm.parse.TagAttribute)it.next();
                if (global::java.lang.String.instancehelper_contains(a.getName(), global::java.lang.CharSequence.Cast(attr))) {
                    ret.add(a);
                }
            }
            return ret;
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                159,
                102,
                162,
                127,
                2,
                110,
                98,
                130})]
        public virtual global::net.obteren.format.htm.parse.TagAttribute getCssAttribute(string attr, bool searchParents) {
            // The whole merged list is rebuilt on every call, so the hiding rules of
            // getCssAttributes apply here too. With searchParents false, only this tag's own CSS
            // attributes are searched.
            global::java.util.Iterator it = this.getCssAttributes(searchParents).iterator();
            for (; it.hasNext(); ) {
                global::net.obteren.format.htm.parse.TagAttribute tagAttr = (global::net.obteren.format.htm.parse.TagAttribute)it.next();
                if (global::java.lang.String.instancehelper_equals(tagAttr.getName(), attr)) {
                    return tagAttr;
                }
            }
            return null;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                160,
                84,
                115,
                114,
                114,
                114,
                114,
                113,
                162})]
        public virtual bool isTableElement() {
            // Exact, case-sensitive match against six lowercase names: "TD" or "tfoot" gives
            // false.
            if (global::java.lang.String.instancehelper_equals(this.getName(), "td") || global::java.lang.String.instancehelper_equals(this.getName(), "th") || global::java.lang.String.instancehelper_equals(this.getName(), "tr") || global::java.lang.String.instancehelper_equals(this.getName(), "table") || global::java.lang.String.instancehelper_equals(this.getName(), "tbody") || global::java.lang.String.instancehelper_equals(this.getName(), "thead")) {
                return true;
            }
            return false;
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(211)]
        public virtual bool isDivElement() {
            // Exact, case-sensitive match, so "DIV" gives false.
            return global::java.lang.String.instancehelper_equals(this.getName(), "div");
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                159,
                79,
                130,
                127,
                1,
                110,
                98,
                130,
                131,
                103,
                99,
                105,
                100,
                162,
                233,
                69})]
        public virtual bool hasAttribute(string attr, bool searchParents) {
            // Same exact-name scan of this tag's own list as the one-argument overload.
            global::java.util.Iterator it = this.attributes.iterator();
            for (; it.hasNext(); ) {
                global::net.obteren.format.htm.parse.TagAttribute tagAttr = (global::net.obteren.format.htm.parse.TagAttribute)it.next();
                if (global::java.lang.String.instancehelper_equals(tagAttr.getName(), attr)) {
                    return true;
                }
            }
            if (searchParents) {
                global::net.obteren.format.htm.parse.HtmlTag parentTag = this.getParent();
                // Each ancestor is asked through the one-argument overload, which checks only that
                // tag's own list; this loop does the walking. The first ancestor that has the name
                // ends the search with true.
                for (; parentTag != null; parentTag = parentTag.getParent()) {
                    bool ret = parentTag.hasAttribute(attr);
                    if (ret) {
                        return true;
                    }
                }
            }
            return false;
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                160,
                169,
                127,
                1,
                127,
                30,
                98,
                130})]
        public virtual bool hasAttribute(string attr, string side) {
            global::java.util.Iterator it = this.attributes.iterator();
            for (; it.hasNext(); ) {
                global::net.obteren.format.htm.parse.TagAttribute tagAttr = (global::net.obteren.format.htm.parse.TagAttribute)it.next();
                // Substring test on the joined "attr-side" string. Example: attr "border", side
                // "left" gives "border-left", which matches both "border-left" and
                // "border-left-width".
                if (global::java.lang.String.instancehelper_contains(tagAttr.getName(), global::java.lang.CharSequence.Cast(new global::java.lang.StringBuilder().append(attr).append("-").append(side).toString()))) {
                    return true;
                }
            }
            return false;
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                160,
                185,
                127,
                1,
                127,
                30,
                98,
                130})]
        public virtual bool hasAttribute(string attr, string side, string specifier) {
            global::java.util.Iterator it = this.attributes.iterator();
            for (; it.hasNext(); ) {
                global::net.obteren.format.htm.parse.TagAttribute tagAttr = (global::net.obteren.format.htm.parse.TagAttribute)it.next();
                // Unlike the two-string overload, this one needs the whole name to be equal.
                // Example: "border", "left", "width" matches only "border-left-width".
                if (global::java.lang.String.instancehelper_equals(tagAttr.getName(), new global::java.lang.StringBuilder().append(attr).append("-").append(side).append("-").append(specifier).toString())) {
                    return true;
                }
            }
            return false;
        }
        
        [global::IKVM.Attributes.SignatureAttribute("(Ljava/util/List<Lnet/obteren/format/htm/parse/TagAttribute;>;)V")]
        public virtual void setAttributes(global::java.util.List attributes) {
            // The caller's list becomes this tag's list itself, so later changes on either side
            // are shared. It must hold TagAttribute objects and must not be null, since every
            // lookup casts and iterates it.
            this.attributes = attributes;
        }
        
        /// <summary>
        /// Changes only this link. The tag is not removed from the old parent's children and is not
        /// added to the new parent's.
        /// </summary>
        public virtual void setParent(global::net.obteren.format.htm.parse.HtmlTag parent) {
            this.parent = parent;
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(348)]
        public virtual int getNumChildren() {
            // Counts entries in the child list, and a tag added twice is counted twice.
            return this.children.size();
        }
        
        [global::IKVM.Attributes.SignatureAttribute("(Ljava/util/List<Lnet/obteren/format/htm/parse/HtmlTag;>;)V")]
        public virtual void setChildren(global::java.util.List children) {
            // Only the list reference changes: the parent link of each tag in the new list is left
            // as it was.
            this.children = children;
        }
        
        public virtual global::net.obteren.format.htm.parse.HtmlTag getPrevious() {
            return this.previous;
        }
    }
}
