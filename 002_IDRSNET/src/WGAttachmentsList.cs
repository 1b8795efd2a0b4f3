using System;
using System.Runtime.InteropServices;

namespace IDRSNET
{
    /// <summary>
    /// Wraps a native attachments list, either created here and owned, or borrowed from an existing
    /// pointer.
    /// </summary>
    internal class WGAttachmentsList : WrapperGlue
    {
        // Create method
        [DllImport("idrs", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr CAttachmentsList_Create(ref idrs_exception pargException);

        // Destroy method
        [DllImport("idrs", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CAttachmentsList_Destroy(IntPtr argCAttachmentsList, ref idrs_exception pargException);

        // Add method
        [DllImport("idrs", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CAttachmentsList_Add(IntPtr argCAttachmentsList, IntPtr argAttachment, ref idrs_exception pargException);

        // GetCount method
        [DllImport("idrs", CallingConvention = CallingConvention.Cdecl)]
        private static extern uint CAttachmentsList_GetCount(IntPtr argCAttachmentsList, ref idrs_exception pargException);

        // GetAt method
        [DllImport("idrs", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr CAttachmentsList_GetAt(IntPtr argCAttachmentsList, uint uiIndex, ref idrs_exception pargException);

        // RemoveAt method
        [DllImport("idrs", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CAttachmentsList_RemoveAt(IntPtr argCAttachmentsList, uint uiIndex, ref idrs_exception pargException);

        // RemoveAll method
        [DllImport("idrs", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CAttachmentsList_RemoveAll(IntPtr argCAttachmentsList, ref idrs_exception pargException);


        internal WGAttachmentsList(IntPtr ptr, bool isFromCreate = false)
        {
            SetDllImportResolver();

            m_classPointer = ptr;
            m_isClassPointerFromCreate = isFromCreate;
        }

        internal IntPtr Create()
        {
            idrs_exception exc = new ();
            // Cleared first so a failed create leaves the wrapper non-owning and Destroy does
            // nothing.
            m_isClassPointerFromCreate = false;
            m_classPointer = CAttachmentsList_Create(ref exc);
            if (exc.ErrorCode > 0)
            {
                throw new CIDRSException(exc);
            }
            // Ownership is recorded only after the engine reports no error.
            m_isClassPointerFromCreate = true;
            return m_classPointer;
        }

        internal WGAttachmentsList()
        {
            SetDllImportResolver();
        }

        // Destroy method
        internal void Destroy()
        {
            // Only a list created through Create is freed; borrowed or already destroyed pointers
            // are skipped.
            if (!m_isClassPointerFromCreate || m_classPointer == IntPtr.Zero)
            {
                return;
            }
            idrs_exception exc = new();
            CAttachmentsList_Destroy(m_classPointer, ref exc);
            if (exc.ErrorCode > 0)
            {
                throw new CIDRSException(exc);
            }
            // Zeroing makes a repeated Destroy a no-op, but only after a successful native
            // destroy.
            m_classPointer = IntPtr.Zero;
        }

        internal IntPtr GetPointer()
        {
            return m_classPointer;
        }

        /// <summary>
        /// Adopting an external pointer drops ownership, so Destroy will not free it; any
        /// previously owned list is not destroyed here.
        /// </summary>
        internal void SetPointer(IntPtr ptr)
        {
            m_classPointer = ptr;
            m_isClassPointerFromCreate = false;
        }


        internal void Add(CAttachment argAttachment)
        {
            idrs_exception exc = new ();
            // Only the native pointer of the attachment is passed; the managed CAttachment is not
            // kept by this list.
            CAttachmentsList_Add(m_classPointer, argAttachment.GetPointer(), ref exc);
            if (exc.ErrorCode > 0)
            {
                throw new CIDRSException(exc);
            }
        }

        internal uint GetCount()
        {
            idrs_exception exc = new ();
            uint u = CAttachmentsList_GetCount(m_classPointer, ref exc);
            if (exc.ErrorCode > 0)
            {
                throw new CIDRSException(exc);
            }
            return u;
        }

        /// <summary>
        /// Index bounds are checked by the engine, which reports out-of-range values as a
        /// CIDRSException.
        /// </summary>
        internal CAttachment GetAt(uint uiIndex)
        {
            idrs_exception exc = new ();
            IntPtr ptr = CAttachmentsList_GetAt(m_classPointer, uiIndex, ref exc);
            if (exc.ErrorCode > 0)
            {
                throw new CIDRSException(exc);
            }
            // The returned wrapper is constructed with true as its second argument.
            return new CAttachment(ptr, true);
        }

        internal void RemoveAt(uint uiIndex)
        {
            idrs_exception exc = new ();
            // Indices after the removed one are not adjusted here; counts and positions come from
            // the engine on each call.
            CAttachmentsList_RemoveAt(m_classPointer, uiIndex, ref exc);
            if (exc.ErrorCode > 0)
            {
                throw new CIDRSException(exc);
            }
        }

        internal void RemoveAll()
        {
            idrs_exception exc = new ();
            CAttachmentsList_RemoveAll(m_classPointer, ref exc);
            if (exc.ErrorCode > 0)
            {
                throw new CIDRSException(exc);
            }
        }
    }
}
