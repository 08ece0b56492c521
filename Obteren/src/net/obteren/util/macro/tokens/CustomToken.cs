/*
 * Wraps a custom function method as a macro token. The constructor copies the function's name,
 * help text and argument metadata. Evaluation calls the method statically with one converted value
 * per argument token. Before each call, a registered "setmacrostate" custom function, if there is
 * one, is invoked with this token's macro state so the custom code can read where it runs.
 * Failures while converting or invoking become EquationException.
 */
using System;
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.env.CustomFunctions;
using net.obteren.xmlreport;

namespace net.obteren.util.macro.tokens {
public class CustomToken : FuncToken {

	/// <summary>
	/// The reflected method that evalIn invokes with a null target; its parameter types decide how
	/// each argument is converted.
	/// </summary>
	public CustomFunctionMethod method;

	/// <summary>
	/// Constructs a custom function token.
	/// </summary>
	public CustomToken(CustomFunctionMethod m, string fcnName, string  fcnFullName, string fcnDesc,
						 java.lang.Integer numArg, string[] argName, string[] argDesc, string[] ArgType) : base() {
		method = m;

        functionName = fcnName;
        functionFullName = fcnFullName;
        functionDescription = fcnDesc;
        numberOfArguments = numArg;
        argumentName = argName;
        argumentDescription = argDesc;
        argumentType = ArgType;

        category = "Custom";
	}

	/// <summary>
	/// Inidicates whether this function has only 1 argument.
	/// </summary>
	public override bool isUnary() {
		return false;
	}

    /// <summary>
    /// Evaluates this token.
    /// </summary>
    internal override object evalIn(DataSourceNode currentData, DataSourceNode[] repeatData, java.util.Locale locale, ReportProperties props) {
        java.lang.Class[] parmTypes = method.getParameterTypes();
        //some custom functions need to know where they are - setMacroState will get called automatically.

        int numTokens = tokens.size();
        int parmTypesLength = parmTypes.Length;
        // The argument count must equal the method's parameter count exactly, so there is no
        // handling here for optional or extra arguments.
        if (numTokens != parmTypesLength)
            throw new EquationException("Invalid number of parameters for custom function " + method.getName() + " (need " + parmTypesLength + "; found " + numTokens + ")");

        object[] parms = new Object[numTokens];
        for (int ix = 0; ix < parmTypesLength; ix++) {
            Object parm = getToken(ix).eval(currentData, repeatData, locale, props);
            if (!parmTypes[ix].isArray()) {
                // For a scalar parameter, an array result is unwrapped: no elements becomes null,
                // one element becomes that element, and more than one is an error.
                if (parm is object[]) {
                    object[] values = (object[]) parm;
                    if (values.Length == 0)
                        parm = null;
                    else if (values.Length == 1)
                        parm = values[0];
                    else
                        throw new EquationException("Custom function " + method.getName() + " returned an array, expected a scalar");
                }
                // A non-String value for a String parameter is converted with
                // java.lang.String.valueOf, so a number 5 becomes "5".
                if (parmTypes[ix].getName() == "java.lang.String" && !(parm is String))
                    parm = java.lang.String.valueOf(parm);

                try {
                    parms[ix] = ObterenWrapper.box(parm);
                }
                catch (Exception ex) {
                    // Only cast failures are reported as a parameter type mismatch, and any other
                    // exception from boxing is rethrown unchanged.
                    if (!(ex is InvalidCastException) && !(ex is java.lang.ClassCastException))
                        throw;
                    throw new EquationException("Invalid parameter type for custom function " + method.getName() + " (need " +
                            parmTypes[ix].getName() + "; found " + ikvm.runtime.Util.getClassFromObject(parm).getName() + ")");
                }
            }
            else {
                //an array parm, create if needed.
                if (!(parm is object[])) {
                    // For an array parameter, a scalar result is wrapped into a one-element array
                    // so the method always receives an array.
                    object[] arry = new object[1];
                    arry[0] = parm;
                    parm = arry;
                }
                ObterenWrapper.box((object[]) parm);
                parms[ix] = parm;
            }
        }

        CustomToken st = (CustomToken) MacroEvaluator.opsMap.get("setmacrostate");
        object[] stargs = new Object[1];
        // A token without macro state gets a new state built from nulls, so the state setter is
        // never handed null.
        if (macroState == null)
            macroState = new net.obteren.xmlreport.ObterenMacroState(null, null);
        stargs[0] = macroState;
        if (st != null) {
            try {
                st.method.invoke(null, stargs);
            }
            catch (Exception ex) {
                throw new EquationException("Error storing custom function state " + this.method.getName(), ex);
            }
        }

        try {
            object ret = this.method.invoke(null, parms);
            return ret;
        }
        catch (Exception ex) {
            throw new EquationException("Error executing custom function " + this.method.getName(), ex);
        }
    }

    public override string toString() {
        return method.getName();
    }
}//class
}//namespace
