/*
 * Connects native page-result parsing to a managed IPageResultsParser. The constructor binds a
 * delegate to each of its callback methods and registers them all in one
 * WGPageResultsParser.Create call; GetPointer then exposes that native parser's handle. During
 * parsing, native code calls back with structs passed by reference. Each Begin or Add method wraps
 * its struct in the matching CIDRSDoc object and forwards it, while each End method forwards with
 * no arguments. The nesting order of these calls comes from the native caller and is not checked
 * here.
 */
using System;


namespace IDRSNET
{
    internal class WGPageResultsParserHelper
    {
        /// <summary>
        /// Native parser created in the constructor; Destroy and GetPointer both act on it.
        /// </summary>
        private WGPageResultsParser m_wgPageResultsParser;
        /// <summary>
        /// User parser that receives the forwarded events. It may be null, and then every callback
        /// returns without doing anything.
        /// </summary>
        private IPageResultsParser m_objUserPageResultsParser;
        /// <summary>
        /// These delegate fields keep each callback object reachable for as long as the helper
        /// lives. Native code holds only a function pointer, which the garbage collector does not
        /// track, so a delegate kept only in a local could be collected while native code can still
        /// call it.
        /// </summary>
        private WGPageResultsParser.PtrBeginPageFn m_ptrBeginPageFn;
        private WGPageResultsParser.PtrEndPageFn m_ptrEndPageFn;
        private WGPageResultsParser.PtrBeginSectionFn m_ptrBeginSectionFn;
        private WGPageResultsParser.PtrEndSectionFn m_ptrEndSectionFn;
        private WGPageResultsParser.PtrBeginZoneFn m_ptrBeginZoneFn;
        private WGPageResultsParser.PtrEndZoneFn m_ptrEndZoneFn;
        private WGPageResultsParser.PtrBeginFlowingParagraphFn m_ptrBeginFlowingParagraphFn;
        private WGPageResultsParser.PtrEndFlowingParagraphFn m_ptrEndFlowingParagraphFn;
        private WGPageResultsParser.PtrBeginCellFn m_ptrBeginCellFn;
        private WGPageResultsParser.PtrEndCellFn m_ptrEndCellFn;
        private WGPageResultsParser.PtrBeginParagraphFn m_ptrBeginParagraphFn;
        private WGPageResultsParser.PtrEndParagraphFn m_ptrEndParagraphFn;
        private WGPageResultsParser.PtrBeginLineFn m_ptrBeginLineFn;
        private WGPageResultsParser.PtrEndLineFn m_ptrEndLineFn;
        private WGPageResultsParser.PtrBeginWordFn m_ptrBeginWordFn;
        private WGPageResultsParser.PtrEndWordFn m_ptrEndWordFn;
        private WGPageResultsParser.PtrAddTextElementFn m_ptrAddTextElementFn;
        private WGPageResultsParser.PtrAddBarcodeElementFn m_ptrAddBarcodeElementFn;
        /// <summary>
        /// Create runs before the user parser is stored. Any callback fired during Create would
        /// therefore see null and return without effect.
        /// </summary>
        internal WGPageResultsParserHelper(IPageResultsParser argPageResultsParser)
        {
            m_wgPageResultsParser = new WGPageResultsParser();
            m_ptrBeginPageFn = new WGPageResultsParser.PtrBeginPageFn(this.BeginPage);
            m_ptrEndPageFn = new WGPageResultsParser.PtrEndPageFn(this.EndPage);
            m_ptrBeginSectionFn = new WGPageResultsParser.PtrBeginSectionFn(this.BeginSection);
            m_ptrEndSectionFn = new WGPageResultsParser.PtrEndSectionFn(this.EndSection);
            m_ptrBeginZoneFn = new WGPageResultsParser.PtrBeginZoneFn(this.BeginZone);
            m_ptrEndZoneFn = new WGPageResultsParser.PtrEndZoneFn(this.EndZone);
            m_ptrBeginFlowingParagraphFn = new WGPageResultsParser.PtrBeginFlowingParagraphFn(this.BeginFlowingParagraph);
            m_ptrEndFlowingParagraphFn = new WGPageResultsParser.PtrEndFlowingParagraphFn(this.EndFlowingParagraph);
            m_ptrBeginCellFn = new WGPageResultsParser.PtrBeginCellFn(this.BeginCell);
            m_ptrEndCellFn = new WGPageResultsParser.PtrEndCellFn(this.EndCell);
            m_ptrBeginParagraphFn = new WGPageResultsParser.PtrBeginParagraphFn(this.BeginParagraph);
            m_ptrEndParagraphFn = new WGPageResultsParser.PtrEndParagraphFn(this.EndParagraph);
            m_ptrBeginLineFn = new WGPageResultsParser.PtrBeginLineFn(this.BeginLine);
            m_ptrEndLineFn = new WGPageResultsParser.PtrEndLineFn(this.EndLine);
            m_ptrBeginWordFn = new WGPageResultsParser.PtrBeginWordFn(this.BeginWord);
            m_ptrEndWordFn = new WGPageResultsParser.PtrEndWordFn(this.EndWord);
            m_ptrAddTextElementFn = new WGPageResultsParser.PtrAddTextElementFn(this.AddTextElement);
            m_ptrAddBarcodeElementFn = new WGPageResultsParser.PtrAddBarcodeElementFn(this.AddBarcodeElement);

            m_wgPageResultsParser.Create(m_ptrBeginPageFn, m_ptrEndPageFn, m_ptrBeginSectionFn, m_ptrEndSectionFn, m_ptrBeginZoneFn, m_ptrEndZoneFn, m_ptrBeginFlowingParagraphFn, m_ptrEndFlowingParagraphFn, m_ptrBeginCellFn, m_ptrEndCellFn, m_ptrBeginParagraphFn, m_ptrEndParagraphFn, m_ptrBeginLineFn, m_ptrEndLineFn, m_ptrBeginWordFn, m_ptrEndWordFn, m_ptrAddTextElementFn, m_ptrAddBarcodeElementFn);
            m_objUserPageResultsParser = argPageResultsParser;
        }
        /// <summary>
        /// Calls Destroy when the helper is collected, so the native parser is also released when
        /// Destroy was never called explicitly.
        /// </summary>
        ~WGPageResultsParserHelper()
        {
            Destroy();
        }
        internal void Destroy()
        {
            m_wgPageResultsParser.Destroy();
        }
        /// <summary>
        /// Returns the native parser's handle, the value through which native code reaches these
        /// callbacks.
        /// </summary>
        internal IntPtr GetPointer()
        {
            return m_wgPageResultsParser.GetPointer();
        }
        /// <summary>
        /// The page struct arrives by reference from native code, and each call wraps it in a new
        /// CIDRSDocPage; that object is what the user parser sees. The same wrap-and-forward
        /// pattern applies to every other Begin method and to both Add methods.
        /// </summary>
        internal void BeginPage(ref IDRS_DOC_PAGE argPage)
        {
            if (m_objUserPageResultsParser != null)
            {
                this.m_objUserPageResultsParser.BeginPage(new CIDRSDocPage(argPage));
            }
        }
        /// <summary>
        /// End callbacks carry no data and are passed on as they are. Pairing them with Begin calls
        /// is left to the native caller and the user parser.
        /// </summary>
        internal void EndPage()
        {
            if (m_objUserPageResultsParser != null)
            {
                this.m_objUserPageResultsParser.EndPage();
            }
        }
        internal void BeginSection(ref IDRS_DOC_SECTION argSection)
        {
            if (m_objUserPageResultsParser != null)
            {
                this.m_objUserPageResultsParser.BeginSection(new CIDRSDocSection(argSection));
            }
        }
        internal void EndSection()
        {
            if (m_objUserPageResultsParser != null)
            {
                this.m_objUserPageResultsParser.EndSection();
            }
        }
        internal void BeginZone(ref IDRS_DOC_ZONE argZone)
        {
            if (m_objUserPageResultsParser != null)
            {
                this.m_objUserPageResultsParser.BeginZone(new CIDRSDocZone(argZone));
            }
        }
        internal void EndZone()
        {
            if (m_objUserPageResultsParser != null)
            {
                this.m_objUserPageResultsParser.EndZone();
            }
        }
        internal void BeginFlowingParagraph(ref IDRS_DOC_FLOWING_PARAGRAPH_FORMAT argFlowingParagraph)
        {
            if (m_objUserPageResultsParser != null)
            {
                this.m_objUserPageResultsParser.BeginFlowingParagraph(new CIDRSDocFlowingParagraphFormat(argFlowingParagraph));
            }
        }
        internal void EndFlowingParagraph()
        {
            if (m_objUserPageResultsParser != null)
            {
                this.m_objUserPageResultsParser.EndFlowingParagraph();
            }
        }
        internal void BeginCell(ref IDRS_DOC_CELL argCell)
        {
            if (m_objUserPageResultsParser != null)
            {
                this.m_objUserPageResultsParser.BeginCell(new CIDRSDocCell(argCell));
            }
        }
        internal void EndCell()
        {
            if (m_objUserPageResultsParser != null)
            {
                this.m_objUserPageResultsParser.EndCell();
            }
        }
        internal void BeginParagraph(ref IDRS_DOC_PARAGRAPH argParagraph)
        {
            if (m_objUserPageResultsParser != null)
            {
                this.m_objUserPageResultsParser.BeginParagraph(new CIDRSDocParagraph(argParagraph));
            }
        }
        internal void EndParagraph()
        {
            if (m_objUserPageResultsParser != null)
            {
                this.m_objUserPageResultsParser.EndParagraph();
            }
        }
        internal void BeginLine(ref IDRS_DOC_LINE argLine)
        {
            if (m_objUserPageResultsParser != null)
            {
                this.m_objUserPageResultsParser.BeginLine(new CIDRSDocLine(argLine));
            }
        }
        internal void EndLine()
        {
            if (m_objUserPageResultsParser != null)
            {
                this.m_objUserPageResultsParser.EndLine();
            }
        }
        internal void BeginWord(ref IDRS_DOC_WORD argWord)
        {
            if (m_objUserPageResultsParser != null)
            {
                this.m_objUserPageResultsParser.BeginWord(new CIDRSDocWord(argWord));
            }
        }
        internal void EndWord()
        {
            if (m_objUserPageResultsParser != null)
            {
                this.m_objUserPageResultsParser.EndWord();
            }
        }
        internal void AddTextElement(ref IDRS_DOC_TEXT_ELEMENT argTextElement)
        {
            if (m_objUserPageResultsParser != null)
            {
                this.m_objUserPageResultsParser.AddTextElement(new CIDRSDocTextElement(argTextElement));
            }
        }
        /// <summary>
        /// Barcode data goes through the same null check and wrapping as text elements. A user
        /// parser that has no use for barcodes still receives these calls and may simply ignore
        /// them.
        /// </summary>
        internal void AddBarcodeElement(ref IDRS_DOC_BARCODE_DATA argBarcodeData)
        {
            if (m_objUserPageResultsParser != null)
            {
                this.m_objUserPageResultsParser.AddBarcodeElement(new CIDRSDocBarcodeData(argBarcodeData));
            }
        }
    }
}
