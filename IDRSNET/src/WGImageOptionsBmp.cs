/*
 * Wraps a native BMP image-options object behind internal methods that call exported C functions
 * through P/Invoke. Create allocates the native object and marks it owned, the pointer constructor
 * or SetPointer adopts an existing one without ownership, and Destroy frees it only when owned.
 * Each method call hands the native function a fresh idrs_exception by reference and rethrows a
 * positive ErrorCode as CIDRSException.
 */
using System;
using System.Runtime.InteropServices;

namespace IDRSNET
{
    internal class WGImageOptionsBmp : WrapperGlue
    {
        #region DLLImports

        /// <summary>
        /// These imports use the Cdecl convention, and the functions that take an idrs_exception
        /// report failure by filling that struct, which is passed by reference, rather than through
        /// the return value.
        /// </summary>
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr CImageOptionsBmp_Create(
            CImageOptionsBmp.IDRS_IMAGE_FILE_FORMAT_BMP_COMPRESSION ifImageFormatBmp,
            ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern void CImageOptionsBmp_Destroy(
            IntPtr argCImageOptionsBmp,
            ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern int IsNullObject(
            IntPtr argCObjPtr);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern CImageOptionsBmp.IDRS_IMAGE_FILE_FORMAT_BMP_COMPRESSION CImageOptionsBmp_GetImageFileFormatBmp(
            IntPtr argCImageOptionsBmp,
            ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern void CImageOptionsBmp_SetImageFileFormatBmp(
            IntPtr argCImageOptionsBmp,
            CImageOptionsBmp.IDRS_IMAGE_FILE_FORMAT_BMP_COMPRESSION ifImageFormatBmp,
            ref idrs_exception pargException);			
        
        #endregion

        /// <summary>
        /// Wraps an existing native pointer, and with the default isFromCreate of false, Destroy
        /// later leaves that object alone.
        /// </summary>
        internal WGImageOptionsBmp(IntPtr ptr, bool isFromCreate = false)
        {
        	SetDllImportResolver();
        	
            m_classPointer = ptr;
            m_isClassPointerFromCreate = isFromCreate;
        }

        internal IntPtr Create(CImageOptionsBmp.IDRS_IMAGE_FILE_FORMAT_BMP_COMPRESSION ifImageFormatBmp)
        {
            idrs_exception exc = new idrs_exception();
            // Ownership is cleared before the native call, so if creation fails and the exception
            // is thrown, Destroy will not try to free whatever pointer came back.
            m_isClassPointerFromCreate = false;

            m_classPointer = CImageOptionsBmp_Create(ifImageFormatBmp,
                                                        ref exc);

            // Only a positive error code counts as failure, and a zero or negative code lets the
            // call succeed.
            if (exc.ErrorCode > 0)
            {
                throw new CIDRSException(exc);
            }

            m_isClassPointerFromCreate = true;
            return m_classPointer;
        }

        internal WGImageOptionsBmp()
        {
        	SetDllImportResolver();
        }

        internal void Destroy()
        {
            if (m_isClassPointerFromCreate == false || m_classPointer == IntPtr.Zero)
            {
                return;
            }

            idrs_exception exc = new idrs_exception();

            CImageOptionsBmp_Destroy(m_classPointer,
                                        ref exc);

            if (exc.ErrorCode > 0)
            {
                throw new CIDRSException(exc);
            }

            // Cleared only after a successful destroy, so a second Destroy returns early instead
            // of freeing the same object again.
            m_classPointer = IntPtr.Zero;
        }

        internal IntPtr GetPointer()
        {
            return m_classPointer;
        }

        /// <summary>
        /// Adopts the pointer as borrowed, and clearing the flag means Destroy will not free it.
        /// </summary>
        internal void SetPointer(IntPtr ptr)
        {
            m_classPointer = ptr;
            m_isClassPointerFromCreate = false;
        }

        internal CImageOptionsBmp.IDRS_IMAGE_FILE_FORMAT_BMP_COMPRESSION GetImageFileFormatBmp()
        {
            idrs_exception exc = new idrs_exception();

            CImageOptionsBmp.IDRS_IMAGE_FILE_FORMAT_BMP_COMPRESSION ret_val;

            ret_val = CImageOptionsBmp_GetImageFileFormatBmp(m_classPointer,
                                                                     ref exc);

            // When an error is reported, the value read from the native side is discarded and the
            // exception is thrown instead.
            if (exc.ErrorCode > 0)
            {
                throw new CIDRSException(exc);
            }

            return ret_val;
        }

        internal void SetImageFileFormatBmp(CImageOptionsBmp.IDRS_IMAGE_FILE_FORMAT_BMP_COMPRESSION ifImageFormatBmp)
        {
            idrs_exception exc = new idrs_exception();

            CImageOptionsBmp_SetImageFileFormatBmp(m_classPointer,
                                                                     ifImageFormatBmp,
                                                                     ref exc);

            if (exc.ErrorCode > 0)
            {
                throw new CIDRSException(exc);
            }
        }

    }
}
