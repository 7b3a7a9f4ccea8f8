// Stand-in for the CAD host: an open drawing, kept as a HostDrawing read from and written to its text file.
using System;
using System.Globalization;
using System.IO;
using DraftSight.Interop.dsAutomation;

namespace DraftSightHost
{
    public class HostDocument : Document
    {
        private readonly HostApplication app;
        private HostDrawing drawing;
        private bool dirty;

        public HostDocument(HostApplication app, string path, HostDrawing drawing)
        {
            this.app = app;
            PathName = path;
            Drawing = drawing;
        }

        public string PathName { get; private set; }

        public event ModifyNotifyHandler ModifyNotify;

        public HostDrawing Drawing
        {
            get => drawing;
            private set
            {
                if (drawing != null) drawing.Changed -= MarkDirty;
                drawing = value;
                drawing.Changed += MarkDirty;
            }
        }

        /// <summary>
        /// The user's edit of the drawing text: parsed first, so a bad text throws and keeps the old
        /// drawing. The drawing takes the new content in place, so its model and managers handed out
        /// before (as the add-in keeps them) see the edit.
        /// </summary>
        public void Edit(string text)
        {
            drawing.TakeOver(HostDrawing.Parse(text));
            MarkDirty();
        }

        private void MarkDirty()
        {
            dirty = true;
            app.OnDocumentsChanged();
            ModifyNotify?.Invoke(true);
        }

        public void Activate() => app.Activate(this);
        public bool IsActive() => app.ActiveDocument == this;
        public bool IsDirty() => dirty;
        public string GetPathName() => PathName;

        public dsDocumentSaveError_e Save() => Write(PathName);

        public void SaveAs2(string fileName, dsDocumentSaveAsOption_e saveAsOption, bool overwrite, out dsDocumentSaveError_e error)
        {
            string path = Path.GetFullPath(fileName);
            // The save-as option is not used: the drawing is always written as this stub's text,
            // whereas in DraftSight the option chooses the file format and version that is
            // written.
            error = !overwrite && File.Exists(path) && path != PathName ? dsDocumentSaveError_e.dsDocumentSave_GenericError : Write(path);
            if (error == dsDocumentSaveError_e.dsDocumentSave_Succeeded && path != PathName)
            {
                PathName = path;
                app.OnDocumentsChanged();
            }
        }

        private dsDocumentSaveError_e Write(string path)
        {
            try { File.WriteAllText(path, drawing.ToText()); }
            catch (DirectoryNotFoundException) { return dsDocumentSaveError_e.dsDocumentSave_InvalidPathName; }
            catch (UnauthorizedAccessException) { return dsDocumentSaveError_e.dsDocumentSave_ReadOnlyError; }
            catch (IOException) { return dsDocumentSaveError_e.dsDocumentSave_FileLockError; }
            dirty = false;
            app.OnDocumentsChanged();
            ModifyNotify?.Invoke(false);
            return dsDocumentSaveError_e.dsDocumentSave_Succeeded;
        }

        public Model GetModel() => drawing.Model;
        public object[] GetSheets2() => drawing.GetSheets();
        public LayerManager GetLayerManager() => drawing.LayerManager;
        public SelectionManager GetSelectionManager() => drawing.SelectionManager;
        public DimensionStyleManager GetDimensionStyleManager() => drawing.DimensionStyleManager;
        public CustomCoordinateSystemManager GetCustomCoordinateSystemManager() => drawing.CustomCoordinateSystemManager;
        public BlockDefinition GetBlockDefinition(string name) => drawing.GetBlockDefinition(name);
        public object GetBlockDefinitions() => drawing.GetBlockDefinitions();
        public object[] GetExternalReferences() => drawing.GetExternalReferences();

        // Command options: the drawing's values by enum member name; a missing one is NoVariable.
        private string[] Option(Enum option, out dsGetCommandOptionResult_e result)
        {
            bool found = drawing.CommandOptions.TryGetValue(option.ToString(), out string text);
            result = found ? dsGetCommandOptionResult_e.dsGetCommandOptionResult_Success : dsGetCommandOptionResult_e.dsGetCommandOptionResult_NoVariable;
            return found ? text.Split(',') : null;
        }

        private static double Num(string[] parts, int i) => parts == null ? 0 : double.Parse(parts[i], CultureInfo.InvariantCulture);

        public void GetCommandOptionBool(dsCommandOptionBool_e option, out bool value, out dsGetCommandOptionResult_e result)
        {
            string[] p = Option(option, out result);
            value = p != null && (p[0].Trim() == "1" || p[0].Trim().Equals("true", StringComparison.OrdinalIgnoreCase));
        }

        public void GetCommandOptionDouble(dsCommandOptionDouble_e option, out double value, out dsGetCommandOptionResult_e result) => value = Num(Option(option, out result), 0);
        public void GetCommandOptionInt8(dsCommandOptionInt8_e option, out int value, out dsGetCommandOptionResult_e result) => value = (int)Num(Option(option, out result), 0);
        public void GetCommandOptionInt16(dsCommandOptionInt16_e option, out int value, out dsGetCommandOptionResult_e result) => value = (int)Num(Option(option, out result), 0);
        public void GetCommandOptionInt32(dsCommandOptionInt32_e option, out int value, out dsGetCommandOptionResult_e result) => value = (int)Num(Option(option, out result), 0);

        public void GetCommandOptionPoint2D(dsCommandOptionPoint2d_e option, out double x, out double y, out dsGetCommandOptionResult_e result)
        {
            string[] p = Option(option, out result);
            x = Num(p, 0);
            y = Num(p, 1);
        }

        public void GetCommandOptionPoint3D(dsCommandOptionPoint3d_e option, out double x, out double y, out double z, out dsGetCommandOptionResult_e result)
        {
            string[] p = Option(option, out result);
            x = Num(p, 0);
            y = Num(p, 1);
            z = Num(p, 2);
        }

        public void GetCommandOptionString(dsCommandOptionString_e option, out string value, out dsGetCommandOptionResult_e result)
        {
            if (option == dsCommandOptionString_e.dsCommandOptionString_GetActComp)
            {
                value = IsActive() ? app.EditComponent : "";
                result = dsGetCommandOptionResult_e.dsGetCommandOptionResult_Success;
                return;
            }
            bool found = drawing.CommandOptions.TryGetValue(option.ToString(), out value);
            result = found ? dsGetCommandOptionResult_e.dsGetCommandOptionResult_Success : dsGetCommandOptionResult_e.dsGetCommandOptionResult_NoVariable;
            if (!found) value = "";
        }
    }
}
