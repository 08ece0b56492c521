using System;
using IKVM.Attributes;
using net.obteren.morph;
namespace net.obteren.env
{
	
	/// <summary> This class defines a trap (break point) that can be triggered only when debugging.
	/// You can control when debugging happens via <code>TRAP.setDebugMode(b)</code>. The current debug
	/// mode can be read with <code>TRAP.isDebugMode()</code>.
	/// </summary>
	[Serializable]
	public class TRAP:java.lang.RuntimeException
	{
		/// <summary> This method hits a break point at the point in the code it is called if
		/// debugging is turned on.
		/// </summary>
		/// <seealso cref="setDebugMode">
		/// </seealso>
		/// <seealso cref="isDebugMode">
		/// </seealso>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void  trap()
		{
			TrapImpl.trap();
		}
		
		/// <summary> This method hits a break point at the point in the code it is called if
		/// debugging is turned on and the passed expression is true.
		/// </summary>
		/// <seealso cref="setDebugMode">
		/// </seealso>
		/// <seealso cref="isDebugMode">
		/// </seealso>
		/// <param name="b">The expression to determine if it is interesting enough to stop at.
		/// </param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void  trap(bool b)
		{
			TrapImpl.trap(b);
		}
		
		/// <summary>
		/// true if debugMode is set, which will trigger trap break points to execute.
		/// </summary>
		/// <returns> current setDebugMode value.
		/// </returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static bool isDebugMode()
		{
			// This reads the shared static flag in TrapImpl, so any change made through TrapImpl
			// shows here as well.
			return TrapImpl.debugMode;
		}
		
		/// <summary>Sets debug mode so that trap break points will execute - otherwise
		/// trap breaks are ignored.</summary>
		/// <param name="b">If true trap break points execute.
		/// </param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void  setDebugMode(bool b)
		{
			// This writes the same shared static flag, so it affects every caller process-wide.
			int bbit = (b)?1:0;
			TrapImpl.debugMode = bbit != 0;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public TRAP()
		{
		}
		/// <summary>
		/// The "debug" setting is read once, when TRAP is first used; a later call to setDebugMode
		/// overrides it.
		/// </summary>
		static TRAP()
		{
			System.String dbg = net.obteren.env.ObterenWrapper.getProperty("debug");
			// When the setting is missing, the default in TrapImpl is left alone; any value other
			// than exactly "true" switches debug mode off.
			if (dbg != null)
				net.obteren.morph.TrapImpl.debugMode = java.lang.String.instancehelper_equals(dbg, "true");
		}
		/// <summary>
		/// Serialization constructor; it is needed so the exception can be rebuilt across
		/// serialization boundaries.
		/// </summary>
		[HideFromJavaAttribute]
		protected TRAP(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context):base(info, context)
		{
		}
	}
}
