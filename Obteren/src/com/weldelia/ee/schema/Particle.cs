using System;

using net.sf.saxon.type;
using net.sf.saxon.om;
using net.sf.saxon.functions;
using net.sf.saxon.expr;
using net.sf.saxon.value;

using com.weldelia.ee.schema;
using net.sf.saxon.z;

namespace com.weldelia.ee.schema {
	/// <summary>
	/// <p>Particle class for representing particles
	/// 
	/// </p>
	/// <p>This class is one of a 'structure' of classes representing
	/// the body of schema components. These classes represent XSD element particles, which in a compiled schema
	/// contain references to the element declarations rather than the element declarations themselves.</p>
	/// 
	/// </summary>
	
	public abstract class Particle:SimpleComponentReference, UserSchemaComponent
	{
		/// <summary>
		/// Sentinel for maxOccurs="unbounded"; any negative maxOccurs is read as unbounded by the
		/// "max occurs" property.
		/// </summary>
		public const int UNBOUNDED = - 1;
		
		/// <summary>Upper bound on number of occurrences. </summary>
		private int maxOccurs;

		/// <summary>Lower bound on number of occurrences. </summary>
		private int minOccurs;  

		private bool vulnerable = false;

		/// <summary> isPointless returns whether group is redundant. A group is pointless if it is part of a sequence or
		/// choice group of a type that could be shown to be deterministic with the group removed. Such a
		/// group can just be dropped from the content model and have no effect.
		/// </summary>
		/// <param name=<b>mg</b>> The Model group object that is potentially pointless
		/// </param>
		/// <throws>  MissingComponentException if the component has not been fully elaborated </throws>
		public abstract bool isPointless(ModelGroup mg);

        /// <summary> isEmptiable returns whether the particle can derive an empty model.
        /// This is only used in post-validation checks, where we know that the components have all been fixed up. We
        /// don't be called otherwise
        /// </summary>
        /// <throws>  MissingComponentException if the component has not been fully elaborated </throws>
        public abstract bool isEmptiable();

        /// <summary>validate, methods in derived classes will validate the Particle object </summary>
        /// <param name=<b>name="sc"></b>> SchemaCompiler for schema components used ?? where
        /// </param>
        /// <throws>  SchemaException if the particle fails the validity tests </throws>
        public abstract bool validate(SchemaCompiler sc);

        /// <summary>getElementParticleType
        /// Get the type of the ith element particle in this and all nested particles
        /// </summary>
        /// <throws>  MissingComponentException if the component has not been fully elaborated </throws>
        public abstract SchemaType getElementParticleType(int i);

        /// <summary>getElementParticleCardinality
        /// Get the cardinality of the ith element particle in this and all nested particles
        /// </summary>
        /// <throws>  MissingComponentException if the component has not been fully elaborated </throws>
        public abstract int getElementParticleCardinality(int i);

        /// <summary>containsElementWildcard </summary>
        /// <returns> true if this particle is a wildcard containing particle or contains a wildcard containing
        /// nested particles.
        /// </returns>
        /// <throws>  MissingComponentException if the component has not been fully elaborated </throws>
        public abstract bool containsElementWildcard();

        /// <summary>gatherAllPermittedElements assembles all the element declarations that may appear in this
        /// content model, including element particles within nested model groups or model group
        /// definitions If a wildcard particle is present then all applicable elements in the
        /// schema will be included in the set
        /// </summary>
        /// <param name=<b>name="ihs"></b>>          The result set
        /// </param>
        /// <throws>  SchemaException if the component model is incorrect </throws>
        public abstract void gatherAllPermittedElements(IntHashSet ihs, bool defaultNamespace);

        public Particle() : base()
        {
            // Both bounds default to 1, the XSD default when minOccurs and maxOccurs are omitted.
            maxOccurs = 1;
            minOccurs = 1;
        }

        /// <summary>compile - creates the compiled schema for the particle </summary>
        /// <param name="sc">the schema compiler
        /// </param>
        /// <throws>  SchemaException if the compilation fails </throws>
        public abstract void  compile(SchemaCompiler sc);

        public abstract override bool fixup(SchemaCompiler sc);

        /// <summary>getTerm - returns the term of this particle </summary>
        /// <throws>  MissingComponentException if the component has not been fully elaborated </throws>
        public abstract Term getTerm();

        public int getMinOccurs()
        {
            return minOccurs;
        }

