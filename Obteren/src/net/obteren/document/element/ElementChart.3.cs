/*
 * Defines the chart element of a document, which can be built from a picture element, from a field
 * set, from another chart or by deserialization, and which adds a populated flag to its chart base
 * state. Copying goes through the copy constructor, which calls assign so the base state and the
 * flag are both taken from the source.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using net.obteren.document.atweb;

namespace net.obteren.document.element
{
    [Serializable]
    public class ElementChart : ElementChartBase
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public static void __clinit()
        {
        }

        /// <summary>
        /// Copies the base chart state first, then the populated flag from src.
        /// </summary>
        [LineNumberTable(new byte[] {39, 103, 108})]
        public virtual void assign(ElementChart src)
        {
            base.assign(src);
            populated = src.populated;
        }

        [LineNumberTable(new byte[] {18, 105})]
        private ElementChart(ElementPict a)
            : base(a)
        {
        }

        [LineNumberTable(new byte[] {159, 190, 105, 105})]
        public ElementChart(ElementChart src)
            : base((ElementChartBase)src)
        {
            assign(src);
        }

        /// <summary>
        /// Returns a new chart made by the copy constructor from this instance.
        /// </summary>
        [LineNumberTable(81)]
        public virtual ElementChart duplicate(int copyProps, int copyBody)
        {
            return new ElementChart(this);
        }

        /// <summary>
        /// Wraps a picture element as a chart through the private constructor.
        /// </summary>
        [LineNumberTable(60)]
        public static ElementChart factory(ElementPict src)
        {
            return new ElementChart(src);
        }

        /// <summary>
        /// The fixed type code 32 identifies this element kind.
        /// </summary>
        public override int getType()
        {
            return 32;
        }

        public override string queryableName()
        {
            return "charts";
        }

        [LineNumberTable(new byte[] {57, 105, 113})]
        public ElementChart(ElementChartFields fields)
            : base(fields)
        {
            // The populated field is unboxed with booleanValue, so it must be set before this
            // constructor runs.
            populated = fields.populated.booleanValue();
        }

        /// <summary>
        /// Forwards both arguments to duplicate, so a caller holding an Element gets a chart copy.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Modifiers(Modifiers.Public | Modifiers.Synthetic | Modifiers.Bridge)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [LineNumberTable(39)]
        public override Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
        {
            return duplicate(i1, i2);
        }

        [HideFromJava]
        static ElementChart()
        {
            __clinit();
        }

        [HideFromJava]
        protected ElementChart(SerializationInfo a, StreamingContext b)
            : base(a, b)
        {
        }
    }
}
