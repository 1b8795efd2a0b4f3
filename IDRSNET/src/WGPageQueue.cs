/*
 * Bridges a managed page queue and native code in both directions. WGPageQueue creates or adopts a
 * native queue, destroys only queues it created, and pops pages off a native queue into
 * CDocumentOutputPage wrappers. WGPageQueueHelper goes the other way: it registers its own
 * PopFront as the native callback, so each native pop asks the user's IPageQueue for the next page
 * and hands back that page's pointer, or zero once the user queue returns null.
 */
using System;
using System.Runtime.InteropServices;

namespace IDRSNET
{
   internal class WGPageQueue : WrapperGlue
   {
     [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
      private static extern IntPtr IPageQueue_Create([MarshalAs(UnmanagedType.FunctionPtr)] WGPageQueue.PtrPopFrontFn ptrPopFrontFn,
   ref idrs_exception pargException);

     [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
      private static extern void IPageQueue_Destroy(IntPtr argPageQueue,
   ref idrs_exception pargException);

     [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
      private static extern IntPtr IPageQueue_PopFront(IntPtr argIPageQueue, 
   ref idrs_exception pargException);


      internal WGPageQueue()
      {
         SetDllImportResolver();
      }

      internal WGPageQueue(IntPtr ptr, bool isFromCreate = false)
      {
         SetDllImportResolver();
         m_classPointer = ptr;
         m_isClassPointerFromCreate = isFromCreate;
      }

      /// <summary>
      /// The delegate is marshaled to a native function pointer, so the caller has to keep it
      /// referenced for as long as the native queue may call it.
      /// </summary>
      internal void Create(PtrPopFrontFn ptrPopFrontFn)
      {
         idrs_exception pargException = new idrs_exception();
         m_isClassPointerFromCreate = false;
         m_classPointer = IPageQueue_Create(ptrPopFrontFn, ref pargException);

         if(pargException.ErrorCode > 0)
         {
            throw new IDRSNET.CIDRSException(pargException);
         }
         m_isClassPointerFromCreate = true;
      }

     internal void Destroy()
      {
   		if(!m_isClassPointerFromCreate)  // I didn't create it so I won't destroy it
   			return;

   		if(m_classPointer == IntPtr.Zero)
   			return;

         idrs_exception pargException = new idrs_exception();
         IPageQueue_Destroy(m_classPointer, ref pargException);
         if(pargException.ErrorCode > 0)
         {
            throw new IDRSNET.CIDRSException(pargException);
         }

         m_classPointer = IntPtr.Zero;
      }

      internal IntPtr GetPointer() { return m_classPointer; }

      internal IDRSNET.CDocumentOutputPage PopFront()
      {
         idrs_exception pargException = new idrs_exception();
         IntPtr cDocumentOutputPage = IPageQueue_PopFront(m_classPointer, ref pargException);

         if(pargException.ErrorCode > 0)
         {
            throw new IDRSNET.CIDRSException(pargException);
         }

        // Each popped page is wrapped with the true flag, the same value used here to mark an
        // owned pointer; a zero pointer means the queue is empty.
        return cDocumentOutputPage == IntPtr.Zero ? null : new IDRSNET.CDocumentOutputPage(cDocumentOutputPage, true);
      }

      [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
      public delegate IntPtr PtrPopFrontFn();
   }

   internal class WGPageQueueHelper
   {
      /// <summary>
      /// Keeps the last page handed to native code referenced after PopFront returns.
      /// </summary>
      private IDRSNET.CDocumentOutputPage m_currentCDocumentOutputPage;
      private WGPageQueue m_wgPageQueue;
      private IDRSNET.IPageQueue m_objUserPageQueue;
      /// <summary>
      /// Holding the delegate in a field keeps it from being garbage-collected while the native
      /// queue still holds the function pointer made from it.
      /// </summary>
      private WGPageQueue.PtrPopFrontFn m_ptrPopFrontFn;

      internal WGPageQueueHelper(IDRSNET.IPageQueue argPageQueue)
      {
         m_wgPageQueue = new WGPageQueue();
         // The delegate is stored in the field before Create, so the instance marshaled to native
         // code stays reachable for this helper's lifetime.
         m_ptrPopFrontFn = PopFront;
         m_wgPageQueue.Create(m_ptrPopFrontFn);
         m_objUserPageQueue = argPageQueue;
      }

      ~WGPageQueueHelper()
      {
         Destroy();
      }

      internal void Destroy()
      {
         m_wgPageQueue.Destroy();
      }

      internal IntPtr GetPointer()
      {
         return(m_wgPageQueue.GetPointer());
      }

      internal IntPtr PopFront()
      {
         m_currentCDocumentOutputPage = m_objUserPageQueue.PopFront();

         if (m_currentCDocumentOutputPage == null)
         {
            return IntPtr.Zero;
         }

         return (m_currentCDocumentOutputPage.GetPointer());
      }
   }
}
