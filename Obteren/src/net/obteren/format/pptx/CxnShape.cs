/*
 * A connector shape built on the text box, differing in the PresentationML tag it reports.
 */
using System;
using net.obteren.env;
using net.obteren.document;

namespace net.obteren.format.pptx
{
    [Serializable]
    public class CxnShape : TextBox
    {
        public CxnShape(CxnShape src)
            : base(src)
        {
            TRAP.trap();
        }

        public CxnShape()
        {
        }

        /// <summary>
        /// Copies through the copy constructor, so the copy keeps the CxnShape type.
        /// </summary>
        public override ShapeBase duplicate()
        {
            return new CxnShape(this);
        }


        protected internal override string getPresentationMLTag()
        {
            return "p:cxnSp";
        }
    }
}
