using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using DraftSightHost;
using Xunit;

// The panel's settings (ExamVariable.Default, ExamFixed.Default) and the process environment are
// shared by every test of the process, so the test classes don't run in parallel.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DSExamCoreUI.Tests
{
    public class StartTests
    {
        [Fact]
        public void AddInPutsThePanelOnItsWelcomeScreenInTheHostsPane()
        {
            string temp = Path.Combine(Path.GetTempPath(), "dshost-start-" + Guid.NewGuid().ToString("N"));
            string userData = Environment.GetEnvironmentVariable("DSHOST_USERDATA"), dataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
            Environment.SetEnvironmentVariable("DSHOST_USERDATA", Path.Combine(temp, "userdata"));
            // Mono keeps the panel's user settings under LocalApplicationData, that is XDG_DATA_HOME
            // (where this process first loads them).
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(temp, "data"));
            Exception failure = null;
            var thread = new Thread(() =>
            {
                try
                {
                    // A stored exam status of an earlier run would show another screen.
                    new StartCoreCls(new HostApplication()).SetAppPropToDefault();
                    MainForm form = Program.Start(new[] { "/addin", typeof(ExamAddIn).Assembly.Location, typeof(ExamAddIn).FullName });
                    form.Show();
                    Application.DoEvents();

                    HostDockingPane pane = All(form).OfType<HostDockingPane>().Single();
                    var panel = Assert.IsType<ExamUC>(pane.Content);
                    Assert.True(pane.CloseButtonEnabled, "close button");
                    Control Find(string name) => panel.Controls.Find(name, true).Single();
                    Assert.False(Find("BtStart").Enabled);
                    Assert.True(Find("BtUpload").Enabled, "upload enabled");
                    Assert.True(Find("BtUpload").Visible, "upload visible");
                    Assert.Equal("Exam Instructions", Find("label3").Text);
                    Assert.Equal(Properties.Resources.InstallationInstructions, Find("textBox1").Text);
                    Assert.True(Find("textBox1").Visible, "instructions visible");

                    form.Close(); // disconnects the add-in
                }
                catch (Exception e)
                {
                    failure = e;
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            Environment.SetEnvironmentVariable("DSHOST_USERDATA", userData);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", dataHome);
            try { Directory.Delete(temp, true); } catch (IOException) { }
            if (failure != null) ExceptionDispatchInfo.Capture(failure).Throw();
        }

        private static IEnumerable<Control> All(Control parent) =>
            parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
    }
}
