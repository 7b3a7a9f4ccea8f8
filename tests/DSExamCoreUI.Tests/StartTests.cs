using System.Collections.Generic;
using System.Linq;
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
            TestEnvironment.OnUiThread(() =>
            {
                // A stored exam status of an earlier run would show another screen.
                new StartCoreCls(new HostApplication()).SetAppPropToDefault();
                MainForm form = Program.Start(new[] { "/addin", typeof(ExamAddIn).Assembly.Location, typeof(ExamAddIn).FullName });
                form.Show();
                Application.DoEvents();

                HostDockingPane pane = ExamHost.All(form).OfType<HostDockingPane>().Single();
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
            });
        }
    }
}
