/*
 * Declares DraftSight automation enumerations as local interop types for code that talks to the
 * DraftSight COM API. Every enum carries TypeIdentifier with the same scope GUID plus its own full
 * name, which lets the runtime treat it as equivalent to the same-named type in other assemblies
 * that use that scope, so values pass to and from the COM objects as plain integers. Members
 * without an initializer take the previous value plus one, starting at 0. Each member's position
 * therefore fixes the integer exchanged, and inserting, removing or reordering members changes
 * what the other side receives.
 */
namespace DraftSight.Interop.dsAutomation
{
    using global::System;
    using global::System.Runtime.InteropServices;

    /// <summary>
    /// Starts at 0, so dsDimensionTextAlignment_UseISOStandard is also the value of an unset field
    /// of this type; AlignHorizontally is 1 and AlignWithDimensionLines is 2.
    /// </summary>
    [TypeIdentifier("92993D0B-2709-42F5-BA1B-9C224D757856", "DraftSight.Interop.dsAutomation.dsDimensionTextAlignment_e")]
    [Guid("6244A3F0-9C53-4882-8643-AD63FFD05214")]
    public enum dsDimensionTextAlignment_e
    {
        dsDimensionTextAlignment_UseISOStandard,
        dsDimensionTextAlignment_AlignHorizontally,
        dsDimensionTextAlignment_AlignWithDimensionLines
    } // enum dsDimensionTextAlignment_e
    
    /// <summary>
    /// Values run 0 to 4 in declaration order: Centered 0, AtExtLine1 1, AtExtLine2 2, OverExtLine1
    /// 3, OverExtLine2 4, so Centered is what an unset field reads as.
    /// </summary>
    [TypeIdentifier("92993D0B-2709-42F5-BA1B-9C224D757856", "DraftSight.Interop.dsAutomation.dsDimensionTextHorizontalPosition_e")]
    [Guid("0BFC5931-4961-48C0-A0FB-951669885EA3")]
    public enum dsDimensionTextHorizontalPosition_e
    {
        dsDimensionTextHorizontalPosition_Centered,
        dsDimensionTextHorizontalPosition_AtExtLine1,
        dsDimensionTextHorizontalPosition_AtExtLine2,
        dsDimensionTextHorizontalPosition_OverExtLine1,
        dsDimensionTextHorizontalPosition_OverExtLine2
    } // enum dsDimensionTextHorizontalPosition_e
    
    /// <summary>
    /// Centered is 0, Above 1, Outside 2 and JIS 3, so an unset field of this type reads as
    /// Centered.
    /// </summary>
    [TypeIdentifier("92993D0B-2709-42F5-BA1B-9C224D757856", "DraftSight.Interop.dsAutomation.dsDimensionTextVerticalPosition_e")]
    [Guid("8CE88B3B-4BC6-43D2-B1CF-991AD5DC42B6")]
    public enum dsDimensionTextVerticalPosition_e
    {
        dsDimensionTextVerticalPosition_Centered,
        dsDimensionTextVerticalPosition_Above,
        dsDimensionTextVerticalPosition_Outside,
        dsDimensionTextVerticalPosition_JIS
    } // enum dsDimensionTextVerticalPosition_e
    
    /// <summary>
    /// Numbered 0 to 3, so dsDocumentOpen_Default is the default value. These are not distinct
    /// bits: OR-ing ReadOnly (1) with Encoding (2) yields 3, which is Hidden, so combined options
    /// cannot be told apart from a single member.
    /// </summary>
    [TypeIdentifier("92993D0B-2709-42F5-BA1B-9C224D757856", "DraftSight.Interop.dsAutomation.dsDocumentOpenOption_e")]
    [Guid("DD2B0985-34D9-4943-8DC4-719E213F4912")]
    public enum dsDocumentOpenOption_e
    {
        dsDocumentOpen_Default,
        dsDocumentOpen_ReadOnly,
        dsDocumentOpen_Encoding,
        dsDocumentOpen_Hidden
    } // enum dsDocumentOpenOption_e
    