        public int getMaxOccurs()
        {
            return maxOccurs;
        }

        public void setVulnerable(bool vulnerable)
        {
            this.vulnerable = vulnerable;
        }

        /// <summary>Mark as vulnerable any sub-particles of this particle that reference a given element declaration.
        /// This method is overridden in ElementParticle and ModelGroupDefinition
        /// </summary>
        /// <throws>  MissingComponentException if the particle has not been fully form() 'ed </throws>
        public virtual void  markVulnerableSubParticles()
        {
        }

        /// <summary>serializeParticle - writes out the particle as a fragment of XML </summary>
        /// <param name=<b>name="serializer"></b>> - the document output destination
        /// </param>
        /// <throws>  XPathException if the serialization fails </throws>
        public abstract void  serializeParticle(SchemaModelSerializer serializer);

        /// <summary>setMaxOccurs </summary>
        /// <param name=<b>name="maxOccurs"></b>> - set the max occurs as an integer </param>
        public void  setMaxOccurs(int maxOccurs)
        {
            this.maxOccurs = maxOccurs;
        }

        /// <summary>setMinOccurs </summary>
        /// <param name=<b>name="minOccurs"></b>> - integer value for MinOccurs </param>
        public void  setMinOccurs(int minOccurs)
        {
            this.minOccurs = minOccurs;
        }

        /// <summary>isVulnerable </summary>
        /// <returns> true if vulnerable
        /// </returns>
        public bool isVulnerable()
        {
            return vulnerable;
        }

        public static int computeParticleCardinality(int minOccurs, int maxOccurs)
        {
            // Any upper bound above one, or unbounded, allows many: minOccurs 1 or more gives one-or-more,
            // while minOccurs 0 gives zero-or-more.
            if (maxOccurs == - 1 || maxOccurs > 1)
            {
                return minOccurs >= 1?StaticProperty.ALLOWS_ONE_OR_MORE:StaticProperty.ALLOWS_ZERO_OR_MORE;
            }
            else
            {
               // maxOccurs 1 gives exactly-one or zero-or-one depending on whether minOccurs is 0;
               // maxOccurs 0 returns 0, an empty cardinality mask.
               return (maxOccurs == 1?(minOccurs == 0?StaticProperty.ALLOWS_ZERO_OR_ONE:StaticProperty.EXACTLY_ONE):0);
            }
        }

        /// <summary>getComponentAsFunction - this method implements the method of the same name in the SchemaComponent
        /// interface, for use by XPath components of the schema module.
        /// The method returns a function that accepts a single parameter identifying one of
        /// the properties of a schema component, and returns the value of that property.
        /// 
        /// </summary>
        public virtual Function getComponentAsFunction()
        {
            Callable c = new ParticleComponentFunction(this);
            return new CallableFunction(1, c, SchemaComponent.COMPONENT_FUNCTION_TYPE);
        }
        internal class ParticleComponentFunction : java.lang.Object, Callable
        {
            internal Particle __outer;

        internal ParticleComponentFunction(Particle _outer)
            : base()
        {
            
            this.__outer = _outer;
        }

        public virtual Sequence call(XPathContext scc, Sequence[] stSeq)
        {
            string scstr = stSeq[0].head().getStringValue();

            string stringValue = scstr;
            switch (stringValue) {
            case "class":
				{
					java.lang.StringBuffer scbuf = new java.lang.StringBuffer("Particle");
					return new StringValue(scbuf);
				}
            case "implementation": 
                return new ObjectValue(__outer);

            case "min occurs": 
                return new Int64Value(__outer.getMinOccurs(), BuiltInAtomicType.INTEGER, false);

            case "max occurs": 
				// The unbounded sentinel is reported as the string "unbounded", so this property
				// returns either an integer or a string.
				if (__outer.getMaxOccurs() < 0)
				{
					java.lang.CharSequence st = (java.lang.CharSequence) "unbounded";
					return new StringValue(st);
				}
				else
					return new Int64Value(__outer.getMaxOccurs(), BuiltInAtomicType.INTEGER, false);

            case "term": 
                // The term's own function is returned, letting a query walk from a particle into
                // its element, group or wildcard properties.
                return ((SchemaComponent) __outer.getTerm()).getComponentAsFunction();

            default: 
				return EmptySequence.getInstance();
            }
        }
    }
    }
}
