using System;


namespace net.obteren.util.macro
{
	///
	// <p> The MacroResult holds the result of an equation calculation and the information
	// about the function that produced it: functionName, functionDescription,
	// numberOfArguments, and the name, description, value, type and text of each argument.
	// The functions in the macro pass the calculated information by the
	// MacroResult object to the MacroController.
	// <p> 
	//  


	public class MacroResult: java.lang.Object
	{
		// *@ function: MacroResult constructor.
		public  MacroResult(object eqVal)
		{
			// The value is kept as given, with no copy or conversion; it may be null.
			equationValue = eqVal;
		}

		/// <summary>
		/// Leaves every field at its default: null references and zero arguments.
		/// </summary>
		public MacroResult()
		{
		}


		public virtual void setEquationValue(object equationValue)
		{
			this.equationValue = equationValue;
		}

		public virtual void setFunctionName(string functionName)
		{
			this.functionName = functionName;
		}

		public virtual void setFunctionDescription(string functionDescription)
		{
			this.functionDescription = functionDescription;
		}

		public virtual void setFunctionValue(object functionValue)
		{
			this.functionValue = functionValue;
		}

		public virtual void setNumberOfArguments(int numberOfArguments)
		{
			this.numberOfArguments = numberOfArguments;
		}

		/// <summary>
		/// The array is stored by reference, so later changes by the caller show through the
		/// getter.
		/// </summary>
		public virtual void setArgumentName(string[] argumentName)
		{
			this.argumentName = argumentName;
		}

		public virtual void setArgumentDescription( string[] argumentDescription)
		{
			this.argumentDescription = argumentDescription;
		}

		/// <summary>
		/// Values are not checked against argumentName or numberOfArguments; keeping the lengths in
		/// step is up to the caller.
		/// </summary>
		public virtual void setArgumentValue(object[] argumentValue)
		{
			this.argumentValue = argumentValue;
		}

		public virtual void setArgumentType(string[] argumentType)
		{
			this.argumentType = argumentType;
		}

		/// <summary>
		/// Entries may be null for arguments that were not passed as text.
		/// </summary>
		public virtual void setArgumentText(string[] argumentText)
		{
			this.argumentText = argumentText;
		}


		public virtual void setFunctionPrefix(string functionPrefix)
		{
			this.functionPrefix = functionPrefix;
		}


		public virtual void setFunctionPostfix(string functionPostfix)
		{
			this.functionPostfix = functionPostfix;
		}


		public virtual object getEquationValue()
		{
			return equationValue;
		}

		public virtual string getFunctionName()
		{
			return functionName;
		}

		public virtual string getFunctionDescription()
		{
			return functionDescription;
		}

		public virtual object getFunctionValue()
		{
			return functionValue;
		}

		public virtual int getNumberOfArguments()
		{
			return numberOfArguments;
		}

		public virtual string[] getArgumentName()
		{
			return argumentName;
		}

		public virtual string[] getArgumentDescription()
		{
			return argumentDescription;
		}

		/// <summary>
		/// Returns the stored array itself, not a copy.
		/// </summary>
		public virtual object[] getArgumentValue()
		{
			return argumentValue;
		}

		public virtual string[] getArgumentType()
		{
			return argumentType;
		}

		public virtual string[] getArgumentText()
		{
			return argumentText;
		}


		public virtual string getFunctionPostfix()
		{
			return functionPostfix;
		}


		public virtual string getFunctionPrefix()
		{
			return functionPrefix;
		}

		// equation calculation result
		private object equationValue;
		// the function name in the equation expression.*/
		private string functionName;
		// the description of the function in macro.*/
		private string functionDescription;
		// the return value of the function.*/
		private object functionValue;
		// the number of parameters of the function.*/
		private int numberOfArguments;
		// the name of the parameters of the function.*/
		private string[] argumentName;
		// the description of the parameters of the function.*/
		private string[] argumentDescription;
		// the value of the parameters of the function.*/
		private object[] argumentValue;
		// the type of the parameters of the function.*/
		private string[] argumentType;
		// the text passed into the function. may be null if not passed as text.*/
		private string[] argumentText;
		// the prefix of the function in macro.*/
		private string functionPrefix;
		// the postfix of the function in macro.*/
		private string functionPostfix;
	}

}
