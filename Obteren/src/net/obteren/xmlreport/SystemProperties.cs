/*
 * Holds one shared settings object for the report engine and a table of default values for its
 * property names. The static constructor first calls PropertiesBase.beio, then creates the single
 * instance in props, then builds and fills defaults. getDefaultProps hands that table to
 * PropertiesBase, and Props exposes the instance. The table's keys are the same strings as the
 * constants declared at the top.
 */
using System;
using System.Runtime.CompilerServices;

using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;

using net.obteren.xmlreport;

using java.util;
#pragma warning disable 1591

namespace net.obteren.xmlreport {

	
	public class SystemProperties : net.obteren.xmlreport.PropertiesBase {
		/// <summary>
		/// These names are the keys used in defaults. The static constructor repeats their values
		/// as literals, so changing a constant's string also means changing the matching put below.
		/// </summary>
		public const string CALLBACK_CLASS = "callback.class";
		public const string DECODER_SEMAPHORE = "decoder.semaphore";
		public const string FONT_FILES = "font.files";
		public const string FONT_MAP = "font.map";
		public const string FUNCTION_FILES = "function.files";
		public const string IIO_CACHE = "iio.cache";
		public const string IMPORT_FILE_CLASS = "ImportFileClass";
		public const string JBOSS_SECURITY_PROVIDER = "jboss.security.provider";
		public const string LICENSE = "license";
		/// <summary>
		/// Unlike the other names, this one gets no entry in defaults.
		/// </summary>
		public const string LOCAL_REPORT_USAGE_SERVER = "local-report-usage-server";
		public const string LOCAL_REPORT_USAGE_SERVER_TIMEOUT = "local-report-usage-server-timeout";
		public const string LOGGING_FILENAME = "logging.filename";
		public const string OFFICE_TO_PDF = "OfficeToPdf.exe";
		public const string PDF_FONT_MAPPING = "pdf.font_mapping";
		public const string PROPERTIES_FILENAME = "ObriTro.properties.filename";
		public const string SELECT_TEST_CLASSIC = "select.test-classic";
		public const string SQL_TIMEOUT = "sql.timeout";
		public const string SYNCHRONIZED = "synchronized";
		public const string TAG_VALUE_IS_SELECT = "tag.value.is.select";
		public const string XML_READER_TYPE = "xml-reader-type";
		public const string XML_WRITER = "xml.writer";
		public const string XPATH_DEFAULT_PREFIX = "xpath.default.prefix";
		public const string ONEDRIVE_CLIENT_ID = "onedrive_clientID";
		public const string ONEDRIVE_TENANT_ID = "onedrive_tenantID";
		public const string ONEDRIVE_SECRET = "onedrive_clientSecret";
		/// <summary>
		/// The only instance, set once in the static constructor. Because the constructor is
		/// private, no other instance can be made from outside this class.
		/// </summary>
		internal static net.obteren.xmlreport.SystemProperties props;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		[Signature("Ljava/util/Map<Ljava/lang/String;Lnet/windward/xmlreport/PropertyValue;>;")]
		private static Map defaults;
		
