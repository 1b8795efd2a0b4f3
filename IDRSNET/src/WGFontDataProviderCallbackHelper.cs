using System;

namespace IDRSNET
{
    /// <summary>
    /// Hands a caller's IFontDataProviderCallback to native code as a native font provider, and
    /// keeps the caller's object with it.
    /// </summary>
    internal class WGFontDataProviderCallbackHelper
    {
        private WGFontDataProviderCallback m_wgFontDataProviderCallback;
        private IFontDataProviderCallback m_objUserFontDataProviderCallback;

        internal WGFontDataProviderCallbackHelper(IFontDataProviderCallback argFontProviderCallback)
        {
            m_wgFontDataProviderCallback = new WGFontDataProviderCallback();
            m_wgFontDataProviderCallback.Create();
            m_objUserFontDataProviderCallback = argFontProviderCallback;
        }

        ~WGFontDataProviderCallbackHelper()
        {
            Destroy();
        }

        internal void Destroy()
        {
            m_wgFontDataProviderCallback.Destroy();
        }

        internal IntPtr GetPointer()
        {
            return m_wgFontDataProviderCallback.GetPointer();
        }
    }
}
