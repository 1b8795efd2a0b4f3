/*
 * Wraps a native image options object tied to a CImageFileFormat.FileFormat. Create picks the
 * initial format, GetFileFormat and SetFileFormat read and replace it, and IsAppendToExistingFile
 * reports a native flag as a bool. The class has no setter for that flag, so it is only read here.
 * Ownership follows the inherited pointer and flag, and each native call turns a positive
 * ErrorCode into CIDRSException.
 */
using System;
using System.Runtime.InteropServices;

namespace IDRSNET
{
    internal class WGImageOptions : WrapperGlue
    {
        /// <summary>
        /// The format enum crosses by value as its underlying integer, so managed and native values
        /// must agree.
        /// </summary>
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr CImageOptions_Create(IDRSNET.CImageFileFormat.FileFormat fileFormat, ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CImageOptions_Destroy(IntPtr argCImageOptions, ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int IsNullObject(IntPtr argCObjPtr);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IDRSNET.CImageFileFormat.FileFormat CImageOptions_GetFileFormat(IntPtr argCImageOptions,
                   ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CImageOptions_SetFileFormat(IntPtr argCImageOptions,
                   IDRSNET.CImageFileFormat.FileFormat fileFormat, ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int CImageOptions_IsAppendToExistingFile(IntPtr argCImageOptions,
                   ref idrs_exception pargException);


        internal WGImageOptions(IntPtr ptr, bool isFromCreate = false)
        {
            SetDllImportResolver();
            m_classPointer = ptr;
            m_isClassPointerFromCreate = isFromCreate;
        }

        internal IntPtr Create(IDRSNET.CImageFileFormat.FileFormat fileFormat)
        {
            idrs_exception ex = new idrs_exception();
            // The flag becomes true only after the error check, so Destroy will not free the
            // result of a failed create.
            m_isClassPointerFromCreate = false;
            m_classPointer = CImageOptions_Create(fileFormat, ref ex);
            if (ex.ErrorCode > 0)
            {
                throw new CIDRSException(ex);
            }
            m_isClassPointerFromCreate = true;

            return m_classPointer;
        }

        internal WGImageOptions()
        {
            SetDllImportResolver();
        }

        internal void Destroy()
        {
            // Only pointers made by Create are freed; success zeroes the pointer, and a native
            // error leaves it set and propagates.
            if ((m_isClassPointerFromCreate == false) || (m_classPointer == IntPtr.Zero)) return;
            idrs_exception ex = new idrs_exception();
            CImageOptions_Destroy(m_classPointer, ref ex);
            if (ex.ErrorCode > 0)
            {
                throw new CIDRSException(ex);
            }
            m_classPointer = IntPtr.Zero;
        }

        internal IntPtr GetPointer()
        {
            return m_classPointer;
        }

        /// <summary>
        /// Marks the new pointer as borrowed, so Destroy skips it.
        /// </summary>
        internal void SetPointer(IntPtr ptr)
        {
            m_classPointer = ptr;
            m_isClassPointerFromCreate = false;
        }

        internal IDRSNET.CImageFileFormat.FileFormat GetFileFormat()
        {
            idrs_exception ex = new idrs_exception();
            IDRSNET.CImageFileFormat.FileFormat Result = CImageOptions_GetFileFormat(m_classPointer, ref ex);
            if (ex.ErrorCode > 0)
            {
                throw new CIDRSException(ex);
            }
            return Result;
        }

        internal void SetFileFormat(
                   IDRSNET.CImageFileFormat.FileFormat fileFormat)
        {
            idrs_exception ex = new idrs_exception();
            CImageOptions_SetFileFormat(m_classPointer, fileFormat, ref ex);
            if (ex.ErrorCode > 0)
            {
                throw new CIDRSException(ex);
            }
        }

        internal Boolean IsAppendToExistingFile()
        {
            idrs_exception ex = new idrs_exception();
            int Result = CImageOptions_IsAppendToExistingFile(m_classPointer, ref ex);
            if (ex.ErrorCode > 0)
            {
                throw new CIDRSException(ex);
            }

            // Any nonzero int from native code reads as true, for example 1 or -1; only 0 gives
            // false.
            if (Result != 0)
                return true;
            return false;
        }

    };
}
