/*
 * Wraps a native multi-context object behind P/Invoke calls. Each method passes the stored
 * m_classPointer to a Cdecl entry point along with a fresh idrs_exception, then throws
 * CIDRSException when the native side reports a positive ErrorCode. The pointer is owned when it
 * comes from Create, or from a constructor given isFromCreate true. A pointer taken through the
 * default constructor argument or SetPointer is borrowed. Destroy frees the native object only
 * when it is owned. Contexts are added with a style value, read back by index or style id, and
 * returned re-wrapped as OCR or barcode contexts.
 */
using System;
using System.Runtime.InteropServices;

namespace IDRSNET
{
    internal class WGMultiContext : WrapperGlue
    {
        /* Create a new instance of the class and get the reference back
         */

        [DllImport(interfaceDLL, CallingConvention = CallingConvention.Cdecl)]
        static extern System.IntPtr CMultiContext_Create(ref idrs_exception pargException);

        // constructor needed for interface
        internal WGMultiContext(IntPtr ptr, bool isFromCreate = false)
        {
            WrapperGlue.SetDllImportResolver();
            this.m_classPointer = ptr;
            // isFromCreate defaults to false, so Destroy will not free a pointer handed in here
            // unless the caller states that it came from a create call.
            this.m_isClassPointerFromCreate = isFromCreate;
        }

        internal IntPtr Create()
        {
            idrs_exception exception = new idrs_exception();

            m_isClassPointerFromCreate = false; // reset the flag to signal that if the object has been created with Create method
            // If the native call fails, the flag keeps the false set just above. The returned
            // pointer is still stored, but Destroy will never pass it to CMultiContext_Destroy.
            m_classPointer = CMultiContext_Create(ref exception);

            // Only a positive ErrorCode counts as failure; a zero or negative code lets the method
            // carry on as a success.
            if (exception.ErrorCode > 0)
            {
                throw new CIDRSException(exception);
            }

            // Ownership is claimed only after the error check passes, so a throwing Create never
            // leaves the object marked as owned.
            m_isClassPointerFromCreate = true;
            return m_classPointer;
        }


        /* WGMultiContext constructor for when the base class is inherited
         * but not constructed properly by the user
         */
        internal WGMultiContext()
        {
            WrapperGlue.SetDllImportResolver();
        }

        /* Destroy the instance
	     */

        [DllImport(interfaceDLL, CallingConvention = CallingConvention.Cdecl)]
        static extern void CMultiContext_Destroy(IntPtr argCMultiContext, ref idrs_exception pargException);

        internal void Destroy()
        {
            // Borrowed pointers and an already zeroed pointer make Destroy a no-op. Because a
            // successful call zeroes the pointer at the end, calling Destroy twice frees the
            // native object once.
            if (!m_isClassPointerFromCreate || m_classPointer == System.IntPtr.Zero)
                return;

            idrs_exception exception = new idrs_exception();

            CMultiContext_Destroy(m_classPointer, ref exception);

            // On a native error the throw happens before the pointer is zeroed, so the object
            // still looks owned and a later Destroy tries again.
            if (exception.ErrorCode > 0)
            {
                throw new CIDRSException(exception);
            }

            m_classPointer = System.IntPtr.Zero;
        }

        /* Access the pointer.
         */
        internal IntPtr GetPointer()
        {
            return m_classPointer;
        }

        /// <summary>
        /// Replacing the pointer here does not call Destroy on the previous one. Clearing the flag
        /// means Destroy will leave the new pointer alone.
        /// </summary>
        internal void SetPointer(IntPtr ptr)
        {
            m_classPointer = ptr;
            m_isClassPointerFromCreate = false;
        }
        /* Methods
        **/
        [DllImport(interfaceDLL, CallingConvention = CallingConvention.Cdecl)]
        static extern void CMultiContext_Add(IntPtr argCMultiContext,
                                     IntPtr argContext, UInt32 uiStyle,
                                     ref idrs_exception pargException);
        /// <summary>
        /// The overload is picked at compile time from the argument's static C# type. A
        /// CBaseContext reference reaches CMultiContext_Add even when the object is an OCR or
        /// barcode context, while the typed overloads below call CMultiContext_Add2 and
        /// CMultiContext_Add3.
        /// </summary>
        internal void Add(CBaseContext argContext, UInt32 uiStyle)
        {
            idrs_exception exception = new idrs_exception();

            CMultiContext_Add(m_classPointer, argContext.GetPointer(), uiStyle, ref exception);

            if (exception.ErrorCode > 0)
            {
                throw new CIDRSException(exception);
            }
        }

        [DllImport(interfaceDLL, CallingConvention = CallingConvention.Cdecl)]
        static extern void CMultiContext_Add2(IntPtr argCMultiContext,
                                     IntPtr argContext, UInt32 uiStyle,
                                     ref idrs_exception pargException);
        internal void Add(COcrContext argContext, UInt32 uiStyle)
        {
            idrs_exception exception = new idrs_exception();

            CMultiContext_Add2(m_classPointer, argContext.GetPointer(), uiStyle, ref exception);

            if (exception.ErrorCode > 0)
            {
                throw new CIDRSException(exception);
            }
        }

