/*
 * Wraps a MySQL text command built from the provider factory. Values are bound as parameters named
 * ?p followed by their index, and command text is rewritten through the MySQL syntax before it is
 * stored. ExecuteInsert returns the new row's id, and readers come back wrapped.
 */
using System;
using System.Data;
using System.Data.Common;
using net.obteren.utils.ado.MySql;

namespace net.obteren.utils.ado.MySql {
	/// <summary>
	/// MySql connections differ in two ways:<br />
	/// 1) Parameters are named '?pN'.<br />
	/// 2) 'select last_insert_id()' must appear at the end of the command.
	/// </summary>
	internal class WrMySqlCommand : WrCommand {
		private readonly DbProviderFactory provider;
		private readonly WrSyntax syntax;

		public WrMySqlCommand(DbProviderFactory provider) {
			this.provider = provider;
			syntax = new WrMySqlSyntax(provider);
			cmd = provider.CreateCommand();
			cmd.CommandType = CommandType.Text;
		}

		public override void Set(int ind, object value) {
			// A null value becomes DBNull so the provider sends SQL NULL.
			if (null == value)
				value = DBNull.Value;

			DbParameter param = provider.CreateParameter();
			// Index 3 becomes "?p3", so the command text must use matching ?pN placeholders.
			param.ParameterName = "?p" + ind;
			param.Value = value;
			cmd.Parameters.Add(param);
		}

		public override long ExecuteInsert(string pkName) {
			// The new id is read as the scalar result of the appended select and cast to long.
			cmd.CommandText += "; select LAST_INSERT_ID()";
			return (long)cmd.ExecuteScalar();
		}

		public override string CommandText {
			get {
				return cmd.CommandText;
			}
			set {
				// Trap fires when the text has a '?' but none in the ?pN form.
				Ixberia.net.obteren.utils.Trap.trap(value.Contains("?") && !value.Contains("?p"));
				cmd.CommandText = syntax.ConvertSelect(value);
			}
		}

		public override IDataReader ExecuteReader() {
			return new WrMySqlDataReader(cmd.ExecuteReader());
		}

		public override IDataReader ExecuteReader(CommandBehavior behavior) {
			return new WrMySqlDataReader(cmd.ExecuteReader(behavior));
		}
	}
}
