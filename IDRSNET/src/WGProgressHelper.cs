using System;
namespace IDRSNET
{
    /// <summary>
    /// Bridges a managed IProgress to the native CProgress by giving the engine callbacks that
    /// forward to the user's object.
    /// </summary>
    internal class WGProgressHelper
    {
        WGProgress m_wgProgress;
        IProgress m_objUserProgress;
        /// <summary>
        /// The delegates are kept in fields so they outlive the native object. A collected delegate
        /// would leave the engine calling a freed function pointer.
        /// </summary>
        WGProgress.PtrBeginPhaseFn m_ptrBeginPhaseFn;
        WGProgress.PtrEndPhaseFn m_ptrEndPhaseFn;
        WGProgress.PtrReportPercentFn m_ptrReportPercentFn;
        WGProgress.PtrGetAbortFlagFn m_ptrGetAbortFlagFn;

        /// <summary>
        /// Constructor which creates a new WGProgressHelper object with 
        /// argProgress assigned to the IProgress delegate object. 
        /// </summary>
        /// <param name="argProgress">Object associated with this instance of WGProgressHelper</param>
        internal WGProgressHelper(IProgress argProgress)
        {
            m_wgProgress = new WGProgress();
            m_ptrBeginPhaseFn = new WGProgress.PtrBeginPhaseFn(BeginPhase);
            m_ptrEndPhaseFn = new WGProgress.PtrEndPhaseFn(EndPhase);
            m_ptrReportPercentFn = new WGProgress.PtrReportPercentFn(ReportPercent);
            m_ptrGetAbortFlagFn = new WGProgress.PtrGetAbortFlagFn(GetAbortFlag);

            // The native object is created before the user progress is assigned. Callbacks must
            // not fire during Create, or they would meet a null m_objUserProgress.
            m_wgProgress.Create(m_ptrBeginPhaseFn, m_ptrEndPhaseFn, m_ptrReportPercentFn, m_ptrGetAbortFlagFn);
            m_objUserProgress = argProgress;
        }

        /// <summary>
        /// Destructor of WGProgressHelper
        /// </summary>
        ~WGProgressHelper()
        {
            // Releases the native progress object if Destroy was never called. Repeated Destroy
            // calls do nothing.
            Destroy();
        }

        /// <summary>
        /// Method to explicitly destroy the WGProgressHelper object instance
        /// </summary>
        internal void Destroy()
        {
            m_wgProgress.Destroy();
        }

        /// <summary>
        /// Returns the C pointer associated with m_wgProgress as an IntPtr 
        /// </summary>
        internal IntPtr GetPointer()
        {
            return m_wgProgress.GetPointer();
        }

        /// <summary>
        /// Marks the beginning of a processing phase
        /// </summary>
        /// <param name="thePhase">The phase that has been begun</param>
        internal void BeginPhase(IDRS_PROCESS_PHASE thePhase)
        {
            m_objUserProgress.BeginPhase(thePhase);
        }

        /// <summary>
        /// Marks the ending of a processing phase
        /// </summary>
        /// <param name="thePhase">The phase that has ended</param>
        internal void EndPhase(IDRS_PROCESS_PHASE thePhase)
        {
            m_objUserProgress.EndPhase(thePhase);
        }

        /// <summary>
        /// Reports percentage complete for the current processing phase
        /// </summary>
        /// <param name="uiComplete">The percentage of the current processing phase that has been completed</param>
        internal void ReportPercent(uint uiComplete)
        {
            m_objUserProgress.ReportPercent(uiComplete);
        }

        /// <summary>
        /// Returns 1 if the process should be aborted or returns 0 if the process should be continued
        /// </summary>
        internal Int32 GetAbortFlag()
        {
            // The user's bool is converted to the native int convention: false becomes 0 and true
            // becomes 1.
            if (!m_objUserProgress.GetAbortFlag())
            {
                return 0;
            }
            return 1;
        }
    }
}
