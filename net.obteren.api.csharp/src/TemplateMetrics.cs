/*
 * Turns the template information object passed to the internal constructor into a set of metrics
 * for callers of the API. The constructor copies the datasource, variable and guid names into new
 * lists, and wraps each template variable and datasource profile in a C# class. It also decodes
 * the AutoTag text into a version string and an XmlDocument by parsing a short header,
 * base64-decoding the rest and inflating it. All fields are set once in the constructor, and the
 * properties only hand back what was stored. A DataSourceProfile can later build a concrete report
 * data source from its vendor type and properties, resolving file-based sources against a root
 * folder.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using IKVM.Attributes;
using Ixberia.net.obteren.utils;
using ObterenInterfaces.net.obteren.api.csharp;
using File = System.IO.File;
using Base64 = java.util.Base64;
using Inflater = java.util.zip.Inflater;
using ZipException = java.util.zip.ZipException;

namespace net.obteren.api.csharp
{
    /// <summary>
    /// Pull out the general metrics for a template.
    /// </summary>
    public class TemplateMetrics
    {
        private readonly Report.TEMPLATE_TYPE templateType;
        private readonly List<string> datasources;
        private readonly List<string> vars;
        private readonly List<string> guids;
        /// <summary>
        /// Raw AutoTag text. The constructor decodes autotagXml and autotagVersion from it, and
        /// both stay null when the text is empty or its header does not parse.
        /// </summary>
        private readonly string autoTagData;
        private readonly XmlDocument autotagXml;
        private readonly string autotagVersion;
        private readonly string rootPath;
        private readonly IList<TemplateVariable> templateVariables;
        private readonly net.obteren.tags.BaseTag[][] templateTags;

        internal TemplateMetrics(net.obteren.xmlreport.TemplateInfo info)
        {
            this.templateType = (Report.TEMPLATE_TYPE) info.getTemplateType();
            // new List copies the names, so the lists exposed by the properties are separate
            // collections from the ones info returns.
            this.datasources = new List<string>( info.getDatasources());
            this.vars = new List<string>(info.getVars());
            this.guids = new List<string>(info.getPodGuids());
            this.autoTagData = info.getAutotagData();
            // The tag tree array is stored as returned rather than copied, so Tags hands back this
            // same array.
            this.templateTags = info.getTags();
            this.templateVariables = ConvertTemplateVariables(info.getTemplateVariables());
            this.BatchForEach = info.getBatchForEach();
#pragma warning disable 612, 618
            // The out argument fills the readonly autotagVersion field. A malformed header leaves
            // both fields null, while bad base64, a non-numeric length or invalid XML throws out
            // of the constructor.
            this.autotagXml = UuencodeToXml(this.autoTagData, out autotagVersion);
#pragma warning restore 612, 618
            this.rootPath = info.getRootPath();
            this.DataSourceProfiles = new List<DataSourceProfile>();
            // The profiles arrive as a Java collection, so a Java iterator is walked and each
            // profile is wrapped in order.
            java.util.Iterator it = info.getDatasourceProfiles().iterator();
            while (it.hasNext())
            {
                net.obteren.xmlreport.TemplateInfo.DataSourceProfile profile = (net.obteren.xmlreport.TemplateInfo.DataSourceProfile)it.next();
                DataSourceProfile profile2 = new DataSourceProfile(profile);
                this.DataSourceProfiles.Add(profile2);
            }
        }

        /// <summary>
        /// Shared UTF-8 encoding used to turn the inflated bytes into XML text.
        /// </summary>
        private static readonly System.Text.Encoding utf8NoBOM = new System.Text.UTF8Encoding(false);

        /// <summary>
        /// decode the uu encoded autoTag version and return as an xml doc.
        /// </summary>
       private static XmlDocument UuencodeToXml(String buffer, out String version)
        {
            // version is cleared first because an out parameter must be assigned on every return
            // path, including the early null returns.
            version = null;
            if (string.IsNullOrEmpty(buffer))
                return null;

            // The expected header is '<', a version, ':', a decimal byte count and '>', followed
            // by the encoded payload. For "<1.2:1500>..." verEnd is 4 and end is 9, so version
            // becomes "1.2" and len becomes 1500.
            int end = buffer.IndexOf('>');
            int verEnd = buffer.IndexOf(':');
            // Returns null, with version still null, when the text does not start with '<', lacks
            // '>' or ':', has ':' past index 25, has ':' after the '>', or has more than 21
            // characters between ':' and '>'.
            if ((buffer[0] != '<') || (end == -1) || (verEnd > 25) || (end > verEnd + 22) || (verEnd == -1) || (verEnd > end))
                return null;
           version = buffer.Substring(1, verEnd - 1).Trim();
           // len is the expected inflated size and caps how much the loop below reads.
           long len = Convert.ToInt64(buffer.Substring(verEnd + 1, end - verEnd - 1));
           // Everything after '>' is base64 text. The decoded bytes are fed whole to a default
           // Java Inflater, which expects zlib-wrapped deflate data.
           byte[] data = Convert.FromBase64String(buffer.Substring(end + 1));
           Inflater decompressor = new Inflater();
           decompressor.setInput(data, 0, data.Length);
            System.IO.MemoryStream inflated = new System.IO.MemoryStream();
            byte[] chunk = new byte[8192];
            // Stops once len bytes are produced or the stream ends. Each call asks for at most
            // min(8192, remaining), so for len 20000 the requests are 8192, 8192 and 3616, and
            // nothing past len is read.
            while (inflated.Length < len && !decompressor.finished())
            {
                int count = decompressor.inflate(chunk, 0, (int)Math.Min(chunk.Length, len - inflated.Length));
                // A zero count means the inflater needs more input or a dictionary, and breaking
                // here keeps truncated data from looping forever.
                if (count == 0)
                    break;
                inflated.Write(chunk, 0, count);
            }
            // end releases the inflater's native resources; it is not used after this point.
            decompressor.end();
            // GetBuffer can return an array longer than the data written, so only the first Length
            // bytes are decoded.
            string output = utf8NoBOM.GetString(inflated.GetBuffer(), 0, (int)inflated.Length);
            XmlDocument ret = new XmlDocument();
            // LoadXml throws XmlException if the inflated text is not well-formed XML.
            ret.LoadXml(output);
            return ret;
        }

        /// <summary>
        /// Wraps each Java template variable in a C# TemplateVariable and keeps the array order.
        /// </summary>
        private List<TemplateVariable> ConvertTemplateVariables(net.obteren.xmlreport.TemplateVariable[] javaVariables)
        {
            List<TemplateVariable> templateVariables = new List<TemplateVariable>();
            foreach (net.obteren.xmlreport.TemplateVariable javaVariable in javaVariables)
            {
                templateVariables.Add(new TemplateVariable(javaVariable));
            }
            return templateVariables;
        }

        private Dictionary<string, string> ToDictionary(java.util.Map map)
        {
            Dictionary<string, string> converted = new Dictionary<string, string>();
            java.util.Iterator it = map.keySet().iterator();
            while (it.hasNext())
            {
                string key = (string)it.next();
                converted.Add(key, (string)map.get(key));
            }
            return converted;
        }

        /// <summary>
        /// The file type of the template (currently TEMPLATE_TYPE.DOCX for .docx or TEMPLATE_TYPE.XLSX for .xlsx).
        /// </summary>
        public Report.TEMPLATE_TYPE TemplateType
        {
            get { return this.templateType; }
        }

        /// <summary>
        /// If set, this is the root file path all headers, footers, charts, images, etc are retrieved from. This is set when 
        /// a template is loaded through a file and the HeadersFooters are loaded from the same folder.
        /// </summary>
        public string RootPath
        {
            get { return this.rootPath; }
        }

        /// <summary>
        /// The list of all datasources referenced in the template. This value can be used for the alias in SetDatasource.
        /// </summary>
        public IList<string> Datasources
        {
            get { return this.datasources; }
        }

        /// <summary>
        /// The tree of tags contained in the document. If a section is open, the second element will not be null and will contain the matching close tag.
        /// </summary>
        [Obsolete("Use GetTagTree instead.")]
        public net.obteren.tags.BaseTag[][] Tags
        {
            get { return this.templateTags; }
        }

        /// <summary>
        /// The collection of all &lt;wx:var name="XXX" /> fields in the template.
        /// </summary>
        public IList<string> Vars
        {
            get { return this.vars; }
        }

        /// <summary>
        /// The collection of all guids for POD found in the template.
        /// Deprecated this is going away in next release.
        /// </summary>
        [Obsolete("POD framing is deprecated.")]
        public List<string> PodGuids
        {
            get { return this.guids; }
        }
        
        /// <summary>
        /// Template variables converted from the info object at construction, one per Java variable
        /// in the same order.
        /// </summary>
        public IList<TemplateVariable> TemplateVariables
        {
            get { return this.templateVariables; }
        }
        
        /// <summary>
        /// Filled in the constructor with one wrapper per profile in the info object; the list is
        /// empty when there are none.
        /// </summary>
        public List<DataSourceProfile> DataSourceProfiles { get; }
        
        /// <summary>
        /// Copied unchanged from info.getBatchForEach() in the constructor.
        /// </summary>
        public string BatchForEach { get; }
        
        
        /// <summary>
        /// The AutoTag data.
        ///
        /// DEPRECATED - this is for internal use only.
        /// </summary>
        [Obsolete("This is for internal Fabrikam use only - do not use.")]
        public string AutoTagData
        {
            get { return this.autoTagData; }
        }


        /// <summary>
        /// The version used to create the AutoTag data (if in the AutoTag data). Used mainly to debug issues 
        /// determine the version of the API used to generate the template if the version was not recorded in the
        /// authoring tool. This value can be null.
        /// </summary>
        public string AutotagVersion
        {
            get { return this.autotagVersion; }
        }

        /// <summary>
        /// The XmlDocument in the AutoTag data.
        /// DEPRECATED - this is for internal use only.
        /// </summary>
        [Obsolete("This is for internal Fabrikam use only - do not use.")]
        public XmlDocument AutotagXml
        {
            get { return this.autotagXml; }
        }

        
        /// <summary>
        /// C# view of one datasource profile, holding its name, vendor type, property map and
        /// datasets, all captured when it is built from the Java profile.
        /// </summary>
        public class DataSourceProfile
        {
            public string Name { get; }
            public string VendorType { get; }
            public IDictionary<string, string> Properties { get; }
            public IList<DataSetProfile> Datasets { get; }

            /// <summary>
            /// Snapshot of one dataset in a profile, with its select text and with its properties
            /// copied into a Dictionary.
            /// </summary>
            public class DataSetProfile
            {
                public string Name { get; } 
                public string Select { get; }
                public IDictionary<string, string> Properties { get; }

                private DataSetProfile(string name, string datasetSelect, IDictionary<string, string> properties)
                {
                    this.Name = name;
                    this.Select = datasetSelect;
                    this.Properties = properties;
                }

                public DataSetProfile(net.obteren.xmlreport.TemplateInfo.DataSourceProfile.DataSetProfile src)
                {
                    this.Name = src.getName();
                    this.Select = src.getSelect();
                    this.Properties = new Dictionary<string, string>();
                    java.util.Iterator it = src.getProperties().entrySet().iterator();
                    while (it.hasNext())
                    {
                        java.util.Map.Entry entry = (java.util.Map.Entry)it.next();
                        // Java map keys are unique, so Add cannot meet a duplicate key here.
                        this.Properties.Add((string)entry.getKey(), (string)entry.getValue());
                    }
                    
                }
            }

            /// <summary>
            /// Picks the implementation by VendorType. ADO sources build a connection string from
            /// all properties through the provider named by "provider-class". OData passes
            /// "connection-string" straight through. JSON, Saxon and XML sources resolve a file
            /// path with GetFullUrl and prefix it with "Url=". A missing required property raises
            /// KeyNotFoundException from the Dictionary indexer, and an unmatched or null
            /// VendorType reaches the default case.
            /// </summary>
            public IReportDataSource GetReportDataSource(String rootFolder)
            {
                switch (this.VendorType)
                {
                    case "AdoDataSourceInfo":
                        var provider = net.obteren.utils.ado.WrProviderFactories.CreateProvider(Properties["provider-class"]);
                        string connectionString = provider.BuildConnectionString(this.Properties);
                        return new AdoDataSourceImpl(provider.ProviderClass, connectionString);
                    case "JsonDataSourceInfo":
                        string connectionStringJson = GetFullUrl(rootFolder);
                        return new JsonDataSourceImpl("Url=" + connectionStringJson, JsonDataSourceImpl.MODE.CONNECTION_STRING);
                    case "ODataSourceInfo":
                        return new ODataDataSourceImpl(Properties["connection-string"]);
                    case "SaxonDataSourceInfo":
                        string connectionStringSaxon = GetFullUrl(rootFolder);
                        return new SaxonDataSourceImpl("Url=" + connectionStringSaxon, null);
                    case "XmlDataSourceInfo":
                        string connectionStringXml = GetFullUrl(rootFolder);
                        return new XmlDataSourceImpl("Url=" + connectionStringXml, null);
                    default:
                        // The message names both the vendor type and the datasource, so the
                        // failing profile can be identified.
                        throw new ApplicationException("Unknown vendor type " + this.VendorType + " for datasource " + this.Name);
                }
            }

            /// <summary>
            /// Finds the source location by precedence: the Url item inside "connection-string",
            /// else "url", else "connectionString", which throws KeyNotFoundException when absent.
            /// For example, when both "url" and "connectionString" exist, "url" is used.
            /// </summary>
            private string GetFullUrl(string rootFolder)
            {
                string filename;
                if (Properties.ContainsKey("connection-string"))
                {
                    filename = net.obteren.util.StringUtils.getConnectionStringProperty(Properties["connection-string"],
                        "Url");
                }
                else if (Properties.ContainsKey("url"))
                {
                    filename = Properties["url"];
                }
                else
                {
                    filename = Properties["connectionString"];
                }
                // The name is combined with rootFolder only when a rootFolder is given and
                // FileUtils.IsPathRooted returns false. With a null rootFolder the name goes
                // straight to FileUtils.FullPath.
                if (rootFolder != null && !FileUtils.IsPathRooted(filename))
                    filename = FileUtils.CombineFullPath(rootFolder, filename);
                return FileUtils.FullPath(filename);
            }
            
            private DataSourceProfile(String name, String vendorType, IDictionary<String, String> properties, IList<DataSetProfile> datasets)
            {
                this.Name = name;
                this.VendorType = vendorType;
                this.Properties = properties;
                this.Datasets = datasets;
            }

            /// <summary>
            /// Copies the properties and datasets from the Java profile into C# collections,
            /// keeping the dataset order.
            /// </summary>
            internal DataSourceProfile(net.obteren.xmlreport.TemplateInfo.DataSourceProfile src)
            {
                this.Name = src.getName();
                this.VendorType = src.getVendorType();
                this.Properties = new Dictionary<string, string>();
                java.util.Iterator it = src.getProperties().entrySet().iterator();
                while (it.hasNext())
                {
                    java.util.Map.Entry entry = (java.util.Map.Entry)it.next();
                    Properties.Add((string)entry.getKey(), (string)entry.getValue());
                }
                
                // Each Java dataset is wrapped through the public DataSetProfile constructor,
                // which makes its own copy of that dataset's properties.
                this.Datasets = new List<DataSetProfile>();
                java.util.Iterator dit = src.getDatasets().iterator();
                while (dit.hasNext())
                {
                    net.obteren.xmlreport.TemplateInfo.DataSourceProfile.DataSetProfile dsrc = 
                        (net.obteren.xmlreport.TemplateInfo.DataSourceProfile.DataSetProfile)dit.next();
                    this.Datasets.Add(new DataSetProfile(dsrc));
                }
            }
        }
    }

}
