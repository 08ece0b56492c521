/*
 * Resolves the local name of an ixsl extension instruction to the StyleElement class that
 * implements it, returning null for any name it does not recognise. The lookup works in two
 * stages. A switch on the string's hash code picks a candidate, and an equals check confirms it
 * and sets an index. A second switch then maps that index to a class. Six names are recognised,
 * covering scheduling actions and setting or removing attributes, properties and styles.
 */
using System;
using com.weldelia.xsltextn;
using net.sf.saxon.om;
using net.sf.saxon.style;
using net.sf.saxon.trans;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
#pragma warning disable 1717
namespace com.weldelia.ee.extfn.js{
public class IXSLElementFactory : java.lang.Object, ExtensionElementFactory
{
    [LineNumberTable(13)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public IXSLElementFactory() 
    {
    }
    
    [LineNumberTable(new byte[]{159, 167, 159, 160, 137, 134, 134, 134, 134, 134, 134}), Signature("(Ljava/lang/String;)Ljava/lang/Class<+Lnet/sf/saxon/style/StyleElement;>;")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual java.lang.Class getExtensionClass(string localname)
    {
        string text = localname;
        int num = -1;
        // Different strings can share a hash code, so every case confirms its match with equals.
        // Any miss leaves num at -1. For example, "set-style" lands on case -499344250, passes the
        // equals check, sets num to 5 and returns IXSLSetStyle.
        switch (java.lang.String.instancehelper_hashCode(text))
        {
        case -202731988:
            if (java.lang.String.instancehelper_equals(text, "schedule-action"))
            {
                num = 0;
            }
            break;
        case -1757169935:
            if (java.lang.String.instancehelper_equals(text, "set-attribute"))
            {
                num = 1;
            }
            break;
        case -1198411629:
            if (java.lang.String.instancehelper_equals(text, "remove-attribute"))
            {
                num = 2;
            }
            break;
        case -1188793632:
            if (java.lang.String.instancehelper_equals(text, "set-property"))
            {
                num = 3;
            }
            break;
        case -616579842:
            if (java.lang.String.instancehelper_equals(text, "remove-property"))
            {
                num = 4;
            }
            break;
        case -499344250:
            if (java.lang.String.instancehelper_equals(text, "set-style"))
            {
                num = 5;
            }
            break;
        }

        // An index of -1, meaning no name matched, falls through to the default case and returns
        // null. Callers read null as an unsupported instruction name.
        switch (num)
        {
        case 0:
            return ikvm.@internal.ClassLiteral<IXSLScheduleAction>.Value;
        case 1:
            return ikvm.@internal.ClassLiteral<IXSLSetAttribute>.Value;
        case 2:
            return ikvm.@internal.ClassLiteral<IXSLRemoveAttribute>.Value;
        case 3:
            return ikvm.@internal.ClassLiteral<IXSLSetProperty>.Value;
        case 4:
            return ikvm.@internal.ClassLiteral<IXSLRemoveProperty>.Value;
        case 5:
            return ikvm.@internal.ClassLiteral<IXSLSetStyle>.Value;
        default:
            return null;
        }
    }
}
}
