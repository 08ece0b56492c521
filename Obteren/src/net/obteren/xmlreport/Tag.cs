namespace net.obteren.xmlreport
{
	/// <summary>
	/// A template tag (BaseTag and the tag classes built on it).
	/// </summary>
	public interface Tag
	{
	}
}
