// Replacement for the Java runtime (JDK): how JAXB binds classes to XML, read by reflection from their annotations
// (javax.xml.bind.annotation): the root element of a class, and the elements and attributes its fields and
// properties (getX/setX) stand for. A list field's item class comes from its IKVM Signature attribute.

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using javax.xml.bind.annotation;
using javax.xml.bind.annotation.adapters;

namespace javax.xml.bind
{
	internal sealed class XmlBinding
	{
		private const string DefaultName = "##default";
		private static readonly ConcurrentDictionary<Type, ClassBinding> classes = new ConcurrentDictionary<Type, ClassBinding>();

		private readonly Type[] roots;

		internal XmlBinding(Type[] roots)
		{
			this.roots = roots;
		}

		/// <summary>The class of the context whose root element has the name.</summary>
		internal Type rootFor(string name)
		{
			// Names are matched by local name alone, here and in ClassBinding; unlike JAXB, the
			// element's namespace URI plays no part.
			foreach (Type t in roots)
				if (rootName(t) == name)
					return t;
			throw new JAXBException("unexpected element \"" + name + "\"");
		}

		internal static string rootName(Type t)
		{
			XmlRootElementAttribute root = t.GetCustomAttribute<XmlRootElementAttribute>(false);
			if (root != null && root.name != DefaultName)
				return root.name;
			return decapitalize(t.Name);
		}

		private static string decapitalize(string s)
		{
			return s.Length == 0 ? s : char.ToLowerInvariant(s[0]) + s.Substring(1);
		}

		internal static ClassBinding of(Type t)
		{
			return classes.GetOrAdd(t, type => new ClassBinding(type));
		}

		internal static object create(Type t)
		{
			try
			{
				return Activator.CreateInstance(t, true);
			}
			catch (Exception e)
			{
				throw new JAXBException(t.FullName + " has no usable no-argument constructor", e);
			}
		}

		internal static XmlAdapter adapterOf(Type adapterType)
		{
			return adapterType == null ? null : (XmlAdapter)create(adapterType);
		}

		internal static bool simple(Type t)
		{
			return t == typeof(string) || t.IsPrimitive || t.IsEnum || t == typeof(byte[])
				|| t == typeof(java.lang.Integer) || t == typeof(java.lang.Long) || t == typeof(java.lang.Double)
				|| t == typeof(java.lang.Float) || t == typeof(java.lang.Short) || t == typeof(java.lang.Boolean)
				|| typeof(java.lang.Enum).IsAssignableFrom(t);
		}

		/// <summary>Text of XML as a value of the type (null for null text).</summary>
		internal static object convert(string s, Type t)
		{
			if (s == null || t == typeof(string))
				return s;
			string v = s.Trim();
			try
			{
				if (t == typeof(int)) return int.Parse(v, CultureInfo.InvariantCulture);
				if (t == typeof(long)) return long.Parse(v, CultureInfo.InvariantCulture);
				if (t == typeof(short)) return short.Parse(v, CultureInfo.InvariantCulture);
				if (t == typeof(double)) return double.Parse(v, CultureInfo.InvariantCulture);
				if (t == typeof(float)) return float.Parse(v, CultureInfo.InvariantCulture);
				if (t == typeof(bool)) return v == "true" || v == "1";
				if (t == typeof(java.lang.Integer)) return java.lang.Integer.valueOf(int.Parse(v, CultureInfo.InvariantCulture));
				if (t == typeof(java.lang.Long)) return java.lang.Long.valueOf(long.Parse(v, CultureInfo.InvariantCulture));
				if (t == typeof(java.lang.Double)) return java.lang.Double.valueOf(double.Parse(v, CultureInfo.InvariantCulture));
				if (t == typeof(java.lang.Float)) return new java.lang.Float(float.Parse(v, CultureInfo.InvariantCulture));
				if (t == typeof(java.lang.Short)) return new java.lang.Short(short.Parse(v, CultureInfo.InvariantCulture));
				if (t == typeof(java.lang.Boolean)) return java.lang.Boolean.valueOf(v == "true" || v == "1");
				if (t == typeof(byte[])) return Convert.FromBase64String(v);
				// Unlike JAXB, a .NET enum name matches whatever its case, and for a Java enum
				// (below) the upper-cased text matches too.
				if (t.IsEnum) return Enum.Parse(t, v, true);
			}
			catch (FormatException)
			{
				// JAXB leaves a value that does not parse at its default.
				return t.IsValueType ? Activator.CreateInstance(t) : null;
			}
			catch (OverflowException)
			{
				return t.IsValueType ? Activator.CreateInstance(t) : null;
			}
			if (typeof(java.lang.Enum).IsAssignableFrom(t))
				return enumConstant(v, t);
			return s;
		}

