/*
 * Models a plain-text content control whose default text is taken from, and written back into, its
 * body. The constructor flattens the body into one string. setDefaultText keeps that string and
 * the body in step by rewriting the first text run and cutting off everything after it. The
 * format, maximum length, field type and text format accessors return fixed values rather than
 * reading the properties XML.
 */
using System;
using System.Runtime.Serialization;

namespace net.obteren.document.element.content_control
{
    [Serializable]
    [global::IKVM.Attributes.Implements(new string[] { "net.obteren.document.element.IElementFormText" })]
    public partial class ElementContentControlPlainText : net.obteren.document.element.content_control.ElementContentControlForm, net.obteren.document.element.IElementFormText, net.obteren.document.element.IElementForm
    {
        // The flattened body text, or the last value passed to setDefaultText.
        internal string text;
        // True if the control allows more than one line (w:text/@w:multiLine).
        internal bool multiLine;

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            159, 135, 162, 142, 107, 135, 115, 108, 104, 127, 
            18, 130, 104, 127, 9, 133, 101
        })]
        public ElementContentControlPlainText(int mode, bool multiLine, string sdtPr, string sdtEndPr, global::net.obteren.document.ListBody body) : base(mode, sdtPr, sdtEndPr, body)
        {
            // Text runs are joined and each ElementLine adds a newline, so runs "ab" and "cd" with
            // a line between them give "ab\ncd". Other element kinds add nothing.
            this.text = "";
            this.multiLine = multiLine;
            java.util.Iterator iterator = body.iterator();
            while (iterator.hasNext())
            {
                net.obteren.document.element.Element element = (net.obteren.document.element.Element)iterator.next();
                if (element is net.obteren.document.element.ElementText)
                {
                    this.text += ((net.obteren.document.element.ElementText)element).getText();
                }
                else if (element is net.obteren.document.element.ElementLine)
                {
                    this.text += '\n';
                }
            }
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            0, 106, 108, 108
        })]
        public ElementContentControlPlainText(net.obteren.document.element.content_control.ElementContentControlPlainText src, int copyBody) : base(src, copyBody)
        {

            // Copies the cached text and the multiLine flag. The body is handled by the base copy
            // constructor according to copyBody.
            this.text = src.text;
            this.multiLine = src.multiLine;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.LineNumberTable(64)]
        public virtual net.obteren.document.element.content_control.ElementContentControlPlainText duplicate(int copyProps, int copyBody)
        {
            // copyProps is not passed on.
            return new net.obteren.document.element.content_control.ElementContentControlPlainText(this, copyBody);
        }

        public virtual string getDefaultText()
        {
            return this.text;
        }

        public virtual bool isMultiLine()
        {
            return this.multiLine;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            39, 199, 98, 151, 108, 104, 98, 108, 105, 118, 
            110, 111, 98, 130, 99, 101, 255, 8, 69, 2, 
            97, 133
        })]
        public virtual void setDefaultText(string text)
        {
            // The field is set before the body is edited, so getDefaultText returns the new value
            // even if an exception interrupts the body update.
            this.text = text;
            try
            {

                bool textFound = false;
                // Elements before the first ElementText are kept. For a body [A, T, B, C] where T
                // is the first text run, T gets the new text and the tail is cut, giving [A, T].
                // The whole new string, newlines included, goes into that single run.
                java.util.ListIterator listIterator = this.body.listIterator();
                while (listIterator.hasNext())
                {
                    net.obteren.document.element.Element element = (net.obteren.document.element.Element)listIterator.next();
                    if (element is net.obteren.document.element.ElementText)
                    {
                        ((net.obteren.document.element.ElementText)element).setText(text);
                        // nextIndex() already points past the text run, so tailStart = index of the
                        // run + 1. Everything from there on is removed.
                        int tailStart = listIterator.nextIndex();
                        net.obteren.env.TRAP.trap((this.body.size() >= tailStart));
                        // Removing at the same index each time shortens the list until its size
                        // equals tailStart.
                        while (this.body.size() > tailStart)
                        {
                            this.body.remove(tailStart);
                        }
                        textFound = true;
                        break;
                    }
                }
                // A body with no text run gets one new ElementText at its end holding the full
                // text.
                if (!textFound)
                {
                    net.obteren.env.TRAP.trap();
                    this.body.add(new net.obteren.document.element.ElementText(text));
                }
            }
            catch (global::System.Exception ex)
            {
                // Exceptions mapped to java.lang.Exception are absorbed and the body is not
                // restored. Any other exception is rethrown.
                java.lang.Exception mapped = global::IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.Unused);
                if (mapped == null)
                {
                    throw;
                }
                net.obteren.env.TRAP.trap();
            }
        }

        // These accessors return fixed defaults: null format, maximum length 0, null field type
        // and text format 0.
        public virtual string getFormat()
        {
            return null;
        }

        public virtual int getMaxLength()
        {
            return 0;
        }

        public virtual string getFieldType()
        {
            return null;
        }

        public virtual int getTextFormat()
        {
            return 0;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic), global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never), global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            16
        })]
        public override net.obteren.document.element.Element __nc300ce21ddeb9bdf232e1829(int copyProps, int copyBody)
        {
            // Forwards to duplicate, so copies made through the Element type stay
            // ElementContentControlPlainText instances.
            return this.duplicate(copyProps, copyBody);
        }

        [global::IKVM.Attributes.HideFromJava]
        protected ElementContentControlPlainText(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
