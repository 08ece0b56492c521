namespace net.obteren.format.pptx
{
	/// <summary>
	/// An object of the presentation model (slides, shape trees, shapes, tables, themes) that writes
	/// itself back as PresentationML and is kept with the document when it is serialized.
	/// </summary>
	public interface PptxObject : IPresentationMLGenerator, java.io.Serializable.__Interface
	{
	}
}
