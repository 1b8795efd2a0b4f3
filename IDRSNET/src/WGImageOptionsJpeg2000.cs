/*
 * Wraps a native JPEG 2000 image-options object holding a target size that is fixed at creation
 * and adjustable afterwards. Create hands the size and a reserved value to the native constructor,
 * stores the returned pointer and marks it owned, and Destroy frees only owned pointers and then
 * zeroes the field. GetTargetSize and SetTargetSize act on the current pointer and turn a positive
 * ErrorCode in the idrs_exception into CIDRSException.
 */
using System;
using System.Runtime.InteropServices;

namespace IDRSNET
{
    internal class WGImageOptionsJpeg2000 : WrapperGlue
    {
        #region DLLImports

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr CImageOptionsJpeg2000_Create(
            uint uiTargetSize,
            uint uiReserved,
            ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern void CImageOptionsJpeg2000_Destroy(
            IntPtr argCImageOptionsJpeg2000,
            ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern int IsNullObject(
            IntPtr argCObjPtr);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern uint CImageOptionsJpeg2000_GetTargetSize(
            IntPtr argCImageOptionsJpeg2000,
            ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern void CImageOptionsJpeg2000_SetTargetSize(
            IntPtr argCImageOptionsJpeg2000,
            uint uiTargetSize,
            ref idrs_exception pargException);			
        
        #endregion

        /// <summary>
        /// Wraps a native object obtained elsewhere; pass isFromCreate as true only when this
        /// wrapper should free it in Destroy.
        /// </summary>
        internal WGImageOptionsJpeg2000(IntPtr ptr, bool isFromCreate = false)
        {
        	SetDllImportResolver();
        	
            m_classPointer = ptr;
            m_isClassPointerFromCreate = isFromCreate;
        }

        internal IntPtr Create(uint uiTargetSize, uint uiReserved)
        {
            idrs_exception exc = new idrs_exception();
            m_isClassPointerFromCreate = false;

            m_classPointer = CImageOptionsJpeg2000_Create(uiTargetSize, uiReserved, ref exc);

            if (exc.ErrorCode > 0)
            {
                throw new CIDRSException(exc);
            }

            // Reached only when no error was reported, so a failed Create leaves the wrapper
            // owning nothing.
            m_isClassPointerFromCreate = true;
            return m_classPointer;
        }

        internal WGImageOptionsJpeg2000()
        {
        	SetDllImportResolver();
        }

        internal void Destroy()
        {
            // Example: Create followed by two Destroy calls frees the object once, because the
            // first call zeroes the pointer and the second returns here.
            if (m_isClassPointerFromCreate == false || m_classPointer == IntPtr.Zero)
            {
                return;
            }

            idrs_exception exc = new idrs_exception();

            CImageOptionsJpeg2000_Destroy(m_classPointer, ref exc);

            if (exc.ErrorCode > 0)
            {
                throw new CIDRSException(exc);
            }

            m_classPointer = IntPtr.Zero;
        }

        internal IntPtr GetPointer()
        {
            return m_classPointer;
        }

        /// <summary>
        /// Replacing the pointer also drops ownership, so the adopted object is never freed by this
        /// wrapper's Destroy.
        /// </summary>
        internal void SetPointer(IntPtr ptr)
        {
            m_classPointer = ptr;
            m_isClassPointerFromCreate = false;
        }

        internal uint GetTargetSize()
        {
            idrs_exception exc = new idrs_exception();

            uint ret_val;

            ret_val = CImageOptionsJpeg2000_GetTargetSize(m_classPointer, ref exc);

            if (exc.ErrorCode > 0)
            {
                throw new CIDRSException(exc);
            }

            // The target size is returned exactly as the native side reports it, with no
            // conversion.
            return ret_val;
        }

        internal void SetTargetSize(uint uiTargetSize)
        {
            idrs_exception exc = new idrs_exception();

            CImageOptionsJpeg2000_SetTargetSize(m_classPointer, uiTargetSize, ref exc);

            if (exc.ErrorCode > 0)
            {
                throw new CIDRSException(exc);
            }
        }

    }
}
