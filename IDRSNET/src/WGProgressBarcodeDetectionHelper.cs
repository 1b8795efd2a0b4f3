/*
 * Lets a managed IProgressBarcodeDetection receive native progress callbacks. The constructor
 * binds OnPercentageUpdate and GetAbortFlag to delegates and stores them in fields, so they stay
 * reachable while native code holds their pointers. It then creates the native object with these
 * delegates, and GetPointer exposes its handle.
 */
using System;


namespace IDRSNET
{
    internal class WGProgressBarcodeDetectionHelper
    {
        private WGProgressBarcodeDetection m_wgProgressBarcodeDetection;
        private IProgressBarcodeDetection m_objUserProgressBarcodeDetection;
        private WGProgressBarcodeDetection.PtrOnPercentageUpdateFn m_ptrOnPercentageUpdateFn;
        private WGProgressBarcodeDetection.PtrGetAbortFlagFn m_ptrGetAbortFlagFn;
        internal WGProgressBarcodeDetectionHelper(IProgressBarcodeDetection argProgressBarcodeDetection)
        {
            m_wgProgressBarcodeDetection = new WGProgressBarcodeDetection();
            m_ptrOnPercentageUpdateFn = new WGProgressBarcodeDetection.PtrOnPercentageUpdateFn(this.OnPercentageUpdate);
            m_ptrGetAbortFlagFn = new WGProgressBarcodeDetection.PtrGetAbortFlagFn(this.GetAbortFlag);

            m_wgProgressBarcodeDetection.Create(m_ptrOnPercentageUpdateFn, m_ptrGetAbortFlagFn);
            m_objUserProgressBarcodeDetection = argProgressBarcodeDetection;
        }
        /// <summary>
        /// The finalizer frees the native object. If Destroy was already called it does nothing
        /// more, because the wrapper zeroed its handle.
        /// </summary>
        ~WGProgressBarcodeDetectionHelper()
        {
            Destroy();
        }
        internal void Destroy()
        {
            m_wgProgressBarcodeDetection.Destroy();
        }
        internal IntPtr GetPointer()
        {
            return m_wgProgressBarcodeDetection.GetPointer();
        }
        internal void OnPercentageUpdate(uint uiPercent)
        {
            if (m_objUserProgressBarcodeDetection != null)
            {
                this.m_objUserProgressBarcodeDetection.OnPercentageUpdate(uiPercent);
            }
        }
        /// <summary>
        /// A missing user object counts as no abort. For example, null yields 0, and a user object
        /// returning true yields 1.
        /// </summary>
        internal int GetAbortFlag()
        {
            if (m_objUserProgressBarcodeDetection == null || m_objUserProgressBarcodeDetection.GetAbortFlag() == false)
                return 0;
            else
                return 1;
        }
    }
}
