using System;
using System.Runtime.InteropServices;
using System.Linq;

namespace IDRSNET
{
    /// <summary>
    /// Wraps a native CPageZoneBarcode and caches the managed array of barcode results.
    /// </summary>
    internal class WGPageZoneBarcode : WrapperGlue
    {
        /// <summary>
        /// CIDRSObjArray<CBarcodeResult> instance
        /// </summary>
        private CIDRSObjArray<CBarcodeResult> m_objarrCBarcodeResult;

        /// <summary>
        /// Creates a new PageZone barcode object
        /// </summary>
        /// <param name="pargException">A pointer to a IDRS exception object</param>
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr CPageZoneBarcode_Create(ref idrs_exception pargException);

        /// <summary>
        /// Creates a PageZone barcode object from the specified PageZone object
        /// </summary>
        /// <param name="argPageZone">A CPageZone object address</param>
        /// <param name="pargException">A pointer to a IDRS exception object</param>
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr CPageZoneBarcode_Create4(IntPtr argPageZone,
                                                              ref idrs_exception pargException);

        /// <summary>
        /// Destroys a PageZone barcode object
        /// </summary>
        /// <param name="argCPageZoneBarcode">A CPageZoneBarcode object address obtained by calling Create()</param>
        /// <param name="pargException">A pointer to a IDRS exception object</param>
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CPageZoneBarcode_Destroy(IntPtr argCPageZoneBarcode,
                                                            ref idrs_exception pargException);

        /// <summary>
        /// Gets the barcode results associated with the zone
        /// </summary>
        /// <param name="argCPageZoneBarcode">A CPageZoneBarcode object address obtained by calling Create()</param>
        /// <param name="pargException">A pointer to a IIDRS_EXCEPTION object</param>
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr CPageZoneBarcode_GetBarcodeResults(IntPtr argCPageZoneBarcode,
                                                                        ref idrs_exception pargException);

        /// <summary>
        /// Sets the barcode results associated with the zone
        /// </summary>
        /// <param name="argCPageZoneBarcode">A CPageZoneBarcode object address obtained by calling Create()</param>
        /// <param name="argBarcodeResults">A IIDRS_OBJARRAY object</param>
        /// <param name="pargException">A pointer to a IIDRS_EXCEPTION object</param>
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CPageZoneBarcode_SetBarcodeResults(IntPtr argCPageZoneBarcode,
                                                                      IntPtr argBarcodeResults,
                                                                      ref idrs_exception pargException);

        /// <summary>
        /// Sets the barcode results associated with the zone
        /// </summary>
        /// <param name="argCPageZoneBarcode">A CPageZoneBarcode object address obtained by calling Create()</param>
        /// <param name="argBarcodeResult">A CBarcodeResult object pointer</param>
        /// <param name="pargException">A pointer to a IIDRS_EXCEPTION object</param>
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CPageZoneBarcode_SetBarcodeResult(IntPtr argCPageZoneBarcode,
                                                                     IntPtr argBarcodeResult,
                                                                     ref idrs_exception pargException);

        /// <summary>
        /// Class constructor should create an interface pointer
        /// </summary>
        internal WGPageZoneBarcode(IntPtr ptr, bool isFromCreate = false) : base()
        {
            SetDllImportResolver();
            m_classPointer = ptr;
            m_isClassPointerFromCreate = isFromCreate;
        }

        /// <summary>
        /// Creates a new PageZone barcode object
        /// </summary>
        internal IntPtr Create()
        {
            idrs_exception argEx = new idrs_exception();
            m_isClassPointerFromCreate = false;
            m_classPointer = CPageZoneBarcode_Create(ref argEx);
            if (argEx.ErrorCode > 0)
            {
                throw new CIDRSException(argEx);
            }
            m_isClassPointerFromCreate = true;
            return m_classPointer;
        }

        /// <summary>
        /// Creates a PageZone barcode object from the specified PageZone object
        /// </summary>
        internal IntPtr Create(CPageZone argPageZone)
        {
            idrs_exception argEx = new idrs_exception();
            m_isClassPointerFromCreate = false;
            // argPageZone must not be null; its pointer is passed straight to the native
            // constructor.
            m_classPointer = CPageZoneBarcode_Create4(argPageZone.GetPointer(), ref argEx);
            if (argEx.ErrorCode > 0)
            {
                throw new CIDRSException(argEx);
            }
            m_isClassPointerFromCreate = true;
            return m_classPointer;
        }

