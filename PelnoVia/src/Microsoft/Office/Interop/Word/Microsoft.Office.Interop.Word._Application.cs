#pragma warning disable 1591

namespace Microsoft.Office.Interop.Word {
    
    
    /// <summary>
    /// DispInterface Windows
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("00020961-0000-0000-C000-000000000046")]
    [System.Runtime.InteropServices.TypeIdentifierAttribute()]
    public interface Windows : System.Collections.IEnumerable {
        
        /// <summary>
        /// Parameterized property Word.Windows.Item
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(0)]
        Microsoft.Office.Interop.Word.Window this[[System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object Index] {
            // Item takes a variant index, so callers may pass either a number or a window caption;
            // the result is marshalled back as a COM interface pointer.
            [System.Runtime.InteropServices.DispIdAttribute(0)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
    }
    
    /// <summary>
    /// DispInterface _Application
    /// </summary>
    [System.Reflection.DefaultMemberAttribute("Name")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("00020970-0000-0000-C000-000000000046")]
    [System.Runtime.InteropServices.TypeIdentifierAttribute()]
    public interface _Application {
        
        /// <summary>
        /// Property Word._Application.Name
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(0)]
        string Name {
            // Name is the default member, so late-bound access to the object without a member name
            // resolves here through dispatch ID 0.
            [System.Runtime.InteropServices.DispIdAttribute(0)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Property Word._Application.Documents
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        Microsoft.Office.Interop.Word.Documents Documents {
            // Documents is reached through dispatch ID 6; the ID must match the type library,
            // since calls are routed by ID rather than by name.
            [System.Runtime.InteropServices.DispIdAttribute(6)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Property Word._Application.ActiveDocument
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        Microsoft.Office.Interop.Word.Document ActiveDocument {
            // ActiveDocument uses dispatch ID 3 and is returned as an interface pointer; the order
            // of declaration here is what sets the vtable layout the host expects.
            [System.Runtime.InteropServices.DispIdAttribute(3)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Property Word._Application.Selection
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        Microsoft.Office.Interop.Word.Selection Selection {
            // Selection uses dispatch ID 5; like the other getters it is an internal call with no
            // managed body, so all work happens in the host process.
            [System.Runtime.InteropServices.DispIdAttribute(5)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
    }
}
#pragma warning restore 1591