    /// <summary>
    /// Every member is implicitly numbered, from dsDocumentSaveAs_R2010_Default = 0 to
    /// dsDocumentSaveAs_R2018_BINARY_DXF = 30. The R2013 and R2018 formats and the DWS entry sit
    /// after dsDocumentSaveAs_Default instead of beside older formats of the same kind, so numbers
    /// are not grouped by format: R2010_DWG is 1 but R2013_DWG is 24 and R2018_DWG is 28.
    /// </summary>
    [TypeIdentifier("92993D0B-2709-42F5-BA1B-9C224D757856", "DraftSight.Interop.dsAutomation.dsDocumentSaveAsOption_e")]
    [Guid("802D13A4-1212-4695-91B3-E2C3691CE012")]
    public enum dsDocumentSaveAsOption_e
    {
        dsDocumentSaveAs_R2010_Default,
        dsDocumentSaveAs_R2010_DWG,
        dsDocumentSaveAs_R2007_R2009_DWG,
        dsDocumentSaveAs_R2004_R2006_DWG,
        dsDocumentSaveAs_R2000_R2002_DWG,
        dsDocumentSaveAs_R14_DWG,
        dsDocumentSaveAs_R13_DWG,
        dsDocumentSaveAs_R12_DWG,
        dsDocumentSaveAs_R2010_ASCII_DXF,
        dsDocumentSaveAs_R2007_R2009_ASCII_DXF,
        dsDocumentSaveAs_R2004_R2006_ASCII_DXF,
        dsDocumentSaveAs_R2000_R2002_ASCII_DXF,
        dsDocumentSaveAs_R14_ASCII_DXF,
        dsDocumentSaveAs_R13_ASCII_DXF,
        dsDocumentSaveAs_R12_ASCII_DXF,
        dsDocumentSaveAs_R2010_BINARY_DXF,
        dsDocumentSaveAs_R2007_R2009_BINARY_DXF,
        dsDocumentSaveAs_R2004_R2006_BINARY_DXF,
        dsDocumentSaveAs_R2000_R2002_BINARY_DXF,
        dsDocumentSaveAs_R14_BINARY_DXF,
        dsDocumentSaveAs_R13_BINARY_DXF,
        dsDocumentSaveAs_R12_BINARY_DXF,
        dsDocumentSaveAs_TEMPLATE_DWT,
        /// <summary>
        /// dsDocumentSaveAs_Default is 23, a different value from dsDocumentSaveAs_R2010_Default at
        /// 0, so the two do not compare equal as integers.
        /// </summary>
        dsDocumentSaveAs_Default,
        dsDocumentSaveAs_R2013_DWG,
        dsDocumentSaveAs_R2013_ASCII_DXF,
        dsDocumentSaveAs_R2013_BINARY_DXF,
        dsDocumentSaveAs_STANDARDS_DWS,
        dsDocumentSaveAs_R2018_DWG,
        dsDocumentSaveAs_R2018_ASCII_DXF,
        dsDocumentSaveAs_R2018_BINARY_DXF
    } // enum dsDocumentSaveAsOption_e
    
    /// <summary>
    /// Success is 0 and each failure is its own bit (1, 2, 4, 8, 16), so a value can hold several
    /// failures at once and be tested with a mask, e.g. (result &amp; dsDocumentSave_FileLockError)
    /// != 0. The enum has no Flags attribute, so a combined value such as 6 (ReadOnlyError |
    /// FileLockError) prints from ToString as "6" rather than as member names, and Enum.IsDefined
    /// returns false for it.
    /// </summary>
    [TypeIdentifier("92993D0B-2709-42F5-BA1B-9C224D757856", "DraftSight.Interop.dsAutomation.dsDocumentSaveError_e")]
    [Guid("DF330771-B47D-4397-ACC7-79FDE1321B4D")]
    public enum dsDocumentSaveError_e
    {
        dsDocumentSave_Succeeded = 0,
        dsDocumentSave_GenericError = 1,
        dsDocumentSave_ReadOnlyError = 2,
        dsDocumentSave_FileLockError = 4,
        dsDocumentSave_InvalidPathName = 8,
        dsDocumentSave_EditComponentIsActive = 16
    } // enum dsDocumentSaveError_e
    
