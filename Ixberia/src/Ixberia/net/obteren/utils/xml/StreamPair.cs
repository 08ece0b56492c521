/*
 * Presents one zip entry as a stream while keeping the archive and its source stream alive behind
 * it. XmlZipResolver returns one from GetEntity, so the reader of the XML sees only the entry's
 * data. Reads, writes, seeking, position, timeouts and capability flags all go to the entry
 * stream. Closing or disposing it also disposes the archive and closes the source stream, so the
 * caller needs to close only this one object.
 */
using System;
using System.IO;
using System.IO.Compression;

namespace Ixberia.net.obteren.utils.xml;

/// <summary>
/// Stream + File Objects.
/// </summary>
internal class StreamPair : Stream
{
    /// <summary>
    /// These three objects belong to this stream once it is built, and the caller should not close
    /// them separately.
    /// </summary>
    private readonly ZipArchive zipFile;
    private readonly Stream zipFileStream;
    private readonly Stream zipEntryStream;

    internal StreamPair(ZipArchive zipFile, Stream zipFileStream, Stream zipEntryStream)
    {
        this.zipFile = zipFile;
        this.zipFileStream = zipFileStream;
        this.zipEntryStream = zipEntryStream;
    }

    public override void Close()
    {
        // The archive is disposed first, then the entry stream, then the underlying file or
        // network stream.
        this.zipFile.Dispose();
        this.zipEntryStream.Close();
        this.zipFileStream.Close();
    }

    protected override void Dispose(bool disposing)
    {
        // Only explicit disposal closes the wrapped objects. A finalizer call leaves them alone.
        if (disposing)
            this.Close();
        base.Dispose(disposing);
    }

    /// <summary>
    /// Only the entry stream is flushed. The archive and the source stream are not touched until
    /// Close.
    /// </summary>
    public override void Flush()
    {
        this.zipEntryStream.Flush();
    }

    /// <summary>
    /// The asynchronous calls use the entry stream's own position, the same as Read and Write, so
    /// mixing the two styles shares one position.
    /// </summary>
    public override IAsyncResult BeginRead(byte[] buffer, int offset, int count, AsyncCallback? callback, object? state)
    {
        return this.zipEntryStream.BeginRead(buffer, offset, count, callback, state);
    }

    public override int EndRead(IAsyncResult asyncResult)
    {
        return this.zipEntryStream.EndRead(asyncResult);
    }

    public override IAsyncResult BeginWrite(byte[] buffer, int offset, int count, AsyncCallback? callback, object? state)
    {
        return this.zipEntryStream.BeginWrite(buffer, offset, count, callback, state);
    }

    public override void EndWrite(IAsyncResult asyncResult)
    {
        this.zipEntryStream.EndWrite(asyncResult);
    }

    /// <summary>
    /// Entries opened from a read-mode archive usually cannot seek, and then this throws
    /// NotSupportedException.
    /// </summary>
    public override long Seek(long offset, SeekOrigin origin)
    {
        return this.zipEntryStream.Seek(offset, origin);
    }

    public override void SetLength(long value)
    {
        this.zipEntryStream.SetLength(value);
    }

    public override int Read(byte[] buffer, int offset, int count)
    {
        return this.zipEntryStream.Read(buffer, offset, count);
    }

    public override int ReadByte()
    {
        return this.zipEntryStream.ReadByte();
    }

    public override void Write(byte[] buffer, int offset, int count)
    {
        this.zipEntryStream.Write(buffer, offset, count);
    }

    public override void WriteByte(byte value)
    {
        this.zipEntryStream.WriteByte(value);
    }


    /// <summary>
    /// Each capability describes the entry stream, not the source stream. For example, a seekable
    /// file source does not make CanSeek true.
    /// </summary>
    public override bool CanRead => this.zipEntryStream.CanRead;

    public override bool CanSeek => this.zipEntryStream.CanSeek;

    public override bool CanTimeout => this.zipEntryStream.CanTimeout;

    public override bool CanWrite => this.zipEntryStream.CanWrite;

    /// <summary>
    /// Length is the entry's length, not the length of the archive.
    /// </summary>
    public override long Length => this.zipEntryStream.Length;

    public override long Position
    {
        get => this.zipEntryStream.Position;
        set => this.zipEntryStream.Position = value;
    }

    /// <summary>
    /// When CanTimeout is false, reading or setting the timeout normally throws
    /// InvalidOperationException, as the base Stream does.
    /// </summary>
    public override int ReadTimeout
    {
        get => this.zipEntryStream.ReadTimeout;
        set => this.zipEntryStream.ReadTimeout = value;
    }

    public override int WriteTimeout
    {
        get => this.zipEntryStream.WriteTimeout;
        set => this.zipEntryStream.WriteTimeout = value;
    }
}
