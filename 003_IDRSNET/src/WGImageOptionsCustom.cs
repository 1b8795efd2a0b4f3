using System;
using System.Runtime.InteropServices;

namespace IDRSNET
{
    /// <summary>
    /// Wraps native custom image output options, a file extension plus one 32-bit custom value.
    /// Ownership follows the same isFromCreate rules as the other wrappers.
    /// </summary>
    internal class WGImageOptionsCustom : IDRSNET.WrapperGlue
    {
#region DLLImports
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr CImageOptionsCustom_Create(ref idrs_exception pargException);

        /// <summary>
        /// Both Create2 imports bind to the same native entry point. They differ only in whether
        /// the extension is sent as ANSI or UTF-16.
        /// </summary>
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "CImageOptionsCustom_Create2")]
        private static extern IntPtr CImageOptionsCustom_Create2_A([MarshalAs(UnmanagedType.LPStr)] string strFileExtension, UInt32 uiCustomData, ref idrs_exception pargException);
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "CImageOptionsCustom_Create2")]
        private static extern IntPtr CImageOptionsCustom_Create2_W([MarshalAs(UnmanagedType.LPWStr)] string strFileExtension, UInt32 uiCustomData, ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CImageOptionsCustom_Destroy(IntPtr argCImageOptionsCustom, ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern UInt32 CImageOptionsCustom_GetCustomData(IntPtr argCImageOptionsCustom, ref idrs_exception pargException);

        /// <summary>
        /// The native side writes the extension into a caller-supplied byte buffer of the stated
        /// size. The Int32 result is not read here.
        /// </summary>
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 CImageOptionsCustom_GetFileExtension(IntPtr argCImageOptionsCustom, Byte[] strFileExtension, UInt32 uiBufferSize, ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CImageOptionsCustom_SetCustomData(IntPtr argCImageOptionsCustom, UInt32 uiCustomData, ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "CImageOptionsCustom_SetFileExtension")]
        private static extern void CImageOptionsCustom_SetFileExtension_A(IntPtr argCImageOptionsCustom, [MarshalAs(UnmanagedType.LPStr)] string strFileExtension, ref idrs_exception pargException);
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "CImageOptionsCustom_SetFileExtension")]
        private static extern void CImageOptionsCustom_SetFileExtension_W(IntPtr argCImageOptionsCustom, [MarshalAs(UnmanagedType.LPWStr)] string strFileExtension, ref idrs_exception pargException);
#endregion

        /// <summary>
        /// Adopts an existing pointer. It is freed by Destroy only when isFromCreate is true.
        /// </summary>
        internal
        WGImageOptionsCustom(IntPtr ptr, bool isFromCreate = false)
        {
            SetDllImportResolver();
            m_classPointer = ptr;
            m_isClassPointerFromCreate = isFromCreate;
        }

        internal IntPtr Create()
        {
            idrs_exception exceptionWrapper = new idrs_exception();

            // Ownership is cleared first and set again only after the error check. A failed create
            // leaves nothing marked for freeing.
            m_isClassPointerFromCreate = false;
            m_classPointer = CImageOptionsCustom_Create(ref exceptionWrapper);
            if (exceptionWrapper.ErrorCode > 0) { throw new CIDRSException(exceptionWrapper); }
            m_isClassPointerFromCreate = true;

            return m_classPointer;
        }

        internal IntPtr Create(string strFileExtension, uint uiCustomData)
        {
            idrs_exception exceptionWrapper = new idrs_exception();

            m_isClassPointerFromCreate = false;
            // The extension is marshalled wide or narrow to match what IsWideCharacter reports for
            // this process.
            if (IsWideCharacter())
            {
                m_classPointer = CImageOptionsCustom_Create2_W(strFileExtension, uiCustomData, ref exceptionWrapper);
            }
            else
            {
                m_classPointer = CImageOptionsCustom_Create2_A(strFileExtension, uiCustomData, ref exceptionWrapper);
            }
            if (exceptionWrapper.ErrorCode > 0) { throw new CIDRSException(exceptionWrapper); }
            m_isClassPointerFromCreate = true;

            return m_classPointer;
        }

        internal
        WGImageOptionsCustom()
        {
            SetDllImportResolver();
        }

        internal void Destroy()
        {
            // Borrowed or already cleared pointers return at once, so repeated Destroy calls do
            // nothing.
            if (!m_isClassPointerFromCreate || m_classPointer == IntPtr.Zero) { return; }

            idrs_exception exceptionWrapper = new idrs_exception();

            CImageOptionsCustom_Destroy(m_classPointer, ref exceptionWrapper);
            // On a native error the pointer is not cleared, and the wrapper still treats the
            // object as owned.
            if (exceptionWrapper.ErrorCode > 0) { throw new CIDRSException(exceptionWrapper); }
            m_classPointer = IntPtr.Zero;
        }

        internal IntPtr GetPointer() { return m_classPointer; }

        /// <summary>
        /// Adopting a new pointer always drops ownership, whatever the earlier pointer was.
        /// </summary>
        internal void SetPointer(IntPtr ptr)
        {
            m_classPointer = ptr;
            m_isClassPointerFromCreate = false;
        }

        internal UInt32 GetCustomData()
        {
            idrs_exception exceptionWrapper = new idrs_exception();

            UInt32 returnValue;
            returnValue = CImageOptionsCustom_GetCustomData(m_classPointer, ref exceptionWrapper);
            if (exceptionWrapper.ErrorCode > 0) { throw new CIDRSException(exceptionWrapper); }

            return returnValue;
        }

        internal string GetFileExtension()
        {
            idrs_exception exceptionWrapper = new idrs_exception();

            // The array holds 1024 bytes, but the size passed to native code is WG_BUF_MAX_SIZE.
            // The two values must agree, or native code could write past the array.
            Byte[] buffer = new Byte[1024];
            CImageOptionsCustom_GetFileExtension(m_classPointer, buffer, IDRSNET.WrapperGlue.WG_BUF_MAX_SIZE, ref exceptionWrapper);
            if (exceptionWrapper.ErrorCode > 0) { throw new CIDRSException(exceptionWrapper); }

            // The byte buffer is turned into a managed string by the shared helper. The string is
            // read from the first byte onward.
            return IDRSNET.WrapperGlue.GetStringFromByteBuffer(buffer);
        }

        internal void SetCustomData(uint uiCustomData)
        {
            idrs_exception exceptionWrapper = new idrs_exception();

            CImageOptionsCustom_SetCustomData(m_classPointer, uiCustomData, ref exceptionWrapper);
            if (exceptionWrapper.ErrorCode > 0) { throw new CIDRSException(exceptionWrapper); }
        }

        internal void SetFileExtension(string strFileExtension)
        {
            idrs_exception exceptionWrapper = new idrs_exception();

            if (IsWideCharacter())
            {
                CImageOptionsCustom_SetFileExtension_W(m_classPointer, strFileExtension, ref exceptionWrapper);
            }
            else
            {
                CImageOptionsCustom_SetFileExtension_A(m_classPointer, strFileExtension, ref exceptionWrapper);
            }
            if (exceptionWrapper.ErrorCode > 0) { throw new CIDRSException(exceptionWrapper); }
        }
    }
}
