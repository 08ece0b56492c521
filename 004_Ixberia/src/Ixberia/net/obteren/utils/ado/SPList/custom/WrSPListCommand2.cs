using net.obteren.utils.ado;
using System.Data.Common;
using Ixberia.WSSLists;
using Ixberia.STSUsers;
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
			// The factory is only stored here. Nothing in this class reads it yet.
			this.providerFactory=providerFactory;
		}
		#endregion
	}
}
