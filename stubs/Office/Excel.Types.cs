// Stand-in for Excel/VSTO in this project: the enums, delegates and interfaces of the Excel PIA that the
// code names (real Excel values, except xlAddIn8, see XlFileFormat).
using System;

namespace Microsoft.Office.Interop.Excel
{
    public delegate void DocEvents_ActivateEventHandler();
    public delegate void DocEvents_DeactivateEventHandler();
    public delegate void DocEvents_SelectionChangeEventHandler(Range Target);
    public delegate void DocEvents_ChangeEventHandler(Range Target);
    public delegate void DocEvents_BeforeDoubleClickEventHandler(Range Target, ref bool Cancel);
    public delegate void WorkbookEvents_SheetSelectionChangeEventHandler(object Sh, Range Target);

    /// <summary>The sheet events, as the PIA declares them (Activate clashes with Worksheet.Activate(),
    /// so the class exposes it as ActivateEvent).</summary>
    public interface DocEvents_Event
    {
        event DocEvents_SelectionChangeEventHandler SelectionChange;
        event DocEvents_BeforeDoubleClickEventHandler BeforeDoubleClick;
        event DocEvents_ChangeEventHandler Change;
        event DocEvents_DeactivateEventHandler Deactivate;
        event DocEvents_ActivateEventHandler Activate;
    }

    public interface WorkbookEvents_Event
    {
        event WorkbookEvents_SheetSelectionChangeEventHandler SheetSelectionChange;
    }

    /// <summary>The members the code reaches through a _Worksheet-typed variable.</summary>
    public interface _Worksheet
    {
        Range Cells { get; }
        Worksheet__Range Range { get; }
        void Activate();
        Range UsedRange { get; }
        string Name { get; set; }
        int Index { get; }
        void Paste(object Destination = null, object Link = null);
        Range get_Range(object Cell1, object Cell2 = null);
        Range Rows { get; }
        Range Columns { get; }
        void Delete();
        Shapes Shapes { get; }
    }

    public interface _Workbook
    {
        Sheets Worksheets { get; }
        Sheets Sheets { get; }
        dynamic ActiveSheet { get; }
        string Name { get; }
        string FullName { get; }
        XlFileFormat FileFormat { get; }
        PivotCaches PivotCaches();
        void SaveAs(object Filename = null, object FileFormat = null, object Password = null, object WriteResPassword = null,
            object ReadOnlyRecommended = null, object CreateBackup = null, XlSaveAsAccessMode AccessMode = XlSaveAsAccessMode.xlNoChange,
            object ConflictResolution = null, object AddToMru = null, object TextCodepage = null, object TextVisualLayout = null, object Local = null);
        void Close(object SaveChanges = null, object Filename = null, object RouteWorkbook = null);
    }

    /// <summary>Named only by the project's own VSTO factory declaration.</summary>
    public interface ListObject
    {
    }

    public enum XlSheetVisibility { xlSheetVisible = -1, xlSheetHidden = 0, xlSheetVeryHidden = 2 }

    public enum XlDirection { xlUp = -4162, xlDown = -4121, xlToLeft = -4159, xlToRight = -4161 }

    public enum XlBordersIndex
    {
        xlDiagonalDown = 5, xlDiagonalUp = 6, xlEdgeLeft = 7, xlEdgeTop = 8, xlEdgeBottom = 9, xlEdgeRight = 10,
        xlInsideVertical = 11, xlInsideHorizontal = 12
    }

    public enum XlBorderWeight { xlHairline = 1, xlThin = 2, xlMedium = -4138, xlThick = 4 }

    public enum XlLineStyle
    {
        xlContinuous = 1, xlDash = -4115, xlDashDot = 4, xlDashDotDot = 5, xlDot = -4118, xlDouble = -4119,
        xlSlantDashDot = 13, xlLineStyleNone = -4142
    }

    public enum XlColorIndex { xlColorIndexAutomatic = -4105, xlColorIndexNone = -4142 }

    public enum XlPattern { xlPatternAutomatic = -4105, xlPatternNone = -4142, xlPatternSolid = 1 }

