/*
 * Defines the document elements for line breaks, header placeholders, import boundaries and
 * hyperlinks, all built on the shared Element base (ElementLine for line breaks). Each class can
 * be made four ways: from explicit values, by copying an existing instance, from a matching fields
 * object in net.obteren.document.atweb, or by .NET serialization. The fields constructors keep
 * their defaults for any field left null. duplicate builds its result through the copy
 * constructor, and the odd-named forwarding method exposes that copy as a plain Element. getType
 * returns a fixed integer that differs between these classes, and equals, hashCode and toString
 * define how the elements compare and print.
 */
namespace net.obteren.document.element
{
    /// <summary>
    /// Line-break element that extends a line with a break kind and a clear value; both default to
    /// 2 and 0 until a constructor overrides them.
    /// </summary>
    [System.Serializable]
    public class ElementEoln : net.obteren.document.element.ElementLine
    {
        /// <summary>
        /// toString prints 2 as soft and any other value as hard, so 2 is the only soft value.
        /// </summary>
        public virtual int getBreak()
        {
            return breakType;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[]
            {
                27, 103,
                108
            })]
        public virtual void assign(net.obteren.document.element.ElementEoln src)
        {
            // The base state is copied first and breakType after it, so this object ends with the
            // source's break kind on top of the source's line data.
            base.assign(src);
            breakType = src.breakType;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[]
            {
                15,
                233,
                44,
                135,
                231,
                83,
                105
            })]
        public ElementEoln(net.obteren.document.element.ElementEoln src)
            : base((net.obteren.document.element.ElementLine)src)
        {
            net.obteren.document.element.ElementEoln _ = this;
            // Defaults are set before assign runs; assign then replaces breakType with the
            // source's value, so the default only matters in the base constructor's path.
            breakType = 2;
            clear = 0;
            assign(src);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(120)]
        public virtual net.obteren.document.element.ElementEoln duplicate(int copyProps, int copyBody)
        {
            // The copy goes through the copy constructor, so it picks up whatever assign copies
            // from this instance.
            return new net.obteren.document.element.ElementEoln(this);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[]
            {
                4,
                232,
                55,
                135,
                231,
                73,
                103
            })]
        public ElementEoln(int breakType)
        {
            net.obteren.document.element.ElementEoln _ = this;
            // The default of 2 is replaced at once by the argument, so a new element always holds
            // exactly the break kind passed in, including values other than 2.
            this.breakType = 2;
            clear = 0;
            this.breakType = breakType;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[]
            {
                43,
                104,
                130
            })]
        public override bool equals(object obj)
        {
            // Anything that is not an ElementEoln, null included, compares unequal without
            // consulting the base class.
            if (!(obj is net.obteren.document.element.ElementEoln))
            {
                return false;
            }
            // Equal only when the base comparison passes and both break kinds match, so a soft and
            // a hard break on the same line data differ.
            return (!base.equals(obj) || breakType != ((net.obteren.document.element.ElementEoln) obj).breakType
                ? 0
                : 1) != 0;
        }

        public override int hashCode()
        {
            // The hash is just the break kind, so equal elements (which share breakType) hash
            // alike, and every soft break hashes to 2.
            return breakType;
        }

        public override int getType()
        {
            // Fixed type code for this class; the other classes here return 21, 22, 36, 37, 12 and
            // 13.
            return 4;
        }

        public virtual int getClear()
        {
            return clear;
        }

        /// <summary>
        /// Any int is stored as given, with no range check.
        /// </summary>
        public virtual void setClear(int clear)
        {
            this.clear = clear;
        }

        public override string queryableName()
        {
            return "eolns";
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(168)]
        public override string toString()
        {
            // A break with breakType 1 prints as "eoln {hard} " followed by the base text; with
            // breakType 2 it prints "eoln {soft} " instead.
            return new java.lang.StringBuilder().append("eoln ").append(breakType != 2
                    ? "{hard} "
                    : "{soft} ")
                .append(base.toString())
                .toString();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[]
            {
                122,
                233,
                159,
                129,
                135,
                231,
                160,
                126,
                121,
                121
            })]
        public ElementEoln(net.obteren.document.atweb.ElementEolnFields fields)
            : base((net.obteren.document.atweb.ElementLineFields)fields)
        {
            net.obteren.document.element.ElementEoln _ = this;
            // Defaults come first so that a fields object with null entries still yields a soft
            // break with clear 0.
            breakType = 2;
            clear = 0;
            if (fields.breakType != null)
            {
                // The boxed value is unwrapped only when present, so a null entry leaves the
                // default in place instead of failing.
                breakType = fields.breakType.intValue();
            }
            if (fields.clear != null)
            {
                // clear gets the same treatment: a null entry keeps 0.
                clear = fields.clear.intValue();
            }
        }

        [
            System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining),
            IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Synthetic),
            System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never),
            IKVM.Attributes.LineNumberTable(21)]
        public virtual net.obteren.document.element.Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
        {
            // Forwards both arguments unchanged to duplicate and returns the result typed as
            // Element.
            return duplicate(i1, i2);
        }

        /// <summary>
        /// Serialization constructor; all restoring of state is left to the base class.
        /// </summary>
        [IKVM.Attributes.HideFromJava]
        protected ElementEoln(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// Element that stands in for a page header. It holds an index and a reference to the
    /// PageHeader whose content it represents.
    /// </summary>
    [System.Serializable]
    public class ElementHeader : net.obteren.document.element.Element
    {
        /// <summary>
        /// Returns the index given at construction, copied from a source, or read from fields;
        /// nothing here checks its range.
        /// </summary>
        public virtual int getHeaderInd()
        {
            return headerInd;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[]
            {
                159,
                175,
                104,
                103,
                103
            })]
        public ElementHeader(int headerInd, net.obteren.document.element.PageHeader header)
        {
            net.obteren.document.element.ElementHeader _ = this;
            // The PageHeader is stored by reference, not copied, so changes to it show through
            // this element.
            this.header = header;
            this.headerInd = headerInd;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[]
            {
                159,
                186,
                105,
                108,
                108
            })]
        public ElementHeader(net.obteren.document.element.ElementHeader src)
            : base((net.obteren.document.element.Element) src)
        {
            net.obteren.document.element.ElementHeader _ = this;
            // The copy shares the source's PageHeader object; only duplicate gives the copy a
            // header of its own.
            header = src.header;
            headerInd = src.headerInd;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[]
            {
                40,
                103,
                127,
                3
            })]
        public virtual net.obteren.document.element.ElementHeader duplicate(int copyProps, int copyBody)
        {
            // The copy constructor first points the new element at the same header as this one.
            net.obteren.document.element.ElementHeader elementHeader = new net.obteren.document.element.ElementHeader(this);
            // The shared header is then replaced by a duplicate of it, placed under the original
            // header's parent cast to ElementSection, with copyBody passed through. This needs a
            // non-null header whose parent is an ElementSection, or the cast or call fails.
            elementHeader.header = elementHeader.header.duplicate((net.obteren.document.element.ElementSection) header.getParent(), copyBody);
            return elementHeader;
        }

        public virtual net.obteren.document.element.PageHeader getHeader()
        {
            return header;
        }

        [IKVM.Attributes.LineNumberTable(78)]
        public override bool equals(object obj)
        {
            // Every ElementHeader equals every other, whatever its index or header, and anything
            // else, null included, is unequal.
            return obj is net.obteren.document.element.ElementHeader;
        }

        public override int getType()
        {
            // Fixed type code for header placeholders.
            return 21;
        }

        public override string toString()
        {
            // The printed form is constant and shows neither the index nor the header.
            return "ElementHeader";
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[]
            {
                64,
                105,
                116,
                121
            })]
        public ElementHeader(net.obteren.document.atweb.ElementHeaderFields fields) : base((net.obteren.document.atweb.ElementFields) fields)
        {
            net.obteren.document.element.ElementHeader _ = this;
            // Each field is taken only when present, so a null header or index leaves the field at
            // its default.
            if (fields.header != null)
            {
                header = fields.header;
            }
            if (fields.headerInd != null)
            {
                headerInd = fields.headerInd.intValue();
            }
        }

        [
            System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining),
            IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Synthetic),
            System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never),
            IKVM.Attributes.LineNumberTable(21)]
        public virtual net.obteren.document.element.Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
        {
            // Forwards to duplicate, so the returned Element owns a duplicated header rather than
            // sharing this one's.
            return duplicate(i1, i2);
        }

        [IKVM.Attributes.HideFromJava]
        protected ElementHeader(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
    }

    /// <summary>
    /// Marker element that carries no data of its own beyond the base Element state.
    /// </summary>
    [System.Serializable]
    public class ElementHeaderEnd : net.obteren.document.element.Element
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[]
            {
                159,
                166,
                104
            })]
        public ElementHeaderEnd()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[]
            {
                159,
                175,
                105
            })]
        public ElementHeaderEnd(net.obteren.document.element.ElementHeaderEnd src)
            : base((net.obteren.document.element.Element) src)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(59)]
        public virtual net.obteren.document.element.ElementHeaderEnd duplicate(int copyProps, int copyBody)
        {
            // With no fields of its own, a copy is just a copy of the base state.
            return new net.obteren.document.element.ElementHeaderEnd(this);
        }

        [IKVM.Attributes.LineNumberTable(47)]
        public override bool equals(object obj)
        {
            // All ElementHeaderEnd instances are equal to each other and to nothing else.
            return obj is net.obteren.document.element.ElementHeaderEnd;
        }

        public override int getType()
        {
            // Fixed type code for this marker.
            return 22;
        }

        public override string toString()
        {
            return "ElementHeaderEnd";
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[]
            {
                31,
                105
            })]
        public ElementHeaderEnd(net.obteren.document.atweb.ElementHeaderEndFields fields) : base((net.obteren.document.atweb.ElementFields) fields)
        {
        }

        [
            System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining),
            IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Synthetic),
            System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never),
            IKVM.Attributes.LineNumberTable(19)]
        public virtual net.obteren.document.element.Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
        {
            // Forwards to duplicate and returns the copy as an Element.
            return duplicate(i1, i2);
        }

        [IKVM.Attributes.HideFromJava]
        protected ElementHeaderEnd(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
    }

    /// <summary>
    /// Marker element with no data of its own; it is compared only by its type.
    /// </summary>
    [System.Serializable]
    public class ElementImportEnd : net.obteren.document.element.Element
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[]
            {
                159,
                177,
                105
            })]
        public ElementImportEnd(net.obteren.document.element.ElementImportEnd src)
            : base((net.obteren.document.element.Element) src)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(47)]
        public virtual net.obteren.document.element.ElementImportEnd duplicate(int copyProps, int copyBody)
        {
            // The copy carries over only the base Element state, which is all this marker has.
            return new net.obteren.document.element.ElementImportEnd(this);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[]
            {
                159,
                168,
                104
            })]
        public ElementImportEnd()
        {
        }

        [IKVM.Attributes.LineNumberTable(new byte[]
            {
                12,
                104,
                130
            })]
        public override bool equals(object obj)
        {
            // A non-ElementImportEnd, null included, is unequal; any two instances of this class
            // are equal.
            if (!(obj is net.obteren.document.element.ElementImportEnd))
            {
                return false;
            }
            return true;
        }

        public override int getType()
        {
            // Fixed type code for this marker.
            return 37;
        }

        public override string toString()
        {
            // Printed as a fixed tag, so every instance prints the same.
            return "{import-end}";
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[]
            {
                38,
                105
            })]
        public ElementImportEnd(net.obteren.document.atweb.ElementImportEndFields fields) : base((net.obteren.document.atweb.ElementFields) fields)
        {
        }

        [
            System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining),
            IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Synthetic),
            System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never),
            IKVM.Attributes.LineNumberTable(21)]
        public virtual net.obteren.document.element.Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
        {
            return duplicate(i1, i2);
        }

        [IKVM.Attributes.HideFromJava]
        protected ElementImportEnd(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
    }

    /// <summary>
    /// Marker element that records the file name of an import; equality and hashing both rest on
    /// that name.
    /// </summary>
    [System.Serializable]
    public class ElementImportStart : net.obteren.document.element.Element
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[]
            {
                159,
                183,
                105,
                108
            })]
        public ElementImportStart(net.obteren.document.element.ElementImportStart src)
            : base((net.obteren.document.element.Element) src)
        {
            net.obteren.document.element.ElementImportStart _ = this;
            // The file name string is shared with the source rather than rebuilt.
            filename = src.filename;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(54)]
        public virtual net.obteren.document.element.ElementImportStart duplicate(int copyProps, int copyBody)
        {
            // The copy carries the same file name, so it compares equal to this element.
            return new net.obteren.document.element.ElementImportStart(this);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[]
            {
                159,
                172,
                136,
                103
            })]
        public ElementImportStart(string filename)
        {
            net.obteren.document.element.ElementImportStart _ = this;
            // The name is stored as given, without trimming, unlike the url in ElementLink.
            this.filename = filename;
        }

        public override int getType()
        {
            // Fixed type code for this marker; its counterpart without a name returns 37.
            return 36;
        }

        public virtual string getFilename()
        {
            return filename;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(82)]
        public override string toString()
        {
            // An import of "a.doc" prints as "{import:a.doc}".
            return new java.lang.StringBuilder().append("{import:").append(filename).append("}").toString();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[]
            {
                36,
                104,
                98
            })]
        public override bool equals(object o)
        {
            // A non-ElementImportStart, null included, is unequal before any names are compared.
            if (!(o is net.obteren.document.element.ElementImportStart))
            {
                return false;
            }
            // Two import markers are equal when their file names are equal as strings; the base
            // Element state takes no part.
            return java.lang.String.instancehelper_equals(filename,
                ((net.obteren.document.element.ElementImportStart) o).filename);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(92)]
        public override int hashCode()
        {
            // The hash comes from the file name alone, matching equals, so elements with the same
            // name hash alike.
            return java.lang.String.instancehelper_hashCode(filename);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[]
            {
                46,
                105,
                116
            })]
        public ElementImportStart(net.obteren.document.atweb.ElementImportStartFields fields) : base(
            (net.obteren.document.atweb.ElementFields) fields)
        {
            net.obteren.document.element.ElementImportStart _ = this;
            // The name is taken only when the fields object has one; otherwise it stays at its
            // default.
            if (fields.filename != null)
            {
                filename = fields.filename;
            }
        }

        [
            System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining),
            IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Synthetic),
            System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never),
            IKVM.Attributes.LineNumberTable(21)]
        public virtual net.obteren.document.element.Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
        {
            // Forwards to duplicate and returns the copy, name included, as an Element.
            return duplicate(i1, i2);
        }

        [IKVM.Attributes.HideFromJava]
        protected ElementImportStart(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
    }

    /// <summary>
    /// Hyperlink element holding a target, a link type and an optional rId. It is built directly,
    /// copied, read from fields, or parsed from a field command by factory.
    /// </summary>
    [System.Serializable]
    public class ElementLink : net.obteren.document.element.Element
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[]
            {
                64,
                136,
                108,
                103
            })]
        public ElementLink(string url, int type)
        {
            net.obteren.document.element.ElementLink _ = this;
            // Surrounding whitespace is trimmed from the target, so " a.htm " and "a.htm" give
            // equal links.
            this.url = java.lang.String.instancehelper_trim(url);
            linkType = type;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[]
            {
                92,
                105,
                108,
                108,
                108
            })]
        public ElementLink(net.obteren.document.element.ElementLink src)
            : base((net.obteren.document.element.Element) src)
        {
            net.obteren.document.element.ElementLink _ = this;
            url = src.url;
            linkType = src.linkType;
            // The copy takes over target, type and rId as they are, with no trimming.
            rId = src.rId;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(176)]
        public virtual net.obteren.document.element.ElementLink duplicate(int copyProps, int copyBody)
        {
            // The copy keeps rId as well, although equals does not compare it.
            return new net.obteren.document.element.ElementLink(this);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[]
            {
                159,
                190,
                167,
                162,
                114,
                98,
                138,
                111,
                98,
                104,
                133,
                127,
                14,
                98,
                111,
                101,
                100,
                130,
                99,
                228,
                49,
                238,
                83,
                111,
                102,
                226,
                69,
                98,
                98,
                140,
                127,
                54,
                127,
                8,
                130,
                112,
                98,
                162,
                101,
                246,
                52,
                235,
                82,
                99,
                130
            })]
        public static net.obteren.document.element.ElementLink factory(string command)
        {
            // The command is split into tokens by ElementField.parseOptions; token 0 is the field
            // name and the rest are switches and arguments.
            string[] array = net.obteren.document.element.field.ElementField.parseOptions(command);
            string url = null;
            int type;

            // A HYPERLINK field starts out as type 0, and the \l switch turns it into type 1.
            if (java.lang.String.instancehelper_equals(array[0], "HYPERLINK"))
            {
                type = 0;
                for (int i1 = 1; i1 < array.Length; i1++)
                {
                    // Inside this loop \m, \n and \o are skipped without consuming an argument.
                    string option = array[i1];
                    if (java.lang.String.instancehelper_equals(option, "\\l"))
                    {
                        // \l switches to type 1 and takes the next token as the target, replacing
                        // any target found before. Given the tokens HYPERLINK, a.htm, \l, sec2,
                        // the target first becomes a.htm and then sec2, and the result has type 1.
                        type = 1;
                        i1++;
                        url = array[i1];
                    }
                    else if (java.lang.String.instancehelper_equals(option, "\\m") ||
                             java.lang.String.instancehelper_equals(option, "\\n") ||
                             java.lang.String.instancehelper_equals(option, "\\o"))
                    {
                    }
                    else if (java.lang.String.instancehelper_equals(option, "\\t"))
                    {
                        // \t reports through TRAP.trap and then skips its following token, so that
                        // argument is never read as a target.
                        net.obteren.env.TRAP.trap();
                        i1++;
                    }
                    else if (url == null)
                    {
                        // A bare token becomes the target only if none is set yet, so among
                        // several bare tokens the first one wins unless \l comes later.
                        url = option;
                    }
                }
            }
            else
            {
                // Any field name other than HYPERLINK or REF reaches _assert(false) and, if that
                // returns, gives no link.
                if (!java.lang.String.instancehelper_equals(array[0], "REF"))
                {
                    net.obteren.util.AssertException._assert(false);
                    return null;
                }
                // A REF field always has type 1.
                type = 1;
                for (int i1 = 1; i1 < array.Length; i1++)
                {
                    string option = array[i1];
                    // These switches are skipped without consuming a following token.
                    if (java.lang.String.instancehelper_equals(option, "\\d") ||
                        java.lang.String.instancehelper_equals(option, "\\f") ||
                        java.lang.String.instancehelper_equals(option, "\\n") ||
                        java.lang.String.instancehelper_equals(option, "\\p") ||
                        java.lang.String.instancehelper_equals(option, "\\r") ||
                        java.lang.String.instancehelper_equals(option, "\\t") ||
                        java.lang.String.instancehelper_equals(option, "\\w") ||
                        java.lang.String.instancehelper_equals(option, "\\h"))
                    {
                        continue;
                    }
                    // Every other token overwrites the target, so the last bare token wins; REF,
                    // bm1, \h, bm2 ends with bm2.
                    url = option;
                    // A target that contains a space is reported to TRAP.trap, and is still used.
                    net.obteren.env.TRAP.trap(java.lang.String.instancehelper_indexOf(option, ' ') != -1);
                }
            }
            // A command that names no target gives null, so callers must handle a null result as
            // well as a link.
            if (url == null)
            {
                return null;
            }
            // The target is trimmed again by the constructor.
            return new net.obteren.document.element.ElementLink(url, type);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[]
            {
                76,
                136,
                108,
                103,
                103
            })]
        public ElementLink(string url, string rId)
        {
            net.obteren.document.element.ElementLink _ = this;
            // This form always makes a type 0 link and keeps the rId, for example " x.htm " with
            // "rId5" gives target "x.htm", type 0, rId "rId5".
            this.url = java.lang.String.instancehelper_trim(url);
            this.rId = rId;
            linkType = 0;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[]
            {
                83,
                104
            })]
        private ElementLink()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[]
            {
                99,
                102,
                138,
                135,
                112,
                149
            })]
        public override bool equals(object o)
        {
            // The reference check gives the same object a quick true before the field comparisons
            // run.
            if (this == o)
            {
                return true;
            }
            if (!(o is net.obteren.document.element.ElementLink))
            {
                return false;
            }
            net.obteren.document.element.ElementLink elementLink = (net.obteren.document.element.ElementLink) o;
            // Links of different types never match, even with the same target.
            if (linkType != elementLink.linkType)
            {
                return false;
            }
            // The targets are compared as strings; rId and the base state take no part, so two
            // links that differ only in rId are equal.
            if (!java.lang.String.instancehelper_equals(url, elementLink.url))
            {
                return false;
            }
            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[]
            {
                112,
                108,
                108
            })]
        public override int hashCode()
        {
            // The hash combines the same two fields that equals compares, target first.
            int num = java.lang.String.instancehelper_hashCode(url);
            // For a target whose string hash is h and linkType 1, the result is 29*h + 1, so equal
            // links always hash alike.
            num = 29*num + linkType;
            return num;
        }

        public override int getType()
        {
            return 12;
        }

        public virtual string getUrl()
        {
            return url;
        }

        public virtual int getLinkType()
        {
            return linkType;
        }

        public virtual string get_rId()
        {
            return rId;
        }

        public virtual void set_rId(string rId)
        {
            // rId can be replaced after construction; equality and hashing do not change, since
            // neither uses it.
            this.rId = rId;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(229)]
        public override string toString()
        {
            // A link to "a.htm" prints as "{link:a.htm}", with neither the type nor the rId shown.
            return new java.lang.StringBuilder().append("{link:").append(url).append("}").toString();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[]
            {
                160,
                119,
                105,
                116,
                121,
                116
            })]
        public ElementLink(net.obteren.document.atweb.ElementLinkFields fields) : base((net.obteren.document.atweb.ElementFields) fields)
        {
            net.obteren.document.element.ElementLink _ = this;
            if (fields.url != null)
            {
                // A target taken from fields is stored as it is, without the trim the string
                // constructors apply.
                url = fields.url;
            }
            if (fields.linkType != null)
            {
                // Each entry is taken only when present; a null linkType leaves the type at its
                // default.
                linkType = fields.linkType.intValue();
            }
            if (fields.rId != null)
            {
                // A missing rId leaves the field at its default.
                rId = fields.rId;
            }
        }

        [
            System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining),
            IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Synthetic),
            System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never),
            IKVM.Attributes.LineNumberTable(25)]
        public virtual net.obteren.document.element.Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
        {
            // Forwards to duplicate and returns the copy, rId included, as an Element.
            return duplicate(i1, i2);
        }

        [IKVM.Attributes.HideFromJava]
        protected ElementLink(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
    }

    /// <summary>
    /// Marker element with no data of its own. All instances are equal and share one hash.
    /// </summary>
    [System.Serializable]
    public class ElementLinkEnd : net.obteren.document.element.Element
    {
        /// <summary>
        /// Accepts any Element as the source and copies only its base state.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[]
            {
                159,
                177,
                105
            })]
        public ElementLinkEnd(net.obteren.document.element.Element src) : base(src)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(47)]
        public virtual net.obteren.document.element.ElementLinkEnd duplicate(int copyProps, int copyBody)
        {
            // The copy is made through the constructor that takes a general Element.
            return new net.obteren.document.element.ElementLinkEnd((net.obteren.document.element.Element) this);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[]
            {
                159,
                168,
                104
            })]
        public ElementLinkEnd()
        {
        }

        [IKVM.Attributes.LineNumberTable(new byte[]
            {
                12,
                104,
                130
            })]
        public override bool equals(object obj)
        {
            // A non-ElementLinkEnd, null included, is unequal; any two instances are equal.
            if (!(obj is net.obteren.document.element.ElementLinkEnd))
            {
                return false;
            }
            return true;
        }

        public override int hashCode()
        {
            // The hash is constant, which matches equals treating all instances as equal.
            return 101;
        }

        public override int getType()
        {
            // Fixed type code for this marker; the link element itself returns 12.
            return 13;
        }

        public override string toString()
        {
            return "{link-end}";
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[]
            {
                49,
                105
            })]
        public ElementLinkEnd(net.obteren.document.atweb.ElementLinkEndFields fields) : base((net.obteren.document.atweb.ElementFields) fields)
        {
        }

        [
            System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining),
            IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Synthetic),
            System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never),
            IKVM.Attributes.LineNumberTable(21)]
        public virtual net.obteren.document.element.Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
        {
            // Forwards to duplicate and returns the copy as an Element.
            return duplicate(i1, i2);
        }

        [IKVM.Attributes.HideFromJava]
        protected ElementLinkEnd(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
    }
}
