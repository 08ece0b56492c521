using System;
using System.IO;
using Ixberia.net.obteren.utils;

namespace net.obteren.utils.ado.Excel
{
	/// <summary>
	/// Works with Excel (.NET version).
	/// </summary>
	public class WrExcelVendor : WrVendor
	{
		/// <summary>
		/// Default constructor.
		/// </summary>
		public WrExcelVendor()
			: base(FactoryName, "The standard Excel connector", FactoryClass)
		{
		}
		/// <summary>
		/// An empty or null name falls back to FactoryName.
		/// </summary>
		public WrExcelVendor(string name, string description, string providerClass)
			: base(string.IsNullOrEmpty(name) ? FactoryName : name, description, providerClass)
		{
		}

		/// <summary>
		/// True if this vendor can return a list of servers (disabled for .NET).
		/// </summary>
		public override bool CanEnumerateServers { get { return false; } }
		/// <summary>
		/// True if this vendor can return a list of databases (disabled for .NET).
		/// </summary>
		public override bool CanEnumerateDatabases { get { return false; } }

		/// <summary>
		/// The file filter to use in a dialog to prompt for a filename.
		/// </summary>
		public override string FileFilter { get { return "Excel Files (*.xlsx, *.xlsb, *.xlsm)|*.xlsx;*.xlsb;*.xlsm|Spreadsheet Files (*.xls, *.csv)|*.xls;*.csv|All Files (*.*)|*.*"; } }

		/// <summary>
		/// The database mode.
		/// </summary>
		public override DATABASE_MODE DatabaseMode { get { return DATABASE_MODE.NEVER; } }

		/// <summary>
		/// True if the vendor has StoredProcedures.
		/// </summary>
		public override bool HasStoredProcedures { get { return false; } }

		/// <summary>
		/// True if this vendor can start an administrator program (required for SQL databases).
		/// </summary>
		public override bool CanLaunchAdministrator { get { return false; } }
		/// <summary>
		/// True if this vendor can run scripts.
		/// </summary>
		public override bool CanRunScripts { get { return false; } }
		/// <summary>
		/// True if this vendor can use windows security to connect.
		/// </summary>
		public override bool CanUseTrustedConnection { get { return true; } }

		/// <summary>
		/// True if the vendor using a provider.
		/// </summary>
		public override bool HasProviders { get{ return true; } }

		/// <summary>
		/// Return true if provider is installed.
		/// </summary>
		public override bool IsInstalled
		{
			get
			{
				try
				{
					// The factory result is unused; a missing OLE DB factory shows up as an
					// exception, which reports not installed.
					WindwardPlatform.net.windward.data.WindwardProviderFactories.GetFactory(FactoryClass);
					// Installed also needs at least one Jet or ACE driver on this machine.
					return _GetOdbcProviders().Length != 0;
				}
				catch (System.Exception)
				{ }
				return false;
			}
		}

		/// <summary>
		/// A unique identifier.
		/// </summary>
		public override string GUID { get { return "DD6FD026-6F61-4987-9B82-65933FDB99F1"; } }

		/// <summary>
		/// The ODBC provider being used by the Excel driver. You must call GetOdbcProviders to get a list
		/// of the installed providers, and then you can use one of the names from the ODBC driver to to set this property.
		/// </summary>
		public override string OdbcProvider
		{
			get { return odbcProvider; }
			set
			{
				// The syntax helper is rebuilt so later commands see the new provider name.
				odbcProvider = value;
				syntax = new WrExcelSyntax(providerFactory, odbcProvider);
			}
		}
		/// <summary>
		/// Get a string to be used to connect to the database.
		/// </summary>
		/// <param name="filename">Filename of the Excel file the connection should be made to.
		/// null if none exists.</param>
		/// <param name="provider">The ODBC provider use to connect to this file.</param>
		/// <param name="credentials">User and passwords or null to use windows security.</param>
		/// <param name="showPassword">If true, show password in result - for internal use only.</param>
		/// <returns>Connection string for the file "server" given the filename.</returns>
		public override string ConnectionString(string filename, string provider, WrCredentials credentials,
			bool showPassword)
		{
			// Argument order differs from the static overload: the factory comes first, then
			// provider, then filename.
			return ConnectionString(providerFactory, provider, filename, credentials, showPassword);
		}