    /// <summary>
    /// Numbered 0 through 45 in declaration order; dsEncoding_Default is 0 and the last member,
    /// dsEncoding_CP_CNT, is 45, equal to the number of members declared before it. The value is
    /// unrelated to the number in each name: dsEncoding_CP_ANSI_1252 is 30, and
    /// dsEncoding_CP_ANSI_1253 is 32 because dsEncoding_CP_GB2312 sits between them.
    /// </summary>
    [TypeIdentifier("92993D0B-2709-42F5-BA1B-9C224D757856", "DraftSight.Interop.dsAutomation.dsEncoding_e")]
    [Guid("E4F271F4-7CB2-4D0B-868D-92508605D886")]
    public enum dsEncoding_e
    {
        dsEncoding_Default,
        dsEncoding_dsEncoding_CP_ASCII,
        dsEncoding_CP_8859_1,
        dsEncoding_CP_8859_2,
        dsEncoding_CP_8859_3,
        dsEncoding_CP_8859_4,
        dsEncoding_CP_8859_5,
        dsEncoding_CP_8859_6,
        dsEncoding_CP_8859_7,
        dsEncoding_CP_8859_8,
        dsEncoding_CP_8859_9,
        dsEncoding_CP_DOS437,
        dsEncoding_CP_DOS850,
        dsEncoding_CP_DOS852,
        dsEncoding_CP_DOS855,
        dsEncoding_CP_DOS857,
        dsEncoding_CP_DOS860,
        dsEncoding_CP_DOS861,
        dsEncoding_CP_DOS863,
        dsEncoding_CP_DOS864,
        dsEncoding_CP_DOS865,
        dsEncoding_CP_DOS869,
        dsEncoding_CP_DOS932,
        dsEncoding_CP_MACINTOSH,
        dsEncoding_CP_BIG5,
        dsEncoding_CP_KSC5601,
        dsEncoding_CP_JOHAB,
        dsEncoding_CP_DOS866,
        dsEncoding_CP_ANSI_1250,
        dsEncoding_CP_ANSI_1251,
        dsEncoding_CP_ANSI_1252,
        dsEncoding_CP_GB2312,
        dsEncoding_CP_ANSI_1253,
        dsEncoding_CP_ANSI_1254,
        dsEncoding_CP_ANSI_1255,
        dsEncoding_CP_ANSI_1256,
        dsEncoding_CP_ANSI_1257,
        dsEncoding_CP_ANSI_874,
        dsEncoding_CP_ANSI_932,
        dsEncoding_CP_ANSI_936,
        dsEncoding_CP_ANSI_949,
        dsEncoding_CP_ANSI_950,
        dsEncoding_CP_ANSI_1361,
        dsEncoding_CP_ANSI_1200,
        dsEncoding_CP_ANSI_1258,
        dsEncoding_CP_CNT
    } // enum dsEncoding_e
    
    /// <summary>
    /// Starts at 1, so Attachment is 1 and Overlay 2; zero, the value of an uninitialized field,
    /// matches no member and Enum.IsDefined reports false for it.
    /// </summary>
    [TypeIdentifier("92993D0B-2709-42F5-BA1B-9C224D757856", "DraftSight.Interop.dsAutomation.dsExternalReferenceType_e")]
    [Guid("71231EBE-52DB-4DDA-9745-7BA519F6A979")]
    public enum dsExternalReferenceType_e
    {
        dsExternalReferenceType_Attachment = 1,
        dsExternalReferenceType_Overlay
    } // enum dsExternalReferenceType_e
    
    /// <summary>
    /// Success is 1 and NoVariable 2; as with the other enums here that start at 1, the default
    /// value 0 has no name.
    /// </summary>
    [TypeIdentifier("92993D0B-2709-42F5-BA1B-9C224D757856", "DraftSight.Interop.dsAutomation.dsGetCommandOptionResult_e")]
    [Guid("635DFBC4-66C0-4F5E-B4F3-42B0A7950594")]
    public enum dsGetCommandOptionResult_e
    {
        dsGetCommandOptionResult_Success = 1,
        dsGetCommandOptionResult_NoVariable
    } // enum dsGetCommandOptionResult_e
    
