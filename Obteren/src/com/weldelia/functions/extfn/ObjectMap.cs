/*
 * Turns a wrapped Java object into an XPath map whose entries call that object's public instance
 * methods. call hands the argument's ObjectValue to toMap. toMap asks makeMethodMap for a
 * key-to-function map over the object's class, binds the object as each function's first argument,
 * and adds a "this" entry that returns the object itself. makeMethodMap keeps only keys that name
 * exactly one method, and makeFunction turns each such method into a function item by looking it
 * up in the Java extension library. The method listing uses one caller identity, created on first
 * use by getCallerId.
 */
using System;
using net.sf.saxon;
using net.sf.saxon.expr;
using net.sf.saxon.functions;
using net.sf.saxon.om;
using net.sf.saxon.trans;
using net.sf.saxon.value;
using IKVM.Attributes;
using IKVM.Runtime;
using System.Runtime.CompilerServices;
using ikvm.@internal;
using java.io;
using java.lang;
using java.lang.reflect;
using net.sf.saxon.expr.instruct;
using net.sf.saxon.functions.hof;
using net.sf.saxon.lib;
using net.sf.saxon.ma.map;
using net.sf.saxon.sxpath;
using net.sf.saxon.type;
using com.weldelia.config;
using java.util;

namespace com.weldelia.functions.extfn
{
	public class ObjectMap : SystemFunction
	{
		/// <summary>
		/// Created on first use by getCallerId and then reused for every getMethods call.
		/// </summary>
		private static CallerID callerId;

		[LineNumberTable(41)]
		public ObjectMap()
		{
		}

