/*
 * Holds a named model group: a qualified name plus the particles inherited from ModelGroup,
 * optionally linked to the group it redefines. Validation first requires some content. For a
 * redefinition it then wraps both groups in temporary complex types and checks that the new one is
 * subsumed by the old one. After that it runs the inherited checks and records the outcome in the
 * validation status. Cycle detection, serialization to a schema model element, and a one-argument
 * function view that answers property queries by name all work from the same name and particle
 * list.
 */
namespace com.weldelia.ee.schema {
#pragma warning disable 1591

	using Function = net.sf.saxon.om.Function;
	using StructuredQName = net.sf.saxon.om.StructuredQName;
	using CallableFunction = net.sf.saxon.functions.CallableFunction;
	using Callable = net.sf.saxon.expr.Callable;
	using SchemaComponent = net.sf.saxon.type.SchemaComponent;
	using ValidationStatus = net.sf.saxon.type.SchemaComponent.ValidationStatus;
	using XPathContext = net.sf.saxon.expr.XPathContext;
	using Sequence = net.sf.saxon.om.Sequence;
	using StringValue = net.sf.saxon.value.StringValue;
	using ObjectValue = net.sf.saxon.value.ObjectValue;
	using BuiltInAtomicType = net.sf.saxon.type.BuiltInAtomicType;
	using AnyURIValue = net.sf.saxon.value.AnyURIValue;
	using EmptySequence = net.sf.saxon.value.EmptySequence;
	using EnterpriseConfiguration = com.weldelia.config.EnterpriseConfiguration;
	using Err = net.sf.saxon.trans.Err;
	using AnyType = net.sf.saxon.type.AnyType;
	using Iterator = java.util.Iterator;
	using ArrayList = java.util.ArrayList;
	using Vector = java.util.Vector;
	using Stack = java.util.Stack;
	using StringBuilder = java.lang.StringBuilder;
	using Throws = IKVM.Attributes.ThrowsAttribute;

	public class ModelGroupDefinition : ModelGroup, SerializableSchemaComponent
	{
		/// <summary>
		/// Wraps a ComponentAccessor in a function of arity 1, so callers select a property by
		/// passing its name as the single argument.
		/// </summary>
		public override Function getComponentAsFunction()
		{
			ComponentAccessor accessor = new ComponentAccessor(this);
			return new CallableFunction(1, accessor, SchemaComponent.COMPONENT_FUNCTION_TYPE);
		}

		public virtual string getName()
		{
			return modelGroupName.getLocalPart();
		}

		public virtual string getTargetNamespace()
		{
			return modelGroupName.getURI();
		}

		/// <summary>
		/// A nested class cannot call base.getComponentAsFunction on another object, so
		/// ComponentAccessor reaches the inherited ModelGroup function view through this helper.
		/// </summary>
		internal static Function callSuperComponentAsFunction(ModelGroupDefinition modelGroupDefinition)
		{
			return modelGroupDefinition.superComponentAsFunction();
		}

		public ModelGroupDefinition(EnterpriseConfiguration config, javax.xml.transform.SourceLocator locator)
		{
			setLocator(locator);
			setConfiguration(config);
		}

		public virtual StructuredQName getModelGroupName()
		{
			return modelGroupName;
		}

		public virtual void setRedefinedModelGroupDefinition(ModelGroupDefinition otherRedefinedModelGroupDefinition)
		{
			redefinedModelGroupDefinition = otherRedefinedModelGroupDefinition;
		}

		/// <summary>
		/// Is true only when every particle can match nothing; an empty particle list also gives
		/// true, since the loop ends without finding a non-emptiable particle.
		/// </summary>
		[Throws(new string[] {"net.sf.saxon.type.MissingComponentException"})]
		override public bool isEmptiable()
		{
			Iterator iterator = getParticles().iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				Particle particle = (Particle)iterator.next();
				if (!particle.isEmptiable())
				{
					return false;
				}
			}
			return true;
		}

		public virtual void setModelGroupName(StructuredQName nameCode)
		{
			modelGroupName = nameCode;
		}

		/// <summary>
		/// Counts as pointless when the content model has zero or one entries; with two or more
		/// entries this returns false whatever the container is.
		/// </summary>
		public override bool isPointless(ModelGroup container)
		{
			bool b;
			if (!contentModel.isEmpty() && contentModel.size() != 1)
			{
				b = false;
			}
			else
			{
				b = true;
			}
			return b;
		}

		/// <summary>
		/// Finding this group already on the reference stack means it reaches itself. Otherwise the
		/// inherited check walks the content. For the cycle case the content model is replaced by
		/// an empty list before throwing, so the circular particles are no longer reachable from
		/// this group.
		/// </summary>
		[Throws(new string[] {"net.sf.saxon.type.SchemaException"})]
		override public void lookForCycles(Stack references, SchemaCompiler compiler)
		{
			if (!((Vector)references).contains(this))
			{
				base.lookForCycles(references, compiler);
				return;
			}
			string obj = new StringBuilder().append("The definition of group ").append(Err.wrap(java.lang.CharSequence.Cast(getModelGroupName().getDisplayName()))).append(" is circular").toString();
			contentModel = new ArrayList(20);
			throw new net.sf.saxon.type.SchemaException(obj, (net.sf.saxon.s9api.Location)this);
		}

