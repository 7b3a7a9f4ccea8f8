using System;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using DraftSightHost;
using Xunit;
using static DSExamCoreUI.Tests.ExamHost;
using static DSExamCoreUI.Tests.QuestionPaper;
using File = System.IO.File;

namespace DSExamCoreUI.Tests
{
    /// <summary>
    /// The panel's jobs, one test each, clicked through in the host stand-in as a user does it.
    /// </summary>
    public class ExamFlowTests
    {
        /// <summary>
        /// The back colour expected of a question button once its question has been shown, as
        /// opposed to Red for an unseen question and Green for a completed one.
        /// </summary>
        internal static readonly Color Seen = Color.FromArgb(253, 183, 65);

        public ExamFlowTests()
        {
            // xUnit creates a new instance of this class for every test, so this read of Root runs
            // before each test body; the value is discarded and only the evaluation of the
            // property matters.
            _ = TestEnvironment.Root;
        }

        [Fact]
        public void UploadUnpacksTheSamplePaperAndShowsItsSession()
        {
            // The committed sample paper; the session ID asserted below (SAMPLE-1) and the two
            // question IDs come from this file.
            string sample = Path.Combine(TestEnvironment.RepoRoot, "tests", "data", "SamplePaper.zip");
            // REMAKE_SAMPLE_PAPER=1 writes the sample again (README, "Trying an exam").
            if (Environment.GetEnvironmentVariable("REMAKE_SAMPLE_PAPER") == "1") Sample(sample);
            Ui(host =>
            {
                // An upload of the sample must return an empty collection before the session label
                // and the button states are checked.
                Assert.Empty(host.Upload(sample));

                Assert.Equal("Session ID: SAMPLE-1", host.Find("lbl_Path").Text);
                Assert.Equal("upload", host.Status);
                // After an upload only Start is offered. Upload and the pane's close button are
                // disabled, and the Download test shows the close button coming back after the
                // result is saved.
                Assert.True(host.Find("BtStart").Enabled);
                Assert.False(host.Find("BtUpload").Enabled);
                Assert.False(host.Pane.CloseButtonEnabled);
                // Split into one file a question, numbered in shuffled order, with its drawing and images.
                SplitQuestion walls = host.Core.GetEncryptedJsonObjFromFile<SplitJSON>(Path.Combine(host.ExamDir, "DES-G1.json")).SplitQuestion;
                // The two split files' QuesIndex values are compared as a sorted pair, because
                // either question may be number 1; the check holds for both orders.
                SplitQuestion option = host.Core.GetEncryptedJsonObjFromFile<SplitJSON>(Path.Combine(host.ExamDir, "DES-AO1.json")).SplitQuestion;
                Assert.Equal(new[] { 1, 2 }, new[] { walls.QuesIndex, option.QuesIndex }.OrderBy(i => i));
                Assert.Equal(2, walls.SupportImgPath.Length);
                // Every support image and drawing path written into the split files must exist, so
                // the paths are absolute or relative to the test's current directory, and not
                // merely names.
                Assert.All(walls.SupportImgPath.Concat(walls.DWG_filePath).Concat(option.DWG_filePath), path => Assert.True(File.Exists(path), path));
                // Before Start, an option changed in the host, and a drawing saved there (after the panel's warning).
                host.App.RaiseOptionChanged("dsApplicationOptionBool_ShowLineWeight");
                // With an option change just raised and no exam started, saving a drawing must
                // still work once the warning dialog is confirmed with OK.
                string drawing = host.OpenNewDrawing("Before.dwg");
                host.Run("SAVE", new UserDialogs().Click("OK"));
                Assert.Contains("Saved " + drawing, host.CommandLine);
            });
        }

