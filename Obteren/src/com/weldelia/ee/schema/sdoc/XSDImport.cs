/*
 * Handles an xs:import element during schema compilation. prepareAttributes reads the namespace
 * and schemaLocation attributes and resolves a source. It then either reuses a document the schema
 * compiler already holds, skips the import based on the configuration's status for that namespace,
 * builds a built-in schema for the XML or XSI namespace, or reads the document with SchemaReader.
 * The result is kept in importedSchema for getImportedSchema. A successfully read and checked
 * schema replaces the configuration's registration for its namespace. getTargetNamespace reads the
 * namespace attribute on its own and gives "" when it is absent.
 */
using System;
using IKVM.Attributes;
using com.weldelia.config;
using com.weldelia.ee.schema;
using net.sf.saxon.type;

namespace com.weldelia.ee.schema.sdoc
{
	/*
	* The XSDImport class corresponds to an xs:import element in a schema document
	*/
	public class XSDImport : AnnotationParent
	{
		/// <summary>
		/// Stays null on every path of prepareAttributes that returns without assigning it, for
		/// example when neither attribute is present or the namespace status causes a skip.
		/// </summary>
		private PreparedSchema importedSchema;

		[LineNumberTable(new byte[] { 159, 173, 104 })]
		public XSDImport()
		{
		}

