using System;
using IKVM.Attributes;
using java.lang;
using java.util;
using net.obteren.env;

namespace net.obteren.xmlreport
{
	/// <summary>
	/// Base of the two property stores (ReportProperties for one report, SystemProperties for the
	/// engine). Each subclass names its known properties and their defaults (getDefaultProps); a
	/// value is looked up in the values set on this store, then in the global settings
	/// (ObterenWrapper: the application configuration, the registry, the properties file), and
	/// last in the defaults. A name that has no default is unknown and is refused.
	/// </summary>
	public abstract class PropertiesBase : java.lang.Object
	{
		/// <summary>Default of a text property: empty.</summary>
		internal static PropertyValue beik;

		/// <summary>Default of a boolean property that is off.</summary>
		internal static PropertyValue beil;

		/// <summary>Default of a boolean property that is on.</summary>
		internal static PropertyValue beim;

		/// <summary>The values set on this store (name to PropertyValue).</summary>
		[Signature("Ljava/util/Map<Ljava/lang/String;Lnet/obteren/xmlreport/PropertyValue;>;")]
		internal Map current;

		protected internal PropertiesBase()
		{
			current = new HashMap();
		}

		/// <summary>A copy of src: the values set on src are copied, later changes to either are not shared.</summary>
		protected internal PropertiesBase(PropertiesBase src)
		{
			current = new HashMap(src.current);
		}

		/// <summary>The known properties of this store with their defaults.</summary>
		[Signature("()Ljava/util/Map<Ljava/lang/String;Lnet/obteren/xmlreport/PropertyValue;>;")]
		protected internal abstract Map getDefaultProps();

		/// <summary>Runs the class initialiser (the shared defaults) before a subclass uses them.</summary>
		public static void beio()
		{
		}

		/// <summary>The values set on this store (name to PropertyValue), without the global settings and defaults.</summary>
		[Signature("()Ljava/util/Map<Ljava/lang/String;Lnet/obteren/xmlreport/PropertyValue;>;")]
		public virtual Map getCurrent()
		{
			return current;
		}

		/// <summary>True if a value of that name was set on this store.</summary>
		public virtual bool isCurrentlyDefined(string name)
		{
			return current.containsKey(name);
		}

		/// <summary>True if name is one of the properties of this store.</summary>
		public virtual bool isDefinedName(string name)
		{
			return getDefaultProps().containsKey(name);
		}

		/// <summary>
		/// The value of a property: the one set on this store, else the global setting of that name,
		/// else its default. The result keeps the default's rules (allowed values, range).
		/// </summary>
		/// <exception cref="IllegalArgumentException">name is not a property of this store</exception>
		public virtual PropertyValue @get(string name)
		{
			PropertyValue pv = (PropertyValue)current.@get(name);
			if (pv != null)
				return pv;
			PropertyValue def = (PropertyValue)getDefaultProps().@get(name);
			if (def == null)
				throw new IllegalArgumentException(new StringBuilder().append("get(").append(name).append(") is an unknown name").toString());
			if (ObterenWrapper.containsProperty(name))
				return new PropertyValue(def, ObterenWrapper.getProperty(name));
			return def;
		}

		public virtual string getString(string name)
		{
			return @get(name).stringValue();
		}

		public virtual int getInt(string name)
		{
			return @get(name).intValue();
		}

		public virtual char getChar(string name)
		{
			return @get(name).charValue();
		}

		public virtual bool getBoolean(string name)
		{
			return @get(name).boolValue();
		}

		static PropertiesBase()
		{
			beik = new PropertyValue("");
			beil = new PropertyValue("false");
			beim = new PropertyValue("true");
		}
	}
}
