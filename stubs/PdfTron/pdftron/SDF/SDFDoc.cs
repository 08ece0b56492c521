// Stand-in for PDFTron PDFNet (pdftron.SDF.SDFDoc): the options of saving a document.

namespace pdftron.SDF
{
	public class SDFDoc
	{
		public enum SaveOptions
		{
			e_incremental = 1,
			e_remove_unused = 2,
			e_hex_strings = 4,
			e_omit_xref = 8,
			e_linearized = 16,
			e_compatibility = 32
		}
	}
}
