/*
 * Lets managed code create, free and configure a native image-processing options object, which
 * here holds only the background cleanup algorithm. Every call passes the stored pointer with an
 * idrs_exception and throws CIDRSException when ErrorCode is above zero. Create makes the wrapper
 * the owner of the native object, while the pointer constructor and SetPointer only borrow one,
 * and Destroy frees only an owned object.
 */
using System;
using System.Runtime.InteropServices;

namespace IDRSNET
{
    /// <summary>
    /// Wrapper glue class for image processing options.
    /// </summary>
    internal class WGImageProcessingOptions : WrapperGlue
    {
        #region Extern functions accessed via PInvoke layer.

        private const string m_strDllName = "idrsc16.dll";

        #region Create/destroy.
        /// <summary>
        /// Unlike the TIFF and interpolation create exports, this one takes no arguments besides
        /// the exception structure.
        /// </summary>
        [DllImport(m_strDllName, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr CImageProcessingOptions_Create(ref idrs_exception pargException);
        [DllImport(m_strDllName, CallingConvention = CallingConvention.Cdecl)]
        private static extern void CImageProcessingOptions_Destroy(IntPtr argCImageProcessingOptions, ref idrs_exception pargException);
        #endregion

        #region IsNullObject
        [DllImport(m_strDllName, CallingConvention = CallingConvention.Cdecl)]
        private static extern int IsNullObject(IntPtr argCObjPtr);
        #endregion

        #region Get/set
        [DllImport(m_strDllName, CallingConvention = CallingConvention.Cdecl)]
        private static extern void CImageProcessingOptions_SetBackgroundCleanupAlgorithm(IntPtr argCImageProcessingOptions, BackgroundCleanupAlgorithm evBackgroundCleanupAlgorithm, ref idrs_exception pargException);
        [DllImport(m_strDllName, CallingConvention = CallingConvention.Cdecl)]
        private static extern BackgroundCleanupAlgorithm CImageProcessingOptions_GetBackgroundCleanupAlgorithm(IntPtr argCImageProcessingOptions, ref idrs_exception pargException);
        #endregion

        #endregion

        #region Constructor. 
        /// <summary>
        /// With isFromCreate left at false, the wrapped object is borrowed and Destroy will not
        /// release it.
        /// </summary>
        internal WGImageProcessingOptions(IntPtr ptr, bool isFromCreate = false)
        {
            SetDllImportResolver();

            m_classPointer = ptr;
            m_isClassPointerFromCreate = isFromCreate;
        }
        #endregion

        #region Create/destroy
        internal IntPtr Create()
        {
            idrs_exception objIDRSException;
            objIDRSException = new idrs_exception();

            // Ownership is cleared first, so a create that reports an error leaves nothing for
            // Destroy to free.
            m_isClassPointerFromCreate = false;
            m_classPointer = CImageProcessingOptions_Create(ref objIDRSException);
            if (objIDRSException.ErrorCode > 0)
            {
                throw new CIDRSException(objIDRSException);
            }

            // Ownership is claimed only after the error check passes.
            m_isClassPointerFromCreate = true;
            return m_classPointer;
        }

        internal WGImageProcessingOptions()
        {
            SetDllImportResolver();
        }

        internal void Destroy()
        {
            // A borrowed pointer or a zero pointer makes Destroy a no-op, so calling it twice is
            // harmless.
            if (m_isClassPointerFromCreate == false ||
                m_classPointer == System.IntPtr.Zero)
            {
                return;
            }

            idrs_exception objIDRSException;
            objIDRSException = new idrs_exception();

            CImageProcessingOptions_Destroy(m_classPointer, ref objIDRSException);
            if (objIDRSException.ErrorCode > 0)
            {
                throw new CIDRSException(objIDRSException);
            }

            // The pointer stays set if the native destroy throws, which lets a later Destroy
            // retry.
            m_classPointer = System.IntPtr.Zero;
        }
        #endregion

        #region System functions
        internal IntPtr GetPointer()
        {
            return m_classPointer;
        }

        /// <summary>
        /// After this call Destroy never frees the adopted object, even if the wrapper owned its
        /// earlier one.
        /// </summary>
        internal void SetPointer(IntPtr ptr)
        {
            m_classPointer = ptr;
            m_isClassPointerFromCreate = false;
        }
        #endregion

        #region Special functions
        /// <summary>
        /// The enum value is marshalled directly, with no check on the managed side; a value the
        /// native side refuses comes back as a thrown CIDRSException.
        /// </summary>
        internal void SetBackgroundCleanupAlgorithm(BackgroundCleanupAlgorithm evBackgroundCleanupAlgorithm)
        {
            idrs_exception objIDRSException;
            objIDRSException = new idrs_exception();

            CImageProcessingOptions_SetBackgroundCleanupAlgorithm(m_classPointer, evBackgroundCleanupAlgorithm, ref objIDRSException);
            if (objIDRSException.ErrorCode > 0)
            {
                throw new CIDRSException(objIDRSException);
            }
        }

        internal BackgroundCleanupAlgorithm GetBackgroundCleanupAlgorithm()
        {
            idrs_exception objIDRSException;
            objIDRSException = new idrs_exception();

            // This value is returned only when no error code above zero was reported.
            BackgroundCleanupAlgorithm enumRetVal = CImageProcessingOptions_GetBackgroundCleanupAlgorithm(m_classPointer, ref objIDRSException);
            if (objIDRSException.ErrorCode > 0)
            {
                throw new CIDRSException(objIDRSException);
            }

            return enumRetVal;
        }
        #endregion
    }
}
