using System;
using System.Runtime.InteropServices;

namespace IDRSNET
{
    /// <summary>
    /// Wraps a native advanced-decision object whose score computation calls back into managed code
    /// through a function pointer.
    /// </summary>
    internal class WGAdvancedDecision : WrapperGlue
    {

        // Create method
        [DllImport("idrs", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr CAdvancedDecision_Create([MarshalAs(UnmanagedType.FunctionPtr)] PtrComputeScoreFn ptrComputeScoreFn, ref idrs_exception pargException);

        // Destroy method
        [DllImport("idrs", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CAdvancedDecision_Destroy(IntPtr argAdvancedDecision, ref idrs_exception pargException);


        [DllImport("idrs", CallingConvention = CallingConvention.Cdecl)]
        private static extern uint CAdvancedDecision_ComputeScore(IntPtr argCAdvancedDecision, uint uiOcrEngineTotalScore, byte ucOcrScore, byte ucLexiconScore, byte ucTypographicScore, ref idrs_exception pargException);


        internal WGAdvancedDecision()
        {
            SetDllImportResolver();
        }

        internal WGAdvancedDecision(IntPtr ptr, bool isFromCreate = false) : this()
        {
            m_classPointer = ptr;
            m_isClassPointerFromCreate = isFromCreate;
        }

        internal void Create(PtrComputeScoreFn ptrComputeScoreFn)
        {
            idrs_exception exc = new idrs_exception();
            // Cleared before the native call so a failed create never leaves the wrapper marked as
            // owning a pointer.
            m_isClassPointerFromCreate = false;
            m_classPointer = CAdvancedDecision_Create(ptrComputeScoreFn, ref exc);
            if (exc.ErrorCode > 0)
            {
                throw new CIDRSException(exc);
            }
            // Set only after the error check, so Destroy frees only pointers this wrapper
            // successfully created.
            m_isClassPointerFromCreate = true;
        }

        // Destroy method
        internal void Destroy()
        {
            // Pointers passed in from elsewhere are not owned and are never destroyed here; a
            // second call returns early because the pointer is zeroed below.
            if (!m_isClassPointerFromCreate || m_classPointer == IntPtr.Zero)
            {
                return;
            }
            idrs_exception exc = new idrs_exception();
            CAdvancedDecision_Destroy(m_classPointer, ref exc);
            if (exc.ErrorCode > 0)
            {
                throw new CIDRSException(exc);
            }
            // Zeroed only on success; if the native destroy reports an error the pointer is kept
            // and the exception propagates.
            m_classPointer = IntPtr.Zero;
        }

        internal uint ComputeScore(uint uiOcrEngineTotalScore, byte ucOcrScore, byte ucLexiconScore, byte ucTypographicScore)
        {
            idrs_exception exc = new idrs_exception();
            uint outputDouble = CAdvancedDecision_ComputeScore(m_classPointer, uiOcrEngineTotalScore, ucOcrScore, ucLexiconScore, ucTypographicScore, ref exc);

            if (exc.ErrorCode > 0)
            {
                throw new CIDRSException(exc);
            }

            return outputDouble;
        }


        /// <summary>
        /// Cdecl must match the native callback signature, or the stack is unbalanced when the
        /// engine calls back.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate uint PtrComputeScoreFn(uint uiOcrEngineTotalScore, byte ucOcrScore, byte ucLexiconScore, byte ucTypographicScore);
    }

    /// <summary>
    /// Routes native score requests to a user-supplied CAdvancedDecision and owns the native object
    /// created for it.
    /// </summary>
    internal class WGAdvancedDecisionHelper
    {
        private WGAdvancedDecision m_wgAdvancedDecision;

        /// <summary>
        /// Held in a field so the delegate stays reachable for as long as the helper lives; a
        /// collected delegate would leave the native side calling a dangling function pointer.
        /// </summary>
        WGAdvancedDecision.PtrComputeScoreFn m_ptrComputeScoreFn;

        private CAdvancedDecision m_objUserAdvancedDecision;

        internal WGAdvancedDecisionHelper(CAdvancedDecision argAdvancedDecision)
        {
            m_wgAdvancedDecision = new WGAdvancedDecision();

            // The delegate must exist before Create, because its function pointer is handed to the
            // native object at creation.
            m_ptrComputeScoreFn = new WGAdvancedDecision.PtrComputeScoreFn(ComputeScore);

            m_wgAdvancedDecision.Create(m_ptrComputeScoreFn);

            // Assigned after Create, so a callback arriving during creation would find no user
            // object.
            m_objUserAdvancedDecision = argAdvancedDecision;
        }

        ~WGAdvancedDecisionHelper()
        {
            // Runs on the finalizer thread; an engine error from Destroy would surface there as an
            // unhandled exception.
            this.Destroy();
        }

        internal void Destroy()
        {
            m_wgAdvancedDecision.Destroy();
        }

        internal IntPtr GetPointer()
        {
            return m_wgAdvancedDecision.GetPointer();
        }

        internal uint ComputeScore(uint uiOcrEngineTotalScore, byte ucOcrScore, byte ucLexiconScore, byte ucTypographicScore)
        {
            return m_objUserAdvancedDecision.ComputeScore(uiOcrEngineTotalScore, ucOcrScore, ucLexiconScore, ucTypographicScore);
        }
    }
}
