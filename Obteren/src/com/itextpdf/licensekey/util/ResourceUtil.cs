using java.io;

namespace com.itextpdf.licensekey.util
{
	/// <summary>
	/// Resources of the engine assembly by their path name (a/b/c.cer embedded as a.b.c.cer or under the path).
	/// </summary>
	public class ResourceUtil : java.lang.Object
	{
		/// <summary>The resource, or null when the assembly holds none of that name.</summary>
		public static InputStream getResourceStream(string path)
		{
			System.Reflection.Assembly assembly = typeof(ResourceUtil).Assembly;
			System.IO.Stream stream = assembly.GetManifestResourceStream(path) ?? assembly.GetManifestResourceStream(path.Replace('/', '.'));
			return stream == null ? null : new net.obteren.morph.JavaInputStream(stream);
		}
	}
}
