/*
 * Finds the file path of a print configuration through a config.map XML index kept in the Print
 * Settings folder under DraftSight's user data path. One shared instance keeps the application
 * object from the first GetInstance call, and later arguments are ignored. GetConfigPath matches
 * entries by file name alone and stores its answer in the static configFilePath as well as
 * returning it.
 */
using System;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using System.IO.Compression;
using System.Web.Script.Serialization;
using dsAutomation = DraftSight.Interop.dsAutomation;
using System.Runtime.CompilerServices;


namespace DSExamCoreUI
{
     class UtilityFnctns
    {
        private static UtilityFnctns utilityFnctns = null;
        private dsAutomation.Application dsApp;
        private UtilityFnctns(dsAutomation.Application dsAppl)
        {
            dsApp = dsAppl;
        }
        public static UtilityFnctns GetInstance(dsAutomation.Application dsAppli)
        {
            if (utilityFnctns == null)
            {
                utilityFnctns = new UtilityFnctns(dsAppli);
            }
            return utilityFnctns;
        }
        public static string configFilePath;
        public void GetPrintSettPath(out string printSettingPath)
        {
            dsAutomation.SystemFiles dsSFile = dsApp?.GetSystemFiles();
            printSettingPath = dsSFile?.GetUserDataPath();
            printSettingPath = Path.Combine(printSettingPath, "Print Settings");
        }

        public string GetConfigPath(string filename)
        {
            // Cleared first so that a lookup with no match does not leave an earlier result in the
            // shared field.
            configFilePath = "";
            string configFolderpath;
            GetPrintSettPath(out configFolderpath);
            string filePathConfig = "";
            filePathConfig = Path.Combine(configFolderpath, "config.map");
            // A missing index file gives an empty string rather than null.
            if (!File.Exists(filePathConfig))
            {
                return "";
            }
            XmlDocument xDoc = new XmlDocument();
            xDoc.Load(filePathConfig);
            string configName = Path.GetFileNameWithoutExtension(filename);
            // Expects a PrintSettings root holding Configs, whose Config children name a file in
            // their Name attribute.
            foreach (XmlNode xNode in xDoc.SelectSingleNode("PrintSettings").SelectSingleNode("Configs").SelectNodes("Config"))
            {
                string fileLocation = xNode.Attributes["Name"]?.Value;
                // Compares only the file name part of each entry without its extension, ignoring
                // case, and stops at the first match.
                if (string.Equals(Path.GetFileNameWithoutExtension(fileLocation), configName, StringComparison.OrdinalIgnoreCase))
                {
                    // An entry not found as written is taken as relative to the Print Settings
                    // folder, so 'A.cfg' becomes Print Settings\A.cfg, and that combined path is
                    // not checked again.
                    if (!File.Exists(fileLocation))
                    {
                        string printSettingsPath;
                        GetPrintSettPath(out printSettingsPath);
                        fileLocation = Path.Combine(printSettingsPath, fileLocation);
                    }
                    configFilePath = fileLocation;
                    break;
                }
            }
            return configFilePath;
        }
    }
}
