using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using DraftSightHost;

namespace DSExamCoreUI.Tests
{
    /// <summary>
    /// The host stand-in started with the exam add-in, as a user has it: the panel's controls found
    /// by name and clicked, modal dialogs answered, the command line read and its Yes/No prompts
    /// answered with the host's buttons. Use it on TestEnvironment.OnUiThread.
    /// </summary>
    internal sealed class ExamHost : IDisposable
    {
        private static readonly HashSet<string> examFolders = new HashSet<string>();
        private readonly Queue<string> promptAnswers = new Queue<string>();
        private readonly List<Exception> uiFailures = new List<Exception>();

        public MainForm Form { get; private set; }
        public HostApplication App { get; private set; }
        public ExamUC Panel { get; private set; }
        public HostDockingPane Pane { get; private set; }
        /// <summary>The lines printed on the host's command line.</summary>
        public List<string> CommandLine { get; } = new List<string>();

        /// <summary>A host of a new user: no stored exam, the unnamed profile active, config.map as given.</summary>
        public static ExamHost StartNew(string configMap = "<PrintSettings><Configs/></PrintSettings>")
        {
            // The earlier tests' exam folders, in the system temp folder (Mono reads TMPDIR once).
            foreach (string folder in examFolders)
                try { Directory.Delete(Path.Combine(Path.GetTempPath(), folder), true); } catch (DirectoryNotFoundException) { }
            examFolders.Clear();
            var app = new HostApplication();
            new StartCoreCls(app).SetAppPropToDefault();
            File.Delete(Path.Combine(UserData.Path, "active-profile"));
            File.WriteAllText(Path.Combine(UserData.Path, "Print Settings", "config.map"), configMap);
            return Start();
        }

        /// <summary>A new user's host (StartNew) on a UI thread, given to the test and closed after it.</summary>
        internal static void Ui(Action<ExamHost> test, string configMap = "<PrintSettings><Configs/></PrintSettings>")
        {
            TestEnvironment.OnUiThread(() =>
            {
                using (var host = StartNew(configMap)) test(host);
            });
        }

