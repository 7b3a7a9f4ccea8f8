/*
 * Tests the rules behind the exam panel's tasks: what Upload refuses and what it leaves unchanged,
 * papers with unusual content, the shuffle's ordering limits, how question text is numbered, and
 * what Submit writes for forced validation and closed drawings. Some tests drive a full host
 * through ExamHost.Ui, finding controls by name and clicking them. Others call StartCoreCls
 * directly on the UI thread, with UserDialogs answering the file dialog. Those tests delete the
 * exam's temp folder themselves.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DraftSightHost;
using Xunit;
using static DSExamCoreUI.Tests.QuestionPaper;
using File = System.IO.File;

namespace DSExamCoreUI.Tests
{
    /// <summary>The rules the panel's jobs rest on.</summary>
    public class ExamRuleTests
    {
        public ExamRuleTests()
        {
            // The value is discarded; only the property's getter needs to run, before each test.
            _ = TestEnvironment.Root;
        }

        [Fact]
        public void UploadRefusesWhatItCannotTakeWithAMessage()
        {
            // Each refusal must show exactly one message box, answered with OK (Single throws
            // otherwise). It must also leave the status at welcome and Upload enabled, so the user
            // can choose another file.
            string Refused(ExamHost host, string zip)
            {
                string message = host.Upload(zip, "OK").Single();
                Assert.Equal("welcome", host.Status);
                Assert.True(host.Find("BtUpload").Enabled);
                return message;
            }
            // This local Path hides System.IO.Path inside the test, which is why the framework
            // class is written out in full elsewhere.
            string Path(string name) => System.IO.Path.Combine(TestEnvironment.Root, name + ".zip");
            string profile = ExamProfile();
            ExamHost.Ui(host =>
            {
                // A ZIP with no profile and a ZIP with a second profile XML give the same message.
                Assert.Equal("Files are not valid", Refused(host, Zip(Path("no-profile"), Paper("T-R1", Option()), null)));
                Assert.Equal("Files are not valid", Refused(host, Zip(Path("two-profiles"), Paper("T-R1", Option()), profile, new KeyValuePair<string, string>("More.xml", profile))));
                // The profile is present, but the paper holds only a session id, so the paper
                // itself is refused.
                Assert.Equal("Question Paper is invalid", Refused(host, Zip(Path("unreadable"), null, profile, new KeyValuePair<string, string>("Paper.json", "{\"session_id\":\"T-R1\"}"))));
                RootObject old = Paper("T-R1", Option());
                // A paper whose QPVersion is set to 3.0 is refused as out-dated.
                old.QPVersion = 3.0;
                Assert.Equal("Hands-On Question file is Out-dated,\nPlease upload correct Hands-On Question File.", Refused(host, Zip(Path("old"), old, profile)));
                // With T-R2 stored as a past session, a paper with that session id counts as
                // already attempted.
                host.Core.SetNdSaveAppSettingPropColl("PastSessionId", "T-R2"); // as Download records it
                Assert.Equal("Hands-On question file with this Session ID T-R2 has already been attempted and cannot be reattempted.\n\nPlease upload correct Hands-On Question File.",
                    Refused(host, Zip(Path("attempted"), Paper("T-R2", Option()), profile)));
            });
        }

        [Fact]
        public void UploadTakesAQuestionWithoutValidationDetailsAndAnImageWithADataUriPrefix()
        {
            Questions bare = Question("DES-B1", "applicationoptions", "Look at the drawing.", new Validation[0], Drawing("Model\n"));
            bare.QuestionDetails = null;
            SupportinfFiles image = Png(System.Drawing.Color.Khaki);
            byte[] png = Convert.FromBase64String(image.FileData);
            image.FileData = "data:image/png;base64," + image.FileData;
            string zip = Zip(System.IO.Path.Combine(TestEnvironment.Root, "bare.zip"), Paper("T-BARE", bare, Walls("DES-G1", image)), ExamProfile());
            TestEnvironment.OnUiThread(() =>
            {
                var core = new StartCoreCls(new HostApplication());
                // If the upload fails, the core's last error becomes the assertion message.
                using (new UserDialogs().ChooseFile(zip)) Assert.True(core.UploadNDProcessQP(false), core.LastErrorMsg);
                string dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), core.GetAppSettingpro("ExamFolderName", false), "DraftSightExam");
                Assert.Empty(core.GetEncryptedJsonObjFromFile<SplitJSON>(System.IO.Path.Combine(dir, "DES-B1.json")).SplitQuestion.Validation);
                string imagePath = core.GetEncryptedJsonObjFromFile<SplitJSON>(System.IO.Path.Combine(dir, "DES-G1.json")).SplitQuestion.SupportImgPath.Single();
                Assert.EndsWith(".png", imagePath);
                Assert.Equal(png, File.ReadAllBytes(imagePath));
                // The parent of DraftSightExam is the exam folder, so this removes the whole
                // upload.
                Directory.Delete(System.IO.Path.GetDirectoryName(dir), true);
            });
        }

        [Fact]
        public void ShuffleKeepsRootQuestion0BeforeRootQuestion6AndNeverPutsRootQuestion7First()
        {
            Questions Tiny(int i) => Question("DES-" + i, "applicationoptions", "Q" + i, new[] { Step("1", 1, "applicationoptions,profile,Exam,x,1") });
            string zip = Zip(System.IO.Path.Combine(TestEnvironment.Root, "eight.zip"), Paper("T-EIGHT", Enumerable.Range(0, 8).Select(Tiny).ToArray()), ExamProfile());
            var firsts = new HashSet<int>();
            TestEnvironment.OnUiThread(() =>
            {
                var core = new StartCoreCls(new HostApplication());
                // All 40 uploads use one core. Each run checks that the QuesIndex values are a
                // permutation of 1..8, that question 0 comes before question 6, and that question
                // 7 is never first. The run also records which question came first.
                for (int run = 0; run < 40; run++)
                {
                    using (new UserDialogs().ChooseFile(zip)) Assert.True(core.UploadNDProcessQP(false), core.LastErrorMsg);
                    string dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), core.GetAppSettingpro("ExamFolderName", false), "DraftSightExam");
                    int[] number = Enumerable.Range(0, 8).Select(i => core.GetEncryptedJsonObjFromFile<SplitJSON>(System.IO.Path.Combine(dir, "DES-" + i + ".json")).SplitQuestion.QuesIndex).ToArray();
                    Assert.Equal(Enumerable.Range(1, 8), number.OrderBy(n => n));
                    Assert.True(number[0] < number[6], "0 before 6: " + string.Join(",", number));
                    Assert.NotEqual(1, number[7]);
                    firsts.Add(Array.IndexOf(number, 1));
                }
                Directory.Delete(System.IO.Path.Combine(System.IO.Path.GetTempPath(), core.GetAppSettingpro("ExamFolderName", false)), true);
            });
            // More than one distinct first question over the 40 runs shows that the order really
            // varies.
            Assert.True(firsts.Count > 1, "shuffled");
        }

        [Fact]
        public void QuestionTextNumbersStatementsAndLettersSubStatements()
        {
            // Ids such as "2.v1"/"2.v2" are variants of one statement, and "3.a"/"3.b" are
            // sub-statements of one statement.
            Validation V(string id, string statement, string sub = "") => new Validation { id = id, statement = statement, substatement = sub };
            var question = new SplitJSON
            {
                SplitQuestion = new SplitQuestion
                {
                    QuestionValue = "Draw the house.",
                    Validation = new[]
                    {
                        V("1", "Walls."), V("2.v1", "Roof."), V("2.v2", "Roof again."), V("3.a", "Fence:", "colour"), V("3.b", "Fence:", "style"),
                        V("4", ""), V("5", "Trees."),
                    },
                },
            };
            string text = new StartCoreCls(new HostApplication()).BuildQuestionValue(question);

            // Trace: only the first variant of 2 is kept; 3 prints once, with "a." and "b."
            // indented by three spaces. The empty statement 4 is dropped, so "Trees." becomes 4. A
            // blank line separates each numbered group.
            Assert.Equal(string.Join(Environment.NewLine, "Draw the house.", "1. Walls.", "", "2. Roof.", "", "3. Fence:", "   a. colour", "   b. style", "", "4. Trees."), text);
        }

        [Fact]
        public void SubmitForcesTheValidationOfSavedButUnvalidatedQuestionsAndListsClosedDrawings()
        {
            ExamHost.Ui(host =>
            {
                host.StartExam(NewPaper(Walls(), Option(), Walls("DES-G2")));
                // Result.json stores these shuffled 1-based numbers as strings.
                int walls = host.NumberOf("DES-G1"), closed = host.NumberOf("DES-G2");
                host.Choose(walls);
                HideWalls(host);
                host.Run("BLOCKEDIT");
                // The edit is open in BLOCKEDIT, so this save is recorded but its validation is
                // refused. Submit must therefore force that validation.
                host.Click("Btn_SaveNdNext"); // saved, refused
                host.Run("BLOCKCLOSE");
                host.Choose(closed);
                host.Run("CLOSE");
                // The "No" is queued before the click, so the Yes/No prompt that End raises is
                // answered by the host's No button.
                host.AnswerPrompt("No").Click("Btn_End");
                host.Click("Btn_Submit");

                var result = ExamHost.ReadEncrypted<MergeResponseJson>(Path.Combine(host.ExamDir, "Result", "Result.json"));
                Assert.Equal(new[] { walls.ToString() }, result.UserInputs.ForcedValidatedQuestions);
                Assert.Equal(new[] { closed.ToString() }, result.UserInputs.ClosedDocumentsQuestions);
                Assert.Equal(new[] { walls.ToString() }, result.UserInputs.WithUserIpValidateQuestions);
                Assert.False(result.UserInputs.UserIpForSaveAndValidate);
                Assert.Equal(5, result.Response.Single(r => r.ID == "DES-G1").Marks);
            });
        }
    }
}
