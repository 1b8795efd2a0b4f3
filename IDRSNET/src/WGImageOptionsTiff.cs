/*
 * Lets managed code read and change a native TIFF image-options object. Each method calls a Cdecl
 * export with the stored object pointer and an idrs_exception that the native side fills in, then
 * throws CIDRSException when its ErrorCode is above zero. The pointer comes either from Create,
 * which makes this wrapper the owner, or from the pointer constructor or SetPointer, which only
 * borrow it. Destroy frees the native object only when it is owned, so a borrowed pointer must be
 * released by whoever created it. Boolean options cross the boundary as ints: true goes in as 1
 * and false as 0, and any nonzero value read back counts as true.
 */
using System;
using System.Runtime.InteropServices;

namespace IDRSNET
{
    /// <summary>
    /// Wrapper glue class for TIFF image options.
    /// </summary>
    internal class WGImageOptionsTiff : WrapperGlue
    {
        #region Extern functions accessed via PInvoke layer.

        /// <summary>
        /// Every extern below binds to the library named by this constant. Each constructor calls
        /// SetDllImportResolver before returning, so it runs before any extern can be invoked
        /// through the instance.
        /// </summary>
        private const string m_strDllName = "idrsc16.dll";

        #region Create/destroy.
        [DllImport(m_strDllName, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr CImageOptionsTiff_Create(CImageOptionsTiff.IDRS_IMAGE_FILE_FORMAT_TIFF ifImageFormatTiff, ref idrs_exception pargException);

        /// <summary>
        /// This create variant also sets the append flag when the object is made. The flag is an
        /// int here, so Create(format, true) sends 1 and Create(format, false) sends 0.
        /// </summary>
        [DllImport(m_strDllName, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr CImageOptionsTiff_Create2(CImageOptionsTiff.IDRS_IMAGE_FILE_FORMAT_TIFF ifImageFormatTiff, int bAppendToExistingFile, ref idrs_exception pargException);

        [DllImport(m_strDllName, CallingConvention = CallingConvention.Cdecl)]
        private static extern void CImageOptionsTiff_Destroy(IntPtr argCImageOptionsTiff, ref idrs_exception pargException);
        #endregion

        #region IsNullObject
        [DllImport(m_strDllName, CallingConvention = CallingConvention.Cdecl)]
        private static extern int IsNullObject(IntPtr argCObjPtr);
        #endregion

        #region Get/set
        [DllImport(m_strDllName, CallingConvention = CallingConvention.Cdecl)]
        private static extern CImageOptionsTiff.IDRS_IMAGE_FILE_FORMAT_TIFF CImageOptionsTiff_GetImageFileFormatTiff(IntPtr argCImageOptionsTiff, ref idrs_exception pargException);

        [DllImport(m_strDllName, CallingConvention = CallingConvention.Cdecl)]
        private static extern void CImageOptionsTiff_SetImageFormatTiff(IntPtr argCImageOptionsTiff, CImageOptionsTiff.IDRS_IMAGE_FILE_FORMAT_TIFF ifImageFormatTiff, ref idrs_exception pargException);

        [DllImport(m_strDllName, CallingConvention = CallingConvention.Cdecl)]
        private static extern void CImageOptionsTiff_SetRowsPerStrip(IntPtr argCImageOptionsTiff, UInt32 uiRowsPerStrip, ref idrs_exception pargException);

        [DllImport(m_strDllName, CallingConvention = CallingConvention.Cdecl)]
        private static extern UInt32 CImageOptionsTiff_GetRowsPerStrip(IntPtr argCImageOptionsTiff, ref idrs_exception pargException);

        [DllImport(m_strDllName, CallingConvention = CallingConvention.Cdecl)]
        private static extern int CImageOptionsTiff_IsAppendToExistingFile(IntPtr argCImageOptionsTiff, ref idrs_exception pargException);

        [DllImport(m_strDllName, CallingConvention = CallingConvention.Cdecl)]
        private static extern void CImageOptionsTiff_SetAppendToExistingFile(IntPtr argCImageOptionsTiff, int bValue, ref idrs_exception pargException);

        [DllImport(m_strDllName, CallingConvention = CallingConvention.Cdecl)]
        private static extern int CImageOptionsTiff_GetWriteTiffHeader(IntPtr argCImageOptionsTiff, ref idrs_exception pargException);

        [DllImport(m_strDllName, CallingConvention = CallingConvention.Cdecl)]
        private static extern void CImageOptionsTiff_SetWriteTiffHeader(IntPtr argCImageOptionsTiff, int bValue, ref idrs_exception pargException);
        #endregion

        #endregion

        #region Constructor. 
        /// <summary>
        /// Wraps a pointer that already exists. isFromCreate defaults to false, so unless the
        /// caller passes true this wrapper only borrows the object and Destroy leaves it alive.
        /// </summary>
        internal WGImageOptionsTiff(IntPtr ptr, bool isFromCreate = false)
        {
            SetDllImportResolver();

            m_classPointer = ptr;
            m_isClassPointerFromCreate = isFromCreate;
        }
        #endregion

        #region Create/destroy
        internal IntPtr Create(CImageOptionsTiff.IDRS_IMAGE_FILE_FORMAT_TIFF ifImageFormatTiff)
        {
            idrs_exception objIDRSException;
            objIDRSException = new idrs_exception();

            // Ownership is cleared before the native call. If creation reports an error, the throw
            // below leaves the method and Destroy will not try to free whatever pointer came back.
            m_isClassPointerFromCreate = false;
            m_classPointer = CImageOptionsTiff_Create(ifImageFormatTiff, ref objIDRSException);
            // Only codes above zero count as failure. Zero and negative codes are treated as
            // success, and the returned pointer is kept.
            if (objIDRSException.ErrorCode > 0)
            {
                throw new CIDRSException(objIDRSException);
            }

            // This line runs only after a successful native create. From here on, Destroy is
            // responsible for freeing the object.
            m_isClassPointerFromCreate = true;
            return m_classPointer;
        }

        /// <summary>
        /// Takes the same ownership steps as the single-argument Create, but calls the export that
        /// also takes the append flag.
        /// </summary>
        internal IntPtr Create(CImageOptionsTiff.IDRS_IMAGE_FILE_FORMAT_TIFF ifImageFormatTiff, bool bAppendToExistingFile)
        {
            idrs_exception objIDRSException;
            objIDRSException = new idrs_exception();

            m_isClassPointerFromCreate = false;
            m_classPointer = CImageOptionsTiff_Create2(ifImageFormatTiff, bAppendToExistingFile ? 1 : 0, ref objIDRSException);
            if (objIDRSException.ErrorCode > 0)
            {
                throw new CIDRSException(objIDRSException);
            }

            m_isClassPointerFromCreate = true;
            return m_classPointer;
        }

        /// <summary>
        /// This form sets no pointer of its own. Call Create before any getter or setter, because
        /// each of them passes the stored pointer straight to native code.
        /// </summary>
        internal WGImageOptionsTiff()
        {
            SetDllImportResolver();
        }

        internal void Destroy()
        {
            // Returns without any native work for a borrowed pointer or a zero pointer. A second
            // Destroy after a successful one therefore does nothing.
            if (m_isClassPointerFromCreate == false ||
                m_classPointer == System.IntPtr.Zero)
            {
                return;
            }

            idrs_exception objIDRSException;
            objIDRSException = new idrs_exception();

            CImageOptionsTiff_Destroy(m_classPointer, ref objIDRSException);
            if (objIDRSException.ErrorCode > 0)
            {
                throw new CIDRSException(objIDRSException);
            }

            // The pointer is cleared only after the native destroy succeeds. If that call reports
            // an error, the throw skips this line, ownership stays set, and a later Destroy tries
            // again.
            m_classPointer = System.IntPtr.Zero;
        }
        #endregion

        #region System functions
        internal IntPtr GetPointer()
        {
            return m_classPointer;
        }

        /// <summary>
        /// Adopts the pointer as borrowed, so Destroy will not free it. Any object this wrapper
        /// made through Create is no longer tracked once it is replaced here.
        /// </summary>
        internal void SetPointer(IntPtr ptr)
        {
            m_classPointer = ptr;
            m_isClassPointerFromCreate = false;
        }
        #endregion

        #region Special functions
        /// <summary>
        /// The native result is returned only after the error check passes; on an error
        /// CIDRSException is thrown instead.
        /// </summary>
        internal CImageOptionsTiff.IDRS_IMAGE_FILE_FORMAT_TIFF GetImageFileFormatTiff()
        {
            idrs_exception objIDRSException;
            objIDRSException = new idrs_exception();

            CImageOptionsTiff.IDRS_IMAGE_FILE_FORMAT_TIFF enumRetVal = CImageOptionsTiff_GetImageFileFormatTiff(m_classPointer, ref objIDRSException);
            if (objIDRSException.ErrorCode > 0)
            {
                throw new CIDRSException(objIDRSException);
            }

            return enumRetVal;
        }

        internal void SetImageFormatTiff(CImageOptionsTiff.IDRS_IMAGE_FILE_FORMAT_TIFF ifImageFormatTiff)
        {
            idrs_exception objIDRSException;
            objIDRSException = new idrs_exception();

            CImageOptionsTiff_SetImageFormatTiff(m_classPointer, ifImageFormatTiff, ref objIDRSException);
            if (objIDRSException.ErrorCode > 0)
            {
                throw new CIDRSException(objIDRSException);
            }
        }

        /// <summary>
        /// No range check is done here. The 32-bit unsigned count goes to native code as it is, and
        /// a rejection would come back through the exception structure and be thrown.
        /// </summary>
        internal void SetRowsPerStrip(UInt32 uiRowsPerStrip)
        {
            idrs_exception objIDRSException;
            objIDRSException = new idrs_exception();

            CImageOptionsTiff_SetRowsPerStrip(m_classPointer, uiRowsPerStrip, ref objIDRSException);
            if (objIDRSException.ErrorCode > 0)
            {
                throw new CIDRSException(objIDRSException);
            }
        }

        internal UInt32 GetRowsPerStrip()
        {
            idrs_exception objIDRSException;
            objIDRSException = new idrs_exception();

            UInt32 uiRetVal = CImageOptionsTiff_GetRowsPerStrip(m_classPointer, ref objIDRSException);
            if (objIDRSException.ErrorCode > 0)
            {
                throw new CIDRSException(objIDRSException);
            }

            return uiRetVal;
        }

        internal bool IsAppendToExistingFile()
        {
            idrs_exception objIDRSException;
            objIDRSException = new idrs_exception();

            int iRetVal = CImageOptionsTiff_IsAppendToExistingFile(m_classPointer, ref objIDRSException);
            if (objIDRSException.ErrorCode > 0)
            {
                throw new CIDRSException(objIDRSException);
            }
            // Any nonzero result, for example 1 or 2, gives true; only 0 gives false.
            if (iRetVal != 0)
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
            idrs_exception objIDRSException;
            objIDRSException = new idrs_exception();

            CImageOptionsTiff_SetAppendToExistingFile(m_classPointer, bValue ? 1 : 0, ref objIDRSException);
            if (objIDRSException.ErrorCode > 0)
            {
                throw new CIDRSException(objIDRSException);
            }
        }

        internal bool GetWriteTiffHeader()
        {
            idrs_exception objIDRSException;
            objIDRSException = new idrs_exception();

            int iRetVal = CImageOptionsTiff_GetWriteTiffHeader(m_classPointer, ref objIDRSException);
            if (objIDRSException.ErrorCode > 0)
            {
                throw new CIDRSException(objIDRSException);
            }

            // Uses the same nonzero-is-true conversion as IsAppendToExistingFile.
            if (iRetVal != 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        internal void SetWriteTiffHeader(bool bValue)
        {
            idrs_exception objIDRSException;
            objIDRSException = new idrs_exception();

            CImageOptionsTiff_SetWriteTiffHeader(m_classPointer, bValue ? 1 : 0, ref objIDRSException);
            if (objIDRSException.ErrorCode > 0)
            {
                throw new CIDRSException(objIDRSException);
            }
        }
        #endregion
    }
}
