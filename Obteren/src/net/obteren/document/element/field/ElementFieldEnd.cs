/*
 * Defines the end marker of a field. It stores the opening ElementField, hands it out through
 * getField and getStartElement, and reports the field-end type code. An instance can be built from
 * a direct field reference, by copying another end, or from a fields holder whose non-null field
 * replaces the default. Both duplicate and its bridge method produce a plain copy.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using IKVM.Runtime;
using global::java.io;
using global::java.lang;
using global::java.util;
using global::net.obteren;
using global::net.obteren.document;
using global::net.obteren.document.element;

namespace net.obteren.document.element.field
{
    [Serializable]
    public partial class ElementFieldEnd 
      : ElementPsuedoEnd
    {
        internal global::net.obteren.document.element.field.ElementField field;

        [LineNumberTable(new byte[] { 159, 173, 104, 103 }), MethodImpl(MethodImplOptions.NoInlining)]
        public ElementFieldEnd(ElementField field)
        {
            
            this.field = field;
        }

        [LineNumberTable(new byte[] { 159, 183, 105, 108 }), MethodImpl(MethodImplOptions.NoInlining)]
        public ElementFieldEnd(ElementFieldEnd src)
          : base(src)
        {
              
            // The copy shares src's field reference, so both ends point at one start element.
            field = src.field;
        }

        [HideFromJava]
        protected ElementFieldEnd(SerializationInfo info, StreamingContext context)
          : base(info, context)
        {
        }

        /// <summary>
        /// copyProps and copyBody are ignored, and every duplicate goes through the copy
        /// constructor.
        /// </summary>
        [LineNumberTable(54), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ElementFieldEnd duplicate(int copyProps, int copyBody)
        {
            return new ElementFieldEnd(this);
        }

        [LineNumberTable(new byte[] { 58, 105, 116 }), MethodImpl(MethodImplOptions.NoInlining)]
        public ElementFieldEnd(atweb.ElementFieldEndFields fields)
          : base(fields)
        {
              
            // When fields carries a null field, this.field stays null, because nothing else here
            // assigns it.
            if (fields.@field != null)
            {
                @field = fields.@field;
            }
        }
        
        /// <summary>
        /// Forwards to duplicate, so callers holding an Element get the same copy.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(22), Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic), EditorBrowsable(EditorBrowsableState.Never)]
        public override Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
        {
            return duplicate(i1, i2);
        }

        /// <summary>
        /// Two field ends compare equal even when they close different fields.
        /// </summary>
        [LineNumberTable(68)]
        public override bool equals(object obj)
        {
            return obj is ElementFieldEnd;
        }

        public virtual ElementField getField()
        {
            return field;
        }

        public override Element getStartElement()
        {
            return field;
        }

        public override int getType()
        {
            return TYPE_FIELD_END;
        }

        public override string toString()
        {
            return "ElementFieldEnd";
        }
    }
}
