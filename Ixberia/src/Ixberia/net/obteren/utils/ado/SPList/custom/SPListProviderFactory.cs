using System.Data.Common;

namespace Ixberia.net.obteren.utils.ado.SPList.custom
{
	/// <summary>
	///   Factory providing connection and command objects.
	/// </summary>
	public class SPListProviderFactory:DbProviderFactory
	{
		/// <summary>
		///   The static field holding the instance to use.
		/// </summary>
		public static SPListProviderFactory Instance=new SPListProviderFactory();

		/// <summary>
		/// Each call returns a new, unopened connection with no connection string set.
		/// </summary>
		public override DbConnection CreateConnection()
		{
			return new SPListConnection();
		}

		/// <summary>
		/// The command returned here has no connection attached. Callers must set one before
		/// running it.
		/// </summary>
		public override DbCommand CreateCommand() 
		{
			return new SPListCommand();
		}
	}
}
