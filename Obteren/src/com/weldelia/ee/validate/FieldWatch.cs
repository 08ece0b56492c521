/*
 * Watches the nodes selected by a field pattern during streamed validation. For each selected node
 * it builds a FieldChecker from the parent selector watch, the selection pattern, the shared
 * current-row array and this field's column. The checker gets this watch's pipeline configuration
 * and namespace resolver. A selected parent node returns its checker as the receiver for that
 * node's content. Any other item is reported to a checker as a selected attribute.
 */
namespace com.weldelia.ee.validate
{
	using FleetingNode = com.weldelia.ee.stream.om.FleetingNode;
	using FleetingParentNode = com.weldelia.ee.stream.om.FleetingParentNode;
	using PatternWatch = com.weldelia.ee.stream.watch.PatternWatch;
	using Receiver = net.sf.saxon.@event.Receiver;
	using Loc = net.sf.saxon.expr.parser.Loc;
	using Pattern = net.sf.saxon.pattern.Pattern;
	using Modifiers = IKVM.Attributes.Modifiers;
	using ModifiersAttribute = IKVM.Attributes.ModifiersAttribute;
	using ThrowsAttribute = IKVM.Attributes.ThrowsAttribute;
	using EditorBrowsableAttribute = System.ComponentModel.EditorBrowsableAttribute;
	using EditorBrowsableState = System.ComponentModel.EditorBrowsableState;
	
	using Item = net.sf.saxon.om.Item;
	using AtomicSequence = net.sf.saxon.om.AtomicSequence;
	using Location = net.sf.saxon.s9api.Location;
	

	public partial class FieldWatch : PatternWatch
	{
	    
		
		public FieldWatch(SelectorWatch parentWatch, Pattern selection, AtomicSequence[] currentRow, int column)
		{
			this.parentWatch = parentWatch;
			setSelection(selection);
			// The row array is stored by reference, so every checker made by this watch gets the
			// same array.
			this.currentRow = currentRow;
			this.column = column;
		}
		
		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		public virtual FieldChecker startSelectedParentNode(FleetingParentNode node, Location locationId)
		{
			// A new checker is made for each selected parent node. The checker is returned so that
			// it receives the events inside that node.
			FieldChecker checker = new FieldChecker(this.parentWatch, getSelection(), this.currentRow, this.column);
			checker.setPipelineConfiguration(getPipelineConfiguration());
			checker.setNamespaceResolver(getNamespaceResolver());
			return checker;
		}
		
		[Throws(new string[]
		        	{
		        		"net.sf.saxon.type.ValidationException"
		        	})]
		public override void  endSelectedParentNode(Location locationId)
		{
		}
		
		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		public override void  processItem(Item item)
		{
			FieldChecker checker = new FieldChecker(this.parentWatch, getSelection(), this.currentRow, this.column);
			checker.setPipelineConfiguration(getPipelineConfiguration());
			checker.setNamespaceResolver(getNamespaceResolver());
			// The item is cast to FleetingNode, so a non-node item throws InvalidCastException.
			// Loc.NONE is passed because no location is available here.
			checker.notifySelectedAttribute((FleetingNode) item, Loc.NONE);
		}
		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual Receiver __n0b0c9bc736a5f7f8fe6df1a4(FleetingParentNode fpn, Location l)
		{
			// This returns the FieldChecker typed as a Receiver.
			Receiver test = this.startSelectedParentNode(fpn, l);
			return test;
		}
	}
}