        [DllImport(interfaceDLL, CallingConvention = CallingConvention.Cdecl)]
        static extern void CMultiContext_Add3(IntPtr argCMultiContext,
                                     IntPtr argContext, UInt32 uiStyle,
                                     ref idrs_exception pargException);
        internal void Add(CBarcodeContext argContext, UInt32 uiStyle)
        {
            idrs_exception exception = new idrs_exception();

            CMultiContext_Add3(m_classPointer, argContext.GetPointer(), uiStyle, ref exception);

            if (exception.ErrorCode > 0)
            {
                throw new CIDRSException(exception);
            }
        }

        [DllImport(interfaceDLL, CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr CMultiContext_GetAt(IntPtr argCMultiContext,
                                          UInt32 uiIndex, ref UInt32 uiStyle,
                                          ref idrs_exception pargException);
        /// <summary>
        /// uiStyle is written by the native call through its ref parameter, so on return the
        /// caller's variable holds the style stored for the context at uiIndex.
        /// </summary>
        internal CBaseContext GetAt(UInt32 uiIndex, ref UInt32 uiStyle)
        {
            idrs_exception exception = new idrs_exception();

            IntPtr context = CMultiContext_GetAt(m_classPointer,
                uiIndex, ref uiStyle,
                ref exception);

            if (exception.ErrorCode > 0)
            {
                throw new CIDRSException(exception);
            }

            // The temporary CBaseContext, built with false, serves only to read ContextType. The
            // value returned is a new typed wrapper around the same native pointer, built with
            // true.
            CBaseContext baseContext = new CBaseContext(context, false);

            switch (baseContext.ContextType)
            {
                case CBaseContext.eContextType.CONTEXT_OCR:
                    return new COcrContext(context, true);

                case CBaseContext.eContextType.CONTEXT_BARCODE:
                    return new CBarcodeContext(context, true);

                // Any context type other than OCR or barcode yields null rather than a base
                // wrapper, so callers must check the result before use.
                default:
                    return null;
            }
        }

        [DllImport(interfaceDLL, CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr CMultiContext_GetByStyleId(IntPtr argCMultiContext,
                                           UInt32 uiStyle,
                                           ref idrs_exception pargException);
        /// <summary>
        /// Uses the same typing step as GetAt: the native pointer found for uiStyle is classified
        /// by ContextType, and unrecognised types return null.
        /// </summary>
        internal CBaseContext GetByStyleId(UInt32 uiStyle)
        {
            idrs_exception exception = new idrs_exception();

            System.IntPtr context = CMultiContext_GetByStyleId(m_classPointer, uiStyle, ref exception);

            if (exception.ErrorCode > 0)
            {
                throw new CIDRSException(exception);
            }

            CBaseContext baseContext = new CBaseContext(context, false);

            switch (baseContext.ContextType)
            {
                case CBaseContext.eContextType.CONTEXT_OCR:
                    return new COcrContext(context, true);

                case CBaseContext.eContextType.CONTEXT_BARCODE:
                    return new CBarcodeContext(context, true);

                default:
                    return null;
            }
        }

        [DllImport(interfaceDLL, CallingConvention = CallingConvention.Cdecl)]
        static extern void CMultiContext_Delete(IntPtr argCMultiContext, UInt32 uiIndex,
                                         ref idrs_exception pargException);
        /// <summary>
        /// No bounds check is made here; an out-of-range uiIndex is handled only by the native call
        /// and surfaces as CIDRSException if that call sets a positive ErrorCode.
        /// </summary>
        internal void Delete(UInt32 uiIndex)
        {
            idrs_exception exception = new idrs_exception();

            CMultiContext_Delete(m_classPointer, uiIndex, ref exception);

            if (exception.ErrorCode > 0)
            {
                throw new CIDRSException(exception);
            }
        }

        [DllImport(interfaceDLL, CallingConvention = CallingConvention.Cdecl)]
        static extern UInt32 CMultiContext_GetCount(IntPtr argCMultiContext,
                                          ref idrs_exception pargException);
        /// <summary>
        /// The count is returned only after the error check, so a failed native call never hands
        /// back a value.
        /// </summary>
        internal UInt32 GetCount()
        {
            idrs_exception exception = new idrs_exception();

            UInt32 uiCount = CMultiContext_GetCount(m_classPointer, ref exception);

            if (exception.ErrorCode > 0)
            {
                throw new CIDRSException(exception);
            }
            return uiCount;
        }

        [DllImport(interfaceDLL, CallingConvention = CallingConvention.Cdecl)]
        static extern void CMultiContext_Clear(IntPtr argCMultiContext,
                                        ref idrs_exception pargException);
        /// <summary>
        /// Clear leaves m_classPointer and the ownership flag untouched, so Destroy still decides
        /// whether the multi-context itself is freed.
        /// </summary>
        internal void Clear()
        {
            idrs_exception exception = new idrs_exception();

            CMultiContext_Clear(m_classPointer, ref exception);

            if (exception.ErrorCode > 0)
            {
                throw new CIDRSException(exception);
            }
        }

    }
}
