/*
 * Manages a native list of attachments held in idrsc16.dll through a raw pointer. An instance
 * either creates the list itself and then owns it, or wraps a pointer passed in through the
 * constructor or SetPointer; Destroy frees only an owned list. Every list operation passes the
 * current pointer straight to its native function with a fresh idrs_exception and throws
 * CIDRSException when the ErrorCode is positive afterwards. Elements cross the boundary as
 * pointers: an attachment's pointer goes in, and returned pointers are wrapped in new CAttachment
 * objects.
 */
using System.Runtime.InteropServices;

using IDRSNET;

namespace IDRSNET
{
    // Responsibility: Wrapper Glue for CAttachmentsList class
    internal class WGAttachmentsList : WrapperGlue
    {
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern System.IntPtr CAttachmentsList_Create(ref idrs_exception pargException);
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern void CAttachmentsList_Destroy(System.IntPtr argCAttachmentsList,
                                                                ref idrs_exception pargException);
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern void CAttachmentsList_Add(System.IntPtr argCAttachmentsList,
                                                                    System.IntPtr argAttachment,
                                                                    ref idrs_exception pargException);
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern System.UInt32 CAttachmentsList_GetCount(System.IntPtr argCAttachmentsList,
                                                                                      ref idrs_exception pargException);
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern System.IntPtr CAttachmentsList_GetAt(System.IntPtr argCAttachmentsList,
                                                                            System.UInt32 uiIndex,
                                                                            ref idrs_exception pargException);
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern void CAttachmentsList_RemoveAt(System.IntPtr argCAttachmentsList,
                                                                 System.UInt32 uiIndex,
                                                                 ref idrs_exception pargException);
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern void CAttachmentsList_RemoveAll(System.IntPtr argCAttachmentsList,
                                                                  ref idrs_exception pargException);

        /// <summary>
        /// Wraps an existing native list; with isFromCreate left false, this instance never frees
        /// it.
        /// </summary>
        internal WGAttachmentsList(System.IntPtr ptr, bool isFromCreate = false)
        {
            SetDllImportResolver();
            m_classPointer = ptr;
            m_isClassPointerFromCreate = isFromCreate;
        }

        internal System.IntPtr Create()
        {
            idrs_exception exception = new idrs_exception();
            // Cleared before the call so that, if creation throws, Destroy will not try to free
            // whatever pointer was assigned.
            m_isClassPointerFromCreate = false;
            m_classPointer = CAttachmentsList_Create(ref exception);
            if (exception.ErrorCode > 0)
            {
                throw new CIDRSException(exception);
            }
            m_isClassPointerFromCreate = true;
            // Also returned so the caller can hand the new native list on without a separate
            // GetPointer call.
            return m_classPointer;
        }

        /// <summary>
        /// Sets no pointer of its own, so Create or SetPointer must run before any list operation.
        /// </summary>
        internal WGAttachmentsList()
        {
            SetDllImportResolver();
        }

        internal void Destroy()
        {
            // Skips lists it does not own and lists already freed, so calls after the first
            // successful one do nothing.
            if (m_isClassPointerFromCreate == false || m_classPointer == System.IntPtr.Zero)
            {
                return;
            }

            idrs_exception exception = new idrs_exception();

            CAttachmentsList_Destroy(m_classPointer, ref exception);

            if (exception.ErrorCode > 0)
            {
                throw new CIDRSException(exception);
            }
            // Cleared only after a successful free; a reported error throws first and leaves the
            // pointer in place.
            m_classPointer = System.IntPtr.Zero;
        }

        internal System.IntPtr GetPointer()
        {
            return m_classPointer;
        }

        internal void SetPointer(System.IntPtr ptr)
        {
            m_classPointer = ptr;
            // Externally supplied lists are treated as not owned, so Destroy leaves them to
            // whoever created them.
            m_isClassPointerFromCreate = false;
        }

        internal void Add(CAttachment argAttachment)
        {
            idrs_exception exception = new idrs_exception();
            // A null argAttachment fails with NullReferenceException before native code runs;
            // otherwise only the attachment's pointer is passed, not the managed object.
            CAttachmentsList_Add(m_classPointer, argAttachment.GetPointer(), ref exception);
            if (exception.ErrorCode > 0)
            {
                throw new CIDRSException(exception);
            }
        }

        internal uint GetCount()
        {
            idrs_exception exception = new idrs_exception();

            // The count comes straight from the native list, so it includes items added through
            // any other wrapper holding the same pointer.
            System.UInt32 res = CAttachmentsList_GetCount(m_classPointer, ref exception);

            if (exception.ErrorCode > 0)
            {
                throw new CIDRSException(exception);
            }

            return res;
        }

        internal CAttachment GetAt(uint uiIndex)
        {
            idrs_exception exception = new idrs_exception();

            // The index is not checked on the managed side; any error the native call reports is
            // thrown before a wrapper is built.
            System.IntPtr attachment = CAttachmentsList_GetAt(m_classPointer, uiIndex, ref exception);
            if (exception.ErrorCode > 0)
            {
                throw new CIDRSException(exception);
            }

            // Each call builds a new CAttachment over the returned pointer, so two calls with the
            // same index give two distinct wrapper objects.
            return new CAttachment(attachment, true);
        }

        internal void RemoveAt(uint uiIndex)
        {
            idrs_exception exception = new idrs_exception();

            // As with GetAt, checking the index is left to the native call.
            CAttachmentsList_RemoveAt(m_classPointer, uiIndex, ref exception);

            if (exception.ErrorCode > 0)
            {
                throw new CIDRSException(exception);
            }
        }

        internal void RemoveAll()
        {
            idrs_exception exception = new idrs_exception();

            // Empties the native list without touching the pointer or ownership flag, so an owned
            // list still needs Destroy afterwards.
            CAttachmentsList_RemoveAll(m_classPointer, ref exception);

            if (exception.ErrorCode > 0)
            {
                throw new CIDRSException(exception);
            }
        }
    }
}
