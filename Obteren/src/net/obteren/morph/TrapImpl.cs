namespace net.obteren.morph
{
	/// <summary>
	/// The .NET side of TRAP: stops in an attached debugger when debug mode is on, and does
	/// nothing otherwise.
	/// </summary>
	public class TrapImpl
	{
		/// <summary>True when traps stop in the debugger (set through TRAP.setDebugMode or the
		/// "debug" setting).</summary>
		public static bool debugMode;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void trap()
		{
			if (debugMode && System.Diagnostics.Debugger.IsAttached)
				System.Diagnostics.Debugger.Break();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void trap(bool b)
		{
			if (b)
				trap();
		}
	}
}
