/*
 * Wraps a native custom algorithm from idrsc16.dll that is created by name, configured with named
 * UInt32 parameters and run against a page. Create must succeed, or a pointer must be supplied,
 * before SetParameter or Execute. Each call checks the ref idrs_exception and throws
 * CIDRSException on a positive ErrorCode. Destroy frees the native object only when this wrapper
 * created it.
 */
using System;
using System.Runtime.InteropServices;
namespace IDRSNET
{
    internal class WGCustomAlgorithm : WrapperGlue
    {
        /// <summary>
        /// The name is marshalled as a null-terminated ANSI string, so characters outside the ANSI
        /// code page may not survive the conversion.
        /// </summary>
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr CCustomAlgorithm_Create([MarshalAs(UnmanagedType.LPStr)] string strAlgorithmName, ref idrs_exception pargException);
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CCustomAlgorithm_Destroy(IntPtr argCCustomAlgorithm, ref idrs_exception pargException);
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IDRS_ERROR CCustomAlgorithm_Execute(IntPtr argCCustomAlgorithm, IntPtr argPage, ref idrs_exception pargException);
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CCustomAlgorithm_SetParameter(IntPtr argCCustomAlgorithm, [MarshalAs(UnmanagedType.LPStr)] string strParameterName, UInt32 uiParametersValue, ref idrs_exception pargException);

        internal WGCustomAlgorithm(IntPtr ptr, bool isFromCreate = false) { WrapperGlue.SetDllImportResolver(); m_classPointer = ptr; m_isClassPointerFromCreate = isFromCreate; }
        /// <summary>
        /// Ownership is marked only after native code reports no error. On failure, the flag stays
        /// false and Destroy will ignore the returned pointer.
        /// </summary>
        internal IntPtr Create(string strAlgorithmName)
        {
            idrs_exception argException = new idrs_exception();
            m_isClassPointerFromCreate = false;
            m_classPointer = CCustomAlgorithm_Create(strAlgorithmName, ref argException);
            if (argException.ErrorCode > 0)
                throw new CIDRSException(argException);
            else
                m_isClassPointerFromCreate = true;
            return m_classPointer;
        }
        internal WGCustomAlgorithm() { WrapperGlue.SetDllImportResolver(); }
        /// <summary>
        /// Skips borrowed or zero pointers, and zeroes the pointer only after a successful native
        /// destroy.
        /// </summary>
        internal void Destroy()
        {
            if (!m_isClassPointerFromCreate || m_classPointer == System.IntPtr.Zero)
                return;
            idrs_exception argException = new idrs_exception();
            CCustomAlgorithm_Destroy(m_classPointer, ref argException);
            if (argException.ErrorCode > 0)
                throw new CIDRSException(argException);
            else
                m_classPointer = System.IntPtr.Zero;
        }
        internal IntPtr GetPointer() { return m_classPointer; }
        internal void SetPointer(IntPtr ptr) { m_classPointer = ptr; m_isClassPointerFromCreate = false; }
        /// <summary>
        /// Runs the algorithm on the page's native pointer. A positive exception code throws;
        /// otherwise the native IDRS_ERROR is returned for the caller to inspect.
        /// </summary>
        internal IDRS_ERROR Execute(CPage argPage)
        {
            idrs_exception argException = new idrs_exception();
            // A null argPage throws NullReferenceException on GetPointer before the native call.
            IDRS_ERROR ret_val = CCustomAlgorithm_Execute(m_classPointer, argPage.GetPointer(), ref argException);
            if (argException.ErrorCode > 0)
                throw new CIDRSException(argException);
            else
                return ret_val;
        }
        /// <summary>
        /// The parameter name is marshalled as an ANSI string; whether the name and value are
        /// accepted is decided natively and reported through the exception struct.
        /// </summary>
        internal void SetParameter(string strParameterName, UInt32 uiParametersValue)
        {
            idrs_exception argException = new idrs_exception();
            CCustomAlgorithm_SetParameter(m_classPointer, strParameterName, uiParametersValue, ref argException);
            if (argException.ErrorCode > 0)
                throw new CIDRSException(argException);
        }
    }
}
