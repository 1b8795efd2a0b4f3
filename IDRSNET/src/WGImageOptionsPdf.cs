/*
 * Wraps a native PDF image-options object that carries an append-to-existing-file flag and a JPEG
 * compression quality factor. Booleans cross the native boundary as int: the wrapper sends true as
 * 1 and false as 0, and treats any non-zero int it reads back as true. Create allocates and owns
 * the native object, the pointer constructor and SetPointer borrow one, and Destroy frees only
 * what was created. Each method passes an idrs_exception by reference and rethrows a positive
 * ErrorCode as CIDRSException.
 */
using System;
using System.Runtime.InteropServices;

namespace IDRSNET
{
    internal class WGImageOptionsPdf : WrapperGlue
    {
        #region DLLImports

        /// <summary>
        /// The append flag is declared as int, so callers convert a bool to 1 or 0 before the call,
        /// and values read back are compared against zero.
        /// </summary>
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr CImageOptionsPdf_Create(
            int bAppendToExistingFile,
            uint uiJpegCompressionQualityFactor,
            ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern void CImageOptionsPdf_Destroy(
            IntPtr argCImageOptionsPdf,
            ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern int IsNullObject(
            IntPtr argCObjPtr);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern int CImageOptionsPdf_IsAppendToExistingFile(
            IntPtr argCImageOptionsPdf,
            ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern void CImageOptionsPdf_SetAppendToExistingFile(
            IntPtr argCImageOptionsPdf,
            int bValue,
            ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern uint CImageOptionsPdf_GetJpegCompressionQualityFactor(
            IntPtr argCImageOptionsPdf,
            ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern void CImageOptionsPdf_SetJpegCompressionQualityFactor(
            IntPtr argCImageOptionsPdf,
            uint uiJpegCompressionQualityFactor,
            ref idrs_exception pargException);			
        
        #endregion

        internal WGImageOptionsPdf(IntPtr ptr, bool isFromCreate = false)
        {
        	SetDllImportResolver();
        	
            m_classPointer = ptr;
            m_isClassPointerFromCreate = isFromCreate;
        }

        /// <summary>
        /// Example: Create(true, 75) calls the native constructor with 1 and 75, then marks the
        /// returned pointer as owned.
        /// </summary>
        internal IntPtr Create(bool bAppendToExistingFile, uint uiJpegCompressionQualityFactor)
        {
            idrs_exception exc = new idrs_exception();
            // Cleared first so a failed creation never leaves the wrapper owning a pointer.
            m_isClassPointerFromCreate = false;

            m_classPointer = CImageOptionsPdf_Create(bAppendToExistingFile ? 1 : 0, uiJpegCompressionQualityFactor, ref exc);

            if (exc.ErrorCode > 0)
            {
                throw new CIDRSException(exc);
            }

            m_isClassPointerFromCreate = true;
            return m_classPointer;
        }

        internal WGImageOptionsPdf()
        {
        	SetDllImportResolver();
        }

        internal void Destroy()
        {
            // Borrowed pointers and already-freed ones are skipped without a native call, which
            // leaves those objects untouched.
            if (m_isClassPointerFromCreate == false || m_classPointer == IntPtr.Zero)
            {
                return;
            }

            idrs_exception exc = new idrs_exception();

            CImageOptionsPdf_Destroy(m_classPointer, ref exc);

            if (exc.ErrorCode > 0)
            {
                throw new CIDRSException(exc);
            }

            // Cleared only after the native destroy succeeds; if it throws, both the pointer and
            // the ownership flag are kept.
            m_classPointer = IntPtr.Zero;
        }

        internal IntPtr GetPointer()
        {
            return m_classPointer;
        }

        internal void SetPointer(IntPtr ptr)
        {
            m_classPointer = ptr;
            m_isClassPointerFromCreate = false;
        }

        internal bool IsAppendToExistingFile()
        {
            idrs_exception exc = new idrs_exception();

            int ret_val;

            ret_val = CImageOptionsPdf_IsAppendToExistingFile(m_classPointer, ref exc);

            if (exc.ErrorCode > 0)
            {
                throw new CIDRSException(exc);
            }
            
            // Any non-zero value counts as true: for example, 1 and 255 both yield true, and only
            // 0 yields false.
            if (ret_val != 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        internal void SetAppendToExistingFile(bool bValue)
        {
            idrs_exception exc = new idrs_exception();

            // Converts the bool to the int that the import declares, with true becoming 1 and
            // false becoming 0.
            CImageOptionsPdf_SetAppendToExistingFile(m_classPointer, bValue ? 1 : 0, ref exc);

            if (exc.ErrorCode > 0)
            {
                throw new CIDRSException(exc);
            }
        }

        internal uint GetJpegCompressionQualityFactor()
        {
            idrs_exception exc = new idrs_exception();

            uint ret_val;

            ret_val = CImageOptionsPdf_GetJpegCompressionQualityFactor(m_classPointer, ref exc);

            if (exc.ErrorCode > 0)
            {
                throw new CIDRSException(exc);
            }

            return ret_val;
        }

        internal void SetJpegCompressionQualityFactor(uint uiJpegCompressionQualityFactor)
        {
            idrs_exception exc = new idrs_exception();

            // The quality factor is forwarded unchanged, and no range check happens in this
            // wrapper.
            CImageOptionsPdf_SetJpegCompressionQualityFactor(m_classPointer, uiJpegCompressionQualityFactor, ref exc);

            if (exc.ErrorCode > 0)
            {
                throw new CIDRSException(exc);
            }
        }

    }
}
