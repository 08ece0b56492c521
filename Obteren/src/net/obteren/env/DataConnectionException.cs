/*
 * Carries a data-connection failure together with up to four connection details: connector class,
 * connection string, server and database. The richer constructors store these in fields and also
 * fold them into the message through buildMessage, so the text shows only the details that were
 * given. The constructors come in pairs that differ only in taking a System.Exception or a
 * java.lang.Exception as cause. setProperties can fill in details afterwards, but those later
 * values reach only the getters, not the message already built.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using IKVM.Attributes;
using java.lang;
using net.obteren.util;
using Class = java.lang.Class;
using Exception = System.Exception;
namespace net.obteren.env
{
	[Serializable]
	public class DataConnectionException : ObterenException
	{
		[LineNumberTable(new byte[] { 159, 179, 105 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DataConnectionException(string str)
			: base(str)
		{
		}

		[LineNumberTable(new byte[] { 13, 106 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DataConnectionException(string str, Exception t)
			: base(str, t)
		{
		}

		/// <summary>
		/// The message is str1, a semicolon, then the non-empty details; for example str1 "open
		/// failed", connector "X", server "db1" and nulls elsewhere give "open
		/// failed;connectorclass=X;server=db1;".
		/// </summary>
		[LineNumberTable(new byte[]
		{
			75, 127, 21, 103, 103, 104, 104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DataConnectionException(string str1, string str2, string str3, string str4, string str5, Exception t)
			: base(new StringBuilder().append(str1).append(";").append(buildMessage(str2, str3, str4, str5)).toString(), t)
		{
			this.connectorClass = str2;
			this.connectionString = str3;
			this.serverName = str4;
			this.databaseName = str5;
		}

		[LineNumberTable(new byte[]
		{
			83, 102, 104, 127, 12, 104, 127, 17,
			104, 127, 12, 104, 127, 12
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string buildMessage(string a, string b, string c, string d)
		{
			// Each detail becomes key=value; and is added only when not null or empty, in the
			// fixed order connector class, connection string, server, database; with all four
			// empty the result is an empty string.
			StringBuilder stringBuilder = new StringBuilder();
			if (!StringUtils.isNullOrEmpty(a))
			{
				stringBuilder.append(new StringBuilder().append("connectorclass=").append(a).append(";").toString());
			}
			if (!StringUtils.isNullOrEmpty(b))
			{
				// The connection string goes through StringUtils.scrubPassword before it reaches
				// the message.
				stringBuilder.append(new StringBuilder().append("connectionstring=").append(StringUtils.scrubPassword(b)).append(";").toString());
			}
			if (!StringUtils.isNullOrEmpty(c))
			{
				stringBuilder.append(new StringBuilder().append("server=").append(c).append(";").toString());
			}
			if (!StringUtils.isNullOrEmpty(d))
			{
				stringBuilder.append(new StringBuilder().append("database=").append(d).append(";").toString());
			}
			return stringBuilder.toString();
		}

		[LineNumberTable(new byte[] { 0, 106 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DataConnectionException(string str, java.lang.Exception e)
			: base(str, e)
		{
		}

		/// <summary>
		/// Only the connector class is recorded; the other three details stay null until
		/// setProperties supplies them.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			26, 127, 18, 103
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DataConnectionException(string str1, string str2, java.lang.Exception e)
			: base(new StringBuilder().append(str1).append(";").append(buildMessage(str2, null, null, null)).toString(), e)
		{
			this.connectorClass = str2;
		}

		[LineNumberTable(new byte[]
		{
			39, 127, 18, 103
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DataConnectionException(string str1, string str2, Exception t)
			: base(new StringBuilder().append(str1).append(";").append(buildMessage(str2, null, null, null)).toString(), t)
		{
			this.connectorClass = str2;
		}

		[LineNumberTable(new byte[]
		{
			56, 127, 21, 103, 103, 104, 104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DataConnectionException(string str1, string str2, string str3, string str4, string str5, java.lang.Exception e)
			: base(new StringBuilder().append(str1).append(";").append(buildMessage(str2, str3, str4, str5)).toString(), e)
		{
			this.connectorClass = str2;
			this.connectionString = str3;
			this.serverName = str4;
			this.databaseName = str5;
		}

		public virtual string getConnectorClass()
		{
			return connectorClass;
		}

		/// <summary>
		/// A null argument keeps the current value, while an empty string does replace it; the
		/// message built by the constructor is not changed.
		/// </summary>
		public virtual void setProperties(string connectionString, string serverName, string databaseName)
		{
			if (connectionString != null)
			{
				this.connectionString = connectionString;
			}
			if (serverName != null)
			{
				this.serverName = serverName;
			}
			if (databaseName != null)
			{
				this.databaseName = databaseName;
			}
		}

		public virtual string getConnectionString()
		{
			return connectionString;
		}

		public virtual string getServerName()
		{
			return serverName;
		}

		public virtual string getDatabaseName()
		{
			return databaseName;
		}

		/// <summary>
		/// Serialization constructor: it passes the data to the base type and sets none of the four
		/// detail fields itself.
		/// </summary>
		[HideFromJava]
		protected DataConnectionException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		private string connectorClass;

		private string connectionString;

		private string serverName;

		private string databaseName;
	}
}
