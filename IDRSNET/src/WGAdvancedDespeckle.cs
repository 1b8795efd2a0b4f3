/*
 * Wraps a native despeckle object from idrsc16.dll with the same ownership and error pattern as
 * the binarize wrapper. The native pointer is kept together with a flag for whether this instance
 * created it. Every call passes a fresh idrs_exception and throws CIDRSException on a positive
 * ErrorCode. Despeckle works on either a CImage or a CPage, and takes either a maximum speckle
 * size or a callback object, together with a dilate value. For a callback, a
 * WGAdvancedDespeckleCallbackHelper is built and its native pointer is passed in.
 * SetRemoveWhitePixels changes a setting held by the native object.
 */
using System;
using System.Runtime.InteropServices;

namespace IDRSNET
{
internal class WGAdvancedDespeckle : WrapperGlue
{

[DllImport("idrsc16.dll", EntryPoint="CAdvancedDespeckle_Create", CallingConvention=CallingConvention.Cdecl)]
private static extern IntPtr CAdvancedDespeckle_Create(IntPtr argIDRS, ref idrs_exception pargException);

[DllImport("idrsc16.dll", EntryPoint="CAdvancedDespeckle_Destroy", CallingConvention=CallingConvention.Cdecl)]
private static extern void CAdvancedDespeckle_Destroy(IntPtr argCAdvancedDespeckle, ref idrs_exception pargException);

[DllImport("idrsc16.dll", EntryPoint="IsNullObject", CallingConvention=CallingConvention.Cdecl)]
private static extern int IsNullObject(IntPtr argCObjPtr);
/// <summary>
/// The image and page overloads use separate entry points because the native side expects a
/// different object type for each.
/// </summary>
[DllImport("idrsc16.dll", EntryPoint="CAdvancedDespeckle_Despeckle", CallingConvention=CallingConvention.Cdecl)]
private static extern void CAdvancedDespeckle_Despeckle(IntPtr argCAdvancedDespeckle, IntPtr argImage, uint uiSpeckleMaxSize, uint uiDilate, ref idrs_exception pargException);

[DllImport("idrsc16.dll", EntryPoint="CAdvancedDespeckle_Despeckle3", CallingConvention=CallingConvention.Cdecl)]
private static extern void CAdvancedDespeckle_Despeckle3(IntPtr argCAdvancedDespeckle, IntPtr argPage, uint uiSpeckleMaxSize, uint uiDilate, ref idrs_exception pargException);

/// <summary>
/// The callback variants take a callback pointer where the plain ones take uiSpeckleMaxSize.
/// </summary>
[DllImport("idrsc16.dll", EntryPoint="CAdvancedDespeckle_Despeckle5", CallingConvention=CallingConvention.Cdecl)]
private static extern void CAdvancedDespeckle_Despeckle5(IntPtr argCAdvancedDespeckle, IntPtr argImage, IntPtr argAdvancedDespeckleCallback, uint uiDilate, ref idrs_exception pargException);

[DllImport("idrsc16.dll", EntryPoint="CAdvancedDespeckle_Despeckle7", CallingConvention=CallingConvention.Cdecl)]
private static extern void CAdvancedDespeckle_Despeckle7(IntPtr argCAdvancedDespeckle, IntPtr argPage, IntPtr argAdvancedDespeckleCallback, uint uiDilate, ref idrs_exception pargException);

[DllImport("idrsc16.dll", EntryPoint="CAdvancedDespeckle_SetRemoveWhitePixels", CallingConvention=CallingConvention.Cdecl)]
private static extern void CAdvancedDespeckle_SetRemoveWhitePixels(IntPtr argCAdvancedDespeckle, int bRemoveWhitePixels, ref idrs_exception pargException);

/// <summary>
/// With the default isFromCreate of false the pointer is borrowed, and Destroy will not free it.
/// </summary>
internal WGAdvancedDespeckle(IntPtr ptr, bool isFromCreate = false) 
{ 
    SetDllImportResolver();
    m_classPointer = ptr; 
    m_isClassPointerFromCreate = isFromCreate;
}

internal IntPtr Create(CIDRS argIDRS)
{
idrs_exception objEx = new idrs_exception();
// init 
m_isClassPointerFromCreate = false;
m_classPointer = CAdvancedDespeckle_Create((argIDRS == null)?IntPtr.Zero : argIDRS.GetPointer(), ref objEx);
if (objEx.ErrorCode > 0) throw new CIDRSException(objEx);
// Ownership is recorded only after the native call succeeded.
m_isClassPointerFromCreate = true;

return m_classPointer;
}

internal WGAdvancedDespeckle() 
{
SetDllImportResolver(); //Necessary because the class is created by another class, not by a constructor.
}

internal void Destroy()
{
// A borrowed pointer is left to its owner.
if (m_isClassPointerFromCreate == false) return;
if (m_classPointer == IntPtr.Zero) { return; }
idrs_exception objEx = new idrs_exception();
CAdvancedDespeckle_Destroy(m_classPointer, ref objEx);
if (objEx.ErrorCode > 0) throw new CIDRSException(objEx);
// Zeroing stops a repeated Destroy from freeing the object again. If the native call reports an
// error, the pointer stays set.
m_classPointer = IntPtr.Zero;
}

internal IntPtr GetPointer()
{
    return m_classPointer;
}
/// <summary>
/// The new pointer counts as borrowed, and any pointer held before is replaced without being
/// destroyed.
/// </summary>
internal void SetPointer(IntPtr ptr)
{ 
    m_classPointer = ptr; 
    m_isClassPointerFromCreate = false;
}
internal void Despeckle(CImage argImage, uint uiSpeckleMaxSize, uint uiDilate)
{
idrs_exception objEx = new idrs_exception();
// Null images go out as IntPtr.Zero. The two uint values are passed unchecked.
CAdvancedDespeckle_Despeckle(m_classPointer, (argImage == null)?IntPtr.Zero : argImage.GetPointer(), uiSpeckleMaxSize, uiDilate, ref objEx);
if (objEx.ErrorCode > 0) throw new CIDRSException(objEx);
}

internal void Despeckle(CPage argPage, uint uiSpeckleMaxSize, uint uiDilate)
{
idrs_exception objEx = new idrs_exception();
CAdvancedDespeckle_Despeckle3(m_classPointer, (argPage == null)?IntPtr.Zero : argPage.GetPointer(), uiSpeckleMaxSize, uiDilate, ref objEx);
if (objEx.ErrorCode > 0) throw new CIDRSException(objEx);
}

internal void Despeckle(CImage argImage, IAdvancedDespeckleCallback argAdvancedDespeckleCallback, uint uiDilate)
{
// The helper is built before the call so its native callback object exists when the native
// despeckle starts. A null user callback is not checked here.
WGAdvancedDespeckleCallbackHelper wgHelperargAdvancedDespeckleCallback = new WGAdvancedDespeckleCallbackHelper(argAdvancedDespeckleCallback);
idrs_exception objEx = new idrs_exception();
CAdvancedDespeckle_Despeckle5(m_classPointer, (argImage == null)?IntPtr.Zero : argImage.GetPointer(), (wgHelperargAdvancedDespeckleCallback == null) ? IntPtr.Zero : wgHelperargAdvancedDespeckleCallback.GetPointer(), uiDilate, ref objEx);
if (objEx.ErrorCode > 0) throw new CIDRSException(objEx);
// Keeps the helper reachable until the native call returns. The native side holds only the
// helper's raw pointer, which the garbage collector cannot see.
GC.KeepAlive(wgHelperargAdvancedDespeckleCallback);
}

internal void Despeckle(CPage argPage, IAdvancedDespeckleCallback argAdvancedDespeckleCallback, uint uiDilate)
{
WGAdvancedDespeckleCallbackHelper wgHelperargAdvancedDespeckleCallback = new WGAdvancedDespeckleCallbackHelper(argAdvancedDespeckleCallback);
idrs_exception objEx = new idrs_exception();
CAdvancedDespeckle_Despeckle7(m_classPointer, (argPage == null)?IntPtr.Zero : argPage.GetPointer(), (wgHelperargAdvancedDespeckleCallback == null) ? IntPtr.Zero : wgHelperargAdvancedDespeckleCallback.GetPointer(), uiDilate, ref objEx);
if (objEx.ErrorCode > 0) throw new CIDRSException(objEx);
// Same as the image overload, but through the page entry point.
GC.KeepAlive(wgHelperargAdvancedDespeckleCallback);
}

internal void SetRemoveWhitePixels(bool bRemoveWhitePixels)
{
idrs_exception objEx = new idrs_exception();
// The bool is sent as 1 or 0, the int form the native side expects.
CAdvancedDespeckle_SetRemoveWhitePixels(m_classPointer, (bRemoveWhitePixels == true) ? (1) : (0), ref objEx);
if (objEx.ErrorCode > 0) throw new CIDRSException(objEx);
}
}
}
