namespace net.obteren.utils.ado.Excel
{
	/// <summary>
	/// Excel specific DataReader.
	/// </summary>
	public class WrExcelDataReader : WrDataReader
	{
		/// <summary>
		/// Other reads pass through to the wrapped reader unchanged.
		/// </summary>
		public WrExcelDataReader(System.Data.IDataReader data) : base(data) {}

		/// <summary>
		/// Reads specified ordinal of the column of the data returned (as a ticks value).
		/// </summary>
		/// <param name="ordinal">Column to read.</param>
		/// <returns>Column value.</returns>
		override public long GetTimestamp(int ordinal)
		{
			// The driver returns timestamps as DateTime, so ticks are taken from it; a non-date
			// cell throws.
			return reader.GetDateTime(ordinal).Ticks;
		}
	}
}
