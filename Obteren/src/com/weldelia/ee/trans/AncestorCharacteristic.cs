/*
 * A characteristic that tests whether the context item has a parent, or any ancestor, matching a
 * pattern. evaluate returns false when the context item is not a node. equals, hashCode and
 * toString all depend on the pattern together with the isParent flag. That lets a parent test and
 * an ancestor test on the same pattern be told apart.
 */
namespace com.weldelia.ee.trans
{
	using XPathContext = net.sf.saxon.expr.XPathContext;
	using Item = net.sf.saxon.om.Item;
	using NodeInfo = net.sf.saxon.om.NodeInfo;
	using Pattern = net.sf.saxon.pattern.Pattern;
	using Modifiers = IKVM.Attributes.Modifiers;
	using ModifiersAttribute = IKVM.Attributes.ModifiersAttribute;
	using ThrowsAttribute = IKVM.Attributes.ThrowsAttribute;
	using EditorBrowsableAttribute = System.ComponentModel.EditorBrowsableAttribute;
	using EditorBrowsableState = System.ComponentModel.EditorBrowsableState;
	

	public partial class AncestorCharacteristic : Characteristic
	{
	    
		
		public AncestorCharacteristic(Pattern pattern, bool isParent)
		{
			this.pattern = pattern;
			this.isParent = isParent;
		}
		
		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		public virtual java.lang.Boolean evaluate(XPathContext context)
		{
			Item node = context.getContextItem();
			if (!(node is NodeInfo))
			{
				// Atomic values and other non-node items have no parent, so they never match.
				return java.lang.Boolean.valueOf(false);
			}
			if (this.isParent)
			{
				// Only the immediate parent is tested; its own ancestors are not checked.
				return java.lang.Boolean.valueOf(this.pattern.matches(((NodeInfo) node).getParent(), context));
			}
			// Ancestor: the walk starts at the parent of the node and stops at the root, whose
			// parent is null.
			for (NodeInfo i = ((NodeInfo) node).getParent(); i != null; i = i.getParent())
			{
				if (this.pattern.matches(i, context))
				{
					return java.lang.Boolean.valueOf(true);
				}
			}
			return java.lang.Boolean.valueOf(false);
		}
		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual object __n7d2088e8d78f07ede44f49e4(XPathContext xpc)
		{
			java.lang.Boolean test = this.evaluate(xpc);
			return test;
		}
		
		public override int hashCode()
		{
			// The two constants make a parent test and an ancestor test on the same pattern hash
			// differently, since the pattern hash is XORed with 8484 for parent and 7373 for
			// ancestor.
			return this.pattern.hashCode() ^ (this.isParent ? 8484 : 7373);
		}
		
		public override bool equals(object obj)
		{
			if (!(obj is AncestorCharacteristic))
			{
				return false;
			}
			return this.pattern.isEqual(((AncestorCharacteristic) obj).pattern) && this.isParent == ((AncestorCharacteristic) obj).isParent;
		}
		
		public override string toString()
		{
			// For a pattern that prints as "p", this gives "p/" when isParent is true and "p//"
			// otherwise.
			return new System.Text.StringBuilder().Append(this.pattern).Append(this.isParent ? "/" : "//").ToString();
		}
	}
}
