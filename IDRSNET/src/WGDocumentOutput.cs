/*
 * Wraps a native document-output object from idrsc16.dll that is handed pages and output
 * parameters and saves them to a file path, a Stream or a stream factory. Each method calls one
 * Cdecl export with the stored native pointer and a fresh idrs_exception record, and throws
 * CIDRSException when ErrorCode is above zero. Managed callbacks for the image plugin, font data
 * and progress are wrapped in helper objects held in fields; setting a new one destroys the old
 * helper first, and Destroy releases all helpers before freeing an owned native object. Save
 * overloads build local helpers for streams, page sets and page queues and hold them with
 * GC.KeepAlive until the native call returns.
 */
using System;
using System.Runtime.InteropServices;
using IDRSNET;

namespace IDRSNET
{
    /// <summary>
    /// m_classPointer, m_isClassPointerFromCreate, SetDllImportResolver and IsWideCharacter are
    /// used here but come from WrapperGlue.
    /// </summary>
    internal class WGDocumentOutput : WrapperGlue
    {
        #region private variables
        /// <summary>
        /// Holds the helper whose pointer SetFontDataProvider gave to the native object; it is
        /// replaced on each call and destroyed in Destroy.
        /// </summary>
        private WGFontDataProviderCallbackHelper m_objFontProviderCallbackHelper = null;
        /// <summary>
        /// Set only by the plugin overload of Create; it stays null when the plain Create is used.
        /// </summary>
        private WGBaseImagePluginHelper m_objImagePluginHelper = null;
        /// <summary>
        /// Set by SetOutputProgressCallback; ResetOutputProgressCallback does not clear this field,
        /// only a new set call or Destroy does.
        /// </summary>
        private WGOutputProgressHelper m_objProgressHelper = null;
        #endregion

        #region public