        [Fact]
        public void StartExamWithEqualPrintSettingsImportsTheProfileAndShowsTheQuestions()
        {
            // Passed to Ui along with the test body. Since Start is done with equal print
            // settings, the exam folder's config.map must afterwards hold this text unchanged.
            const string map = "<PrintSettings><Configs><Config Name=\"Plot.cfg\"/></Configs></PrintSettings>";
            Ui(host =>
            {
                host.StartExam(NewPaper());

                Assert.Equal(map, File.ReadAllText(Path.Combine(host.ExamDir, "config.map")));
                // The profile that Start makes active is named by the ExamFolderName setting, and
                // PrevActiveProfile keeps the unnamed profile that was active before, which Submit
                // and Reset make active again.
                string profile = host.Setting("ExamFolderName");
                Assert.Equal(profile, host.App.Profiles.GetActiveProfile());
                Assert.Equal(HostProfileManager.Unnamed, host.Setting("PrevActiveProfile"));
                Assert.Equal("started", host.Status);
                Assert.True(host.Find("tblLayout_ques").Visible);
                // With matching print settings no print warning is shown; the restart test sets
                // printingConfiguration to "0" and gets the warning instead of the questions.
                Assert.False(host.Find("pnl_printWarning").Visible);
                Assert.True(host.Question(1).Checked);
                // Path.Combine drops every part before a rooted one. On Windows the expected path
                // is therefore C:\DraftSightExam\QN1.dwg. Where a drive-letter path is not rooted,
                // the expected path lies under the current directory.
                Assert.Equal(Path.Combine(Environment.CurrentDirectory, @"C:\DraftSightExam", "QN1.dwg"), host.Drawing.PathName);
                // Save As leaves the File menu while the exam runs; the Submit test checks it is
                // back at index 2.
                Assert.DoesNotContain(host.App.Workspace.Menu.Items, item => item.GetID() == "ID_SAVEAS");
            }, map);
        }

        [Fact]
        public void RestartWithExamSettingsStartsTheHostWithTheProfileWhichResumesTheQuestions()
        {
            TestEnvironment.OnUiThread(() =>
            {
                string profile;
                using (var host = ExamHost.StartNew())
                {
                    // printingConfiguration "0" is what takes this paper down the restart path,
                    // asserted by the "restart" status and the visible print warning.
                    host.Upload(NewPaper(printingConfiguration: "0"));
                    host.Core.SetNdSaveAppSettingProp("TimeTaken", "3599", false); // a second left, were the timer running
                    host.Click("BtStart");
                    Assert.Equal("restart", host.Status);
                    Assert.True(host.Find("pnl_printWarning").Visible);
                    Assert.False(host.Find("tblLayout_ques").Visible);
                    // The timer waits for the resumed exam: nothing is submitted meanwhile.
                    host.WaitFor(() => host.Status != "restart", 1500);
                    // The wait gives the status up to 1500 ms to change. Asserting afterwards that
                    // it did not change shows that even with one second left of the stored time,
                    // nothing was submitted before the exam is resumed.
                    Assert.Equal("restart", host.Status);
                    profile = host.Setting("ExamFolderName");

                    // The button starts the process's own file again (here the test's mono, which
                    // refuses "/p") and closes this host.
                    host.Click("btn_restart");
                    // The restart button closes this host: its form is disposed before the using
                    // block ends.
                    Assert.True(host.Form.IsDisposed);
                }
                // These are the arguments Program.Start reads: "/p" followed by a name makes that
                // profile active. With the exam's profile active, Start is offered as Resume Exam.
                using (var host = ExamHost.Start("/p", profile))
                {
                    Assert.Equal(profile, host.App.Profiles.GetActiveProfile());
                    Assert.Equal("Resume Exam", host.Find("BtStart").Text);
                    host.Click("BtStart");

                    Assert.Equal("started", host.Status);
                    Assert.True(host.Find("tblLayout_ques").Visible);
                    Assert.True(host.Question(1).Checked);
                    Assert.EndsWith("QN1.dwg", host.Drawing.PathName);
                }
            });
        }

