/*
 * Loads a callback implementation from an assembly file named by the "callback.class" property.
 * registerObterenCallbacks reads the path and findCallbacksAndRegister loads the assembly and
 * scans its types. The first type that containsCallbacks accepts is instantiated and passed to
 * ObterenCallback.init, and the scan then stops. A null or empty path, or a load failure caught as
 * java.lang.Exception, is only logged as a warning.
 */
using System;
using System.Reflection;
using net.obteren.util.callback;
namespace net.obteren.env
{
	
	public abstract class SystemWrapperBase : java.lang.Object
	{
		/// <summary>
		/// Assigned by the static constructor, which runs before any static method here uses it.
		/// </summary>
		private static Logger log;
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void  registerObterenCallbacks()
		{
			System.String classname = net.obteren.xmlreport.SystemProperties.props.getString("callback.class");
			if (net.obteren.util.StringUtils.isNullOrEmpty(classname))
			{
				log.warn("Obteren callbacks: " + classname + ": no such file");
				return ;
			}
			try
			{
				findCallbacksAndRegister(classname);
			}
			catch (java.lang.Exception e)
			{
				log.warn("Obteren callbacks: " + classname + ": load failed: " + java.lang.Throwable.instancehelper_getMessage(e), e);
			}
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void  findCallbacksAndRegister(System.String classname)
		{
			// The property value is used as a file path, and LoadFile requires an absolute path.
			System.Reflection.Assembly callbackAssembly = System.Reflection.Assembly.LoadFile(classname);
			System.Type[] types = callbackAssembly.GetTypes();
			for (int i = 0; i < types.Length; i++)
			{
				System.Type type = types[i];
				if (containsCallbacks(type))
				{
					// Creating the instance needs a parameterless constructor. If no type matches,
					// nothing is registered and nothing is logged.
					System.Object obterenCallback = System.Activator.CreateInstance(type);
					net.obteren.util.callback.ObterenCallback.init((IObterenCallback) obterenCallback);
					return ;
				}
			}
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static bool containsCallbacks(System.Type type)
		{
			// The check goes through the Java class view so that a .NET type can be tested against
			// the Java interface IObterenCallback.
			java.lang.Class clazz = ikvm.runtime.Util.getFriendlyClassFromType(type);
			return ikvm.@internal.ClassLiteral<IObterenCallback>.Value.isAssignableFrom(clazz);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal SystemWrapperBase()
		{
		}
		static SystemWrapperBase()
		{
			log = Logger.getLogger(ikvm.@internal.ClassLiteral<SystemWrapperBase>.Value);
		}
	}
}
