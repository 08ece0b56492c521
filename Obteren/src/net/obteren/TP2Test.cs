namespace net.obteren
{
	/// <summary>
	/// Marks a test of the TP2 suite (annotation type of TP2TestAttribute); it has no values.
	/// </summary>
	public interface TP2Test : java.lang.annotation.Annotation
	{
	}
}
