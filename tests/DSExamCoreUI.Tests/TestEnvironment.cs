using System;
using System.IO;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace DSExamCoreUI.Tests
{
    /// <summary>
    /// One environment for the whole test process, set before anything reads it: the host's user
    /// data folder, the folder where Mono keeps the panel's user settings (XDG_DATA_HOME), Mono's
    /// registry (read once per process), and the cmd.exe/msiexec.exe stand-ins first on PATH.
    /// </summary>
    internal static class TestEnvironment
    {
        public static readonly string Root = Path.Combine(Path.GetTempPath(), "dsexam-tests-" + Guid.NewGuid().ToString("N"));
        public static readonly string RepoRoot;

        static TestEnvironment()
        {
            Environment.SetEnvironmentVariable("DSHOST_USERDATA", Path.Combine(Root, "userdata"));
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Root, "data"));
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Root, "registry"));
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "DSExamCore.slnx"))) dir = Path.GetDirectoryName(dir);
            RepoRoot = dir;
            Environment.SetEnvironmentVariable("PATH", Path.Combine(RepoRoot, "stubs", "WindowsCommands") + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
            // The host's working folder, where the panel's C:\DraftSightExam folder of working drawings lies.
            Directory.CreateDirectory(Path.Combine(Root, "host"));
            Directory.SetCurrentDirectory(Path.Combine(Root, "host"));
            AppDomain.CurrentDomain.ProcessExit += (sender, e) => { try { Directory.Delete(Root, true); } catch (Exception) { } };
        }

        /// <summary>Runs the action on a new STA thread, as WinForms wants, and rethrows its failure.</summary>
        public static void OnUiThread(Action action)
        {
            Exception failure = null;
            var thread = new Thread(() =>
            {
                try { action(); }
                catch (Exception e) { failure = e; }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (failure != null) ExceptionDispatchInfo.Capture(failure).Throw();
        }
    }
}