		/// <exception cref="T:net.sf.saxon.type.SchemaException"></exception>
		[LineNumberTable(new byte[] { 159, 184, 103, 127, 0, 168, 166, 145, 145, 134, 161, 136, 141, 137, 99, 166, 136, 99, 131, 133, 6, 251, 71, 226, 61, 98, 127, 7, 193, 111, 107, 161, 137, 117, 225, 69, 118, 100, 109, 129, 226, 71, 111, 108, 100, 124, 193, 2, 225, 71, 106, 168, 114, 118, 106, 99, 159, 7, 109, 157, 136, 129, 101, 97, 111, 103, 99, 159, 7, 109, 157, 136, 225, 69, 109, 105, 109, 135, 101, 109, 141, 225, 69, 102, 109, 109, 109, 97, 112, 145, 116, 105, 145, 189, 5, 98, 205, 109, 105, 135, 118, 105, 159, 1, 119, 98, 102, 141, 219, 2, 98, 237, 74, 109, 109, 127, 14, 105, 110, byte.MaxValue, 2, 77, 229, 52, 98, 105, 105, 127, 3, 63, 21, 167, 191, 7, 119, 98, 225, 69, 234, 70, 136, 100, 240, 70, 105, 112, 139, 161, 106, 107, 225, 69, 109 })]
		public override void prepareAttributes()
		{
			net.sf.saxon.om.AttributeMap attributes = this.attributes();
			this.allowAttributes(attributes, new string[3]
			{
				"id",
				"namespace",
				"schemaLocation"
			});
			this.processId();
			string attributeValue = attributes.getValue("", "schemaLocation");
			string attributeValue2 = attributes.getValue("", "namespace");
			// With neither attribute there is nothing to locate, so the import contributes nothing
			// and importedSchema stays unset.
			if (attributeValue == null && attributeValue2 == null)
			{
				return;
			}
			XSDSchema xSDSchema = this.getXSDSchema();
			EnterpriseConfiguration enterpriseConfiguration = (EnterpriseConfiguration)this.getConfiguration();
			SchemaCompiler schemaCompiler = xSDSchema.getSchemaCompiler();
			// An absent namespace attribute becomes "", so the later Equals comparisons and
			// namespace-keyed lookups need no null checks.
			if (attributeValue2 == null)
			{
				attributeValue2 = "";
			}
			string text = this.getBaseURI();
			javax.xml.transform.Source source = null;
			if (attributeValue != null)
			{
				try
				{
					// A resolution failure is reported as an error and ends processing of this
					// element.
					source = SchemaReader.getSource(text, attributeValue, schemaCompiler.getPipelineConfiguration(), attributeValue2);
				}
				catch (SchemaException ex)
				{
					this.error("xs:import failed: " + java.lang.Throwable.instancehelper_getMessage(ex));
					return;
				}
			}
			// This check runs before any lookup or read, so a self-namespace import is rejected
			// without loading anything.
			if (attributeValue2.Equals(xSDSchema.getTargetNamespace()))
			{
				this.error("The namespace attribute in the xs:import element cannot be the same as the targetNamespace of the containing schema");
				return;
			}
			if (source != null)
			{
				// If the resolved document is still being read, the import loops back on it, so
				// processing returns without reading it again.
				if (schemaCompiler.isBeingRead(source.getSystemId()))
				{
					return;
				}
				// A document already compiled under this system ID and namespace is reused instead
				// of being read a second time.
				XSDSchema existingSchemaDocument = schemaCompiler.getExistingSchemaDocument(source.getSystemId(), attributeValue2);
				if (existingSchemaDocument != null)
				{
					this.importedSchema = existingSchemaDocument.getSchema();
					return;
				}
			}
			else
			{
				try
				{
					// With no source, the location is made absolute against the base URI to look
					// for an already compiled document. A malformed URI is ignored and processing
					// continues.
					string uri = net.sf.saxon.functions.ResolveURI.makeAbsolute(attributeValue, text).toString();
					XSDSchema existingSchemaDocument2 = schemaCompiler.getExistingSchemaDocument(uri, attributeValue2);
					if (existingSchemaDocument2 != null)
					{
						this.importedSchema = existingSchemaDocument2.getSchema();
						return;
					}
				}
				catch (java.net.URISyntaxException)
				{
				}
			}
			// The namespace status decides whether to skip. Status 2 skips when there is no
			// source, or when the source is not being read and the amym feature is off. Status 4
			// always returns silently. Status 3 skips unless amym is on. Warnings are issued only
			// when schemaLocation is given, and the hint about the option is left out for the XML
			// namespace. Example: status 3, amym off, schemaLocation "a.xsd" warns "...already
			// available. To force..." and returns.
			int namespaceStatus = enterpriseConfiguration.getNamespaceStatus(attributeValue2);
			if (namespaceStatus == 2)
			{
				if (source == null || (!schemaCompiler.isBeingRead(source.getSystemId()) && !enterpriseConfiguration.getBooleanProperty(net.sf.saxon.lib.Feature.amym)))
				{
					if (attributeValue != null)
					{
						string text2 = "The schema document at " + attributeValue + " is not being read because schema components for this namespace are already being processed";
						if (!attributeValue2.Equals("http://www.w3.org/XML/1998/namespace"))
						{
							text2 = text2 + ". To force the schema document to be read, set --multipleSchemaImports:on";
						}
						this.warning(text2);
					}
					return;
				}
			}
			else
			{
				if (namespaceStatus == 4)
				{
					return;
				}
				if (namespaceStatus == 3 && !enterpriseConfiguration.getBooleanProperty(net.sf.saxon.lib.Feature.amym))
				{
					if (attributeValue != null)
					{
						string text3 = "The schema document at " + attributeValue + " is not being read because schema components for this namespace are already available";
						if (!attributeValue2.Equals("http://www.w3.org/XML/1998/namespace"))
						{
							text3 = text3 + ". To force the schema document to be read, set --multipleSchemaImports:on";
						}
						this.warning(text3);
					}
					return;
				}
			}
			// For the XML namespace with no location or one of the two standard locations, a
			// built-in schema is used instead of reading. It is not rebuilt when the status is 3.
			// Any other location falls through to a normal read.
			if (attributeValue2.Equals("http://www.w3.org/XML/1998/namespace"))
			{
				if (attributeValue == null || attributeValue.Equals("http://www.w3.org/2001/xml.xsd") || attributeValue.Equals("http://www.w3.org/2001/03/xml.xsd"))
				{
					if (namespaceStatus != 3)
					{
						this.importedSchema = XMLNamespaceSchema.buildSchema(enterpriseConfiguration);
						enterpriseConfiguration.addSchema(this.importedSchema);
					}
					return;
				}
			}
			// With no location, known namespaces get special handling. XSI builds and registers a
			// built-in schema. xpath-functions loads from resources only when no schema for it is
			// available yet. Any other namespace is passed to the pipeline's SchemaURIResolver.
			if (attributeValue == null)
			{
				if (attributeValue2.Equals("http://www.w3.org/2001/XMLSchema-instance"))
				{
					this.importedSchema = XSINamespaceSchema.buildSchema(enterpriseConfiguration);
					enterpriseConfiguration.addSchema(this.importedSchema);
					return;
				}
				if (attributeValue2.Equals("http://www.w3.org/2005/xpath-functions"))
				{
					if (!enterpriseConfiguration.isSchemaAvailable("http://www.w3.org/2005/xpath-functions"))
					{
						try
						{
							org.xml.sax.InputSource inputSource = new net.sf.saxon.lib.StandardEntityResolver(enterpriseConfiguration).resolveEntity(null, "http://www.w3.org/2005/xpath-functions.xsd");
							if (enterpriseConfiguration.isTiming())
							{
								enterpriseConfiguration.getLogger().info("Loading schema from resources for: http://www.w3.org/2005/xpath-functions");
							}
							source = new javax.xml.transform.sax.SAXSource(inputSource);
						}
						catch (org.xml.sax.SAXException ex2)
						{
							throw new SchemaException(ex2);
						}
					}
				}
				else
				{
					net.sf.saxon.@event.PipelineConfiguration pipelineConfiguration = this.getSchemaNodeFactory().getPipelineConfiguration();
					net.sf.saxon.lib.SchemaURIResolver schemaURIResolver = pipelineConfiguration.getSchemaURIResolver();
					if (schemaURIResolver != null)
					{
						try
						{
							// The resolver gets only the namespace and base URI, with no location
							// hints. A null or empty result gives a warning and an unregistered
							// SingleNamespaceSchema for the namespace.
							javax.xml.transform.Source[] array = schemaURIResolver.resolve(attributeValue2, this.getBaseURI(), new string[0]);
							if (array == null || array.Length == 0)
							{
								this.warning("Cannot locate a schema document for namespace " + attributeValue2);
								this.importedSchema = new SingleNamespaceSchema((EnterpriseConfiguration)this.getConfiguration(), attributeValue2);
								return;
							}
							if (array.Length > 1)
							{
								this.error("SchemaURIResolver returned more than one schema document");
							}
							else
							{
								source = array[0];
							}
						}
						catch (net.sf.saxon.trans.XPathException ex3)
						{
							throw new SchemaException(ex3);
						}
					}
				}
			}
			SchemaDocument schemaDocument;
			int errorCount;
			try
			{
				net.sf.saxon.@event.PipelineConfiguration pipelineConfiguration2 = this.getSchemaNodeFactory().getPipelineConfiguration();
				SchemaCompiler schemaCompiler2 = this.getSchemaNodeFactory().getSchemaCompiler();
				// The node factory's compiler and pipeline configuration are used. The imported
				// document's error count and compiled schema are captured for the checks that
				// follow.
				schemaDocument = SchemaReader.read(source, schemaCompiler2, pipelineConfiguration2, null);
				XSDSchema xSDSchema2 = schemaDocument.getXSDSchema();
				errorCount = schemaDocument.getXSDSchema().getErrorCount();
				this.importedSchema = xSDSchema2.getSchema();
			}
			catch (SchemaException ex4)
			{
				// An IOException cause means the document could not be fetched, which is only a
				// warning; any other failure is an error. Either way importedSchema becomes an
				// unregistered SingleNamespaceSchema for the namespace.
				Exception cause = ex4.getException();
				if (cause is java.io.IOException)
				{
					this.warning("Imported schema document " + attributeValue + " cannot be located: " + java.lang.Object.instancehelper_getClass(cause).getName() + " (" + java.lang.Throwable.instancehelper_getMessage(cause) + ")");
				}
				else
				{
					this.error("Failed to process imported schema document: " + java.lang.Throwable.instancehelper_getMessage(ex4));
				}
				this.importedSchema = new SingleNamespaceSchema((EnterpriseConfiguration)this.getConfiguration(), attributeValue2);
				return;
			}
			// The namespace's existing schema is replaced only once every check below passes; a
			// failed check leaves it registered.
			if (errorCount != 0)
			{
				// Errors inside the imported document abort this element by throwing rather than
				// being reported.
				throw new SchemaException("Imported schema is invalid");
			}
			// The read document's own targetNamespace must differ from the importing schema's and
			// must equal the namespace attribute after its "" default. Example: namespace="urn:a"
			// with a document declaring "urn:b" raises an error, and nothing is registered.
			string targetNamespace = schemaDocument.getTargetNamespace();
			if (xSDSchema.getTargetNamespace().Equals(targetNamespace))
			{
				this.error("The targetNamespace of the imported schema must not be the same as the targetNamespace of the importing schema");
				return;
			}
			if (!attributeValue2.Equals(targetNamespace))
			{
				this.error("The namespace attribute in xs:import differs from the targetNamespace of the imported schema");
				return;
			}
			enterpriseConfiguration.removeSchema(attributeValue2);
			enterpriseConfiguration.addSchema(this.importedSchema);
		}

		public virtual PreparedSchema getImportedSchema()
		{
			return this.importedSchema;
		}

		/// <summary>
		/// Reads the attribute on every call, independently of prepareAttributes, and gives "" when
		/// it is absent, matching the default used there.
		/// </summary>
		[LineNumberTable(new byte[] { 160, 172, 118, 99, 134 })]
		public virtual string getTargetNamespace()
		{
			string value = this.attributes().getValue("", "namespace");
			if (value != null)
			{
				return value;
			}
			return "";
		}
	}
}