    /// <summary>
    /// UserDefined 0, Predefined 1, Custom 2, so UserDefined is what an unset field of this type
    /// reads as.
    /// </summary>
    [TypeIdentifier("92993D0B-2709-42F5-BA1B-9C224D757856", "DraftSight.Interop.dsAutomation.dsHatchPatternType_e")]
    [Guid("83AC043F-FE2B-4BCF-A963-6BB3E8CC9233")]
    public enum dsHatchPatternType_e
    {
        dsHatchPatternType_UserDefined,
        dsHatchPatternType_Predefined,
        dsHatchPatternType_Custom
    } // enum dsHatchPatternType_e
    
    /// <summary>
    /// Each non-negative member's value is the number written in its name (dsLnWt_025 is 25,
    /// dsLnWt_211 is 211), while ByLayer -1, ByBlock -2 and ByLwDefault -3 are negative, so a sign
    /// test separates those three from the numbered weights. The values are sparse, so casting an
    /// arbitrary integer such as 10 gives a value that matches no member.
    /// </summary>
    [TypeIdentifier("92993D0B-2709-42F5-BA1B-9C224D757856", "DraftSight.Interop.dsAutomation.dsLineWeight_e")]
    [Guid("C1195AB7-B5C7-42C3-AE7F-B4656A7B47BC")]
    public enum dsLineWeight_e
    {
        dsLnWt_000 = 0,
        dsLnWt_005 = 5,
        dsLnWt_009 = 9,
        dsLnWt_013 = 13,
        dsLnWt_015 = 15,
        dsLnWt_018 = 18,
        dsLnWt_020 = 20,
        dsLnWt_025 = 25,
        dsLnWt_030 = 30,
        dsLnWt_035 = 35,
        dsLnWt_040 = 40,
        dsLnWt_050 = 50,
        dsLnWt_053 = 53,
        dsLnWt_060 = 60,
        dsLnWt_070 = 70,
        dsLnWt_080 = 80,
        dsLnWt_090 = 90,
        dsLnWt_100 = 100,
        dsLnWt_106 = 106,
        dsLnWt_120 = 120,
        dsLnWt_140 = 140,
        dsLnWt_158 = 158,
        dsLnWt_200 = 200,
        dsLnWt_211 = 211,
        dsLnWt_ByLayer = -1,
        dsLnWt_ByBlock = -2,
        dsLnWt_ByLwDefault = -3
    } // enum dsLineWeight_e
    
    /// <summary>
    /// Numbered 1 to 6 from Scientific to WindowsDesktop, e.g. Decimal is 2 and Fractional 5; 0 has
    /// no member.
    /// </summary>
    [TypeIdentifier("92993D0B-2709-42F5-BA1B-9C224D757856", "DraftSight.Interop.dsAutomation.dsLinearDimensionFormat_e")]
    [Guid("10530EE3-9057-4F3D-B7D0-F1D71CCAFAF0")]
    public enum dsLinearDimensionFormat_e
    {
        dsLinearDimensionFormat_Scientific = 1,
        dsLinearDimensionFormat_Decimal,
        dsLinearDimensionFormat_Engineering,
        dsLinearDimensionFormat_Architectural,
        dsLinearDimensionFormat_Fractional,
        dsLinearDimensionFormat_WindowsDesktop
    } // enum dsLinearDimensionFormat_e
    
    /// <summary>
    /// Bounded 1, Ray 2, Infinite 3; the default value 0 is unnamed.
    /// </summary>
    [TypeIdentifier("92993D0B-2709-42F5-BA1B-9C224D757856", "DraftSight.Interop.dsAutomation.dsMathLineType_e")]
    [Guid("EB0D1AEB-546E-44FB-9FF2-C64E3C6CB4ED")]
    public enum dsMathLineType_e
    {
        dsMathLineType_Bounded = 1,
        dsMathLineType_Ray,
        dsMathLineType_Infinite
    } // enum dsMathLineType_e
    
