// Stand-in for the CAD host's automation interop assembly (DraftSight.Interop.dsAutomation).
// The real one can't be had here: this holds only the interfaces, enum members and event
// delegates that this project calls, written from those calls. The objects behind the
// interfaces belong to the host; stubs/DraftSightHost implements them.
namespace DraftSight.Interop.dsAutomation
{
    using System;

    /// <summary>
    /// The enum file of the project marks each enum with the real interop library's
    /// TypeIdentifier. This assembly is no type-equivalence partner of that library, so this plain
    /// attribute takes the name within the namespace; the compiler then treats the enums as the
    /// ordinary types of this assembly.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class TypeIdentifierAttribute : Attribute
    {
        /// <summary>
        /// Both arguments are dropped here. System.Runtime.InteropServices.TypeIdentifierAttribute
        /// keeps them in its Scope and Identifier properties.
        /// </summary>
        public TypeIdentifierAttribute(string scope, string identifier) { }
    }

    public delegate void ActiveDocumentChangeHandler();
    public delegate void FileSavePreHandler(string fileName, dsDocumentSaveAsOption_e saveAsOption);
    public delegate void FileSavePostHandler(string fileName);
    public delegate void CommandNotifyHandler(string command, Document document);
    public delegate void ApplicationOptionBoolChangeHandler(dsApplicationOptionBool_e option);
    public delegate void ApplicationOptionDoubleChangeHandler(dsApplicationOptionDouble_e option);
    public delegate void ApplicationOptionInt16ChangeHandler(dsApplicationOptionInt16_e option);
    public delegate void ApplicationOptionInt32ChangeHandler(dsApplicationOptionInt32_e option);
    public delegate void ApplicationOptionStringChangeHandler(dsApplicationOptionString_e option);
    public delegate void ModifyNotifyHandler(bool isDirty);

    /// <summary>
    /// What the host calls on the class of an add-in it loads: Connect with its application
    /// object and the add-in's id when it starts, Disconnect when it closes.
    /// </summary>
    public interface IAddIn
    {
        bool Connect(Application application, int addInId);
        bool Disconnect();
    }

    /// <summary>A pane of the host window that holds an add-in's WinForms control.</summary>
    public interface DockingPane
    {
        bool CloseButtonEnabled { get; set; }
    }

    public interface Application
    {
        event ActiveDocumentChangeHandler ActiveDocumentChangeNotify;
        event FileSavePreHandler FileSavePreNotify;
        event FileSavePostHandler FileSavePostNotify;
        event CommandNotifyHandler CommandPreNotify;
        event CommandNotifyHandler CommandPostNotify;
        event ApplicationOptionBoolChangeHandler ApplicationOptionBoolChangeNotify;
        event ApplicationOptionDoubleChangeHandler ApplicationOptionDoubleChangeNotify;
        event ApplicationOptionInt16ChangeHandler ApplicationOptionInt16ChangeNotify;
        event ApplicationOptionInt32ChangeHandler ApplicationOptionInt32ChangeNotify;
        event ApplicationOptionStringChangeHandler ApplicationOptionStringChangeNotify;

        void CloseDocument(string fileName, bool saveChanges);
        DockingPane CreateDockingPane(string title, object control);
        void ExitApplication();
        Document GetActiveDocument();
        Workspace GetActiveWorkspace();
        ApplicationOptions GetApplicationOptions();
        CommandMessage GetCommandMessage();
        object GetDocuments(); // object[] of Document
        EntityHelper GetEntityHelper();
        MathUtility GetMathUtility();
        PrintManager GetPrintManager();
        ProfileManager GetProfileManager();
        SystemFiles GetSystemFiles();
        string GetVersion();
        bool IsBlockEdit { get; }
        Document OpenDocument2(string fileName, dsDocumentOpenOption_e option, dsEncoding_e encoding);
    }

