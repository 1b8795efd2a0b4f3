/*
 * Manages the lifetime of a native OCR context. Create makes one for a language and marks the
 * pointer as owned. The pointer constructor adopts an existing context, with ownership given by
 * the caller. Destroy frees only owned pointers, then zeroes the field so a second Destroy returns
 * at once. Each constructor first registers WrapperGlue's shared import resolver, and every native
 * call reports failure through an idrs_exception that is rethrown as a CIDRSException.
 */
using System;

namespace IDRSNET
{
    /// <summary>
    /// Wraps a native OCR context, the context that text reading takes.
    /// </summary>
    internal class WGOcrContext : WrapperGlue
    {

    [System.Runtime.InteropServices.DllImport("idrsc16.dll", EntryPoint = "COcrContext_Create", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr COcrContext_Create(IDRS_LANGUAGE evLanguage, ref idrs_exception pargException);

    [System.Runtime.InteropServices.DllImport("idrsc16.dll", EntryPoint = "COcrContext_Destroy", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern void COcrContext_Destroy(IntPtr argCOcrContext, ref idrs_exception pargException);
        /// <summary>
        /// Ownership is taken only when isFromCreate is true; otherwise Destroy leaves the native
        /// object alone.
        /// </summary>
        internal WGOcrContext(IntPtr ptr, bool isFromCreate = false)
        {
            // This must run before any native call on this instance, so that the import name
            // resolves to the engine library.
            WrapperGlue.SetDllImportResolver();
            this.m_classPointer = ptr;
            this.m_isClassPointerFromCreate = isFromCreate;
        }
        internal WGOcrContext()
        {
            WrapperGlue.SetDllImportResolver();
        }
        internal IntPtr Create(IDRS_LANGUAGE evLanguage)
        {
            idrs_exception exceptionInfos = new idrs_exception();
            // Ownership is cleared before the call, so if the engine reports an error and Create
            // throws, Destroy will not free whatever pointer came back.
            m_isClassPointerFromCreate = false;
            m_classPointer = COcrContext_Create(evLanguage, ref exceptionInfos);
            // Any positive error code counts as failure, and the pointer returned alongside it is
            // left unowned.
            if (exceptionInfos.ErrorCode > 0)
            {
                throw new CIDRSException(exceptionInfos);
            }
            m_isClassPointerFromCreate = true;
            return m_classPointer;
        }
        /// <summary>
        /// Does nothing for borrowed or already-destroyed pointers.
        /// </summary>
        internal void Destroy()
        {
            if ( !m_isClassPointerFromCreate || m_classPointer == IntPtr.Zero)
                return;
            idrs_exception exceptionInfos = new idrs_exception();
            COcrContext_Destroy(m_classPointer, ref exceptionInfos);
            if (exceptionInfos.ErrorCode > 0)
            {
                throw new CIDRSException(exceptionInfos);
            }
            // The pointer is zeroed only after a clean destroy. If the engine reports an error,
            // the pointer and its ownership flag stay as they were.
            m_classPointer = IntPtr.Zero;
        }
        internal IntPtr GetPointer()
        {
            return m_classPointer;
        }
    }
}
