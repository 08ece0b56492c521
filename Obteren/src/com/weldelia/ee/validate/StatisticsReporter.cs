namespace com.weldelia.ee.validate
{
	using SchemaType = net.sf.saxon.type.SchemaType;
	using ValidationStatisticsRecipient = net.sf.saxon.lib.ValidationStatisticsRecipient;
	using StructuredQName = net.sf.saxon.om.StructuredQName;
	using SchemaComponent = net.sf.saxon.type.SchemaComponent;
	using SaplingDocument = net.sf.saxon.sapling.SaplingDocument;
	using SaplingElement = net.sf.saxon.sapling.SaplingElement;
	using Saplings = net.sf.saxon.sapling.Saplings;
	using Destination = net.sf.saxon.s9api.Destination;
	using Processor = net.sf.saxon.s9api.Processor;
	using SaxonApiException = net.sf.saxon.s9api.SaxonApiException;
	using ElementDecl = com.weldelia.ee.schema.ElementDecl;


	/// <summary>
	/// Writes component usage counts as a schemaCoverage document, with one component element for
	/// each schema type or element declaration.
	/// </summary>
	public class StatisticsReporter : ValidationStatisticsRecipient
	{

		private net.sf.saxon.s9api.Processor processor = null;
		private net.sf.saxon.s9api.Destination destination = null;

		public StatisticsReporter()
		{
		}

		public virtual void setReceiver(net.sf.saxon.s9api.Processor processor, net.sf.saxon.s9api.Destination destination)
		{
			this.processor = processor;
			this.destination = destination;
		}

		/// <summary>
		/// Notifies the statistics object of the recorded usage statistics.
		/// </summary>
		/// <param name="statistics"> a collection of usage statistics; for each component, the number of times
		/// a validation will take place against that component (or would have taken place in the case of components
		/// that are bypassed). Each key in the map is either a SchemaType or an ElementDecl. The value is an
		/// Integer, counting the number of times the component occurs in a document. </param>
		/// <exception cref="SaxonApiException"> if output of the collected statistics fails </exception>
		public virtual void notifyValidationStatistics(java.util.Map statistics)
		{
			// Both processor and destination must be set through setReceiver before any statistics
			// can be reported.
			if (processor == null)
			{
				throw new java.lang.IllegalStateException("No destination has been set");
			}
			SaplingElement root = Saplings.elem("schemaCoverage");
			java.util.Iterator entries = statistics.entrySet().iterator();
			while (entries.hasNext())
			{
				java.util.Map.Entry entry = (java.util.Map.Entry) entries.next();
				SchemaComponent component = (SchemaComponent) entry.getKey();
				int count = ((java.lang.Integer) entry.getValue()).intValue();
				string type = null;
				string ns = null;
				string name = null;
				// A component that is neither a type nor an element declaration still produces an
				// entry, with null kind, namespace and name.
				if (component is SchemaType)
				{
					type = ((SchemaType) component).isComplexType() ? "complexType" : "simpleType";
					ns = ((SchemaType) component).getTargetNamespace();
					name = ((SchemaType) component).getName();
				}
				else if (component is ElementDecl)
				{
					type = "element";
					ns = ((ElementDecl) component).getTargetNamespace();
					name = ((ElementDecl) component).getName();
				}
				// Sapling nodes cannot be changed, so withChild returns a new element and root has
				// to be reassigned each time round the loop.
				root = root.withChild(Saplings.elem("component").withAttr("kind", type).withAttr("namespace", ns).withAttr("name", name).withAttr("count", "" + count));
			}
			SaplingDocument doc = Saplings.doc().withChild(root);
			// The document is written in a single call only after every entry has been added, so
			// an empty map produces an empty schemaCoverage element.
			doc.send(processor, destination);
		}
	}

}
