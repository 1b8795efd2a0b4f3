/*
 * Manages a native binarization-options object from idrsc16.dll: creating it with defaults or with
 * explicit values, destroying it, and getting or setting its smoothing, keep-binarized-image,
 * auto-adjust, custom threshold and undithering settings. Managed bool values go to native code as
 * int 1 or 0, and are read back as true for any non-zero int. Every call passes a fresh
 * idrs_exception and throws CIDRSException when its ErrorCode is positive. Ownership, tracked by
 * m_isClassPointerFromCreate, is set only by a successful Create or the constructor argument, and
 * Destroy frees only owned pointers.
 */
using System;
using System.Runtime.InteropServices;
namespace IDRSNET
{
    internal class WGBinarizeOptions : WrapperGlue
    {
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr CBinarizeOptions_Create(ref idrs_exception pargException);
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr CBinarizeOptions_Create2(int bSmoothing, int bKeepBinarizedImage, int bAutoAdjust, byte ucThreshold, ref idrs_exception pargException);
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CBinarizeOptions_Destroy(IntPtr argCBinarizeOptions, ref idrs_exception pargException);
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CBinarizeOptions_SetSmoothing(IntPtr argCBinarizeOptions, int bSmoothing, ref idrs_exception pargException);
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int CBinarizeOptions_IsSmoothing(IntPtr argCBinarizeOptions, ref idrs_exception pargException);
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CBinarizeOptions_SetKeepBinarizedImage(IntPtr argCBinarizeOptions, int bKeepBinarizedImage, ref idrs_exception pargException);
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int CBinarizeOptions_IsKeepBinarizedImage(IntPtr argCBinarizeOptions, ref idrs_exception pargException);
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CBinarizeOptions_SetAutoAdjust(IntPtr argCBinarizeOptions, int bAutoAdjust, ref idrs_exception pargException);
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int CBinarizeOptions_IsAutoAdjust(IntPtr argCBinarizeOptions, ref idrs_exception pargException);
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CBinarizeOptions_SetCustomThreshold(IntPtr argCBinarizeOptions, byte ucThreshold, ref idrs_exception pargException);
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern byte CBinarizeOptions_GetCustomThreshold(IntPtr argCBinarizeOptions, ref idrs_exception pargException);
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CBinarizeOptions_SetUndithering(IntPtr argCBinarizeOptions, int bUndithering, ref idrs_exception pargException);
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int CBinarizeOptions_GetUndithering(IntPtr argCBinarizeOptions, ref idrs_exception pargException);