    public enum XlCellType { xlCellTypeFormulas = -4123, xlCellTypeConstants = 2, xlCellTypeBlanks = 4, xlCellTypeLastCell = 11 }

    public enum XlChartType { xlColumnClustered = 51 }

    public enum XlCmdType { xlCmdCube = 1, xlCmdSql = 2, xlCmdTable = 3, xlCmdDefault = 4 }

    public enum XlCommentDisplayMode { xlNoIndicator = 0, xlCommentIndicatorOnly = -1, xlCommentAndIndicator = 1 }

    public enum XlDisplayDrawingObjects { xlDisplayShapes = -4104, xlPlaceholders = 2, xlHide = 3 }

    public enum XlCutCopyMode { xlCopy = 1, xlCut = 2 }

    public enum XlDVAlertStyle { xlValidAlertStop = 1, xlValidAlertWarning = 2, xlValidAlertInformation = 3 }

    public enum XlDVType
    {
        xlValidateInputOnly = 0, xlValidateWholeNumber = 1, xlValidateDecimal = 2, xlValidateList = 3, xlValidateDate = 4,
        xlValidateTime = 5, xlValidateTextLength = 6, xlValidateCustom = 7
    }

    public enum XlFormatConditionOperator
    {
        xlBetween = 1, xlNotBetween = 2, xlEqual = 3, xlNotEqual = 4, xlGreater = 5, xlLess = 6, xlGreaterEqual = 7, xlLessEqual = 8
    }

    /// <summary>File formats. In Excel xlAddIn and xlAddIn8 are both 18; the code lists both as case labels
    /// (InnVlookUp.cs), so here xlAddIn8 gets a value of its own.</summary>
    public enum XlFileFormat
    {
        xlSYLK = 2, xlWK1 = 5, xlCSV = 6, xlDBF2 = 7, xlDBF3 = 8, xlDBF4 = 11, xlWK3 = 15, xlTemplate = 17,
        xlAddIn = 18, xlAddIn8 = 1018, xlTextWindows = 20, xlTextMSDOS = 21, xlWK1FMT = 30, xlWK1ALL = 31,
        xlTextPrinter = 36, xlWK4 = 38, xlUnicodeText = 42, xlOpenXMLWorkbook = 51, xlOpenXMLWorkbookMacroEnabled = 52,
        xlOpenXMLAddIn = 55, xlExcel8 = 56, xlCurrentPlatformText = -4158, xlNormal = -4143, xlWorkbookDefault = 51
    }

    public enum XlHAlign
    {
        xlHAlignGeneral = 1, xlHAlignLeft = -4131, xlHAlignCenter = -4108, xlHAlignRight = -4152, xlHAlignFill = 5,
        xlHAlignJustify = -4130, xlHAlignCenterAcrossSelection = 7, xlHAlignDistributed = -4117
    }

    public enum XlInsertShiftDirection { xlShiftDown = -4121, xlShiftToRight = -4161 }

    public enum XlDeleteShiftDirection { xlShiftUp = -4162, xlShiftToLeft = -4159 }

    public enum XlPasteType
    {
        xlPasteAll = -4104, xlPasteValues = -4163, xlPasteFormats = -4122, xlPasteComments = -4144,
        xlPasteColumnWidths = 8, xlPasteValuesAndNumberFormats = 12
    }

    public enum XlPasteSpecialOperation { xlPasteSpecialOperationNone = -4142 }

    public enum XlPivotTableSourceType { xlDatabase = 1, xlExternal = 2, xlConsolidation = 3 }

    public enum XlReferenceStyle { xlA1 = 1, xlR1C1 = -4150 }

    public enum XlSaveAsAccessMode { xlNoChange = 1, xlShared = 2, xlExclusive = 3 }

    public enum XlWindowView { xlNormalView = 1, xlPageBreakPreview = 2, xlPageLayoutView = 3 }

    public enum XlSearchDirection { xlNext = 1, xlPrevious = 2 }

    public enum XlLookAt { xlWhole = 1, xlPart = 2 }

    public enum XlSearchOrder { xlByRows = 1, xlByColumns = 2 }
}
