using System;
using System.IO;
using System.Web.Script.Serialization;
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
                profileXml ?? QuestionPaper.Profile(new System.Collections.Generic.Dictionary<string, string>()));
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
            string json = EncryptDecryptCls.Decrypt(EncryptDecryptCls.ShiftDecode(File.ReadAllText(responseFile)));
            return new JavaScriptSerializer().Deserialize<Response>(json);
        }
    }
}
