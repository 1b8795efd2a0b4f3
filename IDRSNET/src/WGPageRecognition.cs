using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System;
using System.Collections.Generic;
using System.Linq;

namespace IDRSNET
{
    ///
    ///<summary>Wrapper Glue Class </summary>
    ///<remarks>Recognizes images. Processes the image. Passes object
    ///back to host class</remarks>
    ///
    internal class WGPageRecognition : WrapperGlue
    {
	    [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
	    private static extern IntPtr CPageRecognition_Create(IntPtr argIdrs, ref idrs_exception pargException );
	    
	    [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
	    private static extern IntPtr CPageRecognition_Create2(IntPtr argIdrs, IntPtr argBaseContext, ref idrs_exception pargException );
	    
	    [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
	    private static extern void CPageRecognition_Destroy(IntPtr argCPageRecognition, ref idrs_exception pargException );
	    
	    [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
	    private static extern void CPageRecognition_SetContext(IntPtr argCPageRecognition, IntPtr argBaseContext, ref idrs_exception pargException );
	    
	    [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
	    private static extern void CPageRecognition_SetBinarizationOptions(IntPtr argCPageRecognition, IntPtr argBinarizationOptions, ref idrs_exception pargException );
	    
	    [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
	    private static extern IntPtr CPageRecognition_GetBinarizationOptions(IntPtr argCPageRecognition, ref idrs_exception pargException );
	    
	    [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
	    private static extern void CPageRecognition_SetOrientationDetection(IntPtr argCPageRecognition,int   bDetectOrientation, int bRotatePage, ref idrs_exception pargException );
	    
	    [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
	    private static extern void CPageRecognition_GetOrientationDetection(IntPtr argCPageRecognition,ref int    bDetectOrientation, ref int  bRotatePage, ref idrs_exception pargException );
	    
	    [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
	    private static extern uint CPageRecognition_AnalyzeLayout(IntPtr argCPageRecognition, IntPtr argPage, IDRS_ENGINE eEngine, IntPtr pRectangle, ref idrs_exception pargException );
	    
	    [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
	    private static extern TextDetectionResults CPageRecognition_AnalyzeLayoutEx(IntPtr argCPageRecognition, IntPtr argPage, IDRS_ENGINE eEngine, IntPtr pRectangle, ref idrs_exception pargException );
	    
	    [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
	    private static extern void CPageRecognition_RecognizeZones(IntPtr argCPageRecognition, IntPtr argPage, uint uiFirstZoneIndex, uint uiZoneCount, int    bReadTextFormat, ref idrs_exception pargException );
	    
	    [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
	    private static extern uint CPageRecognition_RecognizePage(IntPtr argCPageRecognition, IntPtr argPage, IDRS_ENGINE engine, IntPtr pRectangle, int    bReadTextFormat, ref idrs_exception pargException );
	    
	    [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
	    private static extern TextDetectionResults CPageRecognition_RecognizePageEx(IntPtr argCPageRecognition, IntPtr argPage, IDRS_ENGINE engine, IntPtr pRectangle, int    bReadTextFormat, ref idrs_exception pargException );
	    
	    [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
	    private static extern void CPageRecognition_RecognizePage5(IntPtr argCPageRecognition, IntPtr argPage, IntPtr argLayoutAnalysisCallback, ref idrs_exception pargException );
	    
	    [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
	    private static extern void CPageRecognition_SetProgressCallback(IntPtr argCPageRecognition, IntPtr argProgress, ref idrs_exception pargException );
	    
	    [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
	    private static extern void CPageRecognition_ResetProgressCallback(IntPtr argCPageRecognition, ref idrs_exception pargException );
	    
	    [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
	    private static extern void CPageRecognition_SetWorkerThreadCount(IntPtr argCPageRecognition,uint uiThreadCount, ref idrs_exception pargException );
	    
	    [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
	    private static extern uint CPageRecognition_GetWorkerThreadCount(IntPtr argCPageRecognition, ref idrs_exception pargException );
	    
	    [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
	    private static extern void CPageRecognition_SetAdvancedDecision(IntPtr argCPageRecognition, IntPtr pobjAdvancedDecision, ref idrs_exception pargException );
	    
	    [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
	    private static extern void CPageRecognition_SetLanguageDetection(IntPtr argCPageRecognition,int   bAutoLanguage, ref idrs_exception pargException );
	    
	    [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
	    private static extern int CPageRecognition_GetLanguageDetection(IntPtr argCPageRecognition, ref idrs_exception pargException );
	    
	    [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
	    private static extern void CPageRecognition_SetDeskewOptions(IntPtr argCPageRecognition, IntPtr argDeskewOptions, ref idrs_exception pargException );
	    
	    [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
	    private static extern IntPtr CPageRecognition_GetDeskewOptions(IntPtr argCPageRecognition, ref idrs_exception pargException );
	    
        ///
        /// <summary>Default constructor from (IntPtr) that is a class exposed
        /// internally</summary>
        ///
        /// <param name="ptr"> An IntPtr object that is the IDRSNET class
        /// exposed internally</param>
        ///
        /// <param name="isFromCreate"> Is this class created internally?</param>
        ///
        /// <returns> This function does not return any value.</returns>
        internal WGPageRecognition(IntPtr ptr, bool isFromCreate = false) {
			// The DLL import resolver is set up before any native entry point can be called
			// through this instance.
			SetDllImportResolver();
            m_classPointer = ptr;
            // The caller states whether this wrapper owns the pointer. The default is false, which
            // means Destroy will not free it.
            m_isClassPointerFromCreate = isFromCreate;
        }
        #region public functions
        /// <summary>Creation
        /// 
        /// Used to allocate space for the (WGPageRecognition)class creation
        /// 
        /// </summary>
        ///
        /// <param name="argIdrs">(CIDRS) Top level IDRS object
        ///</param>
        ///
        /// <returns> (IntPtr) Pointer which references the allocated block
        ///</returns>
        ///
        internal IntPtr Create(CIDRS argIdrs)
        {
            idrs_exception idrs_exception;
            idrs_exception = new idrs_exception();
            // Ownership is dropped before the native call so a failed create does not leave this
            // wrapper marked as owning whatever pointer the call returned. Destroy then skips it.
            m_isClassPointerFromCreate = false;
                m_classPointer = CPageRecognition_Create(argIdrs.GetPointer(), ref idrs_exception);
            if (idrs_exception.ErrorCode > 0)
            {
                throw new CIDRSException(idrs_exception);
            }
            // Ownership is set only once the native call has succeeded. This is the flag that lets
            // Destroy release the block.
            m_isClassPointerFromCreate = true;
            return m_classPointer;
        }
        /// <summary>Creation
        /// 
        /// Used to allocate space for the (WGPageRecognition)class creation.
        /// Page Recognition custom contexts
        /// 
        /// </summary>
        ///
        /// <param name="argIdrs">(CIDRS) Top level IDRS object
        ///</param>
        ///
        /// <param name="argBaseContext">(CBaseContext) A context object to
        /// reference in the (WGPageRecognition)creation</param>
        ///
        /// <returns> (IntPtr) Pointer which references the allocated block
        ///</returns>
        ///
        internal IntPtr Create(CIDRS argIdrs, CBaseContext argBaseContext)
        {
            idrs_exception idrs_exception;
            idrs_exception = new idrs_exception();
            // Same ownership order as the other Create: cleared before the call and set only after
            // success, so a failure never leaves an owned pointer behind.
            m_isClassPointerFromCreate = false;
                // Both the IDRS object and the context must already be wrapped around valid native
                // pointers. A null argument fails here with a NullReferenceException before the
                // native code is reached.
                m_classPointer = CPageRecognition_Create2(argIdrs.GetPointer(), argBaseContext.GetPointer(), ref idrs_exception);
            if (idrs_exception.ErrorCode > 0)
            {
                throw new CIDRSException(idrs_exception);
            }
            m_isClassPointerFromCreate = true;
            return m_classPointer;
        }
        /// <summary>Default constructor from that could be used for
        /// inheritance.
        /// </summary>
        ///
        /// <returns> This function does not return any value.</returns>
        internal WGPageRecognition() {
			// No pointer is set here. Create or SetPointer has to run before any other method
			// reaches the native code.
			SetDllImportResolver();
        }
        /// <summary>Destroy functionalls destructor for the
        /// (WGPageRecognition) class
        ///
        /// Deallocates memory used by the (WGPageRecognition) class.
        ///</summary>
        ///
        internal void Destroy()
        {
            // Only a pointer obtained through Create is owned here. A pointer given to the
            // constructor without isFromCreate, or set through SetPointer, is borrowed and never
            // destroyed by this wrapper. A zero pointer has nothing to release.
            if (!m_isClassPointerFromCreate || m_classPointer == IntPtr.Zero)
            {
                return;
            }
            idrs_exception idrs_exception;
            idrs_exception = new idrs_exception();
                CPageRecognition_Destroy(m_classPointer, ref idrs_exception);
            if (idrs_exception.ErrorCode > 0)
            {
                throw new CIDRSException(idrs_exception);
            }
            // The pointer is cleared only after the native destroy succeeds, so a second Destroy
            // call returns early instead of releasing the same block twice. If the native call
            // reports an error, the pointer and ownership flag are left as they were.
            m_classPointer = IntPtr.Zero;
        }
        /// <summary>GetPointer
        /// 
        /// Returns WGPageRecognition class pointer
        /// 
        /// </summary>
        ///
        /// <returns> (IntPtr) WGPageRecognition class pointer</returns>
        ///
        internal IntPtr GetPointer()
        {
            return m_classPointer;
        }
        /// <summary>SetPointer
        /// 
        /// Returns void
        /// 
        /// </summary>
        ///
        /// <param name="ptr">(IntPtr) WGPageRecognition class pointer
        ///</param>
        ///
        /// <returns> (void) void</returns>
        ///
        internal void SetPointer(IntPtr ptr)
        {
            // A pointer set from outside is treated as borrowed. The flag is cleared so Destroy
            // will not free memory that another owner manages.
            m_classPointer = ptr;
            m_isClassPointerFromCreate = false;
        }
        /// <summary>SetContext
        /// 
        /// Used to change the locale of the Page Recognition object
        /// 
        /// </summary>
        ///
        /// <param name="argBaseContext">(CBaseContext) Desired locale object
        ///</param>
        ///
        /// <returns> (void) void</returns>
        ///
        internal void SetContext(CBaseContext argBaseContext)
        {
            idrs_exception idrs_exception;
            idrs_exception = new idrs_exception();
                // The context must be a wrapper around a valid native pointer. A null argument
                // fails before the native call.
                CPageRecognition_SetContext(m_classPointer, argBaseContext.GetPointer(), ref idrs_exception);
            if (idrs_exception.ErrorCode > 0)
            {
                throw new CIDRSException(idrs_exception);
            }
        }
        /// <summary>SetBinarizationOptions
        /// 
        /// Use it to enable the binarization feature of Page Recognition
        /// 
        /// </summary>
        ///
        /// <param name="argBinarizationOptions">(CBinarizeOptions) Binarization
        /// options</param>
        ///
        /// <returns> (void) void</returns>
        ///
        internal void SetBinarizationOptions(CBinarizeOptions argBinarizationOptions)
        {
            idrs_exception idrs_exception;
            idrs_exception = new idrs_exception();
                // A null options argument fails with a NullReferenceException before reaching the
                // engine.
                CPageRecognition_SetBinarizationOptions(m_classPointer, argBinarizationOptions.GetPointer(), ref idrs_exception);
            if (idrs_exception.ErrorCode > 0)
            {
                throw new CIDRSException(idrs_exception);
            }
        }
        /// <summary>GetBinarizationOptions
        /// 
        /// Returns the binarization options used by binarizer
        /// 
        /// </summary>
        ///
        /// <returns> (CBinarizeOptions) Binarization options</returns>
        ///
        internal CBinarizeOptions GetBinarizationOptions()
        {
            idrs_exception idrs_exception;
            idrs_exception = new idrs_exception();
            IntPtr returnRetVal;
                returnRetVal = CPageRecognition_GetBinarizationOptions(m_classPointer, ref idrs_exception);
            if (idrs_exception.ErrorCode > 0)
            {
                throw new CIDRSException(idrs_exception);
            }
            // The returned native pointer is wrapped in a new managed object on every call. The
            // true argument is passed to the CBinarizeOptions constructor as shown, and no
            // ownership logic of this class applies to it.
            return new CBinarizeOptions(returnRetVal, true);
        }
        /// <summary>SetOrientationDetection
        /// 
        /// Use this to set orientation detection on page recognition.
        /// 
        /// </summary>
        ///
        /// <param name="bDetectOrientation">(bool) Enable orientation detection
        ///</param>
        ///
        /// <param name="bRotatePage">(bool) Does this orientation detection
        /// rotate the page</param>
        ///
        /// <returns> (void) void</returns>
        ///
        internal void SetOrientationDetection(bool bDetectOrientation, bool bRotatePage)
        {
            idrs_exception idrs_exception;
            idrs_exception = new idrs_exception();
                // Both flags are sent as ints, 1 or 0.
                CPageRecognition_SetOrientationDetection(m_classPointer, bDetectOrientation ? (1):(0), bRotatePage ? (1):(0), ref idrs_exception);
            if (idrs_exception.ErrorCode > 0)
            {
                throw new CIDRSException(idrs_exception);
            }
        }
        /// <summary>GetOrientationDetection
        /// 
        /// Returns current orientation detection settings
        /// 
        /// </summary>
        ///
        /// <param name="bDetectOrientation">(bool) Orientation detection
        /// enablement</param>
        ///
        /// <param name="bRotatePage">(bool) Does page recognition rotate page
        /// when orienation is needed?</param>
        ///
        /// <returns> (void) void</returns>
        ///
        internal void GetOrientationDetection(ref bool bDetectOrientation, ref bool bRotatePage)
        {
            idrs_exception idrs_exception;
            idrs_exception = new idrs_exception();
            // The current values of the ref arguments are passed in as 1 or 0. The native call
            // overwrites them with the stored settings.
            Int32 iDetectOrientation;
            iDetectOrientation = bDetectOrientation ? (1):(0);
            Int32 iRotatePage;
            iRotatePage = bRotatePage ? (1):(0);
                CPageRecognition_GetOrientationDetection(m_classPointer, ref iDetectOrientation, ref iRotatePage, ref idrs_exception);
            if (idrs_exception.ErrorCode > 0)
            {
                throw new CIDRSException(idrs_exception);
            }
            // Any non-zero value from the engine reads as true, not only 1.
            bDetectOrientation = iDetectOrientation != 0;
            bRotatePage = iRotatePage != 0;
        }
        /// <summary>AnalyzeLayout
        /// 
        /// Doesn't do'nt give you access to it's structure
        /// 
        /// </summary>
        ///
        /// <param name="argPage">(CPage) The interface to the CPage
        ///object</param>
        ///
        /// <param name="eEngine">(IDRS_ENGINE) Engine Letting PageRecognition
        /// Know to use Classic Engine or OmniPage 17 Engine</param>
        ///
        /// <param name="pRectangle">(CIDRSRect) IDRS Rectangle information for
        /// PageRecognition to look into</param>
        ///
        /// <returns> (uint) the AnalyzeLayout </returns>
        ///
        internal uint AnalyzeLayout(CPage argPage, IDRS_ENGINE eEngine, CIDRSRect pRectangle)
        {
            idrs_exception idrs_exception;
            idrs_exception = new idrs_exception();
            IDRS_RECT stRectangle;
            stRectangle = new IDRS_RECT();
            IntPtr ptrRectangle;
            ptrRectangle = IntPtr.Zero;
            // A null rectangle is passed to the engine as a zero pointer, and no unmanaged memory
            // is allocated. Only a non-null rectangle is copied into a block allocated here, so
            // the engine can read it and write back through the pointer.
            if (pRectangle != null)
            {
                stRectangle = new IDRS_RECT(pRectangle);             
                ptrRectangle = Marshal.AllocHGlobal(Marshal.SizeOf(stRectangle));
                Marshal.StructureToPtr(stRectangle, ptrRectangle, fDeleteOld: true);
            }
            uint returnRetVal;
                returnRetVal = CPageRecognition_AnalyzeLayout(m_classPointer, argPage.GetPointer(), eEngine, ptrRectangle, ref idrs_exception);
            // Only a positive error code counts as a failure. Zero and negative codes fall through
            // as success.
            if (idrs_exception.ErrorCode > 0)
            {
                // On failure the unmanaged copy is freed before the throw so it does not outlive
                // the call. The caller's rectangle is then left unchanged.
                if (pRectangle != null)
                {
                    Marshal.FreeHGlobal(ptrRectangle);
                }
                throw new CIDRSException(idrs_exception);
            }
            // On success the possibly changed rectangle is read back from unmanaged memory before
            // the block is freed, and is then copied into the caller's object. The read must come
            // before FreeHGlobal.
            if (pRectangle != null)
            {
                stRectangle = Marshal.PtrToStructure<IDRS_RECT>(ptrRectangle);
                Marshal.FreeHGlobal(ptrRectangle);
                pRectangle.Update(stRectangle);
            }
            return returnRetVal;
        }
        /// <summary>AnalyzeLayoutEx
        /// 
        /// Does more than AnalyzeLayout. This function gives the user access to
        /// the internal structure of PageRecognition that can be used for
        /// algorhithm needs, or to minimize computation go.
        /// 
        /// </summary>
        ///
        /// <param name="argPage">(CPage) Page object to be analyzed</param>
        ///
        /// <param name="eEngine">(IDRS_ENGINE) Engine Letting PageRecognition
        /// Know to use Classic Engine or OmniPage 17 Engine </param>
        ///
        /// <param name="pRectangle">(CIDRSRect) A rectangle object to describe
        /// where PageRecognition should segment</param>
        ///
        /// <returns> (CTextdetectionresults) A wrapper class that contains
        /// CIDRSPoints</returns>
        ///
        internal CTextdetectionresults AnalyzeLayoutEx(CPage argPage, IDRS_ENGINE eEngine, CIDRSRect pRectangle)
        {
            idrs_exception idrs_exception;
            idrs_exception = new idrs_exception();
            IDRS_RECT stRectangle;
            stRectangle = new IDRS_RECT();
            IntPtr ptrRectangle;
            ptrRectangle = IntPtr.Zero;
            // Same rectangle handling as AnalyzeLayout: a null rectangle becomes a zero pointer,
            // and a non-null one gets a temporary unmanaged copy the engine may change.
            if (pRectangle != null)
            {
                stRectangle = new IDRS_RECT(pRectangle);             
                ptrRectangle = Marshal.AllocHGlobal(Marshal.SizeOf(stRectangle));
                Marshal.StructureToPtr(stRectangle, ptrRectangle, fDeleteOld: true);
            }
            TextDetectionResults returnRetVal;
                returnRetVal = CPageRecognition_AnalyzeLayoutEx(m_classPointer, argPage.GetPointer(), eEngine, ptrRectangle, ref idrs_exception);
            // On a native error the temporary rectangle block is freed and the caller's rectangle
            // is not updated.
            if (idrs_exception.ErrorCode > 0)
            {
                if (pRectangle != null)
                {
                    Marshal.FreeHGlobal(ptrRectangle);
                }
                throw new CIDRSException(idrs_exception);
            }
            // The engine's version of the rectangle is copied back into the caller's object, and
            // the block is freed only after it has been read.
            if (pRectangle != null)
            {
                stRectangle = Marshal.PtrToStructure<IDRS_RECT>(ptrRectangle);
                Marshal.FreeHGlobal(ptrRectangle);
                pRectangle.Update(stRectangle);
            }
            // The results struct is returned by value from the native call and wrapped here with
            // no further checks.
            return new CTextdetectionresults(returnRetVal);
        }
        /// <summary>RecognizeZones
        /// 
        /// Manually run the OCR image recognition
        /// 
        /// </summary>
        ///
        /// <param name="argPage">(CPage) Page object that was just analyzed by
        /// AnalyzeLayout</param>
        ///
        /// <param name="uiFirstZoneIndex">(uint) Index of the first zone to be
        /// OCR'd(Default = 0)</param>
        ///
        /// <param name="uiZoneCount">(uint) Number of zones to be recognized
        /// (Default = 0 aka. All)</param>
        ///
        /// <param name="bReadTextFormat">(bool) Set to false to return formater
        /// not set text (Default = false);</param>
        ///
        /// <returns> (void) void</returns>
        ///
        internal void RecognizeZones(CPage argPage, uint uiFirstZoneIndex, uint uiZoneCount, bool bReadTextFormat)
        {
            idrs_exception idrs_exception;
            idrs_exception = new idrs_exception();
                // The bool is sent as an int, 1 or 0. The first index and the count are passed
                // through unchanged, with no range check on this side.
                CPageRecognition_RecognizeZones(m_classPointer, argPage.GetPointer(), uiFirstZoneIndex, uiZoneCount, bReadTextFormat ? (1):(0), ref idrs_exception);
            if (idrs_exception.ErrorCode > 0)
            {
                throw new CIDRSException(idrs_exception);
            }
        }
        /// <summary>RecognizePage
        /// 
        /// Recognizes a page.
        /// 
        /// </summary>
        ///
        /// <param name="argPage">(CPage) The page</param>
        ///
        /// <param name="engine">(IDRS_ENGINE) The engine (Classic / OP17)
        ///</param>
        ///
        /// <param name="pRectangle">(CIDRSRect) Processing this rectangle (NULL
        /// is everything)</param>
        ///
        /// <param name="bReadTextFormat">(bool) Should I return flpage formats
        /// or not</param>
        ///
        /// <returns> (uint) Number of 'recognition success' zones </returns>
        ///
        internal uint RecognizePage(CPage argPage, IDRS_ENGINE engine, CIDRSRect pRectangle, bool bReadTextFormat)
        {
            idrs_exception idrs_exception;
            idrs_exception = new idrs_exception();
            IDRS_RECT stRectangle;
            stRectangle = new IDRS_RECT();
            IntPtr ptrRectangle;
            ptrRectangle = IntPtr.Zero;
            // A null rectangle is sent as a zero pointer, and the existing summary describes that
            // as processing everything. Otherwise a temporary unmanaged copy is made for the
            // engine.
            if (pRectangle != null)
            {
                stRectangle = new IDRS_RECT(pRectangle);             
                ptrRectangle = Marshal.AllocHGlobal(Marshal.SizeOf(stRectangle));
                Marshal.StructureToPtr(stRectangle, ptrRectangle, fDeleteOld: true);
            }
            uint returnRetVal;
                // The managed bool is sent as 1 or 0 because the native side takes an int.
                returnRetVal = CPageRecognition_RecognizePage(m_classPointer, argPage.GetPointer(), engine, ptrRectangle, bReadTextFormat ? (1):(0), ref idrs_exception);
            if (idrs_exception.ErrorCode > 0)
            {
                // The temporary block is released before the exception leaves, and the caller's
                // rectangle keeps its original values.
                if (pRectangle != null)
                {
                    Marshal.FreeHGlobal(ptrRectangle);
                }
                throw new CIDRSException(idrs_exception);
            }
            // The rectangle the engine may have changed is read back and copied into the caller's
            // object before the block is freed.
            if (pRectangle != null)
            {
                stRectangle = Marshal.PtrToStructure<IDRS_RECT>(ptrRectangle);
                Marshal.FreeHGlobal(ptrRectangle);
                pRectangle.Update(stRectangle);
            }
            return returnRetVal;
        }
        /// <summary>RecognizePageEx
        /// 
        /// Recognizes a page (If you are using the engine built-in
        /// preprocessing, use this function
        /// 
        /// </summary>
        ///
        /// <param name="argPage">(CPage) A page to recognize</param>
        ///
        /// <param name="engine">(IDRS_ENGINE) Engine to use with recognition
        ///(Classic or OP17)</param>
        ///
        /// <param name="pRectangle">(CIDRSRect) Rectangle that the engine should
        ///use for recognition</param>
        ///
        /// <param name="bReadTextFormat">(bool) Read in text format with
        ///recognition</param>
        ///
        /// <returns> (CTextdetectionresults) Text detection results </returns>
        ///
        internal CTextdetectionresults RecognizePageEx(CPage argPage, IDRS_ENGINE engine, CIDRSRect pRectangle, bool bReadTextFormat)
        {
            idrs_exception idrs_exception;
            idrs_exception = new idrs_exception();
            IDRS_RECT stRectangle;
            stRectangle = new IDRS_RECT();
            IntPtr ptrRectangle;
            ptrRectangle = IntPtr.Zero;
            // Same rectangle handling as RecognizePage: a zero pointer for null, otherwise a
            // temporary copy that is freed on both the error path and the success path.
            if (pRectangle != null)
            {
                stRectangle = new IDRS_RECT(pRectangle);             
                ptrRectangle = Marshal.AllocHGlobal(Marshal.SizeOf(stRectangle));
                Marshal.StructureToPtr(stRectangle, ptrRectangle, fDeleteOld: true);
            }
            TextDetectionResults returnRetVal;
                returnRetVal = CPageRecognition_RecognizePageEx(m_classPointer, argPage.GetPointer(), engine, ptrRectangle, bReadTextFormat ? (1):(0), ref idrs_exception);
            // On failure the block is freed and nothing is copied back to the caller.
            if (idrs_exception.ErrorCode > 0)
            {
                if (pRectangle != null)
                {
                    Marshal.FreeHGlobal(ptrRectangle);
                }
                throw new CIDRSException(idrs_exception);
            }
            // The engine's rectangle is read from unmanaged memory first and freed afterwards,
            // then copied into the caller's object.
            if (pRectangle != null)
            {
                stRectangle = Marshal.PtrToStructure<IDRS_RECT>(ptrRectangle);
                Marshal.FreeHGlobal(ptrRectangle);
                pRectangle.Update(stRectangle);
            }
            return new CTextdetectionresults(returnRetVal);
        }
        /// <summary>SetProgressCallback
        /// 
        /// Set the CProgress callback. Default is NULL
        /// 
        /// </summary>
        ///
        /// <param name="argProgress">(IProgress) Interface to Progress class
        ///</param>
        ///
        /// <returns> (void) void</returns>
        ///
        internal void SetProgressCallback(IProgress argProgress)
        {
            // The progress interface is wrapped in a helper whose pointer is handed to the native
            // engine.
            WGProgressHelper progressHelper = new WGProgressHelper(argProgress);
            idrs_exception idrs_exception;
            idrs_exception = new idrs_exception();
                CPageRecognition_SetProgressCallback(m_classPointer, progressHelper.GetPointer(), ref idrs_exception);
            if (idrs_exception.ErrorCode > 0)
            {
                throw new CIDRSException(idrs_exception);
            }
            // The helper is kept reachable until the native call has returned, so the collector
            // cannot reclaim it while its pointer is still in use during the call.
            GC.KeepAlive(progressHelper);
        }
        /// <summary>ResetProgressCallback
        /// 
        /// Reset the Progress callback
        /// 
        /// </summary>
        ///
        /// <returns> (void) void</returns>
        ///
        internal void ResetProgressCallback()
        {
            idrs_exception idrs_exception;
            idrs_exception = new idrs_exception();
                CPageRecognition_ResetProgressCallback(m_classPointer, ref idrs_exception);
            if (idrs_exception.ErrorCode > 0)
            {
                throw new CIDRSException(idrs_exception);
            }
        }
        /// <summary>SetWorkerThreadCount
        /// 
        /// Use this function to set the number of worker threads, which will
        /// run recognition
        /// 
        /// </summary>
        ///
        /// <param name="uiThreadCount">(uint) Number of threads to perform
        /// recognition</param>
        ///
        /// <returns> (void) void</returns>
        ///
        internal void SetWorkerThreadCount(uint uiThreadCount)
        {
            idrs_exception idrs_exception;
            idrs_exception = new idrs_exception();
                // The count is passed through unchanged. Any limits are applied by the engine, and
                // a rejected value surfaces as a positive error code.
                CPageRecognition_SetWorkerThreadCount(m_classPointer, uiThreadCount, ref idrs_exception);
            if (idrs_exception.ErrorCode > 0)
            {
                throw new CIDRSException(idrs_exception);
            }
        }
        /// <summary>GetWorkerThreadCount
        /// 
        /// Use this function to get the number of worker threads which
        /// PageRecognition allows
        /// 
        /// </summary>
        ///
        /// <returns> (uint) Number of threads PageRecognition will use
        ///</returns>
        ///
        internal uint GetWorkerThreadCount()
        {
            idrs_exception idrs_exception;
            idrs_exception = new idrs_exception();
            uint returnRetVal;
                // The value is returned exactly as the engine reports it.
                returnRetVal = CPageRecognition_GetWorkerThreadCount(m_classPointer, ref idrs_exception);
            if (idrs_exception.ErrorCode > 0)
            {
                throw new CIDRSException(idrs_exception);
            }
            return returnRetVal;
        }
        /// <summary>SetAdvancedDecision
        /// 
        /// Sets Advanced Decision Module
        /// 
        /// </summary>
        ///
        /// <param name="pobjAdvancedDecision">(CAdvancedDecision) Wrapper for
        /// the CAdvancedDecision class</param>
        ///
        /// <returns> (void) void</returns>
        ///
        internal void SetAdvancedDecision(CAdvancedDecision pobjAdvancedDecision)
        {
            // The decision object is wrapped in a helper so the engine receives a native pointer.
            WGAdvancedDecisionHelper advancedDecisionHelper = new WGAdvancedDecisionHelper(pobjAdvancedDecision);
            idrs_exception idrs_exception;
            idrs_exception = new idrs_exception();
                CPageRecognition_SetAdvancedDecision(m_classPointer, advancedDecisionHelper.GetPointer(), ref idrs_exception);
            if (idrs_exception.ErrorCode > 0)
            {
                throw new CIDRSException(idrs_exception);
            }
            // The helper is kept alive until after the native call, so its pointer stays valid for
            // the length of that call.
            GC.KeepAlive(advancedDecisionHelper);
        }
        /// <summary>SetLanguageDetection
        /// 
        /// Enable / Disable automatic language detection
        /// 
        /// </summary>
        ///
        /// <param name="bAutoLanguage">(bool) Auto language enablement</param>
        ///
        /// <returns> (void) void</returns>
        ///
        internal void SetLanguageDetection(bool bAutoLanguage)
        {
            idrs_exception idrs_exception;
            idrs_exception = new idrs_exception();
                // Sent to the engine as 1 or 0.
                CPageRecognition_SetLanguageDetection(m_classPointer, bAutoLanguage ? (1):(0), ref idrs_exception);
            if (idrs_exception.ErrorCode > 0)
            {
                throw new CIDRSException(idrs_exception);
            }
        }
        /// <summary>GetLanguageDetection
        /// 
        /// Get Status of automatic language detection
        /// 
        /// </summary>
        ///
        /// <returns> (bool) Language detection status</returns>
        ///
        internal bool GetLanguageDetection()
        {
            idrs_exception idrs_exception;
            idrs_exception = new idrs_exception();
            int returnRetVal;
                returnRetVal = CPageRecognition_GetLanguageDetection(m_classPointer, ref idrs_exception);
            if (idrs_exception.ErrorCode > 0)
            {
                throw new CIDRSException(idrs_exception);
            }
            // Any non-zero value counts as enabled, not only 1.
            if (returnRetVal != 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>SetDeskewOptions
        /// 
        /// Sets the deskew options that PageRecognition will use internally
        /// 
        /// </summary>
        ///
        /// <param name="argDeskewOptions">(CDeskewOptions) Deskweing options
        ///object to tell PageRecognition how to deskew</param>
        ///
        /// <returns> (void) void</returns>
        ///
        internal void SetDeskewOptions(CDeskewOptions argDeskewOptions)
        {
            idrs_exception idrs_exception;
            idrs_exception = new idrs_exception();
                // A null options argument fails here before the engine is called.
                CPageRecognition_SetDeskewOptions(m_classPointer, argDeskewOptions.GetPointer(), ref idrs_exception);
            if (idrs_exception.ErrorCode > 0)
            {
                throw new CIDRSException(idrs_exception);
            }
        }
        /// <summary>GetDeskewOptions
        /// 
        /// Gets the page's deskew options
        /// 
        /// </summary>
        ///
        /// <returns> (CDeskewOptions) CDeskewOptions object</returns>
        ///
        internal CDeskewOptions GetDeskewOptions()
        {
            idrs_exception idrs_exception;
            idrs_exception = new idrs_exception();
            IntPtr returnRetVal;
                returnRetVal = CPageRecognition_GetDeskewOptions(m_classPointer, ref idrs_exception);
            if (idrs_exception.ErrorCode > 0)
            {
                throw new CIDRSException(idrs_exception);
            }
            // A new managed wrapper is made around the returned pointer on every call, with the
            // same true argument as GetBinarizationOptions.
            return new CDeskewOptions(returnRetVal, true);
        }
        #endregion public functions
    }; // class WGPageRecognition

} // NameSpace IDRSNET

namespace IDRSNET
{


    ///
    ///<summary>Wrapper Glue Class </summary>
    ///<remarks></remarks>
    ///
    internal class WGPageSection2 : WrapperGlue
    {
	    [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
	    private static extern IntPtr CPageSection2_Create(ref idrs_exception pargException );
	    
	    [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
	    private static extern void CPageSection2_Destroy(IntPtr argCPageSection2, ref idrs_exception pargException );
	    
	    [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
	    private static extern IDRS_RECT CPageSection2_GetBoundingBox(IntPtr argCPageSection2, ref idrs_exception pargException );
	    
	    [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
	    private static extern void CPageSection2_SetBoundingBox(IntPtr argCPageSection2, ref IDRS_RECT rcBoundingBox, ref idrs_exception pargException );
	    
	    [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
	    private static extern IntPtr CPageSection2_GetColumns(IntPtr argCPageSection2, ref idrs_exception pargException );
	    
	    [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
	    private static extern IntPtr CPageSection2_GetZones(IntPtr argCPageSection2, ref idrs_exception pargException );
	    
	    [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
	    private static extern void CPageSection2_SetColumns(IntPtr argCPageSection2, IntPtr xColumns, ref idrs_exception pargException );
	    
	    [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
	    private static extern void CPageSection2_SetZones(IntPtr argCPageSection2, IntPtr xZones, ref idrs_exception pargException );
	    
	    [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
	    private static extern int CPageSection2_HasLineBetweenColumns(IntPtr argCPageSection2, ref idrs_exception pargException );
	    
	    [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
	    private static extern void CPageSection2_SetHasLineBetweenColumns(IntPtr argCPageSection2, int bValue, ref idrs_exception pargException );
	    
        ///
        /// <summary>Default constructor from (IntPtr) that is a class exposed
        /// internally</summary>
        ///
        /// <param name="ptr"> An IntPtr object that is the IDRSNET class
        /// exposed internally</param>
        ///
        /// <param name="isFromCreate"> Is this class created internally?</param>
        ///
        /// <returns> This function does not return any value.</returns>
        internal WGPageSection2(IntPtr ptr, bool isFromCreate = false) {
			SetDllImportResolver();
            // A pointer given here is borrowed unless isFromCreate is true. Only an owned pointer
            // is freed by Destroy.
            m_classPointer = ptr;
            m_isClassPointerFromCreate = isFromCreate;
        }
        #region public functions
        /// <summary>Creation
        /// 
        /// Function to call pageSection creation
        /// 
        /// </summary>
        ///
        /// <returns> (IntPtr) Pointer which references the allocated block
        ///</returns>
        ///
        internal IntPtr Create()
        {
            idrs_exception idrs_exception;
            idrs_exception = new idrs_exception();
            m_isClassPointerFromCreate = false;
            // Creation takes no arguments apart from the error struct.
            m_classPointer = CPageSection2_Create(ref idrs_exception);
            // A positive error code throws, and ownership stays false.
            if (idrs_exception.ErrorCode > 0)
            {
                throw new CIDRSException(idrs_exception);
            }
            // From here on, Destroy will release this native section.
            m_isClassPointerFromCreate = true;
            return m_classPointer;
        }
        /// <summary>Default constructor from that could be used for
        /// inheritance.
        /// </summary>
        ///
        /// <returns> This function does not return any value.</returns>
        internal WGPageSection2() {
			// No native section exists yet. Create or SetPointer must come before any other call.
			SetDllImportResolver();
        }
        /// <summary>Destroy function calls destructor for the WGPageSection2 class
        ///
        /// Deallocates memory used by the WGPageSection2 class.
        ///</summary>
        ///
        internal void Destroy()
        {
            // Only sections made by Create are destroyed here. Borrowed or zero pointers are left
            // alone.
            if (!m_isClassPointerFromCreate || m_classPointer == IntPtr.Zero)
            {
                return;
            }
            idrs_exception idrs_exception;
            idrs_exception = new idrs_exception();
                CPageSection2_Destroy(m_classPointer, ref idrs_exception);
            if (idrs_exception.ErrorCode > 0)
            {
                throw new CIDRSException(idrs_exception);
            }
            // Cleared after a successful destroy so a repeat call does nothing.
            m_classPointer = IntPtr.Zero;
        }
        /// <summary>GetPointer
        /// 
        /// Returns WGPageSection2 class pointer
        /// 
        /// </summary>
        ///
        /// <returns> (IntPtr) WGPageSection2 class pointer</returns>
        ///
        internal IntPtr GetPointer()
        {
            return m_classPointer;
        }
        /// <summary>SetPointer
        /// 
        /// Returns void
        /// 
        /// </summary>
        ///
        /// <param name="ptr">(IntPtr) WGPageSection2 class pointer</param>
        ///
        /// <returns> (void) void</returns>
        ///
        internal void SetPointer(IntPtr ptr)
        {
            m_classPointer = ptr;
            // The pointer becomes borrowed, so Destroy will not release it.
            m_isClassPointerFromCreate = false;
        }
        /// <summary>GetBoundingBox
        /// 
        /// Used to get the bounding box of this section
        /// 
        /// </summary>
        ///
        /// <returns> (CIDRSRect) CIDRSRect object</returns>
        ///
        internal CIDRSRect GetBoundingBox()
        {
            idrs_exception idrs_exception;
            idrs_exception = new idrs_exception();
                IDRS_RECT returnRetVal;
                // The rectangle comes back by value, and a new CIDRSRect is built from it on each
                // call.
                returnRetVal = CPageSection2_GetBoundingBox(m_classPointer, ref idrs_exception);
            if (idrs_exception.ErrorCode > 0)
            {
                throw new CIDRSException(idrs_exception);
            }
            return new CIDRSRect(returnRetVal);
        }
        /// <summary>SetBoundingBox
        /// 
        /// Used to set the bounding box for this section
        /// 
        /// </summary>
        ///
        /// <param name="rcBoundingBox">(CIDRSRect) CIDRSRect object</param>
        ///
        /// <returns> (void) void</returns>
        ///
        internal void SetBoundingBox(CIDRSRect rcBoundingBox)
        {
            idrs_exception idrs_exception;
            idrs_exception = new idrs_exception();
            IDRS_RECT stBoundingBox;
            // The rectangle is converted to the native struct and passed by ref, so the engine can
            // change it during the call.
            stBoundingBox = new IDRS_RECT(rcBoundingBox);
                CPageSection2_SetBoundingBox(m_classPointer, ref stBoundingBox, ref idrs_exception);
            if (idrs_exception.ErrorCode > 0)
            {
                throw new CIDRSException(idrs_exception);
            }
            // Whatever the engine left in the struct is copied back into the caller's rectangle,
            // and only after the call succeeded.
            rcBoundingBox.Update(stBoundingBox);
        }
        /// <summary>GetColumns
        /// 
        /// Used to get the columns object
        /// 
        /// </summary>
        ///
        /// <returns> (CIDRSObjArray<CPageColumn>) CIDRSObjArray<CPageColumn>
        ///object</returns>
        ///
        internal CIDRSObjArray<CPageColumn> GetColumns()
        {
            idrs_exception idrs_exception;
            idrs_exception = new idrs_exception();
                IntPtr returnRetVal;
                returnRetVal = CPageSection2_GetColumns(m_classPointer, ref idrs_exception);
            if (idrs_exception.ErrorCode > 0)
            {
                throw new CIDRSException(idrs_exception);
            }
            // The first call creates the cached column array straight from the native pointer.
            if (m_objarrCPageColumn == null)
            {
                m_objarrCPageColumn = new CIDRSObjArray<CPageColumn>(returnRetVal);
            } else {
            // On later calls a fresh wrapper is built and compared element by element with the
            // cache, using CIDRSObjeCompare.
            CIDRSObjArray<CPageColumn> newObjInstance = new CIDRSObjArray<CPageColumn>(returnRetVal);
            // The cached instance is replaced only when the contents differ. Unchanged columns
            // therefore return the same object as before, so callers holding an earlier reference
            // keep that same object.
            if (!((IEnumerable<CIDRSObj>)newObjInstance).SequenceEqual((IEnumerable<CIDRSObj>)m_objarrCPageColumn, new CIDRSObjeCompare()))
            {
                m_objarrCPageColumn = newObjInstance;
            }}
            return m_objarrCPageColumn;
        }
        /// <summary>GetZones
        /// 
        /// Used to get the zone object
        /// 
        /// </summary>
        ///
        /// <returns> (CIDRSObjArray<CPageZone>) CIDRSObjArray<CPageZone>
        ///object</returns>
        ///
        internal CIDRSObjArray<CPageZone> GetZones()
        {
            idrs_exception idrs_exception;
            idrs_exception = new idrs_exception();
                IntPtr returnRetVal;
                returnRetVal = CPageSection2_GetZones(m_classPointer, ref idrs_exception);
            if (idrs_exception.ErrorCode > 0)
            {
                throw new CIDRSException(idrs_exception);
            }
            // The first call creates the cached zone array from the native pointer.
            if (m_objarrCPageZone == null)
            {
                m_objarrCPageZone = new CIDRSObjArray<CPageZone>(returnRetVal);
            } else {
            CIDRSObjArray<CPageZone> newObjInstance = new CIDRSObjArray<CPageZone>(returnRetVal);
            // The cache is replaced only when the new zones compare unequal element by element.
            // Otherwise the earlier instance is returned again, keeping its identity for callers.
            if (!((IEnumerable<CIDRSObj>)newObjInstance).SequenceEqual((IEnumerable<CIDRSObj>)m_objarrCPageZone, new CIDRSObjeCompare()))
            {
                m_objarrCPageZone = newObjInstance;
            }}
            return m_objarrCPageZone;
        }
        /// <summary>SetColumns
        /// 
        /// Use this function to set columns
        /// 
        /// </summary>
        ///
        /// <param name="xColumns">(CIDRSObjArray<CPageColumn>)
        ///CIDRSObjArray<CPageColumn> object</param>
        ///
        /// <returns> (void) void</returns>
        ///
        internal void SetColumns(CIDRSObjArray<CPageColumn> xColumns)
        {
            idrs_exception idrs_exception;
            idrs_exception = new idrs_exception();
                // The array must already wrap a native pointer. A null argument fails here before
                // the native code is called.
                CPageSection2_SetColumns(m_classPointer, xColumns.GetPointer(), ref idrs_exception);
            if (idrs_exception.ErrorCode > 0)
            {
                throw new CIDRSException(idrs_exception);
            }
            // The cache takes the caller's array only after the native call has succeeded. A
            // failed set keeps the previous cache, so GetColumns stays in step with the engine.
            m_objarrCPageColumn = xColumns;
        }
        /// <summary>SetZones
        /// 
        /// Used to set the pagezone object
        /// 
        /// </summary>
        ///
        /// <param name="xZones">(CIDRSObjArray<CPageZone>)
        ///CIDRSObjArray<CPageZone> object</param>
        ///
        /// <returns> (void) void</returns>
        ///
        internal void SetZones(CIDRSObjArray<CPageZone> xZones)
        {
            idrs_exception idrs_exception;
            idrs_exception = new idrs_exception();
                // A null array fails here with a NullReferenceException before the native code is
                // reached.
                CPageSection2_SetZones(m_classPointer, xZones.GetPointer(), ref idrs_exception);
            if (idrs_exception.ErrorCode > 0)
            {
                throw new CIDRSException(idrs_exception);
            }
            // The cached zones change only after native success. The next GetZones compares
            // against this instance and returns it again if the engine's contents match.
            m_objarrCPageZone = xZones;
        }
        /// <summary>HasLineBetweenColumns
        /// 
        /// Used to check if this section has a line using columns
        /// 
        /// </summary>
        ///
        /// <returns> (bool) TRUE -> LINE BETWEEN COLUMNS</returns>
        ///
        internal bool HasLineBetweenColumns()
        {
            idrs_exception idrs_exception;
            idrs_exception = new idrs_exception();
            int returnRetVal;
                returnRetVal = CPageSection2_HasLineBetweenColumns(m_classPointer, ref idrs_exception);
            if (idrs_exception.ErrorCode > 0)
            {
                throw new CIDRSException(idrs_exception);
            }
            // Any non-zero native value counts as true.
            if (returnRetVal != 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>SetHasLineBetweenColumns
        /// 
        /// Use this to inform object if it has a line between columns
        /// 
        /// </summary>
        ///
        /// <param name="bValue">(bool) TRUE -> LINE BETWEEN COLUMNS</param>
        ///
        /// <returns> (void) void</returns>
        ///
        internal void SetHasLineBetweenColumns(bool bValue)
        {
            idrs_exception idrs_exception;
            idrs_exception = new idrs_exception();
                // Sent as 1 or 0 because the native side takes an int.
                CPageSection2_SetHasLineBetweenColumns(m_classPointer, bValue ? (1):(0), ref idrs_exception);
            if (idrs_exception.ErrorCode > 0)
            {
                throw new CIDRSException(idrs_exception);
            }
        }
        #endregion public functions
        #region private functions
        /// <summary>
        /// These caches back GetColumns and GetZones, so repeated reads of unchanged contents
        /// return the same managed instance. They start as null until the first get or set.
        /// </summary>
        private CIDRSObjArray<CPageColumn> m_objarrCPageColumn;
        private CIDRSObjArray<CPageZone> m_objarrCPageZone;
        #endregion private functions
    }; // class WGPageSection2

} // NameSpace IDRSNET
