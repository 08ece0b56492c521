using System;
using net.sf.saxon;
using net.sf.saxon.@event;
using net.sf.saxon.om;
using net.sf.saxon.type;
using Location = net.sf.saxon.s9api.Location;


namespace com.weldelia.ee.validate{
	/// <summary>Abstract Receiver that ignores all input</summary>
	public abstract class AbstractReceiver
        : java.lang.Object
        , Receiver
        , javax.xml.transform.Result
    {
		private PipelineConfiguration pipe;

		private string systemId;
       
		/// <summary>
		/// Character data.
		/// </summary>
		public virtual void  characters(java.lang.CharSequence chars, Location locationId, int properties)
		{
		}
		
		/// <summary>
		/// End of the document.
		/// </summary>
		public virtual void  close()
		{
		}
		
		/// <summary>
		/// Notify a comment. Comments are only notified if they are outside the DTD.
		/// </summary>
		public virtual void  comment(java.lang.CharSequence content, Location locationId, int properties)
		{
		}
		
		/// <summary>
		/// End of the document.
		/// </summary>
		public virtual void  endDocument()
		{
		}
		
		/// <summary>
		/// Notify the end of an element.
		/// </summary>
		public virtual void  endElement()
		{
		}


        /// <summary>
        /// Get the Configuration
        /// </summary>
        /// <returns>the Configuration</returns>

        public virtual Configuration getConfiguration()
        {
            // Throws if called before setPipelineConfiguration, since pipe stays null until then.
            return pipe.getConfiguration();
        }

        /// <summary>
        /// Get the PipelineConfiguration
        /// </summary>
        /// <returns>the pipeline configuration used for this pipeline</returns>
        public virtual PipelineConfiguration getPipelineConfiguration()
        {
            return pipe;
        }
		
		/// <summary>
		/// Notify the start of the document.
		/// </summary>
		public virtual void  open()
		{
		}
		
		/// <summary>
		/// Notify a processing instruction
		/// </summary>
		public virtual void  processingInstruction(string name, java.lang.CharSequence data, Location locationId, int properties)
		{
		}
		
		/// <summary>
		/// Set the pipeline configuration
		/// </summary>
		public virtual void  setPipelineConfiguration(PipelineConfiguration config)
		{
			// Stored as given with no null check; getConfiguration depends on this having been set
			// first.
			this.pipe = config;
		}

		public virtual void setSystemId(string systemId)
		{
		    // Only recorded so getSystemId can return it; nothing else in this class reads it.
		    this.systemId = systemId;
		}

		/// <summary>
		/// Notify an unparsed entity URI.
		/// </summary>
		public virtual void  setUnparsedEntity(string name, string systemID, string publicID)
		{
		}


		/// <summary>
		/// Notify the start of the document.
		/// </summary>
		public virtual void  startDocument(int properties)
		{
		}
		
		/// <summary>
		/// Start of an element.
		/// </summary>
		public virtual void  startElement(NodeName nameCode, SchemaType typeCode, AttributeMap attributes,
                                          NamespaceMap namespaces, Location location, int properties)
		{
		}
		
		public virtual string getSystemId()
		{
			return this.systemId;
		}
		
		public virtual bool usesTypeAnnotations()
		{
			// Returning false tells the pipeline that type annotations passed to startElement are
			// not used here.
			return false;
		}

		public virtual void append(Item item, Location locationId, int copyNamespaces)
		{
			// Delegates to the Receiver interface's default implementation, which IKVM exposes as
			// a static helper because C# cannot inherit Java default methods.
			Receiver.__DefaultMethods.append(this, item, locationId, copyNamespaces);
		}
		
		public virtual void append(Item item)
		{
			Receiver.__DefaultMethods.append(this, item);
		}
		
		public virtual bool handlesAppend()
		{
			// Same delegation as append; a subclass that handles append itself should override
			// both together.
			return Receiver.__DefaultMethods.handlesAppend(this);
		}
    }
}
