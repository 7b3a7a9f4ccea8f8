/*
 * Tests the installer's DraftSight check and the panel's Uninstall handler against the
 * process-wide registry that TestEnvironment sets up. The first test shows that the custom action
 * throws while the DraftSight key is missing and passes once it exists, then removes the key. The
 * second test writes an uninstall entry, invokes the panel's private handler, and waits until the
 * entry is gone. It then clicks again with no entry and expects the "not found" message.
 */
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
        /// <summary>
        /// The product code names the uninstall key and also ends its UninstallString.
        /// </summary>
        private const string UninstallEntry = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\" + ProductCode;

        public SetupAndUninstallTests()
        {
            // Mono's registry (MONO_REGISTRY_PATH, read once per process) and the cmd.exe/msiexec.exe
            // stand-ins on PATH, which the stand-in msiexec.exe started by the panel inherits.
            _ = TestEnvironment.Root;
        }

        [Fact]
        public void CustomActionStopsSetupWithoutTheCadKeyAndPassesWithIt()
        {
            // With the key missing, Install must fail with exactly the message the user sees.
            var stop = Assert.Throws<InstallException>(() => new CA_CheckDraftSight().Install(new Hashtable()));
            Assert.Equal("This addin requires DraftSight preinstalled. Please install DraftSight and try again.", stop.Message);

            // An empty key is enough; it is disposed at once because only its existence is
            // checked.
            Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Dassault Systemes\DraftSight").Dispose();
            try
            {
                new CA_CheckDraftSight().Install(new Hashtable());
            }
            finally
            {
                // Passing false keeps cleanup from throwing, and the key is removed so later tests
                // in this process don't see it.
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
                // The stored command uses /I, so the entry only disappears if the panel runs it as
                // /X.
                entry.SetValue("UninstallString", "MsiExec.exe /I" + ProductCode);
            }
            try
            {
                // The queued "OK" would catch an unexpected message box; an empty Messages list
                // proves none opened.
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
                // Removes the entry if the command never ran, so the no-entry case below starts
                // clean.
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
            // The handler is private, so it is found and invoked by reflection.
            typeof(ExamUC).GetMethod("Btn_Uninstall_Click", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(panel, new object[] { panel, EventArgs.Empty });
        }
    }
}
