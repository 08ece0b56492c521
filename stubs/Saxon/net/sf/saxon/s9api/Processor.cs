// Replacement for Saxon's API over XPath2: net.sf.saxon.s9api.Processor, the factory of document builders and XPath compilers over one configuration.

namespace net.sf.saxon.s9api
{
	public class Processor : java.lang.Object
	{
		private readonly net.sf.saxon.Configuration config;

		public Processor(net.sf.saxon.Configuration config)
		{
			this.config = config;
		}

		internal net.sf.saxon.Configuration getConfiguration()
		{
			return config;
		}

		public virtual DocumentBuilder newDocumentBuilder()
		{
			return new DocumentBuilder(this);
		}

		public virtual XPathCompiler newXPathCompiler()
		{
			return new XPathCompiler(this);
		}

		public virtual string getSaxonEdition()
		{
			return config.getEditionCode();
		}

		// The version of what does the work: the XPath 2.0 engine XPath2.
		public virtual string getSaxonProductVersion()
		{
			global::System.Version version = typeof(Wmhelp.XPath2.XPath2Expression).Assembly.GetName().Version;
			return "XPath2 " + version.ToString(3);
		}
	}
}
