// Stand-in for the CAD host: the application object an add-in gets, with its documents, events and services.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DraftSight.Interop.dsAutomation;

namespace DraftSightHost
{
    public class HostApplication : DraftSight.Interop.dsAutomation.Application
    {
        private readonly List<HostDocument> documents = new List<HostDocument>();
        private HostDocument active;

        public HostApplication()
        {
            Profiles = new HostProfileManager(UserData.Path);
        }

        public MainForm Form { get; set; }
        public HostProfileManager Profiles { get; }
        public HostCommandMessage CommandMessage { get; } = new HostCommandMessage();
        public HostWorkspace Workspace { get; } = new HostWorkspace();
        public IReadOnlyList<HostDocument> Documents => documents;
        public HostDocument ActiveDocument => active;
        public bool BlockEdit { get; set; }
        public string EditComponent { get; set; } = ""; // the component in edit-component mode, "" outside it

        /// <summary>Raised for the window whenever the list of documents, the active one or a dirty flag changes.</summary>
        public event Action DocumentsChanged;

        public event ActiveDocumentChangeHandler ActiveDocumentChangeNotify;
        public event FileSavePreHandler FileSavePreNotify;
        public event FileSavePostHandler FileSavePostNotify;
        public event CommandNotifyHandler CommandPreNotify;
        public event CommandNotifyHandler CommandPostNotify;
        public event ApplicationOptionBoolChangeHandler ApplicationOptionBoolChangeNotify;
        public event ApplicationOptionDoubleChangeHandler ApplicationOptionDoubleChangeNotify;
        public event ApplicationOptionInt16ChangeHandler ApplicationOptionInt16ChangeNotify;
        public event ApplicationOptionInt32ChangeHandler ApplicationOptionInt32ChangeNotify;
        public event ApplicationOptionStringChangeHandler ApplicationOptionStringChangeNotify;

        /// <summary>
        /// The open option and the encoding are not used here: the file is read as this stub's own
        /// drawing text, whereas DraftSight opens DWG and DXF drawing files.
        /// </summary>
        public Document OpenDocument2(string fileName, dsDocumentOpenOption_e option, dsEncoding_e encoding)
        {
            string path = Path.GetFullPath(fileName);
            HostDocument doc = documents.FirstOrDefault(d => d.PathName == path);
            if (doc == null)
            {
                HostDrawing drawing;
                try { drawing = HostDrawing.Parse(File.ReadAllText(path)); }
                catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is FormatException)
                {
                    CommandMessage.PrintLine($"Cannot open {path}: {e.Message}");
                    return null;
                }
                doc = new HostDocument(this, path, drawing);
                documents.Add(doc);
            }
            Activate(doc);
            return doc;
        }

        public void CloseDocument(string fileName, bool saveChanges)
        {
            string path = Path.GetFullPath(fileName);
            HostDocument doc = documents.FirstOrDefault(d => d.PathName == path);
            if (doc == null) return;
            if (saveChanges && doc.IsDirty()) doc.Save();
            documents.Remove(doc);
            SetActive(doc == active ? documents.LastOrDefault() : active);
        }

        internal void Activate(HostDocument doc)
        {
            if (doc == active) OnDocumentsChanged();
            else SetActive(doc);
        }

        private void SetActive(HostDocument doc)
        {
            if (doc != active) EditComponent = "";
            active = doc;
            ActiveDocumentChangeNotify?.Invoke();
            OnDocumentsChanged();
        }

        internal void OnDocumentsChanged() => DocumentsChanged?.Invoke();

        public Document GetActiveDocument() => active;
        public object GetDocuments() => documents.Cast<object>().ToArray();
        public bool IsBlockEdit => BlockEdit;
        /// <summary>
        /// Without a Version entry in the app settings, this stub reports a fixed version string,
        /// whereas DraftSight reports the version of the running application.
        /// </summary>
        public string GetVersion() => ConfigurationManager.AppSettings["Version"] ?? "24.0.0";

        public void ExitApplication() => Form?.Close();

        public DockingPane CreateDockingPane(string title, object control) => Form.AddPane(title, (Control)control);

