/*
 * Wraps a native TIFF load options object that carries a page index. Create builds it with an
 * initial index, and GetPageIndex and SetPageIndex read and change that index later. The inherited
 * pointer and ownership flag decide whether Destroy frees the native object, and every failure
 * reported through idrs_exception is thrown as CIDRSException.
 */
using System;
using System.Runtime.InteropServices;

namespace IDRSNET
{
    internal class WGImageLoadOptionsTiff : WrapperGlue
    {
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr CImageLoadOptionsTiff_Create(uint uiPageIndex, ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CImageLoadOptionsTiff_Destroy(IntPtr argCImageLoadOptionsTiff, ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int IsNullObject(IntPtr argCObjPtr);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern uint CImageLoadOptionsTiff_GetPageIndex(IntPtr argCImageLoadOptionsTiff, ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CImageLoadOptionsTiff_SetPageIndex(IntPtr argCImageLoadOptionsTiff,
                   uint uiPageIndex, ref idrs_exception pargException);


        internal WGImageLoadOptionsTiff(IntPtr ptr, bool isFromCreate = false)
        {
            SetDllImportResolver();
            m_classPointer = ptr;
            m_isClassPointerFromCreate = isFromCreate;
        }

        internal IntPtr Create(uint uiPageIndex)
        {
            idrs_exception ex = new idrs_exception();
            // Ownership is set only after the error check passes, so a create that reports an
            // error is never freed by Destroy.
            m_isClassPointerFromCreate = false;
            m_classPointer = CImageLoadOptionsTiff_Create(uiPageIndex, ref ex);
            if (ex.ErrorCode > 0)
            {
                throw new CIDRSException(ex);
            }
            m_isClassPointerFromCreate = true;

            return m_classPointer;
        }

        internal WGImageLoadOptionsTiff()
        {
            SetDllImportResolver();
        }

        internal void Destroy()
        {
            // Returns early for borrowed or zeroed pointers; on success the pointer is cleared so
            // repeat calls are harmless, while a native error leaves it in place.
            if ((m_isClassPointerFromCreate == false) || (m_classPointer == IntPtr.Zero)) return;
            idrs_exception ex = new idrs_exception();
            CImageLoadOptionsTiff_Destroy(m_classPointer, ref ex);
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
        /// The adopted pointer is treated as borrowed, so Destroy will not free it.
        /// </summary>
        internal void SetPointer(IntPtr ptr)
        {
            m_classPointer = ptr;
            m_isClassPointerFromCreate = false;
        }

        internal UInt32 GetPageIndex()
        {
            idrs_exception ex = new idrs_exception();
            UInt32 Result = CImageLoadOptionsTiff_GetPageIndex(m_classPointer, ref ex);
            if (ex.ErrorCode > 0)
            {
                throw new CIDRSException(ex);
            }
            return Result;
        }

        /// <summary>
        /// The index is unsigned, so negative values cannot be expressed, and no range check is
        /// made here before the native call.
        /// </summary>
        internal void SetPageIndex(
                   uint uiPageIndex)
        {
            idrs_exception ex = new idrs_exception();
            CImageLoadOptionsTiff_SetPageIndex(m_classPointer, uiPageIndex, ref ex);
            if (ex.ErrorCode > 0)
            {
                throw new CIDRSException(ex);
            }
        }

    };
}
