/*
 * Describes a template: its type, the sorted names of its variables, datasources and guids, its
 * tag lists, and whatever can be read from its compressed autotag block. The constructor does all
 * the work. It copies the three maps' values into sorted arrays and turns the tag lists into
 * arrays. Then, if autotagData has the expected header, it decodes and inflates that data into XML
 * and reads the batch expression, datasource profiles and template variables from it. Failures
 * while reading the autotag block are caught and leave those fields empty or null, and the getters
 * only hand back what the constructor stored.
 */
using System;
using System.Runtime.CompilerServices;

using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;

using net.obteren;

using java.lang;
using java.util;
using java.util.zip;
using net.obteren.env;
using net.obteren.env.xml;
using net.obteren.tags;
using net.obteren.util;
using org.w3c.dom;
#pragma warning disable 1591

namespace net.obteren.xmlreport {

	
	public class TemplateInfo : java.lang.Object {
		private int templateType;
		private string[] vars;
		private string[] datasources;
		private string[] guids;
		/// <summary>
		/// The raw text as passed in; it is kept even when it cannot be parsed.
		/// </summary>
		private string autotagData;
		/// <summary>
		/// The trimmed text between '&lt;' and ':' of the header. It is null when the header is
		/// absent or parsing fails.
		/// </summary>
		private string autotagVersion;
		/// <summary>
		/// The inflated XML. It is null when there is no block or parsing fails.
		/// </summary>
		private string autotagXml;
		/// <summary>
		/// The value of the root element's root-path attribute, or null.
		/// </summary>
		private string rootPath;
		/// <summary>
		/// Always three arrays, built by formatTags.
		/// </summary>
		private BaseTag[][] tags;

		[Signature("Ljava/util/ArrayList<Lnet/windward/xmlreport/TemplateInfo$DataSourceProfile;>;")]
		private ArrayList profiles;

		[Signature("Ljava/util/ArrayList<Lnet/windward/xmlreport/TemplateVariable;>;")]
		private ArrayList templateVariables;
		/// <summary>
		/// The text of /bear/batch, or null if that node is absent.
		/// </summary>
		private string batchForEach;
		private static Logger log;
		
		[System.Runtime.CompilerServices.SpecialName]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void __clinit() {
		}