        [Fact]
        public void QuestionViewShowsColouredButtonsTextImagesAndTheStampedDrawing()
        {
            Ui(host =>
            {
                host.StartExam(NewPaper(Walls("DES-G1", Png(Color.Khaki), Png(Color.LightBlue)), Option()));
                // The paper has exactly two questions, numbered 1 and 2, so the other one is 3
                // minus the walls number: if walls is 2, other is 1.
                int walls = host.NumberOf("DES-G1"), other = 3 - walls;
                Assert.Equal(Seen, host.Question(1).BackColor);
                Assert.Equal(Color.Red, host.Question(2).BackColor); // a new button's unanswered look
                // The tooltip of an unseen question gives its status and the category that the
                // core reports for the same number.
                Assert.Equal("Status: Unseen\nCategory: " + host.Core.GetCategory(1), host.Hover(host.Question(2)));

                host.Choose(walls);
                // The question text is followed by its numbered steps, each with its own
                // description.
                Assert.Equal("Hide the walls of the house." + Environment.NewLine + "1. Hide the layer Wall (Layer Wall: Shown=false).", host.Find("RTb_Ques").Text);
                var tabs = host.Find<TabControl>("tabControl_image");
                Assert.True(tabs.Visible);
                // One tab for each Png handed to Walls, named in order Img1 and Img2.
                Assert.Equal(new[] { "Img1", "Img2" }, tabs.TabPages.Cast<TabPage>().Select(t => t.Text));
                PictureBox image = tabs.TabPages[1].Controls.OfType<PictureBox>().Single();
                // The UserDialogs handler checks that the dialog is an ImageDlg and closes it;
                // AllAnswered then shows that clicking the picture opened exactly the dialog it
                // expected.
                using (var dialogs = new UserDialogs().Do(dialog => { Assert.IsType<ImageDlg>(dialog); dialog.Close(); }))
                {
                    // Control.OnClick is protected, so it is called through reflection to raise
                    // the picture's Click event.
                    typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(image, new object[] { EventArgs.Empty });
                    Assert.True(dialogs.AllAnswered, "image enlarged");
                }

                Assert.EndsWith("QN" + walls + ".dwg", host.Drawing.PathName);
                host.Drawing.GetModel().GetCustomData("DraftSightExam").GetStringData(0, out string stamp);
                // The stamp is the session ID, "QP-" with the session ID again, and the exam
                // folder name, joined by semicolons. For session S-1 and folder F it reads
                // "S-1;QP-S-1;F".
                Assert.Equal(host.Setting("SessionId") + ";QP-" + host.Setting("SessionId") + ";" + host.Setting("ExamFolderName"), stamp);

                host.Choose(other);
                // The other question has no images, so the tab control is hidden instead of
                // showing stale tabs.
                Assert.False(tabs.Visible);
                Assert.Equal(Seen, host.Question(other).BackColor);
            });
        }

        [Fact]
        public void ActivatingAQuestionsDrawingSelectsItAndSaveFollowsTheDrawingsDirtyState()
        {
            Ui(host =>
            {
                host.StartExam(NewPaper());
                host.Choose(2);
                Button save = host.Find<Button>("Btn_SaveNdNext");
                // A freshly opened question drawing is not dirty, so Save and Next starts
                // disabled.
                Assert.False(save.Enabled);

                // Activating question 1's drawing in the host's document list, and not through the
                // panel, must still select question 1's button.
                host.App.Documents.Single(d => d.PathName.EndsWith("QN1.dwg")).Activate(); // chosen in the host's list of drawings
                Assert.True(host.Question(1).Checked);

                // Appending an entity makes the drawing dirty, which enables Save and Next. The
                // host's own SAVE command clears the dirty state and disables it again.
                host.EditDrawing(text => text + "Point Position=1,1,0\n");
                Assert.True(save.Enabled);
                host.Run("SAVE");
                Assert.False(save.Enabled);

                // A drawing that is no question's is saved where it is (after the panel's warning).
                string other = host.OpenNewDrawing("Other.dwg");
                host.EditDrawing(text => text + "Point Position=2,2,0\n");
                host.Run("SAVE", new UserDialogs().Click("OK"));
                // The appended point reaches the file on disk, so the save wrote the drawing to
                // its own path.
                Assert.Contains("Position=2,2", File.ReadAllText(other));
            });
        }

        [Fact]
        public void QuestionButtonsGiveWayToAComboBoxWhenTheyDoNotFit()
        {
            Ui(host =>
            {
                host.StartExam(NewPaper());
                // 80 pixels is too narrow for the row of question buttons. DoEvents lets the
                // resize and layout events run before the controls are checked.
                ExamHost.All(host.Form).OfType<SplitContainer>().Single().SplitterDistance = 80; // the user narrows the pane
                Application.DoEvents();

                var combo = host.Find<ComboBox>("cmbQuestions");
                Assert.True(combo.Visible);
                Assert.False(host.Question(1).Visible);
                // Each combo entry is "Question " followed by its number, in button order, so
                // SelectedIndex 1 is question 2.
                Assert.Equal(new[] { "Question 1", "Question 2" }, combo.Items.Cast<string>());
                combo.SelectedIndex = 1;
                Application.DoEvents();
                Assert.True(host.Question(2).Checked);
                Assert.EndsWith("QN2.dwg", host.Drawing.PathName);
                // The colour swatch next to the combo shows the selected question's state, here
                // Seen.
                Assert.Equal(Seen, host.Find("ColorLabel").BackColor);
            });
        }

