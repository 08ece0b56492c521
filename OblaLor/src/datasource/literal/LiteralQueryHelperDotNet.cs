/*
 * Exposes the engine's literal query helper through the .NET query-helper interface. IsSelect
 * answers false for every input, so no literal text is classed as a select query.
 */
using System;
using System.Collections.Generic;
using Ixberia.net.obteren.utils;
using OblaLor.net.obteren.datasource.abstract_datasource;

namespace OblaLor.net.obteren.datasource.literal
{
	public class LiteralQueryHelperDotNet : global::net.obteren.datasource.literal.LiteralQueryHelper, IDataSourceDotNetQueryHelper
	{
		public string substituteVariablesDotNet(string[] queryParts, object[] toInsert, string query, List<global::net.obteren.datasource.abstract_datasource.VarResults> parameters)
		{
			Trap.trap();

			throw new NotImplementedException();
		}

		public bool IsSelect(string select)
		{
			Trap.trap();

			return false;
		}
	}
}
