/*
 * Wraps a native PNG image-options object that stores a PNG format value, chosen at creation, and
 * a compression level. Values of CImageOptionsPng.IDRS_IMAGE_FILE_FORMAT_PNG and CompressionLevel
 * are marshalled to and from the native functions by value, with no validation in the wrapper. The
 * native pointer and its ownership flag live in inherited fields: Create sets both, SetPointer and
 * the pointer constructor set a borrowed pointer, and Destroy frees only an owned one.
 */
using System;
using System.Runtime.InteropServices;

namespace IDRSNET
{
    internal class WGImageOptionsPng : WrapperGlue
    {
        #region DLLImports

        /// <summary>
        /// The creation, destruction and accessor imports each take a ref idrs_exception that the
        /// native function fills on failure, and the managed methods check it after every such
        /// call.
        /// </summary>
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr CImageOptionsPng_Create(
            CImageOptionsPng.IDRS_IMAGE_FILE_FORMAT_PNG ifImageFormatPng,
            ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern void CImageOptionsPng_Destroy(
            IntPtr argCImageOptionsPng,
            ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern int IsNullObject(
            IntPtr argCObjPtr);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern CImageOptionsPng.IDRS_IMAGE_FILE_FORMAT_PNG CImageOptionsPng_GetImageFileFormatPng(
            IntPtr argCImageOptionsPng,
            ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern void CImageOptionsPng_SetImageFileFormatPng(
            IntPtr argCImageOptionsPng,
            CImageOptionsPng.IDRS_IMAGE_FILE_FORMAT_PNG ifImageFormatPng,
            ref idrs_exception pargException);

        /// <summary>
        /// CompressionLevel is the declared return type, so its enum values must line up with the
        /// values the native export returns.
        /// </summary>
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern CompressionLevel CImageOptionsPng_GetCompressionLevel(
            IntPtr argCImageOptionsPng,
            ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern void CImageOptionsPng_SetCompressionLevel(
            IntPtr argCImageOptionsPng,
            CompressionLevel evCompressionLevel,
            ref idrs_exception pargException);			
        
        #endregion

        /// <summary>
        /// isFromCreate decides whether Destroy will free the wrapped pointer, and it defaults to
        /// false, which means borrowed.
        /// </summary>
        internal WGImageOptionsPng(IntPtr ptr, bool isFromCreate = false)
        {
        	SetDllImportResolver();
        	
            m_classPointer = ptr;
            m_isClassPointerFromCreate = isFromCreate;
        }

        internal IntPtr Create(CImageOptionsPng.IDRS_IMAGE_FILE_FORMAT_PNG ifImageFormatPng)
        {
            idrs_exception exc = new idrs_exception();
            // Cleared before the call, so if creation throws, Destroy treats whatever pointer came
            // back as not owned.
            m_isClassPointerFromCreate = false;

            m_classPointer = CImageOptionsPng_Create(ifImageFormatPng,
                                                        ref exc);

            if (exc.ErrorCode > 0)
            {
                throw new CIDRSException(exc);
            }

            m_isClassPointerFromCreate = true;
            return m_classPointer;
        }

        /// <summary>
        /// No pointer is set here, so Create or SetPointer must run before the getters and setters.
        /// </summary>
        internal WGImageOptionsPng()
        {
        	SetDllImportResolver();
        }

        internal void Destroy()
        {
            // Returns without a native call for borrowed or zeroed pointers, so repeated Destroy
            // calls do nothing after the first success.
            if (m_isClassPointerFromCreate == false || m_classPointer == IntPtr.Zero)
            {
                return;
            }

            idrs_exception exc = new idrs_exception();

            CImageOptionsPng_Destroy(m_classPointer,
                                        ref exc);

            if (exc.ErrorCode > 0)
            {
                throw new CIDRSException(exc);
            }

            // Zeroed after success so that later Destroy calls hit the early return.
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

        internal CImageOptionsPng.IDRS_IMAGE_FILE_FORMAT_PNG GetImageFileFormatPng()
        {
            idrs_exception exc = new idrs_exception();

            CImageOptionsPng.IDRS_IMAGE_FILE_FORMAT_PNG ret_val;

            ret_val = CImageOptionsPng_GetImageFileFormatPng(m_classPointer,
                                                                     ref exc);

            // On error the returned enum value is ignored, and the thrown exception is built from
            // the filled idrs_exception.
            if (exc.ErrorCode > 0)
            {
                throw new CIDRSException(exc);
            }

            return ret_val;
        }

        internal void SetImageFileFormatPng(CImageOptionsPng.IDRS_IMAGE_FILE_FORMAT_PNG ifImageFormatPng)
        {
            idrs_exception exc = new idrs_exception();

            CImageOptionsPng_SetImageFileFormatPng(m_classPointer,
                                                                     ifImageFormatPng,
                                                                     ref exc);

            if (exc.ErrorCode > 0)
            {
                throw new CIDRSException(exc);
            }
        }

        internal CompressionLevel GetCompressionLevel()
        {
            idrs_exception exc = new idrs_exception();

            CompressionLevel ret_val;

            ret_val = CImageOptionsPng_GetCompressionLevel(m_classPointer,
                                                                     ref exc);

            if (exc.ErrorCode > 0)
            {
                throw new CIDRSException(exc);
            }

            return ret_val;
        }

        internal void SetCompressionLevel(CompressionLevel evCompressionLevel)
        {
            idrs_exception exc = new idrs_exception();

            // The level is passed as is, and an out-of-range enum value is not rejected by this
            // wrapper.
            CImageOptionsPng_SetCompressionLevel(m_classPointer,
                                                                     evCompressionLevel,
                                                                     ref exc);

            if (exc.ErrorCode > 0)
            {
                throw new CIDRSException(exc);
            }
        }

    }
}