        [Fact]
        public void SaveAndNextValidatesTheQuestionColoursItAndMovesOn()
        {
            Ui(host =>
            {
                host.StartExam(NewPaper());
                int walls = host.NumberOf("DES-G1");
                host.Choose(walls);
                HideWalls(host);
                host.Click("Btn_SaveNdNext");

                // HideWalls makes the answer correct, so validation marks DES-G1 Completed with 5
                // marks and turns its button green.
                Assert.Equal(ResponseStatus.Completed, host.ResponseOf("DES-G1").ResStatus);
                Assert.Equal(5, host.ResponseOf("DES-G1").Marks);
                Assert.Equal(Color.Green, host.Question(walls).BackColor);
                // The current drawing may no longer be the walls drawing; if it is, it must have
                // been saved.
                Assert.False(host.Drawing.PathName.EndsWith("QN" + walls + ".dwg") && host.Drawing.IsDirty());
                // Walls numbered 1 moves on to question 2. Walls numbered 2 is the last question:
                // the selection stays on it and the button becomes Save.
                if (walls == 1) Assert.True(host.Question(2).Checked); // moved on
                else Assert.True(host.Question(2).Checked && host.Find("Btn_SaveNdNext").Text == "Save"); // the last stays
            });
        }

        [Fact]
        public void SaveAndNextIsRefusedInBlockEditModeOnTheCommandLine()
        {
            Ui(host =>
            {
                host.StartExam(NewPaper());
                host.EditDrawing(text => text + "Point Position=1,1,0\n");
                // BLOCKEDIT sets the host's block edit mode on the active question drawing before
                // Save and Next is tried.
                host.Run("BLOCKEDIT");
                host.Click("Btn_SaveNdNext");

                Assert.Contains("Validation is not allowed in Block Edit mode. Please exit Block Edit mode to continue.", host.CommandLine);
                Assert.True(host.Question(1).Checked);
                // GetCurrentStatusOfQ takes a zero-based index, so 0 is question 1, the one that
                // stays selected.
                Assert.NotEqual(ResponseStatus.Completed, host.Core.GetCurrentStatusOfQ(0));
            });
        }

        [Fact]
        public void AValidationErrorOffersTheResetOfTheDrawing()
        {
            Ui(host =>
            {
                host.StartExam(NewPaper());
                int walls = host.NumberOf("DES-G1");
                host.Choose(walls);
                // Every line naming WALL1 is removed, deleting the entity the question validates.
                host.EditDrawing(text => string.Join("\n", text.Split('\n').Where(line => !line.Contains("WALL1")))); // the exam entity deleted
                var messages = host.Click("Btn_SaveNdNext", new UserDialogs().Click("OK"));

                // The one dialog raised is the reset offer, answered with OK.
                Assert.StartsWith("Changes you made may affect the validation results.", messages.Single());
                Assert.True(host.Question(walls).Checked);
                Assert.Contains("WALL1", host.Drawing.Drawing.ToText()); // opened again from the question's input
                Assert.False(host.Drawing.IsDirty());
                // After the reset the question is back to Seen; with walls numbered 2, index walls
                // - 1 = 1 is its status.
                Assert.Equal(ResponseStatus.Seen, host.Core.GetCurrentStatusOfQ(walls - 1));
            });
        }

        [Fact]
        public void ResetDrawingReopensItFromTheInputAndUndoesThePrintConfigurationsMade()
        {
            const string map = "<PrintSettings><Configs><Config Name=\"Plot.cfg\"/></Configs></PrintSettings>";
            Ui(host =>
            {
                // A print configuration question whose only step checks for the file Exam.cfg.
                host.StartExam(NewPaper(Question("DES-PC1", "printconfiguration", "Make the print configuration Exam.cfg.",
                    new[] { Step("1", 5, "checkcfgfile,Filename:Exam.cfg") }, Drawing("Model\nLayer Name=Plot\n"))));
                // This imitates the user's work: Exam.cfg is created and added to the host's
                // config.map, and the drawing is changed. Reset must undo all three.
                string printSettings = Path.Combine(UserData.Path, "Print Settings");
                File.WriteAllText(Path.Combine(printSettings, "Exam.cfg"), "<PrintConfiguration/>");
                File.WriteAllText(Path.Combine(printSettings, "config.map"), "<PrintSettings><Configs><Config Name=\"Plot.cfg\"/><Config Name=\"Exam.cfg\"/></Configs></PrintSettings>");
                host.EditDrawing(text => text.Replace("Name=Plot", "Name=Plot Color=Red"));
                string drawing = host.Drawing.PathName;

                // The confirmation is answered with OK. The reset then removes Exam.cfg, puts back
                // the map given to Ui, and rewrites the drawing at the same path from the
                // question's input.
                host.Click("BtnResetQuestion", new UserDialogs().Click("OK"));

                Assert.False(File.Exists(Path.Combine(printSettings, "Exam.cfg")));
                Assert.Equal(map, File.ReadAllText(Path.Combine(printSettings, "config.map")));
                Assert.Equal(drawing, host.Drawing.PathName);
                Assert.DoesNotContain("Red", File.ReadAllText(drawing));
                Assert.DoesNotContain("Red", host.Drawing.Drawing.ToText());
                Assert.Equal(ResponseStatus.Seen, host.Core.GetCurrentStatusOfQ(0));
                Assert.False(host.Find("Btn_SaveNdNext").Enabled);
            }, map);
        }

