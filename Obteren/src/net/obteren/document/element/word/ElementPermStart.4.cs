/*
 * Declares the opening ElementPerm element, which adds four properties on top of the base state:
 * colFirst, colLast, ed and edGrp, typed here from the xmlreport namespace. The location
 * constructor gives each a fresh default property. The copy constructor builds each from the
 * source's matching property, so the copy does not hold the source's property objects. duplicate
 * goes through the copy constructor, the four getters expose the held properties, and getType
 * reports a fixed integer code.
 */
using System;
using Serializable = System.SerializableAttribute;

namespace net.obteren.document.element.word
{
    [@Serializable]
    public class ElementPermStart : ElementPerm
    {

        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 175, 105, 113, 113, 113, 113 })]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ElementPermStart(ElementPermStart src) : base(src)
        {
            // Each property is rebuilt from its counterpart in src, so the new element and src
            // hold different property objects.
            colFirst = new net.obteren.xmlreport.IntProperty(src.colFirst);
            colLast = new net.obteren.xmlreport.IntProperty(src.colLast);
            ed = new net.obteren.xmlreport.StringProperty(src.ed);
            edGrp = new net.obteren.xmlreport.StringProperty(src.edGrp);
        }


        [global::IKVM.Attributes.LineNumberTable(49)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ElementPermStart duplicate(int copyProps, int copyBody)
        {
            // copyProps and copyBody do not change what is copied; all four properties are always
            // rebuilt.
            return new ElementPermStart(this);
        }


        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 163, 105, 107, 107, 107, 107 })]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ElementPermStart(int location) : base(location)
        {
            // Creating all four here means each getter returns a property object on any instance
            // made from a location.
            colFirst = new net.obteren.xmlreport.IntProperty();
            colLast = new net.obteren.xmlreport.IntProperty();
            ed = new net.obteren.xmlreport.StringProperty();
            edGrp = new net.obteren.xmlreport.StringProperty();
        }


        public override int getType()
        {
            return 53;
        }


        public virtual net.obteren.xmlreport.IntProperty getColFirst()
        {
            // Returns the held property object itself, not its value.
            return this.colFirst;
        }


        public virtual net.obteren.xmlreport.IntProperty getColLast()
        {
            return this.colLast;
        }


        public virtual net.obteren.xmlreport.StringProperty getEd()
        {
            return this.ed;
        }


        public virtual net.obteren.xmlreport.StringProperty getEdGrp()
        {
            return this.edGrp;
        }



        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Public)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        [global::IKVM.Attributes.LineNumberTable(9)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
        {
            return duplicate(i1, i2);
        }

        [global::IKVM.Attributes.HideFromJava]
        protected ElementPermStart(System.Runtime.Serialization.SerializationInfo p0, System.Runtime.Serialization.StreamingContext p1) : base(p0, p1)
        {
        }

    }
}
