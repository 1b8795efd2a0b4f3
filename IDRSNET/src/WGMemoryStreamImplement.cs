/*
 * Derives from MemoryStream and ties the lifetime of a wrapped WGMemoryStream's native object to
 * this stream's disposal. Its GetPointer returns that object's pointer.
 */
using System;

namespace IDRSNET
{
    /// <summary>
    /// Wrapper glue class for memory streams.
    /// </summary>
    internal sealed class WGMemoryStreamImplement : System.IO.MemoryStream
    {
        private WGMemoryStream m_wgInstance;
        private bool m_disposedValue;

        internal IntPtr GetPointer()
        {
            return m_wgInstance.GetPointer();
        }

        ~WGMemoryStreamImplement()
        {
            Dispose(false);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            // Stream.Dispose() already calls Dispose(true), so the parameterless Dispose reaches
            // this method twice. This flag keeps Destroy to a single run.
            if (!m_disposedValue)
            {
                m_wgInstance.Destroy();
                m_wgInstance = null;

                m_disposedValue = true;
            }
        }

        internal void Dispose()
        {
            base.Dispose();

            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