    /// <summary>
    /// ByBlock 1 and ByLayer 2 come before the concrete colors, which run from Red 3 to White 9; 0
    /// matches no member.
    /// </summary>
    [TypeIdentifier("92993D0B-2709-42F5-BA1B-9C224D757856", "DraftSight.Interop.dsAutomation.dsNamedColor_e")]
    [Guid("D409BBF4-4270-4F97-8D54-C0F0E3882E04")]
    public enum dsNamedColor_e
    {
        dsNamedColor_ByBlock = 1,
        dsNamedColor_ByLayer,
        dsNamedColor_Red,
        dsNamedColor_Yellow,
        dsNamedColor_Green,
        dsNamedColor_Cyan,
        dsNamedColor_Blue,
        dsNamedColor_Magenta,
        dsNamedColor_White
    } // enum dsNamedColor_e
    
    /// <summary>
    /// Horizontal 1, Vertical 2, ByStyle 3; 0 is unnamed.
    /// </summary>
    [TypeIdentifier("92993D0B-2709-42F5-BA1B-9C224D757856", "DraftSight.Interop.dsAutomation.dsNoteDirection_e")]
    [Guid("89BD95E1-203B-4B3A-9966-1FC7C237B08C")]
    public enum dsNoteDirection_e
    {
        dsNoteDirection_Horizontal = 1,
        dsNoteDirection_Vertical,
        dsNoteDirection_ByStyle
    } // enum dsNoteDirection_e
    
    /// <summary>
    /// AtLeast 1, Exactly 2; the default value 0 has no member.
    /// </summary>
    [TypeIdentifier("92993D0B-2709-42F5-BA1B-9C224D757856", "DraftSight.Interop.dsAutomation.dsNoteLineSpacingStyle_e")]
    [Guid("F50D0257-3E2A-4C8B-8A91-476B96859721")]
    public enum dsNoteLineSpacingStyle_e
    {
        dsNoteLineSpacingStyle_AtLeast = 1,
        dsNoteLineSpacingStyle_Exactly
    } // enum dsNoteLineSpacingStyle_e
    
