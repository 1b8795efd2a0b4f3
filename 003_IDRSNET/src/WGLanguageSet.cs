using System;
using System.Runtime.InteropServices;

namespace IDRSNET
{
    /// <summary>
    /// Wraps a native set of recognition languages. Indexes are unsigned, and results are returned
    /// as native Int32 flags turned into bool, where any nonzero value means true.
    /// </summary>
    internal class WGLanguageSet : IDRSNET.WrapperGlue
    {
#region DLLImports
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr CLanguageSet_Create(IDRS_LANGUAGE lLanguage, ref idrs_exception pargException);

        /// <summary>
        /// The count travels separately from the array. Native code reads exactly that many
        /// entries.
        /// </summary>
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr CLanguageSet_Create2(IDRS_LANGUAGE[] xlLanguages, UInt32 uiLanguageCount, ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CLanguageSet_Destroy(IntPtr argCLanguageSet, ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CLanguageSet_Add(IntPtr argCLanguageSet, IDRS_LANGUAGE lLanguage, ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CLanguageSet_Add2(IntPtr argCLanguageSet, IDRS_LANGUAGE[] xlLanguages, UInt32 uiLanguagesCount, ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IDRS_LANGUAGE CLanguageSet_GetAt(IntPtr argCLanguageSet, UInt32 uiIndex, ref idrs_exception pargException);

        /// <summary>
        /// Native code fills xElements with uiCount languages starting at uiStartIndex. The caller
        /// must supply an array at least that long.
        /// </summary>
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CLanguageSet_GetAt2(IntPtr argCLanguageSet, UInt32 uiStartIndex, UInt32 uiCount, IDRS_LANGUAGE[] xElements, ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern UInt32 CLanguageSet_GetCount(IntPtr argCLanguageSet, ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CLanguageSet_RemoveAt(IntPtr argCLanguageSet, UInt32 uiIndex, ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 CLanguageSet_Remove(IntPtr argCLanguageSet, IDRS_LANGUAGE lLanguage, ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CLanguageSet_RemoveAll(IntPtr argCLanguageSet, ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 CLanguageSet_Find(IntPtr argCLanguageSet, IDRS_LANGUAGE lLanguage, ref UInt32 uiIndex, ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 CLanguageSet_IsInSet(IntPtr argCLanguageSet, IDRS_LANGUAGE lLanguage, ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr CLanguageSet_Clone(IntPtr argCLanguageSet, ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 CLanguageSet_IsEqual(IntPtr argCLanguageSet, IntPtr argLanguageSet, ref idrs_exception pargException);
#endregion

        /// <summary>
        /// Adopts an existing native set. Destroy frees it only if isFromCreate is true.
        /// </summary>
        internal
        WGLanguageSet(IntPtr ptr, bool isFromCreate = false)
        {
            SetDllImportResolver();
            m_classPointer = ptr;
            m_isClassPointerFromCreate = isFromCreate;
        }

        internal IntPtr Create(IDRS_LANGUAGE lLanguage)
        {
            idrs_exception exceptionWrapper = new idrs_exception();

            // Ownership is cleared before the call and restored only when no positive error code
            // comes back.
            m_isClassPointerFromCreate = false;
            m_classPointer = CLanguageSet_Create(lLanguage, ref exceptionWrapper);
            if (exceptionWrapper.ErrorCode > 0) { throw new CIDRSException(exceptionWrapper); }
            m_isClassPointerFromCreate = true;

            return m_classPointer;
        }

        internal IntPtr Create(IDRS_LANGUAGE[] xlLanguages)
        {
            idrs_exception exceptionWrapper = new idrs_exception();

            m_isClassPointerFromCreate = false;
            // A null array throws NullReferenceException here before any native call. An empty
            // array passes a count of zero.
            m_classPointer = CLanguageSet_Create2(xlLanguages, (UInt32)xlLanguages.Length, ref exceptionWrapper);
            if (exceptionWrapper.ErrorCode > 0) { throw new CIDRSException(exceptionWrapper); }
            m_isClassPointerFromCreate = true;

            return m_classPointer;
        }

        internal
        WGLanguageSet()
        {
            SetDllImportResolver();
        }

        internal void Destroy()
        {
            // Destroy does nothing for borrowed or already freed sets, so repeat calls are
            // harmless.
            if (!m_isClassPointerFromCreate || m_classPointer == IntPtr.Zero) { return; }

            idrs_exception exceptionWrapper = new idrs_exception();

            CLanguageSet_Destroy(m_classPointer, ref exceptionWrapper);
            // After a native error the pointer is kept and still marked as owned.
            if (exceptionWrapper.ErrorCode > 0) { throw new CIDRSException(exceptionWrapper); }
            m_classPointer = IntPtr.Zero;
        }

        internal IntPtr GetPointer() { return m_classPointer; }

        /// <summary>
        /// Replacing the pointer always drops ownership of whatever was held before.
        /// </summary>
        internal void SetPointer(IntPtr ptr)
        {
            m_classPointer = ptr;
            m_isClassPointerFromCreate = false;
        }

        internal void Add(IDRS_LANGUAGE lLanguage)
        {
            idrs_exception exceptionWrapper = new idrs_exception();

            CLanguageSet_Add(m_classPointer, lLanguage, ref exceptionWrapper);
            if (exceptionWrapper.ErrorCode > 0) { throw new CIDRSException(exceptionWrapper); }
        }

        internal void Add(IDRS_LANGUAGE[] xlLanguages)
        {
            idrs_exception exceptionWrapper = new idrs_exception();

            // The length is taken from the array, so a null array fails before reaching native
            // code.
            CLanguageSet_Add2(m_classPointer, xlLanguages, (UInt32)xlLanguages.Length, ref exceptionWrapper);
            if (exceptionWrapper.ErrorCode > 0) { throw new CIDRSException(exceptionWrapper); }
        }

        internal IDRS_LANGUAGE GetAt(uint uiIndex)
        {
            idrs_exception exceptionWrapper = new idrs_exception();

            IDRS_LANGUAGE returnValue;
            returnValue = CLanguageSet_GetAt(m_classPointer, uiIndex, ref exceptionWrapper);
            if (exceptionWrapper.ErrorCode > 0) { throw new CIDRSException(exceptionWrapper); }

            return returnValue;
        }

        /// <summary>
        /// No managed length check is made. If xElements is shorter than uiCount, native code would
        /// write past its end.
        /// </summary>
        internal void GetAt(uint uiStartIndex, uint uiCount, IDRS_LANGUAGE[] xElements)
        {
            idrs_exception exceptionWrapper = new idrs_exception();

            CLanguageSet_GetAt2(m_classPointer, uiStartIndex, uiCount, xElements, ref exceptionWrapper);
            if (exceptionWrapper.ErrorCode > 0) { throw new CIDRSException(exceptionWrapper); }
        }

        internal uint GetCount()
        {
            idrs_exception exceptionWrapper = new idrs_exception();

            UInt32 returnValue;
            returnValue = CLanguageSet_GetCount(m_classPointer, ref exceptionWrapper);
            if (exceptionWrapper.ErrorCode > 0) { throw new CIDRSException(exceptionWrapper); }

            return returnValue;
        }

        internal void RemoveAt(uint uiIndex)
        {
            idrs_exception exceptionWrapper = new idrs_exception();

            CLanguageSet_RemoveAt(m_classPointer, uiIndex, ref exceptionWrapper);
            if (exceptionWrapper.ErrorCode > 0) { throw new CIDRSException(exceptionWrapper); }
        }

        internal bool Remove(IDRS_LANGUAGE lLanguage)
        {
            idrs_exception exceptionWrapper = new idrs_exception();

            Int32 returnValue;
            returnValue = CLanguageSet_Remove(m_classPointer, lLanguage, ref exceptionWrapper);
            if (exceptionWrapper.ErrorCode > 0) { throw new CIDRSException(exceptionWrapper); }
            // A nonzero native result means the language was present and has been removed, and
            // false means it was not in the set.
            if (returnValue != 0) { return true; } else { return false; }
        }

        internal void RemoveAll()
        {
            idrs_exception exceptionWrapper = new idrs_exception();

            CLanguageSet_RemoveAll(m_classPointer, ref exceptionWrapper);
            if (exceptionWrapper.ErrorCode > 0) { throw new CIDRSException(exceptionWrapper); }
        }

        /// <summary>
        /// uiIndex is both passed in and written back through the ref. It is meaningful only when
        /// the call returns true.
        /// </summary>
        internal bool Find(IDRS_LANGUAGE lLanguage, ref uint uiIndex)
        {
            idrs_exception exceptionWrapper = new idrs_exception();

            Int32 returnValue;
            returnValue = CLanguageSet_Find(m_classPointer, lLanguage, ref uiIndex, ref exceptionWrapper);
            if (exceptionWrapper.ErrorCode > 0) { throw new CIDRSException(exceptionWrapper); }
            if (returnValue != 0) { return true; } else { return false; }
        }

        internal bool IsInSet(IDRS_LANGUAGE lLanguage)
        {
            idrs_exception exceptionWrapper = new idrs_exception();

            Int32 returnValue;
            returnValue = CLanguageSet_IsInSet(m_classPointer, lLanguage, ref exceptionWrapper);
            if (exceptionWrapper.ErrorCode > 0) { throw new CIDRSException(exceptionWrapper); }
            if (returnValue != 0) { return true; } else { return false; }
        }

        /// <summary>
        /// The clone is a new native object, handed to CLanguageSet with ownership true, so
        /// disposing the clone frees it separately from this set.
        /// </summary>
        internal CLanguageSet Clone()
        {
            idrs_exception exceptionWrapper = new idrs_exception();

            IntPtr returnValue;
            returnValue = CLanguageSet_Clone(m_classPointer, ref exceptionWrapper);
            if (exceptionWrapper.ErrorCode > 0) { throw new CIDRSException(exceptionWrapper); }

            return new CLanguageSet(returnValue, true);
        }

        /// <summary>
        /// A null argument throws NullReferenceException before the native comparison runs.
        /// </summary>
        internal bool IsEqual(CLanguageSet argLanguageSet)
        {
            idrs_exception exceptionWrapper = new idrs_exception();

            Int32 returnValue;
            returnValue = CLanguageSet_IsEqual(m_classPointer, argLanguageSet.GetPointer(), ref exceptionWrapper);
            if (exceptionWrapper.ErrorCode > 0) { throw new CIDRSException(exceptionWrapper); }
            if (returnValue != 0) { return true; } else { return false; }
        }
    }
}
