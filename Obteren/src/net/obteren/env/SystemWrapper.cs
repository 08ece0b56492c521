using System;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Reflection;

namespace net.obteren.env
{
	/// <summary>
	/// What the engine asks of the platform it runs on (.NET): the kind of runtime, host name,
	/// addresses and identity, the message texts, resource files and custom output builders.
	/// </summary>
	public class SystemWrapper : SystemWrapperBase
	{
		/// <summary>Where loadResource and resourceName look, a bit each: the engine assembly's
		/// embedded resources, the application directory, the current directory, the name as a
		/// path, the given directory; the application configuration file on its own.</summary>
		private const int IN_ASSEMBLY = 1;
		private const int IN_APP_DIR = 2;
		private const int IN_CURRENT_DIR = 4;
		private const int AS_PATH = 8;
		private const int IN_DIR = 16;
		private const int APP_CONFIG = 32;

		/// <summary>The embedded resource that holds the message texts (key=value lines).</summary>
		private const string MESSAGES = "ObriTroMessages.properties";

		private static java.util.Map messages;

		private static readonly object messagesLock = new object();

		/// <summary>True: the engine runs as .NET code (it was converted from Java).</summary>
		public static bool isJSharp()
		{
			return true;
		}

		public static bool isDotNet()
		{
			return true;
		}

		public static bool isAndroid()
		{
			return false;
		}

		public static bool isWindows()
		{
			return Environment.OSVersion.Platform == PlatformID.Win32NT;
		}

		/// <summary>
		/// The message text for the key, from the engine's messages; a RuntimeException when no
		/// message has that key.
		/// </summary>
		public static string getResourceFromBundle(string key)
		{
			string text = (string)getMessages().get(key);
			if (text == null)
				throw new java.lang.RuntimeException("No resource for key " + key);
			return text;
		}

		private static java.util.Map getMessages()
		{
			lock (messagesLock)
			{
				if (messages == null)
				{
					java.util.HashMap map = new java.util.HashMap();
					using (Stream stream = typeof(SystemWrapper).Assembly.GetManifestResourceStream(MESSAGES))
					{
						if (stream == null)
							throw new java.lang.RuntimeException("Missing resource " + MESSAGES);
						StreamReader reader = new StreamReader(stream, System.Text.Encoding.UTF8);
						string line;
						while ((line = reader.ReadLine()) != null)
						{
							line = line.Trim();
							int eq = line.IndexOf('=');
							if (line.Length == 0 || line[0] == '#' || eq <= 0)
								continue;
							map.put(line.Substring(0, eq), line.Substring(eq + 1));
						}
					}
					messages = map;
				}
				return messages;
			}
		}

		/// <summary>
		/// Opens the named resource from the first place the flags name that holds it: the name as
		/// a path, the current directory, the application directory, then the engine assembly's
		/// embedded resources. Null when none holds it.
		/// </summary>
		public static net.obteren.xmlreport.LoadStream loadResource(string name, int flags)
		{
			string path = findFile(null, name, flags);
			if (path != null)
				return new net.obteren.xmlreport.LoadStream(new net.obteren.morph.JavaInputStream(File.OpenRead(path)), path);
			if ((flags & IN_ASSEMBLY) != 0 && name != null)
			{
				Stream stream = typeof(SystemWrapper).Assembly.GetManifestResourceStream(name);
				if (stream != null)
					return new net.obteren.xmlreport.LoadStream(new net.obteren.morph.JavaInputStream(stream), name);
			}
			return null;
		}

		/// <summary>
		/// The full file name of the named resource in the first place the flags name that holds
		/// it (the given directory first); with APP_CONFIG the application's configuration file.
		/// When none holds it: the name in the given directory, or the name as given.
		/// </summary>
		public static string resourceName(string dir, string name, int flags)
		{
			if ((flags & APP_CONFIG) != 0)
				return AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
			string path = findFile(dir, name, flags);
			if (path != null)
				return path;
			if ((flags & IN_DIR) != 0 && !string.IsNullOrEmpty(dir) && name != null && !Path.IsPathRooted(name))
				return Path.Combine(dir, name);
			return name;
		}

