/*
 * Looks up a drive ID, then a file ID within that drive, and pairs them, returning null unless
 * both are non-empty.
 */
using IKVM.Attributes;
using net.obteren.util.AccessProviders;
using System;
using System.Runtime.CompilerServices;

namespace net.obteren.util.AccessProviders.protocols
{
    public partial class OneDriveAccessProvider : HttpAccessProvider
    {
        [MethodImpl(MethodImplOptions.NoInlining), Signature("(Ljava/lang/String;)Lnet/windward/util/Pair<Ljava/lang/String;Ljava/lang/String;>;")]
        [LineNumberTable(new byte[] { 116, 103, 137, 152, 138 })]
        private Pair getDriveandFileID(string fileName)
        {
            string driveId = this.getDriveID();
            // The drive ID is fetched first because the file lookup takes it as input, and it is
            // passed on even when null or empty.
            string fileId = this.getFileID(fileName, driveId);
            if (driveId != null && fileId != null && java.lang.String.instancehelper_length(driveId) > 0 && java.lang.String.instancehelper_length(fileId) > 0)
            {
                return new Pair(driveId, fileId);
            }
            // Callers get null when either lookup came back null or empty.
            return null;
        }
    }
}
