using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DraftSightHost;
using Xunit;

namespace DSExamCoreUI.Tests
{
    /// <summary>
    /// One question of a category, uploaded through StartCoreCls in the host stand-in with its
    /// drawing open, as the panel does it; the test then draws the candidate's answer and validates.
    /// Run it on TestEnvironment.OnUiThread (the upload's file dialog is answered there).
    /// </summary>
    internal sealed class ValidationHarness
    {
        public HostApplication App { get; private set; }
        public StartCoreCls Core { get; private set; }
        public HostDocument Document { get; private set; }
        public string QuestionId { get; private set; }

        public static ValidationHarness Open(Questions question, string profileXml = null)
        {
            _ = TestEnvironment.Root;
            var harness = new ValidationHarness { App = new HostApplication(), QuestionId = question.QuestionId };
            harness.Core = new StartCoreCls(harness.App);
            string zip = QuestionPaper.Zip(Path.Combine(TestEnvironment.Root, question.QuestionId + ".zip"),
                QuestionPaper.Paper(Guid.NewGuid().ToString("N"), question),
                profileXml ?? QuestionPaper.Profile(new Dictionary<string, string>()));
            using (new UserDialogs().ChooseFile(zip))
            {
                Assert.True(harness.Core.UploadNDProcessQP(false), harness.Core.LastErrorMsg);
            }
            harness.Core.LoadQuestionValue(1, out string[] images);
            harness.Document = (HostDocument)harness.App.GetActiveDocument();
            return harness;
        }

        /// <summary>The candidate's work on the open drawing (its text changed as drawing would), saved.</summary>
        public void Draw(Func<string, string> change)
        {
            Document.Edit(change(Document.Drawing.ToText()));
            Document.Save();
        }

        /// <summary>Validates the question as Save &amp; Next does and returns its stored response.</summary>
        public Response Validate()
        {
            Core.ValidateQuestion(0);
            string responseFile = Path.Combine(Path.GetTempPath(), Core.GetAppSettingpro("ExamFolderName", false),
                "DraftSightExam", "Response", QuestionId + "_Res.json");
            return Core.GetEncryptedJsonObjFromFile<Response>(responseFile);
        }

        /// <summary>Opens the question and validates each drawing in turn, as Save &amp; Next after each change.</summary>
        public static Response[] ValidateEach(Questions question, params string[] drawings)
        {
            var responses = new Response[drawings.Length];
            TestEnvironment.OnUiThread(() =>
            {
                var harness = Open(question);
                for (int i = 0; i < drawings.Length; i++)
                {
                    harness.Draw(text => Stamped(text, drawings[i]));
                    responses[i] = harness.Validate();
                }
            });
            return responses;
        }

        /// <summary>
        /// Opens the question and starts the exam as the panel does (its profile imported and made
        /// active), runs the work, then puts the previous profile back and removes the exam's, as
        /// Submit does.
        /// </summary>
        public static void InExam(Questions question, string profileXml, Action<ValidationHarness> work)
        {
            var harness = Open(question, profileXml);
            Assert.True(harness.Core.ProfileModifications(out bool _), harness.Core.LastErrorMsg);
            Assert.Equal(harness.Core.GetAppSettingpro("ExamFolderName", false), harness.App.Profiles.GetActiveProfile());
            try { work(harness); }
            finally { harness.Core.DltProfile(); }
        }

        /// <summary>The exam profile as the question ZIP brings it: the settings in the group "Exam".</summary>
        public static string ExamProfile(params string[] nameValues)
        {
            var settings = new Dictionary<string, string>();
            for (int i = 0; i < nameValues.Length; i += 2) settings[nameValues[i]] = nameValues[i + 1];
            return QuestionPaper.Profile(settings);
        }

        /// <summary>The candidate's change in Tools > Options: the active profile's setting written, the option's event raised.</summary>
        public static void SetOption(HostApplication app, string name, string value)
        {
            List<KeyValuePair<string, string>> settings = app.Profiles.ReadSettings();
            int index = settings.FindIndex(s => s.Key == name);
            app.Profiles.WriteSetting(index < 0 ? settings.Count : index, name, value);
            app.RaiseOptionChanged(name);
        }

        /// <summary>The drawing's stamp (its Model line) kept, everything else as given.</summary>
        public static string Stamped(string text, string drawing) =>
            text.Split('\n').First(l => l.StartsWith("Model")) + "\n" + drawing;

        /// <summary>Each entry's result, in the paper's order.</summary>
        public static bool[] Results(Response r) => r.ResponseValidationList.Select(v => v.IsCorrect).ToArray();

        /// <summary>Draws the work (the whole drawing) and validates: the results by entry, and the marks.</summary>
        public static bool[] Results(ValidationHarness h, string work, out int marks)
        {
            h.Draw(_ => work);
            Response r = h.Validate();
            marks = r.Marks;
            return Results(r);
        }
    }
}
