/*
 * Bridges despeckle callbacks in both directions between managed code and the native library.
 * WGAdvancedDespeckleCallbackHelper takes a managed IAdvancedDespeckleCallback and creates a
 * native callback object whose function pointer leads back to its own RemoveBlobTest, which relays
 * each call to the user object and answers 1 or 0. WGAdvancedDespeckleCallbackImplement goes the
 * other way: it wraps a native pointer and implements IAdvancedDespeckleCallback by forwarding
 * RemoveBlobTest to the native object. It frees that object at most once, through Dispose or the
 * finalizer.
 */
using System;

namespace IDRSNET
{
    internal class WGAdvancedDespeckleCallbackHelper
    {
        WGAdvancedDespeckleCallback m_wgAdvancedDespeckleCallback;
        IDRSNET.IAdvancedDespeckleCallback m_objUserAdvancedDespeckleCallback;

        internal WGAdvancedDespeckleCallbackHelper( IDRSNET.IAdvancedDespeckleCallback argAdvancedDespeckleCallback)
        {
            m_wgAdvancedDespeckleCallback = new WGAdvancedDespeckleCallback();
            // The delegate is stored in a field before Create, so it stays reachable as long as
            // the helper does while the native side holds only its function pointer.
            m_ptrRemoveBlobTestFn = RemoveBlobTest;
            m_wgAdvancedDespeckleCallback.Create(m_ptrRemoveBlobTestFn);

            m_objUserAdvancedDespeckleCallback = argAdvancedDespeckleCallback;
        }

        ~WGAdvancedDespeckleCallbackHelper()
        {
            Destroy();
        }

        internal void Destroy()
        {
            m_wgAdvancedDespeckleCallback.Destroy();
        }

        internal IntPtr GetPointer()
        {
            return m_wgAdvancedDespeckleCallback.GetPointer();
        }

        WGAdvancedDespeckleCallback.PtrRemoveBlobTestFn m_ptrRemoveBlobTestFn;

        internal int RemoveBlobTest(uint uiBlobHeight, uint uiBlobWidth, uint uiBlobPixelsCount)
        {
            // Example: the user object returns false, so native code sees 0; it returns true, so
            // native code sees 1.
            if (m_objUserAdvancedDespeckleCallback.RemoveBlobTest(uiBlobHeight, uiBlobWidth, uiBlobPixelsCount) == false)
                return 0;
            else
                return 1;
        }


    }

    internal class WGAdvancedDespeckleCallbackImplement : IAdvancedDespeckleCallback,IDisposable
    {
        private WGAdvancedDespeckleCallback m_wgInstance;
        private bool m_disposedValue;

        public WGAdvancedDespeckleCallbackImplement(IntPtr ptr, bool isFromCreate = false)
        {
            m_wgInstance = new WGAdvancedDespeckleCallback(ptr, isFromCreate);

        }

        ~WGAdvancedDespeckleCallbackImplement()
        {
            if (m_disposedValue == false)
            {
                m_wgInstance.Destroy();
                m_wgInstance = null;
                m_disposedValue = true;
            }

        }

        public void Dispose()
        {
            if (m_disposedValue == false)
            {
                m_wgInstance.Destroy();
                m_wgInstance = null;
                m_disposedValue = true;
            }
            // m_disposedValue guards both paths, so Destroy runs at most once whichever comes
            // first.
            GC.SuppressFinalize(this);
        }


        public virtual bool RemoveBlobTest(uint uiBlobHeight, uint uiBlobWidth, uint uiBlobPixelsCount)
        {
            // After Dispose m_wgInstance is null, so a call here then throws
            // NullReferenceException.
            return m_wgInstance.RemoveBlobTest(uiBlobHeight, uiBlobWidth, uiBlobPixelsCount);
        }

    }
};
