/*
 * Wraps a native document split parameters object. Create makes one with no arguments,
 * SetDocumentSplitBySize sets a 64-bit size limit, DisableDocumentSplitType and
 * IsDocumentSplitTypeEnabled switch split types off and query them, and SetDocumentSplitCustom
 * installs a managed callback. For the callback, one field holds the user's bool-returning
 * delegate and another holds an instance-method delegate of the Cdecl type. The native library
 * receives the second, whose body calls the first and turns its answer into 1 or 0. A positive
 * ErrorCode from any native call becomes CIDRSException.
 */
using System;
using System.Runtime.InteropServices;

namespace IDRSNET
{
    internal class WGDocumentSplitParameters : WrapperGlue
    {
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr CDocumentSplitParameters_Create(ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CDocumentSplitParameters_Destroy(IntPtr argCDocumentSplitParameters, ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int IsNullObject(IntPtr argCObjPtr);

        /// <summary>
        /// The limit is declared ulong, so it crosses as a 64-bit unsigned value.
        /// </summary>
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CDocumentSplitParameters_SetDocumentSplitBySize(IntPtr argCDocumentSplitParameters,
                   ulong uiMaximumDocumentSize, ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CDocumentSplitParameters_SetDocumentSplitCustom(IntPtr argCDocumentSplitParameters,
                   WGDocumentSplitParameters.FuncDocumentSplitCustom pfnDocumentSplitCallback, ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CDocumentSplitParameters_DisableDocumentSplitType(IntPtr argCDocumentSplitParameters,
                   IDRSNET.CDocumentSplitParameters.DocumentSplitType evDocumentSplitType, ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int CDocumentSplitParameters_IsDocumentSplitTypeEnabled(IntPtr argCDocumentSplitParameters,
                   IDRSNET.CDocumentSplitParameters.DocumentSplitType evDocumentSplitType, ref idrs_exception pargException);


        /// <summary>
        /// The callback shape seen by native code takes two 64-bit unsigned arguments and one
        /// 32-bit unsigned argument, and returns an int that the trampoline below sets to 1 or 0.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate int FuncDocumentSplitCustom(
                   ulong arg1,
                   ulong arg2,
                   uint arg3);

        /// <summary>
        /// Adopts an existing pointer; Destroy frees it only if isFromCreate is true.
        /// </summary>
        internal WGDocumentSplitParameters(IntPtr ptr, bool isFromCreate = false)
        {
            SetDllImportResolver();
            m_classPointer = ptr;
            m_isClassPointerFromCreate = isFromCreate;
        }

        internal IntPtr Create()
        {
            idrs_exception ex = new idrs_exception();
            // Ownership is granted only after the error check, so a failed create leaves Destroy
            // with nothing to free.
            m_isClassPointerFromCreate = false;
            m_classPointer = CDocumentSplitParameters_Create(ref ex);
            if (ex.ErrorCode > 0)
            {
                throw new CIDRSException(ex);
            }
            m_isClassPointerFromCreate = true;

            return m_classPointer;
        }

        internal WGDocumentSplitParameters()
        {
            SetDllImportResolver();
        }

        internal void Destroy()
        {
            // Borrowed or already destroyed pointers return early; a successful destroy zeroes the
            // pointer so later calls do nothing.
            if ((m_isClassPointerFromCreate == false) || (m_classPointer == IntPtr.Zero)) return;
            idrs_exception ex = new idrs_exception();
            CDocumentSplitParameters_Destroy(m_classPointer, ref ex);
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
        /// Marks the pointer as borrowed, so Destroy will no longer free anything through this
        /// wrapper.
        /// </summary>
        internal void SetPointer(IntPtr ptr)
        {
            m_classPointer = ptr;
            m_isClassPointerFromCreate = false;
        }

        internal void SetDocumentSplitBySize(
                   ulong uiMaximumDocumentSize)
        {
            idrs_exception ex = new idrs_exception();
            CDocumentSplitParameters_SetDocumentSplitBySize(m_classPointer, uiMaximumDocumentSize, ref ex);
            if (ex.ErrorCode > 0)
            {
                throw new CIDRSException(ex);
            }
        }

        /// <summary>
        /// The user delegate is stored before the trampoline is registered, and both stay
        /// referenced by fields for as long as this wrapper lives, because native code keeps only a
        /// function pointer. Calling this again replaces both fields.
        /// </summary>
        internal void SetDocumentSplitCustom(
                   CDocumentSplitParameters.FuncDocumentSplitCustom pfnDocumentSplitCallback)
        {
            idrs_exception ex = new idrs_exception();
            m_FuncDocumentSplitCustom = pfnDocumentSplitCallback;
            m_FuncDocumentSplitCustomImplement = FuncDocumentSplitCustomImplement;

            CDocumentSplitParameters_SetDocumentSplitCustom(m_classPointer, m_FuncDocumentSplitCustomImplement, ref ex);
            if (ex.ErrorCode > 0)
            {
                throw new CIDRSException(ex);
            }
        }

        internal void DisableDocumentSplitType(
                   IDRSNET.CDocumentSplitParameters.DocumentSplitType evDocumentSplitType)
        {
            idrs_exception ex = new idrs_exception();
            CDocumentSplitParameters_DisableDocumentSplitType(m_classPointer, evDocumentSplitType, ref ex);
            if (ex.ErrorCode > 0)
            {
                throw new CIDRSException(ex);
            }
        }

        /// <summary>
        /// Any nonzero native result reads as true.
        /// </summary>
        internal Boolean IsDocumentSplitTypeEnabled(
                   IDRSNET.CDocumentSplitParameters.DocumentSplitType evDocumentSplitType)
        {
            idrs_exception ex = new idrs_exception();
            int Result = CDocumentSplitParameters_IsDocumentSplitTypeEnabled(m_classPointer, evDocumentSplitType, ref ex);
            if (ex.ErrorCode > 0)
            {
                throw new CIDRSException(ex);
            }

            if (Result != 0)
                return true;
            return false;
        }



        /// <summary>
        /// Holds the user's delegate, which the trampoline calls; the next field keeps the
        /// trampoline delegate itself reachable.
        /// </summary>
        CDocumentSplitParameters.FuncDocumentSplitCustom m_FuncDocumentSplitCustom;
        WGDocumentSplitParameters.FuncDocumentSplitCustom m_FuncDocumentSplitCustomImplement;

    /// <summary>
    /// The arguments pass through unchanged. Example: the user delegate returns true, so native
    /// code receives 1; it returns false, so native code receives 0.
    /// </summary>
    internal int FuncDocumentSplitCustomImplement(
               ulong arg1,
               ulong arg2,
               uint arg3)
        {

            return m_FuncDocumentSplitCustom(arg1, arg2, arg3) ? 1 : 0;

        }


    };
}
