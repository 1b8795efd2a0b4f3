/*
 * Creates a native stream factory that calls back into managed code. Create passes a
 * PtrCreateNewStreamFn delegate, marshalled as a Cdecl function pointer, and the engine calls it
 * whenever it needs a stream for the next document. The marshalled pointer does not keep the
 * delegate from being garbage-collected, so the caller must hold the delegate for as long as the
 * native factory exists. Destroy frees the factory only when Create made it.
 */
using System;
using System.Runtime.InteropServices;

namespace IDRSNET
{
    /// <summary>
    /// Native stream factory whose new streams come from a managed callback.
    /// </summary>
    internal class WGStreamFactory : WrapperGlue
    {
        /// <summary>
        /// Answers a native stream (CStream) for the next document, or a zero pointer when there is none.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate IntPtr PtrCreateNewStreamFn();

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr CStreamFactory_Create([MarshalAs(UnmanagedType.FunctionPtr)] PtrCreateNewStreamFn ptrCreateNewStreamFn, ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CStreamFactory_Destroy(IntPtr argStreamFactory, ref idrs_exception pargException);

        internal WGStreamFactory()
        {
            SetDllImportResolver();
        }

        internal void Create(PtrCreateNewStreamFn ptrCreateNewStreamFn)
        {
            idrs_exception ex = new idrs_exception();
            m_isClassPointerFromCreate = false;
            // Ownership is set only after the engine reports no error. If the call fails, Destroy
            // never frees the stored pointer.
            m_classPointer = CStreamFactory_Create(ptrCreateNewStreamFn, ref ex);
            if (ex.ErrorCode > 0)
            {
                throw new CIDRSException(ex);
            }
            m_isClassPointerFromCreate = true;
        }

        internal void Destroy()
        {
            if (!m_isClassPointerFromCreate || m_classPointer == IntPtr.Zero)
                return;
            idrs_exception ex = new idrs_exception();
            CStreamFactory_Destroy(m_classPointer, ref ex);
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
    }
}
