#pragma warning disable 1591

namespace Microsoft.Office.Tools.Excel {
    
    
    /// <summary>
    /// ObjectFactoryInterface ApplicationFactory
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.GuidAttribute("7FB273FD-6B13-4113-B557-8F9BDF4E1B2D")]
    [System.Runtime.InteropServices.TypeIdentifierAttribute()]
    public interface ApplicationFactory : Microsoft.Office.Tools.Excel.Factory {
        
        /// <summary>
        /// Microsoft.Office.Tools.Excel.ApplicationFactory.GetVstoObject Method
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1059:MembersShouldNotExposeCertainConcreteTypes", Justification="Application may not exist when using Excel interfaces from other applications.")]
        Microsoft.Office.Tools.Excel.Workbook GetVstoObject(Microsoft.Office.Interop.Excel._Workbook workbook);
        
        /// <summary>
        /// Microsoft.Office.Tools.Excel.ApplicationFactory.GetVstoObject Method
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1059:MembersShouldNotExposeCertainConcreteTypes", Justification="Application may not exist when using Excel interfaces from other applications.")]
        Microsoft.Office.Tools.Excel.Worksheet GetVstoObject(Microsoft.Office.Interop.Excel._Worksheet worksheet);
        
        /// <summary>
        /// Microsoft.Office.Tools.Excel.ApplicationFactory.GetVstoObject Method
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1059:MembersShouldNotExposeCertainConcreteTypes", Justification="Application may not exist when using Excel interfaces from other applications.")]
        Microsoft.Office.Tools.Excel.ListObject GetVstoObject(Microsoft.Office.Interop.Excel.ListObject listObject);
    }
    
    /// <summary>
    /// ControlCollectionInterface ControlCollection
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("0B027FC3-018C-4917-AE33-A09E0A30A661")]
    [System.Runtime.InteropServices.TypeIdentifierAttribute()]
    public interface ControlCollection : System.Collections.IEnumerable {
        
        /// <summary>
        /// Microsoft.Office.Tools.Excel.ControlCollection.AddListObject Method
        /// </summary>
        Microsoft.Office.Tools.Excel.ListObject AddListObject(Microsoft.Office.Interop.Excel.Range range, string name);
        
        /// <summary>
        /// Microsoft.Office.Tools.Excel.ControlCollection.Item Method
        /// </summary>
        object this[int index] {
            // The indexer is zero-based over an int, which hides the untyped enumerator of the
            // base interface rather than extending it.
            [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1061:DoNotHideBaseClassMethods")]
            get;
        }
        
        /// <summary>
        /// Microsoft.Office.Tools.Excel.ControlCollection.RemoveAt Method
        /// </summary>
        void RemoveAt(int index);
        
        /// <summary>
        /// Property Microsoft.Office.Tools.Excel.ControlCollection.Count
        /// </summary>
        int Count {
            // Count is read-only here; RemoveAt changes it, so loops that remove items should run
            // from the end down to keep indexes valid.
            get;
        }
    }
    
    /// <summary>
    /// ListObjectInterface ListObject
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("48eb309a-698d-4d40-95af-d9d083e63d30")]
    [System.Runtime.InteropServices.TypeIdentifierAttribute()]
    public interface ListObject : System.Windows.Forms.IBindableComponent, System.ComponentModel.IComponent, System.IDisposable, System.ComponentModel.ISupportInitialize {
        
        /// <summary>
        /// Microsoft.Office.Tools.Excel.ListObject.AutoSetDataBoundColumnHeaders Property
        /// </summary>
        bool AutoSetDataBoundColumnHeaders {
            // When true, binding through SetDataBinding overwrites the header row with the column
            // names of the bound source.
            get;
            set;
        }
        
        /// <summary>
        /// Microsoft.Office.Tools.Excel.ListObject.Disconnect Method
        /// </summary>
        void Disconnect();
        
        /// <summary>
        /// Microsoft.Office.Tools.Excel.ListObject.SetDataBinding Method
        /// </summary>
        void SetDataBinding(object dataSource);
        
        /// <summary>
        /// Microsoft.Office.Tools.Excel.ListObject.ShowAutoFilter Property
        /// </summary>
        bool ShowAutoFilter {
            // Turning the filter off also clears any filter currently applied to the table.
            get;
            set;
        }
        
        /// <summary>
        /// Microsoft.Office.Tools.Excel.ListObject.ShowHeaders Property
        /// </summary>
        bool ShowHeaders {
            // Hiding headers shifts the first data row up into the header row position of the
            // table range.
            get;
            set;
        }
        
        /// <summary>
        /// Microsoft.Office.Tools.Excel.ListObject.TableStyle Property
        /// </summary>
        object TableStyle {
            // TableStyle is an untyped value so that either a style name or a style object can be
            // assigned.
            get;
            set;
        }
    }
    
    /// <summary>
    /// WorkbookInterface Workbook
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("b74cbb86-9c9f-4172-9ae7-3ce4a7bfa5eb")]
    [System.Runtime.InteropServices.TypeIdentifierAttribute()]
    public interface Workbook : System.Windows.Forms.IBindableComponent, System.ComponentModel.IComponent, System.IDisposable, System.ComponentModel.ISupportInitialize {
        
        /// <summary>
        /// Microsoft.Office.Tools.Excel.Workbook.SheetSelectionChange Event
        /// </summary>
        event Microsoft.Office.Interop.Excel.WorkbookEvents_SheetSelectionChangeEventHandler SheetSelectionChange;
    }
    
    /// <summary>
    /// WorksheetInterface Worksheet
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("297dc8d9-eabd-45a1-bdef-68ab67e5c3c3")]
    [System.Runtime.InteropServices.TypeIdentifierAttribute()]
    public interface Worksheet : System.Windows.Forms.IBindableComponent, System.ComponentModel.IComponent, System.IDisposable, System.ComponentModel.ISupportInitialize {
        
        /// <summary>
        /// Microsoft.Office.Tools.Excel.Worksheet.Change Event
        /// </summary>
        event Microsoft.Office.Interop.Excel.DocEvents_ChangeEventHandler Change;
        
        /// <summary>
        /// Property Microsoft.Office.Tools.Excel.Worksheet.Controls
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1059:MembersShouldNotExposeCertainConcreteTypes", Justification="Intentional design per Visual Studio Tools for Office.")]
        Microsoft.Office.Tools.Excel.ControlCollection Controls {
            // Controls holds the host controls added to this sheet, including tables made with
            // AddListObject, whose names must be unique on the sheet.
            get;
        }
        
        /// <summary>
        /// Microsoft.Office.Tools.Excel.Worksheet.Activate Method
        /// </summary>
        void Activate();
        
        /// <summary>
        /// Property Microsoft.Office.Tools.Excel.Worksheet.Name
        /// </summary>
        string Name {
            // Setting Name renames the sheet in the host; the host rejects names that clash with
            // an existing sheet.
            get;
            set;
        }
        
        /// <summary>
        /// Property Microsoft.Office.Tools.Excel.Worksheet.Visible
        /// </summary>
        Microsoft.Office.Interop.Excel.XlSheetVisibility Visible {
            // Visible takes the sheet visibility enumeration rather than a bool, so a sheet can
            // also be set to a state the user cannot unhide from the interface.
            get;
            set;
        }
        
        /// <summary>
        /// Property Microsoft.Office.Tools.Excel.Worksheet.Cells
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1059:MembersShouldNotExposeCertainConcreteTypes")]
        Microsoft.Office.Interop.Excel.Range Cells {
            // Cells spans the whole sheet; index it by row and column, both counted from one.
            get;
        }
        
        /// <summary>
        /// Property Microsoft.Office.Tools.Excel.Worksheet.Range
        /// </summary>
        Microsoft.Office.Tools.Excel.Worksheet_RangeType Range {
            // Range is exposed as a wrapper type so that it can be indexed with one or two cell
            // arguments rather than called as a method.
            get;
        }
        
        /// <summary>
        /// Property Microsoft.Office.Tools.Excel.Worksheet.UsedRange
        /// </summary>
        Microsoft.Office.Interop.Excel.Range UsedRange {
            // UsedRange covers only the block the host treats as used, which can include cleared
            // cells that once held data.
            [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1059:MembersShouldNotExposeCertainConcreteTypes", Justification="Intentional design per Visual Studio Tools for Office.")]
            get;
        }
        
        /// <summary>
        /// Microsoft.Office.Tools.Excel.Worksheet.SelectionChange Event
        /// </summary>
        event Microsoft.Office.Interop.Excel.DocEvents_SelectionChangeEventHandler SelectionChange;
        
        /// <summary>
        /// Microsoft.Office.Tools.Excel.Worksheet.BeforeDoubleClick Event
        /// </summary>
        event Microsoft.Office.Interop.Excel.DocEvents_BeforeDoubleClickEventHandler BeforeDoubleClick;
        
        /// <summary>
        /// Microsoft.Office.Tools.Excel.Worksheet.Activate Event
        /// </summary>
        event Microsoft.Office.Interop.Excel.DocEvents_ActivateEventHandler ActivateEvent;
        
        /// <summary>
        /// Microsoft.Office.Tools.Excel.Worksheet.Deactivate Event
        /// </summary>
        event Microsoft.Office.Interop.Excel.DocEvents_DeactivateEventHandler Deactivate;
    }
    
    /// <summary>
    /// Worksheet_RangeType
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("d00923c7-0de8-4445-9e26-3aa5400e9e08")]
    [System.Runtime.InteropServices.TypeIdentifierAttribute()]
    public interface Worksheet_RangeType {
        
        /// <summary>
        /// Parameterized property Microsoft.Office.Tools.Excel.Worksheet_RangeType.Item
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1059:MembersShouldNotExposeCertainConcreteTypes", Justification="Intentional design p" +
            "er Visual Studio Tools for Office.")]
        Microsoft.Office.Interop.Excel.Range this[object Cell1, [System.Runtime.InteropServices.OptionalAttribute()] object Cell2] {
            // Cell2 is optional; with only Cell1 the result is that single address or named range,
            // with both it is the rectangle between them.
            get;
        }
    }
}
#pragma warning restore 1591
