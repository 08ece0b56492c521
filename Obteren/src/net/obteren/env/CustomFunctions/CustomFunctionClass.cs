/*
 * Wraps the .NET Type behind a Java object so its fields and methods can be listed as
 * CustomFunctionField and CustomFunctionMethod wrappers. The type is resolved once in the
 * constructor, which is reachable only through createCustomFunctionClass. Each listing call builds
 * fresh wrappers.
 */
using Morph.net.obteren.morph;
using System;
using System.Reflection;
using java.lang;
namespace net.obteren.env.CustomFunctions
{
  public class CustomFunctionClass : java.lang.Object
  {
    internal Type type;

    private CustomFunctionClass(object a)
    {
      this.type = ReflectionHelper.GetTypeFromJavaObject((java.lang.Object) a);
    }

    public static CustomFunctionClass createCustomFunctionClass(object obj)
    {
      return new CustomFunctionClass(obj);
    }

    /// <summary>
    /// Wraps each FieldInfo from ReflectionHelper in order, one wrapper per field; a type with no
    /// fields gives an empty array.
    /// </summary>
    public virtual CustomFunctionField[] getFields()
    {
      FieldInfo[] fieldsFromType = ReflectionHelper.GetFieldsFromType(this.type);
      CustomFunctionField[] functionFieldArray = new CustomFunctionField[fieldsFromType.Length];
      int index = 0;
      while (index < fieldsFromType.Length)
      {
        functionFieldArray[index] = new CustomFunctionField(fieldsFromType[index]);
        checked { ++index;}
      }
      return functionFieldArray;
    }

    /// <summary>
    /// Same pattern, applied to methods.
    /// </summary>
    public virtual CustomFunctionMethod[] getDeclaredMethods()
    {
      MethodInfo[] methodsFromType = ReflectionHelper.GetMethodsFromType(this.type);
      CustomFunctionMethod[] functionMethodArray = new CustomFunctionMethod[methodsFromType.Length];
      int index = 0;
      while (index < methodsFromType.Length)
      {
        functionMethodArray[index] = new CustomFunctionMethod(methodsFromType[index]);
        checked { ++index;}
      }
      return functionMethodArray;
    }
  }
}