        /// <summary>
        /// Wraps an existing native pointer; isFromCreate true hands ownership so Destroy will free
        /// it, the default false does not.
        /// </summary>
        internal WGDocumentOutput(IntPtr ptr, bool isFromCreate = false)
        {
            // Both constructors call this first, so it runs before any native call made through
            // this instance.
            SetDllImportResolver();
            this.m_classPointer = ptr;
            this.m_isClassPointerFromCreate = isFromCreate;
        }
        internal IntPtr Create(CIDRS argIDRS)
        {
            idrs_exception exc;
            exc = new idrs_exception();
            // Ownership is cleared before the native call so a failed create, which throws, leaves
            // Destroy with nothing to free.
            m_isClassPointerFromCreate = false;
            m_classPointer = CDocumentOutput_Create(argIDRS.GetPointer(), ref exc);
            if (exc.ErrorCode > 0)
            {
                throw new CIDRSException(exc);
            }
            // Ownership is claimed only after the native create reported no error.
            m_isClassPointerFromCreate = true;
            return m_classPointer;
        }
        internal IntPtr Create(CIDRS argIDRS, IBaseImagePlugin argImagePlugin)
        {

            // A helper left from an earlier call is destroyed first, so at most one plugin helper
            // is held at a time.
            if (m_objImagePluginHelper != null)
            {
                m_objImagePluginHelper.Destroy();
                m_objImagePluginHelper = null;
            }
            // The helper is kept in a field rather than a local, so it stays referenced after
            // Create returns; the Save helpers, by contrast, are only held for the duration of
            // their call.
            m_objImagePluginHelper = new WGBaseImagePluginHelper(argImagePlugin);
            idrs_exception exc;
            exc = new idrs_exception();
            // As in the plain Create, ownership stays false until the native call succeeds; the
            // new plugin helper is already stored even if creation then throws, and Destroy will
            // release it.
            m_isClassPointerFromCreate = false;
            m_classPointer = CDocumentOutput_Create2(argIDRS.GetPointer(), m_objImagePluginHelper.GetPointer(), ref exc);
            if (exc.ErrorCode > 0)
            {
                throw new CIDRSException(exc);
            }
            m_isClassPointerFromCreate = true;
            return m_classPointer;
        }
        internal WGDocumentOutput()
        {
            SetDllImportResolver();
        }
        internal void Destroy()
        {
            // Helpers are destroyed before the native object, and each field is set to null
            // afterwards so a repeated Destroy skips them.
            if (m_objImagePluginHelper != null)
            {
                m_objImagePluginHelper.Destroy();
                m_objImagePluginHelper = null;
            }
            if (m_objFontProviderCallbackHelper != null)
            {
                m_objFontProviderCallbackHelper.Destroy();
                m_objFontProviderCallbackHelper = null;
            }
            if (m_objProgressHelper != null)
            {
                m_objProgressHelper.Destroy();
                m_objProgressHelper = null;
            }
            // Only a nonzero pointer created by this wrapper is freed; adopted pointers are left
            // to their owner.
            if (m_isClassPointerFromCreate && m_classPointer != IntPtr.Zero)
            {
                idrs_exception exc;
                exc = new idrs_exception();
                CDocumentOutput_Destroy(m_classPointer, ref exc);
                if (exc.ErrorCode > 0)
                {
                    throw new CIDRSException(exc);
                }
                // Cleared only after a successful native destroy; if it fails, the exception
                // leaves the pointer and flag unchanged.
                m_classPointer = IntPtr.Zero;
            }
        }
        /*** Property GetPointer ***/
        internal IntPtr GetPointer()
        {
            return this.m_classPointer;
        }
        /*** Property SetPointer ***/
        internal void SetPointer(IntPtr ptr)
        {
            this.m_classPointer = ptr;
            // Adopting a pointer drops ownership, so Destroy will not free it.
            m_isClassPointerFromCreate = false;
        }
        /*** Method Save ***/
        internal void Save(string strOutputFilePath, COutputParams argOutputParams, CPage[] xargPageBuffer)
        {
            idrs_exception exc;
            exc = new idrs_exception();

            // Builds a parallel array of native page pointers in the same order as the pages, e.g.
            // three pages give three pointers and a count of 3; an empty array sends a count of 0,
            // while a null array or a null element throws NullReferenceException here, before any
            // native call.
            var xargPageBufferP = new IntPtr[xargPageBuffer.Length];
            for (int iLenInd = 0; iLenInd < xargPageBuffer.Length; iLenInd++)
            {
                xargPageBufferP[iLenInd] = xargPageBuffer[iLenInd].GetPointer();
            }
            // IsWideCharacter picks the import: the _W one marshals the path as a UTF-16 LPWStr,
            // the _A one as an LPStr; both bind to the same native entry point.
            if (IsWideCharacter())
            {
                // The int array length is cast to uint for the native page count.
                CDocumentOutput_Save_W(m_classPointer, strOutputFilePath, argOutputParams.GetPointer(), xargPageBufferP, (uint)xargPageBuffer.Length, ref exc);
            }
            else
            {
                CDocumentOutput_Save_A(m_classPointer, strOutputFilePath, argOutputParams.GetPointer(), xargPageBufferP, (uint)xargPageBuffer.Length, ref exc);
            }
            if (exc.ErrorCode > 0)
            {
                throw new CIDRSException(exc);
            }
        }
        /*** Method Save2 ***/
        internal void Save(System.IO.Stream argOutputStream, COutputParams argOutputParams, CPage[] xPageBuffer)
        {
            // Wraps the managed Stream in a helper whose native pointer is what the native save
            // writes through; the helper is a local, not a field.
            WGStreamHelper wghOutputStream = new WGStreamHelper(argOutputStream);
            idrs_exception exc;
            exc = new idrs_exception();

            // Same page-pointer array as the path overload, in the same order and with the same
            // count.
            var xPageBufferP = new IntPtr[xPageBuffer.Length];
            for (int iLenInd = 0; iLenInd < xPageBuffer.Length; iLenInd++)
            {
                xPageBufferP[iLenInd] = xPageBuffer[iLenInd].GetPointer();
            }
            CDocumentOutput_Save2(m_classPointer, wghOutputStream.GetPointer(), argOutputParams.GetPointer(), xPageBufferP, (uint)xPageBuffer.Length, ref exc);
            if (exc.ErrorCode > 0)
            {
                throw new CIDRSException(exc);
            }
            // Keeps the helper reachable until after the native call has returned, so the garbage
            // collector cannot reclaim it while native code may still use its pointer; on the
            // error path the throw comes after that call has already returned.
            GC.KeepAlive(wghOutputStream);
        }
        /*** Method Save3 ***/
        internal void Save(string strOutputFilePath, COutputParams argOutputParams, IPageSet argPageSet)
        {
            // Wraps the page set in a local helper and passes only its pointer; no page array is
            // built in this overload.
            WGPageSetHelper wghPageSet = new WGPageSetHelper(argPageSet);
            idrs_exception exc;
            exc = new idrs_exception();
            // Same wide or narrow path marshalling choice as the page-array overload.
            if (IsWideCharacter())
            {
                CDocumentOutput_Save3_W(m_classPointer, strOutputFilePath, argOutputParams.GetPointer(), wghPageSet.GetPointer(), ref exc);
            }
            else
            {
                CDocumentOutput_Save3_A(m_classPointer, strOutputFilePath, argOutputParams.GetPointer(), wghPageSet.GetPointer(), ref exc);
            }
            if (exc.ErrorCode > 0)
            {
                throw new CIDRSException(exc);
            }
            // Holds the page-set helper alive through the native save that used its pointer.
            GC.KeepAlive(wghPageSet);
        }
        /*** Method Save4 ***/
        internal void Save(System.IO.Stream argOutputStream, COutputParams argOutputParams, IPageSet argPageSet)
        {
            // Two local helpers, one for the stream and one for the page set, both passed by
            // pointer in a single native call.
            WGStreamHelper wghOutputStream = new WGStreamHelper(argOutputStream);
            WGPageSetHelper wghPageSet = new WGPageSetHelper(argPageSet);
            idrs_exception exc;
            exc = new idrs_exception();
            CDocumentOutput_Save4(m_classPointer, wghOutputStream.GetPointer(), argOutputParams.GetPointer(), wghPageSet.GetPointer(), ref exc);
            if (exc.ErrorCode > 0)
            {
                throw new CIDRSException(exc);
            }
            // Both helpers are kept reachable until this point, after the native call.
            GC.KeepAlive(wghOutputStream);
            GC.KeepAlive(wghPageSet);
        }
        /*** Method Save5 ***/
        internal void Save(string strOutputFilePath, COutputParams argOutputParams, IPageQueue argPageQueue)
        {
            // Wraps the page queue in a local helper; the path string again goes through the wide
            // or narrow import.
            WGPageQueueHelper wghPageQueue = new WGPageQueueHelper(argPageQueue);
            idrs_exception exc;
            exc = new idrs_exception();
            if (IsWideCharacter())
            {
                CDocumentOutput_Save5_W(m_classPointer, strOutputFilePath, argOutputParams.GetPointer(), wghPageQueue.GetPointer(), ref exc);
            }
            else
            {
                CDocumentOutput_Save5_A(m_classPointer, strOutputFilePath, argOutputParams.GetPointer(), wghPageQueue.GetPointer(), ref exc);
            }
            if (exc.ErrorCode > 0)
            {
                throw new CIDRSException(exc);
            }
            // Holds the page-queue helper alive through the native save.
            GC.KeepAlive(wghPageQueue);
        }
        /*** Method Save6 ***/
        internal void Save(System.IO.Stream argOutputStream, COutputParams argOutputParams, IPageQueue argPageQueue)
        {
            // Stream plus page queue, each behind its own local helper for the one native call.
            WGStreamHelper wghOutputStream = new WGStreamHelper(argOutputStream);
            WGPageQueueHelper wghPageQueue = new WGPageQueueHelper(argPageQueue);
            idrs_exception exc;
            exc = new idrs_exception();
            CDocumentOutput_Save6(m_classPointer, wghOutputStream.GetPointer(), argOutputParams.GetPointer(), wghPageQueue.GetPointer(), ref exc);
            if (exc.ErrorCode > 0)
            {
                throw new CIDRSException(exc);
            }
            // Both helpers are kept reachable until after the native call has returned.
            GC.KeepAlive(wghOutputStream);
            GC.KeepAlive(wghPageQueue);
        }
        /*** Method Save7 ***/
        internal void Save(IStreamFactory argStreamFactory, COutputParams argOutputParams, CDocumentSplitParameters argDocumentSplitParameters, IPageQueue argPageQueue)
        {
            // The stream factory and page queue get helpers, while the split parameters are passed
            // as the pointer of their own managed wrapper, with no helper.
            WGStreamFactoryHelper wghStreamFactory = new WGStreamFactoryHelper(argStreamFactory);
            WGPageQueueHelper wghPageQueue = new WGPageQueueHelper(argPageQueue);
            idrs_exception exc;
            exc = new idrs_exception();
            // Argument order matters: factory, output parameters, split parameters, then the page
            // queue.
            CDocumentOutput_Save7(m_classPointer, wghStreamFactory.GetPointer(), argOutputParams.GetPointer(), argDocumentSplitParameters.GetPointer(), wghPageQueue.GetPointer(), ref exc);
            if (exc.ErrorCode > 0)
            {
                throw new CIDRSException(exc);
            }
            // Both helpers are held until the native call has finished using their pointers.
            GC.KeepAlive(wghStreamFactory);
            GC.KeepAlive(wghPageQueue);
        }
        /*** Method Save8 ***/
        internal void Save(IStreamFactory argStreamFactory, COutputParams argOutputParams, CDocumentSplitParameters argDocumentSplitParameters, IPageSet argPageSet)
        {
            // Same as the page-queue overload with a stream factory, but the pages come from a
            // page set helper.
            WGStreamFactoryHelper wghStreamFactory = new WGStreamFactoryHelper(argStreamFactory);
            WGPageSetHelper wghPageSet = new WGPageSetHelper(argPageSet);
            idrs_exception exc;
            exc = new idrs_exception();
            CDocumentOutput_Save8(m_classPointer, wghStreamFactory.GetPointer(), argOutputParams.GetPointer(), argDocumentSplitParameters.GetPointer(), wghPageSet.GetPointer(), ref exc);
            if (exc.ErrorCode > 0)
            {
                throw new CIDRSException(exc);
            }
            // Both helpers are held until after the native call.
            GC.KeepAlive(wghStreamFactory);
            GC.KeepAlive(wghPageSet);
        }
        /*** Property SetWorkerThreadCount ***/
        internal void SetWorkerThreadCount(uint uiThreadCount)
        {
            var exc = new idrs_exception();
            // The thread count goes to native code unchanged; no check is made here, so 0 is
            // passed as 0.
            CDocumentOutput_SetWorkerThreadCount(this.m_classPointer, uiThreadCount, ref exc);
            if (exc.ErrorCode > 0) { throw new CIDRSException(exc); }
        }
        /*** Property GetWorkerThreadCount ***/
        internal uint GetWorkerThreadCount()
        {
            var exc = new idrs_exception();
            var result = CDocumentOutput_GetWorkerThreadCount(this.m_classPointer, ref exc);
            if (exc.ErrorCode > 0) { throw new CIDRSException(exc); }
            return result;
        }
        /*** Property SetWorkerThreadMemoryUsage ***/
        internal void SetWorkerThreadMemoryUsage(uint uiMemorySize)
        {
            var exc = new idrs_exception();
            // The memory size is passed unchanged as a 32-bit unsigned value.
            CDocumentOutput_SetWorkerThreadMemoryUsage(this.m_classPointer, uiMemorySize, ref exc);
            if (exc.ErrorCode > 0) { throw new CIDRSException(exc); }
        }
        /*** Property GetWorkerThreadMemoryUsage ***/
        internal uint GetWorkerThreadMemoryUsage()
        {
            var exc = new idrs_exception();
            var result = CDocumentOutput_GetWorkerThreadMemoryUsage(this.m_classPointer, ref exc);
            if (exc.ErrorCode > 0) { throw new CIDRSException(exc); }
            return result;
        }
        /*** Property SetWorkerThreadMemoryUsageImageLoading ***/
        internal void SetWorkerThreadMemoryUsageImageLoading(uint uiMemorySize)
        {
            var exc = new idrs_exception();
            // Passed unchanged as a 32-bit unsigned value.
            CDocumentOutput_SetWorkerThreadMemoryUsageImageLoading(this.m_classPointer, uiMemorySize, ref exc);
            if (exc.ErrorCode > 0) { throw new CIDRSException(exc); }
        }
        /*** Property GetWorkerThreadMemoryUsagemageLoading ***/
        internal uint GetWorkerThreadMemoryUsagemageLoading()
        {
            var exc = new idrs_exception();
            // Returns the native 32-bit value unchanged, after the usual error check.
            var result = CDocumentOutput_GetWorkerThreadMemoryUsagemageLoading(this.m_classPointer, ref exc);
            if (exc.ErrorCode > 0) { throw new CIDRSException(exc); }
            return result;
        }
        /*** Property SetFontDataProvider ***/
        internal void SetFontDataProvider(IFontDataProviderCallback argFontProviderCallback)
        {
            // The previous font helper is destroyed before a new one is made; if the native set
            // then fails, the new helper stays in the field and Destroy releases it later.
            if (m_objFontProviderCallbackHelper != null)
            {
                m_objFontProviderCallbackHelper.Destroy();
                m_objFontProviderCallbackHelper = null;
            }
            // Kept in a field so the helper stays referenced after this method returns.
            m_objFontProviderCallbackHelper = new WGFontDataProviderCallbackHelper(argFontProviderCallback);
            var exc = new idrs_exception();
            CDocumentOutput_SetFontDataProvider(this.m_classPointer, m_objFontProviderCallbackHelper.GetPointer(), ref exc);
            if (exc.ErrorCode > 0) { throw new CIDRSException(exc); }
        }
        /*** Property GetLastWarning ***/
        internal IDRS_ERROR GetLastWarning()
        {
            var exc = new idrs_exception();
            // A warning is returned as a value, not thrown; only an ErrorCode above zero in the
            // exception record raises CIDRSException.
            var result = CDocumentOutput_GetLastWarning(this.m_classPointer, ref exc);
            if (exc.ErrorCode > 0) { throw new CIDRSException(exc); }
            return result;
        }
        /*** Property SetDocumentMaxMemoryConsumption ***/
        internal void SetDocumentMaxMemoryConsumption(ulong uiMaxMemoryConsumption)
        {
            var exc = new idrs_exception();
            // ulong maps to the native UInt64 parameter, so the full 64-bit range is passed
            // unchanged.
            CDocumentOutput_SetDocumentMaxMemoryConsumption(this.m_classPointer, uiMaxMemoryConsumption, ref exc);
            if (exc.ErrorCode > 0) { throw new CIDRSException(exc); }
        }
        /*** Property GetDocumentMaxMemoryConsumption ***/
        internal ulong GetDocumentMaxMemoryConsumption()
        {
            var exc = new idrs_exception();
            // Read back as UInt64 with no narrowing.
            var result = CDocumentOutput_GetDocumentMaxMemoryConsumption(this.m_classPointer, ref exc);
            if (exc.ErrorCode > 0) { throw new CIDRSException(exc); }
            return result;
        }
        /*** Property SetOutputProgressCallback ***/
        internal void SetOutputProgressCallback(IOutputProgress argProgress)
        {
            // The previous progress helper is destroyed first, so at most one is held at a time;
            // the new one stays in the field even if the native set fails.
            if (m_objProgressHelper != null)
            {
                m_objProgressHelper.Destroy();
                m_objProgressHelper = null;
            }
            m_objProgressHelper = new WGOutputProgressHelper(argProgress);
            var exc = new idrs_exception();
            // The native object receives only the helper's pointer; the managed progress object is
            // reached through that helper.
            CDocumentOutput_SetOutputProgressCallback(this.m_classPointer, m_objProgressHelper.GetPointer(), ref exc);
            if (exc.ErrorCode > 0) { throw new CIDRSException(exc); }
        }
        /*** Property ResetOutputProgressCallback ***/
        internal void ResetOutputProgressCallback()
        {
            // Only the native side is reset; m_objProgressHelper is kept until the next
            // SetOutputProgressCallback or Destroy.
            var exc = new idrs_exception();
            CDocumentOutput_ResetOutputProgressCallback(this.m_classPointer, ref exc);
            if (exc.ErrorCode > 0) { throw new CIDRSException(exc); }
        }
        #endregion


