/*
 * Exposes a native page-results parser as a managed IPageResultsParser, the opposite direction to
 * the helper. Each interface method passes its argument unchanged to a WGPageResultsParser built
 * around an existing native pointer. Cleanup runs once, through whichever of Dispose and the
 * finalizer runs first, and both are guarded by m_disposedValue.
 */
using System;


namespace IDRSNET
{
    internal class WGPageResultsParserImplement : IPageResultsParser, IDisposable
    {
        private WGPageResultsParser m_wgInstance;
        /// <summary>
        /// Wraps a pointer obtained elsewhere; ptr and isFromCreate go to the WGPageResultsParser
        /// constructor as given.
        /// </summary>
        public WGPageResultsParserImplement(IntPtr ptr, bool isFromCreate = false)
        {
            m_wgInstance = new WGPageResultsParser(ptr, isFromCreate);
        }
        /// <summary>
        /// The finalizer repeats Dispose's steps when Dispose was never called, and the flag keeps
        /// Destroy from running a second time.
        /// </summary>
        ~WGPageResultsParserImplement()
        {
            if (!m_disposedValue)
            {
                m_wgInstance.Destroy();
                m_wgInstance = null;
                m_disposedValue = true;
            }
        }
        private bool m_disposedValue = false;
        /// <summary>
        /// After Dispose, m_wgInstance is null, so no interface method may be called on this object
        /// again. SuppressFinalize also runs on a repeated call, which has no effect because the
        /// finalizer would already find the flag set.
        /// </summary>
        public void Dispose()
        {
            if (!m_disposedValue)
            {
                m_wgInstance.Destroy();
                m_wgInstance = null;
                m_disposedValue = true;
            }
            GC.SuppressFinalize(this);
        }
    
        /// <summary>
        /// The methods are virtual so a subclass can override single events. Each one hands the
        /// managed object to the native wrapper without checking it.
        /// </summary>
        public virtual void BeginPage(CIDRSDocPage argPage)
        {
             m_wgInstance.BeginPage( argPage );
        }
        public virtual void EndPage()
        {
             m_wgInstance.EndPage(  );
        }
        public virtual void BeginSection(CIDRSDocSection argSection)
        {
             m_wgInstance.BeginSection( argSection );
        }
        public virtual void EndSection()
        {
             m_wgInstance.EndSection(  );
        }
        public virtual void BeginZone(CIDRSDocZone argZone)
        {
             m_wgInstance.BeginZone( argZone );
        }
        public virtual void EndZone()
        {
             m_wgInstance.EndZone(  );
        }
        public virtual void BeginFlowingParagraph(CIDRSDocFlowingParagraphFormat argFlowingParagraph)
        {
             m_wgInstance.BeginFlowingParagraph( argFlowingParagraph );
        }
        public virtual void EndFlowingParagraph()
        {
             m_wgInstance.EndFlowingParagraph(  );
        }
        public virtual void BeginCell(CIDRSDocCell argCell)
        {
             m_wgInstance.BeginCell( argCell );
        }
        public virtual void EndCell()
        {
             m_wgInstance.EndCell(  );
        }
        public virtual void BeginParagraph(CIDRSDocParagraph argParagraph)
        {
             m_wgInstance.BeginParagraph( argParagraph );
        }
        public virtual void EndParagraph()
        {
             m_wgInstance.EndParagraph(  );
        }
        public virtual void BeginLine(CIDRSDocLine argLine)
        {
             m_wgInstance.BeginLine( argLine );
        }
        public virtual void EndLine()
        {
             m_wgInstance.EndLine(  );
        }
        public virtual void BeginWord(CIDRSDocWord argWord)
        {
             m_wgInstance.BeginWord( argWord );
        }
        public virtual void EndWord()
        {
             m_wgInstance.EndWord(  );
        }
        public virtual void AddTextElement(CIDRSDocTextElement argTextElement)
        {
             m_wgInstance.AddTextElement( argTextElement );
        }
        public virtual void AddBarcodeElement(CIDRSDocBarcodeData argBarcodeData)
        {
             m_wgInstance.AddBarcodeElement( argBarcodeData );
        }
    }
}
