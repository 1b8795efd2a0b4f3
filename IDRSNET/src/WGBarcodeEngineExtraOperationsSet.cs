/*
 * Wraps a native set of barcode-engine preprocessing and postprocessing operations from
 * idrsc16.dll. Each internal method calls one exported function, passing the stored native pointer
 * and a fresh idrs_exception, and throws CIDRSException when the returned error code is above
 * zero. A Create overload, the pointer constructor or SetPointer must supply the pointer before
 * any other method is used. Managed operations are wrapped in helper objects whose native pointers
 * go to the native set; the helpers are held in lists until Destroy frees the native set and then
 * destroys them. Ownership is a flag set only after a Create succeeds, so Destroy leaves alone any
 * pointer given through SetPointer or the constructor without isFromCreate.
 */
using System;
using System.Collections.Generic;

namespace IDRSNET
{
    /// <summary>
    /// Glue between the managed preprocessing and postprocessing interfaces and one native
    /// operations set, tracked through the base class's pointer and ownership flag.
    /// </summary>
    internal class WGBarcodeEngineExtraOperationsSet : WrapperGlue
    {

    /// <summary>
    /// Every import takes a by-ref idrs_exception as its last argument, and the wrapper reads its
    /// ErrorCode after the call. All but the creators take the native set pointer first. Cdecl must
    /// match how the exports were built, or the stack is left unbalanced.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("idrsc16.dll", EntryPoint = "CBarcodeEngineExtraOperationsSet_Create", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr CBarcodeEngineExtraOperationsSet_Create(ref idrs_exception pargException);

