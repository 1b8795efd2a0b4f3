using System;

namespace IDRSNET
{
    //! \class CImageOperation
    /*!
    \brief Base of the operations that work on images and pages (binarize, despeckle, blank page
    detection). It holds the native pointer of the operation; the derived class owns and frees it.
    */
    public class CImageOperation : IDisposable
    {
        private IntPtr m_classPointer;

        /// <summary>
        /// For derived operations, which create their own native object and hand it in through
        /// SetPointer.
        /// </summary>
        internal CImageOperation()
        {
        }

        internal CImageOperation(IntPtr ptr)
        {
            m_classPointer = ptr;
        }

        public virtual void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        internal virtual IntPtr GetPointer()
        {
            return m_classPointer;
        }

        internal virtual void SetPointer(IntPtr ptr)
        {
            m_classPointer = ptr;
        }
    }
}
