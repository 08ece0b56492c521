/*
 * Abstract OfficeML parser base that adds two abstract hooks, one taking a sheet number, and
 * passes the report properties to its base.
 */
namespace net.obteren.format
{
	public abstract class ExcelParser : OfficeMLParserBase
	{
		public abstract void setSheetNumber(int i);

		public abstract void beforeParseSheet();

		protected internal ExcelParser(net.obteren.xmlreport.ReportProperties properties) : base(properties)
		{
		}
	}
}
