/*
 * Builds a chart element either from a picture through factory or as a copy of another chart. A
 * copy runs the base copy and then assign, which adds the populated flag. Both duplicate and the
 * hidden bridge method return such a full copy.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
namespace net.obteren.document.element
{
    [Serializable]
    public class ElementChart : ElementChartBase
    {
        public static void __clinit()
        {
        }
        /// <summary>
        /// The only way for outside code to build a chart from a picture, because that constructor
        /// is private.
        /// </summary>
        [LineNumberTable(41)]
        public static ElementChart factory(ElementPict src) => 
            new ElementChart(src);

        [LineNumberTable(new byte[] { 12, 0x67, 0x6c })]
        public virtual void assign(ElementChart src)
        {
            base.assign(src);
            this.populated = src.populated;
        }

        [LineNumberTable(new byte[] { 0x9f, 0xbf, 0x69 })]
        private ElementChart(ElementPict src) : base(src)
        {
        }

        [LineNumberTable(new byte[] { 0x9f, 0xab, 0x69, 0x69 })]
        public ElementChart(ElementChart src) : base(src)
        {
            // Copies populated on top of the base copy; assign is virtual, so a subclass override
            // runs here before that subclass's own constructor body.
            this.assign(src);
        }

        /// <summary>
        /// Both arguments are ignored, so the result is always a full copy.
        /// </summary>
        [LineNumberTable(0x36)]
        public virtual ElementChart duplicate(int copyProps, int copyBody) => 
            new ElementChart(this);

        public override int getType() => 
            0x20;

        /// <summary>
        /// A call made through the Element type lands here and still returns an ElementChart copy.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic), LineNumberTable(20), MethodImpl(MethodImplOptions.NoInlining)]
        public override Element __nc300ce21ddeb9bdf232e1829(int i1, int i2) => 
            this.duplicate(i1, i2);


        [HideFromJava]
        static ElementChart()
        {
            {
                // The base class initialisation runs before this class is first used.
                ElementChartBase.__clinit();
            }
        }

        [HideFromJava]
        protected ElementChart(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }

    }
}
