/*
 * Reads and writes fields and properties and invokes methods and constructors by name through
 * reflection. The static helpers resolve a type by its full name in a given assembly and look up
 * its static members, public or not. The extension helpers use the runtime type of the object they
 * are called on. Every lookup that finds nothing throws ArgumentException naming the missing
 * member, and getters cast the result to the caller's T.
 */
using System;
using System.Reflection;

namespace Ixberia.net.obteren.utils
{
    public static class ObjectUtilities
    {
        public static T GetStaticFieldValue<T>(Assembly assembly, string typeName, string fieldName)
        {
            // A null assembly means the assembly holding this class, not the caller's.
            if (assembly == null) assembly = Assembly.GetExecutingAssembly();

            Type type = assembly.GetType(typeName);
            // GetType returns null rather than throwing for an unknown name, so the check turns
            // that into an ArgumentException.
            if (type == null) throw new ArgumentException("Could not find type " + typeName + " in assembly " + assembly.FullName);

            // Without FlattenHierarchy, static members declared only on a base type are not found.
            FieldInfo fieldInfo = type.GetField(fieldName, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            if (fieldInfo == null) throw new ArgumentException("Could not find field " + fieldName + " in type " + type.FullName);

            // The unboxing cast needs T to match the stored type exactly; a boxed int read as long
            // throws InvalidCastException.
            return (T) fieldInfo.GetValue(null);
        }

        public static void SetStaticFieldValue<T>(Assembly assembly, string typeName, string fieldName, T value)
        {
            if (assembly == null) assembly = Assembly.GetExecutingAssembly();

            Type type = assembly.GetType(typeName);
            if (type == null) throw new ArgumentException("Could not find type " + typeName + " in assembly " + assembly.FullName);

            FieldInfo fieldInfo = type.GetField(fieldName, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            if (fieldInfo == null) throw new ArgumentException("Could not find field " + fieldName + " in type " + type.FullName);

            // The value is passed as object; one not assignable to the field type makes SetValue
            // throw ArgumentException.
            fieldInfo.SetValue(null, value);
        }

        public static T GetStaticPropertyValue<T>(Assembly assembly, string typeName, string fieldName)
        {
            if (assembly == null) assembly = Assembly.GetExecutingAssembly();

            Type type = assembly.GetType(typeName);
            if (type == null) throw new ArgumentException("Could not find type " + typeName + " in assembly " + assembly.FullName);

            PropertyInfo propInfo = type.GetProperty(fieldName, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            if (propInfo == null) throw new ArgumentException("Could not find property " + fieldName + " in type " + type.FullName);

            return (T) propInfo.GetValue(null);
        }

        public static void SetStaticPropertyValue<T>(Assembly assembly, string typeName, string fieldName, T value)
        {
            if (assembly == null) assembly = Assembly.GetExecutingAssembly();

            Type type = assembly.GetType(typeName);
            if (type == null) throw new ArgumentException("Could not find type " + typeName + " in assembly " + assembly.FullName);

            PropertyInfo propInfo = type.GetProperty(fieldName, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            if (propInfo == null) throw new ArgumentException("Could not find property " + fieldName + " in type " + type.FullName);

            propInfo.SetValue(null, value);
        }

        public static T InvokeStaticMethod<T>(Assembly assembly, string typeName, string methodName, params object[] parameters)
        {
            if (assembly == null) assembly = Assembly.GetExecutingAssembly();

            Type type = assembly.GetType(typeName);
            if (type == null) throw new ArgumentException("Could not find type " + typeName + " in assembly " + assembly.FullName);

            // The lookup is by name alone, so an overloaded method name makes GetMethod throw
            // AmbiguousMatchException.
            MethodInfo methodInfo = type.GetMethod(methodName, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            if (methodInfo == null) throw new ArgumentException("Could not find method " + methodName + " in type " + type.FullName);

            // Exceptions thrown by the invoked method arrive wrapped in TargetInvocationException.
            return (T) methodInfo.Invoke(null, parameters);
        }

        public static void InvokeStaticMethod(Assembly assembly, string typeName, string methodName, params object[] parameters)
        {
            if (assembly == null) assembly = Assembly.GetExecutingAssembly();

            Type type = assembly.GetType(typeName);
            if (type == null) throw new ArgumentException("Could not find type " + typeName + " in assembly " + assembly.FullName);

            MethodInfo methodInfo = type.GetMethod(methodName, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            if (methodInfo == null) throw new ArgumentException("Could not find method " + methodName + " in type " + type.FullName);

            methodInfo.Invoke(null, parameters);
        }

        public static T InvokeConstructor<T>(Assembly assembly, string typeName, params object[] parameters)
        {
            if (assembly == null) assembly = Assembly.GetExecutingAssembly();

            Type type = assembly.GetType(typeName);
            if (type == null) throw new ArgumentException("Could not find type " + typeName + " in assembly " + assembly.FullName);

            // The constructor is chosen from the runtime types of the arguments, so a null
            // argument throws at GetType; with no arguments the parameterless constructor is
            // looked for.
            Type[] types = new Type[parameters.Length];
            for (int i = 0; i < parameters.Length; i++)
                types[i] = parameters[i].GetType();
            // This overload searches public instance constructors only.
            ConstructorInfo constructorInfo = type.GetConstructor(types);
            if (constructorInfo == null) throw new ArgumentException("Could not find requested constructor in type " + typeName);

            return (T) constructorInfo.Invoke(parameters);
        }

        public static T InvokeMethod<T>(this object obj, string methodName, params object[] parameters)
        {
            // Members are looked up on the object's runtime type; a null object throws here
            // because GetType is called on it.
            Type type = obj.GetType();

            // Private methods declared on a base type are not returned by this lookup, unlike the
            // field helpers below, which walk the base chain.
            MethodInfo methodInfo = type.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (methodInfo == null) throw new ArgumentException("Could not find method " + methodName + " in type " + type.FullName);

            return (T) methodInfo.Invoke(obj, parameters);
        }

        public static void InvokeMethod(this object obj, string methodName, params object[] parameters)
        {
            Type type = obj.GetType();

            MethodInfo methodInfo = type.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (methodInfo == null) throw new ArgumentException("Could not find method " + methodName + " in type " + type.FullName);

            methodInfo.Invoke(obj, parameters);
        }

        public static T GetPropertyValue<T>(this object obj, string propName)
        {
            Type type = obj.GetType();

            PropertyInfo propInfo = type.GetProperty(propName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (propInfo == null) throw new ArgumentException("Could not find property " + propName + " in type " + type.FullName);

            // The null index argument reads a non-indexed property; an indexer would need index
            // values.
            return (T) propInfo.GetValue(obj, null);
        }

        public static T GetFieldValue<T>(this object obj, string fieldName)
        {
            Type type = obj.GetType();

            FieldInfo fieldInfo = null;
            // Walks from the runtime type up through BaseType so private fields of base classes
            // are found. The increment runs once more after a match, so type no longer points at
            // the declaring type when the loop ends.
            for (; fieldInfo == null && type != null; type = type.BaseType)
                fieldInfo = type.GetField(fieldName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // obj.GetType() is used because type is null or already advanced past the declaring
            // type at this point.
            if (fieldInfo == null) throw new ArgumentException("Could not find field " + fieldName + " in type " + obj.GetType().FullName);

            return (T) fieldInfo.GetValue(obj);
        }

        public static void SetPropertyValue<T>(this object obj, string propName, T val)
        {
            Type type = obj.GetType();

            PropertyInfo propInfo = type.GetProperty(propName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (propInfo == null) throw new ArgumentException("Could not find property " + propName + " in type " + type.FullName);

            // SetValue throws ArgumentException when val cannot be assigned to the property type
            // or the property has no setter.
            propInfo.SetValue(obj, val);
        }

        public static void SetFieldValue<T>(this object obj, string fieldName, T val)
        {
            Type type = obj.GetType();

            FieldInfo fieldInfo = null;
            for (; fieldInfo == null && type != null; type = type.BaseType)
                fieldInfo = type.GetField(fieldName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (fieldInfo == null) throw new ArgumentException("Could not find field " + fieldName + " in type " + obj.GetType().FullName);

            fieldInfo.SetValue(obj, val);
        }
    }
}
