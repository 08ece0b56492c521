using System;
using System.Data;
using System.Threading;
using log4net;

namespace OblaLor.net.obteren.datasource.ado{
    /// <summary>
    /// Not necessarily only a result of a query.  This is a generic reader for the .NET reader as a resource.
    /// </summary>
    class AdoResult{

        /// <summary>
        /// Logs under the AdoResultSet logger name, not AdoResult.
        /// </summary>
        private static readonly ILog logFile = log4net.LogManager.GetLogger(typeof (AdoResultSet));
        private readonly bool closeConnectionsImmediately;
        private static int threadNum = 1;
        private IDbCommand cmd;
        private AdoDataSource dsp;
        private CommandBehavior cmdBehavior;


        /// <param name="connection">connection to database we are running query against.</param>
        /// <param name="cmd">the command object.</param>
        /// <param name="dataReader">the data reader containing the retrieved data.</param>
        /// <param name="closeConnectionsImmediately">Set to  false to close connections in a backround thread. Is mather for .NET pools but not as much for Java.</param>
        /// <param name="dsp"></param>
        /// <param name="cmdBehavior"></param>
        public AdoResult(IDbConnection connection, IDbCommand cmd, IDataReader dataReader, bool closeConnectionsImmediately, AdoDataSource dsp, CommandBehavior cmdBehavior){
            this.closeConnectionsImmediately = closeConnectionsImmediately;
            Connection = connection;
            this.cmd = cmd;
            DataReader = dataReader;
            this.dsp = dsp;
            this.cmdBehavior = cmdBehavior;
        }

        /// <summary>
        /// The copy holds the open resources for DoClose; cmdBehavior and the close mode are not
        /// copied.
        /// </summary>
        private AdoResult(AdoResult src){
            Connection = src.Connection;
            cmd = src.cmd;
            DataReader = src.DataReader;
            dsp = src.dsp;
        }


        public IDbConnection Connection { get; private set; }

        public IDataReader DataReader { get; set; }

        public IDbCommand Cmd => cmd;

        /// <summary>
        /// Close anything we might have open.
        /// </summary>
        public void Close(){

            // Nothing is done when the reader is already closed and the connection is not open, so
            // calling Close twice is harmless.
            if (((DataReader != null && !DataReader.IsClosed) || (Connection != null && Connection.State == ConnectionState.Open))){
                var result = new AdoResult(this);
				if (closeConnectionsImmediately) {
					DoClose(result);
					return;
				} else {
					var thread = new Thread(DoClose) {Priority = ThreadPriority.Lowest};
					thread.Name = string.Format("Ado_Close_{0}", threadNum++);
					// Fields are cleared before the thread starts, so this instance no longer
					// holds the resources and a second Close finds nothing to close.
					Connection = null;
					cmd = null;
					DataReader = null;
					if (logFile.IsDebugEnabled)
						logFile.Debug(string.Format("Spawning thread to close connection in background {0}",
													result.Connection));
					thread.Start(result);
				}
            }
        }

		private void DoClose(object result) {
			try {
				var ar = (AdoResult) result;
				// Non-SQL providers cancel the command first so closing a partly read reader need
				// not drain remaining rows; types whose name contains "sql" skip Cancel.
				if (ar.cmd != null && ar.DataReader != null && !ar.DataReader.IsClosed && !ar.cmd.GetType().FullName.ToLower().Contains("sql"))
					ar.cmd.Cancel();
				if (ar.DataReader != null && !ar.DataReader.IsClosed)
					ar.DataReader.Close();
				if (ar.Connection != null && ar.Connection.State == ConnectionState.Open) {
					if (logFile.IsDebugEnabled)
						logFile.Debug(string.Format("Closing connection {0}", ar.Connection));
					ar.Connection.Close();
				} else if (logFile.IsDebugEnabled)
					logFile.Debug(ar.Connection == null ? "no call to close, connection is null" : string.Format("No close, connection state = {0}", ar.Connection.State));
				if (ar.DataReader != null)
					ar.DataReader.Dispose();
				if (ar.cmd != null)
					ar.cmd.Dispose();
				if (ar.Connection != null) {
					ar.Connection.Dispose();
					if (logFile.IsDebugEnabled)
						logFile.Debug(string.Format("Closed connection {0}", ar.Connection));
				}
			} catch(Exception ex){
				// Errors are logged, never thrown, because this may run on a background thread
				// with no caller to receive them.
				logFile.Error("closing connection", ex);
			}
		}

    } // end of class AdoResult
}
