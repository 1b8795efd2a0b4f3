/*
 * Wraps a native set of uint barcode engine identifiers held by idrsc16.dll. Each method forwards
 * the stored pointer to one exported function and throws CIDRSException when the idrs_exception
 * record comes back with an error code above zero. A pointer must first come from Create, the
 * pointer constructor or SetPointer. Destroy frees the native set only when this object owns it,
 * meaning Create succeeded or isFromCreate was true. No managed helpers are kept, since entries
 * are plain identifiers passed by value.
 */
using System;

namespace IDRSNET
{
    /// <summary>
    /// Holds only the base class's native pointer and ownership flag.
    /// </summary>
    internal class WGBarcodeEngineSet : WrapperGlue
    {

    /// <summary>
    /// Each import ends with a by-ref idrs_exception read after the call. Cdecl must match the
    /// exports.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("idrsc16.dll", EntryPoint = "CBarcodeEngineSet_Create", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr CBarcodeEngineSet_Create(ref idrs_exception pargException);

    [System.Runtime.InteropServices.DllImport("idrsc16.dll", EntryPoint = "CBarcodeEngineSet_Destroy", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern void CBarcodeEngineSet_Destroy(IntPtr argCBarcodeEngineSet, ref idrs_exception pargException);

    [System.Runtime.InteropServices.DllImport("idrsc16.dll", EntryPoint = "CBarcodeEngineSet_Add", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern void CBarcodeEngineSet_Add(IntPtr argCBarcodeEngineSet, uint uiBarcodeEngineIdentifier, ref idrs_exception pargException);

    [System.Runtime.InteropServices.DllImport("idrsc16.dll", EntryPoint = "CBarcodeEngineSet_GetAt", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern uint CBarcodeEngineSet_GetAt(IntPtr argCBarcodeEngineSet, uint uiIndex, ref idrs_exception pargException);

    [System.Runtime.InteropServices.DllImport("idrsc16.dll", EntryPoint = "CBarcodeEngineSet_GetCount", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern uint CBarcodeEngineSet_GetCount(IntPtr argCBarcodeEngineSet, ref idrs_exception pargException);

    [System.Runtime.InteropServices.DllImport("idrsc16.dll", EntryPoint = "CBarcodeEngineSet_RemoveAt", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern void CBarcodeEngineSet_RemoveAt(IntPtr argCBarcodeEngineSet, uint uiIndex, ref idrs_exception pargException);

    [System.Runtime.InteropServices.DllImport("idrsc16.dll", EntryPoint = "CBarcodeEngineSet_RemoveAll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern void CBarcodeEngineSet_RemoveAll(IntPtr argCBarcodeEngineSet, ref idrs_exception pargException);
        /// <summary>
        /// With the default isFromCreate of false, the wrapped pointer is borrowed and Destroy
        /// leaves it alone.
        /// </summary>
        internal WGBarcodeEngineSet(IntPtr ptr, bool isFromCreate = false)
        {
            WrapperGlue.SetDllImportResolver();
            this.m_classPointer = ptr;
            this.m_isClassPointerFromCreate = isFromCreate;
        }
        /// <summary>
        /// Ownership is cleared before the call and set only after the error check passes, so a
        /// failed creation leaves the object unowned.
        /// </summary>
        internal IntPtr Create()
        {
            idrs_exception exceptionInfos = new idrs_exception();
            m_isClassPointerFromCreate = false;
            m_classPointer = CBarcodeEngineSet_Create(ref exceptionInfos);
            if (exceptionInfos.ErrorCode > 0)
            {
                throw new CIDRSException(exceptionInfos);
            }
            m_isClassPointerFromCreate = true;
            return m_classPointer;
        }
        /// <summary>
        /// Leaves the pointer at the base default, so Create must run before Add or any query.
        /// </summary>
        internal WGBarcodeEngineSet()
        {
            WrapperGlue.SetDllImportResolver();
        }
        /// <summary>
        /// Returns without a native call for a borrowed or already-freed set. The pointer is zeroed
        /// only after a successful native destroy, so a second call is a no-op.
        /// </summary>
        internal void Destroy()
        {
            if ( !m_isClassPointerFromCreate || m_classPointer == IntPtr.Zero)
                return;
            idrs_exception exceptionInfos = new idrs_exception();
            CBarcodeEngineSet_Destroy(m_classPointer, ref exceptionInfos);
            if (exceptionInfos.ErrorCode > 0)
            {
                throw new CIDRSException(exceptionInfos);
            }
            m_classPointer = IntPtr.Zero;
        }
        internal IntPtr GetPointer()
        {
            return m_classPointer;
        }
        /// <summary>
        /// Replaces the pointer without destroying the previous native set and marks the new one as
        /// borrowed.
        /// </summary>
        internal void SetPointer(IntPtr ptr)
        {
            m_classPointer = ptr;
            m_isClassPointerFromCreate = false;
        }
        /// <summary>
        /// The identifier is passed as is; any duplicate or range handling is left to the native
        /// call.
        /// </summary>
        internal void Add(uint uiBarcodeEngineIdentifier)
        {
            idrs_exception exceptionInfos = new idrs_exception();
            CBarcodeEngineSet_Add(m_classPointer, uiBarcodeEngineIdentifier, ref exceptionInfos);
            if (exceptionInfos.ErrorCode > 0)
            {
                throw new CIDRSException(exceptionInfos);
            }
        }
        /// <summary>
        /// The index is passed unchecked. Only an error code above zero raises an exception,
        /// otherwise the native return value is handed back.
        /// </summary>
        internal uint GetAt(uint uiIndex)
        {
            idrs_exception exceptionInfos = new idrs_exception();
            uint uiRetVal = CBarcodeEngineSet_GetAt(m_classPointer, uiIndex, ref exceptionInfos);
            if (exceptionInfos.ErrorCode > 0)
            {
                throw new CIDRSException(exceptionInfos);
            }
            return uiRetVal;
        }
        internal uint GetCount()
        {
            idrs_exception exceptionInfos = new idrs_exception();
            uint uiRetVal = CBarcodeEngineSet_GetCount(m_classPointer, ref exceptionInfos);
            if (exceptionInfos.ErrorCode > 0)
            {
                throw new CIDRSException(exceptionInfos);
            }
            return uiRetVal;
        }
        /// <summary>
        /// Index checks rest with the native function; an error code above zero from it throws
        /// CIDRSException.
        /// </summary>
        internal void RemoveAt(uint uiIndex)
        {
            idrs_exception exceptionInfos = new idrs_exception();
            CBarcodeEngineSet_RemoveAt(m_classPointer, uiIndex, ref exceptionInfos);
            if (exceptionInfos.ErrorCode > 0)
            {
                throw new CIDRSException(exceptionInfos);
            }
        }
        internal void RemoveAll()
        {
            idrs_exception exceptionInfos = new idrs_exception();
            CBarcodeEngineSet_RemoveAll(m_classPointer, ref exceptionInfos);
            if (exceptionInfos.ErrorCode > 0)
            {
                throw new CIDRSException(exceptionInfos);
            }
        }
    }
}
