// Stand-in for the CAD host: its window, with the add-in's pane, the open drawings as text, the File menu,
// the Options editor, the block edit and edit component modes, and the command line.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DraftSight.Interop.dsAutomation;

namespace DraftSightHost
{
    public class MainForm : Form
    {
        private readonly HostApplication app;
        private readonly Dictionary<string, Action> commands;
        private readonly SplitContainer split = new SplitContainer { Dock = DockStyle.Fill, FixedPanel = FixedPanel.Panel1 };
        private readonly ListBox drawings = new ListBox { Dock = DockStyle.Top, Height = 90, IntegralHeight = false, FormattingEnabled = true };
        private readonly TextBox drawingText = new TextBox { Dock = DockStyle.Fill, Multiline = true, ScrollBars = ScrollBars.Both, WordWrap = false, Font = new Font(FontFamily.GenericMonospace, 9) };
        private readonly TextBox output = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical };
        private readonly TextBox input = new TextBox { Dock = DockStyle.Fill };
        private readonly Button yes = new Button { Text = "Yes", Dock = DockStyle.Right, Enabled = false };
        private readonly Button no = new Button { Text = "No", Dock = DockStyle.Right, Enabled = false };
        private readonly ToolStripMenuItem fileMenu = new ToolStripMenuItem("&File");
        private readonly ToolStripMenuItem blockEdit = new ToolStripMenuItem("&Block edit");
        private readonly ToolStripMenuItem editComponent = new ToolStripMenuItem("&Edit component");
        private readonly ToolStripMenuItem panes = new ToolStripMenuItem("&Panes") { Checked = true };
        private HostDocument shownDoc;
        private bool refreshing;

        public MainForm(HostApplication app)
        {
            this.app = app;
            app.Form = this;
            Text = "DraftSight Host";
            Size = new Size(1280, 800);
            commands = new Dictionary<string, Action>(StringComparer.OrdinalIgnoreCase)
            {
                ["OPEN"] = OpenDrawing, ["SAVE"] = () => Save(false), ["SAVEAS"] = () => Save(true), ["CLOSE"] = CloseDrawing, ["QUIT"] = Close,
                ["OPTIONS"] = ShowOptions,
                ["BLOCKEDIT"] = () => SetBlockEdit(true), ["BLOCKCLOSE"] = () => SetBlockEdit(false),
                ["EDITCOMPONENT"] = () => SetEditComponent(true), ["CLOSECOMPONENT"] = () => SetEditComponent(false),
            };

            var menu = new MenuStrip();
            var tools = new ToolStripMenuItem("&Tools");
            tools.DropDownItems.Add("&Options...", null, (s, e) => Run("OPTIONS"));
            tools.DropDownItems.Add(blockEdit);
            tools.DropDownItems.Add(editComponent);
            blockEdit.Click += (s, e) => Run(app.BlockEdit ? "BLOCKCLOSE" : "BLOCKEDIT");
            editComponent.Click += (s, e) => Run(app.EditComponent != "" ? "CLOSECOMPONENT" : "EDITCOMPONENT");
            var view = new ToolStripMenuItem("&View");
            view.DropDownItems.Add(panes);
            panes.Click += (s, e) => ShowPanes(!panes.Checked);
            menu.Items.AddRange(new ToolStripItem[] { fileMenu, tools, view });
            BuildFileMenu();
            app.Workspace.Menu.Changed += BuildFileMenu;

            split.Panel2.Controls.Add(drawingText);
            split.Panel2.Controls.Add(drawings);
            drawings.SelectedIndexChanged += (s, e) => { if (!refreshing && drawings.SelectedItem is HostDocument d) d.Activate(); };
            drawings.Format += (s, e) => { var d = (HostDocument)e.ListItem; e.Value = Path.GetFileName(d.PathName) + (d.IsDirty() ? " *" : ""); };
            drawingText.Leave += (s, e) => ApplyEdit();

            var inputRow = new Panel { Dock = DockStyle.Bottom, Height = 26 };
            inputRow.Controls.AddRange(new Control[] { input, yes, no, new Label { Text = "Command:", Dock = DockStyle.Left, Width = 70, TextAlign = ContentAlignment.MiddleLeft } });
            var commandLine = new Panel { Dock = DockStyle.Bottom, Height = 130 };
            commandLine.Controls.AddRange(new Control[] { output, inputRow });
            input.KeyDown += OnInputKey;
            yes.Click += (s, e) => app.CommandMessage.Answer(true);
            no.Click += (s, e) => app.CommandMessage.Answer(false);
            app.CommandMessage.Printed += line => output.AppendText(line + Environment.NewLine);
            app.CommandMessage.Prompting += on => { yes.Enabled = no.Enabled = on; if (on) input.Focus(); };

            Controls.AddRange(new Control[] { split, commandLine, menu });
            MainMenuStrip = menu;
            Load += (s, e) => split.SplitterDistance = 480;
            app.DocumentsChanged += RefreshDocuments;
            RefreshDocuments();
        }

