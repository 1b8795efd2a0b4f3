/*
 * Wraps a native barcode-type set from idrsc16.dll behind internal methods that each pass a stored
 * native pointer to one exported C function. Every wrapper follows the same sequence: allocate a
 * fresh idrs_exception, make the Cdecl call with it by reference, and throw CIDRSException when
 * the native side reports a positive ErrorCode. Standard types travel as IDRS_BARCODE_TYPE and
 * custom types as UInt32, so most operations come in a standard and a Custom pair. The Create
 * overloads and Clone allocate native sets. m_isClassPointerFromCreate records whether this
 * wrapper owns the pointer, which decides whether Destroy frees it.
 */
using System;
using System.Runtime.InteropServices;
namespace IDRSNET
{
    internal class WGBarcodeSet : WrapperGlue
    {
        /// <summary>
        /// Each import takes the native set pointer first (except the Create variants) and a
        /// trailing ref idrs_exception that the native code fills in. Methods that return int
        /// report a C-style boolean, which the wrappers below turn into bool by testing for
        /// non-zero.
        /// </summary>
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr CBarcodeSet_Create(IDRS_BARCODE_TYPE btBarcodeType, ref idrs_exception pargException);
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr CBarcodeSet_Create2(IDRS_BARCODE_TYPE btBarcodeType, UInt32 uiCustomBarcodeType, ref idrs_exception pargException);
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr CBarcodeSet_Create3(IDRS_BARCODE_TYPE[] xBarcodeTypes, UInt32 uiBarcodeCount, ref idrs_exception pargException);
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CBarcodeSet_Destroy(IntPtr argCBarcodeSet, ref idrs_exception pargException);
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CBarcodeSet_Add(IntPtr argCBarcodeSet, IDRS_BARCODE_TYPE btBarcodeType, ref idrs_exception pargException);
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CBarcodeSet_AddCustom(IntPtr argCBarcodeSet, UInt32 uiCustomBarcodeType, ref idrs_exception pargException);
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CBarcodeSet_Add2(IntPtr argCBarcodeSet, IDRS_BARCODE_TYPE[] xBarcodeTypes, UInt32 uiBarcodesCount, ref idrs_exception pargException);
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IDRS_BARCODE_TYPE CBarcodeSet_GetAt(IntPtr argCBarcodeSet, UInt32 uiIndex, ref idrs_exception pargException);
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CBarcodeSet_GetAt2(IntPtr argCBarcodeSet, UInt32 uiStartIndex, UInt32 uiCount, IDRS_BARCODE_TYPE[] xElements, ref idrs_exception pargException);
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern UInt32 CBarcodeSet_GetCustomAt(IntPtr argCBarcodeSet, UInt32 uiIndex, ref idrs_exception pargException);
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern UInt32 CBarcodeSet_GetCount(IntPtr argCBarcodeSet, ref idrs_exception pargException);
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CBarcodeSet_RemoveAt(IntPtr argCBarcodeSet, UInt32 uiIndex, ref idrs_exception pargException);
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int CBarcodeSet_Remove(IntPtr argCBarcodeSet, IDRS_BARCODE_TYPE btBarcodeType, ref idrs_exception pargException);
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int CBarcodeSet_RemoveCustom(IntPtr argCBarcodeSet, UInt32 uiCustomBarcodeType, ref idrs_exception pargException);
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CBarcodeSet_RemoveAll(IntPtr argCBarcodeSet, ref idrs_exception pargException);
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int CBarcodeSet_Find(IntPtr argCBarcodeSet, IDRS_BARCODE_TYPE btBarcodeType, ref UInt32 uiIndex, ref idrs_exception pargException);
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int CBarcodeSet_FindCustom(IntPtr argCBarcodeSet, UInt32 uiCustomBarcodeType, ref UInt32 uiIndex, ref idrs_exception pargException);
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int CBarcodeSet_IsInSet(IntPtr argCBarcodeSet, IDRS_BARCODE_TYPE btBarcodeType, ref idrs_exception pargException);
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int CBarcodeSet_IsCustomInSet(IntPtr argCBarcodeSet, UInt32 uiCustomBarcodeType, ref idrs_exception pargException);
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr CBarcodeSet_Clone(IntPtr argCBarcodeSet, ref idrs_exception pargException);