        #region private
        /// <summary>
        /// Every import uses Cdecl and takes the exception record by ref, which each wrapper checks
        /// after the call.
        /// </summary>
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern /*CDocumentOutput*/ IntPtr CDocumentOutput_Create(/*CIDRS*/ IntPtr argIDRS, ref idrs_exception pargException);
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern /*CDocumentOutput*/ IntPtr CDocumentOutput_Create2(/*CIDRS*/ IntPtr argIDRS, /*BaseImagePlugin*/ IntPtr argImagePlugin, ref idrs_exception pargException);
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CDocumentOutput_Destroy(/*CDocumentOutput*/ IntPtr argCDocumentOutput, ref idrs_exception pargException);
        /// <summary>
        /// The _A and _W imports share one EntryPoint and differ only in how the path string is
        /// marshalled.
        /// </summary>
        [DllImport("idrsc16.dll", EntryPoint = "CDocumentOutput_Save", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CDocumentOutput_Save_A(/*CDocumentOutput*/ IntPtr argCDocumentOutput, [MarshalAs(UnmanagedType.LPStr)] string strOutputFilePath, /*COutputParams*/ IntPtr argOutputParams, /*CPage[]*/ System.IntPtr[] xargPageBuffer, uint uiPageCount, ref idrs_exception pargException);
        [DllImport("idrsc16.dll", EntryPoint = "CDocumentOutput_Save", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CDocumentOutput_Save_W(/*CDocumentOutput*/ IntPtr argCDocumentOutput, [MarshalAs(UnmanagedType.LPWStr)] string strOutputFilePath, /*COutputParams*/ IntPtr argOutputParams, /*CPage[]*/ System.IntPtr[] xargPageBuffer, uint uiPageCount, ref idrs_exception pargException);
        /// <summary>
        /// Pages go as an IntPtr array with a separate uint count, matching the array built in the
        /// stream overload.
        /// </summary>
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CDocumentOutput_Save2(/*CDocumentOutput*/ IntPtr argCDocumentOutput, /*Stream*/ IntPtr argOutputStream, /*COutputParams*/ IntPtr argOutputParams, /*CPage[]*/ System.IntPtr[] xPageBuffer, uint uiPageCount, ref idrs_exception pargException);
        /// <summary>
        /// Same pairing as Save: one native entry point, two string marshalling forms.
        /// </summary>
        [DllImport("idrsc16.dll", EntryPoint = "CDocumentOutput_Save3", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CDocumentOutput_Save3_A(/*CDocumentOutput*/ IntPtr argCDocumentOutput, [MarshalAs(UnmanagedType.LPStr)] string strOutputFilePath, /*COutputParams*/ IntPtr argOutputParams, /*PageSet*/ IntPtr argPageSet, ref idrs_exception pargException);
        [DllImport("idrsc16.dll", EntryPoint = "CDocumentOutput_Save3", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CDocumentOutput_Save3_W(/*CDocumentOutput*/ IntPtr argCDocumentOutput, [MarshalAs(UnmanagedType.LPWStr)] string strOutputFilePath, /*COutputParams*/ IntPtr argOutputParams, /*PageSet*/ IntPtr argPageSet, ref idrs_exception pargException);
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CDocumentOutput_Save4(/*CDocumentOutput*/ IntPtr argCDocumentOutput, /*Stream*/ IntPtr argOutputStream, /*COutputParams*/ IntPtr argOutputParams, /*PageSet*/ IntPtr argPageSet, ref idrs_exception pargException);
        /// <summary>
        /// Same pairing again for the page-queue path overload.
        /// </summary>
        [DllImport("idrsc16.dll", EntryPoint = "CDocumentOutput_Save5", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CDocumentOutput_Save5_A(/*CDocumentOutput*/ IntPtr argCDocumentOutput, [MarshalAs(UnmanagedType.LPStr)] string strOutputFilePath, /*COutputParams*/ IntPtr argOutputParams, /*PageQueue*/ IntPtr argPageQueue, ref idrs_exception pargException);
        [DllImport("idrsc16.dll", EntryPoint = "CDocumentOutput_Save5", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CDocumentOutput_Save5_W(/*CDocumentOutput*/ IntPtr argCDocumentOutput, [MarshalAs(UnmanagedType.LPWStr)] string strOutputFilePath, /*COutputParams*/ IntPtr argOutputParams, /*PageQueue*/ IntPtr argPageQueue, ref idrs_exception pargException);
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CDocumentOutput_Save6(/*CDocumentOutput*/ IntPtr argCDocumentOutput, /*Stream*/ IntPtr argOutputStream, /*COutputParams*/ IntPtr argOutputParams, /*PageQueue*/ IntPtr argPageQueue, ref idrs_exception pargException);
        /// <summary>
        /// The split parameters travel as a plain pointer alongside the factory and queue helper
        /// pointers.
        /// </summary>
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CDocumentOutput_Save7(/*CDocumentOutput*/ IntPtr argCDocumentOutput, /*StreamFactory*/ IntPtr argStreamFactory, /*COutputParams*/ IntPtr argOutputParams, /*DocumentSplitParameters*/ IntPtr argDocumentSplitParameters, /*PageQueue*/ IntPtr argPageQueue, ref idrs_exception pargException);
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CDocumentOutput_Save8(/*CDocumentOutput*/ IntPtr argCDocumentOutput, /*StreamFactory*/ IntPtr argStreamFactory, /*COutputParams*/ IntPtr argOutputParams, /*DocumentSplitParameters*/ IntPtr argDocumentSplitParameters, /*PageSet*/ IntPtr argPageSet, ref idrs_exception pargException);
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CDocumentOutput_SetWorkerThreadCount(/*CDocumentOutput*/ IntPtr argCDocumentOutput, uint uiThreadCount, ref idrs_exception pargException);
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern uint CDocumentOutput_GetWorkerThreadCount(/*CDocumentOutput*/ IntPtr argCDocumentOutput, ref idrs_exception pargException);
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CDocumentOutput_SetWorkerThreadMemoryUsage(/*CDocumentOutput*/ IntPtr argCDocumentOutput, uint uiMemorySize, ref idrs_exception pargException);
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern uint CDocumentOutput_GetWorkerThreadMemoryUsage(/*CDocumentOutput*/ IntPtr argCDocumentOutput, ref idrs_exception pargException);
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CDocumentOutput_SetWorkerThreadMemoryUsageImageLoading(/*CDocumentOutput*/ IntPtr argCDocumentOutput, uint uiMemorySize, ref idrs_exception pargException);
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern uint CDocumentOutput_GetWorkerThreadMemoryUsagemageLoading(/*CDocumentOutput*/ IntPtr argCDocumentOutput, ref idrs_exception pargException);
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CDocumentOutput_SetFontDataProvider(/*CDocumentOutput*/ IntPtr argCDocumentOutput, /*FontDataProviderCallback callback*/ IntPtr argFontProviderCallback, ref idrs_exception pargException);
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern /*IDRS_ERROR*/ IDRS_ERROR CDocumentOutput_GetLastWarning(/*CDocumentOutput*/ IntPtr argCDocumentOutput, ref idrs_exception pargException);
        /// <summary>
        /// UInt64 on both the set and get imports keeps the limit 64-bit end to end.
        /// </summary>
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CDocumentOutput_SetDocumentMaxMemoryConsumption(/*CDocumentOutput*/ IntPtr argCDocumentOutput, UInt64 uiMaxMemoryConsumption, ref idrs_exception pargException);
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern UInt64 CDocumentOutput_GetDocumentMaxMemoryConsumption(/*CDocumentOutput*/ IntPtr argCDocumentOutput, ref idrs_exception pargException);
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CDocumentOutput_SetOutputProgressCallback(/*CDocumentOutput*/ IntPtr argCDocumentOutput, /*OutputProgress OutputProgress*/ IntPtr argProgress, ref idrs_exception pargException);
        /// <summary>
        /// Takes only the object pointer and the exception record; no callback pointer is passed on
        /// reset.
        /// </summary>
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CDocumentOutput_ResetOutputProgressCallback(/*CDocumentOutput*/ IntPtr argCDocumentOutput, ref idrs_exception pargException);
        #endregion
    }
}