        [Fact]
        public void SummaryValidatesTheModifiedQuestionsOnYesAndChartsTheStatusCounts()
        {
            Ui(host =>
            {
                // Three questions: two wall questions and an option question.
                host.StartExam(NewPaper(Walls(), Option(), Walls("DES-G2")));
                int walls = host.NumberOf("DES-G1");
                // The counts must not depend on numbering. If walls is 1, question 2 is seen
                // first. Either way the result is question 1 seen at start, walls left modified,
                // and one question unseen. The chart then reads Seen 1, Unseen 1, Completed 1 once
                // walls is validated.
                if (walls == 1) host.Choose(2);
                host.Choose(walls);
                HideWalls(host); // not saved
                // The prompt answer is set up before the click, because End asks on the command
                // line whether to save the modified, uncompleted questions.
                host.AnswerPrompt("Yes").Click("Btn_End");

                // The modified question is listed by its number, followed by a full stop.
                Assert.Contains("Following questions are modified and not marked as Completed: " + walls + ".", host.CommandLine);
                Assert.Contains("Do you want to Save and mark them as Completed? Specify Yes or No [Yes/No] <Yes>:", host.CommandLine);
                Assert.Equal("summary", host.Status);
                Assert.True(host.Find("panel_EndE").Visible);
                Assert.Equal(ResponseStatus.Completed, host.ResponseOf("DES-G1").ResStatus);
                Assert.Equal(Color.Green, host.Question(walls).BackColor);
                var chart = host.Find<System.Windows.Forms.DataVisualization.Charting.Chart>("chart1");
                Assert.Equal(new[] { "Seen=1", "Unseen=1", "Completed=1" }, chart.Series[0].Points.Select(p => p.LegendText + "=" + p.YValues[0]));
            });
        }

        [Fact]
        public void GoBackToExamReturnsFromTheSummaryToTheQuestion()
        {
            Ui(host =>
            {
                host.StartExam(NewPaper());
                host.Choose(2);
                host.Click("Btn_End");
                // Continue leaves the summary and returns to the question that was selected before
                // End.
                host.Click("Btn_Continue");

                Assert.True(host.Find("tblLayout_ques").Visible);
                Assert.False(host.Find("panel_EndE").Visible);
                Assert.True(host.Question(2).Checked);
                Assert.EndsWith("QN2.dwg", host.Drawing.PathName);
                Assert.Equal("restart", host.Status); // a restart of the host resumes the questions
            });
        }

        /// <summary>Upload, Start, the Walls question answered, Summary, Submit.</summary>
        internal static void SubmitAnExam(ExamHost host, string zip)
        {
            host.StartExam(zip);
            host.Choose(host.NumberOf("DES-G1"));
            HideWalls(host);
            // Saved with Save and Next before End, so no prompt answer is needed here, unlike in
            // the summary test where the answer is left unsaved.
            host.Click("Btn_SaveNdNext");
            host.Click("Btn_End");
            host.Click("Btn_Submit");
        }

