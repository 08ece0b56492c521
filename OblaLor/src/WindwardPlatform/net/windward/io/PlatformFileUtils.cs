using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Principal;

namespace WindwardPlatform.net.windward.io
{
    /// <summary>
    /// File access of the platform: files read as another Windows user.
    /// </summary>
    public static class PlatformFileUtils
    {
        private const int LOGON32_LOGON_NEW_CREDENTIALS = 9;
        private const int LOGON32_PROVIDER_WINNT50 = 3;

        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern bool LogonUser(string user, string domain, string password, int logonType, int logonProvider, out IntPtr token);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool CloseHandle(IntPtr handle);

        /// <summary>
        /// Reads a file as the given user (a share of another domain, say) and returns its content.
        /// The user's credentials are used for the network only (a "new credentials" logon), as
        /// when a share is mapped with another user. Windows only.
        /// </summary>
        /// <param name="filename">The file to read.</param>
        /// <param name="domain">The user's domain (null or empty for the local machine).</param>
        /// <param name="username">The user's name.</param>
        /// <param name="password">The user's password.</param>
        /// <returns>The file's content, at its start.</returns>
        public static Stream GetFileStream(string filename, string domain, string username, string password)
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                throw new PlatformNotSupportedException("Reading a file as another user needs Windows: " + filename);
            IntPtr token;
            if (!LogonUser(username, string.IsNullOrEmpty(domain) ? "." : domain, password, LOGON32_LOGON_NEW_CREDENTIALS, LOGON32_PROVIDER_WINNT50, out token))
                throw new UnauthorizedAccessException("Could not log on as " + username + " to read " + filename, new Win32Exception(Marshal.GetLastWin32Error()));
            try
            {
                using (WindowsIdentity identity = new WindowsIdentity(token))
                using (identity.Impersonate())
                using (FileStream file = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    MemoryStream content = new MemoryStream();
                    file.CopyTo(content);
                    content.Position = 0;
                    return content;
                }
            }
            finally
            {
                CloseHandle(token);
            }
        }
    }
}
