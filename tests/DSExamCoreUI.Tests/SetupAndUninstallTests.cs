using System;
using System.Collections;
using System.Configuration.Install;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using DraftSightHost;
using InstallerCustomActions;
using Microsoft.Win32;
using Xunit;

namespace DSExamCoreUI.Tests
{
    public class SetupAndUninstallTests
    {
        private const string ProductCode = "{5B2C7F0E-9D41-4C3A-8E6F-2A1B3C4D5E6F}";
        private const string UninstallEntry = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\" + ProductCode;

        static SetupAndUninstallTests()
        {
            // Mono keeps LocalMachine in $MONO_REGISTRY_PATH/LocalMachine, reading the variable once,
            // when the process first uses the registry (nothing in this process does before these
            // tests). The stand-in msiexec.exe started by the panel inherits the variable.
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(bin, "registry"));

            // cmd.exe and msiexec.exe are the stand-ins in stubs/WindowsCommands, found on PATH.
            string root = bin;
            while (!File.Exists(Path.Combine(root, "DSExamCore.slnx"))) root = Path.GetDirectoryName(root);
            Environment.SetEnvironmentVariable("PATH", Path.Combine(root, "stubs", "WindowsCommands") + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
        }

        [Fact]
        public void CustomActionStopsSetupWithoutTheCadKeyAndPassesWithIt()
        {
            var stop = Assert.Throws<InstallException>(() => new CA_CheckDraftSight().Install(new Hashtable()));
            Assert.Equal("This addin requires DraftSight preinstalled. Please install DraftSight and try again.", stop.Message);

            Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Dassault Systemes\DraftSight").Dispose();
            try
            {
                new CA_CheckDraftSight().Install(new Hashtable());
            }
            finally
            {
                Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Dassault Systemes\DraftSight", false);
            }
        }

        [Fact]
        public void UninstallRunsTheProductsMsiexecCommandAsXOrSaysThereIsNone()
        {
            var host = new HostApplication();
            var panel = new ExamUC(host);
            var core = new StartCoreCls(host);
            using (RegistryKey entry = Registry.LocalMachine.CreateSubKey(UninstallEntry))
            {
                entry.SetValue("DisplayName", "DraftSight Exam");
                entry.SetValue("UninstallString", "MsiExec.exe /I" + ProductCode);
            }
            try
            {
                using (var dialogs = new UserDialogs().Click("OK"))
                {
                    ClickUninstall(panel);
                    Assert.Empty(dialogs.Messages);
                }
                // The panel doesn't wait for the command. The stand-in msiexec.exe removes the
                // entry for /X only (/I would install).
                var watch = Stopwatch.StartNew();
                while (core.FindUninstallString("DraftSight Exam") != null && watch.Elapsed < TimeSpan.FromSeconds(10))
                {
                    Thread.Sleep(100);
                }
                Assert.Null(core.FindUninstallString("DraftSight Exam"));
            }
            finally
            {
                if (core.FindUninstallString("DraftSight Exam") != null) Registry.LocalMachine.DeleteSubKeyTree(UninstallEntry);
            }

            using (var dialogs = new UserDialogs().Click("OK"))
            {
                ClickUninstall(panel);
                Assert.Equal(new[] { "Uninstall command not found for this application." }, dialogs.Messages);
            }
        }

        /// <summary>The handler both of the panel's Uninstall buttons are wired to.</summary>
        private static void ClickUninstall(ExamUC panel)
        {
            typeof(ExamUC).GetMethod("Btn_Uninstall_Click", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(panel, new object[] { panel, EventArgs.Empty });
        }
    }
}
