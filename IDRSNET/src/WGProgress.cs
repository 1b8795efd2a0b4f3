using System;
using System.Runtime.InteropServices;

namespace IDRSNET
{
    /// <summary>
    /// P/Invoke wrapper over the native CProgress, whose virtual methods are overridden to call the
    /// supplied function pointers.
    /// </summary>
    internal class WGProgress : WrapperGlue
    {
        /// <summary>
        /// Delegate signature for BeginPhase pointer callback
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void PtrBeginPhaseFn(IDRS_PROCESS_PHASE thePhase);

        /// <summary>
        /// Delegate signature for EndPhase pointer callback
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void PtrEndPhaseFn(IDRS_PROCESS_PHASE thePhase);

        /// <summary>
        /// Delegate signature for ReportPercent pointer callback
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void PtrReportPercentFn(UInt32 uiComplete);

        /// <summary>
        /// Delegate signature for GetAbortFlag pointer callback
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate Int32 PtrGetAbortFlagFn();

        /// <summary>
        /// Creates a CProgress instance with virtual functions overridden to call the specified pointers 
        /// </summary>
        /// <param name="ptrBeginPhaseFn">A pointer to a function which marks the beginning of a processing phase</param>
        /// <param name="ptrEndPhaseFn">A pointer to a function which marks the ending of a processing phase</param>
        /// <param name="ptrReportPercentFn">A pointer to a function which reports percentage complete for the current processing phase</param>
        /// <param name="ptrGetAbortFlagFn">A pointer to a function which returns 1 if the process should be aborted or returns 0 if the process should be continued</param>
        /// <param name="pargException">A pointer to a IDRS exception object</param>
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr CProgress_Create([MarshalAs(UnmanagedType.FunctionPtr)] PtrBeginPhaseFn ptrBeginPhaseFn,
                                                      [MarshalAs(UnmanagedType.FunctionPtr)] PtrEndPhaseFn ptrEndPhaseFn,
                                                      [MarshalAs(UnmanagedType.FunctionPtr)] PtrReportPercentFn ptrReportPercentFn,
                                                      [MarshalAs(UnmanagedType.FunctionPtr)] PtrGetAbortFlagFn ptrGetAbortFlagFn,
                                                      ref idrs_exception pargException);

        /// <summary>
        /// Destroys a CProgress instance
        /// </summary>
        /// <param name="argProgress">A CProgress object address obtained by calling Create()</param>
        /// <param name="pargException">A pointer to a IDRS exception object</param>
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CProgress_Destroy(IntPtr argProgress,
                                                     ref idrs_exception pargException);

        /// <summary>
        /// Marks the beginning of a processing phase
        /// </summary>
        /// <param name="argIProgress">A CProgress object address obtained by calling Create()</param>
        /// <param name="thePhase">The phase that has been begun</param>
        /// <param name="pargException">A pointer to a IDRS exception object</param>
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CProgress_BeginPhase(IntPtr argIProgress,
                                                        IDRS_PROCESS_PHASE thePhase,
                                                        ref idrs_exception pargException);

        /// <summary>
        /// Marks the ending of a processing phase
        /// </summary>
        /// <param name="argIProgress">A CProgress object address obtained by calling Create()</param>
        /// <param name="thePhase">The phase that has ended</param>
        /// <param name="pargException">A pointer to a IDRS exception object</param>
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CProgress_EndPhase(IntPtr argIProgress,
                                                      IDRS_PROCESS_PHASE thePhase,
                                                      ref idrs_exception pargException);

        /// <summary>
        /// Reports percentage complete for the current processing phase
        /// </summary>
        /// <param name="argIProgress">A CProgress object address obtained by calling Create()</param>
        /// <param name="uiComplete">The percentage of the current processing phase that has been completed</param>
        /// <param name="pargException">A pointer to a IDRS exception object</param>
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CProgress_ReportPercent(IntPtr argIProgress,
                                                           UInt32 uiComplete,
                                                           ref idrs_exception pargException);

        /// <summary>
        /// Returns 1 if the process should be aborted or returns 0 if the process should be continued
        /// </summary>
        /// <param name="argIProgress">A CProgress object address obtained by calling Create()</param>
        /// <param name="pargException">A pointer to a IDRS exception object</param>
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern Int32 CProgress_GetAbortFlag(IntPtr argIProgress,
                                                           ref idrs_exception pargException);

        /// <summary>
        /// Class constructor should create an empty interface pointer
        /// </summary>
        internal WGProgress() : base()
        {
            SetDllImportResolver();
        }

