using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace DSExamCoreUI.Tests
{
    /// <summary>
    /// Answers the modal dialogs that the panel opens (Mono's managed message boxes and file
    /// dialogs) the way a user would: by typing into them and clicking their buttons. Answers are
    /// taken in order; every message box text seen is recorded.
    /// </summary>
    internal sealed class UserDialogs : IDisposable
    {
        private readonly Queue<Action<Form>> answers = new Queue<Action<Form>>();
        private readonly Timer timer = new Timer { Interval = 50 };
        private Form answering;

        public List<string> Messages { get; } = new List<string>();

        public UserDialogs()
        {
            timer.Tick += (sender, e) => AnswerOpenDialog();
            timer.Start();
        }

        /// <summary>Clicks the button with this text on the next dialog (a message box: "OK", "Yes", "No").</summary>
        public UserDialogs Click(string buttonText)
        {
            answers.Enqueue(form => Buttons(form).First(b => b.Text.Replace("&", "") == buttonText).PerformClick());
            return this;
        }

        /// <summary>Types the path into the next file dialog and confirms it.</summary>
        public UserDialogs ChooseFile(string path)
        {
            answers.Enqueue(form =>
            {
                ExamHost.All(form).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                Buttons(form).First(b => b.Text.Replace("&", "") == "Open" || b.Text.Replace("&", "") == "Save").PerformClick();
            });
            return this;
        }

        /// <summary>Works the next dialog by hand (e.g. the host's Options dialog).</summary>
        public UserDialogs Do(Action<Form> answer)
        {
            answers.Enqueue(answer);
            return this;
        }

        public UserDialogs Cancel()
        {
            return Click("Cancel");
        }

        public bool AllAnswered => answers.Count == 0;

        private void AnswerOpenDialog()
        {
            Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
            if (dialog == null || dialog == answering || answers.Count == 0)
            {
                return;
            }
            answering = dialog;
            FieldInfo text = dialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            if (text != null)
            {
                Messages.Add((string)text.GetValue(dialog));
            }
            answers.Dequeue()(dialog);
        }

        private static IEnumerable<Button> Buttons(Control control) => ExamHost.All(control).OfType<Button>().Where(b => b.Visible);

        public void Dispose()
        {
            timer.Stop();
            timer.Dispose();
        }
    }
}
