/*
 * Wraps a native collection of barcode results, using the same ownership pattern as the
 * single-result wrapper: Create makes an owned native set, SetPointer or the pointer constructor
 * adopts a set without owning it, and Destroy frees only owned pointers. The Add overloads accept
 * one result, an array or another set and pass their native pointers to the matching export. GetAt
 * builds a CBarcodeResult around the element pointer returned by the native side, while the count
 * and removal calls forward directly. Each wrapper method throws CIDRSException when the native
 * call reports a positive ErrorCode.
 */
using System;
using System.Runtime.InteropServices;
using File = System.IO.File;
using Path = System.IO.Path;

namespace IDRSNET
{
    internal class WGBarcodeResultSet: WrapperGlue
    {
        [DllImport("idrsc16", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr CBarcodeResultSet_Create(ref idrs_exception pargException);
        [DllImport("idrsc16", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CBarcodeResultSet_Destroy(System.IntPtr argCBarcodeResultSet, ref idrs_exception pargException);
        [DllImport("idrsc16", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CBarcodeResultSet_Add(System.IntPtr argCBarcodeResultSet, System.IntPtr argBarcodeResult, ref idrs_exception pargException);
        [DllImport("idrsc16", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CBarcodeResultSet_Add2(System.IntPtr argCBarcodeResultSet, System.IntPtr[] xBarcodeResults, UInt32 uiBarcodeResultsCount, ref idrs_exception pargException);
        [DllImport("idrsc16", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CBarcodeResultSet_Add3(System.IntPtr argCBarcodeResultSet, System.IntPtr argBarcodeResults, ref idrs_exception pargException);
        [DllImport("idrsc16", CallingConvention = CallingConvention.Cdecl)]
        private static extern System.IntPtr CBarcodeResultSet_GetAt(System.IntPtr argCBarcodeResultSet, UInt32 uiIndex, ref idrs_exception pargException);
        [DllImport("idrsc16", CallingConvention = CallingConvention.Cdecl)]
        private static extern UInt32 CBarcodeResultSet_GetCount(System.IntPtr argCBarcodeResultSet, ref idrs_exception pargException);
        [DllImport("idrsc16", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CBarcodeResultSet_RemoveAt(System.IntPtr argCBarcodeResultSet, UInt32 uiIndex, ref idrs_exception pargException);
        [DllImport("idrsc16", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CBarcodeResultSet_RemoveAll(System.IntPtr argCBarcodeResultSet, ref idrs_exception pargException);

        /// <summary>
        /// With the default isFromCreate of false the adopted set is not freed by Destroy.
        /// </summary>
        internal WGBarcodeResultSet(IntPtr ptr, Boolean isFromCreate = false)
        {
            WrapperGlue.SetDllImportResolver();
            m_classPointer = ptr;
            m_isClassPointerFromCreate = isFromCreate;
        }

        internal IntPtr Create()
        {
            idrs_exception exception = new idrs_exception();
            // The flag stays false if the native call fails and the method throws, so Destroy will
            // not free the pointer stored on this line.
            this.m_isClassPointerFromCreate = false;
            this.m_classPointer = WGBarcodeResultSet.CBarcodeResultSet_Create(ref exception);
            if (exception.ErrorCode > 0)
            {
                throw new CIDRSException(exception);
            }
            this.m_isClassPointerFromCreate = true;
            return this.m_classPointer;
        }

        internal WGBarcodeResultSet()
        {
            WrapperGlue.SetDllImportResolver();
        }

        /// <summary>
        /// Frees the native set only if this wrapper created it and the pointer is non-zero; after
        /// success the pointer is zeroed, so a repeated call is a no-op.
        /// </summary>
        internal void Destroy()
        {
            if (!this.m_isClassPointerFromCreate || this.m_classPointer == IntPtr.Zero)
            {
                return;
            }
            idrs_exception exception = new idrs_exception();
            WGBarcodeResultSet.CBarcodeResultSet_Destroy(this.m_classPointer, ref exception);
            if (exception.ErrorCode > 0)
            {
                throw new CIDRSException(exception);
            }
            this.m_classPointer = System.IntPtr.Zero;
        }

        internal IntPtr GetPointer()
        {
            return this.m_classPointer;
        }

        /// <summary>
        /// Adopting a pointer clears ownership, so a set obtained elsewhere is never freed by this
        /// wrapper.
        /// </summary>
        internal void SetPointer(IntPtr ptr)
        {
            this.m_classPointer = ptr;
            this.m_isClassPointerFromCreate = false;
        }

        /// <summary>
        /// Passes the result's native pointer; a null argument throws NullReferenceException in
        /// managed code before any native call is made.
        /// </summary>
        internal void Add(CBarcodeResult argBarcodeResult)
        {
            idrs_exception exception = new idrs_exception();
            WGBarcodeResultSet.CBarcodeResultSet_Add(this.m_classPointer, argBarcodeResult.GetPointer(), ref exception);
            if (exception.ErrorCode > 0)
            {
                throw new CIDRSException(exception);
            }
        }

        /// <summary>
        /// Marshals a batch in one native call by collecting each result's native pointer into an
        /// array.
        /// </summary>
        internal void Add(CBarcodeResult[] xBarcodeResults)
        {
            idrs_exception exception = new idrs_exception();
            // The pointer array has the same length as the input, so its index lines up with the
            // index of each result.
            System.IntPtr[] varxBarcodeResults = new System.IntPtr[xBarcodeResults.Length];
            for (int idx = 0; idx < xBarcodeResults.Length; ++idx)
            {
                varxBarcodeResults[idx] = xBarcodeResults[idx].GetPointer();
            }
            // The element count is passed separately as UInt32; an empty input sends a zero-length
            // array with count 0, and a null element fails earlier in the loop with
            // NullReferenceException.
            WGBarcodeResultSet.CBarcodeResultSet_Add2(this.m_classPointer, varxBarcodeResults, (System.UInt32)xBarcodeResults.Length, ref exception);
            if (exception.ErrorCode > 0)
            {
                throw new CIDRSException(exception);
            }
        }

        /// <summary>
        /// Hands the other set's native pointer to the native side; the argument's own wrapper and
        /// its ownership flag are not changed here.
        /// </summary>
        internal void Add(CBarcodeResultSet argBarcodeResults)
        {
            idrs_exception exception = new idrs_exception();
            WGBarcodeResultSet.CBarcodeResultSet_Add3(this.m_classPointer, argBarcodeResults.GetPointer(), ref exception);
            if (exception.ErrorCode > 0)
            {
                throw new CIDRSException(exception);
            }
        }

        /// <summary>
        /// No bounds check is done on the managed side; the index goes to the native call
        /// unchanged, and only a positive ErrorCode from it raises CIDRSException.
        /// </summary>
        internal CBarcodeResult GetAt(UInt32 uiIndex)
        {
            idrs_exception exception = new idrs_exception();
            System.IntPtr rVal = WGBarcodeResultSet.CBarcodeResultSet_GetAt(this.m_classPointer, uiIndex, ref exception);
            if (exception.ErrorCode > 0)
            {
                throw new CIDRSException(exception);
            }
            // The element pointer returned by the native call is wrapped in a new CBarcodeResult,
            // with true passed as the second argument.
            return new CBarcodeResult(rVal, true);
        }

        /// <summary>
        /// Returns the count reported by the native set; an index is valid for GetAt or RemoveAt
        /// when it is below this value.
        /// </summary>
        internal UInt32 GetCount()
        {
            idrs_exception exception = new idrs_exception();
            UInt32 rVal = WGBarcodeResultSet.CBarcodeResultSet_GetCount(this.m_classPointer, ref exception);
            if (exception.ErrorCode > 0)
            {
                throw new CIDRSException(exception);
            }
            return rVal;
        }

        /// <summary>
        /// Removes one element by index; as with GetAt, the index is not range-checked here.
        /// </summary>
        internal void RemoveAt(UInt32 uiIndex)
        {
            idrs_exception exception = new idrs_exception();
            WGBarcodeResultSet.CBarcodeResultSet_RemoveAt(this.m_classPointer, uiIndex, ref exception);
            if (exception.ErrorCode > 0)
            {
                throw new CIDRSException(exception);
            }
        }

        /// <summary>
        /// Empties the native set; the set itself stays allocated and still needs Destroy if this
        /// wrapper owns it.
        /// </summary>
        internal void RemoveAll()
        {
            idrs_exception exception = new idrs_exception();
            WGBarcodeResultSet.CBarcodeResultSet_RemoveAll(this.m_classPointer, ref exception);
            if (exception.ErrorCode > 0)
            {
                throw new CIDRSException(exception);
            }
        }
    }
}
