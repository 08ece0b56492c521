/*
 * Defines a Java-style enumeration of three scope kinds, DEFAULT, EXPANSION and LOGIC, with
 * ordinals 0 to 2. The static constructor creates each instance once, and it is reached through
 * the internal fields or the public properties. values and valueOf give the usual enum lookups
 * over these instances.
 */
using System;

namespace net.obteren.report.data
{
    [Serializable]
    public sealed class ScopeType : java.lang.Enum {
        /// <summary>
		///  No special scope -- step scopes
		/// </summary>
        internal static ScopeType defaultScope;

        /// <summary>
		/// Doing foreach/ forrow expansion
		/// </summary>
        internal static ScopeType expansionScope;

        /// <summary>
		/// Doing if/switch logic
		/// </summary>
        internal static ScopeType logicScope;

        private static ScopeType[] allValues;

        public static ScopeType DEFAULT {
            get {
                return defaultScope;
            }
        }

        public static ScopeType EXPANSION {
            get {
                return expansionScope;
            }
        }

        public static ScopeType LOGIC {
            get {
                return logicScope;
            }
        }

        [Serializable]
		public enum __Enum : int
		{
			/// <summary>
			/// These numbers match the ordinals given to the instances in the static constructor.
			/// </summary>
			DEFAULT = 0,

			EXPANSION = 1,

			LOGIC = 2
		}

        private  ScopeType(string name, int ordinal) :
            base(name, ordinal) {
            GC.KeepAlive(this);
        }

        public static ScopeType[] values() {
            // Returns a copy, so callers cannot reorder or replace entries in the shared array.
            return (ScopeType[])allValues.Clone();
        }

        public static ScopeType valueOf(string name) {
            // Looks up by constant name, such as "LOGIC", not by field name, such as logicScope.
            return (ScopeType)java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<ScopeType>.Value, name);
        }

        static ScopeType() {
            defaultScope = new ScopeType("DEFAULT", 0);
            expansionScope = new ScopeType("EXPANSION", 1);
            logicScope = new ScopeType("LOGIC", 2);
            allValues = new ScopeType[]
			{
				defaultScope,
				expansionScope,
				logicScope
			};
        }
    }
}
