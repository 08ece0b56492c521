using Microsoft.Win32;
using WindwardPlatform.net.windward.config;
using System;
using System.Linq;
using System.Text;

namespace net.obteren.utils
{
    /// <summary>
    /// Returns the Major version of Office installed. If an office component is not installed it
    /// returns a -1.
    /// This class is done in such a way that refactoring to enum values is easier, but the values
    /// come right from [COM progId] -> [Main Key] -> [CurVer]/ The Major version number is the only
    /// data that should be needed.
    /// From COM Class ID we lookup and get associated Program ID
    /// Word.Application = {000209FF-0000-0000-C000-000000000046}
    /// Excel.Application = {00024500-0000-0000-C000-000000000046}
    /// PowerPoint.Application = { 91493440-5A91-11CF-8700-00AA0060263B }
    ///
    /// [COM Program ID] -> [Main Key] -> [CurVer SubKey] = []
    /// Office 2007 = Word.Application = [Word.Application.12]
    /// Office 2003 = "Word.Application" = [Word.Application.11]
    /// Office 2002 = "Word.Application" = [Word.Application.10]
    /// Office 2000 = "Word.Application" = [Word.Application.9]
    /// Office 97 = "Word.Application" = [Word.Application.8]
    ///
    /// Office 2007 = Excel.Application = [Excel.Application.12]
    /// Office 2003 = Excel.Application = [Excel.Application.11]
    /// Office 2002 = Excel.Application = [Excel.Application.10]
    /// Office 2000 = Excel.Application = [Excel.Application.9]
    /// Office 97 = Excel.Application = [Excel.Application.8]
    ///
    /// Office 2007 = PowerPoint.Application = [PowerPoint.Application.12]
    /// Office 2003 = PowerPoint.Application = [PowerPoint.Application.11]
    /// Office 2002 = PowerPoint.Application = [PowerPoint.Application.10]
    /// Office 2000 = PowerPoint.Application = [PowerPoint.Application.9]
    /// Office 97 = PowerPoint.Application = [PowerPoint.Application.8]
    /// </summary>
    public class OfficeVersion
    {
        private const string WORD_SUBKEY = "Word.Application"; //$NON-NLS-1$
        private const string EXCEL_SUBKEY = "Excel.Application"; //$NON-NLS-1$
        private const string POWERPOINT_SUBKEY = "PowerPoint.Application"; //$NON-NLS-1$
        /// <returns>bool: if word is installed or not</returns>
        public static bool isWordInstalled()
        {
            return isAppInstalled(WORD_SUBKEY);
        }

        /// <returns>bool: if excel is installed or not</returns>
        public static bool isExcelInstalled()
        {
            return isAppInstalled(EXCEL_SUBKEY);
        }

        /// <returns>bool: if powerpoint is installed or not</returns>
        public static bool isPowerPointInstalled()
        {
            return isAppInstalled(POWERPOINT_SUBKEY);
        }

        /**
         * Checks to see if the specified Office application (Word, Excel, or PowerPoint) is installed.
         * Uses subkey lookup to achieve this functionality from the Microsoft Windows Registry. No HKEY_LOCAL_MACHINE
         * bindings exist at this time.
         *
         * @param appKey The subkey from the Windows Registry uniquely identifying the Office application
         * @return true if the subkey exists
         */

        private static bool isAppInstalled(String appKey)
        {
            // Only checks that the key exists under HKEY_CLASSES_ROOT. The key is disposed right
            // away, and callers open it again to read it.
            using (RegistryManagerKey wordKey = RegistryManager.ClassesRoot.OpenSubKey(appKey))
            {
                if (wordKey == null)
                    return false;
            }

		    return true;
        }

        /**
         * Returns the numeric Microsoft Office version as follows:
         * -1 if Microsoft Office is not installed
         * 8 for Microsoft Office 97
         * 9 for Microsoft Office 2000
         * 10 for Microsoft Office XP
         * 11 for Microsoft Office 2003
         * 12 for Microsoft Office 2007
         * @return numeric version number
         */
        public static int getOfficeVersion()
        {
            // The first app found decides the version, in the order Word, Excel, then PowerPoint.
            // The other apps are never checked.
            int officeVersion;
            if (OfficeVersion.isWordInstalled())
            {
                using (RegistryManagerKey wordKey = RegistryManager.ClassesRoot.OpenSubKey(WORD_SUBKEY))
                {
                    officeVersion = getVersionFromAppKey(wordKey);
                }
            }
            else if (OfficeVersion.isExcelInstalled())
            {
                using (RegistryManagerKey excelKey = RegistryManager.ClassesRoot.OpenSubKey(EXCEL_SUBKEY))
                {
                    officeVersion = getVersionFromAppKey(excelKey);
                }
            }
            else if (OfficeVersion.isPowerPointInstalled())
            {
                using (RegistryManagerKey powerpointKey = RegistryManager.ClassesRoot.OpenSubKey(POWERPOINT_SUBKEY))
                {
                    officeVersion = getVersionFromAppKey(powerpointKey);
                }
            }
            else
            {
                // Returns -1 when none of the three keys is present.
                return -1;
            }
            return officeVersion;
        }

        /// <param name="key">the Main Office Registry Library Key</param>
        /// <returns>Integer representing the office version</returns>
        private static int getVersionFromAppKey(RegistryManagerKey key)
        {
            if (null == key)
            {
                return -1;
            }

            // CurVer holds the versioned program ID, for example "Word.Application.12", and the
            // number after the last dot is the major version.
            using (RegistryManagerKey curVerKey = key.OpenSubKey("CurVer"))
            {
                if (null == curVerKey)
                {
                    return -1;
                }

                // Reads the default value. A CurVer key without a default value gives null, and
                // then -1 is returned.
                String curVerSubKeyStr = curVerKey.GetString("", null);
                if (null == curVerSubKeyStr)
                    return -1;
                // With no dot, dotPos is -1, so the whole string is parsed. Text that does not
                // parse gives -1.
                int dotPos = curVerSubKeyStr.LastIndexOf('.');
                int curVer;
                if (int.TryParse(curVerSubKeyStr.Substring(dotPos + 1), out curVer))
                    return curVer;

                return -1;
            }
        }
    }
}
