namespace net.obteren
{
	/// <summary>
	/// Marks a test of the XSNV suite (annotation type of XSNVTestAttribute); it has no values.
	/// </summary>
	public interface XSNVTest : java.lang.annotation.Annotation
	{
	}
}
