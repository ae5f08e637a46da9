#pragma warning disable 1591

namespace Microsoft.Vbe.Interop {
    
    
    /// <summary>
    /// _CodeModule
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("0002E16E-0000-0000-C000-000000000046")]
    [System.Runtime.InteropServices.TypeIdentifierAttribute()]
    public interface _CodeModule {
        
        /// <summary>
        /// Property VBE.CodeModule6.Name
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(0)]
        string Name {
            // Name maps to dispatch ID 0, the default member, and is marshalled as a BStr in both
            // directions.
            [System.Runtime.InteropServices.DispIdAttribute(0)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // The setter renames the module in the project; the new name must be a valid
            // identifier not already used in the project.
            [System.Runtime.InteropServices.DispIdAttribute(0)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }

        /// <summary>
        /// AddFromString inserts the text ahead of the first procedure, after the declaration
        /// lines, not at the end of the module.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743812)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void AddFromString([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string String);
        
        /// <summary>
        /// Parameterized property VBE.CodeModule6.Lines
        /// </summary>
        [System.Runtime.CompilerServices.IndexerNameAttribute("Lines")]
        [System.Runtime.InteropServices.DispIdAttribute(1610743814)]
        string this[[System.Runtime.InteropServices.InAttribute()] int StartLine, [System.Runtime.InteropServices.InAttribute()] int Count] {
            // Lines counts from one; Count is the number of lines returned, joined with line
            // breaks into one string.
            [System.Runtime.InteropServices.DispIdAttribute(1610743814)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Property VBE.CodeModule6.CountOfLines
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743815)]
        int CountOfLines {
            // CountOfLines includes the declaration lines, so the last line of code is at index
            // CountOfLines.
            [System.Runtime.InteropServices.DispIdAttribute(1610743815)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// DeleteLines removes Count lines from StartLine, defaulting to one; every later line
        /// moves up by that many, so delete from the bottom when removing several ranges.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743817)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void DeleteLines([System.Runtime.InteropServices.In()] int StartLine, [System.Runtime.InteropServices.In()] int Count = 1);
        
        /// <summary>
        /// Property VBE.CodeModule6.CountOfDeclarationLines
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743823)]
        int CountOfDeclarationLines {
            // Declaration lines sit at the top of the module; procedures begin at line
            // CountOfDeclarationLines + 1, e.g. 4 declaration lines puts the first procedure at
            // line 5.
            [System.Runtime.InteropServices.DispIdAttribute(1610743823)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Find reads the four position arguments as the search window and on a match overwrites
        /// them with the bounds of the found text; it returns false with no match.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743825)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool Find([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Target, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref int StartLine, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref int StartColumn, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref int EndLine, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref int EndColumn, [System.Runtime.InteropServices.In()] bool WholeWord = false, [System.Runtime.InteropServices.In()] bool MatchCase = false, [System.Runtime.InteropServices.In()] bool PatternSearch = false);
    }
    
    /// <summary>
    /// vbext_ComponentType
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("BE39F3D5-1B13-11D0-887F-00A0C90F2744")]
    [System.Runtime.InteropServices.TypeIdentifierAttribute("0002e157-0000-0000-c000-000000000046", "Microsoft.Vbe.Interop.vbext_ComponentType")]
    public enum vbext_ComponentType {
        
        /// <summary>
        /// Dispatch ID: 1
        /// Help String: Standard module
        /// </summary>
        vbext_ct_StdModule = 1,
        
        /// <summary>
        /// Dispatch ID: 2
        /// Help String: Class module
        /// </summary>
        vbext_ct_ClassModule = 2,
        
        /// <summary>
        /// Dispatch ID: 3
        /// Help String: Microsoft Form module
        /// </summary>
        vbext_ct_MSForm = 3,
        
        /// <summary>
        /// Dispatch ID: 11
        /// Help String: ActiveX designer
        /// </summary>
        vbext_ct_ActiveXDesigner = 11,
        
        /// <summary>
        /// Dispatch ID: 100
        /// Help String: Document module
        /// </summary>
        vbext_ct_Document = 100,
    }
}
#pragma warning restore 1591