		/// <summary>
		/// Get a string to be used to connect to the database.
		/// </summary>
		/// <param name="filename">Filename of the Excel file the connection should be made to.
		/// null if none exists.</param>
		/// <param name="credentials">User and passwords or null to use windows security.</param>
		/// <param name="showPassword">If true, show password in result - for internal use only.</param>
		/// <returns>Connection string for the file "server" given the filename and using the ODBC provider.</returns>
		internal static string ConnectionString(System.Data.Common.DbProviderFactory providerFactory, string odbcProvider, string filename,
			WrCredentials credentials, bool showPassword)
		{
			string ext;
			// An empty filename gives an empty connection string.
			if (string.IsNullOrEmpty(filename))
				return "";
			// A name without an extension is treated as a folder of text files and gets a trailing
			// "\" so GetDirectoryName keeps the whole path.
			var ind = filename.LastIndexOf(".");
			if (ind < filename.LastIndexOfAny(new[] { '\\', '/' }))
				ind = -1;
			if (ind == -1)
			{
				ext = "csv";
				if (!filename.Trim().EndsWith("\\"))
					filename += "\\";
			}
			else
				ext = filename.Substring(ind + 1).ToLowerInvariant();
			var connStr = providerFactory.CreateConnectionStringBuilder();
      // Old .xls and text files use Jet; 2007 formats use ACE. HDR=Yes treats the first row as
      // column names; IMEX=1 reads mixed columns as text.
      switch (ext)
			{
				case "xls": connStr.Add("Provider", "Microsoft.Jet.OLEDB.4.0");
					connStr.Add("Extended Properties", "Excel 8.0;HDR=Yes;IMEX=1"); break;
				case "csv": case "txt": connStr.Add("Provider", "Microsoft.Jet.OLEDB.4.0");
					connStr.Add("Extended Properties", "text;HDR=Yes;FMT=Delimited"); break;
				case "xlsx": connStr.Add("Provider", "Microsoft.ACE.OLEDB.12.0");
					connStr.Add("Extended Properties", "Excel 12.0 Xml;HDR=YES"); break;
				case "xlsb": connStr.Add("Provider", "Microsoft.ACE.OLEDB.12.0");
					connStr.Add("Extended Properties", "Excel 12.0;HDR=YES"); break;
				case "xlsm": connStr.Add("Provider", "Microsoft.ACE.OLEDB.12.0");
					connStr.Add("Extended Properties", "Excel 12.0 Macro;HDR=YES"); break;
				// An unknown extension gives an empty string, not an exception.
				default: return "";
			}

		  if (!string.IsNullOrEmpty(filename))
		  {
		    // The text driver opens a folder and treats each file in it as a table, so Data Source
		    // is the directory; spreadsheets use the file itself.
		    if (ext != "csv" && ext != "txt")
		      connStr.Add("Data Source", filename);
		    else
		      connStr.Add("Data Source", Path.GetDirectoryName(filename));
		  }
		  return connStr.ConnectionString;
		}

    /// <summary>
    /// Convert a connection string into its various parameters.
    /// </summary>
    public override WrConnectionParams ConnectionParams(string connectionString)
    {
      if (string.IsNullOrEmpty(connectionString))
        return new WrConnectionParams();

      var conn = providerFactory.CreateConnectionStringBuilder();
      conn.ConnectionString = connectionString;
      string filename = null;
      string username = null;
      string password = null;
      // Only the file is recovered; user and password are always null for this vendor.
      if (conn.ContainsKey("Data Source"))
        filename = (string)conn["Data Source"];
      return new WrConnectionParams(filename, null, username, password);
    }

