/*
 * Wraps a native page-content object held as a raw pointer, forwarding each call through P/Invoke
 * to idrsc16.dll and turning native error reports into CIDRSException. Every wrapper method builds
 * a fresh idrs_exception, passes it by reference and throws when its ErrorCode is above zero, so
 * zero or negative codes count as success. Ownership rides on m_isClassPointerFromCreate: only a
 * pointer obtained through Create is freed by Destroy, while pointers handed in through the
 * constructor or SetPointer are left alone. Section and graphic-shape arrays are cached in fields
 * so repeated reads can return the same wrapper object.
 */
using System;
using System.Runtime.InteropServices;

namespace IDRSNET
{
   internal class WGPageContent2 : WrapperGlue
   {
      /// <summary>
      /// Cached section array wrapper, set by GetSections on first read or when the contents
      /// change, and by SetSections after a successful native call.
      /// </summary>
      private CIDRSObjArray<CPageSection2> m_objarrCPageSection2;
      /// <summary>
      /// Cached graphic-shape array wrapper, kept up to date by GetGraphicShapes and
      /// SetGraphicShapes in the same way as the section cache.
      /// </summary>
      private CIDRSObjArray<CPageGraphicShape> m_objarrCPageGraphicShape;

     /// <summary>
     /// Apart from the two creators, the native entry points take the object pointer first, and all
     /// of them report failure through the trailing idrs_exception passed by reference.
     /// </summary>
     [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
      private static extern IntPtr CPageContent2_Create(ref idrs_exception pargException);

     [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
      private static extern IntPtr CPageContent2_Create2(int iPageWidth, 
   int iPageHeight, 
   int iPageResolution, 
   ref idrs_exception pargException);

  [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
      private static extern void CPageContent2_Destroy(IntPtr argCPageContent2, 
   ref idrs_exception pargException);

     [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
      private static extern int CPageContent2_GetPageWidth(IntPtr argCPageContent2, 
   ref idrs_exception pargException);

     [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
      private static extern int CPageContent2_GetPageHeight(IntPtr argCPageContent2, 
   ref idrs_exception pargException);

     [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
      private static extern int CPageContent2_GetPageResolution(IntPtr argCPageContent2, 
   ref idrs_exception pargException);

     /// <summary>
     /// The margins come back as a struct by value, and GetPageMargins converts it into a
     /// CIDRSMargins.
     /// </summary>
     [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
      private static extern IDRS_MARGINS CPageContent2_GetPageMargins(IntPtr argCPageContent2, 
   ref idrs_exception pargException);

     [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
      private static extern IDRS_LANGUAGE CPageContent2_GetPageMainLanguage(IntPtr argCPageContent2, 
   ref idrs_exception pargException);

     [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
      private static extern IntPtr CPageContent2_GetSections(IntPtr argCPageContent2, 
   ref idrs_exception pargException);

     [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
      private static extern IntPtr CPageContent2_GetGraphicShapes(IntPtr argCPageContent2, 
   ref idrs_exception pargException);

     [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
      private static extern void CPageContent2_SetPageWidth(IntPtr argCPageContent2, 
   int iPageWidth, 
   ref idrs_exception pargException);

     [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
      private static extern void CPageContent2_SetPageHeight(IntPtr argCPageContent2, 
   int iPageHeight, 
   ref idrs_exception pargException);

     [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
      private static extern void CPageContent2_SetPageResolution(IntPtr argCPageContent2, 
   int iPageResolution, 
   ref idrs_exception pargException);

     /// <summary>
     /// The margins struct goes by reference so the native side can write into it, and
     /// SetPageMargins copies those values back to the caller's object.
     /// </summary>
     [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
      private static extern void CPageContent2_SetPageMargins(IntPtr argCPageContent2, 
   ref IDRS_MARGINS stPageMargins, 
   ref idrs_exception pargException);

     [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
      private static extern void CPageContent2_SetPageMainLanguage(IntPtr argCPageContent2, 
   IDRS_LANGUAGE evPageLanguage, 
   ref idrs_exception pargException);

     [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
      private static extern void CPageContent2_SetSections(IntPtr argCPageContent2, 
   IntPtr argSections, 
   ref idrs_exception pargException);

     [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
      private static extern void CPageContent2_SetGraphicShapes(IntPtr argCPageContent2, 
   IntPtr argShapes, 
   ref idrs_exception pargException);

     [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
      private static extern IntPtr CPageContent2_GetPageStyle(IntPtr argCPageContent2, 
   ref idrs_exception pargException);

     [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
      private static extern void CPageContent2_SetPageStyle(IntPtr argCPageContent2, 
   IntPtr argPageStyle, 
   ref idrs_exception pargException);

     [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
      private static extern void CPageContent2_Clear(IntPtr argCPageContent2, 
   ref idrs_exception pargException);

     /// <summary>
     /// Load_A and Load_W bind to the same native export and differ only in string marshaling:
     /// LPStr sends an ANSI byte string and LPWStr a UTF-16 string, and Load picks one through
     /// WrapperGlue.IsWideCharacter.
     /// </summary>
     [DllImport("idrsc16.dll", EntryPoint = "CPageContent2_Load", CallingConvention = CallingConvention.Cdecl)]
      private static extern void CPageContent2_Load_A(IntPtr argCPageContent2, 
   [MarshalAs(UnmanagedType.LPStr)]
   	   string strFileName, 
   ref idrs_exception pargException);

	[DllImport("idrsc16.dll", EntryPoint = "CPageContent2_Load", CallingConvention = CallingConvention.Cdecl)]
		private static extern void CPageContent2_Load_W(IntPtr argCPageContent2, 
   [MarshalAs(UnmanagedType.LPWStr)] string strFileName, 
   ref idrs_exception pargException);

     [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
      private static extern void CPageContent2_Load2(IntPtr argCPageContent2, 
   IntPtr argStream, 
   ref idrs_exception pargException);

     /// <summary>
     /// Save_A and Save_W share the CPageContent2_Save export and take the zones version before the
     /// file type; the Save7 pair takes the same two values in the opposite order, so the argument
     /// order must match the entry point.
     /// </summary>
     [DllImport("idrsc16.dll", EntryPoint = "CPageContent2_Save", CallingConvention = CallingConvention.Cdecl)]
      private static extern void CPageContent2_Save_A(IntPtr argCPageContent2, 
	  [MarshalAs(UnmanagedType.LPStr)] string strFileName, 
   byte ucZonesVersion, 
   CPageContent2.IDRS_PAGE_CONTENT_FILE_TYPE evPageContentFileType, 
   ref idrs_exception pargException);
     [DllImport("idrsc16.dll", EntryPoint = "CPageContent2_Save", CallingConvention = CallingConvention.Cdecl)]
      private static extern void CPageContent2_Save_W(IntPtr argCPageContent2, 
	  [MarshalAs(UnmanagedType.LPWStr)] string strFileName, 
   byte ucZonesVersion, 
   CPageContent2.IDRS_PAGE_CONTENT_FILE_TYPE evPageContentFileType, 
   ref idrs_exception pargException);

     /// <summary>
     /// Stream form of Save, in which the stream arrives as a pointer supplied by WGStreamHelper.
     /// </summary>
     [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
      private static extern void CPageContent2_Save4(IntPtr argCPageContent2,
   IntPtr argStream, 
   byte ucZonesVersion, 
   CPageContent2.IDRS_PAGE_CONTENT_FILE_TYPE evPageContentFileType, 
   ref idrs_exception pargException);

    [DllImport("idrsc16.dll", EntryPoint = "CPageContent2_Save7", CallingConvention = CallingConvention.Cdecl)]
      private static extern void CPageContent2_Save7_A(IntPtr argCPageContent2, 
	  [MarshalAs(UnmanagedType.LPStr)] string strFileName,
   CPageContent2.IDRS_PAGE_CONTENT_FILE_TYPE evPageContentFileType, 
   byte ucZonesVersion, 
   ref idrs_exception pargException);

    [DllImport("idrsc16.dll", EntryPoint = "CPageContent2_Save7", CallingConvention = CallingConvention.Cdecl)]
    private static extern void CPageContent2_Save7_W(IntPtr argCPageContent2,
    [MarshalAs(UnmanagedType.LPWStr)] string strFileName,
 CPageContent2.IDRS_PAGE_CONTENT_FILE_TYPE evPageContentFileType,
 byte ucZonesVersion,
 ref idrs_exception pargException);

     /// <summary>
     /// Stream form of Save7, with the file type placed before the zones version.
     /// </summary>
     [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
      private static extern void CPageContent2_Save9(IntPtr argCPageContent2, 
   IntPtr argStream, 
   CPageContent2.IDRS_PAGE_CONTENT_FILE_TYPE evPageContentFileType, 
   byte ucZonesVersion, 
   ref idrs_exception pargException);

     [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
      private static extern void CPageContent2_SetOriginalRotation(IntPtr argCPageContent2, 
   IDRS_PAGE_ROTATION evPageRotation, 
   ref idrs_exception pargException);

     [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
      private static extern IDRS_PAGE_ROTATION CPageContent2_GetOriginalRotation(IntPtr argCPageContent2, 
   ref idrs_exception pargException);


      /// <summary>
      /// Wraps an existing pointer; with the default isFromCreate of false the wrapper does not own
      /// it, and Destroy leaves the native object alive.
      /// </summary>
      internal WGPageContent2(IntPtr ptr, bool isFromCreate = false)
      {
         SetDllImportResolver();

         m_classPointer = ptr;
         m_isClassPointerFromCreate = isFromCreate;
      }

      internal IntPtr Create()
      {
         idrs_exception pargException = new idrs_exception();
         // Ownership is cleared before the native call and set only after it succeeds, so a failed
         // create leaves the wrapper non-owning and Destroy will not try to free what it returned.
         m_isClassPointerFromCreate = false;
         m_classPointer = CPageContent2_Create(ref pargException);

         if(pargException.ErrorCode > 0)
         {
            throw new IDRSNET.CIDRSException(pargException);
         }
         m_isClassPointerFromCreate = true;
         return m_classPointer;
      }

      /// <summary>
      /// Follows the same ownership sequence as the parameterless Create, passing the page width,
      /// height and resolution straight to the native constructor.
      /// </summary>
      internal IntPtr Create(int iPageWidth, int iPageHeight, int iPageResolution)
      {
      idrs_exception pargException = new idrs_exception();
      m_isClassPointerFromCreate = false;
      m_classPointer = CPageContent2_Create2(iPageWidth, iPageHeight, iPageResolution, ref pargException);

      if(pargException.ErrorCode > 0)
      {
         throw new IDRSNET.CIDRSException(pargException);
      }
      m_isClassPointerFromCreate = true;
      return m_classPointer;
      }


      /// <summary>
      /// Only installs the import resolver; Create or SetPointer must supply the pointer, since
      /// every other method forwards m_classPointer unchanged.
      /// </summary>
      internal WGPageContent2()
      {
         SetDllImportResolver();
      }

     internal void Destroy()
      {
   		if(!m_isClassPointerFromCreate)  // I didn't create it so I won't destroy it
   			return;
   			
   		// A zero pointer means the object was already destroyed or never set, so there is nothing
   		// to hand to the native destroy.
   		if(m_classPointer == IntPtr.Zero)
   			return;

         idrs_exception pargException = new idrs_exception();
         CPageContent2_Destroy(m_classPointer, ref pargException);
         if(pargException.ErrorCode > 0)
         {
            throw new IDRSNET.CIDRSException(pargException);
         }

         // Zeroing only after success makes a second Destroy return early; if the native call
         // reports an error, the pointer is kept and the exception propagates.
         m_classPointer = IntPtr.Zero;
      }

      internal IntPtr GetPointer()
      {
         return(m_classPointer);
      }

      /// <summary>
      /// Adopts a pointer without ownership, so a later Destroy does nothing; any pointer held
      /// before is replaced without being freed.
      /// </summary>
      internal void SetPointer(IntPtr ptr)
      {
         m_classPointer = ptr;
         m_isClassPointerFromCreate = false;
      }


      internal int GetPageWidth()
      {
         idrs_exception pargException = new idrs_exception();
         int iReturnValue = CPageContent2_GetPageWidth(m_classPointer, ref pargException);

         if(pargException.ErrorCode > 0)
         {
            throw new IDRSNET.CIDRSException(pargException);
         }

        return(iReturnValue);
      }

      internal int GetPageHeight()
      {
         idrs_exception pargException = new idrs_exception();
         int iReturnValue = CPageContent2_GetPageHeight(m_classPointer, ref pargException);

         if(pargException.ErrorCode > 0)
         {
            throw new IDRSNET.CIDRSException(pargException);
         }

        return(iReturnValue);
      }

      internal int GetPageResolution()
      {
         idrs_exception pargException = new idrs_exception();
         int iReturnValue = CPageContent2_GetPageResolution(m_classPointer, ref pargException);

         if(pargException.ErrorCode > 0)
         {
            throw new IDRSNET.CIDRSException(pargException);
         }

        return(iReturnValue);
      }

      internal IDRSNET.CIDRSMargins GetPageMargins()
      {
         idrs_exception pargException = new idrs_exception();
         IDRS_MARGINS stReturnValue = CPageContent2_GetPageMargins(m_classPointer, ref pargException);

         if(pargException.ErrorCode > 0)
         {
            throw new IDRSNET.CIDRSException(pargException);
         }

        // A new CIDRSMargins is built from the returned struct on every call.
        return(new IDRSNET.CIDRSMargins(stReturnValue));
      }

      internal IDRS_LANGUAGE GetPageMainLanguage()
      {
         idrs_exception pargException = new idrs_exception();
         IDRS_LANGUAGE evReturnValue = CPageContent2_GetPageMainLanguage(m_classPointer, ref pargException);

         if(pargException.ErrorCode > 0)
         {
            throw new IDRSNET.CIDRSException(pargException);
         }

        return(evReturnValue);
      }

      internal IDRSNET.CIDRSObjArray<IDRSNET.CPageSection2> GetSections()
      {
         idrs_exception pargException = new idrs_exception();
         IntPtr ptrReturnValue = CPageContent2_GetSections(m_classPointer, ref pargException);

         if(pargException.ErrorCode > 0)
         {
            throw new IDRSNET.CIDRSException(pargException);
         }
         // On the first read, the wrapper built from the returned pointer becomes the cache.
         if(m_objarrCPageSection2 == null)
         {
            m_objarrCPageSection2 = new CIDRSObjArray<CPageSection2>(ptrReturnValue);
         }
         else
         {
         // Later reads build a fresh wrapper and compare it element by element with the cached one
         // using CIDRSObjeCompare, and the cache is replaced only when they differ. For example,
         // two reads with no change in between return the identical object, but if the native list
         // differs, the second read returns and caches the new wrapper.
         CIDRSObjArray<CPageSection2> objarrCPageSection2 = new CIDRSObjArray<CPageSection2>(ptrReturnValue);
         if(!System.Linq.Enumerable.SequenceEqual(objarrCPageSection2, m_objarrCPageSection2, new CIDRSObjeCompare()))
         {
            m_objarrCPageSection2 = objarrCPageSection2;
         }
         }

        return(m_objarrCPageSection2);
      }

      internal IDRSNET.CIDRSObjArray<IDRSNET.CPageGraphicShape> GetGraphicShapes()
      {
         idrs_exception pargException = new idrs_exception();
         IntPtr ptrReturnValue = CPageContent2_GetGraphicShapes(m_classPointer, ref pargException);

         if(pargException.ErrorCode > 0)
         {
            throw new IDRSNET.CIDRSException(pargException);
         }
         if(m_objarrCPageGraphicShape == null)
         {
            m_objarrCPageGraphicShape = new CIDRSObjArray<CPageGraphicShape>(ptrReturnValue);
         }
         else
         {
         // Uses the same compare-and-replace scheme as GetSections, so an unchanged shape list
         // keeps its cached instance.
         CIDRSObjArray<CPageGraphicShape> objarrCPageGraphicShape = new CIDRSObjArray<CPageGraphicShape>(ptrReturnValue);
         if(!System.Linq.Enumerable.SequenceEqual(objarrCPageGraphicShape, m_objarrCPageGraphicShape, new CIDRSObjeCompare()))
         {
            m_objarrCPageGraphicShape = objarrCPageGraphicShape;
         }
         }

        return(m_objarrCPageGraphicShape);
      }

      internal void SetPageWidth(int iPageWidth)
      {
         idrs_exception pargException = new idrs_exception();
         CPageContent2_SetPageWidth(m_classPointer, iPageWidth, ref pargException);

         if(pargException.ErrorCode > 0)
         {
            throw new IDRSNET.CIDRSException(pargException);
         }
      }
      internal void SetPageHeight(int iPageHeight)
      {
         idrs_exception pargException = new idrs_exception();
         CPageContent2_SetPageHeight(m_classPointer, iPageHeight, ref pargException);

         if(pargException.ErrorCode > 0)
         {
            throw new IDRSNET.CIDRSException(pargException);
         }
      }
      internal void SetPageResolution(int iPageResolution)
      {
         idrs_exception pargException = new idrs_exception();
         CPageContent2_SetPageResolution(m_classPointer, iPageResolution, ref pargException);

         if(pargException.ErrorCode > 0)
         {
            throw new IDRSNET.CIDRSException(pargException);
         }
      }

      internal void SetPageMargins(IDRSNET.CIDRSMargins argPageMargins)
      {
         idrs_exception pargException = new idrs_exception();
         // The caller's margins are converted to the native struct and passed by reference, and
         // Update then writes the struct's post-call values back into argPageMargins; when the
         // call fails, the throw skips that write-back.
         IDRS_MARGINS stPageMargins = new IDRS_MARGINS(argPageMargins);
         CPageContent2_SetPageMargins(m_classPointer, ref stPageMargins, ref pargException);

         if(pargException.ErrorCode > 0)
         {
            throw new IDRSNET.CIDRSException(pargException);
         }

         argPageMargins.Update(stPageMargins);
      }
      internal void SetPageMainLanguage(IDRS_LANGUAGE evPageLanguage)
      {
         idrs_exception pargException = new idrs_exception();
         CPageContent2_SetPageMainLanguage(m_classPointer, evPageLanguage, ref pargException);

         if(pargException.ErrorCode > 0)
         {
            throw new IDRSNET.CIDRSException(pargException);
         }
      }
      internal void SetSections(IDRSNET.CIDRSObjArray<IDRSNET.CPageSection2> argSections)
      {
         idrs_exception pargException = new idrs_exception();
         // Only the array's native pointer is passed; after success the wrapper itself becomes the
         // cache that GetSections later compares against.
         CPageContent2_SetSections(m_classPointer, argSections.GetPointer(), ref pargException);

         if(pargException.ErrorCode > 0)
         {
            throw new IDRSNET.CIDRSException(pargException);
         }
         m_objarrCPageSection2 = argSections;
      }
      internal void SetGraphicShapes(IDRSNET.CIDRSObjArray<IDRSNET.CPageGraphicShape> argShapes)
      {
         idrs_exception pargException = new idrs_exception();
         // As with SetSections, the shape cache changes only once the native call succeeds.
         CPageContent2_SetGraphicShapes(m_classPointer, argShapes.GetPointer(), ref pargException);

         if(pargException.ErrorCode > 0)
         {
            throw new IDRSNET.CIDRSException(pargException);
         }
         m_objarrCPageGraphicShape = argShapes;
      }

      internal IDRSNET.CPageStyle GetPageStyle()
      {
         idrs_exception pargException = new idrs_exception();
         IntPtr cPageStyle = CPageContent2_GetPageStyle(m_classPointer, ref pargException);

         if(pargException.ErrorCode > 0)
         {
            throw new CIDRSException(pargException);
         }

        // Each call builds a new CPageStyle around the returned pointer with the flag set to true,
        // so two calls give two distinct wrapper objects.
        return(new IDRSNET.CPageStyle(cPageStyle, true));
      }

      internal void SetPageStyle(IDRSNET.CPageStyle argPageStyle)
      {
         idrs_exception pargException = new idrs_exception();
         // Only the style's native pointer is passed; the CPageStyle object is not stored by this
         // wrapper.
         CPageContent2_SetPageStyle(m_classPointer, argPageStyle.GetPointer(), ref pargException);

         if(pargException.ErrorCode > 0)
         {
            throw new CIDRSException(pargException);
         }
      }

      internal void Clear()
      {
         idrs_exception pargException = new idrs_exception();
         CPageContent2_Clear(m_classPointer, ref pargException);

         if(pargException.ErrorCode > 0)
         {
            throw new CIDRSException(pargException);
         }
      }

      internal void Load(string strFileName)
      {
          idrs_exception pargException = new idrs_exception();
          // IsWideCharacter chooses which string encoding the shared native loader receives, and
          // both branches share one error check.
          if (WrapperGlue.IsWideCharacter())
			CPageContent2_Load_W(m_classPointer, strFileName, ref pargException);
		  else
			CPageContent2_Load_A(m_classPointer, strFileName, ref pargException);

         if(pargException.ErrorCode > 0)
         {
            throw new CIDRSException(pargException);
         }
      }

      internal void Load(System.IO.Stream argStream)
      {
		 // WGStreamHelper exposes the managed stream to native code through the pointer it
		 // returns.
		 var streamHelper = new WGStreamHelper(argStream);
         idrs_exception pargException = new idrs_exception();
         CPageContent2_Load2(m_classPointer, streamHelper.GetPointer(), ref pargException);

         if(pargException.ErrorCode > 0)
         {
            throw new CIDRSException(pargException);
         }
         // Keeps the helper reachable until the native load has returned, so it is not collected
         // while native code may still read through its pointer.
         GC.KeepAlive(streamHelper);
      }

      /// <summary>
      /// This overload takes the zones version before the file type, which matches the
      /// CPageContent2_Save export.
      /// </summary>
      internal void Save(string strFileName, byte ucZonesVersion, CPageContent2.IDRS_PAGE_CONTENT_FILE_TYPE evPageContentFileType)
      {
         idrs_exception  pargException = new idrs_exception();
         if (WrapperGlue.IsWideCharacter())
			CPageContent2_Save_W(m_classPointer, strFileName, ucZonesVersion, evPageContentFileType, ref pargException);
		  else
			CPageContent2_Save_A(m_classPointer, strFileName, ucZonesVersion, evPageContentFileType, ref pargException);

         if (pargException.ErrorCode > 0)
         {
            throw new CIDRSException(pargException);
         }
      }

      /// <summary>
      /// Stream counterpart of the save above; GC.KeepAlive after the call keeps the helper alive
      /// across the native write.
      /// </summary>
      internal void Save(System.IO.Stream argStream, byte ucZonesVersion, CPageContent2.IDRS_PAGE_CONTENT_FILE_TYPE evPageContentFileType)
      {
		 var streamHelper = new WGStreamHelper(argStream);
        idrs_exception pargException = new idrs_exception();
        CPageContent2_Save4(m_classPointer, streamHelper.GetPointer(), ucZonesVersion, evPageContentFileType, ref pargException);

         if(pargException.ErrorCode > 0)
         {
            throw new CIDRSException(pargException);
         }
         GC.KeepAlive(streamHelper);
      }

      /// <summary>
      /// Only the argument order separates this overload from the first Save: file type then zones
      /// version routes the call to the Save7 export.
      /// </summary>
      internal void Save(string strFileName, CPageContent2.IDRS_PAGE_CONTENT_FILE_TYPE evPageContentFileType, byte ucZonesVersion)
      {
         idrs_exception pargException = new idrs_exception();
         if(WrapperGlue.IsWideCharacter())
			CPageContent2_Save7_W(m_classPointer, strFileName, evPageContentFileType, ucZonesVersion, ref pargException);
		 else
			CPageContent2_Save7_A(m_classPointer, strFileName, evPageContentFileType, ucZonesVersion, ref pargException);

    if(pargException.ErrorCode > 0)
    {
        throw new CIDRSException(pargException);
    }
   }

      /// <summary>
      /// Stream counterpart of the Save7 path, keeping the helper alive past the native call as the
      /// other stream methods do.
      /// </summary>
      internal void Save(System.IO.Stream argStream, CPageContent2.IDRS_PAGE_CONTENT_FILE_TYPE evPageContentFileType, byte ucZonesVersion)
      {
		var streamHelper = new WGStreamHelper(argStream);
		idrs_exception pargException = new idrs_exception();
      CPageContent2_Save9(m_classPointer, streamHelper.GetPointer(), evPageContentFileType, ucZonesVersion, ref pargException);

         if(pargException.ErrorCode > 0)
         {
           throw new CIDRSException(pargException);
         }
         GC.KeepAlive(streamHelper);
      }

      internal void SetOriginalRotation(IDRS_PAGE_ROTATION evPageRotation)
      {
         idrs_exception pargException = new idrs_exception();
         CPageContent2_SetOriginalRotation(m_classPointer, evPageRotation, ref pargException);

         if(pargException.ErrorCode > 0)
         {
            throw new CIDRSException(pargException);
         }
      }

      internal IDRS_PAGE_ROTATION GetOriginalRotation()
      {
         idrs_exception pargException = new idrs_exception();
         IDRS_PAGE_ROTATION evPageRotation = CPageContent2_GetOriginalRotation(m_classPointer, ref pargException);

         if(pargException.ErrorCode > 0)
         {
            throw new CIDRSException(pargException);
         }

      	return(evPageRotation);
      }
   }
}