		/// <summary>The Java enum constant named by the text (as it is, or upper-cased).</summary>
		private static object enumConstant(string v, Type t)
		{
			// Unlike JAXB, which takes only the exact constant name, this also accepts the text
			// upper-cased, so "red" finds RED.
			foreach (string name in new[] { v, v.ToUpperInvariant() })
			{
				FieldInfo f = t.GetField(name, BindingFlags.Public | BindingFlags.Static);
				if (f != null && f.FieldType == t)
					return f.GetValue(null);
			}
			return null;
		}

		/// <summary>A value as the text of XML.</summary>
		internal static string format(object v)
		{
			switch (v)
			{
				case null:
					return null;
				case string s:
					return s;
				case bool b:
					return b ? "true" : "false";
				case double d:
					// Unlike JAXB, which prints a double as Java does (1.0), the round-trip format
					// here gives 1.
					return d.ToString("R", CultureInfo.InvariantCulture);
				case float f:
					return f.ToString("R", CultureInfo.InvariantCulture);
				case byte[] bytes:
					return Convert.ToBase64String(bytes);
				case java.lang.Enum e:
					return e.name();
				case IFormattable n:
					return n.ToString(null, CultureInfo.InvariantCulture);
				default:
					return java.lang.Object.instancehelper_toString(v);
			}
		}

		/// <summary>The .NET type a JVM type signature names ("Lpkg/Outer$Inner;"), looked up beside the field's class.</summary>
		internal static Type signatureType(string signature, Type near)
		{
			int lt = signature.IndexOf('<'), gt = signature.LastIndexOf('>');
			if (lt < 0 || gt < lt)
				return null;
			string inner = signature.Substring(lt + 1, gt - lt - 1);
			if (inner.StartsWith("L") && inner.EndsWith(";"))
				inner = inner.Substring(1, inner.Length - 2);
			string name = inner.Replace('/', '.').Replace('$', '+');
			Type t = near.Assembly.GetType(name);
			if (t != null)
				return t;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				if ((t = a.GetType(name)) != null)
					return t;
			// A signature kept from before a package was renamed: the class under the same trailing
			// package names beside the field's class.
			for (int dot = name.IndexOf('.'); dot >= 0; dot = name.IndexOf('.', dot + 1))
			{
				string tail = name.Substring(dot);
				foreach (Type candidate in near.Assembly.GetTypes())
					if (candidate.FullName != null && candidate.FullName.EndsWith(tail, StringComparison.Ordinal))
						return candidate;
			}
			return null;
		}

		internal static string signatureOf(MemberInfo m)
		{
			foreach (CustomAttributeData a in m.GetCustomAttributesData())
				if (a.AttributeType.FullName == "IKVM.Attributes.SignatureAttribute" && a.ConstructorArguments.Count == 1)
					return a.ConstructorArguments[0].Value as string;
			return null;
		}

		internal sealed class ClassBinding
		{
			internal readonly Dictionary<string, Member> elements = new Dictionary<string, Member>();
			internal readonly Dictionary<string, Member> attributes = new Dictionary<string, Member>();
			/// <summary>
			/// Unlike JAXB, XmlType's propOrder, XmlValue and XmlElementWrapper are not read, so
			/// elements go in the order reflection lists each class's fields, then its annotated
			/// getters.
			/// </summary>
			internal readonly List<Member> elementOrder = new List<Member>();
			internal readonly MethodInfo afterUnmarshal;

			internal ClassBinding(Type type)
			{
				// Base classes first, so that elements are written in the order their classes declare them.
				List<Type> chain = new List<Type>();
				for (Type t = type; t != null && t != typeof(object) && t != typeof(java.lang.Object); t = t.BaseType)
					chain.Insert(0, t);
				foreach (Type t in chain)
					bind(t);
				afterUnmarshal = type.GetMethod("afterUnmarshal", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance,
					null, new[] { typeof(Unmarshaller), typeof(object) }, null);
			}

