using System;

namespace IDRSNET
{
    /// <summary>
    /// Presents a native progress object, reached by pointer, through the managed IProgress
    /// interface.
    /// </summary>
    internal class WGProgressImplement : IProgress, IDisposable
    {
        private WGProgress m_wgInstance = null;
        private bool m_disposedValue;

        /// <summary>
        /// Constructor which creates a new WGProgressImplement object wrapping the given WGProgress pointer
        /// </summary>
        public WGProgressImplement(IntPtr ptr)
        {
            // The pointer is wrapped as not created here, so Dispose and the finalizer never free
            // the native object.
            m_wgInstance = new WGProgress(ptr);
        }

        /// <summary>
        /// Destructor of WGProgressImplement
        /// </summary>
        ~WGProgressImplement()
        {
            // The finalizer and Dispose share one guard, so cleanup runs at most once.
            if (!m_disposedValue)
            {
                m_wgInstance.Destroy();
                m_wgInstance = null;
                m_disposedValue = true;
            }
        }

        /// <summary>
        /// Interface method to explicitly destroy the WGProgressImplement object instance
        /// </summary>
        public void Dispose()
        {
            if (!m_disposedValue)
            {
                m_wgInstance.Destroy();
                m_wgInstance = null;
                m_disposedValue = true;
            }
            // Finalization is suppressed even on a repeat Dispose call, so the finalizer never
            // runs after a Dispose.
            GC.SuppressFinalize(this);
        }

        #region IProgress implementation methods 

        /// <summary>
        /// Marks the beginning of a processing phase
        /// </summary>
        /// <param name="thePhase">The phase that has been begun</param>
        public virtual void BeginPhase(IDRS_PROCESS_PHASE thePhase)
        {
            // After Dispose, m_wgInstance is null, so any IProgress call throws
            // NullReferenceException.
            m_wgInstance.BeginPhase(thePhase);
        }

        /// <summary>
        /// Marks the ending of a processing phase
        /// </summary>
        /// <param name="thePhase">The phase that has ended</param>
        public virtual void EndPhase(IDRS_PROCESS_PHASE thePhase)
        {
            m_wgInstance.EndPhase(thePhase);
        }

        /// <summary>
        /// Reports percentage complete for the current processing phase
        /// </summary>
        /// <param name="uiComplete">The percentage of the current processing phase that has been completed</param>
        public virtual void ReportPercent(uint uiComplete)
        {
            m_wgInstance.ReportPercent(uiComplete);
        }

        /// <summary>
        /// Returns True if the process should be aborted or returns False if the process should be continued
        /// </summary>
        public virtual bool GetAbortFlag()
        {
            return m_wgInstance.GetAbortFlag();
        }

        #endregion IProgress implementation methods 
    }
}