		/// <summary>
		/// Get a list of all the names of the ODBC drivers installed that can be uses as an argument in a call to ConnectionString.
		/// </summary>
		/// <returns>List of drivers.</returns>
		public override OdbcDriverInfo[] GetOdbcProviders()
		{
			return _GetOdbcProviders();
		}
		private static OdbcDriverInfo[] _GetOdbcProviders()
		{
			string[] installedProviders;
			var al = new System.Collections.ArrayList();
			bool HasOffice2007AndAbove;
			bool OLEDB40Page, ACE12Page;

			// Used to build the OFFICEnn folder name where ACECORE.dll is looked for.
			int intOfficeVersion = OfficeVersion.getOfficeVersion();
			string strOfficeVersion = intOfficeVersion.ToString(System.Globalization.CultureInfo.InvariantCulture);

			// A 64-bit process can only load 64-bit drivers, and Jet has none, so Jet is never
			// offered here.
			if (Is64BitThread())
			{
				// 64位程序
				HasOffice2007AndAbove = File.Exists(Environment.GetEnvironmentVariable("ProgramFiles") + "\\Common Files\\Microsoft Shared\\OFFICE" + strOfficeVersion + "\\ACECORE.dll");
				// Falls back to the OFFICE14 folder when the current Office version's folder has
				// no ACE core.
				if (!HasOffice2007AndAbove)
				{
					HasOffice2007AndAbove = File.Exists(Environment.GetEnvironmentVariable("ProgramFiles") + "\\Common Files\\Microsoft Shared\\OFFICE14\\ACECORE.dll");
				}
				OLEDB40Page = false;
			}
			else if (Is64BitOs())
			{
				// 当前是64位OS
				HasOffice2007AndAbove = File.Exists(Environment.GetEnvironmentVariable("ProgramFiles(x86)") + "\\Common Files\\Microsoft Shared\\OFFICE" + strOfficeVersion + "\\ACECORE.dll");
				if (!HasOffice2007AndAbove)
				{
					HasOffice2007AndAbove = File.Exists(Environment.GetEnvironmentVariable("ProgramFiles(x86)") + "\\Common Files\\Microsoft Shared\\OFFICE14\\ACECORE.dll");
				}
				// A 32-bit process on a 64-bit OS finds 32-bit system DLLs in SysWOW64, so the
				// path is changed to look there.
				OLEDB40Page = File.Exists(Environment.GetFolderPath(Environment.SpecialFolder.System).Replace("system32", "SysWOW64") + "\\msjet40.dll");
			}
			else
			{
				// 32位操作系统
				OLEDB40Page = File.Exists(Environment.GetFolderPath(Environment.SpecialFolder.System) + "\\msjet40.dll");
				HasOffice2007AndAbove = File.Exists(Environment.GetEnvironmentVariable("ProgramFiles") + "\\Common Files\\Microsoft Shared\\OFFICE" + strOfficeVersion + "\\ACECORE.dll");
				if (!HasOffice2007AndAbove)
				{
					HasOffice2007AndAbove = File.Exists(Environment.GetEnvironmentVariable("ProgramFiles") + "\\Common Files\\Microsoft Shared\\OFFICE14\\ACECORE.dll");
				}
			}

			// The display strings double as driver names; OdbcDriverInfo gets the same string for
			// both fields.
			if (HasOffice2007AndAbove && OLEDB40Page)
			{
				installedProviders = new[] { "Microsoft.Jet.OLEDB.4.0 (*.xls, *.csv)", "Microsoft.ACE.OLEDB.12.0 (*.xlsx, *.xlsb, *.xlsm)" };
			}
			else if (HasOffice2007AndAbove)
			{
				installedProviders = new[] {"Microsoft.ACE.OLEDB.12.0 (*.xlsx, *.xlsb, *.xlsm)"};
			}
			else if (OLEDB40Page)
			{
				installedProviders = new[] {"Microsoft.Jet.OLEDB.4.0 (*.xls, *.csv)"};
			}
			else
			{
				installedProviders = new string[0];
			}

			foreach (var s in installedProviders)
				al.Add(new OdbcDriverInfo(s, s));
			var array = (OdbcDriverInfo[])al.ToArray(typeof(OdbcDriverInfo));
			// Sorting needs OdbcDriverInfo to be comparable.
			System.Array.Sort(array);
			return array;
		}
		private static bool Is64BitThread()
		{
			// An 8-byte pointer means this process runs as 64-bit.
			return 8 == System.IntPtr.Size;
		}
		private static bool Is64BitOs()
		{
			// This variable is set only for a 32-bit process under WOW64, so it shows a 64-bit OS
			// from inside a 32-bit process.
			return System.Environment.GetEnvironmentVariable("PROCESSOR_ARCHITEW6432") != null;
		}
		/// <summary>
		/// Get vendor specific command.
		/// </summary>
		/// <returns>Command.</returns>
		public override WrCommand CreateCommand()
		{
			return new WrExcelCommand(providerFactory, odbcProvider);
		}

		/// <summary>
		/// Create and return an DatabaseServer for the vendor.
		/// </summary>
		/// <returns>DatabaseServer for the vendor.</returns>
		public override IWrServer CreateServer(string server)
		{
			return new WrExcelServer(providerFactory, odbcProvider, server);
		}

		/// <summary>
		/// ADO.NET Db driver class.
		/// </summary>
		public const string FactoryClass = "System.Data.OleDb";
		/// <summary>
		/// Name (not unique) of ADO.NET Db driver used in the constructors and Initialization.
		/// </summary>
		public const string FactoryName = "Excel (OleDb)";
		/// <summary>
		/// Short display name (not unique) of ADO.NET Db driver used in the constructors and Initialization.
		/// </summary>
		public const string ShortName = "Excel";
		/// <summary>
		/// Starts as null until set through OdbcProvider, and is passed to every command and server
		/// created afterwards.
		/// </summary>
		private string odbcProvider;
	}

}
