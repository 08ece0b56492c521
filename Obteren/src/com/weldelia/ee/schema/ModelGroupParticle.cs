/*
 * Represents a particle that refers to a model group by name. tryToResolve finds the target in the
 * prepared schema, then in the configuration's super schema; with dangling references allowed and
 * a non-fatal call, it substitutes an empty named group instead. Once resolved, most queries
 * (element types, cardinality, wildcards, permitted elements, compile, elaborate) delegate to the
 * target group, and the particle's own minOccurs and maxOccurs adjust the result where they
 * matter. Cycle checking and validation both resolve the reference first. A maxOccurs of -1 stands
 * for unbounded throughout.
 */
namespace com.weldelia.ee.schema {
#pragma warning disable 1591

	using ValidationStatus = net.sf.saxon.type.SchemaComponent.ValidationStatus;
	using StringBuilder = java.lang.StringBuilder;
	using MissingComponentExceptionImpl = net.sf.saxon.type.MissingComponentExceptionImpl;
	using Vector = java.util.Vector;
	using Stack = java.util.Stack;
	using List = java.util.List;
	using Throws = IKVM.Attributes.ThrowsAttribute;

	public class ModelGroupParticle : Particle
	{
		[Throws(new string[] {"net.sf.saxon.type.MissingComponentException"})]
		public virtual ModelGroup getGroup()
		{
			return (ModelGroup)getTarget();
		}

		[Throws(new string[] {"net.sf.saxon.type.SchemaException"})]
		override public void tryToResolve(SchemaCompiler compiler, bool fatal)
		{
			// The empty group substituted here has no particles, so it counts as emptiable.
			// Because the target is set, the particle then reports itself as resolved.
			int fatal2 = (fatal?1:0);
			if (target == null)
			{
				target = compiler.getPreparedSchema().getGroup(getTargetComponentName());
			}
			if (target == null)
			{
				target = compiler.getConfiguration().getSuperSchema().getGroup(getTargetComponentName());
			}
			if (target == null)
			{
				string label = getTargetComponentName().getEQName();
				if (compiler.isAllowDanglingReferences() && fatal2 == 0)
				{
					compiler.warning(new StringBuilder().append("Unknown model group ").append(label).append(" (substituting empty group)").toString(), this);
					ModelGroupDefinition groupDecl = new ModelGroupDefinition(getConfiguration(), this);
					groupDecl.setModelGroupName(getTargetComponentName());
					target = (net.sf.saxon.type.SchemaComponent)groupDecl;
					return;
				}
				string thisItem = new StringBuilder().append("Unknown model group ").append(label).toString();
				throw new net.sf.saxon.type.SchemaException(thisItem, (net.sf.saxon.s9api.Location)this);
			}
		}

		public override bool isResolved()
		{
			return target != null;
		}

		[Throws(new string[] {"net.sf.saxon.type.MissingComponentException"})]
		override public net.sf.saxon.type.SchemaComponent getTarget()
		{
			if (target == null)
			{
				throw new MissingComponentExceptionImpl((ComponentReference)this);
			}
			return target;
		}

		public ModelGroupParticle(com.weldelia.config.EnterpriseConfiguration config, javax.xml.transform.SourceLocator locator)
		{
			setLocator(locator);
			setConfiguration(config);
		}

		[Throws(new string[] {"net.sf.saxon.type.SchemaException", "net.sf.saxon.type.MissingComponentException"})]
		override public void lookForCycles(Stack references, SchemaCompiler compiler)
		{
			if (!((Vector)references).contains(this))
			{
				tryToResolve(compiler, false);
				if (isResolved())
				{
					((ModelGroup)getTarget()).lookForCycles(references, compiler);
				}
				return;
			}
			string obj = new StringBuilder().append("The definition of group ").append(net.sf.saxon.trans.Err.wrap(java.lang.CharSequence.Cast(getTargetComponentName().getDisplayName()))).append(" is circular").toString();
			throw new net.sf.saxon.type.SchemaException(obj);
		}

		public override int getSymbolSpace()
		{
			return 804;
		}

		/// <summary>
		/// Emptiable when the particle may occur zero times, or when the group itself can match
		/// nothing. For example, minOccurs 1 over a group whose only particle has minOccurs 0 is
		/// still emptiable.
		/// </summary>
		[Throws(new string[] {"net.sf.saxon.type.MissingComponentException"})]
		override public bool isEmptiable()
		{
			bool emptiable;
			if (getMinOccurs() == 0 || getGroup().isEmptiable())
			{
				emptiable = true;
			}
			else
			{
				emptiable = false;
			}
			return emptiable;
		}

		/// <summary>
		/// Checks the reference first and stops as INVALID if it does not resolve. Otherwise it
		/// runs a cycle search starting from a fresh, empty stack.
		/// </summary>
		[Throws(new string[] {"net.sf.saxon.type.SchemaException"})]
		override public bool fixup(SchemaCompiler compiler)
		{
			net.sf.saxon.type.SchemaComponent component = PreparedSchema.validateReference(this, compiler, false);
			if (component == null)
			{
				setFixupStatus(ValidationStatus.INVALID);
				return false;
			}
			lookForCycles(new java.util.Stack(), compiler);
			setFixupStatus(ValidationStatus.VALIDATED);
			return true;
		}

