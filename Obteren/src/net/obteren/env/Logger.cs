/*
 * Gives each engine class a logger whose methods hand their text, level checks and exceptions
 * straight to Log4NetBridge, together with the native logger object the instance was built around.
 * Instances are made only by getLogger, because the constructor is private, and each keeps its
 * native logger in one field set at construction. The static configure sets logging up from a file
 * name. It turns the bridge's integer result into a Configuration by indexing the array built in
 * Configuration's static constructor, so that array's order and the bridge's codes must agree.
 * Configuration is an enum-style class with four fixed instances, read through properties and
 * mirrored by the numeric __Enum.
 */
namespace net.obteren.env {
    /// <summary>
    /// Thin wrapper that forwards every call to Log4NetBridge with the native logger it holds; it
    /// adds no filtering or formatting of its own.
    /// </summary>
    public class Logger : java.lang.Object {
        // The ordinals of Configuration, as configure() reports them: no configuration found,
        // logging off, configured from the application's config file (the platform's own
        // configuration) or from the named file.
        public const int DEFAULT = 0;
        public const int OFF = 1;
        public const int LOG_4_J = 2;
        public const int DOT_NET = 3;
        /// <summary>
        /// The native logger object from Log4NetBridge.GetLogger; it is only ever passed back as
        /// the first argument of each bridge call, and nothing here inspects its type.
        /// </summary>
        [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)18)]
        private object logger;
        /// <summary>
        /// Each call wraps GetLogger's result in a new Logger, so two calls for the same class give
        /// separate wrappers around whatever the bridge returns; a null class throws at getName
        /// before the bridge is reached.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.SignatureAttribute("(Ljava/lang/Class<*>;)Lnet/windward/env/Logger;")]
        [IKVM.Attributes.LineNumberTableAttribute((ushort)42)]
        public static net.obteren.env.Logger getLogger(java.lang.Class c) {
            // The logger is named by the class's full name, so loggers can be configured per class
            // or per package prefix.
            return new net.obteren.env.Logger(net.obteren.morph.Log4NetBridge.GetLogger(c.getName()));
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute((ushort)94)]
        public virtual bool isDebugEnabled() {
            // Guard costly message building with this check, since debug() builds its string
            // before the level is known.
            return net.obteren.morph.Log4NetBridge.IsDebugEnabled(logger);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { 48, 110 })]
        public virtual void debug(string str) {
            net.obteren.morph.Log4NetBridge.Debug(logger, str);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { 36, 110 })]
        public virtual void fatal(string str) {
            net.obteren.morph.Log4NetBridge.Fatal(logger, str);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { 12, 110 })]
        public virtual void warn(string str) {
            net.obteren.morph.Log4NetBridge.Warn(logger, str);
        }
        /// <summary>
        /// The overloads that take an exception pass it to the bridge alongside the text; the
        /// string-only overloads pass the text alone.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { 32, 111 })]
        public virtual void error(string str, System.Exception t) {
            net.obteren.morph.Log4NetBridge.Error(logger, str, t);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { 40, 111 })]
        public virtual void fatal(string str, System.Exception t) {
            net.obteren.morph.Log4NetBridge.Fatal(logger, str, t);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { 20, 111 })]
        public virtual void warn(string str, System.Exception t) {
            net.obteren.morph.Log4NetBridge.Warn(logger, str, t);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { 4, 110 })]
        public virtual void info(string str) {
            net.obteren.morph.Log4NetBridge.Info(logger, str);
        }
        /// <summary>
        /// Lets callers skip building an info message when this check returns false, as with
        /// isDebugEnabled.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute((ushort)50)]
        public virtual bool isInfoEnabled() {
            return net.obteren.morph.Log4NetBridge.IsInfoEnabled(logger);
        }
        /// <summary>
        /// Static and tied to no instance, so it can run before any logger is made. Example:
        /// configure("") becomes configure of "log4net.config", and a bridge result of 1 selects
        /// values()[1], which is OFF.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 176, 104, 167 })]
        public static net.obteren.env.Logger.Configuration configure(string str) {
            // A null or empty name falls back to "log4net.config", so callers can pass either to
            // get the default file.
            if (net.obteren.util.StringUtils.isNullOrEmpty(str)) {
                str = "log4net.config";
            }
            // Configure's int result indexes values() directly, so the order DEFAULT, OFF, ON,
            // CONFIGURED must match the codes it returns; an out-of-range code throws an index
            // exception.
            return net.obteren.env.Logger.Configuration.values()[net.obteren.morph.Log4NetBridge.Configure(str)];
        }
        /// <summary>
        /// Apart from taking the text from the exception, this matches error(string, Exception):
        /// the same bridge call receives both the text and the exception.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { 28, 116 })]
        public virtual void error(System.Exception t) {
            // The message logged is the exception's own message, which can be null when the
            // exception carries none.
            net.obteren.morph.Log4NetBridge.Error(logger, java.lang.Throwable.instancehelper_getMessage(t), t);
        }
        /// <summary>
        /// Only the text reaches the bridge here; error(string, Exception) also passes the
        /// exception.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { 24, 110 })]
        public virtual void error(string str) {
            net.obteren.morph.Log4NetBridge.Error(logger, str);
        }
        /// <summary>
        /// Private, so getLogger is the only way to obtain an instance; nativeLogger is stored
        /// without a check, so a null from the bridge is handed to every later bridge call.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 187, 104, 103 })]
        private Logger(object nativeLogger) {
            this.logger = nativeLogger;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { 8, 111 })]
        public virtual void info(string str, System.Exception t) {
            net.obteren.morph.Log4NetBridge.Info(logger, str, t);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { 16, 116 })]
        public virtual void warn(System.Exception t) {
            // As with error(Exception), the exception's message is used as the text and may be
            // null.
            net.obteren.morph.Log4NetBridge.Warn(logger, java.lang.Throwable.instancehelper_getMessage(t), t);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { 52, 111 })]
        public virtual void debug(string str, System.Exception t) {
            net.obteren.morph.Log4NetBridge.Debug(logger, str, t);
        }
        /// <summary>
        /// Its four instances, with ordinals 0 to 3, are created once in the static constructor and
        /// read through the DEFAULT, OFF, ON and CONFIGURED properties; java.lang.Enum supplies
        /// name(), ordinal() and comparison by ordinal.
        /// </summary>
        [System.Serializable()]
        [IKVM.Attributes.InnerClassAttribute((string)null, (IKVM.Attributes.Modifiers)16409)]
        [IKVM.Attributes.SignatureAttribute("Ljava/lang/Enum<Lnet/windward/env/Logger$Configuration;>;")]
        [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)16433)]
        public sealed class Configuration : java.lang.Enum {
            /// <summary>
            /// These four fields back the properties of the same meaning below and are filled in by
            /// the static constructor.
            /// </summary>
            [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)16409)]
            internal static net.obteren.env.Logger.Configuration defaultConfiguration;
            [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)16409)]
            internal static net.obteren.env.Logger.Configuration offConfiguration;
            [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)16409)]
            internal static net.obteren.env.Logger.Configuration onConfiguration;
            [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)16409)]
            internal static net.obteren.env.Logger.Configuration configuredConfiguration;
            /// <summary>
            /// Holds the four instances in ordinal order, so index i is the instance with ordinal
            /// i; for example, index 3 is CONFIGURED.
            /// </summary>
            [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)4122)]
            private static net.obteren.env.Logger.Configuration[] allConfigurations;
            /// <summary>
            /// Private, so no instances exist beyond those the static constructor builds; name and
            /// ordinal are handed to java.lang.Enum, which stores them.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [IKVM.Attributes.SignatureAttribute("()V")]
            [IKVM.Attributes.LineNumberTableAttribute((ushort)25)]
            private Configuration(string name, int ordinal) : 
                    base(name, ordinal) {
                System.GC.KeepAlive(this);
            }
            /// <summary>
            /// Each call allocates a new four-element array, so every configure() call pays for one
            /// copy.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [IKVM.Attributes.LineNumberTableAttribute((ushort)25)]
            public static net.obteren.env.Logger.Configuration[] values() {
                // A copy is returned so that callers cannot reorder or overwrite the shared array
                // that configure() indexes.
                return ((net.obteren.env.Logger.Configuration[])(net.obteren.env.Logger.Configuration.allConfigurations.Clone()));
            }
            /// <summary>
            /// The result is the same shared instance the matching property returns, so it can be
            /// compared by reference.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [IKVM.Attributes.LineNumberTableAttribute((ushort)25)]
            public static net.obteren.env.Logger.Configuration valueOf(string str) {
                // Throws for a name that is not one of DEFAULT, OFF, ON or CONFIGURED; the lookup
                // is case-sensitive.
                return ((net.obteren.env.Logger.Configuration)(object)java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<net.obteren.env.Logger.Configuration>.Value, str));
            }
            /// <summary>
            /// C# runs this before the first access to any static member of Configuration, so the
            /// fields and the array are set before values(), valueOf or a property reads them.
            /// </summary>
            [IKVM.Attributes.LineNumberTableAttribute((ushort)25)]
            static Configuration() {
                // The name strings must match the properties' names, since valueOf looks instances
                // up by these names; valueOf("ON") finds the instance created with "ON".
                net.obteren.env.Logger.Configuration.defaultConfiguration = new net.obteren.env.Logger.Configuration("DEFAULT", 0);
                net.obteren.env.Logger.Configuration.offConfiguration = new net.obteren.env.Logger.Configuration("OFF", 1);
                net.obteren.env.Logger.Configuration.onConfiguration = new net.obteren.env.Logger.Configuration("ON", 2);
                net.obteren.env.Logger.Configuration.configuredConfiguration = new net.obteren.env.Logger.Configuration("CONFIGURED", 3);
                // The order of this array is the ordinal order that configure() depends on.
                net.obteren.env.Logger.Configuration.allConfigurations = new net.obteren.env.Logger.Configuration[] {
                        net.obteren.env.Logger.Configuration.defaultConfiguration,
                        net.obteren.env.Logger.Configuration.offConfiguration,
                        net.obteren.env.Logger.Configuration.onConfiguration,
                        net.obteren.env.Logger.Configuration.configuredConfiguration};
            }
            /// <summary>
            /// Read-only access to the instance with ordinal 0; OFF, ON and CONFIGURED below follow
            /// the same pattern for ordinals 1, 2 and 3.
            /// </summary>
            [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)16409)]
            public static net.obteren.env.Logger.Configuration DEFAULT {
                [IKVM.Attributes.HideFromJavaAttribute()]
                get {
                    return net.obteren.env.Logger.Configuration.defaultConfiguration;
                }
            }
            [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)16409)]
            public static net.obteren.env.Logger.Configuration OFF {
                [IKVM.Attributes.HideFromJavaAttribute()]
                get {
                    return net.obteren.env.Logger.Configuration.offConfiguration;
                }
            }
            [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)16409)]
            public static net.obteren.env.Logger.Configuration ON {
                [IKVM.Attributes.HideFromJavaAttribute()]
                get {
                    return net.obteren.env.Logger.Configuration.onConfiguration;
                }
            }
            [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)16409)]
            public static net.obteren.env.Logger.Configuration CONFIGURED {
                [IKVM.Attributes.HideFromJavaAttribute()]
                get {
                    return net.obteren.env.Logger.Configuration.configuredConfiguration;
                }
            }
            /// <summary>
            /// Numeric mirror of the four constants; every value must equal the matching ordinal.
            /// </summary>
            [System.Serializable()]
            [IKVM.Attributes.HideFromJavaAttribute()]
            public enum __Enum {
                
                /// <summary>
                /// For example, (int)__Enum.CONFIGURED is 3, equal to CONFIGURED.ordinal() and to
                /// its index in allConfigurations.
                /// </summary>
                DEFAULT = 0,
                
                OFF = 1,
                
                ON = 2,
                
                CONFIGURED = 3,
            }
        }
    }
}