        /// <summary>Puts an add-in's control in a pane on the left of the window.</summary>
        public HostDockingPane AddPane(string title, Control control)
        {
            var pane = new HostDockingPane(title, control);
            pane.Closed += () => ShowPanes(false);
            split.Panel1.Controls.Add(pane);
            return pane;
        }

        private void ShowPanes(bool show)
        {
            split.Panel1Collapsed = !show;
            panes.Checked = show;
        }

        /// <summary>Runs a user command: the pending text edit first, then the command between its notifications.</summary>
        public void Run(string name)
        {
            ApplyEdit();
            app.RunCommand(name.ToUpperInvariant(), commands[name]);
        }

        private void BuildFileMenu()
        {
            var ids = new Dictionary<string, string> { ["ID_OPEN"] = "OPEN", ["ID_SAVE"] = "SAVE", ["ID_SAVEAS"] = "SAVEAS", ["ID_CLOSE"] = "CLOSE", ["ID_EXIT"] = "QUIT" };
            fileMenu.DropDownItems.Clear();
            foreach (HostRibbonSystemMenuItem item in app.Workspace.Menu.Items)
            {
                var menuItem = new ToolStripMenuItem(item.Label) { Enabled = ids.ContainsKey(item.GetID()) };
                if (menuItem.Enabled) menuItem.Click += (s, e) => Run(ids[item.GetID()]);
                fileMenu.DropDownItems.Add(menuItem);
            }
        }

        private void RefreshDocuments()
        {
            refreshing = true;
            drawings.Items.Clear();
            drawings.Items.AddRange(app.Documents.Cast<object>().ToArray());
            drawings.SelectedItem = app.ActiveDocument;
            refreshing = false;
            HostDocument doc = app.ActiveDocument;
            if (doc != shownDoc || !drawingText.Modified)
            {
                shownDoc = doc;
                drawingText.Text = doc?.Drawing.ToText() ?? "";
                drawingText.Modified = false;
            }
            drawingText.ReadOnly = doc == null;
            blockEdit.Checked = app.BlockEdit;
            editComponent.Checked = app.EditComponent != "";
            string mode = app.BlockEdit ? " [Block edit]" : app.EditComponent != "" ? $" [Edit component {app.EditComponent}]" : "";
            Text = "DraftSight Host - " + (doc == null ? "no drawing" : doc.PathName) + mode;
        }

        /// <summary>Re-parses the edited drawing text; a bad text is reported and the old drawing stays.</summary>
        private void ApplyEdit()
        {
            if (shownDoc == null || !drawingText.Modified) return;
            try
            {
                shownDoc.Edit(drawingText.Text);
                drawingText.Modified = false;
            }
            catch (FormatException e)
            {
                app.CommandMessage.PrintLine("Drawing not changed: " + e.Message);
            }
        }

