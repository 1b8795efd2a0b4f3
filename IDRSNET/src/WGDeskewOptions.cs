/*
 * Wraps a native deskew-options object exported by idrsc16.dll. Each getter and setter calls one
 * Cdecl export with the stored native pointer and a fresh idrs_exception record, and throws
 * CIDRSException when that record's ErrorCode is above zero. The pointer either comes from Create,
 * which makes this wrapper its owner so Destroy frees it, or is handed in through the constructor
 * or SetPointer with ownership given by a flag. Getters and setters send whatever pointer is
 * stored, so one must be set before they are called.
 */
using System;
using System.Runtime.InteropServices;
using IDRSNET;

namespace IDRSNET
{
    /// <summary>
    /// m_classPointer and m_isClassPointerFromCreate are used here but declared in WrapperGlue,
    /// which is also where SetDllImportResolver comes from.
    /// </summary>
    internal class WGDeskewOptions : WrapperGlue
    {
        #region public

        /// <summary>
        /// Wraps an existing native pointer; passing isFromCreate as true hands ownership over so
        /// Destroy will free it, while the default false leaves freeing to whoever made the
        /// pointer.
        /// </summary>
        internal WGDeskewOptions(IntPtr ptr, bool isFromCreate = false)
        {
            // Both constructors call this before anything else, so it runs before any native call
            // made through this instance.
            SetDllImportResolver();
            this.m_classPointer = ptr;
            this.m_isClassPointerFromCreate = isFromCreate;
        }
        internal IntPtr Create()
        {
            idrs_exception exc;
            exc = new idrs_exception();
            // Ownership is cleared before the native call, so if creation fails and the exception
            // is thrown, a later Destroy will not try to free the pointer.
            m_isClassPointerFromCreate = false;
            m_classPointer = CDeskewOptions_Create(ref exc);
            if (exc.ErrorCode > 0)
            {
                throw new CIDRSException(exc);
            }
            // Ownership is only claimed once the native create has reported no error.
            m_isClassPointerFromCreate = true;
            return m_classPointer;
        }
        internal WGDeskewOptions()
        {
            SetDllImportResolver();
        }
        internal void Destroy()
        {
            // Only a nonzero pointer that this wrapper created is freed; pointers adopted through
            // SetPointer or the constructor's default flag are left alone.
            if (m_isClassPointerFromCreate && m_classPointer != IntPtr.Zero)
            {
                idrs_exception exc;
                exc = new idrs_exception();
                CDeskewOptions_Destroy(m_classPointer, ref exc);
                if (exc.ErrorCode > 0)
                {
                    throw new CIDRSException(exc);
                }
                // The pointer is cleared only after a successful native destroy, so a second
                // Destroy call does nothing; if the destroy fails, the pointer and flag are kept.
                m_classPointer = IntPtr.Zero;
            }
        }
        /*** Property GetPointer ***/
        internal IntPtr GetPointer()
        {
            return this.m_classPointer;
        }
        /*** Property SetPointer ***/
        internal void SetPointer(IntPtr ptr)
        {
            this.m_classPointer = ptr;
            // Adopting a pointer drops ownership, so Destroy will not free this one.
            m_isClassPointerFromCreate = false;
        }
        /*** Property GetPolicy ***/
        internal CDeskewOptions.DeskewPolicy GetPolicy()
        {
            var exc = new idrs_exception();
            var result = CDeskewOptions_GetPolicy(this.m_classPointer, ref exc);
            if (exc.ErrorCode > 0) { throw new CIDRSException(exc); }
            return result;
        }
        /*** Property SetPolicy ***/
        internal void SetPolicy(CDeskewOptions.DeskewPolicy evPolicy)
        {
            var exc = new idrs_exception();
            CDeskewOptions_SetPolicy(this.m_classPointer, evPolicy, ref exc);
            if (exc.ErrorCode > 0) { throw new CIDRSException(exc); }
        }
        /*** Property SetForceDeskew ***/
        internal void SetForceDeskew(bool bForceDeskew)
        {
            var exc = new idrs_exception();
            // The native side takes an int, so true is sent as 1 and false as 0.
            CDeskewOptions_SetForceDeskew(this.m_classPointer, bForceDeskew ? 1 : 0, ref exc);
            if (exc.ErrorCode > 0) { throw new CIDRSException(exc); }
        }
        /*** Property GetForceDeskew ***/
        internal bool GetForceDeskew()
        {
            var exc = new idrs_exception();
            var resultForceDeskew = CDeskewOptions_GetForceDeskew(this.m_classPointer, ref exc);
            if (exc.ErrorCode > 0) { throw new CIDRSException(exc); }
            bool result;
            // Any nonzero native value reads as true, for example 2 gives true; only 0 gives
            // false.
            if (resultForceDeskew != 0) result = true; else result = false;
            return result;
        }
        /*** Property SetDimensionAdjust ***/
        internal void SetDimensionAdjust(CDeskew.eDimensionAdjust evDimensionAdjust)
        {
            var exc = new idrs_exception();
            CDeskewOptions_SetDimensionAdjust(this.m_classPointer, evDimensionAdjust, ref exc);
            if (exc.ErrorCode > 0) { throw new CIDRSException(exc); }
        }
        /*** Property GetDimensionAdjust ***/
        internal CDeskew.eDimensionAdjust GetDimensionAdjust()
        {
            var exc = new idrs_exception();
            var result = CDeskewOptions_GetDimensionAdjust(this.m_classPointer, ref exc);
            if (exc.ErrorCode > 0) { throw new CIDRSException(exc); }
            return result;
        }
        #endregion

        #region private

        /// <summary>
        /// Every import uses Cdecl and takes the exception record by ref; the native call fills it
        /// in and each wrapper method checks ErrorCode right after the call returns.
        /// </summary>
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern /*CDeskewOptions*/ IntPtr CDeskewOptions_Create(ref idrs_exception pargException);
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CDeskewOptions_Destroy(/*CDeskewOptions*/ IntPtr argCDeskewOptions, ref idrs_exception pargException);
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern /*CDeskewOptions-DeskewPolicy*/ CDeskewOptions.DeskewPolicy CDeskewOptions_GetPolicy(/*CDeskewOptions*/ IntPtr argCDeskewOptions, ref idrs_exception pargException);
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CDeskewOptions_SetPolicy(/*CDeskewOptions*/ IntPtr argCDeskewOptions, /*CDeskewOptions-DeskewPolicy*/ CDeskewOptions.DeskewPolicy evPolicy, ref idrs_exception pargException);
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CDeskewOptions_SetForceDeskew(/*CDeskewOptions*/ IntPtr argCDeskewOptions, /*bool*/ int bForceDeskew, ref idrs_exception pargException);
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern /*bool*/ int CDeskewOptions_GetForceDeskew(/*CDeskewOptions*/ IntPtr argCDeskewOptions, ref idrs_exception pargException);
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CDeskewOptions_SetDimensionAdjust(/*CDeskewOptions*/ IntPtr argCDeskewOptions, /*CDeskew-eDimensionAdjust*/ CDeskew.eDimensionAdjust evDimensionAdjust, ref idrs_exception pargException);
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern /*CDeskew-eDimensionAdjust*/ CDeskew.eDimensionAdjust CDeskewOptions_GetDimensionAdjust(/*CDeskewOptions*/ IntPtr argCDeskewOptions, ref idrs_exception pargException);

        #endregion
    }
}
