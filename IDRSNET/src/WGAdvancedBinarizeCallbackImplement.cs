/*
 * Presents a native callback pointer as an IAdvancedBinarizeCallback, forwarding RemovePixel to
 * it. Dispose or the finalizer destroy the wrapped object only once.
 */
using System;
using System.Runtime.ConstrainedExecution;

namespace IDRSNET
{
internal class WGAdvancedBinarizeCallbackImplement : IAdvancedBinarizeCallback, IDisposable
{
    WGAdvancedBinarizeCallback m_wgInstance;
    bool m_disposedValue;

    public WGAdvancedBinarizeCallbackImplement(IntPtr ptr, bool isFromCreate = false) 
    {
        m_wgInstance = new WGAdvancedBinarizeCallback(ptr, isFromCreate);
    }

    ~WGAdvancedBinarizeCallbackImplement() 
    { 
        // The flag stops Dispose and the finalizer from destroying twice.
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
        // After disposal the finalizer has nothing to do. RemovePixel must not be called then,
        // because m_wgInstance is null.
        GC.SuppressFinalize(this);
    }

    public virtual bool RemovePixel(byte ucRed, byte ucGreen, byte ucBlue) 
    {
        return m_wgInstance.RemovePixel(ucRed, ucGreen, ucBlue);
    }
}
}
