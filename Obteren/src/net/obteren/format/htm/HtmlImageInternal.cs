/*
 * Holds one image's name, type code, optional output stream, a flag that permits only one data
 * write, and a cached Base64 copy of the data. writeData sends bytes to the stream at most once.
 * getEmbeddedData(byte[]) fills the cache, and the parameterless getEmbeddedData then reads it.
 */
using System;
using IKVM.Attributes;
using java.io;
using java.lang;
using org.apache.commons.codec.binary;

namespace net.obteren.format.htm {
public class HtmlImageInternal : java.lang.Object {
    private string name;
    private OutputStream stream;
    private int bitmapType;
    private bool dataWritten;
    private string base64Data;

    /// <summary>
    /// Returns null until getEmbeddedData(byte[]) has stored a value.
    /// </summary>
    public virtual string getEmbeddedData() {
        return this.base64Data != null ? this.base64Data : null;
    }

    public virtual void setBitmapType(int typ) {
        this.bitmapType = typ;
    }

    
    [LineNumberTable(new byte[] {82, 104, 97, 135, 104, 108, 141})]
    public virtual void writeData(byte[] data) {
        // Only the first call has any effect. The flag is set before the stream check, so a first
        // call with no stream still blocks every later write.
        if (this.dataWritten) {
            return;
        }
        this.dataWritten = true;
        if (this.stream == null) {
            return;
        }
        this.stream.write(data);
        // The flush pushes the bytes through right away instead of leaving them in the stream's
        // buffer.
        this.stream.flush();
    }

    [LineNumberTable(new byte[] {160, 82, 113})]
    public virtual string getEmbeddedData(byte[] data) {
        // Encodes the bytes with the commons-codec Base64 class and caches the ASCII text. This
        // neither sets dataWritten nor writes to the stream.
        this.base64Data = System.Text.Encoding.ASCII.GetString(Base64.encodeBase64(data));
        return this.base64Data;
    }

    public virtual void setName(string fileName) {
        this.name = fileName;
    }

    
    [LineNumberTable(new byte[] {7, 232, 56, 231, 74, 107, 107})]
    public HtmlImageInternal() {
        this.dataWritten = false;
        this.name = "";
        this.stream = new ByteArrayOutputStream();
    }

    
    [LineNumberTable(new byte[] {22, 232, 41, 231, 89, 113, 103})]
    public HtmlImageInternal(string fileName, OutputStream fileStream) {
        this.dataWritten = false;
        // A null file name is stored as an empty name.
        this.name = fileName != null ? fileName : "";
        this.stream = fileStream;
    }

    
    [LineNumberTable(new byte[] {35, 232, 28, 231, 102, 113, 103})]
    public HtmlImageInternal(string fileName) {
        this.dataWritten = false;
        this.name = fileName != null ? fileName : "";
        // Without a stream, writeData only records that a write happened.
        this.stream = null;
    }

    
    [LineNumberTable(new byte[] {159, 120, 162, 232, 22, 231, 107, 99, 103, 173, 107, 139})]
    public HtmlImageInternal(bool embedded) {
        this.dataWritten = false;
        // Both branches use an in-memory stream. Only the embedded branch leaves the name null.
        if (embedded) {
            this.name = null;
            this.stream = new ByteArrayOutputStream();
        } else {
            this.name = "";
            this.stream = new ByteArrayOutputStream();
        }
    }

    public virtual string getName() {
        return this.name;
    }

    public virtual int getBitmapType() {
        return this.bitmapType;
    }

    public virtual OutputStream getStream() {
        return this.stream;
    }

    internal virtual bool didWrite() {
        return this.dataWritten;
    }

    [LineNumberTable(185)]
    public override string toString() {
        // Any type other than PNG is shown as JPG in this text.
        return "img[" + this.name + ":" + (this.bitmapType != 1 ? "JPG" : "PNG") + "]" + (this.stream == null ? "" : "DATA");
    }
}
}
