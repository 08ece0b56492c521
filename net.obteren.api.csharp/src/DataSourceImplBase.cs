/*
 * Base for the data source wrappers. Each subclass constructor assigns the shared datasource
 * field, and this class exposes that provider's parameter mode, its parameters as a .NET
 * dictionary, and closing.
 */
using System;
using ObterenInterfaces.net.obteren.api.csharp;
using ObterenInterfaces.net.obteren.datasource;
using System.Collections.Generic;
using java.util;
using net.obteren.datasource;
using Map = java.util.Map;

namespace net.obteren.api.csharp
{
    public abstract class DataSourceImplBase : IReportDataSource, IDisposable
    {
        /// <summary>
        /// Assigned by subclass constructors; if none was assigned, Close and Dispose do nothing
        /// because of the null-conditional call.
        /// </summary>
        protected DataSourceProvider datasource;

        public DataSourceWrapper.PARAM_MODE ParamMode
        {
            // The enum is cast to and from the provider's int mode, so the enum values must match
            // the provider's numbers.
            get => (DataSourceWrapper.PARAM_MODE) datasource.getParamMode();

            set => datasource.setParamMode((int) value);
        }

        public IDictionary<string, object> InternalParameters
        {
            get
            {
                // bizarre as it seems, it's quicker to convert to a java map and then a C# map than direct conversion...
                Map javaParameters = datasource.getParameters();
                // Builds a fresh copy on each read, so edits to the returned dictionary do not
                // reach the data source; assign the whole property to apply them.
                Dictionary<string, object> parameters = new Dictionary<string, object>();
                var iter = javaParameters.entrySet().iterator();
                while (iter.hasNext())
                {
                    Map.Entry row = (Map.Entry) iter.next();
                    parameters.Add((string) row.getKey(), row.getValue());
                }
                return parameters;
            }

            set
            {
                Map m = new HashMap();
                foreach (KeyValuePair<string, object> entry in value)
                    m.put(entry.Key, entry.Value);
                datasource.setParameters(m);
            }
        }

        public DataSourceProvider Datasource => datasource;

        public void Close()
        {
            datasource?.close();
        }

        public void Dispose()
        {
            datasource?.close();
        }
    }
}