        /// <summary>
        /// Class constructor should create an interface pointer
        /// </summary>
        internal WGProgress(IntPtr ptr, bool isFromCreate = false) : base()
        {
            // The pointer is adopted as given. Only pointers created by this wrapper, marked with
            // isFromCreate, are freed in Destroy.
            SetDllImportResolver();
            m_classPointer = ptr;
            m_isClassPointerFromCreate = isFromCreate;
        }

        /// <summary>
        /// Creates a CProgress instance with virtual functions overridden to call the specified pointers 
        /// </summary>
        /// <param name="ptrBeginPhaseFn">A pointer to a function which marks the beginning of a processing phase</param>
        /// <param name="ptrEndPhaseFn">A pointer to a function which marks the ending of a processing phase</param>
        /// <param name="ptrReportPercentFn">A pointer to a function which reports percentage complete for the current processing phase</param>
        /// <param name="ptrGetAbortFlagFn">A pointer to a function which returns 1 if the process should be aborted or returns 0 if the process should be continued</param>
        internal void Create(PtrBeginPhaseFn ptrBeginPhaseFn, PtrEndPhaseFn ptrEndPhaseFn, PtrReportPercentFn ptrReportPercentFn, PtrGetAbortFlagFn ptrGetAbortFlagFn)
        {
            idrs_exception argEx = new idrs_exception();
            // The ownership flag is cleared before the native call and set only after success. A
            // failed create leaves nothing to destroy.
            m_isClassPointerFromCreate = false;
            // The delegates are only marshalled to function pointers here. The caller must keep
            // them reachable for the lifetime of the native object.
            m_classPointer = CProgress_Create(ptrBeginPhaseFn, ptrEndPhaseFn, ptrReportPercentFn, ptrGetAbortFlagFn, ref argEx);
            if (argEx.ErrorCode > 0)
            {
                throw new CIDRSException(argEx);
            }
            m_isClassPointerFromCreate = true;
        }

        /// <summary>
        /// Destroys a CProgress instance
        /// </summary>
        internal void Destroy()
        {
            // Skipping borrowed or zero pointers makes Destroy safe to call from both an explicit
            // release and a finalizer.
            if ((false == m_isClassPointerFromCreate) || (m_classPointer == IntPtr.Zero))
            {
                return;
            }
            idrs_exception argEx = new idrs_exception();
            CProgress_Destroy(m_classPointer, ref argEx);
            if (argEx.ErrorCode > 0)
            {
                throw new CIDRSException(argEx);
            }
            // The pointer is cleared only after a successful native destroy.
            m_classPointer = IntPtr.Zero;
        }

        /// <summary>
        /// Marks the beginning of a processing phase
        /// </summary>
        /// <param name="thePhase">The phase that has been begun</param>
        internal void BeginPhase(IDRS_PROCESS_PHASE thePhase)
        {
            idrs_exception argEx = new idrs_exception();
            CProgress_BeginPhase(m_classPointer, thePhase, ref argEx);
            if (argEx.ErrorCode > 0)
            {
                throw new CIDRSException(argEx);
            }
        }

        /// <summary>
        /// Marks the ending of a processing phase
        /// </summary>
        /// <param name="thePhase">The phase that has ended</param>
        internal void EndPhase(IDRS_PROCESS_PHASE thePhase)
        {
            idrs_exception argEx = new idrs_exception();
            CProgress_EndPhase(m_classPointer, thePhase, ref argEx);
            if (argEx.ErrorCode > 0)
            {
                throw new CIDRSException(argEx);
            }
        }

        /// <summary>
        /// Reports percentage complete for the current processing phase
        /// </summary>
        /// <param name="uiComplete">The percentage of the current processing phase that has been completed</param>
        internal void ReportPercent(UInt32 uiComplete)
        {
            idrs_exception argEx = new idrs_exception();
            CProgress_ReportPercent(m_classPointer, uiComplete, ref argEx);
            if (argEx.ErrorCode > 0)
            {
                throw new CIDRSException(argEx);
            }
        }

        /// <summary>
        /// Returns True if the process should be aborted or returns False if the process should be continued
        /// </summary>
        internal bool GetAbortFlag()
        {
            idrs_exception argEx = new idrs_exception();
            Int32 i32Result;
            // The native flag is marshalled as a 4-byte int (I4).
            i32Result = CProgress_GetAbortFlag(m_classPointer, ref argEx);
            if (argEx.ErrorCode > 0)
            {
                throw new CIDRSException(argEx);
            }
            // Any non-zero value means abort, not just 1. For example, 2 or -1 both return true.
            if (0 != i32Result)
            {
                return true;
            }
            return false;
        }
    }
}