    /// <summary>
    /// Implicitly numbered from dsObjectUndefinedType = 0, so an unset value reads as undefined.
    /// The 163 members before dsObjectTypeCount take 0 through 162; for example dsDocumentType is 2
    /// and dsLineType is 21. Because the numbers are positional, any value stored or compared
    /// outside this assembly depends on this exact order.
    /// </summary>
    [TypeIdentifier("92993D0B-2709-42F5-BA1B-9C224D757856", "DraftSight.Interop.dsAutomation.dsObjectType_e")]
    [Guid("9168C1A6-2B84-4D88-9667-44AFB8CB0DEA")]
    public enum dsObjectType_e
    {
        dsObjectUndefinedType,
        dsApplicationType,
        dsDocumentType,
        dsModelType,
        dsSheetType,
        dsSelectionManagerType,
        dsBlockDefinitionType,
        dsBlockInstanceType,
        dsAttributeDefinitionType,
        dsExternalReferenceType,
        dsAttributeInstanceType,
        dsPrintManagerType,
        dsSketchManagerType,
        dsReferenceImageType,
        dsDocumentExporterType,
        dsCommandType,
        dsUserCommandType,
        dsMenuItemType,
        dsToolbarType,
        dsToolbarItemType,
        dsCommandMessageType,
        dsLineType,
        dsCircleType,
        dsCircleArcType,
        dsSimpleNoteType,
        dsPointType,
        dsEllipseArcType,
        dsPolyLineType,
        dsRayType,
        dsInfiniteLineType,
        dsNoteType,
        dsLayerType,
        dsColorType,
        dsLayerManagerType,
        dsTextStyleManagerType,
        dsTextStyleType,
        dsDimensionStyleType,
        dsDimensionStyleManagerType,
        dsSelectionFilterType,
        dsRichLineType,
        dsRichLineStyleType,
        dsRichLineStyleManagerType,
        dsCustomDataType,
        dsDimensionStyleAngularDimensionOptionsType,
        dsDimensionStyleArrowsOptionsType,
        dsDimensionStyleDualDimensionOptionsType,
        dsDimensionStyleLinearDimensionOptionsType,
        dsDimensionStyleRadialDiameterDimensionOptionsType,
        dsDimensionStyleFitOptionsType,
        dsDimensionStyleLineOptionsType,
        dsDimensionStyleTextOptionsType,
        dsDimensionStyleToleranceOptionsType,
        dsAngularDimensionType,
        dsGeneralDimensionType,
        dsAlignedDimensionType,
        dsRotatedDimensionType,
        dsArcLengthDimensionType,
        dsDiameterDimensionType,
        dsRadialDimensionType,
        dsJoggedDimensionType,
        dsOrdinateDimensionType,
        dsLeaderType,
        dsToleranceType,
        dsCustomPropertyControlType,
        dsHyperLinkType,
        dsPolyLine3DType,
        dsSplineType,
        dsFaceType,
        dsSolidType,
        dsPolygonMeshType,
        dsPolyFaceMeshType,
        dsHatchType,
        dsHatchPatternType,
        dsHatchBoundaryLoopType,
        dsMathUtilityType,
        dsMathTransformType,
        dsMathPointType,
        dsMathLineType,
        dsMathVectorType,
        dsMathPlaneType,
        dsCustomCoordinateSystemManagerType,
        dsCustomCoordinateSystemType,
        dsViewManagerType,
        dsNamedViewType,
        dsModelNamedViewType,
        dsSheetNamedViewType,
        dsEmbeddedObjectType,
        dsDSWindowType,
        dsRegionType,
        dsTableType,
        dsSystemFilesType,
        dsTableStyleType,
        dsTableStyleManagerType,
        dsViewportType,
        dsEntityHelperType,
        dsGroupType,
        dsApplicationOptionsType,
        dsTrackerType,
        dsDictionaryType,
        dsXRecordType,
        dsShapeType,
        dsLineStyleType,
        dsLineStyleManagerType,
        dsShapeManagerType,
        dsLispFunctionType,
        dsLispParameterType,
        dsDimensionStyleUserDataType,
        dsMathCircArcType,
        dsMathEllipArcType,
        dsDrawingSupportFilesType,
        dsInterfaceFilesType,
        dsTraceType,
        dsContextMenuItemType,
        dsHighlightSetType,
        dsMacroManagerType,
        dsColorPickerType,
        dsDrawingPropertiesType,
        dsSolidBackgroundType,
        dsGradientBackgroundType,
        dsImageBackgroundType,
        dsTransparencyType,
        dsViewTileType,
        dsRibbonQuickAccessBarItemType,
        dsRibbonQuickAccessBarType,
        dsWorkspaceType,
        dsRibbonSystemMenuType,
        dsRibbonSystemMenuItemType,
        dsRibbonTabType,
        dsRibbonPanelType,
        dsRibbonRowType,
        dsRibbonRowPanelType,
        dsRibbonRowItemType,
        dsRibbonCommandButtonType,
        dsRibbonSplitButtonType,
        dsRibbonSeparatorType,
        dsPrintSpecificationType,
        dsExportSettingsType,
        dsLayerStateManagerType,
        dsLayerStateType,
        dsLayerPropertiesType,
        dsArcAlignedTextType,
        dsCurvedSettingsType,
        dsUnknownEntityType,
        dsExtrusionType,
        dsSolid3DType,
        dsExtrudedSurfaceType,
        dsSweepType,
        dsLoftType,
        dsLoftedSurfaceType,
        dsSweptSurfaceType,
        dsRevolveType,
        dsRevolvedSurfaceType,
        dsImageDefinitionType,
        dsPdfDefinitionType,
        dsDgnDefinitionType,
        dsPdfReferenceType,
        dsDgnReferenceType,
        dsReferenceManagerType,
        dsDropDataType,
        dsDynamicBlockInstancePropertyType,
        dsProfileManagerType,
        dsFileDialogManagerType,
        dsMLeaderType,
        /// <summary>
        /// Value 163, one past the last real member and equal to the count of members declared
        /// before it, so every other member is below it.
        /// </summary>
        dsObjectTypeCount
    } // enum dsObjectType_e
    
