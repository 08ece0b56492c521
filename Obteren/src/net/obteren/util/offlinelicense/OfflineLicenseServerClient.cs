namespace net.obteren.util.offlinelicense
{
	/// <summary>
	/// STAND-IN for the client of the local report-usage server (the offline licence server set
	/// by the local-report-usage-server setting), which cannot be had here. It contacts no server:
	/// the server counts as not online, so a licence that reports its volume locally is refused
	/// (LicenseException.LOCAL_REPORT_USAGE_SERVER_NOT_ONLINE) and no usage is ever recorded.
	/// </summary>
	public class OfflineLicenseServerClient : java.lang.Object
	{
		private readonly string serverUrl;

		public OfflineLicenseServerClient(string serverUrl)
		{
			this.serverUrl = serverUrl;
		}

		/// <summary>Checks that the server is online: it never is.</summary>
		/// <exception cref="LicenseException">LOCAL_REPORT_USAGE_SERVER_NOT_ONLINE</exception>
		public virtual void checkServerStatus()
		{
			throw new LicenseException(LicenseException.LOCAL_REPORT_USAGE_SERVER_NOT_ONLINE, serverUrl);
		}

		/// <summary>Sends a report's usage: the server is not online, so it is refused.</summary>
		/// <exception cref="LicenseException">LOCAL_REPORT_USAGE_SERVER_NOT_ONLINE</exception>
		public virtual void sendUsageToOfflineLicenseServer(OfflineUsageRequest usage, LicenseKey license)
		{
			throw new LicenseException(LicenseException.LOCAL_REPORT_USAGE_SERVER_NOT_ONLINE, serverUrl);
		}

		/// <summary>Ends the connection (there is none).</summary>
		public virtual void shutdown()
		{
		}
	}
}
