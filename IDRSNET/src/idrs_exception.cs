using System;
using System.Runtime.InteropServices;

namespace IDRSNET
{
    /// <summary>
    /// Filled by the engine when a native call fails: the error and the place in the engine's
    /// source that raised it. SourceFile points at static text in the engine and is never freed.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct idrs_exception
    {
        public IDRS_ERROR ErrorCode;
        public IntPtr SourceFile;
        public int SourceLine;
    }
}
