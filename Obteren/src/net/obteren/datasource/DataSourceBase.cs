using java.io;
using org.apache.commons.codec.binary;
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.xmlreport;
namespace net.obteren.datasource
{

	public abstract class DataSourceBase:java.lang.Object
	{
		private ReportProperties properties;

		/// <summary> Returns true if this datasource supports data sets. Data sets allow for the use
		/// of datasources like SQL which need to be passed select queries.
		/// 
		/// </summary>
		/// <returns> true if it supports data sets, false if it does not.
		/// </returns>
		public abstract bool supportsDataSets();

		/// <summary> Constructor for DataSourceBase.</summary>
		public DataSourceBase() : base()
		{
			properties = new ReportProperties();
		}


        /// <summary>
        /// whether or not reactively reports should also create proactive versions as testing samples by default.
        /// not used in c#.
        /// </summary>
        /// <returns></returns>
        public virtual bool forTesting()
        {
            return false;
        }

        /// <summary> Convert a result to an InputStream.
        /// 
        /// </summary>
        /// <param name="data">Some computed data (Object type will vary by reportClass)..
        /// </param>
        /// <returns> An InputStream of the data.
        /// </returns>
        /// <throws>  DataSourceException </throws>
        public static java.io.InputStream convertToInputStream(System.Object data) 
    		{
    		// Null data and an empty byte array both give null rather than an empty stream.
    		if (data == null)
    			return null;
    		if (data is java.io.InputStream)
    			return (java.io.InputStream) data;
    		if (data is System.Byte[])
    		{
                if (((System.Byte[])data).Length == 0)
    				return null;
                return new java.io.ByteArrayInputStream((System.Byte[])data); // byte array input stream
    		}
    		// A string is taken as Base64 text: its UTF-8 bytes are decoded, so "QUJD" gives a
    		// stream of the three bytes 65, 66, 67.
    		if (data is System.String)
    			{
                try {
                    return new java.io.ByteArrayInputStream(Base64.decodeBase64(System.Text.Encoding.UTF8.GetBytes((System.String)data)));
                } catch (java.lang.Exception) {
                    throw new DataSourceException("Base64 decode error on query results", 10);
                }
    		}
    		// Any other type is an error with code 1 that names the runtime class.
    		throw new DataSourceException(("Query must return an InputStream, String, or byte[]. It is returning a " + ikvm.runtime.Util.getClassFromObject(data).getName()), DataSourceException.INVALID_SELECT);
		}

        public static System.Object lookupVariable(DataSourceNode[] stack, System.String var)
        {
            // Searches from the top of the stack down, so the innermost node that gives a non-null
            // value wins and outer nodes with the same name are shadowed; null slots are skipped.
            for (int i = stack.Length - 1; i >= 0; i--)
            {
                if (stack[i] == null)
                    continue;
                System.Object value = stack[i].getNativeVariable(stack, var);
                if (value != null)
                    return value;
            }
            // Null means no node on the stack returned a value, including when the stack is empty.
            return null;
        }

        public virtual void setProperties(ReportProperties properties)
        {
            this.properties = properties;
        }

        public virtual ReportProperties getProperties()
        {
            return this.properties;
        }
	}
}