		/// <summary>
		/// Builds the key-to-function map. When required is non-null, only a key equal to it is
		/// collected, so the result has at most that one entry.
		/// </summary>
		[Signature("(Lnet/sf/saxon/Configuration;Ljava/lang/Class;Ljava/lang/String;)Ljava/util/Map<Ljava/lang/String;Lnet/sf/saxon/om/Function;>;")]
		[LineNumberTable(new byte[]
	{
		63, 134, 102, 198, 108, 123, 115, 113, 138, 127,
		55, 109, 138, 139, 105, 235, 57, 232, 59, 235,
		83, 114, 136, 127, 5, 120, 100, 144, 98
	})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Map makeMethodMap(Configuration config, Class javaClass, string required)
		{
			HashMap hashMap = new HashMap();
			// Holds every key ever seen, so a key removed as ambiguous is not added again by a
			// third method with the same key.
			HashSet hashSet = new HashSet();
			// Holds the keys that currently map to exactly one method.
			HashMap hashMap2 = new HashMap();
			foreach (Method method in javaClass.getMethods(ObjectMap.getCallerId()))
			{
				if (Modifier.isPublic(method.getModifiers()) && !Modifier.isStatic(method.getModifiers()) && !method.isSynthetic())
				{
					// Each method is offered under its bare name and under name_arity. With foo()
					// and foo(int), "foo" is dropped as shared but "foo_0" and "foo_1" both stay.
					// With foo(int) and foo(String), both "foo" and "foo_1" are lost.
					string[] array = new string[]
					{
						method.getName(),
						method.getName() + "_" + ((Executable)method).getParameterCount()
					};
					int num = array.Length;
					for (int i = 0; i < num; i++)
					{
						string text = array[i];
						if (required == null || java.lang.String.instancehelper_equals(required, text))
						{
							// A second method under the same key makes the key ambiguous, so its
							// entry is removed rather than replaced.
							if (((Set)hashSet).contains(text))
							{
								((Map)hashMap2).remove(text);
							}
							else
							{
								((Set)hashSet).add(text);
								((Map)hashMap2).put(text, method);
							}
						}
					}
				}
			}
			JavaExtensionLibrary extensionLibrary = new JavaExtensionLibrary((ProfessionalConfiguration)config);
			IndependentContext independentContext = new IndependentContext(config);
			Iterator iterator = ((Map)hashMap2).entrySet().iterator();
			while (iterator.hasNext())
			{
				Map.Entry entry = (Map.Entry)iterator.next();
				Function function = ObjectMap.makeFunction(extensionLibrary, independentContext, javaClass, (Method)entry.getValue());
				// Methods for which the library yields no function item are left out of the
				// result.
				if (function != null)
				{
					hashMap.put(entry.getKey(), function);
				}
			}
			return hashMap;
		}

		/// <summary>
		/// The map stays empty unless the licensed feature and the OBJECT_MAP_FUNCTIONS property
		/// are both on; in that case it is returned without even a "this" entry.
		/// </summary>
		[LineNumberTable(new byte[]
	{
		28, 103, 102, 111, 103, 162, 110, 127, 2, 111,
		110, 101, 107, 106, 98, 109, 120
	})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static MapItem toMap(Configuration config, ObjectValue value, string required)
		{
			object @object = value.getObject();
			DictionaryMap dictionaryMap = new DictionaryMap();
			if (!config.isLicensedFeature(8) || !config.getBooleanProperty(Feature.OBJECT_MAP_FUNCTIONS))
			{
				return dictionaryMap;
			}
			Map map = ObjectMap.makeMethodMap(config, java.lang.Object.instancehelper_getClass(@object), required);
			Iterator iterator = map.keySet().iterator();
			while (iterator.hasNext())
			{
				string text = (string)iterator.next();
				Function function = (Function)map.get(text);
				// Only slot 0 is bound, to the object itself, and the null slots stay open. A
				// two-parameter method of arity 3 therefore becomes a two-argument entry.
				Sequence[] staticArgs = new Sequence[function.getArity()];
				staticArgs[0] = value;
				CurriedFunction item = new CurriedFunction(function, staticArgs);
				dictionaryMap.initialPut(text, item);
			}
			Callable callable = new ObjectMap.ObjectValueCallable(value);
			// The "this" entry is a zero-argument function that returns the original ObjectValue.
			// It is put after the method entries.
			dictionaryMap.initialPut("this", new CallableFunction(0, callable, AnyFunctionType.getInstance()));
			return dictionaryMap;
		}

		/// <summary>
		/// Looks the method up as an extension function named after it, in a java: namespace built
		/// from the host class. The arity counts the target object as an extra first argument, so
		/// m(String) gives 2. A leading XPathContext parameter is not counted, so m(XPathContext,
		/// String) also gives 2. An XPathException from the lookup is rethrown as AssertionError.
		/// </summary>
		[LineNumberTable(new byte[]
	{
		104, 117, 127, 6, 103, 100, 120, 132, 104, 127,
		4, 98
	})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static Function makeFunction(JavaExtensionLibrary library, StaticContext env, Class hostClass, Method method)
		{
			Function functionItem;
			try
			{
				StructuredQName lexicalName = new StructuredQName("java", "java:" + hostClass.getName() + "?void=this", ((Member)method).getName());
				int parameterCount = ((Executable)method).getParameterCount();
				int num = 1 + parameterCount;
				if (parameterCount >= 1 && object.Equals(((Executable)method).getParameterTypes()[0], ClassLiteral<XPathContext>.Value))
				{
					num += -1;
				}
				SymbolicName.F name = new SymbolicName.F(lexicalName, num);
				functionItem = library.getFunctionItem(name, env);
			}
			catch (XPathException ex)
			{
				throw new AssertionError(ex);
			}
			return functionItem;
		}

		[LineNumberTable(new byte[]
	{
		12, 110
	})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"net.sf.saxon.trans.XPathException"
		})]
		public virtual MapItem call(XPathContext context, Sequence[] arguments)
		{
			// Only the first item of the first argument is used, and a null required collects
			// every method.
			ObjectValue value = (ObjectValue)arguments[0].head();
			return ObjectMap.toMap(context.getConfiguration(), value, null);
		}

		[Throws(new string[]
		{
			"net.sf.saxon.trans.XPathException"
		})]
		private static Sequence getThis(ObjectValue value, XPathContext context, Sequence[] arguments)
		{
			return value;
		}

		/// <summary>
		/// Gives the type of a method entry as the curried map entry sees it: the same result type,
		/// with the argument types minus the first, which toMap binds to the object. Returns null
		/// for an unknown name.
		/// </summary>
		private static SequenceType getFieldType(Map methods, string name)
		{
			Function function = (Function)methods.get(name);
			if (function == null)
			{
				return null;
			}
			FunctionItemType functionItemType = function.getFunctionItemType();
			SequenceType resultType = functionItemType.getResultType();
			SequenceType[] argumentTypes = functionItemType.getArgumentTypes();
			SequenceType[] remainingTypes = (SequenceType[])Arrays.copyOfRange(argumentTypes, 1, argumentTypes.Length);
			SpecificFunctionType functionType = new SpecificFunctionType(remainingTypes, resultType);
			return SequenceType.makeSequenceType(functionType, 16384);
		}

		/// <summary>
		/// Creates the shared caller identity on the first call.
		/// </summary>
		internal static CallerID getCallerId()
		{
			if (callerId == null)
			{
				callerId = new ObjectMap.ObjectMapCallerID();
			}
			return callerId;
		}

		/// <summary>
		/// Lets CallableFunction return the captured object for the "this" entry, ignoring context
		/// and arguments.
		/// </summary>
		private sealed class ObjectValueCallable : Callable
		{
			private readonly ObjectValue value;

			internal ObjectValueCallable(ObjectValue value)
			{
				this.value = value;
			}

			public Sequence call(XPathContext context, Sequence[] arguments)
			{
				return ObjectMap.getThis(value, context, arguments);
			}
		}

		private sealed class ObjectMapCallerID : CallerID
		{
			internal ObjectMapCallerID()
			{
			}
		}
	}
}