		[System.Runtime.CompilerServices.SpecialName]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void __clinit() {
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 160, 84, 104 })]
		private SystemProperties() {
		}
		
		[Signature("()Ljava/util/Map<Ljava/lang/String;Lnet/windward/xmlreport/PropertyValue;>;")]
		protected internal override Map getDefaultProps() {
			return defaults;
		}
		
		[LineNumberTable(new byte[] { 159, 101, 69, 138, 170, 117, 117, 117, 117, 117, 117, 117, 117, 117, 117, 117, 117, 122, 117, 124, 117, 117, 127, 33, 127, 25, 122, 117, 117, 117, 122 })]
		static SystemProperties() {
			// Runs before the instance is created and before defaults exists.
			PropertiesBase.beio();
			net.obteren.xmlreport.SystemProperties systemProperty = new net.obteren.xmlreport.SystemProperties();
			// The instance is published before defaults is assigned, so anything that reaches
			// getDefaultProps before the next two lines run would get null.
			net.obteren.xmlreport.SystemProperties.props = systemProperty;
			HashMap hashMap = new HashMap();
			net.obteren.xmlreport.SystemProperties.defaults = hashMap;
			Map defaults = net.obteren.xmlreport.SystemProperties.defaults;
			// Most names share one of two values taken from PropertiesBase, beik or beil. Only the
			// names given their own new PropertyValue below get distinct defaults.
			defaults.put("callback.class", PropertiesBase.beik);
			Map map = net.obteren.xmlreport.SystemProperties.defaults;
			map.put("decoder.semaphore", PropertiesBase.beil);
			Map map1 = net.obteren.xmlreport.SystemProperties.defaults;
			map1.put("font.files", PropertiesBase.beik);
			Map map2 = net.obteren.xmlreport.SystemProperties.defaults;
			map2.put("font.map", PropertiesBase.beik);
			Map map3 = net.obteren.xmlreport.SystemProperties.defaults;
			map3.put("function.files", PropertiesBase.beik);
			Map map4 = net.obteren.xmlreport.SystemProperties.defaults;
			map4.put("iio.cache", PropertiesBase.beil);
			Map map5 = net.obteren.xmlreport.SystemProperties.defaults;
			map5.put("ImportFileClass", PropertiesBase.beik);
			Map map6 = net.obteren.xmlreport.SystemProperties.defaults;
			map6.put("jboss.security.provider", PropertiesBase.beil);
			Map map7 = net.obteren.xmlreport.SystemProperties.defaults;
			map7.put("license", PropertiesBase.beik);
			Map map8 = net.obteren.xmlreport.SystemProperties.defaults;
			map8.put("logging.filename", PropertiesBase.beik);
			Map map9 = net.obteren.xmlreport.SystemProperties.defaults;
			map9.put("OfficeToPdf.exe", PropertiesBase.beik);
			Map map10 = net.obteren.xmlreport.SystemProperties.defaults;
			map10.put("pdf.font_mapping", PropertiesBase.beik);
			Map map11 = net.obteren.xmlreport.SystemProperties.defaults;
			// The properties file name gets a plain string default.
			PropertyValue propertyValue = new PropertyValue("ObriTro.properties");
			map11.put("ObriTro.properties.filename", propertyValue);
			Map map12 = net.obteren.xmlreport.SystemProperties.defaults;
			map12.put("select.test-classic", PropertiesBase.beil);
			Map map13 = net.obteren.xmlreport.SystemProperties.defaults;
			// Built from three ints; the last one is Int32.MaxValue.
			PropertyValue propertyValue1 = new PropertyValue(-1, -1, 2147483647);
			map13.put("sql.timeout", propertyValue1);
			Map map14 = net.obteren.xmlreport.SystemProperties.defaults;
			map14.put("synchronized", PropertiesBase.beil);
			Map map15 = net.obteren.xmlreport.SystemProperties.defaults;
			map15.put("tag.value.is.select", PropertiesBase.beil);
			Map map16 = net.obteren.xmlreport.SystemProperties.defaults;
			// The first argument is the default and the array lists the allowed choices; the
			// default here is the first choice listed.
			PropertyValue propertyValue2 = new PropertyValue("", new String[]{ "", "xml", "xerces", "xerces2" });
			map16.put("xml-reader-type", propertyValue2);
			Map map17 = net.obteren.xmlreport.SystemProperties.defaults;
			// The default, stax, is one of the three listed choices.
			PropertyValue propertyValue3 = new PropertyValue("stax", new String[]{ "", "dom4j", "stax" });
			map17.put("xml.writer", propertyValue3);
			Map map18 = net.obteren.xmlreport.SystemProperties.defaults;
			PropertyValue propertyValue4 = new PropertyValue("def");
			map18.put("xpath.default.prefix", propertyValue4);
			Map map19 = net.obteren.xmlreport.SystemProperties.defaults;
			map19.put("onedrive_clientID", PropertiesBase.beik);
			Map map20 = net.obteren.xmlreport.SystemProperties.defaults;
			map20.put("onedrive_tenantID", PropertiesBase.beik);
			Map map21 = net.obteren.xmlreport.SystemProperties.defaults;
			map21.put("onedrive_clientSecret", PropertiesBase.beik);
			Map map22 = net.obteren.xmlreport.SystemProperties.defaults;
			// The timeout name gets a single int default of 5000.
			PropertyValue propertyValue5 = new PropertyValue(5000);
			map22.put("local-report-usage-server-timeout", propertyValue5);
		}
			
		[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Static)]
		public static net.obteren.xmlreport.SystemProperties Props{
			[HideFromJava]
			get
			{
				// Returns the instance created by the static constructor.
				return net.obteren.xmlreport.SystemProperties.props;
			}
		}
	}
}
#pragma warning restore 1591
