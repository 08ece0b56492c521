using System.Reflection;

namespace net.obteren.morph
{
	/// <summary>
	/// .NET helpers of the engine.
	/// </summary>
	public class Utils
	{
		/// <summary>
		/// The assembly that holds the ChartDirector chart renderer (the type ChartDirector.Chart):
		/// one already loaded, else "netchartdir" by name; null if none can be found.
		/// </summary>
		public static Assembly GetChartDirectorAssembly()
		{
			foreach (Assembly assembly in System.AppDomain.CurrentDomain.GetAssemblies())
			{
				if (assembly.GetType("ChartDirector.Chart") != null)
					return assembly;
			}
			try
			{
				return Assembly.Load("netchartdir");
			}
			catch (System.IO.IOException)
			{
				return null;
			}
		}

		/// <summary>
		/// The assembly "ObterenAccessProviders" of the access providers kept apart (OAuth2, WS-Trust):
		/// one already loaded, else by name; null if it is not there.
		/// </summary>
		public static Assembly GetObterenAccessProviderAssembly()
		{
			foreach (Assembly assembly in System.AppDomain.CurrentDomain.GetAssemblies())
			{
				if (assembly.GetName().Name == "ObterenAccessProviders")
					return assembly;
			}
			try
			{
				return Assembly.Load("ObterenAccessProviders");
			}
			catch (System.IO.IOException)
			{
				return null;
			}
		}
	}
}
