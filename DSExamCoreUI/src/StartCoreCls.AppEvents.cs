/*
 * Subscribes and unsubscribes this class's handlers on the host application's document, save,
 * command and option events as matched pairs, and ties an opened exam drawing to the current
 * question. DetachAppEvents removes each handler that AttachAppEvents added, and it drops the
 * profile file watcher only when one exists. AddOrUpdateDocument also subscribes the drawing's own
 * modify event, so the question's data and button state follow that drawing.
 */
using System.IO;
using dsi = DraftSight.Interop.dsAutomation;

namespace DSExamCoreUI
{
    public partial class StartCoreCls
    {
        /// <summary>
        /// Joins the handlers of this class to the application's events, and watches the exam
        /// profile's profile.xml once that profile has been imported.
        /// </summary>
        private void AttachAppEvents()
        {
            dsApp.ActiveDocumentChangeNotify += OnActiveDocumentChanged;
            dsApp.FileSavePreNotify += OnFileSavePreHook;
            dsApp.FileSavePostNotify += OnFileSavePostHook;
            dsApp.CommandPreNotify += CommandPreNotify;
            dsApp.CommandPostNotify += CommandPostNotify;
            dsApp.ApplicationOptionBoolChangeNotify += OnAppOptionBoolChanged;
            dsApp.ApplicationOptionDoubleChangeNotify += OnAppOptionDoubleChanged;
            dsApp.ApplicationOptionInt16ChangeNotify += OnAppOptionInt16Changed;
            dsApp.ApplicationOptionInt32ChangeNotify += OnAppOptionInt32Changed;
            dsApp.ApplicationOptionStringChangeNotify += OnAppOptionStringChanged;

            // The profile.xml path is built from the ExamFolderName setting, and the watcher is
            // attached only when that file already exists. If the file is absent, no watcher is
            // attached here.
            string examProfilePath = GetProfilePathFromAppData(GetAppSettingpro("ExamFolderName", false));
            if (File.Exists(examProfilePath))
            {
                AttachFileWatcherEvent(examProfilePath);
            }
        }

        private void DetachAppEvents()
        {
            // Each removal mirrors a subscription in AttachAppEvents. A handler left joined would
            // keep being called by the host after detaching.
            dsApp.ActiveDocumentChangeNotify -= OnActiveDocumentChanged;
            dsApp.FileSavePreNotify -= OnFileSavePreHook;
            dsApp.FileSavePostNotify -= OnFileSavePostHook;
            dsApp.CommandPreNotify -= CommandPreNotify;
            dsApp.CommandPostNotify -= CommandPostNotify;
            dsApp.ApplicationOptionBoolChangeNotify -= OnAppOptionBoolChanged;
            dsApp.ApplicationOptionDoubleChangeNotify -= OnAppOptionDoubleChanged;
            dsApp.ApplicationOptionInt16ChangeNotify -= OnAppOptionInt16Changed;
            dsApp.ApplicationOptionInt32ChangeNotify -= OnAppOptionInt32Changed;
            dsApp.ApplicationOptionStringChangeNotify -= OnAppOptionStringChanged;

            if (watcher != null)
            {
                DetachFileWatcher();
            }
        }

        /// <summary>
        /// Records the opened drawing on the current question and follows its dirty state. An
        /// unseen question becomes Seen once its drawing is open.
        /// </summary>
        private void AddOrUpdateDocument(dsi.Document document, string inputPath, int quesNo)
        {
            // The question's QuesDocData is created once and then reused, so opening the
            // question's drawing again overwrites its fields in place rather than replacing the
            // object.
            if (currentQuestion.QuesDocDataObj == null)
            {
                currentQuestion.QuesDocDataObj = new QuesDocData();
            }
            QuesDocData quesDocData = currentQuestion.QuesDocDataObj;
            quesDocData.Document = document;
            // DocPath is read back from the opened document, while InputDocPath keeps the path the
            // caller passed in, so the two are stored separately and may differ.
            quesDocData.DocPath = document.GetPathName();
            quesDocData.Name = Path.GetFileName(quesDocData.DocPath);
            quesDocData.QuesNo = quesNo;
            quesDocData.InputDocPath = inputPath;
            document.ModifyNotify += OnDocumentModified; // the Save & Next button follows the drawing's dirty state

            // Only an Unseen status is moved to Seen. Any other status is left unchanged when the
            // drawing is opened again.
            if (currentQuestion.splitJsonObj.Response.ResStatus == ResponseStatus.Unseen)
            {
                SetResponseStatus(currentQuestion, ResponseStatus.Seen);
            }
        }
    }
}
