// Stand-in for the CAD host: starts the window and loads the add-in named on the command line or in App.config.
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using DraftSight.Interop.dsAutomation;
using WinForms = System.Windows.Forms;

namespace DraftSightHost
{
    public static class Program
    {
        /// <summary>Arguments: [/addin &lt;assemblyPath&gt; &lt;className&gt;] [/p "&lt;profile&gt;"].</summary>
        [STAThread]
        public static void Main(string[] args)
        {
            WinForms.Application.EnableVisualStyles();
            WinForms.Application.Run(Start(args));
        }

        /// <summary>Creates the application and its window, activates the /p profile and connects the add-in.</summary>
        public static MainForm Start(string[] args)
        {
            string assembly = ConfigurationManager.AppSettings["AddInAssembly"], className = ConfigurationManager.AppSettings["AddInClass"], profile = null;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "/addin" && i + 2 < args.Length) (assembly, className) = (args[++i], args[++i]);
                else if (args[i] == "/p" && i + 1 < args.Length) profile = args[++i];
            }

            var app = new HostApplication();
            var form = new MainForm(app);
            if (profile != null && !app.Profiles.SetActiveProfile(profile))
                app.CommandMessage.PrintLine($"No profile \"{profile}\": the profile \"{app.Profiles.GetActiveProfile()}\" stays active.");
            app.CommandMessage.PrintLine($"DraftSight Host {app.GetVersion()}; profile: {app.Profiles.GetActiveProfile()}; user data: {UserData.Path}");

            if (string.IsNullOrEmpty(assembly) || string.IsNullOrEmpty(className))
                app.CommandMessage.PrintLine("No add-in named (/addin <assemblyPath> <className>, or AddInAssembly and AddInClass in the App.config).");
            else
            {
                // The exe's folder: a bundled host's assembly has no rooted location, its process file is the exe.
                string location = typeof(Program).Assembly.Location;
                string folder = Path.GetDirectoryName(Path.IsPathRooted(location) ? location : Process.GetCurrentProcess().MainModule.FileName);
                string path = Path.Combine(folder, assembly);
                var addIn = (IAddIn)Activator.CreateInstance(Assembly.LoadFrom(path).GetType(className, true));
                addIn.Connect(app, 1);
                form.FormClosed += (s, e) => addIn.Disconnect();
            }
            return form;
        }
    }
}