        /// <summary>
        /// Class constructor should create an empty interface pointer
        /// </summary>
        internal WGPageZoneBarcode() : base()
        {
            SetDllImportResolver();
        }

        /// <summary>
        /// Destroys a PageZone barcode object
        /// </summary>
        internal void Destroy()
        {
            if ((false == m_isClassPointerFromCreate) || (m_classPointer == IntPtr.Zero))
            {
                return;
            }
            idrs_exception argEx = new idrs_exception();
            CPageZoneBarcode_Destroy(m_classPointer, ref argEx);
            if (argEx.ErrorCode > 0)
            {
                throw new CIDRSException(argEx);
            }
            m_classPointer = IntPtr.Zero;
        }

        /// <summary>
        /// Gets the class pointer.
        /// </summary>
        internal IntPtr GetPointer()
        {
            return m_classPointer;
        }

        /// <summary>
        /// Sets the class pointer.
        /// </summary>
        internal void SetPointer(IntPtr ptr)
        {
            // An adopted pointer is marked borrowed, so Destroy will not free it. A pointer this
            // wrapper previously owned is not released here.
            m_classPointer = ptr;
            m_isClassPointerFromCreate = false;
        }

        /// <summary>
        /// Gets the barcode results associated with the zone
        /// </summary>
        internal CIDRSObjArray<CBarcodeResult> GetBarcodeResults()
        {
            idrs_exception argEx = new idrs_exception();
            IntPtr ptrResult = CPageZoneBarcode_GetBarcodeResults(m_classPointer, ref argEx);
            if (argEx.ErrorCode > 0)
            {
                throw new CIDRSException(argEx);
            }

            // On the first call the native array is wrapped and cached as is.
            if (null == m_objarrCBarcodeResult)
            {
                m_objarrCBarcodeResult = new CIDRSObjArray<CBarcodeResult>(ptrResult);
            }
            else
            {
                // A new wrapper is built on every call to compare against the cache.
                CIDRSObjArray<CBarcodeResult> arrCBarcodeResult = new CIDRSObjArray<CBarcodeResult>(ptrResult);
                // Element-wise comparison using CIDRSObjeCompare. The cache is replaced only when
                // the sequences differ, so callers keep the same instance while the results are
                // unchanged.
                if (!arrCBarcodeResult.SequenceEqual(m_objarrCBarcodeResult, new CIDRSObjeCompare()))
                {
                    m_objarrCBarcodeResult = arrCBarcodeResult;
                }
            }
            return m_objarrCBarcodeResult;
        }

        /// <summary>
        /// Sets the barcode results associated with the zone
        /// </summary>
        /// <param name="argBarcodeResults">A CIDRSObjArray<CBarcodeResult> object</param>
        internal void SetBarcodeResults(CIDRSObjArray<CBarcodeResult> argBarcodeResults)
        {
            idrs_exception argEx = new idrs_exception();
            CPageZoneBarcode_SetBarcodeResults(m_classPointer, argBarcodeResults.GetPointer(), ref argEx);
            if (argEx.ErrorCode > 0)
            {
                throw new CIDRSException(argEx);
            }
            // The cache is updated only after the native set succeeds, so a throw leaves the
            // previous cache in place.
            m_objarrCBarcodeResult = argBarcodeResults;
        }

        /// <summary>
        /// Sets the barcode results associated with the zone
        /// </summary>
        /// <param name="argBarcodeResult">A CBarcodeResult object</param>
        internal void SetBarcodeResult(CBarcodeResult argBarcodeResult)
        {
            idrs_exception argEx = new idrs_exception();
            // The cached array is not updated here, so the next GetBarcodeResults call rebuilds it
            // from the native side.
            CPageZoneBarcode_SetBarcodeResult(m_classPointer, argBarcodeResult.GetPointer(), ref argEx);
            if (argEx.ErrorCode > 0)
            {
                throw new CIDRSException(argEx);
            }
        }
    }
}
