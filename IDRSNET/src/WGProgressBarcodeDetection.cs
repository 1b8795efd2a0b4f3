/*
 * Wraps a native barcode-detection progress object in the idrs library. Create registers two
 * managed delegates as Cdecl function pointers: one receives percentage updates and the other
 * answers whether to abort. It then marks the native object as owned. OnPercentageUpdate and
 * GetAbortFlag call the native object's own entry points. An idrs_exception ErrorCode above zero
 * becomes a CIDRSException, and Destroy frees the native object only if this wrapper owns it.
 */
using System;

using System.Runtime.InteropServices;

namespace IDRSNET
{
    internal class WGProgressBarcodeDetection : WrapperGlue
    {
        [DllImport("idrs", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr CProgressBarcodeDetection_Create([MarshalAs(UnmanagedType.FunctionPtr)] PtrOnPercentageUpdateFn ptrOnPercentageUpdateFn, [MarshalAs(UnmanagedType.FunctionPtr)] PtrGetAbortFlagFn ptrGetAbortFlagFn, ref idrs_exception pargException);

        [DllImport("idrs", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CProgressBarcodeDetection_Destroy([In] IntPtr argProgressBarcodeDetection, ref idrs_exception pargException);

        [DllImport("idrs", CallingConvention = CallingConvention.Cdecl)]
        private static extern int IsNullObject([In] IntPtr argCObjPtr);

        [DllImport("idrs", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CProgressBarcodeDetection_OnPercentageUpdate([In] IntPtr argIProgressBarcodeDetection, uint uiPercent, ref idrs_exception pargException);

        [DllImport("idrs", CallingConvention = CallingConvention.Cdecl)]
        private static extern int CProgressBarcodeDetection_GetAbortFlag([In] IntPtr argIProgressBarcodeDetection, ref idrs_exception pargException);

        internal WGProgressBarcodeDetection()
        {
            WrapperGlue.SetDllImportResolver();
        }

        internal WGProgressBarcodeDetection(IntPtr ptr, bool isFromCreate = false)
        {
            WrapperGlue.SetDllImportResolver();
            this.m_classPointer = ptr;
            this.m_isClassPointerFromCreate = isFromCreate;
        }
        /// <summary>
        /// The delegates are marshalled as function pointers, so the caller must keep them
        /// referenced for as long as the native object can call them. This Create returns nothing;
        /// the handle is read through GetPointer.
        /// </summary>
        internal void Create(PtrOnPercentageUpdateFn ptrOnPercentageUpdateFn, PtrGetAbortFlagFn ptrGetAbortFlagFn)
        {
            idrs_exception exception = new idrs_exception();
            m_isClassPointerFromCreate = false;
            m_classPointer = CProgressBarcodeDetection_Create(ptrOnPercentageUpdateFn,ptrGetAbortFlagFn,
            
                ref exception);
            if (exception.ErrorCode > 0)
            {
                throw new CIDRSException(exception);
            }
            m_isClassPointerFromCreate = true;
        }
        /// <summary>
        /// Frees only an owned, non-zero handle and then zeroes it, so repeated calls do nothing.
        /// </summary>
        internal void Destroy()
        {
            if (m_isClassPointerFromCreate && m_classPointer != IntPtr.Zero)
            {
                idrs_exception exception = new idrs_exception();
                CProgressBarcodeDetection_Destroy(m_classPointer, ref exception);
                if (exception.ErrorCode > 0)
                {
                    throw new CIDRSException(exception);
                }
                m_classPointer = IntPtr.Zero;
            }
        }
        internal void OnPercentageUpdate(uint uiPercent)
        {
            idrs_exception exception = new idrs_exception();
            CProgressBarcodeDetection_OnPercentageUpdate( m_classPointer,uiPercent, ref exception);
            if (exception.ErrorCode > 0)
            {
                throw new CIDRSException(exception);
            }
        }
        /// <summary>
        /// The native result is an int, and any nonzero value means abort.
        /// </summary>
        internal bool GetAbortFlag()
        {
            int returnValue_GetAbortFlag;
            idrs_exception exception = new idrs_exception();
            returnValue_GetAbortFlag = CProgressBarcodeDetection_GetAbortFlag( m_classPointer, ref exception);
            if (exception.ErrorCode > 0)
            {
                throw new CIDRSException(exception);
            }
            if (returnValue_GetAbortFlag != 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// The abort callback returns int rather than bool, so the native side receives a plain
        /// integer. The helper returns 1 to abort and 0 otherwise.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int PtrGetAbortFlagFn(  );
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void PtrOnPercentageUpdateFn(uint uiPercent);
    }
}
