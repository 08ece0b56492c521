namespace net.obteren.xmlreport
{
	/// <summary>
	/// Allows you to provide a callback used to 
	/// populate the input hashmap to the object holder (exist/doexist).
	/// </summary>
	public interface IEventHandler
	{
		/// <summary>
		/// Returns the map that feeds the object holder. The incoming map gives the tag's details,
		/// keyed by tagid.
		/// </summary>
		java.util.Map processTag(int tagid, java.util.Map taginfo);
	}

}