    public interface ApplicationOptions
    {
        void GetApplicationOptionBool(dsApplicationOptionBool_e option, out bool value);
        void GetApplicationOptionDouble(dsApplicationOptionDouble_e option, out double value);
        void GetApplicationOptionInt16(dsApplicationOptionInt16_e option, out int value);
        void GetApplicationOptionInt32(dsApplicationOptionInt32_e option, out int value);
        void GetApplicationOptionString(dsApplicationOptionString_e option, out string value);
    }

    public interface AttributeDefinition
    {
        string Name { get; }
        string Value { get; } // the default value
    }

    public interface AttributeInstance
    {
        string GetName();
        string Value { get; }
    }

    public interface BlockDefinition
    {
        object[] GetAttributeDefinitions(); // AttributeDefinition items
        object[] GetBlockInstances(); // BlockInstance items
        void GetEntities(out object entityTypes, out object entities); // dsObjectType_e[], object[]
        string GetName();
    }

    public interface BlockInstance : IBlockInstance
    {
    }

    public interface Circle
    {
        void GetCenter(out double x, out double y, out double z);
        double Radius { get; }
    }

    public interface CircleArc : ICircleArc
    {
    }

    public interface Color
    {
        int GetColorIndex();
        dsNamedColor_e GetNamedColor();
        bool IsNamedColor();
    }

    public interface CommandMessage
    {
        dsError_e GetLastError();
        void PrintLine(string message);
        void PromptForBool(string prompt, string trueKeyword, string falseKeyword, bool defaultValue, out bool value);
    }

    public interface CustomCoordinateSystem
    {
        void GetOrigin(out double x, out double y, out double z);
        void GetXAxisDirection(out double x, out double y, out double z);
    }

    public interface CustomCoordinateSystemManager
    {
        CustomCoordinateSystem GetActiveCustomCoordinateSystem();
    }

    public interface CustomData
    {
        void Empty();
        int GetDataCount();
        void GetDataType(int index, out dsCustomDataType_e type);
        void GetStringData(int index, out string data);
        void InsertStringData(int index, int code, string data);
    }

    /// <summary>A dimension style hands out the same option groups as a dimension's own data.</summary>
    public interface DimensionStyle : DimensionStyleUserData
    {
    }

    public interface DimensionStyleAngularDimensionOptions
    {
        dsArcLengthSymbols_e ArcLengthSymbols { get; }
        dsDimensionStyleAngleFormat_e Format { get; }
        bool HideLeadingZeroes { get; }
        bool HideTrailingZeroes { get; }
        dsUnitPrecision_e Precision { get; }
    }

    public interface DimensionStyleArrowsOptions
    {
        void GetEndArrow(out dsDimensionArrowType_e type, out string blockName);
        void GetLeaderArrow(out dsDimensionArrowType_e type, out string blockName);
        void GetStartArrow(out dsDimensionArrowType_e type, out string blockName);
    }

    public interface DimensionStyleFitOptions
    {
        dsDimensionFitDimensionText_e FitDimensionText { get; }
        dsDimensionFitGeometry_e FitGeometry { get; }
        void GetDimensionScale(out dsDimensionScale_e type, out double factor);
        bool HideArrows { get; }
        bool SpecifyTextPlacement { get; }
    }

    public interface DimensionStyleLineOptions
    {
        Color DimensionLineColor { get; }
        double DimensionLineDistancePastStartArrow { get; }
        dsLineWeight_e DimensionLineLineWeight { get; }
        double DimensionLineOffset { get; }
        string DimensionLineStyle { get; }
        string ExtensionLine1Style { get; }
        string ExtensionLine2Style { get; }
        Color ExtensionLineColor { get; }
        double ExtensionLineDistancePastDimensionLines { get; }
        dsLineWeight_e ExtensionLineLineWeight { get; }
        double ExtensionLineOffset { get; }
        bool HideDimensionLine1 { get; }
        bool HideDimensionLine2 { get; }
        bool HideExtensionLine1 { get; }
        bool HideExtensionLine2 { get; }
    }

