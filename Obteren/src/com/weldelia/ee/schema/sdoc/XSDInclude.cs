/*
 * Handles an xs:include element. prepareAttributes requires schemaLocation and resolves it against
 * the base URI. It then reuses a document the compiler already holds for that system ID under the
 * including schema's target namespace, warns on a recursive include, or reads the document with
 * this element as referrer and marks it read. The resulting schema is kept in includedSchema for
 * getIncludedSchema. Location failures fall back to a SingleNamespaceSchema with namespace "".
 */
using System;
using IKVM.Attributes;
using com.weldelia.config;
using com.weldelia.ee.schema;
using net.sf.saxon.type;

namespace com.weldelia.ee.schema.sdoc
{
	/*
	* The XSDInclude class corresponds to an xs:include element in a schema document
	*/
	public class XSDInclude : AnnotationParent
	{
		/// <summary>
		/// Left null when schemaLocation is missing, when no source is resolved, or on a recursive
		/// include.
		/// </summary>
		private PreparedSchema includedSchema;

		[LineNumberTable(new byte[] { 159, 167, 104 })]
		public XSDInclude()
		{
		}

		/// <exception cref="T:net.sf.saxon.type.SchemaException"></exception>
		[LineNumberTable(new byte[] { 159, 178, 103, 119, 168, 134, 113, 99, 107, 161, 204, byte.MaxValue, 10, 70, 226, 59, 98, 104, 104, 123, 129, 103, 122, 100, 109, 225, 69, 111, 127, 17, 193, 109, 109, 110, 105, 104, 109, byte.MaxValue, 4, 78, 229, 51, 98, 105, 204, 127, 3, 63, 21, 133, 157, 127, 1, 232, 69 })]
		public override void prepareAttributes()
		{
			net.sf.saxon.om.AttributeMap attributes = this.attributes();
			this.allowAttributes(attributes, new string[2] { "id", "schemaLocation" });
			this.processId();
			string attributeValue = attributes.getValue("", "schemaLocation");
			if (attributeValue == null)
			{
				// A missing location is reported and nothing else is attempted.
				this.missingAttribute("schemaLocation");
				return;
			}
			SchemaCompiler schemaCompiler = this.getXSDSchema().getSchemaCompiler();
			javax.xml.transform.Source source;
			try
			{
				source = SchemaReader.getSource(this.getBaseURI(), attributeValue, schemaCompiler.getPipelineConfiguration(), null);
			}
			catch (SchemaException ex)
			{
				// The locator is set to this element so the reported error points at the include.
				// includedSchema then gets a non-null SingleNamespaceSchema for namespace "".
				ex.setLocator(this);
				this.error(ex);
				this.includedSchema = new SingleNamespaceSchema((EnterpriseConfiguration)this.getConfiguration(), "");
				return;
			}
			if (source != null)
			{
				// The lookup runs before the recursion test and is keyed by the including schema's
				// target namespace as well as the system ID.
				XSDSchema existingSchemaDocument = schemaCompiler.getExistingSchemaDocument(source.getSystemId(), this.getXSDSchema().getTargetNamespace());
				if (existingSchemaDocument != null)
				{
					this.includedSchema = existingSchemaDocument.getSchema();
					return;
				}
				if (schemaCompiler.isBeingRead(source.getSystemId()))
				{
					// A document still being read means the include chain loops back to it, so
					// only a warning is issued and includedSchema stays null.
					this.warning("Module " + source.getSystemId() + " includes itself recursively");
				}
				else
				{
					try
					{
						net.sf.saxon.@event.PipelineConfiguration pipelineConfiguration = this.getSchemaNodeFactory().getPipelineConfiguration();
						SchemaCompiler schemaCompiler2 = this.getSchemaNodeFactory().getSchemaCompiler();
						// This element is passed as referrer to the reader and set on the
						// resulting XSDSchema. markAsRead then records the document under its
						// system ID with the compiler.
						SchemaDocument schemaDocument = SchemaReader.read(source, schemaCompiler2, pipelineConfiguration, this);
						XSDSchema xSDSchema = schemaDocument.getXSDSchema();
						xSDSchema.setReferrer(this);
						this.includedSchema = xSDSchema.getSchema();
						schemaCompiler.markAsRead(source.getSystemId(), xSDSchema);
					}
					catch (SchemaException ex3)
					{
						Exception ex4 = ex3.getException();
						// Only an IOException cause is tolerated, with a warning and the fallback
						// schema. Any other failure is reported and rethrown.
						if (!(ex4 is java.io.IOException))
						{
							this.error("Failed to process included schema document " + attributeValue);
							throw;
						}
						this.warning("Included schema document " + attributeValue + " cannot be located: " + java.lang.Object.instancehelper_getClass(ex4).getName() + " (" + java.lang.Throwable.instancehelper_getMessage(ex4) + ")");
						this.includedSchema = new SingleNamespaceSchema((EnterpriseConfiguration)this.getConfiguration(), "");
					}
				}
			}
		}

		public virtual PreparedSchema getIncludedSchema()
		{
			return this.includedSchema;
		}
	}
}
