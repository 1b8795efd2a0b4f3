using System;

namespace IDRSNET
{
    /// <summary>
    /// Bridges a caller's IStreamFactory to the native stream factory: each new stream is handed
    /// to native code through a WGStreamHelper.
    /// </summary>
    internal class WGStreamFactoryHelper
    {
        private WGStreamFactory m_wgStreamFactory;
        private IStreamFactory m_objUserStreamFactory;
        // Held in a field so the delegate lives as long as the native factory that calls it.
        private WGStreamFactory.PtrCreateNewStreamFn m_ptrCreateNewStreamFn;
        // The stream of the current document; native code writes through it until it asks for the next.
        private WGStreamHelper m_currentStreamHelper;

        internal WGStreamFactoryHelper(IStreamFactory argStreamFactory)
        {
            m_wgStreamFactory = new WGStreamFactory();
            m_ptrCreateNewStreamFn = CreateNewStream;
            m_wgStreamFactory.Create(m_ptrCreateNewStreamFn);
            m_objUserStreamFactory = argStreamFactory;
        }

        ~WGStreamFactoryHelper()
        {
            Destroy();
        }

        internal void Destroy()
        {
            m_wgStreamFactory.Destroy();
        }

        internal IntPtr GetPointer()
        {
            return m_wgStreamFactory.GetPointer();
        }

        internal IntPtr CreateNewStream()
        {
            System.IO.Stream stream = m_objUserStreamFactory.CreateNewStream();
            if (stream == null)
            {
                return IntPtr.Zero;
            }
            m_currentStreamHelper = new WGStreamHelper(stream);
            return m_currentStreamHelper.GetPointer();
        }
    }
}
