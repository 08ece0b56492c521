/*
 * Binds DrawingML effect elements. Effect adds nothing to BaseFill, so an effect resolves its
 * colour through the same four colour slots. OuterShadow binds the outerShdw element's blur
 * radius, rotate flag, scale factors and skews to private fields that only XML binding fills and
 * only getters expose.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using javax.xml.bind.annotation;
using net.obteren.document.xml;
using Debug=System.Diagnostics.Debug;

namespace net.obteren.format.drawingml.color
{
	public class Effect : BaseFill
	{
	    [XmlRootElement(name = "outerShdw")]
	    public class OuterShadow : Effect
	    {
	        /// <summary>
	        /// With no name given, the attribute name is taken from the field, so this field and
	        /// rotWithShape must keep their spelling.
	        /// </summary>
	        [XmlAttribute]
	        private int blurRad;
	        
	        [XmlAttribute]
	        private bool rotWithShape;
	        
	        /// <summary>
	        /// An attribute absent from the XML leaves its field at the C# default, so its getter
	        /// returns 0, or false for the rotate flag.
	        /// </summary>
	        [XmlAttribute(name = "sx")]
	        private int horizontalScalingFactor;
	        
	        [XmlAttribute(name = "sy")]
	        private int verticalScalingFactor;
	        
	        [XmlAttribute(name = "kx")]
	        private int horizontalSkew;
	        
	        [XmlAttribute(name = "ky")]
	        private int verticalSkew;
	        
	        [LineNumberTable(9)]
	        public OuterShadow()
	        {
	        }

	        public virtual int getBlurRadius()
	        {
	            return this.blurRad;
	        }

	        public virtual bool isRotateWithShape()
	        {
	            return this.rotWithShape;
	        }

	        public virtual int getHorizontalScalingFactor()
	        {
	            return this.horizontalScalingFactor;
	        }

	        public virtual int getVerticalScalingFactor()
	        {
	            return this.verticalScalingFactor;
	        }

	        public virtual int getHorizontalSkew()
	        {
	            return this.horizontalSkew;
	        }

	        public virtual int getVerticalSkew()
	        {
	            return this.verticalSkew;
	        }
	    }
		
		[LineNumberTable(6)]
        public Effect()
        {
        }
	}
}