        /// <summary>
        /// Starts the host with the add-in and the given arguments (e.g. "/p", profile). The host
        /// loads the add-in once per process, so a new start in the same test process needs a new
        /// panel: test plumbing clears the process-wide statics that hold the old host's panel and
        /// application (ExamUC.GetObject's instance, UtilityFnctns.GetInstance's).
        /// </summary>
        public static ExamHost Start(params string[] args)
        {
            ForgetTheHost();
            var host = new ExamHost();
            Application.ThreadException += host.OnUiFailure;
            host.Form = Program.Start(new[] { "/addin", typeof(ExamAddIn).Assembly.Location, typeof(ExamAddIn).FullName }.Concat(args).ToArray());
            host.App = (HostApplication)typeof(MainForm).GetField("app", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(host.Form);
            host.App.CommandMessage.Printed += host.CommandLine.Add;
            host.App.CommandMessage.Prompting += on =>
            {
                // The user answers the prompt with the host's Yes or No button.
                if (on && host.promptAnswers.Count > 0)
                {
                    string answer = host.promptAnswers.Dequeue();
                    host.Form.BeginInvoke((Action)(() => All(host.Form).OfType<Button>().Single(b => b.Text == answer).PerformClick()));
                }
            };
            host.Form.Show();
            Application.DoEvents();
            host.Pane = All(host.Form).OfType<HostDockingPane>().Single();
            host.Panel = (ExamUC)host.Pane.Content;
            return host;
        }

        private static void ForgetTheHost()
        {
            typeof(ExamUC).GetField("UserControl", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            typeof(ExamUC).Assembly.GetType("DSExamCoreUI.UtilityFnctns").GetField("utilityFnctns", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        // Mono's message loop exits the application on an exception in an event it dispatches.
        private void OnUiFailure(object sender, System.Threading.ThreadExceptionEventArgs e) => uiFailures.Add(e.Exception);

        /// <summary>The next Yes/No prompt on the command line gets this button ("Yes" or "No").</summary>
        public ExamHost AnswerPrompt(string button)
        {
            promptAnswers.Enqueue(button);
            return this;
        }

        public T Find<T>(string name) where T : Control => (T)Panel.Controls.Find(name, true).Single();

        public Control Find(string name) => Find<Control>(name);

        /// <summary>Clicks a panel button, answering the dialogs it opens; returns the messages shown.</summary>
        public List<string> Click(string name, UserDialogs dialogs = null)
        {
            using (dialogs = dialogs ?? new UserDialogs())
            {
                Button button = Find<Button>(name);
                if (!button.Enabled || !button.Visible) throw new InvalidOperationException(name + " can't be clicked");
                button.PerformClick();
                Application.DoEvents();
                if (!dialogs.AllAnswered) throw new InvalidOperationException(name + ": a dialog expected was not shown");
                return dialogs.Messages;
            }
        }

        /// <summary>Upload with the ZIP chosen in the file dialog, then the message boxes' buttons.</summary>
        public List<string> Upload(string zip, params string[] clicks)
        {
            var dialogs = new UserDialogs().ChooseFile(zip);
            foreach (string click in clicks) dialogs.Click(click);
            return Click("BtUpload", dialogs);
        }

        /// <summary>Upload and Start exam with the print settings equal: the question view.</summary>
        public ExamHost StartExam(string zip)
        {
            Upload(zip);
            Click("BtStart");
            return this;
        }

        public RadioButton Question(int number) => Find<RadioButton>("QuesRBtn_" + number);

        /// <summary>The question (1-based) of a category, as the paper was shuffled.</summary>
        public int QuestionOf(string category) => Enumerable.Range(1, Core.noOfQuestion).Single(n => Core.GetCategory(n - 1) == category);

        public void Choose(int number)
        {
            Question(number).PerformClick();
            Application.DoEvents();
        }

        /// <summary>The tooltip a question button shows when the mouse rests on it.</summary>
        public string Hover(RadioButton button)
        {
            typeof(Control).GetMethod("OnMouseHover", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(button, new object[] { EventArgs.Empty });
            var tip = (ToolTip)typeof(ExamUC).GetField("toolTip_QuesBtns", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Panel);
            return tip.GetToolTip(button);
        }

        public HostDocument Drawing => App.ActiveDocument;

        /// <summary>The user's edit of the active drawing in the host (its text changed and applied).</summary>
        public void EditDrawing(Func<string, string> change)
        {
            Drawing.Edit(change(Drawing.Drawing.ToText()));
            Application.DoEvents();
        }

        /// <summary>The user opens a new, empty drawing of that name (no exam's) in the host; returns its path.</summary>
        public string OpenNewDrawing(string name)
        {
            string path = Path.Combine(TestEnvironment.Root, name);
            File.WriteAllText(path, "Model\n");
            App.OpenDocument2(path, DraftSight.Interop.dsAutomation.dsDocumentOpenOption_e.dsDocumentOpen_Default, DraftSight.Interop.dsAutomation.dsEncoding_e.dsEncoding_Default);
            return path;
        }

        /// <summary>A host command, as typed on its command line (SAVE, CLOSE, BLOCKEDIT, ...).</summary>
        public void Run(string command, UserDialogs dialogs = null)
        {
            using (dialogs = dialogs ?? new UserDialogs())
            {
                Form.Run(command);
                Application.DoEvents();
            }
        }

        /// <summary>The user sets an option of the active profile in the host's Tools > Options dialog.</summary>
        public void SetOption(string name, string value)
        {
            Run("OPTIONS", new UserDialogs().Do(dialog =>
            {
                DataGridViewRow row = All(dialog).OfType<DataGridView>().Single().Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[0].Value == name);
                row.Cells[1].Value = value;
                All(dialog).OfType<Button>().Single(b => b.Text == "Close").PerformClick();
            }));
            // The panel learns of it from its watcher of the profile's file, on another thread.
            WaitFor(() => Find("Btn_SaveNdNext").Enabled);
        }

        /// <summary>Waits, the window running, until the condition holds.</summary>
        public void WaitFor(Func<bool> condition, int milliseconds = 5000)
        {
            var watch = System.Diagnostics.Stopwatch.StartNew();
            while (!condition() && watch.ElapsedMilliseconds < milliseconds)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        /// <summary>The panel's core, as the panel made it.</summary>
        public StartCoreCls Core => (StartCoreCls)typeof(ExamUC).GetField("strtCoreCls", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Panel);

        /// <summary>A stored exam setting (ExamStatus, ExamFolderName, TimeTaken, ...).</summary>
        public string Setting(string name) => Core.GetAppSettingpro(name, false);

        /// <summary>The stored ExamStatus by its name (welcome, upload, started, restart, summary, submitted).</summary>
        public string Status => Enum.GetName(typeof(ExamUC).Assembly.GetType("DSExamCoreUI.ExamStatus"), int.Parse(Setting("ExamStatus")));

        /// <summary>The question number (1-based) a question of the paper got in the shuffle.</summary>
        public int NumberOf(string questionId) => Core.GetEncryptedJsonObjFromFile<SplitJSON>(Path.Combine(ExamDir, questionId + ".json")).SplitQuestion.QuesIndex;

        /// <summary>A question's stored response.</summary>
        public Response ResponseOf(string questionId) => Core.GetEncryptedJsonObjFromFile<Response>(Path.Combine(ExamDir, "Response", questionId + "_Res.json"));

        /// <summary>The exam's temp folder (the unpacked paper, responses, Result).</summary>
        public string ExamDir => Path.Combine(Path.GetTempPath(), Setting("ExamFolderName"), "DraftSightExam");

        /// <summary>An encrypted JSON file of the exam (Result.json), read back.</summary>
        public static T ReadEncrypted<T>(string path) => new JavaScriptSerializer().Deserialize<T>(EncryptDecryptCls.Decrypt(File.ReadAllText(path)));

        public void Dispose()
        {
            if (Setting("ExamFolderName") != "") examFolders.Add(Setting("ExamFolderName"));
            if (!Form.IsDisposed) Form.Close();
            Application.DoEvents();
            ForgetTheHost(); // its panel is disposed with its window
            Application.ThreadException -= OnUiFailure;
            if (uiFailures.Count > 0) throw new AggregateException("The host's message loop failed", uiFailures);
        }

        public static IEnumerable<Control> All(Control parent) =>
            parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
    }
}
