/*
 * Wraps a native JPEG image-options object whose quality factor is set at creation and can be read
 * or changed later through P/Invoke calls. The wrapper keeps the native pointer and an ownership
 * flag, and only Create sets that flag, so Destroy frees just the objects it allocated. After each
 * native call the filled idrs_exception is checked, and a positive ErrorCode becomes
 * CIDRSException.
 */
using System;
using System.Runtime.InteropServices;

namespace IDRSNET
{
    internal class WGImageOptionsJpeg : WrapperGlue
    {
        #region DLLImports

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr CImageOptionsJpeg_Create(
            uint uiQualityFactor,
            uint uiReserved,
            ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern void CImageOptionsJpeg_Destroy(
            IntPtr argCImageOptionsJpeg,
            ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern int IsNullObject(
            IntPtr argCObjPtr);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern uint CImageOptionsJpeg_GetQualityFactor(
            IntPtr argCImageOptionsJpeg,
            ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern void CImageOptionsJpeg_SetQualityFactor(
            IntPtr argCImageOptionsJpeg,
            uint uiQualityFactor,
            ref idrs_exception pargException);			
        
        #endregion

        internal WGImageOptionsJpeg(IntPtr ptr, bool isFromCreate = false)
        {
        	SetDllImportResolver();
        	
            m_classPointer = ptr;
            m_isClassPointerFromCreate = isFromCreate;
        }

        /// <summary>
        /// Both arguments go to the native constructor unchanged, and uiReserved is neither checked
        /// nor interpreted here.
        /// </summary>
        internal IntPtr Create(uint uiQualityFactor, uint uiReserved)
        {
            idrs_exception exc = new idrs_exception();
            m_isClassPointerFromCreate = false;

            // If the native side reports an error, m_classPointer still holds whatever was
            // returned, but the ownership flag stays false.
            m_classPointer = CImageOptionsJpeg_Create(uiQualityFactor, uiReserved, ref exc);

            if (exc.ErrorCode > 0)
            {
                throw new CIDRSException(exc);
            }

            m_isClassPointerFromCreate = true;
            return m_classPointer;
        }

        /// <summary>
        /// Leaves the pointer unset, so Create or SetPointer has to run before any getter or
        /// setter.
        /// </summary>
        internal WGImageOptionsJpeg()
        {
        	SetDllImportResolver();
        }

        internal void Destroy()
        {
            if (m_isClassPointerFromCreate == false || m_classPointer == IntPtr.Zero)
            {
                return;
            }

            // A fresh struct is used for each call, so an error code left from an earlier call
            // cannot trigger a throw here.
            idrs_exception exc = new idrs_exception();

            CImageOptionsJpeg_Destroy(m_classPointer, ref exc);

            if (exc.ErrorCode > 0)
            {
                throw new CIDRSException(exc);
            }

            // Zeroed only after a successful destroy, so a repeated Destroy hits the early return.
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

        internal uint GetQualityFactor()
        {
            idrs_exception exc = new idrs_exception();

            uint ret_val;

            ret_val = CImageOptionsJpeg_GetQualityFactor(m_classPointer, ref exc);

            if (exc.ErrorCode > 0)
            {
                throw new CIDRSException(exc);
            }

            return ret_val;
        }

        internal void SetQualityFactor(uint uiQualityFactor)
        {
            idrs_exception exc = new idrs_exception();

            // The quality factor is passed through without any range check in this wrapper.
            CImageOptionsJpeg_SetQualityFactor(m_classPointer, uiQualityFactor, ref exc);

            if (exc.ErrorCode > 0)
            {
                throw new CIDRSException(exc);
            }
        }

    }
}
