/*
 * Wraps a native attachment made from a file path and reads its path back. Create, Destroy and
 * GetFilePath each pass an idrs_exception by reference to the native call. They throw
 * CIDRSException when it comes back with an error code above zero, so native failures surface as
 * .NET exceptions.
 */
using System;
using System.Runtime.InteropServices;

namespace IDRSNET
{
    /// <summary>
    /// Wraps one native attachment. Destroy frees it only when it was created here or handed over
    /// as created (an attachments list's GetAt gives the caller its own copy).
    /// </summary>
    internal class WGAttachment : WrapperGlue
    {
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr CAttachment_Create([MarshalAs(UnmanagedType.LPStr)] string strFilePath, ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CAttachment_Destroy(IntPtr argCAttachment, ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr CAttachment_GetFilePath(IntPtr argCAttachment, ref idrs_exception pargException);

        /// <summary>
        /// Adopts an existing native pointer as it is; with isFromCreate true the pointer is owned
        /// and Destroy frees it.
        /// </summary>
        internal WGAttachment(IntPtr ptr, bool isFromCreate = false)
        {
            SetDllImportResolver();
            m_classPointer = ptr;
            m_isClassPointerFromCreate = isFromCreate;
        }

        internal WGAttachment()
        {
            SetDllImportResolver();
        }

        internal IntPtr Create(string strFilePath)
        {
            idrs_exception ex = new idrs_exception();
            // Ownership is cleared before the native call and set again only after it succeeds, so
            // a failed Create leaves Destroy doing nothing.
            m_isClassPointerFromCreate = false;
            m_classPointer = CAttachment_Create(strFilePath, ref ex);
            if (ex.ErrorCode > 0) { throw new CIDRSException(ex); }
            m_isClassPointerFromCreate = true;
            return m_classPointer;
        }

        internal void Destroy()
        {
            if (!m_isClassPointerFromCreate || m_classPointer == IntPtr.Zero) { return; }
            idrs_exception ex = new idrs_exception();
            CAttachment_Destroy(m_classPointer, ref ex);
            if (ex.ErrorCode > 0) { throw new CIDRSException(ex); }
            // Zeroed only after the native destroy succeeds, so a second Destroy returns at once;
            // if an error is thrown, the pointer stays held.
            m_classPointer = IntPtr.Zero;
        }

        internal IntPtr GetPointer() { return m_classPointer; }

        internal string GetFilePath()
        {
            idrs_exception ex = new idrs_exception();
            IntPtr ptr = CAttachment_GetFilePath(m_classPointer, ref ex);
            if (ex.ErrorCode > 0) { throw new CIDRSException(ex); }
            // The native call returns a pointer to the path, which GetStringFromIntPtr turns into
            // a managed string.
            return GetStringFromIntPtr(ptr);
        }
    }
}
