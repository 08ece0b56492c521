/*
 * Wraps a FileStream so the file it opened is deleted from disk when the stream is closed. Each
 * path-based constructor opens the file through the base class and records its absolute path. The
 * handle-based constructors throw, because a bare handle gives no file name to delete later. Close
 * releases the handle first and then deletes the recorded path. For a Stream, disposing runs
 * Close, so a using block ends by removing the file.
 */
namespace Ixberia.net.obteren.utils
{
    using System;
    using System.IO;

    public class TempFileStream : FileStream
    {
        /// <summary>
        /// Absolute path taken at construction, so the delete in Close hits the same file even if
        /// the process's current directory changes while the stream is open.
        /// </summary>
        private readonly string filename;
        /// <summary>
        /// A relative path such as "tmp.dat" is resolved against the current directory at this
        /// moment, the same directory the base constructor opened it in.
        /// </summary>
        public TempFileStream(string path, FileMode mode) : base(path, mode)
        {
            this.filename = Path.GetFullPath(path);
        }

        public TempFileStream(string path, FileMode mode, FileAccess access) : base(path, mode, access)
        {
            this.filename = Path.GetFullPath(path);
        }

        public TempFileStream(string path, FileMode mode, FileAccess access, FileShare share) : base(path, mode, access, share)
        {
            this.filename = Path.GetFullPath(path);
        }

        public TempFileStream(string path, FileMode mode, FileAccess access, FileShare share, int bufferSize) : base(path, mode, access, share, bufferSize)
        {
            this.filename = Path.GetFullPath(path);
        }

        public TempFileStream(string path, FileMode mode, FileAccess access, FileShare share, int bufferSize, bool useAsync) : base(path, mode, access, share, bufferSize, useAsync)
        {
            this.filename = Path.GetFullPath(path);
        }

        /// <summary>
        /// A stream built from a handle would have no name for Close to delete, so every
        /// handle-based overload rejects the call.
        /// </summary>
        public TempFileStream(IntPtr handle, FileAccess access) : base(handle, access)
        {
            throw new NotSupportedException("TempFileStream can only be created with a filename (so we can delete it on a close.");
        }

        public TempFileStream(IntPtr handle, FileAccess access, bool ownsHandle) : base(handle, access, ownsHandle)
        {
            throw new NotSupportedException("TempFileStream can only be created with a filename (so we can delete it on a close.");
        }

        public TempFileStream(IntPtr handle, FileAccess access, bool ownsHandle, int bufferSize) : base(handle, access, ownsHandle, bufferSize)
        {
            throw new NotSupportedException("TempFileStream can only be created with a filename (so we can delete it on a close.");
        }

        public TempFileStream(IntPtr handle, FileAccess access, bool ownsHandle, int bufferSize, bool isAsync) : base(handle, access, ownsHandle, bufferSize, isAsync)
        {
            throw new NotSupportedException("TempFileStream can only be created with a filename (so we can delete it on a close.");
        }

        public TempFileStream(Microsoft.Win32.SafeHandles.SafeFileHandle handle, FileAccess access) : base(handle, access)
        {
            throw new NotSupportedException("TempFileStream can only be created with a filename (so we can delete it on a close.");
        }

        public TempFileStream(Microsoft.Win32.SafeHandles.SafeFileHandle handle, FileAccess access, int bufferSize) : base(handle, access, bufferSize)
        {
            throw new NotSupportedException("TempFileStream can only be created with a filename (so we can delete it on a close.");
        }

        public TempFileStream(Microsoft.Win32.SafeHandles.SafeFileHandle handle, FileAccess access, int bufferSize, bool isAsync) : base(handle, access, bufferSize, isAsync)
        {
            throw new NotSupportedException("TempFileStream can only be created with a filename (so we can delete it on a close.");
        }

        public override void Close()
        {
            // The handle is released before the delete, because removing a file that this stream
            // still holds open can fail.
            base.Close();
            // File.Delete does not throw when the file is already gone, so a second Close, for
            // example from Dispose after an explicit Close, passes quietly.
            File.Delete(this.filename);
        }
    }
}
