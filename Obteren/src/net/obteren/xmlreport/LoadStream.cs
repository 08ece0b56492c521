/*
 * Pairs an input stream with a file name so the two travel together. The getters return exactly
 * what the constructor was given, and close closes the stream when one was supplied and does
 * nothing when it is null.
 */
using System;

namespace net.obteren.xmlreport 
{
#pragma warning disable 109
#pragma warning disable 1591
    #region LoadStream

    public class LoadStream : global::java.lang.Object
    {
        
        public virtual global::java.io.InputStream getStream() {
            return this.stream;
        }
        
        public virtual string getFilename() {
            return this.filename;
        }
        
        public virtual void close() {
            if (this.stream != null) { 
                this.stream.close();
            } 
        }
        
        
        
        public LoadStream(global::java.io.InputStream stream, string filename) {
            this.stream = stream; 
            this.filename = filename; 
        }
        
        private global::java.io.InputStream stream;
        private string filename;
    }

    #endregion
#pragma warning restore 1591
}