    /// <summary>
    /// Unknown is 0, so an unset value reads as Unknown; the rest run from Tab 1 to
    /// QuickAccessBarItem 14.
    /// </summary>
    [TypeIdentifier("92993D0B-2709-42F5-BA1B-9C224D757856", "DraftSight.Interop.dsAutomation.dsRibbonItemType_e")]
    [Guid("F50ACBFA-E6B9-4263-8C46-8482048ABF07")]
    public enum dsRibbonItemType_e
    {
        dsRibbonItemType_Unknown,
        dsRibbonItemType_Tab,
        dsRibbonItemType_Panel,
        dsRibbonItemType_Row,
        dsRibbonItemType_SplitButton,
        dsRibbonItemType_CommandButton,
        dsRibbonItemType_Control,
        dsRibbonItemType_GalleryControl,
        dsRibbonItemType_RowPanel,
        dsRibbonItemType_Separator,
        dsRibbonItemType_Button,
        dsRibbonItemType_DataBoundDropDown,
        dsRibbonItemType_QuickAccessBar,
        dsRibbonItemType_SystemMenuItem,
        dsRibbonItemType_QuickAccessBarItem
    } // enum dsRibbonItemType_e
    
    /// <summary>
    /// Current 1, Previous 2; 0 has no member.
    /// </summary>
    [TypeIdentifier("92993D0B-2709-42F5-BA1B-9C224D757856", "DraftSight.Interop.dsAutomation.dsSelectionSetType_e")]
    [Guid("3574D744-8526-475D-8BE5-76673E276CC5")]
    public enum dsSelectionSetType_e
    {
        dsSelectionSetType_Current = 1,
        dsSelectionSetType_Previous
    } // enum dsSelectionSetType_e
    
    /// <summary>
    /// Nine positions numbered 1 to 9 row by row: top 1 to 3, middle 4 to 6, bottom 7 to 9.
    /// Subtracting 1 and dividing by 3 gives the row (0 top, 2 bottom) and the remainder gives the
    /// column (0 left, 2 right); for MiddleRight, 6 - 1 = 5 gives row 1 and column 2.
    /// </summary>
    [TypeIdentifier("92993D0B-2709-42F5-BA1B-9C224D757856", "DraftSight.Interop.dsAutomation.dsTableCellAlignment_e")]
    [Guid("86403D74-A8B3-4755-BFE6-CCDC96FE8C18")]
    public enum dsTableCellAlignment_e
    {
        dsTableCellAlignment_TopLeft = 1,
        dsTableCellAlignment_TopCenter,
        dsTableCellAlignment_TopRight,
        dsTableCellAlignment_MiddleLeft,
        dsTableCellAlignment_MiddleCenter,
        dsTableCellAlignment_MiddleRight,
        dsTableCellAlignment_BottomLeft,
        dsTableCellAlignment_BottomCenter,
        dsTableCellAlignment_BottomRight
    } // enum dsTableCellAlignment_e
    
    /// <summary>
    /// Title 1, Header 2, Data 3; the default value 0 is unnamed.
    /// </summary>
    [TypeIdentifier("92993D0B-2709-42F5-BA1B-9C224D757856", "DraftSight.Interop.dsAutomation.dsTableCellType_e")]
    [Guid("9421A8B0-BB4D-49BB-9CD4-5BA7728C6DDE")]
    public enum dsTableCellType_e
    {
        dsTableCellType_Title = 1,
        dsTableCellType_Header,
        dsTableCellType_Data
    } // enum dsTableCellType_e
    
    /// <summary>
    /// Each member's value equals its digit, from dsUnitPrecision_0 = 0 to dsUnitPrecision_8 = 8,
    /// so an integer n in that range casts straight to dsUnitPrecision_n, and numbers above 8 match
    /// no member.
    /// </summary>
    [TypeIdentifier("92993D0B-2709-42F5-BA1B-9C224D757856", "DraftSight.Interop.dsAutomation.dsUnitPrecision_e")]
    [Guid("E05474E7-4CE5-4134-AA29-3EDD22045551")]
    public enum dsUnitPrecision_e
    {
        dsUnitPrecision_0,
        dsUnitPrecision_1,
        dsUnitPrecision_2,
        dsUnitPrecision_3,
        dsUnitPrecision_4,
        dsUnitPrecision_5,
        dsUnitPrecision_6,
        dsUnitPrecision_7,
        dsUnitPrecision_8
    } // enum dsUnitPrecision_e
} // namespace DraftSight.Interop.dsAutomation
