/*
 * Defines a chart element that extends ElementChartBase with a populated flag. It can be built
 * from a picture element through factory, from a field record, from another chart, or from
 * serialized data. Copies pass through assign, which copies the base state and then the flag. As a
 * result, duplicate and the copy constructor produce charts that carry the source's populated
 * value.
 */
namespace net.obteren.document.element{
    using System;
    
    
    [Serializable()]
    public class ElementChart : net.obteren.document.element.ElementChartBase {
        
        [global::System.Runtime.CompilerServices.SpecialName]
        public static void __clinit() {
        }
        
        /// <summary>
        /// Base state is copied first through base.assign, and then the populated flag from src.
        /// </summary>
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
                20, 103, 108})]
        public virtual void assign(net.obteren.document.element.ElementChart src) {
            base.assign(src);
            this.populated = src.populated;
        }
        
        /// <summary>
        /// Kept private so that factory is the only way to build a chart from a picture element;
        /// populated is not set here.
        /// </summary>
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
                159, 191, 105})]
        private ElementChart(net.obteren.document.element.ElementPict a) : 
                base(a) {
        }
        
        /// <summary>
        /// base(src) already copies base state, and assign then runs base.assign again and copies
        /// populated.
        /// </summary>
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
                159, 171, 105, 105})]
        public ElementChart(net.obteren.document.element.ElementChart src) : 
                base(src) {
            this.assign(src);
        }
        
        /// <summary>
        /// Every copy is made with the copy constructor, so the new chart matches this one's base
        /// state and populated flag.
        /// </summary>
        [global::IKVM.Attributes.LineNumberTable(62)]
        public virtual net.obteren.document.element.ElementChart duplicate(int copyProps, int copyBody) {
            return new ElementChart(this);
        }
        
        [global::IKVM.Attributes.LineNumberTable(41)]
        public static net.obteren.document.element.ElementChart factory(net.obteren.document.element.ElementPict src) {
            return new ElementChart(src);
        }
        
        public override int getType() {
            return TYPE_CHART;
        }
        
        public override string queryableName() {
            return "charts";
        }
        
        /// <summary>
        /// The flag is unboxed from fields.populated with booleanValue.
        /// </summary>
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
                38, 105, 113})]
        public ElementChart(net.obteren.document.atweb.ElementChartFields fields) : 
                base(fields) {
            this.populated = fields.populated.booleanValue();
        }
        
        /// <summary>
        /// Forwards to duplicate, so a copy requested through the Element signature is still an
        /// ElementChart.
        /// </summary>
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Bridge)]
        [global::System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [global::IKVM.Attributes.LineNumberTable(20)]
        public override net.obteren.document.element.Element __nc300ce21ddeb9bdf232e1829(int i1, int i2) {
            return this.duplicate(i1, i2);
        }

        [global::IKVM.Attributes.HideFromJava]
        static ElementChart() {
            // Runs ElementChartBase.__clinit once, before this class is first used.
            net.obteren.document.element.ElementChartBase.__clinit();
        }

        /// <summary>
        /// Lets runtime serialization rebuild the object, since the class is marked Serializable.
        /// </summary>
        [global::IKVM.Attributes.HideFromJava]
        protected ElementChart(global::System.Runtime.Serialization.SerializationInfo a, global::System.Runtime.Serialization.StreamingContext b) : 
                base(a, b) {
        }
    }
}
