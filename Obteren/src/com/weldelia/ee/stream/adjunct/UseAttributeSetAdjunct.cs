/*
 * Computes the streamability of an attribute-set use: if the target set is not declared
 * streamable, a reason is recorded when a list is supplied and absorbing consumption is returned;
 * otherwise the inherited rules decide.
 */
using System;
using com.weldelia.ee.trans;
using net.sf.saxon.expr.instruct;

namespace com.weldelia.ee.stream.adjunct
{
	public class UseAttributeSetAdjunct : StreamingAdjunct
	{
		public UseAttributeSetAdjunct()
		{
		}
		
		public override PostureAndSweep computeStreamability(ContextItemStaticInfoEE contextInfo, java.util.List reasons)
		{
			UseAttributeSet expression = (UseAttributeSet)this.getExpression();
			if (!expression.isDeclaredStreamable())
			{
				if (reasons != null)
				{
					string message = "Attribute set " + expression.getTargetAttributeSetName().getDisplayName() + " is not declared streamable";
					reasons.@add(message);
				}
				return PostureAndSweep.ABSORBING_CONSUMPTION;
			}
			return base.computeStreamability(contextInfo, reasons);
		}
	}
}