    public interface DimensionStyleLinearDimensionOptions
    {
        dsLinearDimensionFormat_e Format { get; }
        bool HideLeadingZeroes { get; }
        bool HideTrailingZeroes { get; }
        bool HideZeroesIf0Feet { get; }
        bool HideZeroesIf0Inches { get; }
        double MeasurementScaleFactor { get; }
        dsUnitPrecision_e Precision { get; }
        string Prefix { get; }
        double RoundToTheNearest { get; }
        string Suffix { get; }
        bool ZeroesDisplayFollowSheetDimensions { get; }
    }

    public interface DimensionStyleManager
    {
        DimensionStyle GetActiveDimensionStyle();
    }

    public interface DimensionStyleRadialDiameterDimensionOptions
    {
        void GetCenterMarkDisplay(out dsDimensionCenterMarkDisplay_e display, out double size);
        double RadiusDimensionJogAngle { get; }
    }

    public interface DimensionStyleTextOptions
    {
        dsDimensionTextAlignment_e Alignment { get; }
        Color Color { get; }
        Color FillColor { get; }
        double FractionalScale { get; }
        bool FrameDimensionText { get; }
        double Height { get; }
        dsDimensionTextHorizontalPosition_e HorizontalPosition { get; }
        double OffsetFromDimensionLines { get; }
        string Style { get; } // text style name
        dsDimensionTextVerticalPosition_e VerticalPosition { get; }
    }

    /// <summary>The option values one dimension carries: its overrides over its style.</summary>
    public interface DimensionStyleUserData
    {
        DimensionStyleAngularDimensionOptions GetDimensionStyleAngularDimensionOptions();
        DimensionStyleArrowsOptions GetDimensionStyleArrowsOptions();
        DimensionStyleFitOptions GetDimensionStyleFitOptions();
        DimensionStyleLineOptions GetDimensionStyleLineOptions();
        DimensionStyleLinearDimensionOptions GetDimensionStyleLinearDimensionOptions();
        DimensionStyleRadialDiameterDimensionOptions GetDimensionStyleRadialDiameterDimensionOptions();
        DimensionStyleTextOptions GetDimensionStyleTextOptions();
    }

    public interface Document
    {
        /// <summary>The drawing became dirty (a change) or clean again (saved).</summary>
        event ModifyNotifyHandler ModifyNotify;
        void Activate();
        BlockDefinition GetBlockDefinition(string name);
        object GetBlockDefinitions(); // object[] of BlockDefinition
        void GetCommandOptionBool(dsCommandOptionBool_e option, out bool value, out dsGetCommandOptionResult_e result);
        void GetCommandOptionDouble(dsCommandOptionDouble_e option, out double value, out dsGetCommandOptionResult_e result);
        void GetCommandOptionInt8(dsCommandOptionInt8_e option, out int value, out dsGetCommandOptionResult_e result);
        void GetCommandOptionInt16(dsCommandOptionInt16_e option, out int value, out dsGetCommandOptionResult_e result);
        void GetCommandOptionInt32(dsCommandOptionInt32_e option, out int value, out dsGetCommandOptionResult_e result);
        void GetCommandOptionPoint2D(dsCommandOptionPoint2d_e option, out double x, out double y, out dsGetCommandOptionResult_e result);
        void GetCommandOptionPoint3D(dsCommandOptionPoint3d_e option, out double x, out double y, out double z, out dsGetCommandOptionResult_e result);
        void GetCommandOptionString(dsCommandOptionString_e option, out string value, out dsGetCommandOptionResult_e result);
        CustomCoordinateSystemManager GetCustomCoordinateSystemManager();
        DimensionStyleManager GetDimensionStyleManager();
        object[] GetExternalReferences(); // ExternalReference items
        LayerManager GetLayerManager();
        Model GetModel();
        string GetPathName();
        SelectionManager GetSelectionManager();
        object[] GetSheets2(); // Sheet items
        bool IsActive();
        bool IsDirty();
        dsDocumentSaveError_e Save();
        void SaveAs2(string fileName, dsDocumentSaveAsOption_e saveAsOption, bool overwrite, out dsDocumentSaveError_e error);
    }

    public interface DrawingSupportFiles
    {
        string PrintSettingsPath { get; }
    }

    public interface EntityHelper
    {
        CustomData GetCustomData(object entity, string applicationName);
    }

