/*
 * Exposes the work depth and context type of a native base-context object through idrsc16.dll.
 * Each call checks the ref idrs_exception and throws CIDRSException on a positive ErrorCode. There
 * is no Create or Destroy, so this wrapper only operates on a pointer supplied through its
 * constructor or SetPointer.
 */
using System;
using System.Runtime.InteropServices;
namespace IDRSNET
{
    internal class WGBaseContext : WrapperGlue
    {
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CBaseContext_SetWorkDepth(IntPtr argCBaseContext, byte ucWorkDepth, ref idrs_exception pargException);
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern byte CBaseContext_GetWorkDepth(IntPtr argCBaseContext, ref idrs_exception pargException);
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern CBaseContext.eContextType CBaseContext_GetContextType(IntPtr argCBaseContext, ref idrs_exception pargException);
        
        internal WGBaseContext(IntPtr ptr, bool isFromCreate = false) { WrapperGlue.SetDllImportResolver(); m_classPointer = ptr; m_isClassPointerFromCreate = isFromCreate; }
        /// <summary>
        /// With this constructor, no pointer is set until SetPointer is called.
        /// </summary>
        internal WGBaseContext() { WrapperGlue.SetDllImportResolver(); }
        internal IntPtr GetPointer() { return m_classPointer; }
        /// <summary>
        /// Adopting a pointer always clears the ownership flag.
        /// </summary>
        internal void SetPointer(IntPtr ptr) { m_classPointer = ptr; m_isClassPointerFromCreate = false; }
        /// <summary>
        /// Sends the depth as a single byte, so values range from 0 to 255; native code decides
        /// which of them are valid.
        /// </summary>
        internal void SetWorkDepth(byte ucWorkDepth)
        {
            idrs_exception argException = new idrs_exception();
            CBaseContext_SetWorkDepth(m_classPointer, ucWorkDepth, ref argException);
            if (argException.ErrorCode > 0)
                throw new CIDRSException(argException);
        }
        internal byte GetWorkDepth()
        {
            idrs_exception argException = new idrs_exception();
            byte ret_val = CBaseContext_GetWorkDepth(m_classPointer, ref argException);
            if (argException.ErrorCode > 0)
                throw new CIDRSException(argException);
            else
                return ret_val;
        }
        /// <summary>
        /// The native function returns the value already typed as CBaseContext.eContextType, so it
        /// is passed through without conversion.
        /// </summary>
        internal CBaseContext.eContextType GetContextType()
        {
            idrs_exception argException = new idrs_exception();
            CBaseContext.eContextType ret_val = CBaseContext_GetContextType(m_classPointer, ref argException);
            if (argException.ErrorCode > 0)
                throw new CIDRSException(argException);
            else
                return ret_val;
        }
    }
}
