using System;

namespace IDRSNET
{
    //! \class CImage
    /*!
    \brief An image in memory: its colour mode, size, resolution and pixels.
    */
    public class CImage : IDisposable
    {
        private WGImage m_wgInstance;
        private bool m_disposedValue;

        /*!
        \brief Creates an empty image (no pixels) for the engine.
        */
        public CImage(CIDRS argIDRS)
        {
            try{
            m_wgInstance = new WGImage();
            m_wgInstance.Create(argIDRS);
            }finally{GC.KeepAlive(argIDRS);GC.KeepAlive(this);}
        }

        ~CImage()
        {
            if(!m_disposedValue)
            {
                m_wgInstance.Destroy();
                m_wgInstance = null;
                m_disposedValue = true;
            }
        }

        public virtual void Dispose()
        {
            if(!m_disposedValue)
            {
                m_wgInstance.Destroy();
                m_wgInstance = null;
                m_disposedValue = true;
            }
            GC.SuppressFinalize(this);
        }

        internal virtual IntPtr GetPointer()
        {
            return m_wgInstance.GetPointer();
        }

        /*!
        \brief Gives the image its colour mode, size, resolution and pixels, replacing what it held.
        \param [in] pbPixels The pixels, row after row from the top: black and white, 1 bit a pixel
        (most significant bit first, 1 = black), each row padded to whole bytes; greyscale, 1 byte a
        pixel (0 = black, 255 = white); colour, 3 bytes a pixel (red, green, blue). At least as many
        bytes as the rows take.
        */
        public void SetPixels(CImageProperties.ColorMode evColorMode, uint uiWidth, uint uiHeight, uint uiResolution, byte[] pbPixels)
        {
            try{
            m_wgInstance.SetPixels(evColorMode, uiWidth, uiHeight, uiResolution, pbPixels);
            }finally{GC.KeepAlive(pbPixels);GC.KeepAlive(this);}
        }
    }
}
