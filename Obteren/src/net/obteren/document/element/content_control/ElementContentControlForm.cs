/*
 * Gives the form-style controls a shared type that only passes construction on to
 * ElementContentControl. One constructor builds a control from sdtPr, sdtEndPr and a body, and the
 * other copies an existing control. Copies are made through the bridge method, which calls
 * duplicate. Each subclass's duplicate hides this one rather than overriding it, so the subclasses
 * shown also override the bridge to keep their own type in a copy.
 */
using System;
using System.Runtime.Serialization;

namespace net.obteren.document.element.content_control
{
    /// <summary>
    /// Common base of the form-style content controls (combo box, drop-down list, plain text). It
    /// adds no state of its own over the content control.
    /// </summary>
    [Serializable]
    [global::IKVM.Attributes.Implements(new string[] { "net.obteren.document.element.IElementForm" })]
    public class ElementContentControlForm : net.obteren.document.element.content_control.ElementContentControl, net.obteren.document.element.IElementForm
    {
        // src may be any content control, not only a form one; copyBody is handed to the base
        // unchanged.
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            159, 166, 106
        })]
        public ElementContentControlForm(net.obteren.document.element.content_control.ElementContentControl src, int copyBody) : base(src, copyBody)
        {
        }

        // copyProps is ignored; only copyBody goes to the copy constructor.
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.LineNumberTable(36)]
        public virtual net.obteren.document.element.content_control.ElementContentControlForm duplicate(int copyProps, int copyBody)
        {
            // Called through a Form-typed reference on a subclass instance, this still builds a
            // plain ElementContentControlForm, because the subclass duplicate methods hide it.
            return new net.obteren.document.element.content_control.ElementContentControlForm(this, copyBody);
        }

        // Adds nothing to the base constructor; the subclasses read their own choices or text
        // after it returns.
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            159, 162, 109
        })]
        public ElementContentControlForm(int mode, string sdtPr, string sdtEndPr, net.obteren.document.ListBody body) : base(mode, sdtPr, sdtEndPr, body)
        {
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic), global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never), global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            9
        })]
        public override net.obteren.document.element.Element __nc300ce21ddeb9bdf232e1829(int copyProps, int copyBody)
        {
            // The generic Element copy call lands here and returns what duplicate builds.
            return this.duplicate(copyProps, copyBody);
        }

        // Used by .NET serialization; there is nothing to restore beyond what the base restores.
        [global::IKVM.Attributes.HideFromJava]
        protected ElementContentControlForm(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
