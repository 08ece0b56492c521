using System;

using com.weldelia.config;

using net.sf.saxon.om;
using net.sf.saxon.functions;
using net.sf.saxon.expr;
using net.sf.saxon.type;
using net.sf.saxon.value;
using net.sf.saxon.trans;
using javax.xml.transform;

namespace com.weldelia.ee.schema {
using net.sf.saxon;

 /// <summary>  Represents a Notation Declaration component
///  </summary>
	public class Notation:SchemaStructure, UserSchemaComponent, SerializableSchemaComponent {
		
        /// <summary>
        /// Null until setNotationSystemId is called; serialize and the "system identifier" property
        /// both treat null as absent rather than empty.
        /// </summary>
        private System.String notationSystemId = null;
        /// <summary>
        /// Must be set before getName, getTargetNamespace or isSameDeclaration are used, since each
        /// dereferences it without a null check.
        /// </summary>
        private StructuredQName notationName = null;
        private System.String notationPublicId = null;
		
		/// <summary> getComponentAsFunction - implements SchemaComponent interface</summary>
		/// <returns> A New Function that accesses certain properties of the Notation</returns>
		/// <throws>  XPathException if the function could not be created </throws>
		public virtual Function getComponentAsFunction()
		{
			Callable c = new NotationComponentFunction(this);

            // Arity 1: the function takes a single property-name argument and returns that
            // property's value.
            return new CallableFunction(1, c, SchemaComponent.COMPONENT_FUNCTION_TYPE);
		}
		
		/// <summary> getName from interface SchemaDeclaration, returns the local name of this schema
		/// declaration (to satisfy UserSchemaComponent)
		/// </summary>
		/// <returns> the local name of this schema declaration as a String
		/// </returns>
		public virtual System.String getName()
		{
			return notationName.getLocalPart();
		}
		
		/// <summary> getTargetNamespace, returns the namespace of the notation component.
		/// </summary>
		/// <returns> String  
		/// </returns>
		public virtual System.String getTargetNamespace()
		{
			return notationName.getURI();
		}
		
		/// <summary>exposed field notationSystemId </summary>
		public virtual System.String getNotationSystemId()
		{
			return notationSystemId;
		}

		/// <summary>exposed field notationPublicId</summary>
		public virtual System.String getNotationPublicId()
		{
			return notationPublicId;
		}
		
		/// <summary>exposed field notationName </summary>
		public virtual StructuredQName getNotationName()
		{
			return notationName;
		}

		public Notation(EnterpriseConfiguration config, SourceLocator locator):base() 
		{
			this.setConfiguration(config);
			this.setLocator(locator);
		}
		
		/// <summary> setNotationName
		/// 
		/// </summary>
		/// <param name="nameCode">StructuredName for the notation
		/// </param>
		public virtual void  setNotationName(StructuredQName nameCode)
		{
			notationName = nameCode;
		}
		
		/// <summary> setNotationSystemName </summary>
		/// <param name="systemId">The Notation system property
		/// 
		/// </param>
		public virtual void  setNotationSystemId(System.String systemId)
		{
			notationSystemId = systemId;
		}
		
		/// <summary> Sets the notation publicId</summary>
		/// <param name="publicId"> - publicId
		/// </param>
		public virtual void setNotationPublicId(System.String publicId)
		{
			notationPublicId = publicId;
		}
		public virtual bool validate(SchemaCompiler compiler)
		{
			return true;
		}
		
		public override bool fixup(SchemaCompiler compiler)
		{	
			setFixupStatus(SchemaComponent.ValidationStatus.FIXED_UP);
			return true;
		}
		
		/// <summary> Determines if two declarations are identical for the purposes of schema composition.
		/// 
		/// </summary>
		/// <param name="other">A notation declaration to compare against this notation declaration
		/// </param>
		/// <returns> True if the declarations are identical, false if they are not
		/// </returns>
		public virtual bool isSameDeclaration(Notation other)
		{
			// Reference identity short-circuits; otherwise both the name and the source location
			// must match, so the same name declared at two places counts as different
			// declarations.
			return this == other || (getNotationName().equals(other.getNotationName()) && hasSameLocation(other));
		}
		
		public override void  elaborate(SchemaCompiler compiler)
		{
		}
		
		/// <summary> Serializes the Schema Component Model to a representation Document or stream
        /// </summary>
		public virtual void  serialize(SchemaModelSerializer serializer)
		{
			System.String idvalue = serializer.getId(this, true);
			serializer.startElement("notation");
			serializer.emitAttribute("id", idvalue);
			serializer.emitAttribute("name", getName());
			// A null namespace and an empty namespace both omit the targetNamespace attribute, so
			// a no-namespace notation serializes without it.
			if (getTargetNamespace() != null)
			{
				if (!System.String.IsNullOrEmpty(getTargetNamespace()))
					serializer.emitAttribute("targetNamespace", getTargetNamespace());
			}
			// Public and system identifiers are optional; an absent one is left out rather than
			// written as an empty attribute.
			if (notationPublicId != null)
				serializer.emitAttribute("publicId", notationPublicId);

			if (notationSystemId != null)
				serializer.emitAttribute("systemId", notationSystemId);

			serializer.endElement();
		}

        internal class NotationComponentFunction : java.lang.Object, Callable
        {
            internal Notation __outer;

        internal NotationComponentFunction(Notation _outer)
            : base()
        {
            
            this.__outer = _outer;
        }

        public virtual Sequence call(XPathContext somec, Sequence[] someStr)
        {
            // Only the first item of the first argument is read; it is the property name.
            System.String scstr = someStr[0].head().getStringValue();

            System.String stringValue = scstr;
            switch (stringValue) {
            case "class":
				{
					java.lang.StringBuffer ssb = new java.lang.StringBuffer("Notation Declaration");
					return new StringValue(ssb);
				}
            case "implementation":
				return new ObjectValue(__outer);

            case "name":
				return new StringValue(__outer.getName(), BuiltInAtomicType.STRING);

            // A null namespace is passed straight into AnyURIValue here, unlike the identifiers
            // below, which map null to an empty sequence.
            case "target namespace":
				return new AnyURIValue(__outer.getTargetNamespace());

            case "system identifier":
				if(__outer.getNotationSystemId() == null) return EmptySequence.getInstance();

				return new AnyURIValue(__outer.getNotationSystemId());

            case "public identifier":
				if( __outer.getNotationPublicId() == null ) return EmptySequence.getInstance();

				return new AnyURIValue(__outer.getNotationPublicId());

            // Unknown property names yield an empty sequence instead of an error.
            default:
				return EmptySequence.getInstance();
            }
        }
    }
    }
}