        public EntityHelper GetEntityHelper() => new HostEntityHelper();
        public MathUtility GetMathUtility() => new HostMathUtility();
        public CommandMessage GetCommandMessage() => CommandMessage;
        public ProfileManager GetProfileManager() => Profiles;
        public ApplicationOptions GetApplicationOptions() => new HostApplicationOptions(Profiles);
        public SystemFiles GetSystemFiles() => new HostSystemFiles(UserData.Path);
        public PrintManager GetPrintManager() => new HostPrintManager();
        public Workspace GetActiveWorkspace() => Workspace;

        /// <summary>Runs a user command of the window between its pre and post notifications.</summary>
        public void RunCommand(string name, Action command)
        {
            CommandMessage.LastError = dsError_e.dsError_None;
            CommandPreNotify?.Invoke(name, active);
            try { command(); }
            finally { CommandPostNotify?.Invoke(name, active); }
        }

        /// <summary>A save from the File menu: the only save that raises the save notifications.</summary>
        public dsDocumentSaveError_e SaveFromMenu(HostDocument doc, string fileName)
        {
            var option = dsDocumentSaveAsOption_e.dsDocumentSaveAs_Default;
            FileSavePreNotify?.Invoke(fileName, option);
            dsDocumentSaveError_e error;
            if (fileName == doc.PathName) error = doc.Save();
            else doc.SaveAs2(fileName, option, true, out error);
            if (error == dsDocumentSaveError_e.dsDocumentSave_Succeeded) FileSavePostNotify?.Invoke(fileName);
            return error;
        }

        /// <summary>Tells the add-ins that an option changed: the event of the option enum that has a member of that name.</summary>
        public void RaiseOptionChanged(string name)
        {
            if (Enum.TryParse(name, out dsApplicationOptionBool_e b) && Enum.IsDefined(typeof(dsApplicationOptionBool_e), b)) ApplicationOptionBoolChangeNotify?.Invoke(b);
            else if (Enum.TryParse(name, out dsApplicationOptionDouble_e d) && Enum.IsDefined(typeof(dsApplicationOptionDouble_e), d)) ApplicationOptionDoubleChangeNotify?.Invoke(d);
            else if (Enum.TryParse(name, out dsApplicationOptionInt16_e i16) && Enum.IsDefined(typeof(dsApplicationOptionInt16_e), i16)) ApplicationOptionInt16ChangeNotify?.Invoke(i16);
            else if (Enum.TryParse(name, out dsApplicationOptionInt32_e i32) && Enum.IsDefined(typeof(dsApplicationOptionInt32_e), i32)) ApplicationOptionInt32ChangeNotify?.Invoke(i32);
            else if (Enum.TryParse(name, out dsApplicationOptionString_e s) && Enum.IsDefined(typeof(dsApplicationOptionString_e), s)) ApplicationOptionStringChangeNotify?.Invoke(s);
        }
    }

    public class HostDockingPane : Panel, DockingPane
    {
        private readonly Button close = new Button { Text = "×", Dock = DockStyle.Right, Width = 24, FlatStyle = FlatStyle.Flat };

        public HostDockingPane(string title, Control content)
        {
            var bar = new Panel { Dock = DockStyle.Top, Height = 24, BackColor = SystemColors.ActiveCaption };
            bar.Controls.Add(new Label { Text = title, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft, ForeColor = SystemColors.ActiveCaptionText });
            bar.Controls.Add(close);
            close.Click += (s, e) => Closed?.Invoke();
            content.Dock = DockStyle.Fill;
            Controls.Add(content);
            Controls.Add(bar);
            Dock = DockStyle.Fill;
        }

        /// <summary>The user closed the pane with its close button.</summary>
        public event Action Closed;

        public Control Content => Controls[0];

        public bool CloseButtonEnabled
        {
            get => close.Enabled;
            set => close.Enabled = value;
        }
    }

    /// <summary>
    /// An empty class: this stub offers none of the printing members of DraftSight's print manager.
    /// </summary>
    public class HostPrintManager : PrintManager
    {
    }
}
