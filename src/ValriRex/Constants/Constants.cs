/*
 * Builds the file-system paths the application uses and, for a few of them, creates the folder on
 * first request. Install-relative defaults hang off the startup path, project subfolders off a
 * caller-supplied project folder, and the home folder off a documents location cached in StMyDocs.
 * That cache is filled on the first home-folder lookup, so later lookups reuse it whatever setting
 * they pass. SiteLinks assembles web page addresses from one base so that every link shares the
 * same host.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace ValriRex.Constants
{
    public class Folders
    {
        private static string RelativeSkins => "Skins";
        private static string RelativeModulesAutomatic => "ModulesAutomatic";
        private static string RelativeOutput => "Output";
        private static string RelativeProjects => "Projects";
        private static string RelativeTemp => "Temp";
        public static string RelativeDefaults => "Defaults";

        /// <summary>
        /// Recomputed on every access from the startup path; unlike the project getters below,
        /// these never create the folder.
        /// </summary>
        public static string DefaultPopupsV2 => Path.Combine(Application.StartupPath, RelativeDefaults, Popups.PopupsV2);
        public static string DefaultPopupsV2Skins => Path.Combine(Application.StartupPath, RelativeDefaults, Popups.PopupsV2, Popups.Skins);
        public static string DefaultPopupsV2BaseScripts => Path.Combine(Application.StartupPath, RelativeDefaults, Popups.PopupsV2, Popups.BaseScripts);


        public static string GetProjectsFolder(string stAccountFolder)
        {
            return Path.Combine(stAccountFolder, RelativeProjects);
        }

        /// <summary>
        /// The project getters that call CreateFolder guarantee the folder exists before returning,
        /// so callers can write into it at once.
        /// </summary>
        public static string GetProject_PopupsV2(string stProjectFolder)
        {
            var path = Path.Combine(stProjectFolder, Popups.PopupsV2);
            CreateFolder(path);
            return path;
        }
        
        public static string GetProject_PopupsV2BaseScripts(string stProjectFolder)
        {
            var path = Path.Combine(stProjectFolder, Popups.PopupsV2, Popups.BaseScripts);
            CreateFolder(path);
            return path;
        }

        /// <summary>
        /// Directory.CreateDirectory also creates any missing parent folders, so a deep path such
        /// as PopupsV2\BaseScripts is made in one call.
        /// </summary>
        private static void CreateFolder(string folderPath)
        {
            if (!Directory.Exists(folderPath))
            {
                Directory.CreateDirectory(folderPath);
            }

        }
        public static string GetProject_ModulesAutomatic(string stProjectFolder)
        {
            var path = Path.Combine(stProjectFolder, RelativeModulesAutomatic);
            CreateFolder(path);
            return path;
        }

        public static string GetProject_Output(string stProjectFolder)
        {
            var path = Path.Combine(stProjectFolder, RelativeOutput);
            CreateFolder(path);
            return path;

        }

        /// <summary>
        /// Unlike the output and modules folders, the temp paths are returned without being
        /// created.
        /// </summary>
        public static string GetProject_Temp(string stProjectFolder)
        {
            return Path.Combine(stProjectFolder, RelativeTemp);
        }

        public static string GetAccount_Temp(string stAccountFolder)
        {
            return Path.Combine(stAccountFolder, RelativeTemp);
        }

        public static string UserTemp => Environment.GetEnvironmentVariable("Temp", EnvironmentVariableTarget.User);


        /// <summary>
        /// Public and set only while empty, so the first non-empty value wins for the life of the
        /// process unless other code overwrites it.
        /// </summary>
        public static string StMyDocs;

        /// <summary>
        /// Resolves to StMyDocs\CompanyName\ProductName, or to the startup path when StMyDocs ends
        /// up null.
        /// </summary>
        private static string GetUserItDocuments(string workingFolderSetting)
        {
            if (string.IsNullOrEmpty(StMyDocs))
            {
                StMyDocs = !string.IsNullOrEmpty(workingFolderSetting)
                    ? workingFolderSetting
                    : Environment.GetFolderPath(Environment.SpecialFolder.Personal);

                // A value starting with two backslashes, such as a UNC share, is replaced by the
                // USERPROFILE folder.
                if(StMyDocs.IndexOf(@"\\", StringComparison.Ordinal) == 0)
                {
                    StMyDocs = Environment.GetEnvironmentVariable("USERPROFILE");
                }
            }

            string value = null;
            // StMyDocs can still be null here if USERPROFILE is not defined.
            if (StMyDocs != null)
            {
                value = Path.Combine(StMyDocs, Application.CompanyName, Application.ProductName);
            }
            return value ?? Application.StartupPath;
        }

        /// <summary>
        /// Callers get a folder that exists; a failure to create it surfaces as the exception from
        /// Directory.CreateDirectory.
        /// </summary>
        public static string GetHomeFolder(string workingFolderSetting)
        {
            var result = GetUserItDocuments(workingFolderSetting);
            if (!Directory.Exists(result))
            {
                Directory.CreateDirectory(result);
            }

            return result;
        }

        /// <summary>
        /// Built by plain concatenation with a backslash rather than Path.Combine.
        /// </summary>
        public static string IPClientSrc()
        {
            return Application.StartupPath + "\\IPClient";
        }

        public static string NetClient3Source()
        {
            return Application.StartupPath + "\\NETClient3";
        }


        /// <summary>
        /// Folder name segments only; callers combine them with a base folder.
        /// </summary>
        public class Popups
        {
            public static string BaseScripts => "BaseScripts";
            public static string Skins => "Skins";
            public static string Settings => "Settings";
            public static string Images => "Images";
            public static string Languages => "Languages";
            public static string Styles => "Styles";
            public static string LocalizableScripts => "LocalizableScripts";
            public static string PopupsV2 => "PopupsV2";
        }
    }

    public static class SiteLinks
    {
        private static string Domain => "http://vendor-portal.example";

        public static string Home => Domain;

        public static string Help => Domain + "/Support/Help/Introduction";

        public static string NewTicket => Domain + "/About-Us/Contact-Us";

        public static string CreateNewProject => Domain + "/Vendor/Project/Create";

        public static string Prices => Domain + "/Prices";

        public static string NewTestimonial => Domain + "/About-Us/Testimonials/Submit";

        public static string ApiReference => Domain + "/Support/Manual-Protection/Windows/CsNET";

        public static string Samples => Domain + "/Support/Manual-Protection/Windows/CsNET";

        public static string Registrators => Domain + "/Support/Help/Payment-services";

        public static string DownloadTheClientLink => Domain + "/Products/The-client/Download";

        public static string DownloadOfflineCodesGeneratorLink => Domain + "/Products/Offline-Codes-Generator/Download";        

        /// <summary>
        /// The Guid is written in "N" format, as 32 hex digits with no hyphens, and is placed in
        /// the ProjectId query parameter.
        /// </summary>
        public static string ManageProjectVersions(Guid projectVersion)
        {
            return string.Format(Domain + "/Vendor/Project/Product-Versions?ProjectId={0}", projectVersion.ToString("N"));
        }

        public static string EditProject(Guid projectVersion)
        {
            return string.Format(Domain + "/Vendor/Project/Details?ProjectId={0}", projectVersion.ToString("N"));
        }

        public static string AccountRegistation => Domain + "/Registration";

        public static string AddLicenseOrderManually => Domain + "/License/Online-Codes/Create";

        public static string ForgotPassword => Domain + "/Login";

    }
}
