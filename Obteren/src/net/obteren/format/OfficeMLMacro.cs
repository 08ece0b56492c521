/*
 * Groups a named byte payload with an optional second byte array (set later through
 * setRelsFileContents) and an ordered list of MacroFile entries, each holding a name, bytes and a
 * content type. A caller builds the object from a name and bytes, then attaches the extra array
 * and the entries in any order. Both classes serialize through the IKVM Java serialization bridge
 * rather than .NET field serialization.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using ikvm.@internal;
using IKVM.Attributes;
using java.io;
using java.lang;
using java.util;

namespace net.obteren.format;


[Serializable, Implements(new string[] {"java.io.Serializable"})]
public class OfficeMLMacro
    : java.lang.Object
    , Serializable.__Interface
    , ISerializable
{
    // Has no setters, so its three values are fixed at construction; the array is kept by
    // reference, not copied, so later changes to the caller's array show through getFileContents.
    [Serializable, Implements(new string[] {"java.io.Serializable"})]
    public class MacroFile
        : java.lang.Object
        , Serializable.__Interface
        , ISerializable
    {
        private string filename;
        private byte[] fileContents;
        private string contentType;
        [LineNumberTable(new byte[] { 50, 104, 103, 103, 103 }), MethodImpl(MethodImplOptions.NoInlining)]
        public MacroFile(string filename, byte[] fileContents, string contentType)
        {
            this.filename = filename;
            this.fileContents = fileContents;
            this.contentType = contentType;
        }

        public virtual string getFilename()
        {
            return filename;
        }

        public virtual byte[] getFileContents()
        {
            return fileContents;
        }

        public virtual string getContentType()
        {
            return contentType;
        }

        // Hands the whole object to the Java-style writer, so every field is written the way Java
        // serialization would write it.
        [HideFromJava, SecurityCritical]
        protected virtual void GetObjectData(SerializationInfo a0, StreamingContext a1)
        {
            ikvm.@internal.Serialization.writeObject(this, a0);
        }

        // The explicit interface method forwards to the protected virtual one, so a subclass can
        // change serialization by overriding GetObjectData.
        void ISerializable.GetObjectData(SerializationInfo p0, StreamingContext p1)
        {
            this.GetObjectData(p0, p1);
        }

        // The deserialization constructor fills the fields through the Java-style reader instead
        // of assigning them here.
        [HideFromJava]
        protected MacroFile(SerializationInfo serializationInfo, StreamingContext streamingContext)
        {
            ikvm.@internal.Serialization.readObject(this, serializationInfo);
        }
    }

    private string filename;
    private byte[] fileContents;
    // Stays null until setRelsFileContents is called.
    private byte[] relsFileContents;
    private List files;
    [LineNumberTable(new byte[] { 159, 174, 104, 103, 103, 107 }), MethodImpl(MethodImplOptions.NoInlining)]
    public OfficeMLMacro(string filename, byte[] fileContents)
    {
        this.filename = filename;
        this.fileContents = fileContents;
        // Starts as an empty list, so addFile and getFiles work before any file is added.
        this.files = new java.util.ArrayList();
    }

    public virtual string getFilename()
    {
        return this.filename;
    }

    public virtual byte[] getFileContents()
    {
        return this.fileContents;
    }

    public virtual byte[] getRelsFileContents()
    {
        return this.relsFileContents;
    }

    public virtual void setRelsFileContents(byte[] relsFileContents)
    {
        this.relsFileContents = relsFileContents;
    }

    [LineNumberTable(new byte[] { 25, 109 }), MethodImpl(MethodImplOptions.NoInlining)]
    public virtual void addFile(MacroFile file)
    {
        this.files.add(file);
    }

    // Returns the live list, not a copy, so adding through it has the same effect as addFile.
    public virtual List getFiles()
    {
        return this.files;
    }

    [HideFromJava, SecurityCritical]
    protected virtual void GetObjectData(SerializationInfo a0, StreamingContext a1)
    {
        ikvm.@internal.Serialization.writeObject(this, a0);
    }

    void ISerializable.GetObjectData(SerializationInfo p0, StreamingContext p1)
    {
        this.GetObjectData(p0, p1);
    }

    [HideFromJava]
    protected OfficeMLMacro(SerializationInfo serializationInfo, StreamingContext streamingContext)
    {
        ikvm.@internal.Serialization.readObject(this, serializationInfo);
    }
}