		/// <summary>
		/// Counts as pointless only when the particle occurs exactly once (min 1, max 1) and the
		/// target group is itself pointless.
		/// </summary>
		[Throws(new string[] {"net.sf.saxon.type.MissingComponentException"})]
		override public bool isPointless(ModelGroup container)
		{
			bool p;
			if (getMinOccurs() == 1 && getMaxOccurs() == 1 && ((ModelGroup)getTarget()).isPointless(container))
			{
				p = true;
			}
			else
			{
				p = false;
			}
			return p;
		}

		[Throws(new string[] {"net.sf.saxon.type.MissingComponentException"})]
		override public net.sf.saxon.type.SchemaType getElementParticleType(int elementName)
		{
			return getGroup().getElementParticleType(elementName);
		}

		/// <summary>
		/// The group's own cardinality for the element is multiplied by this particle's occurrence
		/// range. A repeated reference can therefore turn an element that occurs once inside the
		/// group into one that occurs many times.
		/// </summary>
		[Throws(new string[] {"net.sf.saxon.type.MissingComponentException"})]
		override public int getElementParticleCardinality(int elementName)
		{
			int groupCard = getGroup().getElementParticleCardinality(elementName);
			return net.sf.saxon.value.Cardinality.multiply((int)groupCard, Particle.computeParticleCardinality(getMinOccurs(), getMaxOccurs()));
		}

		[Throws(new string[] {"net.sf.saxon.type.MissingComponentException"})]
		override public bool containsElementWildcard()
		{
			return getGroup().containsElementWildcard();
		}

		[Throws(new string[] {"net.sf.saxon.type.SchemaException"})]
		override public void gatherAllPermittedElements(net.sf.saxon.z.IntHashSet result, bool ignoreWildcards)
		{
			int ignoreWildcards2 = (ignoreWildcards?1:0);
			getGroup().gatherAllPermittedElements(result, ignoreWildcards2 != 0);
		}

		[Throws(new string[] {"net.sf.saxon.type.MissingComponentException"})]
		override public void markVulnerableSubParticles()
		{
			// Passes true when the particle can repeat: maxOccurs above 1, or -1 for unbounded.
			getGroup().markVulnerableSubParticles((getMaxOccurs() > 1 || getMaxOccurs() == -1) ? true : false);
		}

		[Throws(new string[] {"net.sf.saxon.type.SchemaException"})]
		override public bool validate(SchemaCompiler compiler)
		{
			// A VALIDATED status returns true at once, and INVALID or VALIDATING return false.
			// This stops re-entry while the same particle is being checked further up the call
			// chain.
			ValidationStatus status = getValidationStatus();
			if (status == ValidationStatus.VALIDATED)
			{
				return true;
			}
			if (status == ValidationStatus.INVALID || status == ValidationStatus.VALIDATING)
			{
				return false;
			}
			ModelGroup ct = (ModelGroup)PreparedSchema.validateReference(this, compiler, false);
			if (isResolved())
			{
				int ok = (ct.validate(compiler)?1:0);
				if (ok != 0)
				{
					// Only repeated references are checked. The error is raised when the group's
					// first particle is itself a group reference whose term is an all group.
					if (getMaxOccurs() == -1 || getMaxOccurs() > 1)
					{
						List grps;
						if (!(grps = ct.getParticles()).isEmpty())
						{
							Particle p = (Particle)grps.get(0);
							if (p is ModelGroupParticle && p.getTerm() is AllModelGroup)
							{
								compiler.error("A group defined using <xs:all> cannot occur more than once", this);
								ok = 0;
							}
						}
					}
				}
				// Sub-particles are marked vulnerable for any repeating reference, including when
				// the check above has failed.
				if (getMaxOccurs() > 1 || getMaxOccurs() == -1)
				{
					ct.markVulnerableSubParticles(true);
				}
				return ok != 0;
			}
			setValidationStatus(ValidationStatus.INVALID);
			return false;
		}

		[Throws(new string[] {"net.sf.saxon.type.SchemaException"})]
		override public void compile(SchemaCompiler compiler)
		{
			((ModelGroup)getTarget()).compile(compiler);
		}

		[Throws(new string[] {"net.sf.saxon.type.MissingComponentException"})]
		override public Term getTerm()
		{
			return getGroup();
		}

		[Throws(new string[] {"net.sf.saxon.type.SchemaException"})]
		override public void elaborate(SchemaCompiler compiler)
		{
			((ModelGroup)getGroup()).elaborate(compiler);
		}

		[Throws(new string[] {"net.sf.saxon.trans.XPathException"})]
		override public void serializeParticle(SchemaModelSerializer serializer)
		{
			serializer.startElement("modelGroupParticle");
			serializer.emitAttribute("minOccurs", new StringBuilder().append("").append(getMinOccurs()).toString());
			serializer.emitAttribute("maxOccurs", (getMaxOccurs() >= 0) ? new StringBuilder().append("").append(getMaxOccurs()).toString() : "unbounded");
			// A named definition is written as a ref holding its serializer id, so it is
			// serialized once and shared. Any other group is written inline inside this element.
			if (getGroup() is ModelGroupDefinition)
			{
				serializer.emitAttribute("ref", serializer.getId(getGroup(), false));
			}
			else
			{
				getGroup().serialize(serializer);
			}
			serializer.endElement();
		}
	}

#pragma warning restore 1591
}
