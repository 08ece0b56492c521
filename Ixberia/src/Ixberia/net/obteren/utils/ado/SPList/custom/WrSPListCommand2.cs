using net.obteren.utils.ado;
using System.Data.Common;
using Ixberia.WSSLists;
using System.Web.Services.Protocols;

namespace Ixberia.net.obteren.utils.ado.SPList.custom
{
	/// <summary>
	///   Command for SharePoint lists based on the ADO.NET provider factory.
	/// </summary>
	public class WrSPListCommand2 : WrCommand
	{
		private DbProviderFactory providerFactory;
		#region Constructor

		/// <summary>
		///   Create a new command for the given provider factory.
		/// </summary>
		public WrSPListCommand2(DbProviderFactory providerFactory) 
        {
			// The command runs as the factory's own command (an SPListCommand).
			this.providerFactory=providerFactory;
			cmd = providerFactory.CreateCommand();
		}
		#endregion
	}
}
