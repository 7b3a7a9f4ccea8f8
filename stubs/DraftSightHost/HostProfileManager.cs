// Stand-in for the CAD host: the user data folder, its profiles (one folder with a profile.xml each) and the options read from them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using DraftSight.Interop.dsAutomation;

namespace DraftSightHost
{
    /// <summary>The user data folder: DSHOST_USERDATA, else ~/.local/share/DraftSightHost.</summary>
    public static class UserData
    {
        public static string Path
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("DSHOST_USERDATA");
                return string.IsNullOrEmpty(path)
                    ? System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "DraftSightHost")
                    : System.IO.Path.GetFullPath(path);
            }
        }
    }

    public class HostProfileManager : ProfileManager
    {
        public const string Unnamed = "<<unnamed profile>>";
        private readonly string root;

        public HostProfileManager(string root)
        {
            this.root = root;
            string unnamed = ProfileXml(Unnamed);
            if (!File.Exists(unnamed))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(unnamed));
                File.WriteAllText(unnamed, "<settings/>");
            }
            // As in the CAD application's user data, the print settings folder is always there.
            Directory.CreateDirectory(Path.Combine(root, "Print Settings"));
        }

        private string ActiveFile => Path.Combine(root, "active-profile");
        public string ProfileXml(string name) => Path.Combine(root, name == Unnamed ? "unnamed profile" : name, "profile.xml");
        public string ActiveProfileXml => ProfileXml(GetActiveProfile());

        public string GetActiveProfile()
        {
            string name = File.Exists(ActiveFile) ? File.ReadAllText(ActiveFile).Trim() : "";
            return name != "" && File.Exists(ProfileXml(name)) ? name : Unnamed;
        }

        public bool SetActiveProfile(string profileName)
        {
            if (string.IsNullOrEmpty(profileName) || !File.Exists(ProfileXml(profileName))) return false;
            File.WriteAllText(ActiveFile, profileName);
            return true;
        }

        public bool ImportProfile(string profileName, string filePath, string description, bool importPathInfo)
        {
            try
            {
                XDocument.Load(filePath);
                string target = ProfileXml(profileName);
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(filePath, target, true);
                return true;
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException || e is System.Xml.XmlException)
            {
                return false;
            }
        }

        public bool ExportProfile(string profileName, string filePath)
        {
            try
            {
                File.Copy(ProfileXml(profileName), filePath, true);
                return true;
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException)
            {
                return false;
            }
        }

        /// <summary>Deletes a profile's folder; the active profile and the unnamed one stay.</summary>
        public void RemoveProfile(string profileName)
        {
            if (profileName == Unnamed || profileName == GetActiveProfile()) return;
            string dir = Path.GetDirectoryName(ProfileXml(profileName));
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
        }

        /// <summary>The settings of the active profile as (name, value) rows, in file order.</summary>
        public List<KeyValuePair<string, string>> ReadSettings() =>
            XDocument.Load(ActiveProfileXml).Descendants("setting")
                .Select(e => new KeyValuePair<string, string>((string)e.Attribute("name"), (string)e.Attribute("value"))).ToList();

        /// <summary>Sets the value of the active profile's setting at that index of ReadSettings, or adds one at the end.</summary>
        public void WriteSetting(int index, string name, string value)
        {
            string path = ActiveProfileXml;
            XDocument doc = XDocument.Load(path);
            XElement setting = doc.Descendants("setting").ElementAtOrDefault(index);
            if (setting == null)
            {
                XElement group = doc.Root.Elements("group").LastOrDefault();
                if (group == null) doc.Root.Add(group = new XElement("group", new XAttribute("name", "options")));
                group.Add(setting = new XElement("setting", new XAttribute("name", name)));
            }
            setting.SetAttributeValue("value", value);
            doc.Save(path);
        }
    }

    /// <summary>An application option is the setting of the active profile named after the option's enum member.</summary>
    public class HostApplicationOptions : ApplicationOptions
    {
        private readonly HostProfileManager profiles;

        public HostApplicationOptions(HostProfileManager profiles) => this.profiles = profiles;

        private string Read(Enum option) =>
            XDocument.Load(profiles.ActiveProfileXml).Descendants("setting")
                .FirstOrDefault(e => string.Equals((string)e.Attribute("name"), option.ToString(), StringComparison.OrdinalIgnoreCase))
                ?.Attribute("value")?.Value;

        private static double Num(string text) => double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out double v) ? v : 0;

        public void GetApplicationOptionBool(dsApplicationOptionBool_e option, out bool value)
        {
            string text = Read(option)?.Trim();
            value = text == "1" || string.Equals(text, "true", StringComparison.OrdinalIgnoreCase);
        }

        public void GetApplicationOptionDouble(dsApplicationOptionDouble_e option, out double value) => value = Num(Read(option));
        public void GetApplicationOptionInt16(dsApplicationOptionInt16_e option, out int value) => value = (int)Num(Read(option));
        public void GetApplicationOptionInt32(dsApplicationOptionInt32_e option, out int value) => value = (int)Num(Read(option));
        public void GetApplicationOptionString(dsApplicationOptionString_e option, out string value) => value = Read(option);
    }

    public class HostSystemFiles : SystemFiles
    {
        private readonly string userDataPath;

        public HostSystemFiles(string userDataPath) => this.userDataPath = userDataPath;

        public string GetUserDataPath() => userDataPath;
        public object[] SupportPaths => new object[] { userDataPath };
    }
}
