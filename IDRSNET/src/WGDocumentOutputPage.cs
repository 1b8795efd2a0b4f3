/*
 * Wraps a native document output page object from idrsc16.dll, keeping its handle and a flag
 * saying whether this wrapper owns it. A page is built from an existing CPage, from an XML file
 * path plus an image file path, or from an XML file path plus a CImage. Each native call reports
 * failure through an idrs_exception, which is rethrown as a CIDRSException. Destroy releases a
 * handle only if a successful Create produced it; handles passed to the constructor or to
 * SetPointer are borrowed and left alone.
 */
using System;
using System.Runtime.InteropServices;

/// <summary>
/// IDRS .NET Framework
/// </summary>
namespace IDRSNET
{
  internal class WGDocumentOutputPage : WrapperGlue
  {
    [DllImport("idrsc16.dll", EntryPoint="CDocumentOutputPage_Create", CallingConvention=CallingConvention.Cdecl)]
    static extern IntPtr CDocumentOutputPage_Create(IntPtr argPage, ref idrs_exception pargException);

    /// <summary>
    /// Create2 and Create3 are each imported twice under one entry point: once marshalling strings
    /// as ANSI (LPStr) and once as UTF-16 (LPWStr). The Create overloads choose between them at run
    /// time through IsWideCharacter().
    /// </summary>
    [DllImport("idrsc16.dll", EntryPoint="CDocumentOutputPage_Create2", CallingConvention=CallingConvention.Cdecl)]
    static extern IntPtr CDocumentOutputPage_Create2_A([MarshalAs(UnmanagedType.LPStr)] string strXmlFilePath, [MarshalAs(UnmanagedType.LPStr)] string strImageFilePage, ref idrs_exception pargException);

    [DllImport("idrsc16.dll", EntryPoint="CDocumentOutputPage_Create2", CallingConvention=CallingConvention.Cdecl)]
    static extern IntPtr CDocumentOutputPage_Create2_W([MarshalAs(UnmanagedType.LPWStr)] string strXmlFilePath, [MarshalAs(UnmanagedType.LPWStr)] string strImageFilePage, ref idrs_exception pargException);

    [DllImport("idrsc16.dll", EntryPoint="CDocumentOutputPage_Create3", CallingConvention=CallingConvention.Cdecl)]
    static extern IntPtr CDocumentOutputPage_Create3_A([MarshalAs(UnmanagedType.LPStr)] string strXmlFilePath, IntPtr argImage, ref idrs_exception pargException);

    [DllImport("idrsc16.dll", EntryPoint="CDocumentOutputPage_Create3", CallingConvention=CallingConvention.Cdecl)]
    static extern IntPtr CDocumentOutputPage_Create3_W([MarshalAs(UnmanagedType.LPWStr)] string strXmlFilePath, IntPtr argImage, ref idrs_exception pargException);

    [DllImport("idrsc16.dll", EntryPoint="CDocumentOutputPage_Destroy", CallingConvention=CallingConvention.Cdecl)]
    static extern void CDocumentOutputPage_Destroy(IntPtr argCDocumentOutputPage, ref idrs_exception pargException);

    /// <summary>
    /// Wraps an existing handle. isFromCreate defaults to false, so Destroy leaves the native
    /// object alone unless the caller states that this wrapper owns it.
    /// </summary>
    internal WGDocumentOutputPage(IntPtr ptr, bool isFromCreate = false)
    {
      WrapperGlue.SetDllImportResolver();
      m_classPointer = ptr;
      m_isClassPointerFromCreate = isFromCreate;
    }
    
    internal IntPtr Create(CPage argPage)
    {
      idrs_exception exc = new idrs_exception();
      // Ownership is cleared before the native call. If the call fails and the method throws,
      // Destroy will then not try to release whatever handle the failed call left in
      // m_classPointer.
      m_isClassPointerFromCreate = false;
      m_classPointer = CDocumentOutputPage_Create(argPage.GetPointer(), ref exc);
      // Only a positive ErrorCode counts as failure. Zero keeps the returned handle and marks it
      // owned.
      if(exc.ErrorCode > 0)
      {
        throw new CIDRSException(exc);
      }
      m_isClassPointerFromCreate = true;
      return m_classPointer;
    }
    
    internal IntPtr Create(string strXmlFilePath, string strImageFilePage)
    {
      idrs_exception exc = new idrs_exception();
      m_isClassPointerFromCreate = false;
      if(IsWideCharacter())
      {
      m_classPointer = CDocumentOutputPage_Create2_W(strXmlFilePath, strImageFilePage, ref exc);
      }
      else
      {
      m_classPointer = CDocumentOutputPage_Create2_A(strXmlFilePath, strImageFilePage, ref exc);
      }
      if(exc.ErrorCode > 0)
      {
        throw new CIDRSException(exc);
      }
      m_isClassPointerFromCreate = true;
      return m_classPointer;
    }
    
    internal IntPtr Create(string strXmlFilePath, CImage argImage)
    {
      idrs_exception exc = new idrs_exception();
      m_isClassPointerFromCreate = false;
      if(IsWideCharacter())
      {
      m_classPointer = CDocumentOutputPage_Create3_W(strXmlFilePath, argImage.GetPointer(), ref exc);
      }
      else
      {
      m_classPointer = CDocumentOutputPage_Create3_A(strXmlFilePath, argImage.GetPointer(), ref exc);
      }
      if(exc.ErrorCode > 0)
      {
        throw new CIDRSException(exc);
      }
      m_isClassPointerFromCreate = true;
      return m_classPointer;
    }
    
    internal WGDocumentOutputPage()
    {
      WrapperGlue.SetDllImportResolver();
    }
    
    internal void Destroy()
    {
      // A second call does nothing, because the handle is zeroed after a successful release. If
      // the native release reports an error, the method throws before zeroing, so the handle and
      // its ownership stay set.
      if(m_isClassPointerFromCreate && m_classPointer != IntPtr.Zero)
      {
        idrs_exception exc = new idrs_exception();
        CDocumentOutputPage_Destroy(m_classPointer, ref exc);
        if(exc.ErrorCode > 0)
        {
          throw new CIDRSException(exc);
        }
        m_classPointer = IntPtr.Zero;
      }
    }

    internal IntPtr GetPointer()
    {
      return m_classPointer;
    }
    
    /// <summary>
    /// Replaces the handle without releasing the previous one, and marks the new handle as
    /// borrowed.
    /// </summary>
    internal void SetPointer(IntPtr ptr)
    {
      m_classPointer = ptr;
      m_isClassPointerFromCreate = false;
    }
  }
}