		[Signature("()Ljava/util/List<Lnet/windward/xmlreport/TemplateInfo$DataSourceProfile;>;")]
		public virtual List getDatasourceProfiles() {
			return profiles;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(ILjava/util/Map;Ljava/util/Map;Ljava/util/Map;Ljava/lang/String;Ljava/util/List<Ljava/util/List<Lnet/windward/tags/BaseTag;>;>;)V")]
		[LineNumberTable(new byte[] { 15, 136, 103, 104, 108, 110, 107, 139, 113, 98, 116, 121, 139, 113, 98, 116, 
			121, 139, 114, 98, 117, 121, 203, 109, 193, 106, 107, 127, 9, 101, 117, 179, 
			118, 103, 109, 106, 106, 135, 141, 151, 115, 255, 14, 69, 226, 60, 97, 101, 
			114, 193, 110, 223, 8, 2, 98, 145 })]
		internal TemplateInfo(int templateType, Map templates, Map variables, Map podguids, string autotagData, List tags) {
			this.templateType = templateType;
			this.autotagData = autotagData;
			// This runs first and outside any try, so a tags list with fewer than three entries
			// makes the whole constructor throw.
			this.tags = this.formatTags(tags);
			// Both lists start empty, so their getters still work when the early returns below
			// skip parsing.
			ArrayList arrayList = new ArrayList();
			profiles = arrayList;
			ArrayList arrayList1 = new ArrayList();
			templateVariables = arrayList1;
			// Only the map values are kept: keys are dropped and duplicate values stay as separate
			// entries. Each value must be a string, and a null value would make Arrays.sort throw.
			this.vars = new string[variables.size()];
			int index = 0;
			Iterator iterator = variables.values().iterator();
			while (iterator.hasNext()) {
				vars[index++] = (string)iterator.next();
			}
			Arrays.sort(vars);
			this.datasources = new string[templates.size()];
			index = 0;
			iterator = templates.values().iterator();
			while (iterator.hasNext()) {
				datasources[index++] = (string)iterator.next();
			}
			Arrays.sort(datasources);
			this.guids = new string[podguids.size()];
			index = 0;
			iterator = podguids.values().iterator();
			while (iterator.hasNext()) {
				guids[index++] = (string)iterator.next();
			}
			Arrays.sort(guids);
			// With no autotag block, construction stops here; version, XML, root path and batch
			// all stay null.
			if (autotagData == null || java.lang.String.instancehelper_length(autotagData) == 0) {
				return;
			}
			TinyDocument tinyDocument;
			try {
				int endIndex = java.lang.String.instancehelper_indexOf(autotagData, 62);
				int colonIndex = java.lang.String.instancehelper_indexOf(autotagData, 58);
				// The expected form is '<' version ':' length '>' followed by Base64 text. For
				// example, "<7:1234>abc" gives colonIndex 2 and endIndex 7, so the version is "7"
				// and the inflated length is 1234. A ':' past index 25, or a '>' more than 22
				// characters after it, makes the data be ignored.
				if (java.lang.String.instancehelper_charAt(autotagData, 0) == '<' && endIndex != -1 && colonIndex <= 25 && endIndex <= colonIndex + 22 && colonIndex != -1 && colonIndex <= endIndex) {
					autotagVersion = java.lang.String.instancehelper_trim(java.lang.String.instancehelper_substring(autotagData, 1, colonIndex));
					// The declared length sizes the output buffer. If this text is not a number,
					// parseLong throws and the catch below handles it.
					long inflatedLength = Long.parseLong(java.lang.String.instancehelper_substring(autotagData, colonIndex + 1, endIndex));
					byte[] compressed = Base64Encoder.decode(java.lang.String.instancehelper_getBytes(java.lang.String.instancehelper_substring(autotagData, endIndex + 1)));
					Inflater inflater = new Inflater();
					inflater.setInput(compressed, 0, compressed.Length);
					// inflate writes at most this many bytes, so the declared length caps the size
					// of the XML.
					byte[] inflated = new byte[(int)inflatedLength];
					inflater.inflate(inflated);
					inflater.end();
					autotagXml = ObterenWrapper.encodeUTF8(inflated);
					tinyDocument = TinyDocument.load(org.apache.commons.io.IOUtils.toInputStream(autotagXml, "UTF-8"));
					// rootPath is set only when the root element carries a root-path attribute.
					if (tinyDocument.getRootElement().containsAttribute("root-path")) {
						rootPath = tinyDocument.getRootElement().getAttribute("root-path");
					}
				} else {
					return;
				}
			} catch (System.Exception exception) {
				// Only exceptions that map to Java exceptions are handled here; anything else is
				// rethrown unchanged.
				java.lang.Exception exception1 = ByteCodeHelper.MapException<java.lang.Exception>(exception, ByteCodeHelper.MapFlags.None);
				if (exception1 == null) {
					throw;
				}
				TRAP.trap();
				// Clears both fields so that a half-decoded block is never exposed, and returns so
				// that profile and variable reading is skipped.
				autotagVersion = null;
				autotagXml = null;
				return;
			}
			try {
				// setDatasourcesAndBatch catches its own errors, so setVariables still runs after
				// a bad profile. Only errors from setVariables reach the warning below.
				this.setDatasourcesAndBatch(tinyDocument, rootPath);
				this.setVariables(tinyDocument, rootPath);
			} catch (System.Exception exception) {
				java.lang.Exception mapped = ByteCodeHelper.MapException<java.lang.Exception>(exception, ByteCodeHelper.MapFlags.None);
				if (mapped == null) {
					throw;
				}
				log.warn("templateType()", mapped);
			}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Ljava/util/List<Ljava/util/List<Lnet/windward/tags/BaseTag;>;>;)[[Lnet/windward/tags/BaseTag;")]
		[LineNumberTable(new byte[] { 160, 129, 159, 117 })]
		private BaseTag[][] formatTags(List tags) {
			// Copies the first three inner lists, in order, into typed arrays. Any further lists
			// are ignored, and fewer than three makes get throw.
			BaseTag[][] baseTagArrayArray = new BaseTag[][]{ (BaseTag[])((List)tags.@get(0)).toArray(new BaseTag[((List)tags.@get(0)).size()]), (BaseTag[])((List)tags.@get(1)).toArray(new BaseTag[((List)tags.@get(1)).size()]), (BaseTag[])((List)tags.@get(2)).toArray(new BaseTag[((List)tags.@get(2)).size()]) };
			return baseTagArrayArray;
		}
		
		[LineNumberTable(new byte[] { 160, 153, 108, 99, 140, 140, 99, 101, 133, 146, 108, 103, 135, 102, 104, 106, 
			135, 110, 98, 115, 139, 246, 56, 235, 75, 146, 103, 105, 106, 103, 100, 130, 
			115, 139, 246, 56, 232, 76, 110, 117, 142, 102, 103, 105, 109, 103, 100, 98, 
			115, 107, 115, 139, 246, 55, 235, 75, 116, 165, 121, 189, 2, 98, 145 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void setDatasourcesAndBatch(TinyDocument tinyDoc, string rootPath) {
			try {
				// The batch expression is optional; without that node, batchForEach stays null.
				TinyNode batchNode = tinyDoc.selectSingleNode("/bear/batch");
				if (batchNode != null) {
					batchForEach = batchNode.getText();
				}
				TinyList profileNodes = tinyDoc.selectNodes("/bear/profiles/profile");
				if (profileNodes == null) {
					TRAP.trap();
					return;
				}
				Iterator profileIterator = profileNodes.iterator();
				while (profileIterator.hasNext()) {
					TinyElement profileElement = (TinyElement)profileIterator.next();
					HashMap properties = new HashMap();
					ArrayList datasets = new ArrayList();
					string name = null;
					string vendorType = null;
					TinyAttribute[] profileAttributes = profileElement.getAllAttributes();
					// Profile attributes with null or empty values are skipped. The name attribute
					// is kept apart, and every other attribute goes into properties under its
					// local name.
					for (int i = 0; i < profileAttributes.Length; i++) {
						TinyAttribute attribute = profileAttributes[i];
						if (StringUtils.isNullOrEmpty(attribute.getValue())) {
							continue;
						}
						// C# == compares string content, so this matches any attribute whose local
						// name is name.
						if (!(attribute.getLocalName() == "name")) {
							properties.put(attribute.getLocalName(), attribute.getValue());
						} else {
							name = attribute.getValue();
						}
					}
					TinyElement vendorElement = (TinyElement)profileElement.selectSingleNode("./vendor");
					if (vendorElement != null) {
						// Vendor attributes are only null-checked, so empty values are kept. They
						// go into the same properties map, so a vendor attribute with the same
						// local name as a profile attribute replaces it.
						TinyAttribute[] vendorAttributes = vendorElement.getAllAttributes();
						for (int j = 0; j < vendorAttributes.Length; j++) {
							TinyAttribute attribute = vendorAttributes[j];
							if (attribute == null) {
								continue;
							}
							if (!(attribute.getLocalName() == "full-type")) {
								properties.put(attribute.getLocalName(), attribute.getValue());
							} else {
								vendorType = attribute.getValue();
							}
						}
						// Datasets are read only from under the vendor element.
						TinyList datasetNodes = vendorElement.selectNodes("datasets/dataset");
						Iterator datasetIterator = datasetNodes.iterator();
						while (datasetIterator.hasNext()) {
							TinyElement datasetElement = (TinyElement)datasetIterator.next();
							string datasetName = null;
							string select = null;
							HashMap datasetProperties = new HashMap();
							TinyAttribute[] datasetAttributes = datasetElement.getAllAttributes();
							for (int k = 0; k < datasetAttributes.Length; k++) {
								TinyAttribute attribute = datasetAttributes[k];
								if (attribute == null) {
									continue;
								}
								// name and select are kept apart from the other attributes; every
								// other attribute goes into that dataset's own map.
								if (!(attribute.getLocalName() == "name")) {
									if (!(attribute.getLocalName() == "select")) {
										datasetProperties.put(attribute.getLocalName(), attribute.getValue());
									} else {
										select = attribute.getValue();
									}
								} else {
									datasetName = attribute.getValue();
								}
							}
							datasets.add(new DataSourceProfile.DataSetProfile(datasetName, select, datasetProperties));
						}
					}
					// A profile without a vendor element gets a null vendorType and an empty
					// dataset list.
					profiles.add(new DataSourceProfile(name, vendorType, properties, datasets));
				}
			} catch (System.Exception exception) {
				// Any Java exception stops the reading. Profiles already added stay in the list,
				// and the failure is only logged.
				java.lang.Exception exception1 = ByteCodeHelper.MapException<java.lang.Exception>(exception, ByteCodeHelper.MapFlags.None);
				if (exception1 == null) {
					throw;
				}
				log.warn("setDatasources()", exception1);
			}
		}
		
		[LineNumberTable(new byte[] { 160, 136, 145, 108, 127, 1, 108, 108, 98 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.lang.Exception" })]
		private void setVariables(TinyDocument tinyDocument, string rootPath) {
			TinyElement tinyElement = (TinyElement)tinyDocument.selectSingleNode("/bear");
			// Replaces the empty list set by the constructor with the variables that
			// TemplateVariable.FromXml reads from the /bear element.
			templateVariables = TemplateVariable.FromXml(tinyElement);
			Iterator iterator = templateVariables.iterator();
			while (iterator.hasNext()) {
				TemplateVariable templateVariable = (TemplateVariable)iterator.next();
				// Both the allowed values and the default values of each variable are converted in
				// place.
				this.convertDateTime(templateVariable.getAllowedValues());
				this.convertDateTime(templateVariable.getDefaultValues());
			}
		}

		[Signature("(Ljava/util/List<Lnet/windward/xmlreport/TemplateVariableValue;>;)V")]
		[LineNumberTable(new byte[] { 160, 146, 123, 104 })]
		private void convertDateTime(java.util.List varValues) {
			Iterator iterator = varValues.iterator();
			while (iterator.hasNext()) {
				TemplateVariableValue templateVariableValue = (TemplateVariableValue)iterator.next();
				templateVariableValue.convertValueToJavaRuntime();
			}
		}
		
		public virtual int getTemplateType() {
			return templateType;
		}

		public virtual string getRootPath() {
			return rootPath;
		}
		
		/// <summary>
		/// Returns the stored array itself, so any change the caller makes is seen by this object.
		/// The same holds for the other array getters.
		/// </summary>
		public virtual string[] getVars() {
			return vars;
		}
		
		public virtual string[] getDatasources() {
			return datasources;
		}
		
		[Obsolete]
		public virtual string[] getPodGuids() {
			return guids;
		}
		
		public virtual BaseTag[][] getTags() {
			return tags;
		}
		
		public virtual string getBatchForEach() {
			return batchForEach;
		}
		
		[Obsolete]
		public virtual string getAutotagData() {
			return autotagData;
		}

		[LineNumberTable(new byte[] { 160, 103, 104, 159, 2 })]
		public virtual TemplateVariable[] getTemplateVariables() {
			// The null check covers the case where FromXml returned null. Otherwise each call
			// returns a new array copy.
			if (templateVariables == null) {
				return new TemplateVariable[0];
			}
			return (TemplateVariable[])templateVariables.toArray(new TemplateVariable[templateVariables.size()]);
		}
		
		[Obsolete]
		public virtual string getAutotagXml() {
			return autotagXml;
		}
		
		public virtual string getAutotagVersion() {
			return autotagVersion;
		}

		[LineNumberTable(52)]
		static TemplateInfo() {
			// One logger is shared by all instances and used for the warnings raised during
			// parsing.
			log = Logger.getLogger(ClassLiteral<net.obteren.xmlreport.TemplateInfo>.Value);
		}
		
		/// <summary>
		/// Holds one profile element from the autotag XML: its name attribute, the vendor
		/// full-type, the remaining profile and vendor attributes as properties, and its datasets.
		/// </summary>
		public sealed class DataSourceProfile : java.lang.Object {
			private string name;
			private string vendorType;

			[Signature("Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;")]
			private Map properties;

			[Signature("Ljava/util/List<Lnet/windward/xmlreport/TemplateInfo$DataSourceProfile$DataSetProfile;>;")]
			private java.util.List datasets;

			[Signature("()Ljava/util/List<Lnet/windward/xmlreport/TemplateInfo$DataSourceProfile$DataSetProfile;>;")]
			public java.util.List getDatasets() {
				return datasets;
			}
			
			public string getName() {
				return name;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[Signature("(Ljava/lang/String;Ljava/lang/String;Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;Ljava/util/List<Lnet/windward/xmlreport/TemplateInfo$DataSourceProfile$DataSetProfile;>;)V")]
			[LineNumberTable(new byte[] { 160, 249, 104, 103, 103, 103, 104 })]
			internal DataSourceProfile(string name, string vendorType, Map properties, java.util.List datasets) {
				// Keeps the caller's map and list rather than copies; setDatasourcesAndBatch
				// creates fresh ones for each profile.
				this.name = name;
				this.vendorType = vendorType;
				this.properties = properties;
				this.datasets = datasets;
			}
			
			public string getVendorType() {
				return vendorType;
			}
			
			[Signature("()Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;")]
			public Map getProperties() {
				return properties;
			}
			
			/// <summary>
			/// Holds one dataset element under a vendor: its name, its select text, and its other
			/// attributes as properties.
			/// </summary>
			public sealed class DataSetProfile : java.lang.Object {
				private string name;
				private string select;

				[Signature("Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;")]
				private Map properties;
				
				public string getName() {
					return name;
				}
				
				public string getSelect() {
					return select;
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				[Signature("(Ljava/lang/String;Ljava/lang/String;Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;)V")]
				[LineNumberTable(new byte[] { 161, 36, 104, 103, 103, 103 })]
				internal DataSetProfile(string name, string select, Map properties) {
					this.name = name;
					this.select = select;
					this.properties = properties;
				}
				
				[Signature("()Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;")]
				public Map getProperties() {
					return properties;
				}
			}
		}
	}
}
#pragma warning restore 1591
