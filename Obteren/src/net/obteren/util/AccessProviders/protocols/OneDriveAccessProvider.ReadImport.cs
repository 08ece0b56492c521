/*
 * Reads an import template from OneDrive and returns it as an HTTP response. When the cached token
 * is null or empty, it first requests one using client settings from report properties. It then
 * takes the file name after "Filename=" in the connection string, resolves it to a OneDrive link
 * and fetches that link. Any exception is logged and gives null.
 */
using System;

namespace net.obteren.util.AccessProviders.protocols
{
    using BaseAccessProvider = net.obteren.util.AccessProviders.BaseAccessProvider;
    using ReportProperties = net.obteren.xmlreport.ReportProperties;

    using StringUtils = net.obteren.util.StringUtils;
    using java.net;

    public partial class OneDriveAccessProvider
    {

        /// <summary>
        /// <seealso cref="BaseAccessProvider.readImport(string, string)"/> </summary>
        public override BaseAccessProvider.Response readImport(string connectionString, string baseDirectory)
        {
            try
            {
                if (log.isDebugEnabled())
                {
                    log.debug("readImport(" + StringUtils.scrubPassword(connectionString) + ", " + baseDirectory + ")");
                }
                if (ONEDRIVE_TOKEN == null || java.lang.String.instancehelper_length(ONEDRIVE_TOKEN) == 0)
                {
                    ReportProperties reportProperties = new ReportProperties();
                    string clientID = reportProperties.getString("onedrive_clientID");
                    string tenantID = reportProperties.getString("onedrive_tenantID");
                    string clientSecret = reportProperties.getString("onedrive_clientSecret");
                    getOneDriveToken(clientID, tenantID, clientSecret);
                }
                // Splitting "Type=x;Filename=report.xlsx" gives ["Type=x;", "report.xlsx"], so
                // index 1 is all text after the marker. Without the marker the array has one
                // element, index 1 throws, and the general catch returns null.
                string[] filenames_split = java.lang.String.instancehelper_split(connectionString, "Filename=");
                string filename = filenames_split[1];
                string onedrive_filelink = getOneDriveFileLink(filename);
                HttpAccessProvider.HttpResponse templateStream = getTemplateStream(onedrive_filelink, filename);
                return templateStream;
            }
            catch (URISyntaxException ex)
            {
                log.error(ex);
            }
            catch (Exception ex)
            {
                log.error(ex);
            }
            // Reached only after an exception has been caught and logged.
            return null;
        }

        /// <summary>
        /// The drive ID is looked up first because the file lookup needs it. The pair comes back
        /// only when both IDs are non-null and non-empty, and otherwise null.
        /// </summary>
        private Pair getDriveandFileID(string one_filename)
        {
            string one_driveID = getDriveID();
            string one_fileID = getFileID(one_filename, one_driveID);
            if (one_driveID != null && one_fileID != null && java.lang.String.instancehelper_length(one_driveID) > 0 && java.lang.String.instancehelper_length(one_fileID) > 0)
            {
                return new Pair(one_driveID, one_fileID);
            }
            return null;
        }
    }
}
