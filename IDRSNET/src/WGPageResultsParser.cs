/*
 * Wraps a native page-results parser object so managed code can both supply callbacks to it and
 * forward page-structure events into it. Create passes eighteen managed delegates to the native
 * library and keeps the returned handle in m_classPointer. Every Begin, End and Add method then
 * calls the native side through that same handle. Begin and Add methods convert a managed document
 * object into its marshalled struct, pass it by reference, and copy native changes back with
 * Update. m_isClassPointerFromCreate decides whether Destroy releases the handle, and any non-zero
 * native error code becomes a CIDRSException.
 */
using System;
using System.Runtime.InteropServices;
namespace IDRSNET
{
   /// <summary>Internal object used to proxy calls to PageResultsParser.</summary>
   internal class WGPageResultsParser : WrapperGlue
   {
      /// <summary>
      /// Cdecl must match how the native library calls these callbacks. Without it the marshaller
      /// would use the platform default calling convention, which on 32-bit Windows is stdcall and
      /// would mismatch stack cleanup. Begin callbacks receive the native struct by reference; End
      /// callbacks take no arguments.
      /// </summary>
      [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
      public delegate void PtrBeginPageFn(ref IDRS_DOC_PAGE argPage);
      [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
      public delegate void PtrEndPageFn();
      [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
      public delegate void PtrBeginSectionFn(ref IDRS_DOC_SECTION argSection);
      [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
      public delegate void PtrEndSectionFn();
      [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
      public delegate void PtrBeginZoneFn(ref IDRS_DOC_ZONE argZone);
      [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
      public delegate void PtrEndZoneFn();
      [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
      public delegate void PtrBeginFlowingParagraphFn(ref IDRS_DOC_FLOWING_PARAGRAPH_FORMAT argFlowingParagraph);
      [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
      public delegate void PtrEndFlowingParagraphFn();
      [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
      public delegate void PtrBeginCellFn(ref IDRS_DOC_CELL argCell);
      [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
      public delegate void PtrEndCellFn();
      [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
      public delegate void PtrBeginParagraphFn(ref IDRS_DOC_PARAGRAPH argParagraph);
      [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
      public delegate void PtrEndParagraphFn();
      [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
      public delegate void PtrBeginLineFn(ref IDRS_DOC_LINE argLine);
      [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
      public delegate void PtrEndLineFn();
      [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
      public delegate void PtrBeginWordFn(ref IDRS_DOC_WORD argWord);
      [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
      public delegate void PtrEndWordFn();
      /// <summary>
      /// The two Add callbacks report a single item each and, unlike the Begin/End delegates above,
      /// have no matching end callback.
      /// </summary>
      [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
      public delegate void PtrAddTextElementFn(ref IDRS_DOC_TEXT_ELEMENT argTextElement);
      [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
      public delegate void PtrAddBarcodeElementFn(ref IDRS_DOC_BARCODE_DATA argBarcodeData);

#region DLL IMPORTED METHODS
      /// <summary>
      /// The marshaller turns each delegate into a native function pointer, and the native object
      /// keeps only that pointer. The caller must keep the delegate instances referenced for as
      /// long as the returned object may invoke them; otherwise the garbage collector can reclaim
      /// them while native code still holds the pointers.
      /// </summary>
      [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
      private static extern IntPtr CPageResultsParser_Create(
             [MarshalAs(UnmanagedType.FunctionPtr)]PtrBeginPageFn ptrBeginPageFn,
             [MarshalAs(UnmanagedType.FunctionPtr)]PtrEndPageFn ptrEndPageFn,
             [MarshalAs(UnmanagedType.FunctionPtr)]PtrBeginSectionFn ptrBeginSectionFn,
             [MarshalAs(UnmanagedType.FunctionPtr)]PtrEndSectionFn ptrEndSectionFn,
             [MarshalAs(UnmanagedType.FunctionPtr)]PtrBeginZoneFn ptrBeginZoneFn,
             [MarshalAs(UnmanagedType.FunctionPtr)]PtrEndZoneFn ptrEndZoneFn,
             [MarshalAs(UnmanagedType.FunctionPtr)]PtrBeginFlowingParagraphFn ptrBeginFlowingParagraphFn,
             [MarshalAs(UnmanagedType.FunctionPtr)]PtrEndFlowingParagraphFn ptrEndFlowingParagraphFn,
             [MarshalAs(UnmanagedType.FunctionPtr)]PtrBeginCellFn ptrBeginCellFn,
             [MarshalAs(UnmanagedType.FunctionPtr)]PtrEndCellFn ptrEndCellFn,
             [MarshalAs(UnmanagedType.FunctionPtr)]PtrBeginParagraphFn ptrBeginParagraphFn,
             [MarshalAs(UnmanagedType.FunctionPtr)]PtrEndParagraphFn ptrEndParagraphFn,
             [MarshalAs(UnmanagedType.FunctionPtr)]PtrBeginLineFn ptrBeginLineFn,
             [MarshalAs(UnmanagedType.FunctionPtr)]PtrEndLineFn ptrEndLineFn,
             [MarshalAs(UnmanagedType.FunctionPtr)]PtrBeginWordFn ptrBeginWordFn,
             [MarshalAs(UnmanagedType.FunctionPtr)]PtrEndWordFn ptrEndWordFn,
             [MarshalAs(UnmanagedType.FunctionPtr)]PtrAddTextElementFn ptrAddTextElementFn,
             [MarshalAs(UnmanagedType.FunctionPtr)]PtrAddBarcodeElementFn ptrAddBarcodeElementFn,
             ref idrs_exception pargException);
       /// <summary>
       /// Releases a handle returned by CPageResultsParser_Create; Destroy makes this call only for
       /// handles this wrapper created.
       /// </summary>
       [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
      private static extern void CPageResultsParser_Destroy(
             IntPtr argPageResultsParser,
             ref idrs_exception pargException);

      [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
      static extern int IsNullObject(
             IntPtr argCObjPtr);

      /// <summary>
      /// Each forwarding import takes the parser handle first, then the event struct by reference
      /// so native code can write into it, then an exception struct the native side fills when
      /// something fails.
      /// </summary>
      [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
      private static extern void CPageResultsParser_BeginPage(
             IntPtr argIPageResultsParser,
             ref IDRS_DOC_PAGE argPage,
             ref idrs_exception pargException);

      [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
      private static extern void CPageResultsParser_EndPage(
             IntPtr argIPageResultsParser,
             ref idrs_exception pargException);

      [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
      private static extern void CPageResultsParser_BeginSection(
             IntPtr argIPageResultsParser,
             ref IDRS_DOC_SECTION argSection,
             ref idrs_exception pargException);

      [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
      private static extern void CPageResultsParser_EndSection(
             IntPtr argIPageResultsParser,
             ref idrs_exception pargException);

      [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
      private static extern void CPageResultsParser_BeginZone(
             IntPtr argIPageResultsParser,
             ref IDRS_DOC_ZONE argZone,
             ref idrs_exception pargException);

      [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
      private static extern void CPageResultsParser_EndZone(
             IntPtr argIPageResultsParser,
             ref idrs_exception pargException);

      [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
      private static extern void CPageResultsParser_BeginFlowingParagraph(
             IntPtr argIPageResultsParser,
             ref IDRS_DOC_FLOWING_PARAGRAPH_FORMAT argFlowingParagraph,
             ref idrs_exception pargException);

      [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
      private static extern void CPageResultsParser_EndFlowingParagraph(
             IntPtr argIPageResultsParser,
             ref idrs_exception pargException);

      [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
      private static extern void CPageResultsParser_BeginCell(
             IntPtr argIPageResultsParser,
             ref IDRS_DOC_CELL argCell,
             ref idrs_exception pargException);

      [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
      private static extern void CPageResultsParser_EndCell(
             IntPtr argIPageResultsParser,
             ref idrs_exception pargException);

      [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
      private static extern void CPageResultsParser_BeginParagraph(
             IntPtr argIPageResultsParser,
             ref IDRS_DOC_PARAGRAPH argParagraph,
             ref idrs_exception pargException);

      [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
      private static extern void CPageResultsParser_EndParagraph(
             IntPtr argIPageResultsParser,
             ref idrs_exception pargException);

      [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
      private static extern void CPageResultsParser_BeginLine(
             IntPtr argIPageResultsParser,
             ref IDRS_DOC_LINE argLine,
             ref idrs_exception pargException);

      [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
      private static extern void CPageResultsParser_EndLine(
             IntPtr argIPageResultsParser,
             ref idrs_exception pargException);

      [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
      private static extern void CPageResultsParser_BeginWord(
             IntPtr argIPageResultsParser,
             ref IDRS_DOC_WORD argWord,
             ref idrs_exception pargException);

      [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
      private static extern void CPageResultsParser_EndWord(
             IntPtr argIPageResultsParser,
             ref idrs_exception pargException);

      [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
      private static extern void CPageResultsParser_AddTextElement(
             IntPtr argIPageResultsParser,
             ref IDRS_DOC_TEXT_ELEMENT argTextElement,
             ref idrs_exception pargException);

      [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
      private static extern void CPageResultsParser_AddBarcodeElement(
             IntPtr argIPageResultsParser,
             ref IDRS_DOC_BARCODE_DATA argBarcodeData,
             ref idrs_exception pargException);

#endregion DLL IMPORTED METHODS

#region CONSTRUCTORS
      //WrapperGlue level 3 constructor/destructor methods //{
      internal WGPageResultsParser()
      {
          // Runs WrapperGlue's resolver setup before any native call from this instance. This
          // constructor leaves the handle unset, so Create must run before any forwarding method
          // is used.
          WrapperGlue.SetDllImportResolver();
      }

      /// <summary>
      /// Wraps an existing native handle. With isFromCreate left false, the handle is treated as
      /// owned elsewhere and Destroy will not release it.
      /// </summary>
      internal WGPageResultsParser(IntPtr ptr, bool isFromCreate = false)
      {
          WrapperGlue.SetDllImportResolver();
         m_classPointer = ptr;
         m_isClassPointerFromCreate = isFromCreate;
      }

      /// <summary>
      /// Builds the native parser around the supplied callbacks and stores its handle. Throws
      /// CIDRSException if the native side reports an error code.
      /// </summary>
      internal void Create(
         PtrBeginPageFn ptrBeginPageFn,
         PtrEndPageFn ptrEndPageFn,
         PtrBeginSectionFn ptrBeginSectionFn,
         PtrEndSectionFn ptrEndSectionFn,
         PtrBeginZoneFn ptrBeginZoneFn,
         PtrEndZoneFn ptrEndZoneFn,
         PtrBeginFlowingParagraphFn ptrBeginFlowingParagraphFn,
         PtrEndFlowingParagraphFn ptrEndFlowingParagraphFn,
         PtrBeginCellFn ptrBeginCellFn,
         PtrEndCellFn ptrEndCellFn,
         PtrBeginParagraphFn ptrBeginParagraphFn,
         PtrEndParagraphFn ptrEndParagraphFn,
         PtrBeginLineFn ptrBeginLineFn,
         PtrEndLineFn ptrEndLineFn,
         PtrBeginWordFn ptrBeginWordFn,
         PtrEndWordFn ptrEndWordFn,
         PtrAddTextElementFn ptrAddTextElementFn,
         PtrAddBarcodeElementFn ptrAddBarcodeElementFn)
      {
         idrs_exception exc = new idrs_exception();
         // The flag is cleared before the native call. If creation fails and an exception is
         // thrown, it stays false, so Destroy will not try to release whatever handle came back.
         m_isClassPointerFromCreate = false;
         // The returned handle is stored even when the call reports an error. Only the flag set
         // after the check marks it as owned.
         m_classPointer = CPageResultsParser_Create(
           ptrBeginPageFn,
           ptrEndPageFn,
           ptrBeginSectionFn,
           ptrEndSectionFn,
           ptrBeginZoneFn,
           ptrEndZoneFn,
           ptrBeginFlowingParagraphFn,
           ptrEndFlowingParagraphFn,
           ptrBeginCellFn,
           ptrEndCellFn,
           ptrBeginParagraphFn,
           ptrEndParagraphFn,
           ptrBeginLineFn,
           ptrEndLineFn,
           ptrBeginWordFn,
           ptrEndWordFn,
           ptrAddTextElementFn,
           ptrAddBarcodeElementFn,
           ref exc);
         // ErrorCode is compared as an unsigned value, so any non-zero code is a failure and only
         // 0 is success. The same test appears after every native call in this class.
         if (exc.ErrorCode > 0U)
         {
            throw new CIDRSException(exc);
         }
         // Reached only after a successful create, marking the handle as one this wrapper must
         // release.
         m_isClassPointerFromCreate = true;
      }

      /// <summary>
      /// Releases the native parser only if this wrapper created it. Calling it twice, or on a
      /// handle wrapped with isFromCreate false, returns without any native call.
      /// </summary>
      internal void Destroy()
      {
         // For example, after one successful Destroy, m_classPointer is IntPtr.Zero, so a second
         // call stops here.
         if (!m_isClassPointerFromCreate || m_classPointer == IntPtr.Zero)
            return;
         idrs_exception exc = new idrs_exception();
         CPageResultsParser_Destroy(m_classPointer, ref exc);
         if (exc.ErrorCode > 0U)
         {
            throw new CIDRSException(exc);
         }
         // The handle is cleared only after a successful release. If the native call reports an
         // error, the exception leaves the handle and the ownership flag unchanged.
         m_classPointer = IntPtr.Zero;
      }
#endregion CONSTRUCTORS

      //WrapperGlue level 4 calls to CIDRS //{
      internal void BeginPage(
         CIDRSDocPage argPage)
      {
         // Each call uses a fresh exception struct, so a code left over from an earlier call
         // cannot trigger a throw here.
         idrs_exception exc = new idrs_exception();
         // The native call works on the IDRS_DOC_PAGE struct, not on the managed CIDRSDocPage, so
         // the page is converted first.
         IDRS_DOC_PAGE page = new IDRS_DOC_PAGE(argPage);
         CPageResultsParser_BeginPage(
                 m_classPointer,
                 ref page,
                 ref exc);
         if (exc.ErrorCode > 0U)
         {
            throw new CIDRSException(exc);
         }
         // Native code may change the struct it was given, and Update copies those values back
         // into the caller's page. This runs only on success, so after a thrown exception argPage
         // keeps the values it had before the call.
         argPage.Update(page);
      }

      internal void EndPage()
      {
         // End calls carry no data. Nothing is converted or copied back; only the handle is passed
         // and the error code checked.
         idrs_exception exc = new idrs_exception();
         CPageResultsParser_EndPage(
                 m_classPointer,
                 ref exc);
         if (exc.ErrorCode > 0U)
         {
            throw new CIDRSException(exc);
         }
      }

      internal void BeginSection(
         CIDRSDocSection argSection)
      {
         idrs_exception exc = new idrs_exception();
         // Same convert, call and copy-back steps as BeginPage, using the section struct.
         IDRS_DOC_SECTION section = new IDRS_DOC_SECTION(argSection);
         CPageResultsParser_BeginSection(
                 m_classPointer,
                 ref section,
                 ref exc);
         if (exc.ErrorCode > 0U)
         {
            throw new CIDRSException(exc);
         }
         // Skipped when the native call throws, leaving argSection as it was.
         argSection.Update(section);
      }

      internal void EndSection()
      {
         // Like EndPage, this sends only the handle.
         idrs_exception exc = new idrs_exception();
         CPageResultsParser_EndSection(
                 m_classPointer,
                 ref exc);
         if (exc.ErrorCode > 0U)
         {
            throw new CIDRSException(exc);
         }
      }

      internal void BeginZone(
         CIDRSDocZone argZone)
      {
         idrs_exception exc = new idrs_exception();
         // The zone is converted to IDRS_DOC_ZONE before the call, and any native edits are
         // written back below.
         IDRS_DOC_ZONE zone = new IDRS_DOC_ZONE(argZone);
         CPageResultsParser_BeginZone(
                 m_classPointer,
                 ref zone,
                 ref exc);
         if (exc.ErrorCode > 0U)
         {
            throw new CIDRSException(exc);
         }
         // Only reached when ErrorCode is 0.
         argZone.Update(zone);
      }

      internal void EndZone()
      {
         idrs_exception exc = new idrs_exception();
         CPageResultsParser_EndZone(
                 m_classPointer,
                 ref exc);
         if (exc.ErrorCode > 0U)
         {
            throw new CIDRSException(exc);
         }
      }

      internal void BeginFlowingParagraph(
         CIDRSDocFlowingParagraphFormat argFlowingParagraph)
      {
         idrs_exception exc = new idrs_exception();
         // The managed type here is a flowing-paragraph format object, converted to its matching
         // format struct; it is separate from the ordinary paragraph struct used by
         // BeginParagraph.
         IDRS_DOC_FLOWING_PARAGRAPH_FORMAT flowingParagraph = new IDRS_DOC_FLOWING_PARAGRAPH_FORMAT(argFlowingParagraph);
         CPageResultsParser_BeginFlowingParagraph(
                 m_classPointer,
                 ref flowingParagraph,
                 ref exc);
         if (exc.ErrorCode > 0U)
         {
            throw new CIDRSException(exc);
         }
         // Copies native changes back into the format object the caller passed in.
         argFlowingParagraph.Update(flowingParagraph);
      }

      internal void EndFlowingParagraph()
      {
         idrs_exception exc = new idrs_exception();
         CPageResultsParser_EndFlowingParagraph(
                 m_classPointer,
                 ref exc);
         if (exc.ErrorCode > 0U)
         {
            throw new CIDRSException(exc);
         }
      }

      internal void BeginCell(
         CIDRSDocCell argCell)
      {
         idrs_exception exc = new idrs_exception();
         // Same pattern for a cell: convert, pass by reference, check the error, then update the
         // caller's object.
         IDRS_DOC_CELL cell = new IDRS_DOC_CELL(argCell);
         CPageResultsParser_BeginCell(
                 m_classPointer,
                 ref cell,
                 ref exc);
         if (exc.ErrorCode > 0U)
         {
            throw new CIDRSException(exc);
         }
         // If the native call fails, the exception is thrown before this line, so argCell is not
         // updated.
         argCell.Update(cell);
      }

      internal void EndCell()
      {
         idrs_exception exc = new idrs_exception();
         CPageResultsParser_EndCell(
                 m_classPointer,
                 ref exc);
         if (exc.ErrorCode > 0U)
         {
            throw new CIDRSException(exc);
         }
      }

      internal void BeginParagraph(
         CIDRSDocParagraph argParagraph)
      {
         idrs_exception exc = new idrs_exception();
         // Ordinary paragraphs use IDRS_DOC_PARAGRAPH, distinct from the flowing-paragraph format
         // struct above.
         IDRS_DOC_PARAGRAPH paragraph = new IDRS_DOC_PARAGRAPH(argParagraph);
         CPageResultsParser_BeginParagraph(
                 m_classPointer,
                 ref paragraph,
                 ref exc);
         if (exc.ErrorCode > 0U)
         {
            throw new CIDRSException(exc);
         }
         argParagraph.Update(paragraph);
      }

      internal void EndParagraph()
      {
         idrs_exception exc = new idrs_exception();
         CPageResultsParser_EndParagraph(
                 m_classPointer,
                 ref exc);
         if (exc.ErrorCode > 0U)
         {
            throw new CIDRSException(exc);
         }
      }

      internal void BeginLine(
         CIDRSDocLine argLine)
      {
         idrs_exception exc = new idrs_exception();
         // The line object is converted to IDRS_DOC_LINE and passed by reference so native code
         // can fill or adjust it.
         IDRS_DOC_LINE line = new IDRS_DOC_LINE(argLine);
         CPageResultsParser_BeginLine(
                 m_classPointer,
                 ref line,
                 ref exc);
         if (exc.ErrorCode > 0U)
         {
            throw new CIDRSException(exc);
         }
         // Copies those native changes back into argLine, and only on success.
         argLine.Update(line);
      }

      internal void EndLine()
      {
         idrs_exception exc = new idrs_exception();
         CPageResultsParser_EndLine(
                 m_classPointer,
                 ref exc);
         if (exc.ErrorCode > 0U)
         {
            throw new CIDRSException(exc);
         }
      }

      internal void BeginWord(
         CIDRSDocWord argWord)
      {
         idrs_exception exc = new idrs_exception();
         // Word data follows the same round trip: a managed CIDRSDocWord in, an IDRS_DOC_WORD
         // across the boundary, then Update.
         IDRS_DOC_WORD word = new IDRS_DOC_WORD(argWord);
         CPageResultsParser_BeginWord(
                 m_classPointer,
                 ref word,
                 ref exc);
         if (exc.ErrorCode > 0U)
         {
            throw new CIDRSException(exc);
         }
         // A failed call throws before this line, leaving argWord unchanged.
         argWord.Update(word);
      }

      internal void EndWord()
      {
         // Like the other End methods, this has no payload, so there is nothing to copy back.
         idrs_exception exc = new idrs_exception();
         CPageResultsParser_EndWord(
                 m_classPointer,
                 ref exc);
         if (exc.ErrorCode > 0U)
         {
            throw new CIDRSException(exc);
         }
      }

      internal void AddTextElement(
         CIDRSDocTextElement argTextElement)
      {
         idrs_exception exc = new idrs_exception();
         // Adding a text element uses the same struct round trip as the Begin methods even though
         // there is no matching End call.
         IDRS_DOC_TEXT_ELEMENT textElement = new IDRS_DOC_TEXT_ELEMENT(argTextElement);
         CPageResultsParser_AddTextElement(
                 m_classPointer,
                 ref textElement,
                 ref exc);
         if (exc.ErrorCode > 0U)
         {
            throw new CIDRSException(exc);
         }
         // Update runs only after a zero error code, so the caller's element reflects native
         // changes only when the call succeeded.
         argTextElement.Update(textElement);
      }

      internal void AddBarcodeElement(
         CIDRSDocBarcodeData argBarcodeData)
      {
         idrs_exception exc = new idrs_exception();
         // Barcode data is converted to IDRS_DOC_BARCODE_DATA before the call, like every other
         // payload in this class.
         IDRS_DOC_BARCODE_DATA barcodeData = new IDRS_DOC_BARCODE_DATA(argBarcodeData);
         CPageResultsParser_AddBarcodeElement(
                 m_classPointer,
                 ref barcodeData,
                 ref exc);
         if (exc.ErrorCode > 0U)
         {
            throw new CIDRSException(exc);
         }
         // Writes any native changes back into argBarcodeData. A thrown CIDRSException skips this,
         // leaving the caller's object as it was.
         argBarcodeData.Update(barcodeData);
      }
   }
}
