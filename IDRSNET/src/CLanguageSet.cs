/*
 * Wraps a WGLanguageSet, a collection of IDRS_LANGUAGE values built from one language or from an
 * array. Adding, removing, indexed reading, searching, cloning and comparison are all forwarded to
 * the wrapper. Index arguments are uint and are passed on unchecked, so any bounds checking
 * happens in the wrapper. Count reports the current size, and Find returns a position through a
 * ref argument. Dispose or the finalizer destroys the wrapper at most once.
 */
using System;

namespace IDRSNET
{
   public class CLanguageSet : IDisposable
   {
      WGLanguageSet m_wgInstance;
      private bool       m_disposedValue;

      internal CLanguageSet(IntPtr ptr, bool isFromCreate = false)
      {
         m_wgInstance = new WGLanguageSet(ptr, isFromCreate);
      }

       /// <summary>
       /// Creates a set that holds a single language.
       /// </summary>
       public CLanguageSet( IDRS_LANGUAGE lLanguage )
      {
      try{
         m_wgInstance   = new WGLanguageSet();
         m_wgInstance.Create(lLanguage);
      }finally{GC.KeepAlive(lLanguage);
      GC.KeepAlive(this);}
      }

      /// <summary>
      /// Creates the set from an array in one Create call.
      /// </summary>
      public CLanguageSet( IDRS_LANGUAGE[] xlLanguages )
      {
      try{
         m_wgInstance   = new WGLanguageSet();
         m_wgInstance.Create(xlLanguages);
      }finally{GC.KeepAlive(xlLanguages);
      GC.KeepAlive(this);}
      }

   /// <summary>
   /// Allocates the wrapper without calling Create, for internal construction only.
   /// </summary>
   internal CLanguageSet()
      {
         m_wgInstance = new WGLanguageSet();
      }

   ~CLanguageSet()
      {
      // Not throwing an exception here because we are in a destructor.
if(!m_disposedValue) {
         m_wgInstance.Destroy();
         m_wgInstance = null;
         m_disposedValue = true;
      }
      }
      
      public virtual void Dispose()
      {
         if(!m_disposedValue) {
            m_wgInstance.Destroy();
            m_wgInstance = null;
            m_disposedValue = true;
         }
         GC.SuppressFinalize(this);
      }

      internal virtual IntPtr GetPointer() {
         return m_wgInstance.GetPointer();
      }

      internal virtual void SetPointer(IntPtr ptr) {
         m_wgInstance.SetPointer(ptr);
      }

      public void Add(IDRS_LANGUAGE lLanguage)
      {
         try{
         m_wgInstance.Add(lLanguage);
      }finally{GC.KeepAlive(lLanguage);
         GC.KeepAlive(this);}
      }

      /// <summary>
      /// Adds every element of the array in a single call to the wrapper.
      /// </summary>
      public void Add(IDRS_LANGUAGE[] xlLanguages)
      {
         try{
         m_wgInstance.Add(xlLanguages);
      }finally{GC.KeepAlive(xlLanguages);
         GC.KeepAlive(this);}
      }

      /// <summary>
      /// Reads a single element. uiIndex is not range-checked here.
      /// </summary>
      public IDRS_LANGUAGE GetAt(uint uiIndex)
      {
         try{
         return m_wgInstance.GetAt(uiIndex);
      }finally{GC.KeepAlive(uiIndex);
         GC.KeepAlive(this);}
      }

      /// <summary>
      /// The caller supplies xElements. Nothing is returned, so the results reach the caller only
      /// through that array.
      /// </summary>
      public void GetAt(uint uiStartIndex, uint uiCount, IDRS_LANGUAGE[] xElements)
      {
         try{
         m_wgInstance.GetAt(uiStartIndex, uiCount, xElements);
      }finally{GC.KeepAlive(uiStartIndex);
      GC.KeepAlive(uiCount);
      GC.KeepAlive(xElements);
      GC.KeepAlive(this);}
      }

      /// <summary>
      /// Removes by position, with no return value. Remove below works by value and reports a bool.
      /// </summary>
      public void RemoveAt(uint uiIndex)
      {
         try{
         m_wgInstance.RemoveAt(uiIndex);
      }finally{GC.KeepAlive(uiIndex);
         GC.KeepAlive(this);}
      }

      /// <summary>
      /// Returns the wrapper's bool result, unlike RemoveAt, which returns nothing.
      /// </summary>
      public bool Remove(IDRS_LANGUAGE lLanguage)
      {
         try{
         return m_wgInstance.Remove(lLanguage);
      }finally{GC.KeepAlive(lLanguage);
         GC.KeepAlive(this);}
      }

      public void RemoveAll()
      {
         try{
         m_wgInstance.RemoveAll();
      }finally{GC.KeepAlive(this);}
      }

      /// <summary>
      /// uiIndex is passed by ref, so the position comes back through the caller's variable
      /// alongside the bool result.
      /// </summary>
      public bool Find(IDRS_LANGUAGE lLanguage, ref uint uiIndex)
      {
         try{
         return m_wgInstance.Find(lLanguage, ref uiIndex);
      }finally{GC.KeepAlive(lLanguage);
      GC.KeepAlive(uiIndex);
      GC.KeepAlive(this);}
      }

      public bool IsInSet(IDRS_LANGUAGE lLanguage)
      {
         try{
         return m_wgInstance.IsInSet(lLanguage);
      }finally{GC.KeepAlive(lLanguage);
         GC.KeepAlive(this);}
      }

      /// <summary>
      /// Returns a separate CLanguageSet, an IDisposable of its own that the caller receives.
      /// </summary>
      public CLanguageSet Clone()
      {
         try{
         return m_wgInstance.Clone();
      }finally{GC.KeepAlive(this);}
      }

      /// <summary>
      /// The comparison is done by the wrapper, and argLanguageSet is kept alive until it returns.
      /// </summary>
      public bool IsEqual(CLanguageSet argLanguageSet)
      {
         try{
         return m_wgInstance.IsEqual(argLanguageSet);
      }finally{GC.KeepAlive(argLanguageSet);
         GC.KeepAlive(this);}
      }

      /// <summary>
      /// Read-only. It changes only through Add and the Remove methods.
      /// </summary>
      public uint Count {
         get {
            try{
            return m_wgInstance.GetCount();
               }finally{GC.KeepAlive(this);}
         }
      }
   }
}