			private void bind(Type t)
			{
				const BindingFlags declared = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly;
				XmlAccessorTypeAttribute access = t.GetCustomAttribute<XmlAccessorTypeAttribute>(false);
				XmlAccessType.__Enum mode = access == null ? XmlAccessType.__Enum.PUBLIC_MEMBER : access.value;
				foreach (FieldInfo f in t.GetFields(declared))
				{
					if (f.IsDefined(typeof(XmlTransientAttribute), false) || f.IsNotSerialized || f.Name.Contains("<"))
						continue;
					XmlElementAttribute element = f.GetCustomAttribute<XmlElementAttribute>(false);
					XmlAttributeAttribute attribute = f.GetCustomAttribute<XmlAttributeAttribute>(false);
					if (element == null && attribute == null)
					{
						bool unannotated = mode == XmlAccessType.__Enum.FIELD || (mode == XmlAccessType.__Enum.PUBLIC_MEMBER && f.IsPublic);
						if (!unannotated || f.IsInitOnly)
							continue;
					}
					Member field = new Member(f, null, null);
					// A list whose item class is not known (no Signature) is left unbound, as items
					// of no class could not be read.
					if (field.list && field.itemType == null)
						continue;
					add(field, element?.name, attribute != null ? attribute.name : null, attribute != null);
				}
				// Getters bind only when they carry XmlElement or XmlAttribute, unlike JAXB's
				// PUBLIC_MEMBER and PROPERTY access, which also take unannotated public
				// getter/setter pairs.
				foreach (MethodInfo m in t.GetMethods(declared))
				{
					XmlElementAttribute element = m.GetCustomAttribute<XmlElementAttribute>(false);
					XmlAttributeAttribute attribute = m.GetCustomAttribute<XmlAttributeAttribute>(false);
					if ((element == null && attribute == null) || m.GetParameters().Length != 0)
						continue;
					string property = m.Name.StartsWith("get") ? m.Name.Substring(3) : m.Name.StartsWith("is") ? m.Name.Substring(2) : m.Name;
					MethodInfo setter = t.GetMethod("set" + property, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance,
						null, new[] { m.ReturnType }, null);
					Member member = new Member(null, m, setter);
					if (member.list && member.itemType == null)
						continue;
					member.defaultName = decapitalize(property);
					add(member, element?.name, attribute?.name, attribute != null);
				}
			}

			private void add(Member member, string elementName, string attributeName, bool isAttribute)
			{
				string name = isAttribute ? attributeName : elementName;
				member.name = name == null || name == DefaultName ? member.defaultName : name;
				if (isAttribute)
					attributes[member.name] = member;
				else
				{
					if (!elements.ContainsKey(member.name))
						elementOrder.Add(member);
					else
						elementOrder[elementOrder.IndexOf(elements[member.name])] = member;
					elements[member.name] = member;
				}
			}
		}

		/// <summary>A field, or a getter and setter, bound to an element or attribute.</summary>
		internal sealed class Member
		{
			internal string name;
			internal string defaultName;
			private readonly FieldInfo field;
			private readonly MethodInfo getter;
			private readonly MethodInfo setter;
			internal readonly Type type;
			internal readonly bool list;
			internal readonly Type itemType;
			internal readonly Type adapter;

			internal Member(FieldInfo field, MethodInfo getter, MethodInfo setter)
			{
				this.field = field;
				this.getter = getter;
				this.setter = setter;
				MemberInfo m = (MemberInfo)field ?? getter;
				type = field != null ? field.FieldType : getter.ReturnType;
				defaultName = field != null ? field.Name : null;
				// Only java.util.List counts as repeated; arrays and other collections, which JAXB
				// also binds as repeated elements, are not treated as lists here.
				list = typeof(java.util.List).IsAssignableFrom(type);
				if (list)
				{
					string signature = signatureOf(m);
					itemType = signature == null ? null : signatureType(signature, m.DeclaringType);
				}
				Type valueType = (list ? itemType : type) ?? typeof(object);
				XmlJavaTypeAdapterAttribute a = m.GetCustomAttribute<XmlJavaTypeAdapterAttribute>(false)
					?? valueType.GetCustomAttribute<XmlJavaTypeAdapterAttribute>(false);
				adapter = a?.adapter;
			}

			/// <summary>The class of one value of the member (a list's item class).</summary>
			internal Type valueType
			{
				get { return list ? itemType : type; }
			}

			internal object get(object owner)
			{
				return field != null ? field.GetValue(owner) : getter.Invoke(owner, null);
			}

			internal void set(object owner, object value)
			{
				if (value == null && type.IsValueType)
					return;
				if (field != null)
					field.SetValue(owner, value);
				else if (setter != null)
					setter.Invoke(owner, new[] { value });
			}

			/// <summary>Adds an item to the list the member holds, making the list if there is none.</summary>
			internal void add(object owner, object item)
			{
				java.util.List l = (java.util.List)get(owner);
				if (l == null)
				{
					l = new java.util.ArrayList();
					set(owner, l);
				}
				l.add(item);
			}

			internal void clear(object owner)
			{
				java.util.List l = (java.util.List)get(owner);
				if (l != null)
					l.clear();
			}
		}
	}
}
