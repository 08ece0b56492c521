namespace net.obteren.utils.ado.Teradata {
    /// <summary>
    /// This def to read data from an SQL database. Handles timestamps properly.
    /// Much of this is merged from
    /// http://support.microsoft.com/?kbid=310107 & http://msdn.microsoft.com/library/default.asp?url=/library/en-us/dnsqldev/html/odbcsqlserverhowto.asp
    /// </summary>
    public class WrTeradataDataReader : WrDataReader {
        public WrTeradataDataReader(System.Data.IDataReader data)
            : base(data) {
        }

        /// <summary>
        /// Returns DateTime ticks (100 ns units), not a rowversion value.
        /// </summary>
        public override long GetTimestamp(int ordinal) {
            return reader.GetDateTime(ordinal).Ticks;
        }
    }
}
