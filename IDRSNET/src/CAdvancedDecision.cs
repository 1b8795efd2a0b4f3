using System;

namespace IDRSNET
{
    //! \class CAdvancedDecision
    /*!
    \brief  This class contains configuration data for applying advanced decision.
    */
    public class CAdvancedDecision : IDisposable
    {
        private WGAdvancedDecision m_wgInstance;
        private bool m_disposedValue;

        /*!
        \brief This is the CAdvancedDecision constructor.
        \sa CAdvancedDecision::~CAdvancedDecision, CAdvancedDecision::ComputeScore
        */
        public CAdvancedDecision()
        {
            // Create is given null. The native pointer is owned and freed on Dispose or
            // finalization.
            m_wgInstance = new WGAdvancedDecision();
            m_wgInstance.Create(null);
        }

        /// <summary>
        /// Wraps a borrowed pointer with ownership false, so Dispose never frees it.
        /// </summary>
        internal CAdvancedDecision(IntPtr ptr)
        {
            m_wgInstance = new WGAdvancedDecision(ptr, false);
        }

        /// <summary>
        /// The finalizer frees the native object only if Dispose has not run.
        /// </summary>
        ~CAdvancedDecision()
        {
            if(!m_disposedValue)
            {
                m_wgInstance.Destroy();
                m_wgInstance = null;
                m_disposedValue = true;
            }
        }

        /*!
        \brief disposes of the calling object.
        \sa CAdvancedDecision::~CAdvancedDecision
        */
        public virtual void Dispose()
        {
            // The flag makes repeated Dispose calls harmless. The wrapper is dropped after
            // Destroy.
            if(!m_disposedValue)
            {
                m_wgInstance.Destroy();
                m_wgInstance = null;
                m_disposedValue = true;
            }
            // Suppressing finalization stops the finalizer from destroying the native object a
            // second time.
            GC.SuppressFinalize(this);
        }

        internal virtual IntPtr GetPointer()
        {
            return m_wgInstance.GetPointer();
        }

        internal virtual void SetPointer(IntPtr ptr)
        {
            m_wgInstance.SetPointer(ptr);
        }

        /*!
        \brief Computes the total score based on the provided engine total score, OCR and lexicon confidence scores, and the typographic metadata associated with a decision.
        \param [in] uiOcrEngineTotalScore Total score returned by OCR engine.<br> If set to IDRS_ADVANCED_DECISION_SCORE_FROM_DEFAULT value, advanced decision mechanism will take OCR engine global score from document output.
        \param [in] ucOcrScore OCR score computed for a term.<br> If set to IDRS_ADVANCED_DECISION_TT_CONFIDENCE_FROM_DEFAULT, advanced decision mechanism will take OCR confidence from document output.
        \param [in] ucLexiconScore Lexicon score computed for a term.
        \param [in] ucTypographicScore Typographic score computed for a term.<br> If set to IDRS_ADVANCED_DECISION_TT_CONFIDENCE_FROM_DEFAULT, advanced decision mechanism will take typographic confidence from document output.
        \return The total score
        \sa CAdvancedDecision
        */
        public virtual UInt32 ComputeScore(UInt32 uiOcrEngineTotalScore, 
                                byte ucOcrScore, 
                                byte ucLexiconScore, 
                                byte ucTypographicScore)
        {
            try{
            return m_wgInstance.ComputeScore(uiOcrEngineTotalScore,
                                            ucOcrScore,
                                            ucLexiconScore,
                                            ucTypographicScore);
            }
            finally
            {
            GC.KeepAlive(uiOcrEngineTotalScore );
            GC.KeepAlive(ucOcrScore );
            GC.KeepAlive(ucLexiconScore );
            GC.KeepAlive(ucTypographicScore );
            // Keeps this object, and so its native object, alive until the native call returns, so
            // the finalizer cannot free it mid-call.
            GC.KeepAlive(this);
            }}
    }
}
