/*
 * Wraps a native barcode-result object behind internal methods that each forward to one exported C
 * function through P/Invoke with the Cdecl convention. Every call passes an idrs_exception by
 * reference, and each wrapper method throws CIDRSException when its ErrorCode comes back above
 * zero; otherwise it returns the converted value. The instance keeps a native pointer plus a flag,
 * both inherited from WrapperGlue, that records whether this wrapper created the pointer, and
 * Destroy frees the pointer only when that flag is set. Strings cross the boundary as
 * WGUnicodeString pointers and rectangles as IDRS_RECT structs, which are copied back into the
 * caller's CIDRSRect after calls that take them by reference.
 */
using System;
using System.Runtime.InteropServices;
using File = System.IO.File;
using Path = System.IO.Path;

namespace IDRSNET
{
    internal class WGBarcodeResult: WrapperGlue
    {
        /// <summary>
        /// Each import maps one exported function of the native library; the final idrs_exception
        /// argument is passed by reference and its ErrorCode is inspected after the call to decide
        /// whether to throw.
        /// </summary>
        [DllImport("idrsc16", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr CBarcodeResult_Create(ref idrs_exception pargException);
        /// <summary>
        /// The rectangle is passed by ref, so any change the native call makes to it is visible
        /// afterwards and is copied back to the caller in the second Create overload.
        /// </summary>
        [DllImport("idrsc16", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr CBarcodeResult_Create2(System.IntPtr argBarcodeValue, byte ucConfidence, IDRS_BARCODE_TYPE evBarcodeType, UInt32 uiCustomBarcodeType, UInt32 uiOrientation, ref IDRS_RECT rcCoordinates, UInt32 uiBarcodeEngine, ref idrs_exception pargException);
        [DllImport("idrsc16", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CBarcodeResult_Destroy(System.IntPtr argCBarcodeResult, ref idrs_exception pargException);
        [DllImport("idrsc16", CallingConvention = CallingConvention.Cdecl)]
        private static extern System.IntPtr CBarcodeResult_GetBarcodeValue(System.IntPtr argCBarcodeResult, ref idrs_exception pargException);
        [DllImport("idrsc16", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CBarcodeResult_SetBarcodeValue(System.IntPtr argCBarcodeResult, System.IntPtr argBarcodeValue, ref idrs_exception pargException);
        [DllImport("idrsc16", CallingConvention = CallingConvention.Cdecl)]
        private static extern byte CBarcodeResult_GetConfidenceLevel(System.IntPtr argCBarcodeResult, ref idrs_exception pargException);
        [DllImport("idrsc16", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CBarcodeResult_SetConfidenceLevel(System.IntPtr argCBarcodeResult, byte uiConfidenceLevel, ref idrs_exception pargException);
        [DllImport("idrsc16", CallingConvention = CallingConvention.Cdecl)]
        private static extern IDRS_BARCODE_TYPE CBarcodeResult_GetBarcodeType(System.IntPtr argCBarcodeResult, ref idrs_exception pargException);
        [DllImport("idrsc16", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CBarcodeResult_SetBarcodeType(System.IntPtr argCBarcodeResult, IDRS_BARCODE_TYPE evBarcodeType, ref idrs_exception pargException);
        [DllImport("idrsc16", CallingConvention = CallingConvention.Cdecl)]
        private static extern UInt32 CBarcodeResult_GetCustomBarcodeType(System.IntPtr argCBarcodeResult, ref idrs_exception pargException);
        [DllImport("idrsc16", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CBarcodeResult_SetCustomBarcodeType(System.IntPtr argCBarcodeResult, UInt32 uiCustomBarcodeType, ref idrs_exception pargException);
        [DllImport("idrsc16", CallingConvention = CallingConvention.Cdecl)]
        private static extern UInt32 CBarcodeResult_GetOrientation(System.IntPtr argCBarcodeResult, ref idrs_exception pargException);
        [DllImport("idrsc16", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CBarcodeResult_SetOrientation(System.IntPtr argCBarcodeResult, UInt32 uiOrientation, ref idrs_exception pargException);
        [DllImport("idrsc16", CallingConvention = CallingConvention.Cdecl)]
        private static extern IDRS_RECT CBarcodeResult_GetCoordinates(System.IntPtr argCBarcodeResult, ref idrs_exception pargException);
        [DllImport("idrsc16", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CBarcodeResult_SetCoordinates(System.IntPtr argCBarcodeResult, ref IDRS_RECT stCoordinates, ref idrs_exception pargException);
        [DllImport("idrsc16", CallingConvention = CallingConvention.Cdecl)]
        private static extern UInt32 CBarcodeResult_GetBarcodeEngine(System.IntPtr argCBarcodeResult, ref idrs_exception pargException);
        [DllImport("idrsc16", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CBarcodeResult_SetBarcodeEngine(System.IntPtr argCBarcodeResult, UInt32 uiBarcodeEngineIdentifier, ref idrs_exception pargException);

        /// <summary>
        /// Adopts an existing native pointer; with the default isFromCreate of false, Destroy
        /// leaves that pointer alone, so only callers that own the object should pass true.
        /// </summary>
        internal WGBarcodeResult(IntPtr ptr, Boolean isFromCreate = false)
        {
            // Runs before the pointer is stored so the resolver setup happens before this instance
            // makes any native call.
            WrapperGlue.SetDllImportResolver();
            m_classPointer = ptr;
            m_isClassPointerFromCreate = isFromCreate;
        }

        /// <summary>
        /// Creates an empty native object and makes this wrapper its owner; the returned pointer is
        /// also stored in the instance.
        /// </summary>
        internal IntPtr Create()
        {
            idrs_exception exception = new idrs_exception();
            // Clearing the flag first means that if the native call fails and the method throws,
            // Destroy will skip whatever pointer was stored, instead of freeing an object this
            // wrapper may not own.
            this.m_isClassPointerFromCreate = false;
            this.m_classPointer = WGBarcodeResult.CBarcodeResult_Create(ref exception);
            // Only a positive ErrorCode is treated as failure; zero or a negative value lets the
            // method continue as a success.
            if (exception.ErrorCode > 0)
            {
                throw new CIDRSException(exception);
            }
            // Ownership is claimed only after the error check passes, so a throw leaves the flag
            // false.
            this.m_isClassPointerFromCreate = true;
            return this.m_classPointer;
        }

        /// <summary>
        /// Creates a fully populated native result in one call; the string and rectangle are first
        /// converted to their native forms and the scalar arguments are passed through unchanged.
        /// </summary>
        internal IntPtr Create(String argBarcodeValue, byte ucConfidence, IDRS_BARCODE_TYPE evBarcodeType, UInt32 uiCustomBarcodeType, UInt32 uiOrientation, CIDRSRect rcCoordinates, UInt32 uiBarcodeEngine)
        {
            idrs_exception exception = new idrs_exception();
            this.m_isClassPointerFromCreate = false;
            WGUnicodeString tmpargBarcodeValue;
            tmpargBarcodeValue = new WGUnicodeString();
            // The managed string is turned into a native Unicode string object whose pointer is
            // handed to the native constructor.
            tmpargBarcodeValue.Create3(argBarcodeValue);
            IDRS_RECT varrcCoordinates;
            // Converts the managed rectangle into the interop struct that is passed by ref below.
            varrcCoordinates = new IDRS_RECT(rcCoordinates);
            this.m_classPointer = WGBarcodeResult.CBarcodeResult_Create2(tmpargBarcodeValue.GetPointer(), ucConfidence, evBarcodeType, uiCustomBarcodeType, uiOrientation, ref varrcCoordinates, uiBarcodeEngine, ref exception);
            if (exception.ErrorCode > 0)
            {
                throw new CIDRSException(exception);
            }
            this.m_isClassPointerFromCreate = true;
            // Copies any values the native side wrote into the struct back into the caller's
            // CIDRSRect; this runs only after a successful call, so on failure the caller's
            // rectangle is left as it was.
            rcCoordinates.Update(varrcCoordinates);
            return this.m_classPointer;
        }

        /// <summary>
        /// Leaves the native pointer unset; Create or SetPointer must be called before any getter
        /// or setter is used.
        /// </summary>
        internal WGBarcodeResult()
        {
            WrapperGlue.SetDllImportResolver();
        }

        /// <summary>
        /// Frees the native object only if this wrapper owns it. Example: after Create the flag is
        /// true and the pointer is non-zero, so the native destroy runs; after SetPointer the flag
        /// is false and the call returns at once.
        /// </summary>
        internal void Destroy()
        {
            if (!this.m_isClassPointerFromCreate || this.m_classPointer == IntPtr.Zero)
            {
                return;
            }
            idrs_exception exception = new idrs_exception();
            WGBarcodeResult.CBarcodeResult_Destroy(this.m_classPointer, ref exception);
            if (exception.ErrorCode > 0)
            {
                throw new CIDRSException(exception);
            }
            // Zeroing the pointer makes a second Destroy return early; if the native call failed,
            // the exception above skips this line and the pointer is kept.
            this.m_classPointer = System.IntPtr.Zero;
        }

        internal IntPtr GetPointer()
        {
            return this.m_classPointer;
        }

        /// <summary>
        /// Adopting a pointer this way always clears ownership, so Destroy will not free it even if
        /// the previous pointer was owned.
        /// </summary>
        internal void SetPointer(IntPtr ptr)
        {
            this.m_classPointer = ptr;
            this.m_isClassPointerFromCreate = false;
        }
        /// <summary>
        /// Reads the value from the native object and converts it to a managed string by wrapping
        /// the returned pointer and reading its buffer.
        /// </summary>
        internal String GetBarcodeValue()
        {
            idrs_exception exception = new idrs_exception();
            System.IntPtr rVal = CBarcodeResult_GetBarcodeValue(this.m_classPointer, ref exception);
            if (exception.ErrorCode > 0)
                throw new CIDRSException(exception);
            // The second argument is false, so this wrapper is built around the pointer the native
            // getter returned.
            WGUnicodeString instance = new WGUnicodeString(rVal, false);
            return instance.GetBuffer();
        }


        /// <summary>
        /// Converts the managed string into a native Unicode string and passes its pointer to the
        /// native setter.
        /// </summary>
        internal void SetBarcodeValue(String argBarcodeValue)
        {
            idrs_exception exception = new idrs_exception();
            WGUnicodeString tmpargBarcodeValue;
            tmpargBarcodeValue = new WGUnicodeString();
            tmpargBarcodeValue.Create3(argBarcodeValue);
            CBarcodeResult_SetBarcodeValue(this.m_classPointer, tmpargBarcodeValue.GetPointer(), ref exception);
            if (exception.ErrorCode > 0)
                throw new CIDRSException(exception);
        }

        /// <summary>
        /// Returns the confidence as the raw byte the native side reports, so values run from 0 to
        /// 255 and no scaling is applied here.
        /// </summary>
        internal byte GetConfidenceLevel()
        {
            idrs_exception exception = new idrs_exception();
            byte rVal = WGBarcodeResult.CBarcodeResult_GetConfidenceLevel(this.m_classPointer, ref exception);
            if (exception.ErrorCode > 0)
                throw new CIDRSException(exception);
            return rVal;
        }

        internal void SetConfidenceLevel(byte ucConfidenceLevel)
        {
            idrs_exception exception = new idrs_exception();
            WGBarcodeResult.CBarcodeResult_SetConfidenceLevel(this.m_classPointer, ucConfidenceLevel, ref exception);
            if (exception.ErrorCode > 0)
                throw new CIDRSException(exception);
        }

        /// <summary>
        /// The enum value is marshalled as the native integer it holds; the getter and setter below
        /// for custom type, orientation and engine pass UInt32 values through unchanged in the same
        /// way.
        /// </summary>
        internal IDRS_BARCODE_TYPE GetBarcodeType()
        {
            idrs_exception exception = new idrs_exception();
            IDRS_BARCODE_TYPE rVal = WGBarcodeResult.CBarcodeResult_GetBarcodeType(this.m_classPointer, ref exception);
            if (exception.ErrorCode > 0)
                throw new CIDRSException(exception);
            return rVal;
        }

        internal void SetBarcodeType(IDRS_BARCODE_TYPE evBarcodeType)
        {
            idrs_exception exception = new idrs_exception();
            WGBarcodeResult.CBarcodeResult_SetBarcodeType(this.m_classPointer, evBarcodeType, ref exception);
            if (exception.ErrorCode > 0)
                throw new CIDRSException(exception);
        }

        internal UInt32 GetCustomBarcodeType()
        {
            idrs_exception exception = new idrs_exception();
            UInt32 rVal = WGBarcodeResult.CBarcodeResult_GetCustomBarcodeType(this.m_classPointer, ref exception);
            if (exception.ErrorCode > 0)
                throw new CIDRSException(exception);
            return rVal;
        }

        internal void SetCustomBarcodeType(UInt32 uiCustomBarcodeType)
        {
            idrs_exception exception = new idrs_exception();
            WGBarcodeResult.CBarcodeResult_SetCustomBarcodeType(this.m_classPointer, uiCustomBarcodeType, ref exception);
            if (exception.ErrorCode > 0)
                throw new CIDRSException(exception);
        }

        internal UInt32 GetOrientation()
        {
            idrs_exception exception = new idrs_exception();
            UInt32 rVal = WGBarcodeResult.CBarcodeResult_GetOrientation(this.m_classPointer, ref exception);
            if (exception.ErrorCode > 0)
                throw new CIDRSException(exception);
            return rVal;
        }

        internal void SetOrientation(UInt32 uiOrientation)
        {
            idrs_exception exception = new idrs_exception();
            WGBarcodeResult.CBarcodeResult_SetOrientation(this.m_classPointer, uiOrientation, ref exception);
            if (exception.ErrorCode > 0)
                throw new CIDRSException(exception);
        }

        /// <summary>
        /// The native function returns the rectangle by value, and it is converted into a new
        /// CIDRSRect, so changing that object does not change the native result.
        /// </summary>
        internal CIDRSRect GetCoordinates()
        {
            idrs_exception exception = new idrs_exception();
            IDRS_RECT rVal = WGBarcodeResult.CBarcodeResult_GetCoordinates(this.m_classPointer, ref exception);
            if (exception.ErrorCode > 0)
                throw new CIDRSException(exception);
            return new CIDRSRect(rVal);
        }

        /// <summary>
        /// The struct goes to the native setter by ref, and after a successful call it is copied
        /// back into the argument, so the caller sees any adjustment the native side made.
        /// </summary>
        internal void SetCoordinates(CIDRSRect stCoordinates)
        {
            idrs_exception exception = new idrs_exception();
            IDRS_RECT varstCoordinates;
            varstCoordinates = new IDRS_RECT(stCoordinates);
            WGBarcodeResult.CBarcodeResult_SetCoordinates(this.m_classPointer, ref varstCoordinates, ref exception);
            if (exception.ErrorCode > 0)
                throw new CIDRSException(exception);
            stCoordinates.Update(varstCoordinates);
        }

        /// <summary>
        /// Returns the engine identifier as a plain UInt32; no mapping to names is done here.
        /// </summary>
        internal UInt32 GetBarcodeEngine()
        {
            idrs_exception exception = new idrs_exception();
            UInt32 rVal = WGBarcodeResult.CBarcodeResult_GetBarcodeEngine(this.m_classPointer, ref exception);
            if (exception.ErrorCode > 0)
                throw new CIDRSException(exception);
            return rVal;
        }

        internal void SetBarcodeEngine(UInt32 uiBarcodeEngineIdentifier)
        {
            idrs_exception exception = new idrs_exception();
            WGBarcodeResult.CBarcodeResult_SetBarcodeEngine(this.m_classPointer, uiBarcodeEngineIdentifier, ref exception);
            if (exception.ErrorCode > 0)
                throw new CIDRSException(exception);
        }
    }
}
