/*
 * Links a compiled library module into a module that imports it. Every function definition in the
 * library's global function library is declared in the importer's top-level module. Every library
 * global variable is re-created under the importer's package data, keeping its name, required
 * type, body, line number and system id, and is linked back to the library variable it came from.
 */
using IKVM.Attributes;
using IKVM.Runtime;
using java.util;
using net.sf.saxon;
using net.sf.saxon.expr;
using net.sf.saxon.expr.instruct;
using net.sf.saxon.expr.sort;
using net.sf.saxon.functions;
using net.sf.saxon.lib;
using net.sf.saxon.pattern;
using net.sf.saxon.query;
using net.sf.saxon.trace;
using net.sf.saxon.trans.rules;
using net.sf.saxon.@value;
using net.sf.saxon.z;
using Sharpen;

namespace com.weldelia.expr
{
	public class QueryLibraryImpl : QueryLibrary
	{
		[LineNumberTable(new byte[]
		{
			159, 158, 105
		})]
		public QueryLibraryImpl(StaticQueryContext sqc) : base(sqc)
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 169, 103, 111, 108, 113, 98, 191, 
			4, 118, 109, 109, 109, 109, 109, 109, 
			104, 104, 101
		})]
		public override void link(QueryModule importer)
		{
			XQueryFunctionLibrary globalFunctionLibrary = getGlobalFunctionLibrary();
			Iterator iterator = globalFunctionLibrary.getFunctionDefinitions();
			while (iterator.hasNext())
			{
				XQueryFunction function = (XQueryFunction)iterator.next();
				// Functions go into the importer's top-level module, whereas the variables below
				// are declared on the importer itself.
				importer.getTopLevelModule().getGlobalFunctionLibrary().declareFunction(function);
			}
			iterator = getGlobalVariables().iterator();
			while (iterator.hasNext())
			{
				GlobalVariable globalVariable = (GlobalVariable)iterator.next();
				// A GlobalParam source gives a GlobalParam copy, so parameters stay parameters;
				// any other variable becomes a plain GlobalVariable.
				GlobalVariable globalVariable2 = (globalVariable as GlobalParam == null) ? new GlobalVariable() : new GlobalParam();
				globalVariable2.setPackageData(importer.getPackageData());
				globalVariable2.setVariableQName(globalVariable.getVariableQName());
				globalVariable2.setRequiredType(globalVariable.getRequiredType());
				globalVariable2.setBody(globalVariable.getBody());
				globalVariable2.setLineNumber(globalVariable.getLineNumber());
				globalVariable2.setSystemId(globalVariable.getSystemId());
				globalVariable2.setOriginalVariable(globalVariable);
				importer.declareVariable(globalVariable2);
			}
		}
	}
}
