// Replacement for the Java runtime (IKVM + JDK): java.lang.StackTraceElement, one frame of a .NET stack trace.

using System.Diagnostics;

namespace java.lang
{
	[global::System.Serializable]
	public sealed class StackTraceElement : Object
	{
		private readonly string declaringClass;
		private readonly string methodName;
		private readonly string fileName;
		private readonly int lineNumber;

		public StackTraceElement(string declaringClass, string methodName, string fileName, int lineNumber)
		{
			this.declaringClass = declaringClass;
			this.methodName = methodName;
			this.fileName = fileName;
			this.lineNumber = lineNumber;
		}

		internal static StackTraceElement[] of(global::System.Exception e)
		{
			return of(new StackTrace(e, true));
		}

		internal static StackTraceElement[] of(StackTrace trace)
		{
			StackFrame[] frames = trace.GetFrames() ?? new StackFrame[0];
			var elements = new global::System.Collections.Generic.List<StackTraceElement>();
			foreach (StackFrame frame in frames)
			{
				global::System.Reflection.MethodBase method = frame.GetMethod();
				if (method == null)
				{
					continue;
				}
				string type = method.DeclaringType == null ? "" : Class.of(method.DeclaringType).getName();
				int line = frame.GetFileLineNumber();
				elements.Add(new StackTraceElement(type, method.Name, frame.GetFileName(), line == 0 ? -1 : line));
			}
			return elements.ToArray();
		}

		public string getClassName()
		{
			return declaringClass;
		}

		public override string toString()
		{
			string where = fileName == null ? "Unknown Source" : (lineNumber >= 0 ? global::System.IO.Path.GetFileName(fileName) + ":" + lineNumber : global::System.IO.Path.GetFileName(fileName));
			return declaringClass + "." + methodName + "(" + where + ")";
		}

		public override bool equals(object obj)
		{
			return obj is StackTraceElement other && declaringClass == other.declaringClass && methodName == other.methodName
				&& fileName == other.fileName && lineNumber == other.lineNumber;
		}

		public override int hashCode()
		{
			// Leaves fileName out and applies fewer factors of 31 than Java's
			// StackTraceElement.hashCode, so the values differ from Java's, though equal elements
			// still hash alike.
			return 31 * String.instancehelper_hashCode(declaringClass ?? "") + String.instancehelper_hashCode(methodName ?? "") + lineNumber;
		}
	}
}