        [Fact]
        public void SubmitWritesTheResultAndGivesTheUserHisSettingsBack()
        {
            Ui(host =>
            {
                SubmitAnExam(host, NewPaper());
                string profile = host.Setting("ExamFolderName");

                Assert.Equal("submitted", host.Status);
                Assert.True(host.Find("Btn_Download").Enabled);
                Assert.False(host.Find("Btn_Submit").Enabled);
                // Submit makes the unnamed profile active again and removes the exam profile's
                // folder.
                Assert.Equal(HostProfileManager.Unnamed, host.App.Profiles.GetActiveProfile());
                Assert.False(Directory.Exists(Path.GetDirectoryName(host.App.Profiles.ProfileXml(profile))));
                // Index 2 is where the host's default menu keeps ID_SAVEAS, after ID_OPEN and
                // ID_SAVE, so Save As is back in its place.
                Assert.Equal("ID_SAVEAS", host.App.Workspace.Menu.Items[2].GetID());
                Assert.Empty(host.App.Documents);
                using (ZipArchive zip = ZipFile.OpenRead(Path.Combine(host.ExamDir, "Result.zip")))
                {
                    // Entry names are sorted, so only the set of three files is checked, not their
                    // order in the archive.
                    Assert.Equal(new[] { "DraftSightExam.log", "ExportedProfile.xml", "Result.json" }, zip.Entries.Select(e => e.FullName).OrderBy(n => n));
                    string log = new StreamReader(zip.GetEntry("DraftSightExam.log").Open()).ReadToEnd();
                    // The log in the archive is stored encrypted; once decrypted it records the
                    // merge of the responses.
                    Assert.Contains("Response Json Merged", EncryptDecryptCls.Decrypt(log));
                }
                var result = ExamHost.ReadEncrypted<MergeResponseJson>(Path.Combine(host.ExamDir, "Result", "Result.json"));
                // The unanswered option question scores 0 and the walls question 5, giving 5 of a
                // total of 10.
                Assert.Equal(new[] { "DES-AO1:0", "DES-G1:5" }, result.Response.Select(r => r.ID + ":" + r.Marks).OrderBy(r => r));
                Assert.Equal(5, result.FinalMarksObtained);
                Assert.Equal(10, result.FinalMarksTotal);
            });
        }

        [Fact]
        public void DownloadSavesTheResultZipWhereTheUserChoosesAndCopyTakesItsFolder()
        {
            Ui(host =>
            {
                SubmitAnExam(host, NewPaper());
                string session = host.Setting("SessionId"), examDir = host.ExamDir;
                // The user's chosen target lies outside the exam folder, which the download
                // deletes (asserted below).
                string target = Path.Combine(TestEnvironment.Root, "results", "Result" + session + ".zip");
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                byte[] result = File.ReadAllBytes(Path.Combine(examDir, "Result.zip"));

                // The file dialog is given the target path and the success message is confirmed
                // with OK; that message is the only one raised.
                var messages = host.Click("Btn_Download", new UserDialogs().ChooseFile(target).Click("OK"));

                Assert.Equal(new[] { "File downloaded successfully!\nUpload this file in Tangix TesterPro." }, messages);
                Assert.Equal(result, File.ReadAllBytes(target));
                // The session joins PastSessionId, which is what later offers the uninstall
                // instructions.
                Assert.Contains(session, host.Core.GetAppSettingPropColl("PastSessionId").Cast<string>());
                Assert.False(Directory.Exists(examDir));
                Assert.Equal(Path.GetDirectoryName(target), host.Find("ResultFilePathTextBox").Text);
                Assert.Equal(Path.GetFileName(target), host.Find("ResultFileNameTextBox").Text);
                Assert.True(host.Pane.CloseButtonEnabled);
                host.Click("CopyBtn");
                // Copy puts the result folder, not the file path, on the clipboard.
                Assert.Equal(Path.GetDirectoryName(target), Clipboard.GetText());
            });
        }

        [Fact]
        public void RestartForNewUsersGoesBackToTheWelcomeScreen()
        {
            Ui(host =>
            {
                SubmitAnExam(host, NewPaper());
                // A new random file name under Root for each run keeps this download from meeting
                // an earlier result file.
                host.Click("Btn_Download", new UserDialogs().ChooseFile(Path.Combine(TestEnvironment.Root, "R" + Guid.NewGuid().ToString("N") + ".zip")).Click("OK"));
                host.Click("Btn_restartExm");

                Assert.Equal("welcome", host.Status);
                Assert.True(host.Find("Panel_Start").Visible);
                Assert.True(host.Find("BtUpload").Enabled);
                Assert.False(host.Find("BtStart").Enabled);
                Assert.False(host.Find("panel_EndE").Visible);
                // The question buttons are reset to the unseen look.
                Assert.Equal(Color.Red, host.Question(1).BackColor);
            });
        }