        private void OnInputKey(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Enter) return;
            e.SuppressKeyPress = true;
            string text = input.Text.Trim();
            input.Clear();
            if (app.CommandMessage.IsPrompting) app.CommandMessage.Answer(text);
            else if (text == "") return;
            else if (commands.ContainsKey(text)) { app.CommandMessage.PrintLine(": " + text.ToUpperInvariant()); Run(text); }
            else app.CommandMessage.PrintLine($"Unknown command \"{text}\". Commands: {string.Join(", ", commands.Keys)}");
        }

        private HostDocument ActiveOrSay()
        {
            if (app.ActiveDocument == null) app.CommandMessage.PrintLine("No drawing is open.");
            return app.ActiveDocument;
        }

        private void OpenDrawing()
        {
            using (var dialog = new OpenFileDialog { Title = "Open drawing" })
                if (dialog.ShowDialog(this) == DialogResult.OK) app.OpenDocument2(dialog.FileName, dsDocumentOpenOption_e.dsDocumentOpen_Default, dsEncoding_e.dsEncoding_Default);
        }

        private void Save(bool asNewFile)
        {
            HostDocument doc = ActiveOrSay();
            if (doc == null) return;
            string fileName = doc.PathName;
            if (asNewFile)
            {
                using (var dialog = new SaveFileDialog { Title = "Save drawing as", FileName = fileName })
                {
                    if (dialog.ShowDialog(this) != DialogResult.OK) return;
                    fileName = dialog.FileName;
                }
            }
            dsDocumentSaveError_e error = app.SaveFromMenu(doc, fileName);
            app.CommandMessage.PrintLine(error == dsDocumentSaveError_e.dsDocumentSave_Succeeded ? "Saved " + doc.PathName : $"Not saved ({error}): {fileName}");
        }

        private void CloseDrawing()
        {
            HostDocument doc = ActiveOrSay();
            if (doc == null) return;
            DialogResult answer = doc.IsDirty() ? MessageBox.Show(this, "Save changes to " + Path.GetFileName(doc.PathName) + "?", Text, MessageBoxButtons.YesNoCancel) : DialogResult.No;
            if (answer == DialogResult.Yes && app.SaveFromMenu(doc, doc.PathName) != dsDocumentSaveError_e.dsDocumentSave_Succeeded) return;
            if (answer != DialogResult.Cancel) app.CloseDocument(doc.PathName, false);
        }

        private void SetBlockEdit(bool on)
        {
            if (on && ActiveOrSay() == null) return;
            app.BlockEdit = on;
            RefreshDocuments();
        }

        /// <summary>Edit component mode works on the active drawing's first block definition.</summary>
        private void SetEditComponent(bool on)
        {
            HostDocument doc = on ? ActiveOrSay() : null;
            if (on && doc == null) return;
            app.EditComponent = on ? (doc.Drawing.GetBlockDefinitions() as object[])?.OfType<BlockDefinition>().FirstOrDefault()?.GetName() ?? "Component" : "";
            RefreshDocuments();
        }

        /// <summary>The Options editor: the active profile's settings; each changed value is written to profile.xml at once.</summary>
        private void ShowOptions()
        {
            var grid = new DataGridView { Dock = DockStyle.Fill, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill, RowHeadersVisible = false };
            grid.Columns.Add("name", "Setting");
            grid.Columns.Add("value", "Value");
            foreach (var setting in app.Profiles.ReadSettings())
                grid.Rows[grid.Rows.Add(setting.Key, setting.Value)].Cells[0].ReadOnly = true;
            grid.CellValueChanged += (s, e) =>
            {
                if (e.RowIndex < 0) return;
                string name = grid.Rows[e.RowIndex].Cells[0].Value as string, value = grid.Rows[e.RowIndex].Cells[1].Value as string ?? "";
                if (string.IsNullOrWhiteSpace(name)) return;
                app.Profiles.WriteSetting(e.RowIndex, name.Trim(), value);
                grid.Rows[e.RowIndex].Cells[0].ReadOnly = true;
                app.RaiseOptionChanged(name.Trim());
            };
            using (var dialog = new Form { Text = "Options - profile " + app.Profiles.GetActiveProfile(), Size = new Size(520, 480), StartPosition = FormStartPosition.CenterParent })
            {
                var close = new Button { Text = "Close", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
                dialog.Controls.AddRange(new Control[] { grid, close });
                dialog.AcceptButton = close;
                dialog.ShowDialog(this);
            }
        }
    }
}
