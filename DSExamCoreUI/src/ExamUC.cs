/*
 * Drives a timed hands-on exam inside the host application, moving through four views:
 * instructions and upload, the question view, the summary chart, and the result download. Progress
 * is stored through strtCoreCls as app settings: ExamStatus, TimeTaken, CurrQue, SessionId and
 * ExamFolderName. ControlOnWelcome reads these back to decide which view and buttons to show after
 * a restart. Upload writes the upload status, and Start changes the profile and moves to started
 * or restart. Questions are picked with the numbered buttons or, when they don't fit, a combo box.
 * Summary writes summary, Submit or the timeout writes submitted, and Download writes downloaded.
 * A one-second timer counts elapsed seconds against a 3600-second budget, saves them every 300
 * seconds, and submits automatically when the budget runs out.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using System.Dynamic;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Collections.Specialized;
using Charting = System.Windows.Forms.DataVisualization.Charting;
using Path = System.IO.Path;
using File = System.IO.File;
using Clipboard = System.Windows.Forms.Clipboard;
using Font = System.Drawing.Font;
using Color = System.Drawing.Color;
using Point = System.Drawing.Point;
using System.Diagnostics;
using DraftSight.Interop.dsAutomation;
using DSExamCoreUI.Properties;
using System.Reflection;

namespace DSExamCoreUI
{
    public partial class ExamUC : UserControl
    {
        /// <summary>
        /// The one shared instance handed out by GetObject. Once it is set, later calls return it
        /// whatever App they pass.
        /// </summary>
        private static ExamUC UserControl;
        /// <summary>
        /// Seconds used so far, not seconds left. ControlOnWelcome and BtUpload_Click set it to 0,
        /// LoadSavedTime loads it from TimeTaken, and timer1_Tick adds one per tick.
        /// UpdateTimerLabel subtracts it from maxSeconds to get the time shown.
        /// </summary>
        private int counter;
        private DraftSight.Interop.dsAutomation.Application App;
        private StartCoreCls strtCoreCls;
        private DraftSight.Interop.dsAutomation.ProfileManager dsProfileManager = null;
        /// <summary>
        /// The question button whose question is on screen. Save &amp; Next, Reset Drawing and Go
        /// Back all read it, so it must be set before any of them run.
        /// </summary>
        private RadioButton activeCheckedRBtn = null;
        /// <summary>
        /// Question buttons in question order, where index i holds question i+1. At construction it
        /// collects only direct RadioButton children of tblLayout_DynamicQues, and the designer
        /// gives that table only a flow panel and a button. So it stays empty until
        /// UpdateRadioButtons rebuilds it from the exam's question count.
        /// </summary>
        private RadioButton[] QuestionRBtn;
        /// <summary>
        /// Raised with false once an exam is uploaded or found past welcome, and with true after a
        /// successful download. Subscribers use it to block or allow closing.
        /// </summary>
        public event Action<bool> EnableCloseBtnEvnt;
        /// <summary>
        /// Time budget in seconds. The display shows maxSeconds minus counter, never below zero,
        /// and reaching the budget forces submission in timer1_Tick.
        /// </summary>
        private int maxSeconds = 3600; // 60 minutes * 60 seconds
        /// <summary>
        /// Cache of loaded images keyed by file path, so returning to a question reuses the same
        /// Image objects. DltTempFilesNdDisponseImg disposes and clears them before the temp files
        /// are deleted.
        /// </summary>
        private Dictionary<string, System.Drawing.Image> lstofImagesNdPth = new Dictionary<string, System.Drawing.Image>();
        /// <summary>
        /// Created by the first ShowComboBoxFallback call and reused afterwards. It stays null
        /// while every question button fits.
        /// </summary>
        private ComboBox questionComboBox = null;
        /// <summary>
        /// Swatch beside the combo box that shows a question's status color. It is created and
        /// reused the same way as the combo box.
        /// </summary>
        private Label quesColorLabel = null;
        /// <summary>
        /// Color for each response status, used for buttons, the swatch and the chart. PIChart_Load
        /// draws one slice per entry, in this order. UpdateRBtnClr leaves a button unchanged when
        /// its status has no entry here.
        /// </summary>
        private Dictionary<ResponseStatus, Color> statusColors = new Dictionary<ResponseStatus, Color>
        {
            { ResponseStatus.Seen, Color.FromArgb(253, 183, 65) },
            { ResponseStatus.Unseen, Color.FromArgb(224, 64, 10) },
            { ResponseStatus.Completed, Color.Green }
        };
        /// <summary>
        /// Remembers the color tier last chosen by UpdateTimerLabel.
        /// </summary>
        private Color LblTimerColor = SystemColors.Control;
        /// <summary>
        /// In-memory copy of the stored ExamStatus. ControlOnWelcome loads it, BtStart_Click and
        /// ControlOnReset change it, and BtnReset_Click, BtStart_Click and PIChart_Load branch on
        /// it.
        /// </summary>
        private ExamStatus exmStatus;
        /// <summary>
        /// Settings schema number. InitializeSettings resets all app properties to default when the
        /// stored AppSettingsVersion is below this or can't be read.
        /// </summary>
        private const int CurrentSettingsVersion = 3;
        /// <summary>
        /// True only while ProcessOnValidationError calls BtnResetQuestion_Click, so that reset
        /// skips its confirmation dialog. It is set back to false right after the call.
        /// </summary>
        private bool _skipResetConfirmation = false;
        /// <summary>
        /// Text for textBox1 in uninstall mode; SetToExamInstruction swaps it with
        /// examInstructions.
        /// </summary>
        private string uninstallInstructions = Properties.Resources.UnInstallationInstructions;
        private string examInstructions = Properties.Resources.InstallationInstructions;
        private static readonly Assembly Assembly = Assembly.GetExecutingAssembly();
        #region InitialConfigsSetup
        /// <summary>
        /// The call order matters: initialize creates strtCoreCls, which InitializeSettings and
        /// everything after it need. So initialize must run before InitializeSettings, and
        /// GetAllRadioButtons only depends on the designer controls.
        /// </summary>
        public ExamUC(DraftSight.Interop.dsAutomation.Application App)
        {
            InitializeComponent(); //Initializes the UI components,
            GetAllRadioButtons(this.tblLayout_DynamicQues); //to get the NumOfQuestions radio buttons in the UI
            initialize(App); // assigns the DraftSight instance and creates strtCoreCls
            InitializeSettings(); // initialize the settings of last session
            setRestartExamBtn();
        }
        /// <summary>
        /// Gives the post-download restart button a flat, borderless look whose background doesn't
        /// change on hover or press, so it reads like a line of text.
        /// </summary>
        private void setRestartExamBtn()
        {
            Btn_restartExm.Text = "Restart DraftSight to Start Exam for New Users";
            Btn_restartExm.Enabled = true;
            Btn_restartExm.BackColor = SystemColors.Control;
            Btn_restartExm.FlatAppearance.BorderSize = 0;
            Btn_restartExm.FlatAppearance.MouseDownBackColor = SystemColors.Control;
            Btn_restartExm.FlatAppearance.MouseOverBackColor = SystemColors.Control;
            Btn_restartExm.ForeColor = SystemColors.ActiveCaptionText;
        }
        /// <summary>
        /// Creates the instance on the first call only. On later calls the App argument is ignored.
        /// </summary>
        public static ExamUC GetObject(DraftSight.Interop.dsAutomation.Application App)
        {
            if (UserControl == null)
            {
                UserControl = new ExamUC(App);
            }
            return UserControl;
        }

        /// <summary>
        /// Sends the panel back to the welcome screen for the next candidate. Welcome is saved
        /// first because ControlOnWelcome reads the status back from settings to choose its layout.
        /// The buttons are then repainted red on white, the same colors CreateStyledRadioButton
        /// gives new buttons.
        /// </summary>
        private void Btn_restartExm_Click(object sender, EventArgs e)
        {
            Logger.Log($"Restart Exam Button Clicked");
            int status = (int)ExamStatus.welcome;
            strtCoreCls.SetNdSaveAppSettingProp("ExamStatus", status.ToString(), false);
            ControlOnWelcome();
            foreach (RadioButton item in QuestionRBtn)
            {
                item.BackColor = Color.Red;
                item.ForeColor = Color.White;
            }
        }

        /// <summary>
        /// Example: a stored version "2" is below 3, so defaults are written along with version
        /// "3", while a stored "3" changes nothing. A missing or non-numeric value makes int.Parse
        /// throw, and the catch block gives the same reset.
        /// </summary>
        public void InitializeSettings()
        {
            try
            {
                int currentVersion = int.Parse(strtCoreCls.GetAppSettingpro("AppSettingsVersion", true));
                if (currentVersion < CurrentSettingsVersion)
                {
                    strtCoreCls.SetAppPropToDefault();
                    strtCoreCls.SetNdSaveAppSettingProp("AppSettingsVersion", CurrentSettingsVersion.ToString(), true);
                }
            }
            catch
            {
                // If reading/parsing the version fails (e.g., file is corrupt or missing),
                // it means the property doesn't exist, which is the case for old settings.
                // Therefore, we reset to default.
                strtCoreCls.SetAppPropToDefault();
                strtCoreCls.SetNdSaveAppSettingProp("AppSettingsVersion", CurrentSettingsVersion.ToString(), true);
            }
        }

        /// <summary>
        /// Called from the constructor before anything uses strtCoreCls. It creates strtCoreCls and
        /// takes the profile manager that ControlOnWelcome uses to compare profiles.
        /// </summary>
        public void initialize(DraftSight.Interop.dsAutomation.Application App)
        {
            this.App = App; //Assigning DS Application instance for other use to DS Application                 
            this.dsProfileManager = App.GetProfileManager();
            this.strtCoreCls = new StartCoreCls(App);
            this.label6.Visible = true; //Used to fill the space and prevent the button from jumping UI.
            SetToolTips();
        }
        public void SetToolTips()
        {
            this.toolTip_ResetDwg.SetToolTip(this.BtnResetQuestion, "Reset Current Drawing");
            this.toolTip_Summary.SetToolTip(this.Btn_End, "Check the progress and Submit exam");
            UpdateSaveNdNextBtnToolTip(false);
        }
        /// <summary>
        /// Called with true when the last question is shown, because there the button saves without
        /// moving on.
        /// </summary>
        public void UpdateSaveNdNextBtnToolTip(bool isOnlySave)
        {
            string tooltip = (isOnlySave) ? "Save the changes of current drawing" : "Save the changes of current drawing and Move to next question";
            this.toolTip_SaveNdNext.SetToolTip(this.Btn_SaveNdNext, tooltip);
        }
        /// <summary>
        /// Resets the panel to the start view, then branches on the stored ExamStatus. At welcome
        /// only Upload is enabled. At any later status the host's close button is blocked, the
        /// saved time is loaded, and one of three things follows: the print warning, Resume, or
        /// Restore with Reset.
        /// </summary>
        public void ControlOnWelcome()
        {
            this.counter = 0;
            //Setting the visibility of the controls   
            label3.Visible = true;
            textBox1.Visible = true;
            BtUpload.Enabled = false;
            panel1.Visible = true;
            Panel_Start.Visible = true;
            label1.Visible = true;
            label2.Visible = true;
            label6.Visible = true;
            BtUpload.Visible = true;
            BtStart.Visible = true;
            BtStart.Enabled = true;
            lbl_Path.Visible = true;
            CopyBtn.Text = "Copy";
            tblLayout_ques.Visible = false;
            panel_EndE.Visible = false;
            pnl_printWarning.Visible = false;
            lbl_Path.Text = " ";
            lbl_Path.Visible = false;
            ResultLayout.Visible = false;
            Btn_restartExm.Visible = false;
            Layout_Uninstall_end.Visible = false;
            // Uninstall Instructions is offered only when at least one past session id is stored.
            StringCollection strCollection = strtCoreCls.GetAppSettingPropColl("PastSessionId");
            // This runs before the welcome branch below, so the BtUpload and BtStart assignments
            // there override what SetToExamInstruction sets.
            SetToExamInstruction(true);
            if (strCollection != null && strCollection.Count >= 1)
            {
                UninstallInsBtn.Visible = true;
                UninstallInsBtn.Enabled = true;
            }
            else
            {
                UninstallInsBtn.Visible = false;
                UninstallInsBtn.Enabled = false;
            }

            //Setting Start Exam and Reset button state
            string examStatusStr = strtCoreCls.GetAppSettingpro("ExamStatus",false);
            // int.Parse throws on a non-numeric stored value. Enum.ToObject accepts any integer,
            // even one with no named member.
            exmStatus = (ExamStatus)Enum.ToObject(typeof(ExamStatus), int.Parse(examStatusStr));

            if (exmStatus == ExamStatus.welcome) // has not uploaded the file yet
            {
                BtUpload.Enabled = true;
                BtStart.Enabled = false;
                BtStart.Text = "Start Exam";
                BtnReset.Enabled = false;
                BtnReset.Visible = false;
            }
            else
            {
                // Any status past welcome disables the host's close button, and the time taken so far
                // is the stored one, which a disconnect without Restore or Resume stores unchanged.
                EnableCloseBtnEvnt(false);
                LoadSavedTime();
                // Retrieve the current active profile
                string CurrActiveProfile = dsProfileManager.GetActiveProfile(); 
                // Retrieve the last used profile
                string LastActiveProfile = strtCoreCls.GetAppSettingpro("ExamFolderName", false);

                // A mid-exam status with an active profile different from the stored
                // ExamFolderName means the host is not running the exam profile. Only the print
                // warning panel, with its restart button, is shown, and the method returns before
                // setting Reset or the start button text.
                if (exmStatus >= ExamStatus.started && exmStatus < ExamStatus.submitted && !(CurrActiveProfile).Equals(LastActiveProfile))
                {
                    pnl_printWarning.Visible = true;
                    pnl_printWarning.Location = new System.Drawing.Point(3, 101);
                    pnl_printWarning.Dock = DockStyle.Fill;
                    return; // return from here , user has restart the DS to resume the exam
                }
                else if (exmStatus == ExamStatus.restart)
                {
                    // Restart status: the host was restarted after the profile change, so Start
                    // becomes Resume. Reset stays hidden so the prepared profile can't be wiped
                    // from here.
                    BtStart.Text = "Resume Exam";
                    controlAfterUpload();
                    BtnReset.Enabled = false;
                    BtnReset.Visible = false;
                }
                else
                {
                    // Every other status past welcome offers Restore, and Reset stays available so
                    // the candidate can discard the session.
                    BtStart.Text = "Restore Exam";
                    controlAfterUpload();
                    BtnReset.Enabled = true;
                    BtnReset.Visible = true;

                    if (exmStatus == ExamStatus.submitted)
                    {
                        // For a submitted exam the saved time, loaded above, is shown as time taken.
                        strtCoreCls.EvaluateSubmitParameter(LastActiveProfile); // restores the session and folders of the submitted exam
                        UpdateTimerOnEnd();
                    }
                }
            }
        }

        /// <summary>
        /// Switches the start panel between exam mode and uninstall mode. It swaps the instruction
        /// text, the heading and the label text, and shows exactly one of the Upload and Uninstall
        /// buttons.
        /// </summary>
        private void SetToExamInstruction(bool isExamInstru)
        {
            UninstallInsBtn.Text= isExamInstru ? "Uninstall Instructions" : "Back To Exam";
            textBox1.Text = isExamInstru ? examInstructions : uninstallInstructions;
            label3.Text = isExamInstru ? "Exam Instructions" : "Uninstall Instructions";
            BtUpload.Enabled = isExamInstru;
            BtUpload.Visible = isExamInstru;
            Btn_Uninstall.Enabled = !isExamInstru;
            Btn_Uninstall.Visible = !isExamInstru;
            label2.Text = isExamInstru ? "Upload Hands On Question File " : "Click Button To Uninstall Certification Exam ";
        }

        #endregion
        #region ConfigToControls
        private void LoadSavedTime()
        {
            // counter is left unchanged when TimeTaken is missing or not an integer.
            // ControlOnWelcome sets counter to 0 beforehand, so in that case it stays 0.
            if (int.TryParse(strtCoreCls.GetAppSettingpro("TimeTaken", false), out int savedTime))
            {
                this.counter = savedTime;
            }
        }
      
        /// <summary>
        /// Example: counter 3300 leaves 300 seconds, shown as "Time: 05:00 Min Left". 5 is not
        /// below 5 but is below 10, so the text turns orange. counter 3500 leaves 100 seconds,
        /// shown as 01:40 in red. Anything past the budget is shown as 00:00.
        /// </summary>
        private void UpdateTimerLabel()
        {           
            int secondsLeft = maxSeconds - counter;
            secondsLeft = secondsLeft >= 0 ? secondsLeft : 0;
            int minutes = secondsLeft / 60;
            int seconds = secondsLeft % 60;
            lbl_timer.Text = String.Format("Time: {0:D2}:{1:D2} Min Left", minutes, seconds);
            Lbl_TimeTaken.Text = String.Format("Time Left: {0:D2}:{1:D2} Min", minutes, seconds);
            if (minutes < 5)
            {
                lbl_timer.ForeColor = Color.FromArgb(224, 64, 10);
                Lbl_TimeTaken.ForeColor = Color.FromArgb(224, 64, 10);
                LblTimerColor = Color.FromArgb(224, 64, 10);
            }
            else if (minutes < 10)
            {
                lbl_timer.ForeColor = Color.FromArgb(204, 102, 0);
                Lbl_TimeTaken.ForeColor = Color.FromArgb(204, 102, 0);
                LblTimerColor = Color.DarkOrange;
            }
            else
            {
                lbl_timer.ForeColor = Color.Black;
                Lbl_TimeTaken.ForeColor = Color.Black;
                LblTimerColor = SystemColors.Control;
            }
        }

        /// <summary>
        /// Builds a new Timer on each call instead of reusing the designer's timer1. It starts it
        /// with a one-second interval and wires timer1_Tick, which is the only place counter
        /// advances.
        /// </summary>
        private void initializetimer1()//To initialize the timer function.
        {
            Logger.Log("Timer Start");
            this.timer1 = new System.Windows.Forms.Timer();
            this.timer1.Start();
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
        }
        /// <summary>
        /// Fires once a second. Example: on the 300th tick TimeTaken is saved as "300", so between
        /// saves at most five minutes of counting exist only in memory.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            //Executes for every Tick
            counter++;
            UpdateTimerLabel();
            if(counter%300==0)
            {
                strtCoreCls.SetNdSaveAppSettingProp("TimeTaken", counter.ToString(),false);
            }
            if (counter >= maxSeconds)  //once the time elapses stop the timer and move to end control set
            {
                this.timer1.Stop();
                UpdateTimerOnEnd();
                ControlOnEnd();
                // The flag tells ForcedValidation and the rest of ProcessOnSubmitBtn that
                // submission came from the timeout rather than the Submit button.
                bool maxTimeReached = true;
                ProcessOnSubmitBtn(maxTimeReached);
            }
        }
        /// <summary>
        /// Used by manual submit. The timer is stopped before the time is saved, so the stored
        /// TimeTaken equals the Time Taken shown.
        /// </summary>
        private void Stoptimer1()//To stop the Timer 
        {
            Logger.Log("Timer Stopped");
            this.timer1.Stop();
            UpdateTimerOnEnd();
            strtCoreCls.SetNdSaveAppSettingProp("TimeTaken", counter.ToString(),false);
        }

        /// <summary>
        /// UpdateTimerLabel runs first to refresh lbl_timer and the color tier, then Lbl_TimeTaken
        /// is overwritten with elapsed time. Example: counter 1985 gives 33 minutes and 5 seconds,
        /// shown as "Time Taken: 33:05 Min".
        /// </summary>
        private void UpdateTimerOnEnd()
        {
            UpdateTimerLabel();
            int minutes = counter / 60;
            int seconds = counter % 60;          
            Lbl_TimeTaken.Text = String.Format("Time Taken: {0:D2}:{1:D2} Min", minutes, seconds);
        }

        /// <summary>
        /// Shows the question table docked to fill and hides the start, end and print warning
        /// panels.
        /// </summary>
        private void ControlOnStart() // To control the visibility of the controls
        {
            // To enable start Exam
            tblLayout_ques.Visible = true;
            tblLayout_ques.Location = new System.Drawing.Point(3, 101); 
            tblLayout_ques.Dock = DockStyle.Fill;           
            BtStart.Visible = false;  
            label3.Visible = false;
            textBox1.Visible = false;
            label2.Visible = false;
            lbl_Path.Visible = false;
            BtUpload.Visible = false;
            panel_EndE.Visible = false; 
            Panel_Start.Visible = false;
            pnl_printWarning.Visible = false;
        }
        /// <summary>
        /// Shows the end panel and rebuilds the chart. It enables Submit and Continue and disables
        /// Download, so callers for an already submitted exam set those buttons again afterwards.
        /// </summary>
        private void ControlOnEnd() 
        {
            //The controls that should be visible after attempting the Test
            Panel_Start.Visible = false; 
            tblLayout_ques.Visible = false;
            BtStart.Visible = false;
            label3.Visible = false;
            textBox1.Visible = false;
            label2.Visible = false;
            lbl_Path.Visible = false;
            BtUpload.Visible = false;
            panel_EndE.Visible = true;
            panel_EndE.Location = new System.Drawing.Point(3, 101);
            panel_EndE.Dock = DockStyle.Fill;          
            Btn_Submit.Enabled = true;
            Btn_Continue.Enabled = true;
            Btn_Download.Enabled = false;            
            pnl_printWarning.Visible = false;
            PIChart_Load();            
        }       
       
        /// <summary>
        /// Handles Start, Resume and Restore. It resets the image viewer, then checks the mandatory
        /// parameters. Before started, it goes through the profile change. From started on, it
        /// activates the exam profile for an unsubmitted exam, turns restart into started, and
        /// rebuilds the view from the status. The timer runs only before submission.
        /// </summary>
        private void BtStart_Click(object sender, EventArgs e)// Start Button Clicking function
        {
            Logger.Log(BtStart.Text+" Button Clicked");
            InitializeImageViewer();

            if (!strtCoreCls.EvaluateMandateParameters())    //to evaluate all the parameters are exist in memory or not
            {              
                MessageBox.Show(
                "An unexpected error occurred. Please restart your application.\nIf the issue still persist, please contact exam administrator.",
                "Error",
                MessageBoxButtons.OK,
                MessageBoxIcon.Error
                );
                return;
            }

            // to modify the profile to user and perform activities only once
            if (exmStatus < ExamStatus.started) // only for the status not as started
            {
                // Without the question view (profile not modified, or a restart is needed) the
                // timer is not started: it starts when the exam is resumed.
                if (!ControlTillProfileModification()) return;
            }
            else
            {
                if (exmStatus < ExamStatus.submitted) // only for active exam , profile needs to be activated if re-attempt
                {
                    if (!strtCoreCls.CheckAndActivateExamProfile())
                    {
                        MessageBox.Show("Unable to activate profile. Please contact exam administrator.",
                                  "Activation Failed",
                                  MessageBoxButtons.OK,
                                  MessageBoxIcon.Error);
                        return;
                    }

                    // Restart is turned into started and saved before the view is rebuilt, so
                    // SetControlsFromStartedStatus takes its started branch.
                    if (exmStatus == ExamStatus.restart)
                    {
                        exmStatus = ExamStatus.started;
                        strtCoreCls.SetNdSaveAppSettingProp("ExamStatus", ((int)exmStatus).ToString(), false);
                    }
                }
                SetControlsFromStartedStatus(exmStatus);
            }           

            if (exmStatus < ExamStatus.submitted) // until submission the timer is required to be initialzied and displayed
            {
                // Loads the stored seconds so the new timer continues from the saved time rather
                // than from whatever counter holds.
                LoadSavedTime();
                initializetimer1();
            }
        }

        #endregion
        #region FileHandlingNdProcessOnFiles
       
        /// <summary>
        /// Returns true only when the question view was reached. At upload status it reprocesses
        /// the question file and copies the original config before changing the profile. If the
        /// change fails, the error is shown and the stored status stays as it was. If the host
        /// needs restarting (reinitializeApps false), the print warning appears and false is
        /// returned, so BtStart_Click starts no timer.
        /// </summary>
        private bool ControlTillProfileModification()
        {
            bool reinitializeApps = false;
            if (exmStatus == ExamStatus.upload) { TillQProcessNdsetProfileNm(); }
            strtCoreCls.MakeCopyOfOriginalConfigMap();  // makes the original copy of the config before the user modifies
            if (!strtCoreCls.ProfileModifications(out reinitializeApps))
            {
                MessageBox.Show(strtCoreCls.LastErrorMsg); // we cannot show in UI controls, since Bootstrapper  will handle errors internally.               
                return false;
            }
            else
            {
                pnl_printWarning.Visible = false;
                int status = (int)ExamStatus.started;
                // The status is written twice. The value that persists is started when the print
                // settings were equal, otherwise restart, which the restarted host resumes.
                strtCoreCls.SetNdSaveAppSettingProp("ExamStatus", status.ToString(), false);
                status = reinitializeApps ? (int)ExamStatus.started : (int)ExamStatus.restart;
                strtCoreCls.SetNdSaveAppSettingProp("ExamStatus", status.ToString(), false); // if modified application are there not required to restart, resume exam instructions will be displayed

                if (!reinitializeApps) 
                {
                    pnl_printWarning.Visible = true;
                    pnl_printWarning.Location = new System.Drawing.Point(3, 101);
                    pnl_printWarning.Dock = DockStyle.Fill;
                    return false;// since adding the event here will control with the event of load.
                }
            }
            // The order matters: the view is shown, buttons are built for noOfQuestion, document
            // events are attached, and only then is question 1 checked so its CheckedChanged loads
            // the question text.
            ControlOnStart();
            UpdateRadioButtons(strtCoreCls.noOfQuestion);            
            AttachExamSpecificEvents();
            InvokeRBtnEvent(QuestionRBtn[0]); //Invokes the CheckedChanged event handler on the rbtn param                
            return true;
        }

        /// <summary>
        /// Subscribes to document switches and dirty-state changes. DetachExamSpecificEvents
        /// removes the same handlers.
        /// </summary>
        private void AttachExamSpecificEvents()
        {
            strtCoreCls.ActiveDocumentChanged += LoadQuestionByNumber;
            strtCoreCls.DocumentModified += UpdateSaveAndNextButtonState;
        }
        /// <summary>
        /// Removing a new delegate works because delegates to the same method and target compare
        /// equal. The current counter is saved so the time used survives detaching.
        /// </summary>
        public void DetachExamSpecificEvents()
        {
            strtCoreCls.ActiveDocumentChanged -= LoadQuestionByNumber;
            strtCoreCls.DocumentModified -= UpdateSaveAndNextButtonState;
            timer1.Tick -= new EventHandler(timer1_Tick);
            strtCoreCls.SetNdSaveAppSettingProp("TimeTaken", counter.ToString(), false); // save the state without updation
        }
        private void TillQProcessNdsetProfileNm()
        {
            strtCoreCls.UploadNDProcessQP(true);           
        }

        private bool IsSaveBtnEnableOnCategory(RadioButton rbtn)
        {
            // Example: button text "3" looks up the category of index 2. A category "Block"
            // matches "block" ignoring case, so the result is true.
            string Category = strtCoreCls.GetCategory(int.Parse(rbtn.Text) - 1);
            List<string> enabledCat = new List<string> { "applicationoptions", "printconfiguration", "block" };
            if (enabledCat.Any(s => String.Equals(s, Category, StringComparison.OrdinalIgnoreCase)))
                return true;

            return false;
        }

        /// <summary>
        /// May be raised off the UI thread. Invoke moves the Enabled change onto the control's
        /// thread when needed.
        /// </summary>
        private void UpdateSaveAndNextButtonState(bool isDocumentDirty)
        {
            if (Btn_SaveNdNext.InvokeRequired)
            {
                Btn_SaveNdNext.Invoke((Action)(() =>
                {
                    Btn_SaveNdNext.Enabled = isDocumentDirty;
                }));
            }
            else
            {
                Btn_SaveNdNext.Enabled = isDocumentDirty;
            }

            UpdateRBtnClr(activeCheckedRBtn);
        }

        /// <summary>
        /// Event handler to load the next question's checkbox onto the UI when the
        /// document changes are saved or the document is switched context.
        /// </summary>
        private void LoadQuestionByNumber(int questionNumber)
        {
            // Only update if we have a valid question and the new question is in range
            if (questionNumber > 0)
            {
                Logger.Log($"Document changed to Question {questionNumber}");
                // Checking the matching button raises RadioButton_CheckedChanged, which loads the
                // question. A number with no matching button changes only the save state below.
                RadioButton newActiveRadioButton = QuestionRBtn
                    .FirstOrDefault(radioButton => radioButton.Text == questionNumber.ToString());

                if (newActiveRadioButton != null)
                {
                    newActiveRadioButton.Checked = true;
                    activeCheckedRBtn = newActiveRadioButton;
                }

                // Update the combo box if visible
                if (questionComboBox != null && questionComboBox.Visible)
                {
                    // The combo box is zero-based, so question 4 is item 3. Its handler checks the
                    // same button, which is already checked and raises nothing more.
                    int idx = questionNumber - 1;
                    if (idx >= 0 && idx < questionComboBox.Items.Count)
                    {
                        questionComboBox.SelectedIndex = idx;
                    }
                }

                Btn_SaveNdNext.Enabled = strtCoreCls.enableSaveBtn;
            }
            else
            {
                // A number of zero or less means no exam document is active, so there is nothing
                // to save.
                Btn_SaveNdNext.Enabled = false;
            }
        }

        #endregion
        #region ConvertResponseToFile
        /// <summary>
        /// Prevalidates every question (-1). On failure the message goes to the command line and is
        /// cleared so a later check doesn't show it again. Summary is saved before the prompt and
        /// the end view, so a restart comes back to the summary.
        /// </summary>
        private void Btn_End_Click(object sender, EventArgs e)
        {
            CommandMessage cmdMessage = App.GetCommandMessage();
            if (!strtCoreCls.preValidate(-1))
            {	// In case of failure, returns false			
                cmdMessage.PrintLine(strtCoreCls.LastErrorMsg);
                strtCoreCls.LastErrorMsg = null;
                return;
            }            
            int status = (int)ExamStatus.summary;
            strtCoreCls.SetNdSaveAppSettingProp("ExamStatus", status.ToString(), false);
            OnEndButtonClicked();
            ControlOnEnd();            
        }

        /// <summary>
        /// Clears every property and the saved time before uploading so nothing from an earlier
        /// session mixes in. If the upload fails, the method returns without writing the upload
        /// status or blocking close.
        /// </summary>
        private void BtUpload_Click(object sender, EventArgs e)//The click of Upload button that uploads the question file.
        {
            strtCoreCls.SetAppPropToDefault();
            Logger.Log("Upload Button Clicked");
            counter = 0;
            strtCoreCls.SetNdSaveAppSettingProp("TimeTaken", counter.ToString(),false);
            if (!strtCoreCls.UploadNDProcessQP(false))
            {
                MessageBox.Show(strtCoreCls.LastErrorMsg, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            EnableCloseBtnEvnt(false); // dissables the close button in DS UI
            controlAfterUpload();
            // The status is written last, after controlAfterUpload has shown the new session id.
            int status = (int)ExamStatus.upload;
            strtCoreCls.SetNdSaveAppSettingProp("ExamStatus", status.ToString(), false);
        }

        private void BtnReset_Click(object sender, EventArgs e)//The click of Reset button that resets the files.
        {
            Logger.Log("Reset Button Clicked");
            if (!strtCoreCls.EvaluateMandateParameters())    //to evaluate all the parameters are exist in memory or not
            {
                MessageBox.Show(
                "An unexpected error occurred. Please restart your application.\nIf the issue still persist, please contact exam administrator.",
                "Error",
                MessageBoxButtons.OK,
                MessageBoxIcon.Error
                );
                return;
            }

            if (exmStatus >= ExamStatus.started)
            {
                // only if modification where done
                strtCoreCls.DltProfile();   // since in RestoreSettings of constructor setting is reset's to original.             
            }
            //Reset the Mapfiles in AppData
            strtCoreCls.ResetMapFile();
            // Images are disposed and temp files deleted before the welcome layout returns.
            DltTempFilesNdDisponseImg();
            ControlOnReset();            
        }
        /// <summary>
        /// Also sets the in-memory status to welcome, so the next Start goes through
        /// ControlTillProfileModification again.
        /// </summary>
        private void ControlOnReset()
        {
            //The controls to be changed after Reset button is clicked
            strtCoreCls.SetAppPropToDefault();
            BtUpload.Enabled = true;
            BtStart.Enabled = false;
            BtStart.Text = "Start Exam";
            BtnReset.Enabled = false;
            BtnReset.Visible = false;
            lbl_Path.Text = " ";
            lbl_Path.Visible = false;
            exmStatus = ExamStatus.welcome; // if the user not uploaded the file exam status will not change
        }
        /// <summary>
        /// Shows the stored SessionId and hides Uninstall Instructions while a session exists.
        /// </summary>
        private void controlAfterUpload()//Enables or disables the controls after clicking on Upload button
        {
            lbl_Path.Visible = true;
            string SessionID = strtCoreCls.GetAppSettingpro("SessionId", false);
            lbl_Path.Text = "Session ID: " + SessionID;
            BtStart.Enabled = true;
            BtUpload.Enabled = false;
            UninstallInsBtn.Visible = false;
            UninstallInsBtn.Enabled = false;
        }
        #endregion
        #region SubmitActions
        private void Btn_Submit_Click(object sender, EventArgs e)
        {
            Logger.Log("Sumbit Button Clicked");
            this.label6.Visible = false;
            bool maxTimeReached = false;
            // Stops the timer and saves the time before processing, so submission records the
            // final elapsed seconds.
            Stoptimer1();
            ProcessOnSubmitBtn(maxTimeReached);

        }

        /// <summary>
        /// The steps run in order: forced validation of drawings not marked completed, response
        /// processing, save-as, then closing documents and setting buttons. Only after that is
        /// submitted saved and CurrQue set to "-1". No button has the text "-1", so
        /// SetActiveQNdRBtnClr later falls back to the first question.
        /// </summary>
        private void ProcessOnSubmitBtn(bool maxTimeReached)
        {
            strtCoreCls.ForcedValidation(maxTimeReached); // to performed a forced validation on the drawings that has not been uploaded as Completed.
            strtCoreCls.ProcessResponse();  // process the response json as drawing json
            strtCoreCls.AddSaveASCmd();      // adds files to upload , safe file for temp maintainence
            OnSubmitBtnControl();                    // control all the button events after timer
            int status = (int)ExamStatus.submitted;
            strtCoreCls.SetNdSaveAppSettingProp("ExamStatus", status.ToString(), false);
            strtCoreCls.SetNdSaveAppSettingProp("CurrQue", "-1", false);
        }

        /// <summary>
        /// Documents are closed first. Submit and Continue are disabled so submitted answers can't
        /// be reopened, and only Download stays active.
        /// </summary>
        private void OnSubmitBtnControl()
        {
            strtCoreCls.CloseAllDocuments();          
            Btn_Download.Enabled = true;
            Btn_Submit.Enabled = false;
            Btn_Continue.Enabled = false;
        }
        #endregion
        #region PopulateQuestions
        /// <summary>
        /// Fires for the button losing the check as well, which returns at once. For the newly
        /// checked button, CurrQue is saved before loading so a restart resumes here. If the
        /// question text comes back empty, the error is shown and the method returns without
        /// touching the text, images or colors.
        /// </summary>
        private void RadioButton_CheckedChanged(object sender, EventArgs e)//This changes the selected button everytime a radio button is clicked. Also loads the question into RTb_Ques
        {
            if (!(sender as RadioButton).Checked)
            {
                return;
            }
            RadioButton rbtn = sender as RadioButton;
            
            if (rbtn.Checked)
            {
                rbtn.Cursor = Cursors.WaitCursor;
                string[] imgPath = Array.Empty<string>();
                activeCheckedRBtn = rbtn;
                int qInd = int.Parse(rbtn.Text);
                Logger.Log($"Radio Button Checked for Question {qInd}");
                strtCoreCls.SetNdSaveAppSettingProp("CurrQue", qInd.ToString(), false);
                string text = strtCoreCls.LoadQuestionValue(qInd, out imgPath);
                if (string.IsNullOrEmpty(text))
                {
                    DialogResult DSresult = MessageBox.Show(strtCoreCls.LastErrorMsg, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    rbtn.Cursor = Cursors.Default;
                    if (DSresult == DialogResult.OK)
                    {
                        return;// passed ok
                    }
                }
                else
                {
                    RTb_Ques.Text = text;
                    RTb_Ques.SelectionStart = 0;
                    RTb_Ques.SelectionLength = 0;
                    RTb_Ques.Focus();
                    if (imgPath != null && imgPath.Length > 0)
                    {
                        ShowImages(imgPath.ToList());
                    }
                    else
                    {
                        picBox_ques.Visible = false;
                        tabControl_image.Visible = false;
                        lbl_img.Visible = false;
                        RTb_Ques.Dock = DockStyle.Fill;
                    }
                    //If participant selects the last question then the btn will say Save, Else it will say Save and Next.
                    if (rbtn == QuestionRBtn.FirstOrDefault(a => a.Checked && a.Text == QuestionRBtn.Length.ToString()))
                    {
                        // The last question is the checked button whose text equals the button
                        // count. Example: with 5 questions, button "5" shows "Save" and the
                        // save-only tooltip.
                        Btn_SaveNdNext.Text = "Save";
                        UpdateSaveNdNextBtnToolTip(true);
                    }
                    else
                    {
                        Btn_SaveNdNext.Text = "Save && Next";
                        UpdateSaveNdNextBtnToolTip(false);
                    }
                }               
                // Recolors the button from the status reported after the question was loaded.
                UpdateRBtnClr(rbtn);
                rbtn.Cursor = Cursors.Default;
            }
        }
       /// <summary>
       /// Enables or disables every question button together.
       /// </summary>
       private void UpdateAllRadioBtnStatus(bool status)
       {
            foreach (RadioButton btn in QuestionRBtn)
            {
                btn.Enabled = status;
            }
       }

        #endregion
        private void Btn_SaveNdNext_Click(object sender, EventArgs e)//Save button saves the currently selected document. 
        {
            //If the participant has selected the last question, then Save will save the question and wont move to next question.
            bool moveOnToNxtQuest = true;
            // The button text is the one-based question number, so question 3 has index 2.
            int index = int.Parse(activeCheckedRBtn.Text) - 1;
            Logger.Log($"SaveNdNext Button clicked for Question {index+1}");
            if (index < 0 && index > 3)
            {
              return;
            }

            // When CheckValidationStatus is false, saving and validation are skipped and the view
            // moves straight to the next question.
            if(strtCoreCls.CheckValidationStatus(index) ) 
            {
                strtCoreCls.MarkDocumentAsSaved(index);

                if (strtCoreCls.preValidate(-1))
                {
                    if (!strtCoreCls.ValidateQuestion(-1))    // validation
                    {
                        if(strtCoreCls.LastErrorMsg!=null)
                        {
                            // A failed validation that carries a message asks the user. On OK the
                            // drawing is reset and the view stays; on Cancel it moves on.
                            moveOnToNxtQuest = ProcessOnValidationError();
                        }
                    }
                }
                else
                {
                    // A prevalidation failure prints to the command line, clears the message and
                    // keeps the current question.
                    CommandMessage cmdMessage = App.GetCommandMessage();
                    moveOnToNxtQuest = false;
                    cmdMessage.PrintLine(strtCoreCls.LastErrorMsg);
                    strtCoreCls.LastErrorMsg = null;                      
                }
            }
            if(moveOnToNxtQuest) CheckNextRadioButton();
        }

        /// <summary>
        /// OK resets the current drawing without a second confirmation and returns false so the
        /// caller stays put. Cancel returns true. The error message is cleared either way.
        /// </summary>
        private bool ProcessOnValidationError() // returns 'true' if process was successful to be used in btn click then move on to next radio btn
        {
            bool processSuccessful = true;
            DialogResult rslt = MessageBox.Show("Changes you made may affect the validation results.\nTo ensure accuracy, the process needs to be reset.\n\nClick OK to \"Reset\" or Cancel to keep your current changes.", "Validation Error",
                                         MessageBoxButtons.OKCancel, MessageBoxIcon.Error);
            if (rslt == DialogResult.OK)
            {
                _skipResetConfirmation = true;
                BtnResetQuestion_Click(this.BtnResetQuestion, EventArgs.Empty);
                _skipResetConfirmation = false;
                processSuccessful = false;
            }
           strtCoreCls.LastErrorMsg = null;
            return processSuccessful;
        }

        /// <summary>
        /// Example with 5 questions: if index 2 is checked, question 3 is recolored, question 4 is
        /// checked and recolored, and the text stays "Save &amp;&amp; Next". If index 4 is checked,
        /// Save is disabled and the view stays on question 5. If nothing is checked, nothing
        /// happens.
        /// </summary>
        private void CheckNextRadioButton()
        {
            int nextIndex = -1;
            for (int i = 0; i < QuestionRBtn.Length; i++)
            {
                if (QuestionRBtn[i].Checked)
                {
                    UpdateRBtnClr(QuestionRBtn[i]); // needs to update the previous question so that the color will be changed

                    // Check if current is the last question
                    if (i == QuestionRBtn.Length - 1)
                    {
                        Btn_SaveNdNext.Enabled = false;
                        return; // Exit after find last button
                    }

                    nextIndex = i + 1;
                    Btn_SaveNdNext.Text = "Save && Next";
                    // When the combo box is showing, selection goes through it; its handler checks
                    // the button, which keeps the two in step.
                    if (questionComboBox != null && questionComboBox.Visible)
                    {
                        questionComboBox.SelectedIndex = nextIndex;
                    }
                    else
                    {
                        QuestionRBtn[nextIndex].Checked = true;
                    }
                    UpdateRBtnClr(QuestionRBtn[nextIndex]);
                    return; // Exit after finding and checking the next button
                }
            }
        }
        /// <summary>
        /// Collects the question radio buttons of the given parent, ordered by their text,
        /// and clears their tooltips.
        /// </summary>
        /// <param name="parent"></param>
        private void GetAllRadioButtons(Control parent)
        {
            QuestionRBtn = parent.Controls.OfType<RadioButton>().ToArray();
            QuestionRBtn = QuestionRBtn.OrderBy(rb => rb.Text).ToArray<RadioButton>();
            foreach (RadioButton question in QuestionRBtn)
            {
                this.toolTip_QuesBtns.SetToolTip(question, null);
            }
        }
        #region DownloadFiles
        private void Btn_Download_Click(object sender, EventArgs e)
        {
            Logger.Log("Download Button clicked");
            processOnDownload();
        }

        /// <summary>
        /// On success: images are disposed, temp files deleted, the zip's folder and name shown,
        /// and the restart and uninstall controls revealed. Then downloaded is saved, the
        /// properties are reset, and closing is allowed. On failure nothing changes, so Download
        /// can be pressed again.
        /// </summary>
        private void processOnDownload()
        {         
            string zipPath;
            if (strtCoreCls.DownloadResultZipFile(out zipPath))// this returns the zipfilepath from sessionID's map file
            {
                MessageBox.Show(
            "File downloaded successfully!\nUpload this file in Tangix TesterPro.",
            "Success",
             MessageBoxButtons.OK,
             MessageBoxIcon.Information);
                //File Downloaded succesfully
                DltTempFilesNdDisponseImg();
                Btn_Download.Enabled = false;
                int status = (int)ExamStatus.downloaded;
                ResultFilePathTextBox.Text = Path.GetDirectoryName(zipPath);
                ResultFileNameTextBox.Text = Path.GetFileName(zipPath);
                ResultLayout.Visible = true;
                Btn_restartExm.Visible = true;
                Layout_Uninstall_end.Visible = true;
                strtCoreCls.SetNdSaveAppSettingProp("ExamStatus", status.ToString(), false); //File Submission completed
                strtCoreCls.SetAppPropToDefault();
                EnableCloseBtnEvnt(true); // enables the close button for DS UI
            }
            else
            {
                MessageBox.Show(strtCoreCls.LastErrorMsg, "Download Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Returns the result of DeleteAllTempFiles, or false if any step throws.
        /// </summary>
        private bool DltTempFilesNdDisponseImg()
        {
            try
            {              
                // Images are disposed before DeleteAllTempFiles runs so their files are no longer
                // held open. The picture boxes drop them, because their images are the disposed
                // ones (Mono still paints a removed tab page's picture box).
                if (lstofImagesNdPth != null && lstofImagesNdPth.Count > 0)
                {
                    foreach (var item in lstofImagesNdPth)
                    {
                        item.Value.Dispose();
                    }
                    lstofImagesNdPth.Clear();
                }
                if (picBox_ques.Image != null)
                {
                    picBox_ques.Image = null;
                }
                // Each tab's picture boxes drop their images before the tabs themselves are
                // removed.
                foreach (TabPage tab in tabControl_image.TabPages) tab.Controls.OfType<PictureBox>().ToList().ForEach(pb => pb.Image = null);
                tabControl_image.TabPages.Clear();
                return strtCoreCls.DeleteAllTempFiles();
            }
            catch (Exception)
            {
                return false;
            }
           
        }
        #endregion
        /// <summary>
        /// Saves restart so a host restart offers Resume, then reloads the active question and
        /// shows the question view again. activeCheckedRBtn must be set.
        /// </summary>
        private void Btn_Continue_Click(object sender, EventArgs e)//Used to go back to the exam questions.
        {
            Logger.Log("Continue(Go Back to Exam) Button Clicked");           
            int status = (int)ExamStatus.restart;
            strtCoreCls.SetNdSaveAppSettingProp("ExamStatus", status.ToString(), false);
            InvokeRBtnEvent(activeCheckedRBtn);
            ControlOnStart(); // reset to default 
        }

        /// <summary>
        /// Revalidates open documents, then lists the zero-based indexes not marked completed.
        /// Example: [0, 2] prints as "1, 3". The yes/no answer is stored in userYesNoInp. On yes,
        /// each listed question is saved and then validated, and its button is recolored only if
        /// both prevalidation and validation pass.
        /// </summary>
        public void OnEndButtonClicked() //validated all the drawings that are saved as completed
        {
            Logger.Log("Summary Button Clicked");
            Logger.Log("--------- Vaidation check on summary ------------ ");
            strtCoreCls.RevalidateOpenDocuments();
            List<int> idxOfUnvRdQ = strtCoreCls.GetIdxOfNotValidatedQues();

            if (idxOfUnvRdQ.Count > 0)
            {
                CommandMessage cmdMessage = App.GetCommandMessage();
                bool result = false; // used to to store the response of the user input
                string listOfmodifiedQues = ("Following questions are modified and not marked as Completed: " + String.Join(", ", idxOfUnvRdQ.Select(q=> q+1))+".");
                cmdMessage.PrintLine(listOfmodifiedQues);
                string prompt = "Do you want to Save and mark them as Completed? Specify Yes or No ";
                cmdMessage.PromptForBool(prompt, "Yes", "No", true, out result);
                strtCoreCls.userYesNoInp = result;
                if (result) // user responded with yes
                {
                    foreach (var idx in idxOfUnvRdQ)
                    {
                        strtCoreCls.MarkDocumentAsSaved(idx);                      // save
                        if (strtCoreCls.preValidate(idx) && strtCoreCls.ValidateQuestion(idx))
                        { UpdateRBtnClr(QuestionRBtn[idx]); }                           // validate
                    }
                    Logger.Log("Modified Documents are validated on summary button");
                }
            }
        }

        private void ExamUC_Load(object sender, EventArgs e)
        {
            ControlOnLoad();
        }
        /// <summary>
        /// The designer places the panels at fixed coordinates, so they are docked here at load:
        /// the heading to the top and the three views to fill.
        /// </summary>
        private void ControlOnLoad()
        {
            this.Dock = DockStyle.Fill;
            panel1.Location = new System.Drawing.Point(4, 32);
            panel1.Dock = DockStyle.Top;            
            Panel_Start.Dock = DockStyle.Fill;   
            tblLayout_ques.Dock = DockStyle.Fill;
            panel_EndE.Dock = DockStyle.Fill;
        }       
        /// <summary>
        /// Rebuilds the doughnut from scratch on each call. Each status's enum integer value is
        /// used as an index into statusdetails, and an index beyond the list counts as zero. A zero
        /// count gets a blank label so no "0" appears on an empty slice. Palette None keeps the
        /// colors taken from statusColors.
        /// </summary>
        private void PIChart_Load()
        {
            this.chart1.Series[0].ChartType = Charting.SeriesChartType.Doughnut;            
            foreach (Charting.ChartArea area in chart1.ChartAreas)
            {
                area.BackColor = SystemColors.Control; 
            }
            this.chart1.Series[0].Points.Clear();
            var statusdetails = strtCoreCls.GetStatusdetails(exmStatus == ExamStatus.submitted);
            Font original = this.chart1.Font;
            Font larger = new Font(original.FontFamily, original.Size + 2, original.Style);


            foreach (var kv in statusColors)
            {
                int statusKey = (int)kv.Key;
                int value = statusKey < statusdetails.Count ? statusdetails[statusKey] : 0;

                Charting.DataPoint point = new Charting.DataPoint();
                point.SetValueXY(kv.Key.ToString(), value);
                point.Color = kv.Value;
                point.LegendText = kv.Key.ToString();
                point.Label = (value) > 0 ? (value).ToString() : " ";
                point.Font = larger;
                point.LabelForeColor = Color.White;
                this.chart1.Series[0].Points.Add(point);
                Logger.Log($"Number of questions {kv.Key.ToString()}: {value}");
            }
            this.chart1.Series[0].BorderWidth = 1;                       // border to the donut chart.
            this.chart1.Series[0].BorderColor = Color.Black;
            this.chart1.Legends["Legend1"].Docking = Charting.Docking.Left;             // Legend on left side of chart.
            this.chart1.Legends["Legend1"].Alignment = StringAlignment.Center;  // Legend is center aligned.
            this.chart1.Legends["Legend1"].BackColor = SystemColors.Control;
            this.chart1.Palette = Charting.ChartColorPalette.None;

        }

        private void UpdateRBtnClr(RadioButton rbtn)
        {
            // The button text is the one-based question number. The combo swatch gets the same
            // color as the button being recolored.
            int qIdx= int.Parse(rbtn.Text) - 1;
            var status = strtCoreCls.GetCurrentStatusOfQ(qIdx);
            if (statusColors.ContainsKey(status))
            {
                rbtn.BackColor = statusColors[status];
                rbtn.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                rbtn.ForeColor = status == ResponseStatus.Seen ? Color.Black : Color.White;

                if (quesColorLabel != null)
                {
                    quesColorLabel.BackColor = statusColors[status];
                }
            }
        }

        /// <summary>
        /// Draws a 3-pixel black border on the checked button, because its fill color only shows
        /// status.
        /// </summary>
        private void RBtn_ques_Paint(object sender, PaintEventArgs e) // paint's the checked radio button different color, for easy identification
        {
            RadioButton radioButton = sender as RadioButton;
            if (radioButton.Checked)
            {
                ControlPaint.DrawBorder(e.Graphics, radioButton.ClientRectangle,
                  Color.Black, 3, ButtonBorderStyle.Solid,  // left
                  Color.Black, 3, ButtonBorderStyle.Solid,  // top
                  Color.Black, 3, ButtonBorderStyle.Solid,  // right
                  Color.Black, 3, ButtonBorderStyle.Solid); // bottom
            }
        }
        /// <summary>
        /// Shared by picBox_ques and the picture boxes inside the image tabs. A box with no image
        /// does nothing; otherwise the image opens in a modal dialog.
        /// </summary>
        public void OpenImageDialog(object sender, EventArgs e) //To open the click image in a new form
        {
            PictureBox picBox = sender as PictureBox;
            if (picBox != null && picBox.Image != null)
            {
                Logger.Log("Image Dialog Opened");
                ImageDlg dlg = new ImageDlg(picBox.Image);
                dlg.ShowDialog();
            }
        }
        /// <summary>
        /// For an unsubmitted exam it reprocesses the question file and reloads the stored
        /// responses before building the UI. Started shows the question view and reloads the
        /// current question. Summary builds and colors the buttons but shows the end panel.
        /// Submitted or later shows the end panel with only Download enabled.
        /// </summary>
        private void SetControlsFromStartedStatus(ExamStatus exmStatus)
        {
            if (exmStatus < ExamStatus.submitted) // active document
            {               
                TillQProcessNdsetProfileNm();// sets the profile and copies the response file to cache
                strtCoreCls.GetResponseObjs();  // get the files in cache to process and update the UI
                if (exmStatus == ExamStatus.started)
                {
                    ControlOnStart();
                    UpdateRadioButtons(strtCoreCls.noOfQuestion); 
                    SetActiveQNdRBtnClr();
                    // activeCheckedRBtn comes from CurrQue via SetActiveQNdRBtnClr, or is the first
                    // question when none was chosen yet (restarted before the questions).
                    InvokeRBtnEvent(activeCheckedRBtn);                   
                }
                else if (exmStatus == ExamStatus.summary)
                {
                    UpdateRadioButtons(strtCoreCls.noOfQuestion);
                    SetActiveQNdRBtnClr();
                    ControlOnEnd();                    
                }
            }
            else
            {
                ControlOnEnd();  // if already submitted, control panel's to end
                Btn_Download.Enabled = true;
                Btn_Submit.Enabled = false;
                Btn_Continue.Enabled = false; // ensures already submitted , cannot be modified further.                
            }
        }
        /// <summary>
        /// Setting Checked to true on a button that is already checked raises no CheckedChanged, so
        /// in that case the handler is called directly to force the question to reload.
        /// </summary>
        private void InvokeRBtnEvent(RadioButton RBtn )
        {
            if (!RBtn.Checked)
            {
                RBtn.Checked = true;
            }
            else
            {
                RadioButton_CheckedChanged(RBtn, EventArgs.Empty);
            }
        }       
        /// <summary>
        /// Recolors every button, attaches the document events, then picks the button matching the
        /// stored CurrQue. Example: "4" picks button 4, while "-1" or any unmatched value picks the
        /// first. Returns early when there are no buttons.
        /// </summary>
        private void SetActiveQNdRBtnClr()
        {
            if (QuestionRBtn.Length == 0) return;                    // not required
            foreach (RadioButton rbtn in QuestionRBtn)
            {
                UpdateRBtnClr(rbtn);
            }
            AttachExamSpecificEvents();
            string QueID = strtCoreCls.GetAppSettingpro("CurrQue",false);
            activeCheckedRBtn = QuestionRBtn[0];
            foreach (RadioButton rbtn in QuestionRBtn)
            {
                if (rbtn.Text == QueID)
                {
                    activeCheckedRBtn = rbtn;
                    break;
                }
            }
        }

        /// <summary>
        /// Lets the host close every exam document.
        /// </summary>
        public void CloseAllExamDocs()
        {
            strtCoreCls.CloseAllDocuments();
        }

        private void lbl_timer_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// The tooltip is built on hover so it always shows the current status. Example: "Status:
        /// Seen" and then "Category: block" on a second line.
        /// </summary>
        private void RBtn_MouseHover(object sender, EventArgs e)
        {
            RadioButton rbtn = sender as RadioButton;
            int qIdx = int.Parse(rbtn.Text) - 1;
            var status = strtCoreCls.GetCurrentStatusOfQ(qIdx);
            var category = strtCoreCls.GetCategory(qIdx);
            string status_Nd_CategoryTooltip = "Status: "+status.ToString() +"\nCategory: "+category;
            this.toolTip_QuesBtns.SetToolTip(rbtn, status_Nd_CategoryTooltip);
        }

        private void QuestionComboBox_MouseHover(object sender, EventArgs e)
        {
            // -1 means no item is selected; then no tooltip is set.
            int selectedIndex = questionComboBox.SelectedIndex;
            if (questionComboBox != null && selectedIndex != -1)
            {
                var status = strtCoreCls.GetCurrentStatusOfQ(selectedIndex);
                var category = strtCoreCls.GetCategory(selectedIndex);
                string status_Nd_CategoryTooltip = "Status: " + status.ToString() + "\nCategory: " + category;
                this.toolTip_QuesComboBox.SetToolTip(questionComboBox, status_Nd_CategoryTooltip);
            }
        }

        /// <summary>
        /// Cancel keeps the drawing unchanged. After a reset the button is recolored and Save is
        /// disabled until UpdateSaveAndNextButtonState or LoadQuestionByNumber enables it again.
        /// </summary>
        private void BtnResetQuestion_Click(object sender, EventArgs e)
        {
			if (!_skipResetConfirmation)
			{
				DialogResult result = MessageBox.Show(
					"Are you sure you want to reset?\nThis action may remove your current progress on the drawing.",
					"Confirm Reset",
					MessageBoxButtons.OKCancel,
					MessageBoxIcon.Exclamation
				);

				if (result != DialogResult.OK)
					return;
			}

            Logger.Log("Question Reset ");
            strtCoreCls.ResetResponse();
            UpdateRBtnClr(activeCheckedRBtn);
            Btn_SaveNdNext.Enabled = false;
        }

        /// <summary>
        /// Method to update the number of radio buttons based on input parameters desiredCount
        /// </summary>
        /// <param name="desiredCount"></param>
        private void UpdateRadioButtons(int desiredCount)
        {
            // The table's cell (0,0) holds flowLayoutPanel1. Clearing it removes the old buttons
            // and any combo box or swatch; ResizeExistingButtons then decides which of them to
            // show.
            FlowLayoutPanel flowPanel = tblLayout_DynamicQues.GetControlFromPosition(0, 0) as FlowLayoutPanel;
            if (flowPanel == null)
                return;

            flowPanel.Controls.Clear();
            QuestionRBtn = new RadioButton[desiredCount];

            for (int i = 0; i < desiredCount; i++)
            {
                RadioButton btn = CreateStyledRadioButton(i);
                btn.Margin = new Padding(5);
                flowPanel.Controls.Add(btn);
                QuestionRBtn[i] = btn;
            }
            ResizeExistingButtons();
        }

        /// <summary>
        /// Method to instantiate radio buttons to as per question count, with mouse hover event handlers attached.
        /// </summary>
        /// <param name="index">zero based index</param>
        /// <returns></returns>
        private RadioButton CreateStyledRadioButton(int index)
        {
            // Button appearance makes each radio button look like a toggle. New buttons are red on
            // white until UpdateRBtnClr applies a status color. Example: index 2 gets the text "3"
            // and the name QuesRBtn_3.
            RadioButton btn = new RadioButton
            {
                Text = (index + 1).ToString(),
                BackColor = Color.Red,
                ForeColor = Color.White,
                FlatStyle = FlatStyle.Popup,
                Appearance = Appearance.Button,
                Size = new Size(35, 31),
                Name = $"QuesRBtn_{index + 1}",
                TextAlign = System.Drawing.ContentAlignment.MiddleCenter
            };
            btn.CheckedChanged += new EventHandler(this.RadioButton_CheckedChanged);
            btn.MouseHover += RBtn_MouseHover;
            btn.Paint += RBtn_ques_Paint;

            return btn;
        }
        /// <summary>
        /// Shows the buttons and hides the combo box first, so a panel that has grown can return to
        /// buttons. Example: a width of 654 with 45-pixel cells gives 14 columns. 20 questions then
        /// need 2 rows, or 82 pixels, which is more than 53, so the combo box is used. 10 questions
        /// fit in one row of 41 pixels.
        /// </summary>
        private void ResizeExistingButtons()
        {
            FlowLayoutPanel flowPanel = tblLayout_DynamicQues.GetControlFromPosition(0, 0) as FlowLayoutPanel;
            if (flowPanel == null || QuestionRBtn == null)
                return;

            Size btnSize = new Size(35, 31);
            int spacing = 10;

            int availableWidth = flowPanel.ClientSize.Width;
            int availableHeight = flowPanel.ClientSize.Height;
            Size currentSize = btnSize;
            bool resized = false;

            if (questionComboBox != null) questionComboBox.Visible = false;
            if (quesColorLabel != null) quesColorLabel.Visible = false;
            foreach (var item in QuestionRBtn)
            {
                if (item != null)
                {
                    item.Visible = true;
                }
            }
            // Check whether the buttons fit, otherwise fall back to a combo box
            while (!resized)
            {
                int columns = Math.Max(1, availableWidth / (currentSize.Width + spacing));
                int rows = (int)Math.Ceiling((double)QuestionRBtn.Length / columns);
                int requiredHeight = rows * (currentSize.Height + spacing);

                if (requiredHeight <= availableHeight)
                {
                    resized = true;                   
                    break;
                }
                else
                {
                    ShowComboBoxFallback(flowPanel);
                    return;
                }
            }

            foreach (var item in QuestionRBtn)
            {
                if (item != null)
                {
                    item.Size = currentSize;
                }
            }                        
        }

        /// <summary>
        /// Hides the buttons. The combo box and its handlers are created only once, so the handlers
        /// are attached once. Both controls are added back to the panel because UpdateRadioButtons
        /// clears it. Setting SelectedIndex checks the matching button through
        /// QuestionComboBox_SelectedIndexChanged. With no active button that means question 1,
        /// whose question then loads.
        /// </summary>
        private void ShowComboBoxFallback(FlowLayoutPanel flowPanel)
        {
           
            if (QuestionRBtn == null)
                return;

            foreach (var item in QuestionRBtn)
            {
                if (item != null)
                {
                    item.Visible = false;
                }
            }

            // Create ComboBox once; later fallbacks reuse it, as the colour label below
            if (questionComboBox == null)
            {
                questionComboBox = new ComboBox
                {
                    DropDownStyle = ComboBoxStyle.DropDownList,
                    Height = 30,
                    Name = "cmbQuestions"
                };

                this.toolTip_QuesComboBox.SetToolTip(questionComboBox, null); // to prvent repeated attaching of the event handler
                questionComboBox.SelectedIndexChanged += QuestionComboBox_SelectedIndexChanged;
                questionComboBox.MouseHover += QuestionComboBox_MouseHover;
            }
            
            flowPanel.Controls.Add(questionComboBox);

            // Populate items
            {
                questionComboBox.Items.Clear();
                for (int i = 0; i < QuestionRBtn.Length; i++)
                {
                    questionComboBox.Items.Add($"Question {i + 1}");
                }
            }
            // Set layout
            questionComboBox.Width = flowPanel.ClientSize.Width-50;
            questionComboBox.Location = new Point(5, 5);
            questionComboBox.Margin = new Padding(5);
            questionComboBox.Visible = true;
            if (quesColorLabel == null)
            {
                quesColorLabel = new Label
                {
                    Text = string.Empty,
                    BackColor = statusColors[ResponseStatus.Unseen],
                    Width = 30,
                    Height = 25,
                    BorderStyle = BorderStyle.FixedSingle,
                    Name = "ColorLabel",
                    Anchor = AnchorStyles.Bottom
                };               
            }
            
            quesColorLabel.Margin = new Padding(5);
            flowPanel.Controls.Add(quesColorLabel);
            quesColorLabel.Visible = true;
            ResponseStatus status = ResponseStatus.Unseen;
            // Sync with currently checked radio button
            if (activeCheckedRBtn != null)
            {
                int idx;
                if (int.TryParse(activeCheckedRBtn.Text, out idx))
                {
                    int selectIndex = idx - 1;
                    if (selectIndex >= 0 && selectIndex < questionComboBox.Items.Count)
                    {
                        questionComboBox.SelectedIndex = selectIndex;
                        status = strtCoreCls.GetCurrentStatusOfQ(selectIndex );
                    }
                }
            }
            else if (questionComboBox.Items.Count > 0)
            {
                questionComboBox.SelectedIndex = 0; // default to first
                status = strtCoreCls.GetCurrentStatusOfQ(0);
            }
            quesColorLabel.BackColor = statusColors[status];
        }
        /// <summary>
        /// Maps the combo box to a button, so every question load still goes through
        /// RadioButton_CheckedChanged.
        /// </summary>
        private void QuestionComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (questionComboBox == null || QuestionRBtn == null) return;

            int selectedIndex = questionComboBox.SelectedIndex;
            if (selectedIndex >= 0 && selectedIndex < QuestionRBtn.Length)
            {
                if (QuestionRBtn[selectedIndex] != null)
                    QuestionRBtn[selectedIndex].Checked = true;
            }
        }

        /// <summary>
        /// Re-runs the fit check on every resize, switching between buttons and the combo box as
        /// space allows.
        /// </summary>
        private void flowLayoutPanel1_SizeChanged(object sender, EventArgs e)
        {
            ResizeExistingButtons();           
        }

        /// <summary>
        /// Images are loaded once per path and then taken from the cache. One image goes into
        /// picBox_ques. Two or more get one tab each, named Img1, Img2 and so on. An empty or null
        /// list hides both viewers. If every path is empty, no images are collected and the tab
        /// branch runs with no tabs.
        /// </summary>
        private void ShowImages(List<string> supportingImgPaths)
        {
            if (supportingImgPaths != null && supportingImgPaths.Count > 0)
            {
                List<System.Drawing.Image> bitImages = new List<System.Drawing.Image>();
                foreach (string path in supportingImgPaths)
                {
                    if (!string.IsNullOrEmpty(path))
                    {
                        System.Drawing.Image img;
                        if (!lstofImagesNdPth.TryGetValue(path, out img))  // Support images were not stored earlier in dictionary.
                        {
                            img = System.Drawing.Image.FromFile(path);
                            lstofImagesNdPth[path] = img;
                        }
                        bitImages.Add(img);
                    }
                }

                if (bitImages.Count == 1)
                {
                    picBox_ques.Visible = true;
                    tabControl_image.Visible = false;
                    lbl_img.Visible = false;
                    picBox_ques.SizeMode = PictureBoxSizeMode.Zoom;
                    picBox_ques.Image = bitImages[0];
                    this.toolTip_picBox.SetToolTip(picBox_ques, "Click to enlarge");
                }
                else
                {
                    picBox_ques.Visible = false;
                    tabControl_image.Visible = true;
                    lbl_img.Visible = true;
                    lbl_img.Text = string.Empty;
                    tabControl_image.TabPages.Clear();

                    for (int i = 0; i < bitImages.Count; i++)
                    {
                        var img = bitImages[i];
                        // The tab is created with the file name, then its text is replaced with
                        // the number. Example: the third image's tab reads "Img3".
                        var tab = new TabPage(Path.GetFileName(supportingImgPaths[i]));
                        tab.Text = "Img"+(i + 1).ToString();

                        PictureBox pb = new PictureBox
                        {
                            Dock = DockStyle.Fill,
                            SizeMode = PictureBoxSizeMode.Zoom,
                            Image = img
                        };
                        pb.Click += this.OpenImageDialog;
                        this.toolTip_picBox.SetToolTip(pb, "Click to enlarge");
                        tab.Controls.Add(pb);
                        // A control has one parent, so each Add moves lbl_img out of the previous
                        // tab; it ends up in the last tab.
                        tab.Controls.Add(lbl_img); // adds the label at the bottom of the tab page
                        tabControl_image.TabPages.Add(tab);
                    }
                }
            }
            else
            {
                picBox_ques.Visible = false;
                tabControl_image.Visible = false;
            }
        }
        /// <summary>
        /// Runs on every Start click. It docks both viewers to fill and hides them until ShowImages
        /// picks one.
        /// </summary>
        private void InitializeImageViewer()
        {
            picBox_ques.Dock = DockStyle.Fill;
            picBox_ques.SizeMode = PictureBoxSizeMode.Zoom;

            tabControl_image.Alignment = TabAlignment.Left;         // numbering the tab control
            tabControl_image.SizeMode = TabSizeMode.Normal;
            tabControl_image.Dock = DockStyle.Fill;

            picBox_ques.Visible = false;
            tabControl_image.Visible = false;
            lbl_img.Visible = false;
        }

        private void tabControl_image_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Shows the selected tab's text, for example "Img2", or empty when no tab is selected.
            lbl_img.Text = (tabControl_image.SelectedTab != null ) ? tabControl_image.SelectedTab.Text : string.Empty;
        }

        private void CopyBtn_Click(object sender, EventArgs e)
		{
			// Copies only the folder path; the file name has its own box.
			Clipboard.SetText(ResultFilePathTextBox.Text);
		}

        private void UninstallInsBtn_Click(object sender, EventArgs e)
        {
            // The button reads "Uninstall Instructions" in exam mode and "Back To Exam" in
            // uninstall mode, so the text decides which way to switch.
            if (UninstallInsBtn.Text.Contains("Uninstall"))
            {
                SetToExamInstruction(false);
            }
            else { SetToExamInstruction(true); }
        }

        /// <summary>
        /// Looks up the stored uninstall command by display name. The msiexec install switch right
        /// after the executable is rewritten to uninstall. Example: "MsiExec.exe /I{...}" becomes
        /// "MsiExec.exe /x{...}". The command runs through a hidden cmd /C without waiting. No
        /// command found, or any exception, is reported in a message box.
        /// </summary>
        private void Btn_Uninstall_Click(object sender, EventArgs e)
        {
            try
            {
                string appDisplayName = "DraftSight Exam";
                string uninstallCommand = strtCoreCls.FindUninstallString(appDisplayName);

                if (!string.IsNullOrEmpty(uninstallCommand))
                {

                    // Modify /I to /X if it exists
                    uninstallCommand = Regex.Replace(
                        uninstallCommand,
                        @"(?<=msiexec\.exe\s+)/i\b",
                        "/x",
                        RegexOptions.IgnoreCase
                    );

                    Process.Start(new ProcessStartInfo
                    {
                        FileName = "cmd.exe",
                        Arguments = $"/C {uninstallCommand}",
                        UseShellExecute = false,
                        CreateNoWindow = true
                    });

                }
                else
                {
                    MessageBox.Show("Uninstall command not found for this application.");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error while uninstalling: " + ex.Message);
            }
        }

        /// <summary>
        /// Starts the running executable again with /p followed by the quoted ExamFolderName, then
        /// exits this instance. Example: a folder "ExamA" gives the arguments /p "ExamA".
        /// </summary>
        private void btn_restart_Click(object sender, EventArgs e)// this will restart the application
        {
            // Get current process path
            Process currentProcess = Process.GetCurrentProcess();
            string profileName = strtCoreCls.GetAppSettingpro("ExamFolderName", false);
            string exePath = currentProcess.MainModule?.FileName;
            string launchArgs = $"/p \"{profileName}\"";
            // Start new instance
            Process.Start(new ProcessStartInfo
            {
                FileName = exePath,             // path to running executable
                Arguments = launchArgs,      // command-line args
                UseShellExecute = true,
                WorkingDirectory = Path.GetDirectoryName(exePath) // set working dir if needed
            });

            // Exit current instance
            App.ExitApplication();


        }
    }
}