    public interface ExternalReference
    {
        object GetBlockDefinition(); // a BlockDefinition
        string Name { get; }
        string PathName { get; }
        dsExternalReferenceType_e ReferenceType { get; }
    }

    public interface GeneralDimension
    {
        DimensionStyleUserData GetDimensionStyleUserData();
    }

    public interface Hatch
    {
        HatchPattern GetHatchPattern();
    }

    public interface HatchPattern
    {
        // The code discards the second, third and fifth values, so their types are not known from it.
        void GetHatchOrSolidData(out string patternName, out object value2, out object value3, out dsHatchPatternType_e patternType, out object value5);
    }

    public interface IBlockInstance
    {
        object[] GetAttributeInstances(); // AttributeInstance items
        void GetPosition(out double x, out double y, out double z); // insertion point
    }

    public interface ICircleArc
    {
        double EndAngle { get; }
        void EvaluateAtDistance(double distance, out double x, out double y, out double z, out double parameter, out object firstDerivative, out object secondDerivative);
        void GetCenter(out double x, out double y, out double z);
        double GetLength();
        double Radius { get; }
        double StartAngle { get; }
    }

    public interface IPoint
    {
        void GetPosition(out double x, out double y, out double z);
    }

    public interface Layer
    {
        Color Color { get; }
        bool Frozen { get; }
        string LineStyle { get; }
        dsLineWeight_e LineWeight { get; }
        bool Locked { get; }
        string Name { get; }
        bool Shown { get; }
    }

    public interface LayerManager
    {
        Layer GetLayer(string name);
        object[] GetLayers(); // Layer items
    }

    public interface Line
    {
        void GetFirstPoint(out double x, out double y, out double z);
        void GetSecondPoint(out double x, out double y, out double z);
        string Handle { get; }
        string Layer { get; }
        double LineScale { get; }
        string LineStyle { get; }
        dsLineWeight_e LineWeight { get; }
        MathLine MathLine { get; }
    }

    public interface MathLine
    {
        MathPoint EndPoint { get; }
        void GetDirection(out MathVector direction);
        MathPoint IntersectWithLinearObject(MathLine other);
        MathPoint StartPoint { get; }
    }

    public interface MathPoint
    {
        void GetPosition(out double x, out double y, out double z);
    }

    public interface MathUtility
    {
        MathLine CreateLine(double x1, double y1, double z1, double x2, double y2, double z2, dsMathLineType_e type);
        MathPoint CreatePoint(double x, double y, double z);
        MathVector CreateVector(double x, double y, double z);
    }

    public interface MathVector
    {
        void GetCoordinates(out double x, out double y, out double z);
    }

    public interface Model
    {
        CustomData GetCustomData(string applicationName);
        SketchManager GetSketchManager();
        bool IsActive();
        void SetCustomData(string applicationName, CustomData data);
    }

    public interface Note
    {
        double BackgroundBorderOffsetFactor { get; }
        Color BackgroundFillColor { get; }
        dsMTextBackgroundMask_e BackgroundMask { get; }
        Color Color { get; }
        dsNoteDirection_e Direction { get; }
        bool Erased { get; }
        void GetPosition(out double x, out double y, out double z);
        string Handle { get; }
        int Justify { get; } // only read as an int; the code names no enum for it
        string Layer { get; }
        double LineScale { get; }
        double LineSpaceDistance { get; }
        double LineSpaceFactor { get; }
        dsNoteLineSpacingStyle_e LineSpacingStyle { get; }
        string LineStyle { get; }
        dsLineWeight_e LineWeight { get; }
        string PrintStyle { get; }
        double Rotation { get; }
        string Text { get; }
        double TextHeight { get; }
        string TextStyle { get; }
        bool UseDrawingBackgroundColor { get; }
        bool Visible { get; }
        double Width { get; }
    }

    public interface OrdinateDimension
    {
        GeneralDimension GetGeneralDimension();
        void GetFeaturePoint(out double x, out double y, out double z);
    }

    public interface Point : IPoint
    {
    }

