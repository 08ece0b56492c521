/*
 * Java-style enumeration of three occurrence settings, each built with a name and an ordinal from
 * 0 to 2.
 */
using global::System;

namespace com.weldelia.ee.schema
{

 
[Serializable]
public sealed class Optionality : java.lang.Enum
{
public static readonly Optionality REQUIRED = new Optionality("REQUIRED", 0);
 
public static readonly Optionality OPTIONAL = new Optionality("OPTIONAL", 1);
 
public static readonly Optionality PROHIBITED = new Optionality("PROHIBITED", 2);

private static readonly Optionality[] allValues = new Optionality[] { REQUIRED, OPTIONAL, PROHIBITED };

private Optionality(string name, int ordinal) : base(name, ordinal)
{
}

public static Optionality[] values()
{
    // Returns a clone, so callers cannot reorder or overwrite the shared array of constants.
    return (Optionality[]) allValues.Clone();
}

public static Optionality valueOf(string name)
{
    // The base Enum does the lookup, so the name must match a constant's name exactly, such as
    // "OPTIONAL".
    return (Optionality) java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<Optionality>.Value, name);
}
}

}
