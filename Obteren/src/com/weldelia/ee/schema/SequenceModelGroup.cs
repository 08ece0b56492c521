namespace com.weldelia.ee.schema
{
    /// <summary>
    /// A sequence compositor: its particles must match in the order they appear in the content
    /// model.
    /// </summary>
    public class SequenceModelGroup : ModelGroup
	{
        public SequenceModelGroup()
		{
		}

        /// <summary>
        /// Ask whether the model group is emptiable, that is, whether an empty sequence matches this particle.
        /// </summary>
        /// <returns> true if the model group is emptiable, that is, if an empty sequence can match
        /// this model group component </returns>
        /// <exception cref="net.sf.saxon.type.MissingComponentException"></exception>
        public override bool isEmptiable()
		{
			// An empty content model skips this loop and is emptiable; one non-emptiable particle
			// makes the whole sequence non-emptiable.
			foreach (Particle p in contentModel)
			{
				if (!p.isEmptiable())
				{
					return false;
				}
			}
			return true;
		}

        /// <summary>
        /// Ask whether this component is "pointless". This feature of a model group exists for the sake of authoring tools,
        /// and does not affect validity. A model component (particle or model group) is pointless if it can be removed without
        /// changing the set, and the order, of element declarations that are matched.
        /// </summary>
        /// <param name="container">the model group that immediately contains this component</param>
        /// <returns>true if the component is pointless</returns>
        public override bool isPointless(ModelGroup container)
		{
			// With zero or one particle the ordering adds nothing, and a sequence nested directly
			// in a sequence flattens into its container without changing the matched order.
			return (contentModel.size() == 0 || contentModel.size() == 1 || container is SequenceModelGroup);
		}

        /// <exception cref="net.sf.saxon.type.SchemaException"></exception>
        public override bool validate(SchemaCompiler compiler)
		{
			// The all-group check runs before the base validation, so a sequence holding an all
			// group reports only this error and returns false.
			if (containsAll(false))
            {
                compiler.error("An <xs:sequence> model group must not contain an <xs:all> model group", this);
                return false;
            }
            else
			{
				return base.validate(compiler);
			}
		}

        public override string getCompositorName()
		{
			return "sequence";
		}
    }
}