    public interface PolyLine
    {
        double GetLength();
        void GetVertexCoordinate(int index, out double x, out double y);
        int GetVerticesCount();
        string Handle { get; }
        double LineScale { get; }
        string LineStyle { get; }
        dsLineWeight_e LineWeight { get; }
    }

    public interface PrintManager
    {
    }

    public interface ProfileManager
    {
        bool ExportProfile(string profileName, string filePath);
        string GetActiveProfile();
        bool ImportProfile(string profileName, string filePath, string description, bool importPathInfo);
        void RemoveProfile(string profileName);
        bool SetActiveProfile(string profileName);
    }

    public interface RibbonSystemMenu
    {
        object GetRibbonSystemMenuItems(); // object[] of RibbonSystemMenuItem
        void InsertRibbonSystemMenuItem(string apiUid, dsRibbonItemType_e itemType, int position, string label, string id);
    }

    public interface RibbonSystemMenuItem
    {
        string GetApiID();
        string GetID();
        void Remove();
    }

    public interface RotatedDimension
    {
        GeneralDimension GetGeneralDimension();
    }

    public interface SelectionFilter
    {
        bool Active { get; set; }
        void AddEntityType(dsObjectType_e type);
        void Clear();
    }

    public interface SelectionManager
    {
        void ClearSelections(dsSelectionSetType_e setType);
        object[] GetSelectedObjects(dsSelectionSetType_e setType, out object types); // types: dsObjectType_e[]
        SelectionFilter GetSelectionFilter();
        bool SelectByWindow(MathPoint corner1, MathPoint corner2, bool flag); // the code always passes true
    }

    public interface Sheet
    {
        SketchManager GetSketchManager();
        bool IsActive();
    }

    public interface SketchManager
    {
        // layerNames is a string[] or a single layer name; types is a dsObjectType_e[] and
        // entities an object[], parallel.
        void GetEntities(SelectionFilter filter, object layerNames, out object types, out object entities);
    }

    public interface SystemFiles
    {
        string GetUserDataPath();
        object[] SupportPaths { get; }
    }

    public interface Table
    {
        dsTableCellAlignment_e GetAlignment(dsTableCellType_e cellType);
    }

    public interface TextStyleManager
    {
    }

    public interface Workspace
    {
        RibbonSystemMenu GetRibbonSystemMenu();
    }

    public enum dsApplicationOptionBool_e
    {
        dsApplicationOptionBool_ShowLineWeight
    }

    public enum dsApplicationOptionDouble_e
    {
    }

    public enum dsApplicationOptionInt16_e
    {
    }

    public enum dsApplicationOptionInt32_e
    {
    }

    public enum dsApplicationOptionString_e
    {
    }

    public enum dsArcLengthSymbols_e
    {
        dsArcLengthSymbols_BeforeDimText
    }

    public enum dsCommandOptionBool_e
    {
    }

    public enum dsCommandOptionDouble_e
    {
    }

    public enum dsCommandOptionInt8_e
    {
    }

    public enum dsCommandOptionInt16_e
    {
        dsCommandOptionInt16_PointDisplayMode
    }

    public enum dsCommandOptionInt32_e
    {
    }

    public enum dsCommandOptionPoint2d_e
    {
    }

    public enum dsCommandOptionPoint3d_e
    {
    }

    public enum dsCommandOptionString_e
    {
        dsCommandOptionString_GetActComp
    }

    public enum dsCustomDataType_e
    {
        dsCustomDataType_String
    }

    public enum dsDimensionArrowType_e
    {
        dsDimensionArrowType_ClosedFilled,
        dsDimensionArrowType_Dot
    }

    public enum dsDimensionCenterMarkDisplay_e
    {
    }

    public enum dsDimensionFitDimensionText_e
    {
        dsDimensionFitDimensionText_NextToDimensionLine
    }

    public enum dsDimensionFitGeometry_e
    {
    }

    public enum dsDimensionScale_e
    {
    }

    public enum dsDimensionStyleAngleFormat_e
    {
    }

    public enum dsError_e
    {
        dsError_None
    }

    public enum dsMTextBackgroundMask_e
    {
    }
}