        /// <summary>
        /// Wraps an existing pointer; with the default isFromCreate of false, Destroy will not free
        /// it.
        /// </summary>
        internal WGBinarizeOptions(IntPtr ptr, bool isFromCreate = false) { WrapperGlue.SetDllImportResolver(); m_classPointer = ptr; m_isClassPointerFromCreate = isFromCreate; }
        /// <summary>
        /// Creates an options object with the native defaults. The ownership flag is cleared before
        /// the call and set only if no error is reported.
        /// </summary>
        internal IntPtr Create()
        {
            idrs_exception argException = new idrs_exception();
            m_isClassPointerFromCreate = false;
            m_classPointer = CBinarizeOptions_Create(ref argException);
            if (argException.ErrorCode > 0)
                throw new CIDRSException(argException);
            else
                m_isClassPointerFromCreate = true;
            return m_classPointer;
        }
        /// <summary>
        /// Creates an options object with all four settings given. For example, (true, false, true,
        /// 128) is sent as 1, 0, 1, 128.
        /// </summary>
        internal IntPtr Create(bool bSmoothing, bool bKeepBinarizedImage, bool bAutoAdjust, byte ucThreshold)
        {
            idrs_exception argException = new idrs_exception();
            m_isClassPointerFromCreate = false;
            // Each bool is flattened to 1 or 0 because the import declares these parameters as
            // int.
            m_classPointer = CBinarizeOptions_Create2(bSmoothing ? 1 : 0, bKeepBinarizedImage ? 1 : 0, bAutoAdjust ? 1 : 0, ucThreshold, ref argException);
            if (argException.ErrorCode > 0)
                throw new CIDRSException(argException);
            else
                m_isClassPointerFromCreate = true;
            return m_classPointer;
        }
        /// <summary>
        /// Leaves the pointer unset until Create or SetPointer is called.
        /// </summary>
        internal WGBinarizeOptions() { WrapperGlue.SetDllImportResolver(); }
        /// <summary>
        /// No-op for borrowed or zero pointers. After a successful native destroy, the pointer is
        /// zeroed so a repeated call returns early; on a reported error it is kept.
        /// </summary>
        internal void Destroy()
        {
            if (!m_isClassPointerFromCreate || m_classPointer == System.IntPtr.Zero)
                return;
            idrs_exception argException = new idrs_exception();
            CBinarizeOptions_Destroy(m_classPointer, ref argException);
            if (argException.ErrorCode > 0)
                throw new CIDRSException(argException);
            else
                m_classPointer = System.IntPtr.Zero;
        }
        internal IntPtr GetPointer() { return m_classPointer; }
        /// <summary>
        /// Replaces the pointer and drops ownership, so a previously created object will no longer
        /// be freed by Destroy.
        /// </summary>
        internal void SetPointer(IntPtr ptr) { m_classPointer = ptr; m_isClassPointerFromCreate = false; }
        /// <summary>
        /// Writes the flag as 1 or 0.
        /// </summary>
        internal void SetSmoothing(bool bSmoothing)
        {
            idrs_exception argException = new idrs_exception();
            CBinarizeOptions_SetSmoothing(m_classPointer, bSmoothing ? 1 : 0, ref argException);
            if (argException.ErrorCode > 0)
                throw new CIDRSException(argException);
        }
        /// <summary>
        /// Any non-zero native result reads as true, so a value other than 1 still yields true.
        /// </summary>
        internal bool IsSmoothing()
        {
            idrs_exception argException = new idrs_exception();
            int ret_val = CBinarizeOptions_IsSmoothing(m_classPointer, ref argException);
            if (argException.ErrorCode > 0)
                throw new CIDRSException(argException);
            else
            {
                if (ret_val != 0)
                    return true;
                else
                    return false;
            }
        }
        internal void SetKeepBinarizedImage(bool bKeepBinarizedImage)
        {
            idrs_exception argException = new idrs_exception();
            CBinarizeOptions_SetKeepBinarizedImage(m_classPointer, bKeepBinarizedImage ? 1 : 0, ref argException);
            if (argException.ErrorCode > 0)
                throw new CIDRSException(argException);
        }
        internal bool IsKeepBinarizedImage()
        {
            idrs_exception argException = new idrs_exception();
            int ret_val = CBinarizeOptions_IsKeepBinarizedImage(m_classPointer, ref argException);
            if (argException.ErrorCode > 0)
                throw new CIDRSException(argException);
            else
            {
                if (ret_val != 0)
                    return true;
                else
                    return false;
            }
        }
        internal void SetAutoAdjust(bool bAutoAdjust)
        {
            idrs_exception argException = new idrs_exception();
            CBinarizeOptions_SetAutoAdjust(m_classPointer, bAutoAdjust ? 1 : 0, ref argException);
            if (argException.ErrorCode > 0)
                throw new CIDRSException(argException);
        }
        internal bool IsAutoAdjust()
        {
            idrs_exception argException = new idrs_exception();
            int ret_val = CBinarizeOptions_IsAutoAdjust(m_classPointer, ref argException);
            if (argException.ErrorCode > 0)
                throw new CIDRSException(argException);
            else
            {
                if (ret_val != 0)
                    return true;
                else
                    return false;
            }
        }
        /// <summary>
        /// Takes a byte, so the threshold is limited to 0 to 255. How it interacts with the
        /// auto-adjust setting is decided by native code.
        /// </summary>
        internal void SetCustomThreshold(byte ucThreshold)
        {
            idrs_exception argException = new idrs_exception();
            CBinarizeOptions_SetCustomThreshold(m_classPointer, ucThreshold, ref argException);
            if (argException.ErrorCode > 0)
                throw new CIDRSException(argException);
        }
        /// <summary>
        /// Returns the stored threshold byte unchanged.
        /// </summary>
        internal byte GetCustomThreshold()
        {
            idrs_exception argException = new idrs_exception();
            byte ret_val = CBinarizeOptions_GetCustomThreshold(m_classPointer, ref argException);
            if (argException.ErrorCode > 0)
                throw new CIDRSException(argException);
            else
                return ret_val;
        }
        /// <summary>
        /// Unlike the other flags, undithering can only be set after creation, because neither
        /// Create overload takes it.
        /// </summary>
        internal void SetUndithering(bool bUndithering)
        {
            idrs_exception argException = new idrs_exception();
            CBinarizeOptions_SetUndithering(m_classPointer, bUndithering ? 1 : 0, ref argException);
            if (argException.ErrorCode > 0)
                throw new CIDRSException(argException);
        }
        /// <summary>
        /// The getter for undithering is named Get rather than Is, but converts the result the same
        /// way: non-zero becomes true.
        /// </summary>
        internal bool GetUndithering()
        {
            idrs_exception argException = new idrs_exception();
            int ret_val = CBinarizeOptions_GetUndithering(m_classPointer, ref argException);
            if (argException.ErrorCode > 0)
                throw new CIDRSException(argException);
            else
            {
                if (ret_val != 0)
                    return true;
                else
                    return false;
            }
        }
    }
}