        /// <summary>
        /// Wraps an existing native pointer. isFromCreate defaults to false, so the wrapper does
        /// not own the pointer and Destroy leaves it alone unless the caller passes true. The
        /// resolver setup runs before this instance can reach any P/Invoke.
        /// </summary>
        internal WGBarcodeSet(IntPtr ptr, bool isFromCreate = false) { WrapperGlue.SetDllImportResolver(); m_classPointer = ptr; m_isClassPointerFromCreate = isFromCreate; }
        /// <summary>
        /// Allocates a new native set seeded with one standard type. It stores the pointer, marks
        /// it owned and also returns it.
        /// </summary>
        internal IntPtr Create(IDRS_BARCODE_TYPE btBarcodeType)
        {
            idrs_exception argException = new idrs_exception();
            // Ownership is cleared before the call, so if the call reports an error the flag stays
            // false and Destroy will not try to free whatever pointer came back.
            m_isClassPointerFromCreate = false;
            m_classPointer = CBarcodeSet_Create(btBarcodeType, ref argException);
            // Only a strictly positive ErrorCode counts as failure, so zero or negative codes fall
            // through to the success branch.
            if (argException.ErrorCode > 0)
                throw new CIDRSException(argException);
            else
                m_isClassPointerFromCreate = true;
            return m_classPointer;
        }
        /// <summary>
        /// Same as the single-type Create, but the native set also starts with one custom type
        /// given as a raw UInt32.
        /// </summary>
        internal IntPtr Create(IDRS_BARCODE_TYPE btBarcodeType, UInt32 uiCustomBarcodeType)
        {
            idrs_exception argException = new idrs_exception();
            m_isClassPointerFromCreate = false;
            m_classPointer = CBarcodeSet_Create2(btBarcodeType, uiCustomBarcodeType, ref argException);
            if (argException.ErrorCode > 0)
                throw new CIDRSException(argException);
            else
                m_isClassPointerFromCreate = true;
            return m_classPointer;
        }
        /// <summary>
        /// Creates a set from all the given standard types. The count sent to native code is the
        /// array's Length.
        /// </summary>
        internal IntPtr Create(IDRS_BARCODE_TYPE[] xBarcodeTypes)
        {
            idrs_exception argException = new idrs_exception();
            m_isClassPointerFromCreate = false;
            // A null array throws NullReferenceException when Length is read, before any native
            // call happens, and m_classPointer keeps its old value.
            m_classPointer = CBarcodeSet_Create3(xBarcodeTypes, (UInt32)xBarcodeTypes.Length, ref argException);
            if (argException.ErrorCode > 0)
                throw new CIDRSException(argException);
            else
                m_isClassPointerFromCreate = true;
            return m_classPointer;
        }
        /// <summary>
        /// Builds a wrapper with no pointer; one of the Create overloads or SetPointer must run
        /// before any other method is called.
        /// </summary>
        internal WGBarcodeSet() { WrapperGlue.SetDllImportResolver(); }
        /// <summary>
        /// Frees the native set only when this wrapper created it and the pointer is non-zero, so
        /// calling it a second time, or on a borrowed pointer, does nothing.
        /// </summary>
        internal void Destroy()
        {
            if (!m_isClassPointerFromCreate || m_classPointer == System.IntPtr.Zero)
                return;
            idrs_exception argException = new idrs_exception();
            CBarcodeSet_Destroy(m_classPointer, ref argException);
            // The pointer is zeroed only after a successful destroy. If the native call reports an
            // error, the pointer is kept and CIDRSException is thrown.
            if (argException.ErrorCode > 0)
                throw new CIDRSException(argException);
            else
                m_classPointer = System.IntPtr.Zero;
        }
        internal IntPtr GetPointer() { return m_classPointer; }
        /// <summary>
        /// Adopts a pointer without taking ownership. Any pointer created earlier is no longer
        /// tracked, and Destroy will skip it.
        /// </summary>
        internal void SetPointer(IntPtr ptr) { m_classPointer = ptr; m_isClassPointerFromCreate = false; }
        /// <summary>
        /// Appends one standard type to the native set. Any native rule on duplicates shows up only
        /// as a CIDRSException.
        /// </summary>
        internal void Add(IDRS_BARCODE_TYPE btBarcodeType)
        {
            idrs_exception argException = new idrs_exception();
            CBarcodeSet_Add(m_classPointer, btBarcodeType, ref argException);
            if (argException.ErrorCode > 0)
                throw new CIDRSException(argException);
        }
        internal void AddCustom(UInt32 uiCustomBarcodeType)
        {
            idrs_exception argException = new idrs_exception();
            CBarcodeSet_AddCustom(m_classPointer, uiCustomBarcodeType, ref argException);
            if (argException.ErrorCode > 0)
                throw new CIDRSException(argException);
        }
        /// <summary>
        /// Adds every element of the array in a single native call, using Length as the count; a
        /// null array fails with NullReferenceException before the call.
        /// </summary>
        internal void Add(IDRS_BARCODE_TYPE[] xBarcodeTypes)
        {
            idrs_exception argException = new idrs_exception();
            CBarcodeSet_Add2(m_classPointer, xBarcodeTypes, (UInt32)xBarcodeTypes.Length, ref argException);
            if (argException.ErrorCode > 0)
                throw new CIDRSException(argException);
        }
        /// <summary>
        /// Returns the standard type stored at a zero-based position. An out-of-range index is
        /// reported by the native side through the exception struct.
        /// </summary>
        internal IDRS_BARCODE_TYPE GetAt(UInt32 uiIndex)
        {
            idrs_exception argException = new idrs_exception();
            IDRS_BARCODE_TYPE ret_val = CBarcodeSet_GetAt(m_classPointer, uiIndex, ref argException);
            if (argException.ErrorCode > 0)
                throw new CIDRSException(argException);
            else
                return ret_val;
        }
        /// <summary>
        /// Copies uiCount entries starting at uiStartIndex into the caller's array. The enum array
        /// is blittable, so it is pinned and native writes land directly in xElements. Nothing here
        /// checks that xElements holds at least uiCount slots, so the caller must size it, for
        /// example with GetCount.
        /// </summary>
        internal void GetAt(UInt32 uiStartIndex, UInt32 uiCount, IDRS_BARCODE_TYPE[] xElements)
        {
            idrs_exception argException = new idrs_exception();
            CBarcodeSet_GetAt2(m_classPointer, uiStartIndex, uiCount, xElements, ref argException);
            if (argException.ErrorCode > 0)
                throw new CIDRSException(argException);
        }
        /// <summary>
        /// Reads the custom type value at the given index as a raw UInt32.
        /// </summary>
        internal UInt32 GetCustomAt(UInt32 uiIndex)
        {
            idrs_exception argException = new idrs_exception();
            UInt32 ret_val = CBarcodeSet_GetCustomAt(m_classPointer, uiIndex, ref argException);
            if (argException.ErrorCode > 0)
                throw new CIDRSException(argException);
            else
                return ret_val;
        }
        /// <summary>
        /// Returns how many entries the native set holds. This is the upper bound for the index
        /// passed to GetAt, GetCustomAt and RemoveAt.
        /// </summary>
        internal UInt32 GetCount()
        {
            idrs_exception argException = new idrs_exception();
            UInt32 ret_val = CBarcodeSet_GetCount(m_classPointer, ref argException);
            if (argException.ErrorCode > 0)
                throw new CIDRSException(argException);
            else
                return ret_val;
        }
        /// <summary>
        /// Removes the entry at a position. The return value is void, so failure shows up only as a
        /// CIDRSException.
        /// </summary>
        internal void RemoveAt(UInt32 uiIndex)
        {
            idrs_exception argException = new idrs_exception();
            CBarcodeSet_RemoveAt(m_classPointer, uiIndex, ref argException);
            if (argException.ErrorCode > 0)
                throw new CIDRSException(argException);
        }
        /// <summary>
        /// Removes a standard type by value and returns whether native code reported a removal; a
        /// type not in the set gives false, not an exception.
        /// </summary>
        internal bool Remove(IDRS_BARCODE_TYPE btBarcodeType)
        {
            idrs_exception argException = new idrs_exception();
            int ret_val = CBarcodeSet_Remove(m_classPointer, btBarcodeType, ref argException);
            if (argException.ErrorCode > 0)
                throw new CIDRSException(argException);
            else
            {
                // Native returns a C int, so any non-zero value counts as true. For example, 1 or
                // -1 both map to true and 0 maps to false.
                if (ret_val != 0)
                    return true;
                else
                    return false;
            }
        }
        /// <summary>
        /// Custom-type version of Remove; returns false when native code returns 0.
        /// </summary>
        internal bool RemoveCustom(UInt32 uiCustomBarcodeType)
        {
            idrs_exception argException = new idrs_exception();
            int ret_val = CBarcodeSet_RemoveCustom(m_classPointer, uiCustomBarcodeType, ref argException);
            if (argException.ErrorCode > 0)
                throw new CIDRSException(argException);
            else
            {
                if (ret_val != 0)
                    return true;
                else
                    return false;
            }
        }
        /// <summary>
        /// Empties the native set. The native object itself stays allocated, so Destroy is still
        /// needed when this wrapper owns it.
        /// </summary>
        internal void RemoveAll()
        {
            idrs_exception argException = new idrs_exception();
            CBarcodeSet_RemoveAll(m_classPointer, ref argException);
            if (argException.ErrorCode > 0)
                throw new CIDRSException(argException);
        }
        /// <summary>
        /// Looks up a standard type. uiIndex is passed by reference to native code, so its value
        /// after the call comes from there. Only when the result is true does it hold a meaningful
        /// position.
        /// </summary>
        internal bool Find(IDRS_BARCODE_TYPE btBarcodeType, ref UInt32 uiIndex)
        {
            idrs_exception argException = new idrs_exception();
            int ret_val = CBarcodeSet_Find(m_classPointer, btBarcodeType, ref uiIndex, ref argException);
            if (argException.ErrorCode > 0)
                throw new CIDRSException(argException);
            else
            {
                if (ret_val != 0)
                    return true;
                else
                    return false;
            }
        }
        /// <summary>
        /// Custom-type version of Find, with the same by-reference index and non-zero-to-true
        /// conversion.
        /// </summary>
        internal bool FindCustom(UInt32 uiCustomBarcodeType, ref UInt32 uiIndex)
        {
            idrs_exception argException = new idrs_exception();
            int ret_val = CBarcodeSet_FindCustom(m_classPointer, uiCustomBarcodeType, ref uiIndex, ref argException);
            if (argException.ErrorCode > 0)
                throw new CIDRSException(argException);
            else
            {
                if (ret_val != 0)
                    return true;
                else
                    return false;
            }
        }
        /// <summary>
        /// Membership test for a standard type. Unlike Find, it gives no position.
        /// </summary>
        internal bool IsInSet(IDRS_BARCODE_TYPE btBarcodeType)
        {
            idrs_exception argException = new idrs_exception();
            int ret_val = CBarcodeSet_IsInSet(m_classPointer, btBarcodeType, ref argException);
            if (argException.ErrorCode > 0)
                throw new CIDRSException(argException);
            else
            {
                if (ret_val != 0)
                    return true;
                else
                    return false;
            }
        }
        /// <summary>
        /// Membership test for a custom type value.
        /// </summary>
        internal bool IsCustomInSet(UInt32 uiCustomBarcodeType)
        {
            idrs_exception argException = new idrs_exception();
            int ret_val = CBarcodeSet_IsCustomInSet(m_classPointer, uiCustomBarcodeType, ref argException);
            if (argException.ErrorCode > 0)
                throw new CIDRSException(argException);
            else
            {
                if (ret_val != 0)
                    return true;
                else
                    return false;
            }
        }
        /// <summary>
        /// Asks native code for a copy and wraps the new pointer in a CBarcodeSet, passing true
        /// alongside it. The copy is a separate native object from m_classPointer.
        /// </summary>
        internal CBarcodeSet Clone()
        {
            idrs_exception argException = new idrs_exception();
            IntPtr ret_val = CBarcodeSet_Clone(m_classPointer, ref argException);
            if (argException.ErrorCode > 0)
                throw new CIDRSException(argException);
            else
                return new CBarcodeSet(ret_val, true);
        }
    }
}