		[Throws(new string[] {"net.sf.saxon.type.SchemaException"})]
		override public bool validate(SchemaCompiler compiler)
		{
			// Kept as an int and combined with &= so the inherited validation still runs, and
			// reports its own errors, after a failed redefinition check.
			int ok = 1;
			// Returns early when no validation is needed, so a group already validated or in
			// progress is not checked again.
			if (!isValidationNeeded())
			{
				return true;
			}
			setValidationStatus(ValidationStatus.VALIDATING);
			if (contentModel == null || contentModel.isEmpty())
			{
				string thisItem = "The group should contain 'all' or 'sequence' or 'choice'";
				compiler.error(thisItem, this);
				setValidationStatus(ValidationStatus.INVALID);
				return false;
			}
			// Each group is wrapped in a throwaway complex type that derives from anyType and
			// holds one particle pointing at the group. Subsumption between the two types then
			// decides whether the new group is a valid restriction; a non-null reason string means
			// it is not.
			if (redefinedModelGroupDefinition != null)
			{
				TypeReference baseRef = new TypeReference(net.sf.saxon.om.StandardNames.XS_ANY_TYPE, getConfiguration(), this);
				baseRef.setTarget(AnyType.getInstance());
				UserComplexType subtype = new UserComplexType(compiler.getConfiguration(), this);
				ModelGroupParticle subParticle = new ModelGroupParticle(compiler.getConfiguration(), null);
				subParticle.setTarget(this);
				subtype.setParticle(subParticle);
				subtype.setVariety(2);
				subtype.setBaseTypeReference(baseRef);
				subtype.validate(compiler);
				UserComplexType supertype = new UserComplexType(compiler.getConfiguration(), redefinedModelGroupDefinition);
				ModelGroupParticle superParticle = new ModelGroupParticle(compiler.getConfiguration(), null);
				superParticle.setTarget(redefinedModelGroupDefinition);
				supertype.setParticle(superParticle);
				supertype.setVariety(2);
				supertype.setBaseTypeReference(baseRef);
				supertype.validate(compiler);
				string reason = subtype.isSubsumedBy(supertype, compiler);
				if (reason != null)
				{
					compiler.error(new StringBuilder().append("Group ").append(getName()).append(" is not a valid restriction of the group that it redefines. ").append(reason)
						.toString(), this);
					ok = 0;
				}
			}
			ok &= (base.validate(compiler)?1:0);
			setValidationStatus((ok != 0) ? ValidationStatus.VALIDATED : ValidationStatus.INVALID);
			return ok != 0;
		}

		/// <summary>
		/// Two distinct objects count as the same group only when both the qualified name and the
		/// source location match.
		/// </summary>
		public virtual bool isSameGroup(ModelGroupDefinition other)
		{
			bool c;
			if (this == other)
			{
				c = true;
			}
			else
			{
				c = (getModelGroupName().equals(other.getModelGroupName()) && hasSameLocation(other));
			}
			return c;
		}

		[Throws(new string[] {"net.sf.saxon.trans.XPathException"})]
		override public void serialize(SchemaModelSerializer serializer)
		{
			// The id obtained here is the one that ModelGroupParticle.serializeParticle later
			// emits as its ref, linking references to this definition.
			string id = serializer.getId(this, true);
			serializer.startElement("modelGroupDefinition");
			serializer.emitAttribute("id", id);
			serializer.emitAttribute("name", getName());
			// The targetNamespace attribute is written only for a non-null, non-empty URI; a group
			// in no namespace carries just its name.
			if (getTargetNamespace() != null && !java.lang.String.instancehelper_isEmpty(getTargetNamespace()))
			{
				serializer.emitAttribute("targetNamespace", getTargetNamespace());
			}
			Iterator iterator = getParticles().iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				Particle particle = (Particle)iterator.next();
				particle.serializeParticle(serializer);
			}
			serializer.endElement();
		}

		public override string getCompositorName()
		{
			return "modelGroupDefinition";
		}

		internal Function superComponentAsFunction()
		{
			return base.getComponentAsFunction();
		}

		/// <summary>
		/// Answers property queries for one definition. An unrecognised property name yields the
		/// empty sequence rather than an error.
		/// </summary>
		internal class ComponentAccessor : java.lang.Object, Callable
		{
			internal ModelGroupDefinition definition;

			internal ComponentAccessor(ModelGroupDefinition definition)
			{
				this.definition = definition;
			}

			[Throws(new string[] {"net.sf.saxon.trans.XPathException"})]
			public virtual Sequence call(XPathContext context, Sequence[] arguments)
			{
				string property = arguments[0].head().getStringValue();
				switch (property)
				{
					case "class":
						return new StringValue(java.lang.CharSequence.Cast("Model Group Definition"));
					case "implementation":
						return new ObjectValue(definition);
					case "name":
						return new StringValue(java.lang.CharSequence.Cast(definition.getName()), BuiltInAtomicType.NCNAME);
					case "target namespace":
						return new AnyURIValue(java.lang.CharSequence.Cast(definition.getTargetNamespace()));
					// Returns the inherited ModelGroup function, so a query can go from the
					// definition to the properties of its content.
					case "model group":
						return ModelGroupDefinition.callSuperComponentAsFunction(definition);
					default:
						return EmptySequence.getInstance();
				}
			}
		}

		private StructuredQName modelGroupName;

		private ModelGroupDefinition redefinedModelGroupDefinition;
	}

#pragma warning restore 1591
}
