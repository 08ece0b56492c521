using System;
namespace net.obteren.xmlreport
{
    using OutputStream = java.io.OutputStream;
    using Map = java.util.Map;
	
	/// <summary>
	/// This class contains information about a batch report - a report that is
	/// created as one from many source templates.
    /// </summary>
	public class BatchReport:java.lang.Object
	{
		/// <summary> Returns the report.</summary>
		/// <returns> the report.
		/// </returns>
		public virtual OutputStream getReport()
		{
			return report;
		}
		
		/// <summary> Returns the number of actual pages in the report.</summary>
		/// <returns> the number of actual pages in the report.
		/// </returns>
		public virtual int getNumPages()
		{
			return numPages;
		}
		
		/// <summary> Returns all the parameters in the document.
		/// 
		/// </summary>
		/// <returns> all the parameters in the target.
		/// </returns>
        [IKVM.Attributes.SignatureAttribute("()Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;")]
		public virtual Map getParameters()
		{
			return parameters;
		}
		
        private OutputStream report;
		private int numPages;
        [IKVM.Attributes.SignatureAttribute("Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;")]
		private Map parameters;
		
		/// <param name="report">     the report - while may have fewer pages than 
		/// fastStartNumPages, it will at least have the parameters and enough 
		/// internal information to create the rest of the pages.  Usually
        /// this means it will create the first page.
        /// </param>
		/// <param name="numPages">   actual number of pages (700 if there are 700 pages).
		/// </param>
		/// <param name="batchParameters"> this holds any document tags in a document (tags in the report
		/// body), XML parameters.
		/// </param>
        [IKVM.Attributes.SignatureAttribute("(Ljava/io/OutputStream;ILjava/util/Map<Ljava/lang/String;Ljava/lang/String;>;)V")]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTableAttribute(new byte[]{159, 176, 104, 103, 103, 103})]
		public BatchReport(OutputStream report, int numPages, Map batchParameters)
		{
            this.report = report;
			this.numPages = numPages;
			this.parameters = batchParameters;
		}
	}
}