		private static string findFile(string dir, string name, int flags)
		{
			if (string.IsNullOrEmpty(name))
				return null;
			try
			{
				if ((flags & IN_DIR) != 0 && !string.IsNullOrEmpty(dir) && File.Exists(Path.Combine(dir, name)))
					return Path.GetFullPath(Path.Combine(dir, name));
				if ((flags & (AS_PATH | IN_CURRENT_DIR)) != 0 && File.Exists(name))
					return Path.GetFullPath(name);
				if ((flags & IN_APP_DIR) != 0 && !Path.IsPathRooted(name))
				{
					string inApp = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name);
					if (File.Exists(inApp))
						return inApp;
				}
			}
			catch (ArgumentException)
			{
				// not a valid file name (e.g. a URL): no file holds it
			}
			return null;
		}

		/// <summary>
		/// Creates the output builder named by the "output.builder" setting: a type name,
		/// assembly-qualified or of an assembly already loaded. Null when the setting is empty.
		/// </summary>
		public static net.obteren.format.IOutputBuilderEngine loadCustomOutputBuilders(string typeName)
		{
			if (string.IsNullOrEmpty(typeName))
				return null;
			Type type = Type.GetType(typeName, false);
			if (type == null)
			{
				foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
				{
					type = assembly.GetType(typeName, false);
					if (type != null)
						break;
				}
			}
			if (type == null)
				throw new ObterenRuntimeException("output.builder: cannot find type " + typeName);
			return (net.obteren.format.IOutputBuilderEngine)Activator.CreateInstance(type);
		}

		/// <summary>The cause of the exception (null if it has none).</summary>
		public static System.Exception getExceptionCause(System.Exception e)
		{
			if (e is java.lang.Throwable)
				return ((java.lang.Throwable)e).getCause();
			return e.InnerException;
		}

		public static string getHostName()
		{
			return Dns.GetHostName();
		}

		/// <summary>The first IPv4 address of this host that is not a loopback one; else 127.0.0.1.</summary>
		public static string getHostAddress()
		{
			java.util.List all = getAllHostAddressesAsStrings();
			return all.isEmpty() ? "127.0.0.1" : (string)all.get(0);
		}

		/// <summary>The IPv4 addresses of the network interfaces that are up, loopback ones left out.</summary>
		public static java.util.List getAllHostAddressesAsStrings()
		{
			java.util.ArrayList list = new java.util.ArrayList();
			foreach (NetworkInterface nic in upInterfaces())
			{
				foreach (UnicastIPAddressInformation address in nic.GetIPProperties().UnicastAddresses)
				{
					if (address.Address.AddressFamily == AddressFamily.InterNetwork && !IPAddress.IsLoopback(address.Address))
						list.add(address.Address.ToString());
				}
			}
			return list;
		}

		/// <summary>The hardware address of the first network interface that is up (hex digits); "" if none.</summary>
		public static string getMacAddress()
		{
			java.util.List all = getAllMacAddress();
			return all.isEmpty() ? "" : (string)all.get(0);
		}

		public static java.util.List getAllMacAddress()
		{
			java.util.ArrayList list = new java.util.ArrayList();
			foreach (NetworkInterface nic in upInterfaces())
			{
				string mac = nic.GetPhysicalAddress().ToString();
				if (mac.Length > 0)
					list.add(mac);
			}
			return list;
		}

		/// <summary>This host as "mac:address:user" (the licence server's NEW_GUID).</summary>
		public static string getHostGUID()
		{
			return getHostGUIDNoUsername() + ":" + Environment.UserName;
		}

		/// <summary>This host as "mac:address" (the licence server's NO_USER_GUID).</summary>
		public static string getHostGUIDNoUsername()
		{
			return getMacAddress() + ":" + getHostAddress();
		}

		/// <summary>This host as "name:mac" (the licence server's older GUID).</summary>
		public static string oldGetHostGUID()
		{
			return getHostName() + ":" + getMacAddress();
		}

		private static System.Collections.Generic.List<NetworkInterface> upInterfaces()
		{
			System.Collections.Generic.List<NetworkInterface> list = new System.Collections.Generic.List<NetworkInterface>();
			try
			{
				foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
				{
					if (nic.OperationalStatus == OperationalStatus.Up && nic.NetworkInterfaceType != NetworkInterfaceType.Loopback)
						list.Add(nic);
				}
			}
			catch (NetworkInformationException)
			{
				// no interfaces can be read: none are reported
			}
			return list;
		}

		internal SystemWrapper()
		{
		}
	}
}