    [System.Runtime.InteropServices.DllImport("idrsc16.dll", EntryPoint = "CBarcodeEngineExtraOperationsSet_Create2", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr CBarcodeEngineExtraOperationsSet_Create2(IntPtr argPreprocessingOperation, ref idrs_exception pargException);

    [System.Runtime.InteropServices.DllImport("idrsc16.dll", EntryPoint = "CBarcodeEngineExtraOperationsSet_Create3", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr CBarcodeEngineExtraOperationsSet_Create3(IntPtr argPostprocessingOperation, ref idrs_exception pargException);

    [System.Runtime.InteropServices.DllImport("idrsc16.dll", EntryPoint = "CBarcodeEngineExtraOperationsSet_Create4", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr CBarcodeEngineExtraOperationsSet_Create4(IntPtr argPreprocessingOperation, IntPtr argPostprocessingOperation, ref idrs_exception pargException);

    [System.Runtime.InteropServices.DllImport("idrsc16.dll", EntryPoint = "CBarcodeEngineExtraOperationsSet_Destroy", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern void CBarcodeEngineExtraOperationsSet_Destroy(IntPtr argCBarcodeEngineExtraOperationsSet, ref idrs_exception pargException);

    [System.Runtime.InteropServices.DllImport("idrsc16.dll", EntryPoint = "CBarcodeEngineExtraOperationsSet_AddPreprocessingOperation", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern void CBarcodeEngineExtraOperationsSet_AddPreprocessingOperation(IntPtr argCBarcodeEngineExtraOperationsSet, IntPtr argPreprocessingOperation, ref idrs_exception pargException);

    [System.Runtime.InteropServices.DllImport("idrsc16.dll", EntryPoint = "CBarcodeEngineExtraOperationsSet_GetPreprocessingOperationAt", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr CBarcodeEngineExtraOperationsSet_GetPreprocessingOperationAt(IntPtr argCBarcodeEngineExtraOperationsSet, uint uiIndex, ref idrs_exception pargException);

    [System.Runtime.InteropServices.DllImport("idrsc16.dll", EntryPoint = "CBarcodeEngineExtraOperationsSet_GetPreprocessingOperationsCount", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern uint CBarcodeEngineExtraOperationsSet_GetPreprocessingOperationsCount(IntPtr argCBarcodeEngineExtraOperationsSet, ref idrs_exception pargException);

    [System.Runtime.InteropServices.DllImport("idrsc16.dll", EntryPoint = "CBarcodeEngineExtraOperationsSet_RemovePreprocessingOperationAt", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern void CBarcodeEngineExtraOperationsSet_RemovePreprocessingOperationAt(IntPtr argCBarcodeEngineExtraOperationsSet, uint uiIndex, ref idrs_exception pargException);

    [System.Runtime.InteropServices.DllImport("idrsc16.dll", EntryPoint = "CBarcodeEngineExtraOperationsSet_RemoveAllPreprocessingOperations", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern void CBarcodeEngineExtraOperationsSet_RemoveAllPreprocessingOperations(IntPtr argCBarcodeEngineExtraOperationsSet, ref idrs_exception pargException);

    [System.Runtime.InteropServices.DllImport("idrsc16.dll", EntryPoint = "CBarcodeEngineExtraOperationsSet_AddPostprocessingOperation", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern void CBarcodeEngineExtraOperationsSet_AddPostprocessingOperation(IntPtr argCBarcodeEngineExtraOperationsSet, IntPtr argPostrocessingOperation, ref idrs_exception pargException);

    [System.Runtime.InteropServices.DllImport("idrsc16.dll", EntryPoint = "CBarcodeEngineExtraOperationsSet_GetPostprocessingOperationAt", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr CBarcodeEngineExtraOperationsSet_GetPostprocessingOperationAt(IntPtr argCBarcodeEngineExtraOperationsSet, uint uiIndex, ref idrs_exception pargException);

    [System.Runtime.InteropServices.DllImport("idrsc16.dll", EntryPoint = "CBarcodeEngineExtraOperationsSet_GetPostprocessingOperationsCount", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern uint CBarcodeEngineExtraOperationsSet_GetPostprocessingOperationsCount(IntPtr argCBarcodeEngineExtraOperationsSet, ref idrs_exception pargException);

    [System.Runtime.InteropServices.DllImport("idrsc16.dll", EntryPoint = "CBarcodeEngineExtraOperationsSet_RemovePostprocessingOperationAt", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern void CBarcodeEngineExtraOperationsSet_RemovePostprocessingOperationAt(IntPtr argCBarcodeEngineExtraOperationsSet, uint uiIndex, ref idrs_exception pargException);

    [System.Runtime.InteropServices.DllImport("idrsc16.dll", EntryPoint = "CBarcodeEngineExtraOperationsSet_RemoveAllPostprocessingOperations", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern void CBarcodeEngineExtraOperationsSet_RemoveAllPostprocessingOperations(IntPtr argCBarcodeEngineExtraOperationsSet, ref idrs_exception pargException);

    /// <summary>
    /// Returns an IDRS_ERROR status in addition to filling the exception record, so a call can
    /// report a result code without raising an exception.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("idrsc16.dll", EntryPoint = "CBarcodeEngineExtraOperationsSet_Preprocess", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IDRS_ERROR CBarcodeEngineExtraOperationsSet_Preprocess(IntPtr argCBarcodeEngineExtraOperationsSet, IntPtr argImage, ref idrs_exception pargException);

    [System.Runtime.InteropServices.DllImport("idrsc16.dll", EntryPoint = "CBarcodeEngineExtraOperationsSet_Postprocess", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IDRS_ERROR CBarcodeEngineExtraOperationsSet_Postprocess(IntPtr argCBarcodeEngineExtraOperationsSet, IntPtr argResults, uint uiSourceEngine, ref idrs_exception pargException);
        /// <summary>
        /// Wraps a pointer obtained elsewhere. With the default isFromCreate of false, Destroy will
        /// not free it.
        /// </summary>
        internal WGBarcodeEngineExtraOperationsSet(IntPtr ptr, bool isFromCreate = false)
        {
            WrapperGlue.SetDllImportResolver();
            this.m_classPointer = ptr;
            this.m_isClassPointerFromCreate = isFromCreate;
        }
        /// <summary>
        /// The flag is cleared before the native call, so if creation fails and the method throws,
        /// the object is not marked as owning whatever pointer was returned. The flag is set to
        /// true only after the error check passes.
        /// </summary>
        internal IntPtr Create()
        {
            idrs_exception exceptionInfos = new idrs_exception();
            m_isClassPointerFromCreate = false;
            m_classPointer = CBarcodeEngineExtraOperationsSet_Create(ref exceptionInfos);
            if (exceptionInfos.ErrorCode > 0)
            {
                throw new CIDRSException(exceptionInfos);
            }
            m_isClassPointerFromCreate = true;
            return m_classPointer;
        }
        /// <summary>
        /// Postprocessing helpers made by the Create overloads are held here so they stay
        /// referenced while the native set uses their pointers.
        /// </summary>
        private List<WGBarcodeEnginePostprocessHelper> m_objPostprocessingOperationHelper = new List<WGBarcodeEnginePostprocessHelper>();
        /// <summary>
        /// Postprocessing helpers made by AddPostprocessingOperation are kept in this separate
        /// list. Destroy empties this list and the Create list alike.
        /// </summary>
        private List<WGBarcodeEnginePostprocessHelper> m_objAddedPostprocessingOperationHelper = new List<WGBarcodeEnginePostprocessHelper>();
        /// <summary>
        /// Preprocessing helpers from both Create overloads and AddPreprocessingOperation share
        /// this one list.
        /// </summary>
        private List<WGBarcodeEnginePreprocessHelper> m_objPreprocessingOperationHelper = new List<WGBarcodeEnginePreprocessHelper>();
        internal IntPtr Create(IBarcodeEnginePreprocess argPreprocessingOperation)
        {
            // The helper is stored before the native call, so it stays referenced even if creation
            // then throws.
            WGBarcodeEnginePreprocessHelper helperForPreprocessingOperation = new WGBarcodeEnginePreprocessHelper(argPreprocessingOperation); 
            m_objPreprocessingOperationHelper.Add(helperForPreprocessingOperation);
            idrs_exception exceptionInfos = new idrs_exception();
            m_isClassPointerFromCreate = false;
            m_classPointer = CBarcodeEngineExtraOperationsSet_Create2(helperForPreprocessingOperation.GetPointer(), ref exceptionInfos);
            if (exceptionInfos.ErrorCode > 0)
            {
                throw new CIDRSException(exceptionInfos);
            }
            m_isClassPointerFromCreate = true;
            return m_classPointer;
        }
        internal IntPtr Create(IBarcodeEnginePostprocess argPostprocessingOperation)
        {
            WGBarcodeEnginePostprocessHelper helperForPostprocessingOperation = new WGBarcodeEnginePostprocessHelper(argPostprocessingOperation); 
            m_objPostprocessingOperationHelper.Add(helperForPostprocessingOperation);
            idrs_exception exceptionInfos = new idrs_exception();
            m_isClassPointerFromCreate = false;
            m_classPointer = CBarcodeEngineExtraOperationsSet_Create3(helperForPostprocessingOperation.GetPointer(), ref exceptionInfos);
            if (exceptionInfos.ErrorCode > 0)
            {
                throw new CIDRSException(exceptionInfos);
            }
            m_isClassPointerFromCreate = true;
            return m_classPointer;
        }
        /// <summary>
        /// Both helpers are built and stored before the single native call, and both of their
        /// pointers are handed over in that one call.
        /// </summary>
        internal IntPtr Create(IBarcodeEnginePreprocess argPreprocessingOperation, IBarcodeEnginePostprocess argPostprocessingOperation)
        {
            WGBarcodeEnginePreprocessHelper helperForPreprocessingOperation = new WGBarcodeEnginePreprocessHelper(argPreprocessingOperation); 
            m_objPreprocessingOperationHelper.Add(helperForPreprocessingOperation);
            WGBarcodeEnginePostprocessHelper helperForPostprocessingOperation = new WGBarcodeEnginePostprocessHelper(argPostprocessingOperation); 
            m_objPostprocessingOperationHelper.Add(helperForPostprocessingOperation);
            idrs_exception exceptionInfos = new idrs_exception();
            m_isClassPointerFromCreate = false;
            m_classPointer = CBarcodeEngineExtraOperationsSet_Create4(helperForPreprocessingOperation.GetPointer(), helperForPostprocessingOperation.GetPointer(), ref exceptionInfos);
            if (exceptionInfos.ErrorCode > 0)
            {
                throw new CIDRSException(exceptionInfos);
            }
            m_isClassPointerFromCreate = true;
            return m_classPointer;
        }
        /// <summary>
        /// Leaves the pointer at the base default, so a Create overload must run before the other
        /// methods.
        /// </summary>
        internal WGBarcodeEngineExtraOperationsSet()
        {
            WrapperGlue.SetDllImportResolver();
        }
        /// <summary>
        /// The native set is freed only when this object created it and the pointer is non-zero.
        /// Managed helpers are released only after it is freed: a borrowed set, or one whose
        /// native destroy failed, still lives and still calls them.
        /// </summary>
        internal void Destroy()
        {
            // Returns without a native call when the set is borrowed or already freed. In that
            // case the helper lists are left untouched.
            if ( !m_isClassPointerFromCreate || m_classPointer == IntPtr.Zero)
                return;
            idrs_exception exceptionInfos = new idrs_exception();
            CBarcodeEngineExtraOperationsSet_Destroy(m_classPointer, ref exceptionInfos);
            if (exceptionInfos.ErrorCode > 0)
            {
                throw new CIDRSException(exceptionInfos);
            }
            // Zeroing the pointer makes a second Destroy stop at the guard above. For example,
            // calling Destroy twice sends only one native destroy.
            m_classPointer = IntPtr.Zero;
            // Helpers are released only here and only after the native set is gone, so removals
            // earlier in the object's life never free a helper.
            foreach (WGBarcodeEnginePostprocessHelper helperForPostprocessingOperation in m_objPostprocessingOperationHelper) helperForPostprocessingOperation.Destroy();
            m_objPostprocessingOperationHelper.Clear();
            foreach (WGBarcodeEnginePostprocessHelper helperForPostprocessingOperation in m_objAddedPostprocessingOperationHelper) helperForPostprocessingOperation.Destroy();
            m_objAddedPostprocessingOperationHelper.Clear();
            foreach (WGBarcodeEnginePreprocessHelper helperForPreprocessingOperation in m_objPreprocessingOperationHelper) helperForPreprocessingOperation.Destroy();
            m_objPreprocessingOperationHelper.Clear();
        }
        /// <summary>
        /// Returns the raw native pointer without touching ownership. The caller must not free it
        /// while this object owns it.
        /// </summary>
        internal IntPtr GetPointer()
        {
            return m_classPointer;
        }
        /// <summary>
        /// Destroy is not called here, so any set this object created before is left as it was. The
        /// new pointer is treated as borrowed.
        /// </summary>
        internal void SetPointer(IntPtr ptr)
        {
            m_classPointer = ptr;
            m_isClassPointerFromCreate = false;
        }
        /// <summary>
        /// Every call wraps the operation in a new helper, so adding the same operation twice
        /// yields two helpers and two native entries.
        /// </summary>
        internal void AddPreprocessingOperation(IBarcodeEnginePreprocess argPreprocessingOperation)
        {
            WGBarcodeEnginePreprocessHelper helperForPreprocessingOperation = new WGBarcodeEnginePreprocessHelper(argPreprocessingOperation); 
            m_objPreprocessingOperationHelper.Add(helperForPreprocessingOperation);
            idrs_exception exceptionInfos = new idrs_exception();
            CBarcodeEngineExtraOperationsSet_AddPreprocessingOperation(m_classPointer, helperForPreprocessingOperation.GetPointer(), ref exceptionInfos);
            if (exceptionInfos.ErrorCode > 0)
            {
                throw new CIDRSException(exceptionInfos);
            }
        }
        /// <summary>
        /// Each call returns a new wrapper around the native pointer, not the managed object given
        /// to AddPreprocessingOperation. The index is passed unchecked; only an error code above
        /// zero from the native call raises an exception.
        /// </summary>
        internal IBarcodeEnginePreprocess GetPreprocessingOperationAt(uint uiIndex)
        {
            idrs_exception exceptionInfos = new idrs_exception();
            IntPtr ptr = CBarcodeEngineExtraOperationsSet_GetPreprocessingOperationAt(m_classPointer, uiIndex, ref exceptionInfos);
            if (exceptionInfos.ErrorCode > 0)
            {
                throw new CIDRSException(exceptionInfos);
            }
            return new WGBarcodeEnginePreprocessImplement(ptr);
        }
        /// <summary>
        /// The count comes from the native set alone. The helper list is not consulted and can hold
        /// more entries after removals.
        /// </summary>
        internal uint GetPreprocessingOperationsCount()
        {
            idrs_exception exceptionInfos = new idrs_exception();
            uint uiRetVal = CBarcodeEngineExtraOperationsSet_GetPreprocessingOperationsCount(m_classPointer, ref exceptionInfos);
            if (exceptionInfos.ErrorCode > 0)
            {
                throw new CIDRSException(exceptionInfos);
            }
            return uiRetVal;
        }
        /// <summary>
        /// Removes only the native entry; its helper stays in the managed list until Destroy.
        /// </summary>
        internal void RemovePreprocessingOperationAt(uint uiIndex)
        {
            idrs_exception exceptionInfos = new idrs_exception();
            CBarcodeEngineExtraOperationsSet_RemovePreprocessingOperationAt(m_classPointer, uiIndex, ref exceptionInfos);
            if (exceptionInfos.ErrorCode > 0)
            {
                throw new CIDRSException(exceptionInfos);
            }
        }
        /// <summary>
        /// Clears only the native entries; all preprocessing helpers stay referenced until Destroy.
        /// </summary>
        internal void RemoveAllPreprocessingOperations()
        {
            idrs_exception exceptionInfos = new idrs_exception();
            CBarcodeEngineExtraOperationsSet_RemoveAllPreprocessingOperations(m_classPointer, ref exceptionInfos);
            if (exceptionInfos.ErrorCode > 0)
            {
                throw new CIDRSException(exceptionInfos);
            }
        }
        /// <summary>
        /// The helper goes to the list of added postprocessing helpers, not to the list filled by
        /// the Create overloads.
        /// </summary>
        internal void AddPostprocessingOperation(IBarcodeEnginePostprocess argPostprocessingOperation)
        {
            WGBarcodeEnginePostprocessHelper helperForPostprocessingOperation = new WGBarcodeEnginePostprocessHelper(argPostprocessingOperation); 
            m_objAddedPostprocessingOperationHelper.Add(helperForPostprocessingOperation);
            idrs_exception exceptionInfos = new idrs_exception();
            CBarcodeEngineExtraOperationsSet_AddPostprocessingOperation(m_classPointer, helperForPostprocessingOperation.GetPointer(), ref exceptionInfos);
            if (exceptionInfos.ErrorCode > 0)
            {
                throw new CIDRSException(exceptionInfos);
            }
        }
        /// <summary>
        /// Each call returns a new wrapper around the native pointer, so two calls with the same
        /// index give two distinct managed objects.
        /// </summary>
        internal IBarcodeEnginePostprocess GetPostprocessingOperationAt(uint uiIndex)
        {
            idrs_exception exceptionInfos = new idrs_exception();
            IntPtr ptr = CBarcodeEngineExtraOperationsSet_GetPostprocessingOperationAt(m_classPointer, uiIndex, ref exceptionInfos);
            if (exceptionInfos.ErrorCode > 0)
            {
                throw new CIDRSException(exceptionInfos);
            }
            return new WGBarcodeEnginePostprocessImplement(ptr);
        }
        /// <summary>
        /// Reads the native count, which can differ from the number of helpers held in the two
        /// postprocessing lists.
        /// </summary>
        internal uint GetPostprocessingOperationsCount()
        {
            idrs_exception exceptionInfos = new idrs_exception();
            uint uiRetVal = CBarcodeEngineExtraOperationsSet_GetPostprocessingOperationsCount(m_classPointer, ref exceptionInfos);
            if (exceptionInfos.ErrorCode > 0)
            {
                throw new CIDRSException(exceptionInfos);
            }
            return uiRetVal;
        }
        /// <summary>
        /// Removes only the native entry; the matching helper is kept until Destroy.
        /// </summary>
        internal void RemovePostprocessingOperationAt(uint uiIndex)
        {
            idrs_exception exceptionInfos = new idrs_exception();
            CBarcodeEngineExtraOperationsSet_RemovePostprocessingOperationAt(m_classPointer, uiIndex, ref exceptionInfos);
            if (exceptionInfos.ErrorCode > 0)
            {
                throw new CIDRSException(exceptionInfos);
            }
        }
        /// <summary>
        /// Clears only the native entries; helpers in both postprocessing lists remain until
        /// Destroy.
        /// </summary>
        internal void RemoveAllPostprocessingOperations()
        {
            idrs_exception exceptionInfos = new idrs_exception();
            CBarcodeEngineExtraOperationsSet_RemoveAllPostprocessingOperations(m_classPointer, ref exceptionInfos);
            if (exceptionInfos.ErrorCode > 0)
            {
                throw new CIDRSException(exceptionInfos);
            }
        }
        /// <summary>
        /// A null argImage fails on GetPointer before any native call. The returned IDRS_ERROR is
        /// passed back to the caller unexamined, while an exception-record error code above zero
        /// throws instead.
        /// </summary>
        internal IDRS_ERROR Preprocess(CImage argImage)
        {
            idrs_exception exceptionInfos = new idrs_exception();
            IDRS_ERROR idrsRetVal = CBarcodeEngineExtraOperationsSet_Preprocess(m_classPointer, argImage.GetPointer(), ref exceptionInfos);
            if (exceptionInfos.ErrorCode > 0)
            {
                throw new CIDRSException(exceptionInfos);
            }
            return idrsRetVal;
        }
        /// <summary>
        /// The results pointer and uiSourceEngine are passed to the native postprocess unchanged.
        /// Its IDRS_ERROR is returned to the caller as is.
        /// </summary>
        internal IDRS_ERROR Postprocess(CBarcodeResultSet argResults, uint uiSourceEngine)
        {
            idrs_exception exceptionInfos = new idrs_exception();
            IDRS_ERROR idrsRetVal = CBarcodeEngineExtraOperationsSet_Postprocess(m_classPointer, argResults.GetPointer(), uiSourceEngine, ref exceptionInfos);
            if (exceptionInfos.ErrorCode > 0)
            {
                throw new CIDRSException(exceptionInfos);
            }
            return idrsRetVal;
        }
    }
}