        [Fact]
        public void InstructionsToggleToTheUninstallInstructionsOnceASessionIsStored()
        {
            TestEnvironment.OnUiThread(() =>
            {
                // A separate StartCoreCls over its own HostApplication stores a past session
                // before the host under test starts, so that host finds one at start.
                new StartCoreCls(new HostApplication()).SetNdSaveAppSettingPropColl("PastSessionId", "T-PAST");
                using (var host = ExamHost.StartNew())
                {
                    // The button toggles: the first click shows the uninstall text and hides
                    // Upload, and the second click restores the exam instructions.
                    host.Click("UninstallInsBtn");
                    Assert.Equal("Uninstall Instructions", host.Find("label3").Text);
                    Assert.Equal(Properties.Resources.UnInstallationInstructions, host.Find("textBox1").Text);
                    Assert.True(host.Find("Btn_Uninstall").Visible);
                    Assert.False(host.Find("BtUpload").Visible);

                    host.Click("UninstallInsBtn");
                    Assert.Equal("Exam Instructions", host.Find("label3").Text);
                    Assert.Equal("Uninstall Instructions", host.Find("UninstallInsBtn").Text);
                    Assert.True(host.Find("BtUpload").Visible);
                }
            });
        }

        [Fact]
        public void ResetExamOnTheWelcomeScreenUndoesTheExam()
        {
            const string map = "<PrintSettings><Configs><Config Name=\"Plot.cfg\"/></Configs></PrintSettings>";
            TestEnvironment.OnUiThread(() =>
            {
                string profile, examDir;
                using (var host = ExamHost.StartNew(map))
                {
                    host.StartExam(NewPaper());
                    (profile, examDir) = (host.Setting("ExamFolderName"), host.ExamDir);
                    // While the exam runs, config.map is replaced by an empty one; Reset must
                    // still bring back the map given to StartNew.
                    File.WriteAllText(Path.Combine(UserData.Path, "Print Settings", "config.map"), "<PrintSettings><Configs/></PrintSettings>");
                }
                using (var host = ExamHost.Start())
                {
                    Assert.Equal("Restore Exam", host.Find("BtStart").Text);
                    // Reset on the welcome screen must undo everything Start set up: the active
                    // profile, the profile file, print settings, the exam folder and
                    // C:\DraftSightExam.
                    host.Click("BtnReset");

                    Assert.Equal("welcome", host.Status);
                    Assert.True(host.Find("BtUpload").Enabled);
                    Assert.False(host.Find("BtStart").Enabled);
                    Assert.Equal(HostProfileManager.Unnamed, host.App.Profiles.GetActiveProfile());
                    Assert.False(File.Exists(host.App.Profiles.ProfileXml(profile)));
                    Assert.Equal(map, File.ReadAllText(Path.Combine(UserData.Path, "Print Settings", "config.map")));
                    Assert.False(Directory.Exists(examDir));
                    Assert.False(Directory.Exists(@"C:\DraftSightExam"));
                }
            });
        }

        [Fact]
        public void RestoreAfterTheHostClosedBringsTheExamBackWhereItWas()
        {
            TestEnvironment.OnUiThread(() =>
            {
                int walls, other;
                using (var host = ExamHost.StartNew())
                {
                    host.StartExam(NewPaper(Option(), Walls())); // the paper's order, not its files' (a slip once paired them)
                    (walls, other) = (host.NumberOf("DES-G1"), 3 - host.NumberOf("DES-G1"));
                    host.Choose(walls);
                    HideWalls(host);
                    // Only the walls work is saved to disk; it is not validated, so walls stays
                    // Seen after the restore.
                    host.Run("SAVE");
                    // The other question is chosen last, so a restore must come back to it.
                    host.Choose(other);
                }
                using (var host = ExamHost.Start())
                {
                    Assert.Equal("Restore Exam", host.Find("BtStart").Text);
                    host.Click("BtStart");
                    Assert.True(host.Question(other).Checked);
                    Assert.Equal(Seen, host.Question(walls).BackColor);
                    Assert.EndsWith("QN" + other + ".dwg", host.Drawing.PathName);
                    host.Choose(walls);
                    // The restored walls drawing holds the saved work, reopened from disk.
                    Assert.Contains("Shown=false", host.Drawing.Drawing.ToText()); // the saved work
                    // The appended point keeps the hidden walls and makes the drawing dirty, so
                    // Save and Next validates it.
                    host.EditDrawing(text => text + "Point Position=1,1,0\n");
                    host.Click("Btn_SaveNdNext");
                    Assert.Equal(5, host.ResponseOf("DES-G1").Marks); // by the question's own validator
                    Assert.Equal(Color.Green, host.Question(walls).BackColor);
                    // The exam is left at the summary, so the next start goes straight back to it.
                    host.Click("Btn_End");
                }
                using (var host = ExamHost.Start())
                {
                    host.Click("BtStart");
                    Assert.Equal("summary", host.Status);
                    Assert.True(host.Find("panel_EndE").Visible);
                    Assert.True(host.Find("Btn_Submit").Enabled);
                    host.Click("Btn_Submit");
                }
                using (var host = ExamHost.Start())
                {
                    // Even after Submit a restart offers Restore Exam, and the restore shows the
                    // summary with Download enabled and Submit disabled.
                    Assert.Equal("Restore Exam", host.Find("BtStart").Text);
                    host.Click("BtStart");
                    Assert.True(host.Find("panel_EndE").Visible);
                    Assert.True(host.Find("Btn_Download").Enabled);
                    Assert.False(host.Find("Btn_Submit").Enabled);
                    var chart = host.Find<System.Windows.Forms.DataVisualization.Charting.Chart>("chart1");
                    // Walls is completed and the other question seen, so no question is unseen.
                    Assert.Equal(new[] { "Seen=1", "Unseen=0", "Completed=1" }, chart.Series[0].Points.Select(p => p.LegendText + "=" + p.YValues[0]));
                }
            });
        }

