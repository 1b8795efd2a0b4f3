/*
 * Wraps one native barcode parameter object from idrsc16.dll, holding its address in
 * m_classPointer and whether this instance owns it in m_isClassPointerFromCreate. An instance gets
 * its pointer from Create, which makes a new native object and owns it, or from a constructor or
 * SetPointer, which only borrow an existing address. Destroy frees the native object only in the
 * owned case. Every other method follows one path: build a fresh idrs_exception, call the matching
 * export with the current pointer, throw CIDRSException on a positive error code, then convert
 * native ints to bool and native addresses to wrapper objects where needed.
 */
using System;

namespace IDRSNET
{
#pragma warning disable

    /// <summary>
    /// Keeps no state besides the pointer and ownership flag it sets, and the address can be copied
    /// in and out freely through the constructor, GetPointer and SetPointer, so several wrappers
    /// may refer to one native object.
    /// </summary>
    internal class WGBarcodeDetailedParameters : WrapperGlue
    {
        /// <summary>
        /// Each import binds one cdecl export of idrsc16.dll. The object address comes first, and
        /// failure comes back through the trailing idrs_exception passed by ref rather than through
        /// the return value, so every caller must check ErrorCode after the call. Native ints stand
        /// in for booleans and native IntPtrs for objects, and the wrapper methods below convert
        /// them.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("idrsc16.dll", EntryPoint = "CBarcodeDetailedParameters_Create", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern IntPtr CBarcodeDetailedParameters_Create(ref idrs_exception pargException);
        [System.Runtime.InteropServices.DllImport("idrsc16.dll", EntryPoint = "CBarcodeDetailedParameters_Destroy", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern void CBarcodeDetailedParameters_Destroy(IntPtr argCBarcodeDetailedParameters, ref idrs_exception pargException);
        [System.Runtime.InteropServices.DllImport("idrsc16.dll", EntryPoint = "CBarcodeDetailedParameters_EnableBarcodeEngine", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern void CBarcodeDetailedParameters_EnableBarcodeEngine(IntPtr argCBarcodeDetailedParameters, UInt32 uiBarcodeEngine, int bEnable, ref idrs_exception pargException);
        [System.Runtime.InteropServices.DllImport("idrsc16.dll", EntryPoint = "CBarcodeDetailedParameters_IsBarcodeEngineEnabled", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int CBarcodeDetailedParameters_IsBarcodeEngineEnabled(IntPtr argCBarcodeDetailedParameters, UInt32 uiBarcodeEngine, ref idrs_exception pargException);
        [System.Runtime.InteropServices.DllImport("idrsc16.dll", EntryPoint = "CBarcodeDetailedParameters_SetBehaviourOnError", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern void CBarcodeDetailedParameters_SetBehaviourOnError(IntPtr argCBarcodeDetailedParameters, IDRS_BARCODE_ENGINE_ON_ERROR_BEHAVIOUR bebOnErrorBehaviour, ref idrs_exception pargException);
        [System.Runtime.InteropServices.DllImport("idrsc16.dll", EntryPoint = "CBarcodeDetailedParameters_GetBehaviourOnError", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern IDRS_BARCODE_ENGINE_ON_ERROR_BEHAVIOUR CBarcodeDetailedParameters_GetBehaviourOnError(IntPtr argCBarcodeDetailedParameters, ref idrs_exception pargException);
        [System.Runtime.InteropServices.DllImport("idrsc16.dll", EntryPoint = "CBarcodeDetailedParameters_SetWorkDepthRange", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern void CBarcodeDetailedParameters_SetWorkDepthRange(IntPtr argCBarcodeDetailedParameters, UInt32 uiBarcodeEngine, byte ucMinWorkDepth, byte ucMaxWorkDepth, ref idrs_exception pargException);
        [System.Runtime.InteropServices.DllImport("idrsc16.dll", EntryPoint = "CBarcodeDetailedParameters_GetWorkDepthRange", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern void CBarcodeDetailedParameters_GetWorkDepthRange(IntPtr argCBarcodeDetailedParameters, UInt32 uiBarcodeEngine, ref byte rucMinWorkDepth, ref byte rucMaxWorkDepth, ref idrs_exception pargException);
        [System.Runtime.InteropServices.DllImport("idrsc16.dll", EntryPoint = "CBarcodeDetailedParameters_SetSpecificWorkDepth", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern void CBarcodeDetailedParameters_SetSpecificWorkDepth(IntPtr argCBarcodeDetailedParameters, UInt32 uiBarcodeEngine, byte ucWorkDepth, ref idrs_exception pargException);
        [System.Runtime.InteropServices.DllImport("idrsc16.dll", EntryPoint = "CBarcodeDetailedParameters_GetSpecificWorkDepth", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern byte CBarcodeDetailedParameters_GetSpecificWorkDepth(IntPtr argCBarcodeDetailedParameters, UInt32 uiBarcodeEngine, ref idrs_exception pargException);
        [System.Runtime.InteropServices.DllImport("idrsc16.dll", EntryPoint = "CBarcodeDetailedParameters_HasSpecificWorkDepth", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int CBarcodeDetailedParameters_HasSpecificWorkDepth(IntPtr argCBarcodeDetailedParameters, UInt32 uiBarcodeEngine, ref idrs_exception pargException);
        [System.Runtime.InteropServices.DllImport("idrsc16.dll", EntryPoint = "CBarcodeDetailedParameters_ModifyEnginePriority", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern void CBarcodeDetailedParameters_ModifyEnginePriority(IntPtr argCBarcodeDetailedParameters, UInt32 uiBarcodeEngine, IDRS_BARCODE_ENGINE_PRIORITY_CHANGE bepPriorityChange, ref idrs_exception pargException);
        [System.Runtime.InteropServices.DllImport("idrsc16.dll", EntryPoint = "CBarcodeDetailedParameters_GetEnginePriority", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern UInt32 CBarcodeDetailedParameters_GetEnginePriority(IntPtr argCBarcodeDetailedParameters, UInt32 uiBarcodeEngine, ref idrs_exception pargException);
        [System.Runtime.InteropServices.DllImport("idrsc16.dll", EntryPoint = "CBarcodeDetailedParameters_EnableBarcodeTypeForEngine", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern void CBarcodeDetailedParameters_EnableBarcodeTypeForEngine(IntPtr argCBarcodeDetailedParameters, UInt32 uiBarcodeEngine, IDRS_BARCODE_TYPE evBarcodeType, UInt32 uiCustomBarcodeType, int bEnabled, ref idrs_exception pargException);
        [System.Runtime.InteropServices.DllImport("idrsc16.dll", EntryPoint = "CBarcodeDetailedParameters_IsBarcodeTypeForEngineEnabled", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int CBarcodeDetailedParameters_IsBarcodeTypeForEngineEnabled(IntPtr argCBarcodeDetailedParameters, UInt32 uiBarcodeEngine, IDRS_BARCODE_TYPE evBarcodeType, UInt32 uiCustomBarcodeType, ref idrs_exception pargException);
        [System.Runtime.InteropServices.DllImport("idrsc16.dll", EntryPoint = "CBarcodeDetailedParameters_SetEngineConfidenceThresholdForBarcodeType", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern void CBarcodeDetailedParameters_SetEngineConfidenceThresholdForBarcodeType(IntPtr argCBarcodeDetailedParameters, UInt32 uiBarcodeEngine, IDRS_BARCODE_TYPE evBarcodeType, UInt32 uiCustomBarcodeType, byte ucThreshold, ref idrs_exception pargException);
        [System.Runtime.InteropServices.DllImport("idrsc16.dll", EntryPoint = "CBarcodeDetailedParameters_GetEngineConfidenceThresholdForBarcodeType", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern byte CBarcodeDetailedParameters_GetEngineConfidenceThresholdForBarcodeType(IntPtr argCBarcodeDetailedParameters, UInt32 uiBarcodeEngine, IDRS_BARCODE_TYPE evBarcodeType, UInt32 uiCustomBarcodeType, ref idrs_exception pargException);
        [System.Runtime.InteropServices.DllImport("idrsc16.dll", EntryPoint = "CBarcodeDetailedParameters_GetCurrentBarcodeEngineSet", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern IntPtr CBarcodeDetailedParameters_GetCurrentBarcodeEngineSet(IntPtr argCBarcodeDetailedParameters, ref idrs_exception pargException);
        [System.Runtime.InteropServices.DllImport("idrsc16.dll", EntryPoint = "CBarcodeDetailedParameters_CompareEnginePriorities", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int CBarcodeDetailedParameters_CompareEnginePriorities(IntPtr argCBarcodeDetailedParameters, UInt32 eLeftEngine, UInt32 eRightEngine, ref idrs_exception pargException);
        [System.Runtime.InteropServices.DllImport("idrsc16.dll", EntryPoint = "CBarcodeDetailedParameters_Clone", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern IntPtr CBarcodeDetailedParameters_Clone(IntPtr argCBarcodeDetailedParameters, ref idrs_exception pargException);
        [System.Runtime.InteropServices.DllImport("idrsc16.dll", EntryPoint = "CBarcodeDetailedParameters_IsEngineUsedForRecognition", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int CBarcodeDetailedParameters_IsEngineUsedForRecognition(IntPtr argCBarcodeDetailedParameters, UInt32 uiBarcodeEngine, IntPtr argBarcodeContext, ref idrs_exception pargException);
        [System.Runtime.InteropServices.DllImport("idrsc16.dll", EntryPoint = "CBarcodeDetailedParameters_GetEngineWithPriorityIndex", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern UInt32 CBarcodeDetailedParameters_GetEngineWithPriorityIndex(IntPtr argCBarcodeDetailedParameters, UInt32 uiEnginePriority, ref idrs_exception pargException);
        [System.Runtime.InteropServices.DllImport("idrsc16.dll", EntryPoint = "CBarcodeDetailedParameters_SetEngineExtraOperations", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern void CBarcodeDetailedParameters_SetEngineExtraOperations(IntPtr argCBarcodeDetailedParameters, UInt32 uiBarcodeEngine, IntPtr argBarcodeExtraOperations, ref idrs_exception pargException);
        [System.Runtime.InteropServices.DllImport("idrsc16.dll", EntryPoint = "CBarcodeDetailedParameters_GetEngineExtraOperations", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int CBarcodeDetailedParameters_GetEngineExtraOperations(IntPtr argCBarcodeDetailedParameters, UInt32 uiBarcodeEngine, IntPtr rargBarcodeExtraOperations, ref idrs_exception pargException);
        [System.Runtime.InteropServices.DllImport("idrsc16.dll", EntryPoint = "CBarcodeDetailedParameters_SetProcessingTimeoutForEngine", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern void CBarcodeDetailedParameters_SetProcessingTimeoutForEngine(IntPtr argCBarcodeDetailedParameters, UInt32 uiBarcodeEngine, UInt32 uiTimeoutMilliseconds, ref idrs_exception pargException);
        [System.Runtime.InteropServices.DllImport("idrsc16.dll", EntryPoint = "CBarcodeDetailedParameters_GetProcessingTimeoutForEngine", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern UInt32 CBarcodeDetailedParameters_GetProcessingTimeoutForEngine(IntPtr argCBarcodeDetailedParameters, UInt32 uiBarcodeEngine, ref idrs_exception pargException);
        [System.Runtime.InteropServices.DllImport("idrsc16.dll", EntryPoint = "CBarcodeDetailedParameters_SetEngineBarcodesSpecificOptions", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern void CBarcodeDetailedParameters_SetEngineBarcodesSpecificOptions(IntPtr argCBarcodeDetailedParameters, UInt32 uiBarcodeEngine, IntPtr argBarcodeSpecificOptions, ref idrs_exception pargException);
        [System.Runtime.InteropServices.DllImport("idrsc16.dll", EntryPoint = "CBarcodeDetailedParameters_RemoveAllEngineBarcodesSpecificOptions", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int CBarcodeDetailedParameters_RemoveAllEngineBarcodesSpecificOptions(IntPtr argCBarcodeDetailedParameters, UInt32 uiBarcodeEngine, ref idrs_exception pargException);
        [System.Runtime.InteropServices.DllImport("idrsc16.dll", EntryPoint = "CBarcodeDetailedParameters_GetEngineBarcodeSpecificOptionsCount", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern UInt32 CBarcodeDetailedParameters_GetEngineBarcodeSpecificOptionsCount(IntPtr argCBarcodeDetailedParameters, UInt32 uiBarcodeEngine, ref idrs_exception pargException);
        [System.Runtime.InteropServices.DllImport("idrsc16.dll", EntryPoint = "CBarcodeDetailedParameters_GetEngineBarcodeSpecificOptionsAt", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern IntPtr CBarcodeDetailedParameters_GetEngineBarcodeSpecificOptionsAt(IntPtr argCBarcodeDetailedParameters, UInt32 uiBarcodeEngine, UInt32 uiIndex, ref idrs_exception pargException);
        [System.Runtime.InteropServices.DllImport("idrsc16.dll", EntryPoint = "CBarcodeDetailedParameters_SetAutomaticEncodingDetection", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern void CBarcodeDetailedParameters_SetAutomaticEncodingDetection(IntPtr argCBarcodeDetailedParameters, IDRS_BARCODE_AUTOMATIC_ENCODING_DETECTION eEncodingType, int bEnable, ref idrs_exception pargException);
        [System.Runtime.InteropServices.DllImport("idrsc16.dll", EntryPoint = "CBarcodeDetailedParameters_GetAutomaticEncodingDetectionStatus", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int CBarcodeDetailedParameters_GetAutomaticEncodingDetectionStatus(IntPtr argCBarcodeDetailedParameters, IDRS_BARCODE_AUTOMATIC_ENCODING_DETECTION eEncodingType, ref idrs_exception pargException);


#pragma warning restore
        /// <summary>
        /// Adopts an existing native address. isFromCreate defaults to false, so unless a caller
        /// passes true, Destroy leaves the object alone; passing true hands ownership to this
        /// wrapper, and Destroy will then free it.
        /// </summary>
        internal WGBarcodeDetailedParameters(IntPtr ptr, bool isFromCreate = false)
        {
            // Runs in both constructors, so the resolver is in place before any import below is
            // first invoked through this instance.
            WrapperGlue.SetDllImportResolver();
            m_classPointer = ptr;
            m_isClassPointerFromCreate = isFromCreate;
        }

        /// <summary>
        /// Allocates a new native object, takes ownership and also returns its address. On an
        /// instance that already holds an owned pointer, the old address is overwritten here
        /// without being destroyed.
        /// </summary>
        internal IntPtr Create()
        {
            idrs_exception idrsError = new idrs_exception();
            // Clearing the flag first means that if creation reports an error, the instance is
            // marked as not owning whatever address came back, so a later Destroy returns early
            // instead of freeing it.
            m_isClassPointerFromCreate = false;
            m_classPointer = CBarcodeDetailedParameters_Create(ref idrsError);
            // Only positive error codes throw; zero and negative codes fall through, and the
            // address is kept as returned.
            if (idrsError.ErrorCode > 0)
                throw new CIDRSException(idrsError);
            // Ownership is claimed only after the error check has passed.
            m_isClassPointerFromCreate = true;
            return m_classPointer;
        }

        /// <summary>
        /// Sets no pointer; Create or SetPointer must supply one before any of the wrapper methods
        /// below is called.
        /// </summary>
        internal WGBarcodeDetailedParameters()
        {
            WrapperGlue.SetDllImportResolver();
        }

        /// <summary>
        /// Releases the native object only when this instance created it.
        /// </summary>
        internal void Destroy()
        {
            // Returns early for borrowed pointers and for a zero pointer. Because the pointer is
            // zeroed after a successful release, a second Destroy call does nothing.
            if (!m_isClassPointerFromCreate || m_classPointer == IntPtr.Zero) return;
            idrs_exception idrsError = new idrs_exception();
            CBarcodeDetailedParameters_Destroy(m_classPointer, ref idrsError);
            // If the native release reports an error, the exception leaves m_classPointer
            // unchanged, so the instance still holds the address.
            if (idrsError.ErrorCode > 0)
                throw new CIDRSException(idrsError);
            // After the release, any later wrapper call passes IntPtr.Zero instead of the freed
            // address.
            m_classPointer = IntPtr.Zero;
        }

        /// <summary>
        /// Hands out the raw address without transferring ownership; if this instance created it,
        /// its own Destroy may still free it.
        /// </summary>
        internal IntPtr GetPointer()
        {
            return m_classPointer;
        }

        /// <summary>
        /// Switches the instance to a borrowed pointer that Destroy will skip. An address
        /// previously obtained from Create is overwritten without being destroyed here.
        /// </summary>
        internal void SetPointer(IntPtr ptr)
        {
            m_classPointer = ptr;
            m_isClassPointerFromCreate = false;
        }

        /// <summary>
        /// The engine id is forwarded without checks, so any rejection can come back only through
        /// idrsError.
        /// </summary>
        internal void EnableBarcodeEngine(
									UInt32 uiBarcodeEngine, bool bEnable)
        { 
            // A fresh idrs_exception for each call keeps an earlier call's error code from being
            // read as this call's failure; every method below follows the same pattern.
            idrs_exception idrsError = new idrs_exception();
            WGBarcodeDetailedParameters.CBarcodeDetailedParameters_EnableBarcodeEngine(m_classPointer, uiBarcodeEngine, (bEnable ? 1: 0), ref idrsError);
            if (idrsError.ErrorCode > 0)
                throw new CIDRSException(idrsError);
        }

        /// <summary>
        /// Any nonzero native result counts as enabled, so 1 and 255 both yield true; only 0 yields
        /// false.
        /// </summary>
        internal bool IsBarcodeEngineEnabled(
									UInt32 uiBarcodeEngine)
        { 
            idrs_exception idrsError = new idrs_exception();
            int retVal = WGBarcodeDetailedParameters.CBarcodeDetailedParameters_IsBarcodeEngineEnabled(m_classPointer, uiBarcodeEngine,  ref idrsError);
            if (idrsError.ErrorCode > 0)
                throw new CIDRSException(idrsError);
           return retVal!=0;
        }

        /// <summary>
        /// No engine id is passed, so this setting applies to the whole parameter object rather
        /// than to one engine.
        /// </summary>
        internal void SetBehaviourOnError(
									IDRS_BARCODE_ENGINE_ON_ERROR_BEHAVIOUR bebOnErrorBehaviour)
        { 
            idrs_exception idrsError = new idrs_exception();
            WGBarcodeDetailedParameters.CBarcodeDetailedParameters_SetBehaviourOnError(m_classPointer, bebOnErrorBehaviour,  ref idrsError);
            if (idrsError.ErrorCode > 0)
                throw new CIDRSException(idrsError);
        }

        /// <summary>
        /// Returns the enum exactly as the native side reports it; no range check is made, so a
        /// value without a named member passes through as a plain number.
        /// </summary>
        internal IDRS_BARCODE_ENGINE_ON_ERROR_BEHAVIOUR GetBehaviourOnError()
        { 
            idrs_exception idrsError = new idrs_exception();
            IDRS_BARCODE_ENGINE_ON_ERROR_BEHAVIOUR retVal = WGBarcodeDetailedParameters.CBarcodeDetailedParameters_GetBehaviourOnError(m_classPointer, ref idrsError);
            if (idrsError.ErrorCode > 0)
                throw new CIDRSException(idrsError);
           return retVal;
        }

        /// <summary>
        /// Both bounds are bytes, so each lies in 0 to 255. The wrapper does not check that
        /// ucMinWorkDepth is at most ucMaxWorkDepth; any rejection can come back only through
        /// idrsError.
        /// </summary>
        internal void SetWorkDepthRange(
									UInt32 uiBarcodeEngine, 
									byte ucMinWorkDepth, 
									byte ucMaxWorkDepth)
        { 
            idrs_exception idrsError = new idrs_exception();
            WGBarcodeDetailedParameters.CBarcodeDetailedParameters_SetWorkDepthRange(m_classPointer, uiBarcodeEngine, 
							ucMinWorkDepth,
							ucMaxWorkDepth,  ref idrsError);
            if (idrsError.ErrorCode > 0)
                throw new CIDRSException(idrsError);
        }

        /// <summary>
        /// Results come back through the two ref bytes rather than a return value. When an
        /// exception is thrown, the caller should not rely on what those two variables hold.
        /// </summary>
        internal void GetWorkDepthRange(
									UInt32 uiBarcodeEngine, ref byte rucMinWorkDepth,
									ref byte rucMaxWorkDepth)
        { 
            idrs_exception idrsError = new idrs_exception();
            WGBarcodeDetailedParameters.CBarcodeDetailedParameters_GetWorkDepthRange(m_classPointer, uiBarcodeEngine, ref rucMinWorkDepth, ref rucMaxWorkDepth,  ref idrsError);
            if (idrsError.ErrorCode > 0)
                throw new CIDRSException(idrsError);
        }

        /// <summary>
        /// Takes a single byte depth, 0 to 255, for one engine, apart from the minimum and maximum
        /// set by SetWorkDepthRange; the wrapper only forwards it.
        /// </summary>
        internal void SetSpecificWorkDepth(
									UInt32 uiBarcodeEngine, 
									byte ucWorkDepth)
        { 
            idrs_exception idrsError = new idrs_exception();
            WGBarcodeDetailedParameters.CBarcodeDetailedParameters_SetSpecificWorkDepth(m_classPointer, uiBarcodeEngine, 
							ucWorkDepth,  ref idrsError);
            if (idrsError.ErrorCode > 0)
                throw new CIDRSException(idrsError);
        }

        /// <summary>
        /// Returns a plain byte with no separate flag; HasSpecificWorkDepth is the yes-or-no query
        /// this class offers for the same engine.
        /// </summary>
        internal byte GetSpecificWorkDepth(
									UInt32 uiBarcodeEngine)
        { 
            idrs_exception idrsError = new idrs_exception();
            byte retVal = WGBarcodeDetailedParameters.CBarcodeDetailedParameters_GetSpecificWorkDepth(m_classPointer, uiBarcodeEngine,  ref idrsError);
            if (idrsError.ErrorCode > 0)
                throw new CIDRSException(idrsError);
           return retVal;
        }

        /// <summary>
        /// A nonzero native result becomes true and 0 becomes false.
        /// </summary>
        internal bool HasSpecificWorkDepth(
									UInt32 uiBarcodeEngine)
        { 
            idrs_exception idrsError = new idrs_exception();
            int retVal = WGBarcodeDetailedParameters.CBarcodeDetailedParameters_HasSpecificWorkDepth(m_classPointer, uiBarcodeEngine,  ref idrsError);
            if (idrsError.ErrorCode > 0)
                throw new CIDRSException(idrsError);
           return retVal!=0;
        }

        /// <summary>
        /// The change is given as an IDRS_BARCODE_ENGINE_PRIORITY_CHANGE value rather than a
        /// number; the numeric views of priority in this class are GetEnginePriority and
        /// GetEngineWithPriorityIndex.
        /// </summary>
        internal void ModifyEnginePriority(
									UInt32 uiBarcodeEngine, 
									IDRS_BARCODE_ENGINE_PRIORITY_CHANGE bepPriorityChange)
        { 
            idrs_exception idrsError = new idrs_exception();
            WGBarcodeDetailedParameters.CBarcodeDetailedParameters_ModifyEnginePriority(m_classPointer, uiBarcodeEngine, 
							bepPriorityChange,  ref idrsError);
            if (idrsError.ErrorCode > 0)
                throw new CIDRSException(idrsError);
        }

        /// <summary>
        /// Returns the native UInt32 unchanged.
        /// </summary>
        internal UInt32 GetEnginePriority(
									UInt32 uiBarcodeEngine)
        { 
            idrs_exception idrsError = new idrs_exception();
            UInt32 retVal = WGBarcodeDetailedParameters.CBarcodeDetailedParameters_GetEnginePriority(m_classPointer, uiBarcodeEngine,  ref idrsError);
            if (idrsError.ErrorCode > 0)
                throw new CIDRSException(idrsError);
           return retVal;
        }

        /// <summary>
        /// The barcode type is addressed by the pair evBarcodeType and uiCustomBarcodeType, both
        /// forwarded untouched, and bEnabled becomes 1 or 0 for the native int.
        /// </summary>
        internal void EnableBarcodeTypeForEngine(
									UInt32 uiBarcodeEngine, 
									IDRS_BARCODE_TYPE evBarcodeType, 
									UInt32 uiCustomBarcodeType, 
									bool bEnabled)
        { 
            idrs_exception idrsError = new idrs_exception();
            WGBarcodeDetailedParameters.CBarcodeDetailedParameters_EnableBarcodeTypeForEngine(m_classPointer, uiBarcodeEngine, 
							evBarcodeType, 		uiCustomBarcodeType,
 (bEnabled ? 1: 0), ref idrsError);
            if (idrsError.ErrorCode > 0)
                throw new CIDRSException(idrsError);
        }

        /// <summary>
        /// Takes the same engine, type and custom-type arguments as EnableBarcodeTypeForEngine; a
        /// nonzero native result becomes true.
        /// </summary>
        internal bool IsBarcodeTypeForEngineEnabled(
									UInt32 uiBarcodeEngine, 
									IDRS_BARCODE_TYPE evBarcodeType, 
									UInt32 uiCustomBarcodeType)
        { 
            idrs_exception idrsError = new idrs_exception();
            int retVal = WGBarcodeDetailedParameters.CBarcodeDetailedParameters_IsBarcodeTypeForEngineEnabled(m_classPointer, uiBarcodeEngine, 
							evBarcodeType, 		uiCustomBarcodeType, 
 ref idrsError);
            if (idrsError.ErrorCode > 0)
                throw new CIDRSException(idrsError);
           return retVal!=0;
        }

        /// <summary>
        /// The threshold is a byte, so it ranges from 0 to 255, and it is forwarded as is with the
        /// engine and type pair.
        /// </summary>
        internal void SetEngineConfidenceThresholdForBarcodeType(
									UInt32 uiBarcodeEngine, 
									IDRS_BARCODE_TYPE evBarcodeType, 
									UInt32 uiCustomBarcodeType, 
									byte ucThreshold)
        { 
            idrs_exception idrsError = new idrs_exception();
            WGBarcodeDetailedParameters.CBarcodeDetailedParameters_SetEngineConfidenceThresholdForBarcodeType(m_classPointer, uiBarcodeEngine, 
							evBarcodeType, 		uiCustomBarcodeType, 
							ucThreshold,  ref idrsError);
            if (idrsError.ErrorCode > 0)
                throw new CIDRSException(idrsError);
        }

        /// <summary>
        /// Returns the native byte unchanged, so the result also lies in 0 to 255.
        /// </summary>
        internal byte GetEngineConfidenceThresholdForBarcodeType(
									UInt32 uiBarcodeEngine, 
									IDRS_BARCODE_TYPE evBarcodeType, 
									UInt32 uiCustomBarcodeType)
        { 
            idrs_exception idrsError = new idrs_exception();
            byte retVal = WGBarcodeDetailedParameters.CBarcodeDetailedParameters_GetEngineConfidenceThresholdForBarcodeType(m_classPointer, uiBarcodeEngine, 
							evBarcodeType, 		uiCustomBarcodeType, 
 ref idrsError);
            if (idrsError.ErrorCode > 0)
                throw new CIDRSException(idrsError);
           return retVal;
        }

        /// <summary>
        /// Wraps the returned address in a new CBarcodeEngineSet with true as the second
        /// constructor argument. Each call yields a new wrapper object even for the same address,
        /// and a zero address is wrapped too, since no check is made.
        /// </summary>
        internal CBarcodeEngineSet GetCurrentBarcodeEngineSet()
        { 
            idrs_exception idrsError = new idrs_exception();
            IntPtr retVal = WGBarcodeDetailedParameters.CBarcodeDetailedParameters_GetCurrentBarcodeEngineSet(m_classPointer,  ref idrsError);
            if (idrsError.ErrorCode > 0)
                throw new CIDRSException(idrsError);
           return new CBarcodeEngineSet(retVal, true);
        }

        /// <summary>
        /// The native int is collapsed to bool: 0 gives false, and every other value, negative ones
        /// included, gives true, so -1 and 1 produce the same result.
        /// </summary>
        internal bool CompareEnginePriorities(
									UInt32 eLeftEngine, 
									UInt32 eRightEngine)
        { 
            idrs_exception idrsError = new idrs_exception();
            int retVal = WGBarcodeDetailedParameters.CBarcodeDetailedParameters_CompareEnginePriorities(m_classPointer, eLeftEngine, 
						eRightEngine,  ref idrsError);
            if (idrsError.ErrorCode > 0)
                throw new CIDRSException(idrsError);
           return retVal!=0;
        }

        /// <summary>
        /// Wraps the address from the native clone in a new CBarcodeDetailedParameters, passing
        /// true as the second argument. This instance's Destroy frees only its own pointer and
        /// never the clone's.
        /// </summary>
        internal CBarcodeDetailedParameters Clone()
        { 
            idrs_exception idrsError = new idrs_exception();
            IntPtr retVal = WGBarcodeDetailedParameters.CBarcodeDetailedParameters_Clone(m_classPointer,  ref idrsError);
            if (idrsError.ErrorCode > 0)
                throw new CIDRSException(idrsError);
           return new CBarcodeDetailedParameters(retVal, true);
        }

        /// <summary>
        /// Reads the context's address through GetPointer before the call, so a null
        /// argBarcodeContext throws NullReferenceException in managed code before any native call
        /// is made.
        /// </summary>
        internal bool IsEngineUsedForRecognition(
									UInt32 uiBarcodeEngine, 
									CBarcodeContext argBarcodeContext)
        { 
            idrs_exception idrsError = new idrs_exception();
            int retVal = WGBarcodeDetailedParameters.CBarcodeDetailedParameters_IsEngineUsedForRecognition(m_classPointer, uiBarcodeEngine, 
							argBarcodeContext.GetPointer(),  ref idrsError);
            if (idrsError.ErrorCode > 0)
                throw new CIDRSException(idrsError);
           return retVal!=0;
        }

        /// <summary>
        /// Passes a priority value and returns the engine id the native side gives for it; neither
        /// value is checked or changed.
        /// </summary>
        internal UInt32 GetEngineWithPriorityIndex(
									UInt32 uiEnginePriority)
        { 
            idrs_exception idrsError = new idrs_exception();
            UInt32 retVal = WGBarcodeDetailedParameters.CBarcodeDetailedParameters_GetEngineWithPriorityIndex(m_classPointer, uiEnginePriority,  ref idrsError);
            if (idrsError.ErrorCode > 0)
                throw new CIDRSException(idrsError);
           return retVal;
        }


        /// <summary>
        /// Passes the set's native address; a null argument throws NullReferenceException at
        /// GetPointer before the native call.
        /// </summary>
        internal void SetEngineExtraOperations(
									UInt32 uiBarcodeEngine, 
									CBarcodeEngineExtraOperationsSet argBarcodeExtraOperations)
        { 
            idrs_exception idrsError = new idrs_exception();
            WGBarcodeDetailedParameters.CBarcodeDetailedParameters_SetEngineExtraOperations(m_classPointer, uiBarcodeEngine, 
							argBarcodeExtraOperations.GetPointer(),  ref idrsError);
            if (idrsError.ErrorCode > 0)
                throw new CIDRSException(idrsError);
        }

        /// <summary>
        /// The caller supplies the set that receives the data. The reference itself is never
        /// replaced; only the native object at its address can change. A nonzero native result
        /// becomes true.
        /// </summary>
        internal bool GetEngineExtraOperations(
									UInt32 uiBarcodeEngine, 
									CBarcodeEngineExtraOperationsSet rargBarcodeExtraOperations)
        { 
            idrs_exception idrsError = new idrs_exception();
            int retVal = WGBarcodeDetailedParameters.CBarcodeDetailedParameters_GetEngineExtraOperations(m_classPointer, uiBarcodeEngine, 
							rargBarcodeExtraOperations.GetPointer(),  ref idrsError);
            if (idrsError.ErrorCode > 0)
                throw new CIDRSException(idrsError);
           return retVal!=0;
        }

        /// <summary>
        /// The timeout is in milliseconds, so 5000 means five seconds, and the largest UInt32,
        /// 4,294,967,295, comes to about 49.7 days.
        /// </summary>
        internal void SetProcessingTimeoutForEngine(
									UInt32 uiBarcodeEngine, 
									UInt32 uiTimeoutMilliseconds)
        { 
            idrs_exception idrsError = new idrs_exception();
            WGBarcodeDetailedParameters.CBarcodeDetailedParameters_SetProcessingTimeoutForEngine(m_classPointer, uiBarcodeEngine, 
							uiTimeoutMilliseconds,  ref idrsError);
            if (idrsError.ErrorCode > 0)
                throw new CIDRSException(idrsError);
        }

        /// <summary>
        /// Returns the stored timeout in milliseconds, as the native side reports it.
        /// </summary>
        internal UInt32 GetProcessingTimeoutForEngine(
									UInt32 uiBarcodeEngine)
        { 
            idrs_exception idrsError = new idrs_exception();
            UInt32 retVal = WGBarcodeDetailedParameters.CBarcodeDetailedParameters_GetProcessingTimeoutForEngine(m_classPointer, uiBarcodeEngine,  ref idrsError);
            if (idrsError.ErrorCode > 0)
                throw new CIDRSException(idrsError);
           return retVal;
        }

        /// <summary>
        /// Forwards the options object's address; a null argument fails at GetPointer before any
        /// native call.
        /// </summary>
        internal void SetEngineBarcodesSpecificOptions(
									UInt32 uiBarcodeEngine, 
									CBarcodeSpecificOptions argBarcodeSpecificOptions)
        { 
            idrs_exception idrsError = new idrs_exception();
            WGBarcodeDetailedParameters.CBarcodeDetailedParameters_SetEngineBarcodesSpecificOptions(m_classPointer, uiBarcodeEngine, 
							argBarcodeSpecificOptions.GetPointer(),  ref idrsError);
            if (idrsError.ErrorCode > 0)
                throw new CIDRSException(idrsError);
        }

        /// <summary>
        /// Returns the native int as bool, with nonzero meaning true; the wrapper gives the result
        /// no further meaning.
        /// </summary>
        internal bool RemoveAllEngineBarcodesSpecificOptions(
									UInt32 uiBarcodeEngine)
        { 
            idrs_exception idrsError = new idrs_exception();
            int retVal = WGBarcodeDetailedParameters.CBarcodeDetailedParameters_RemoveAllEngineBarcodesSpecificOptions(m_classPointer, uiBarcodeEngine,  ref idrsError);
            if (idrsError.ErrorCode > 0)
                throw new CIDRSException(idrsError);
           return retVal!=0;
        }

        /// <summary>
        /// Returns the native count unchanged as a UInt32.
        /// </summary>
        internal UInt32 GetEngineBarcodeSpecificOptionsCount(
									UInt32 uiBarcodeEngine)
        { 
            idrs_exception idrsError = new idrs_exception();
            UInt32 retVal = WGBarcodeDetailedParameters.CBarcodeDetailedParameters_GetEngineBarcodeSpecificOptionsCount(m_classPointer, uiBarcodeEngine,  ref idrsError);
            if (idrsError.ErrorCode > 0)
                throw new CIDRSException(idrsError);
           return retVal;
        }

        /// <summary>
        /// Each call wraps the returned address in a new CBarcodeSpecificOptions with true as the
        /// second argument. uiIndex is forwarded without checks, so any range error can come back
        /// only through idrsError.
        /// </summary>
        internal CBarcodeSpecificOptions GetEngineBarcodeSpecificOptionsAt(
									UInt32 uiBarcodeEngine, 
									UInt32 uiIndex)
        { 
            idrs_exception idrsError = new idrs_exception();
            IntPtr retVal = WGBarcodeDetailedParameters.CBarcodeDetailedParameters_GetEngineBarcodeSpecificOptionsAt(m_classPointer, uiBarcodeEngine, 
							uiIndex,  ref idrsError);
            if (idrsError.ErrorCode > 0)
                throw new CIDRSException(idrsError);
           return new CBarcodeSpecificOptions(retVal, true);
        }

        /// <summary>
        /// Keyed by encoding type alone, with no engine id, so the setting belongs to the whole
        /// parameter object; bEnable becomes 1 or 0.
        /// </summary>
        internal void SetAutomaticEncodingDetection(
									IDRS_BARCODE_AUTOMATIC_ENCODING_DETECTION eEncodingType, 
									bool bEnable)
        { 
            idrs_exception idrsError = new idrs_exception();
            WGBarcodeDetailedParameters.CBarcodeDetailedParameters_SetAutomaticEncodingDetection(m_classPointer, 
						eEncodingType, (bEnable ? 1: 0),  ref idrsError);
            if (idrsError.ErrorCode > 0)
                throw new CIDRSException(idrsError);
        }

        /// <summary>
        /// A nonzero native status becomes true and 0 becomes false.
        /// </summary>
        internal bool GetAutomaticEncodingDetectionStatus(
									IDRS_BARCODE_AUTOMATIC_ENCODING_DETECTION eEncodingType)
        { 
            idrs_exception idrsError = new idrs_exception();
            int retVal = WGBarcodeDetailedParameters.CBarcodeDetailedParameters_GetAutomaticEncodingDetectionStatus(m_classPointer, 
						eEncodingType, 
 ref idrsError);
            if (idrsError.ErrorCode > 0)
                throw new CIDRSException(idrsError);
           return retVal!=0;
        }
    }
}