        [Fact]
        public void AHostStartThatDoesNotRestoreKeepsTheStoredTimeTaken()
        {
            TestEnvironment.OnUiThread(() =>
            {
                string stored;
                using (var host = ExamHost.StartNew())
                {
                    host.Upload(NewPaper());
                    // 3000 of the 3600 seconds are used, leaving 10 minutes.
                    host.Core.SetNdSaveAppSettingProp("TimeTaken", "3000", false);
                    host.Click("BtStart");
                }
                using (var host = ExamHost.Start())
                {
                    // The value stored after the first start; a start that is closed without
                    // restoring must leave it as it is.
                    stored = host.Setting("TimeTaken");
                    Assert.Equal("Restore Exam", host.Find("BtStart").Text); // closed without restoring
                }
                using (var host = ExamHost.Start())
                {
                    Assert.Equal(stored, host.Setting("TimeTaken"));
                    host.Click("BtStart");
                    host.WaitFor(() => host.Find("lbl_timer").Text.EndsWith("Min Left")); // the timer's first tick
                    // 3600 - 3000 = 600 seconds gives 10:00. The pattern also accepts a smaller
                    // value, 00:00 to 09:59, for time already spent during the starts.
                    Assert.Matches("Time: (10:00|0[0-9]:[0-5][0-9]) Min Left", host.Find("lbl_timer").Text);
                }
            });
        }

        [Fact]
        public void TheTimersEndSubmitsTheExamWithForcedValidation()
        {
            Ui(host =>
            {
                host.Upload(NewPaper());
                // 3597 leaves 3 seconds of the 3600, so the timer runs out during the test.
                host.Core.SetNdSaveAppSettingProp("TimeTaken", "3597", false); // as a saved TimeTaken near the end
                host.Click("BtStart");
                int walls = host.NumberOf("DES-G1");
                // Choosing question 2 first when walls is 1 means both question drawings are open
                // when time runs out.
                if (walls == 1) host.Choose(2); // both drawings open
                host.Choose(walls);
                HideWalls(host); // not saved
                host.WaitFor(() => host.Status == "submitted");

                Assert.Equal("submitted", host.Status);
                Assert.Equal("3600", host.Setting("TimeTaken"));
                Assert.Equal("Time: 00:00 Min Left", host.Find("lbl_timer").Text);
                Assert.Equal(Color.FromArgb(224, 64, 10), host.Find("lbl_timer").ForeColor); // red, under 5 minutes
                Assert.Equal("Time Taken: 60:00 Min", host.Find("Lbl_TimeTaken").Text);
                var result = ExamHost.ReadEncrypted<MergeResponseJson>(Path.Combine(host.ExamDir, "Result", "Result.json"));
                // Both questions are force-validated, and the walls answer, left unsaved, still
                // earns its 5 marks.
                Assert.Equal(new[] { "1", "2" }, result.UserInputs.ForcedValidatedQuestions);
                Assert.Equal(5, result.Response.Single(r => r.ID == "DES-G1").Marks);
            });
        }
    }
}
