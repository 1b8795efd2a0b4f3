/*
 * Wraps a native despeckle callback object behind a pointer inherited from WrapperGlue, plus a
 * flag that records whether this wrapper created it. Create gives the native library a delegate
 * that it can call with a blob's height, width and pixel count. Destroy frees the native object
 * only when Create made it. RemoveBlobTest asks the native object itself for an answer. Every
 * native call reports failure through an idrs_exception passed by reference, and a positive
 * ErrorCode is rethrown as CIDRSException.
 */
using System;
using System.Runtime.InteropServices;

namespace IDRSNET
{
internal class WGAdvancedDespeckleCallback : WrapperGlue
{

/// <summary>
/// The delegate is marshalled as a Cdecl function pointer and the native side keeps only that
/// pointer, so the caller must keep the delegate object reachable for as long as the native object
/// may call it.
/// </summary>
[DllImport("idrsc16.dll", EntryPoint="CAdvancedDespeckleCallback_Create", CallingConvention=CallingConvention.Cdecl)]
private static extern IntPtr CAdvancedDespeckleCallback_Create([MarshalAs(UnmanagedType.FunctionPtr)] PtrRemoveBlobTestFn ptrRemoveBlobTestFn, ref idrs_exception pargException);

[DllImport("idrsc16.dll", EntryPoint="CAdvancedDespeckleCallback_Destroy", CallingConvention=CallingConvention.Cdecl)]
private static extern void CAdvancedDespeckleCallback_Destroy(IntPtr argAdvancedDespeckleCallback, ref idrs_exception pargException);

[DllImport("idrsc16.dll", EntryPoint="IsNullObject", CallingConvention=CallingConvention.Cdecl)]
private static extern int IsNullObject(IntPtr argCObjPtr);
[DllImport("idrsc16.dll", EntryPoint="CAdvancedDespeckleCallback_RemoveBlobTest", CallingConvention=CallingConvention.Cdecl)]
private static extern int CAdvancedDespeckleCallback_RemoveBlobTest(IntPtr argIAdvancedDespeckleCallback, uint uiBlobHeight, uint uiBlobWidth, uint uiBlobPixelsCount, ref idrs_exception pargException);

//Declare prototype of callback function
[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
public delegate int PtrRemoveBlobTestFn(uint uiBlobHeight, uint uiBlobWidth, uint uiBlobPixelsCount);

internal WGAdvancedDespeckleCallback() 
{
SetDllImportResolver(); //Necessary because the class is created by another class, not by a constructor.
}

/// <summary>
/// Adopts an existing native pointer; with isFromCreate left false, Destroy will not free it.
/// </summary>
internal WGAdvancedDespeckleCallback(IntPtr ptr, bool isFromCreate = false) { SetDllImportResolver(); m_classPointer = ptr; m_isClassPointerFromCreate = isFromCreate;}

internal IntPtr GetPointer() { return m_classPointer; }

internal void Create(PtrRemoveBlobTestFn ptrRemoveBlobTestFn)
{
idrs_exception objEx = new idrs_exception();
// init 
m_isClassPointerFromCreate = false;
// The ownership flag is cleared before the call and set only after the error check, so a failed
// create leaves Destroy as a no-op.
m_classPointer = CAdvancedDespeckleCallback_Create(ptrRemoveBlobTestFn, ref objEx);
if (objEx.ErrorCode > 0) throw new CIDRSException(objEx);
m_isClassPointerFromCreate = true;
}

internal void Destroy()
{
// Adopted pointers are never freed here. After a successful destroy the pointer is zeroed, so a
// second call stops at the next check. If the native destroy fails, the pointer is kept and the
// exception propagates.
if (m_isClassPointerFromCreate == false) return;
if (m_classPointer == IntPtr.Zero) { return; }
idrs_exception objEx = new idrs_exception();
CAdvancedDespeckleCallback_Destroy(m_classPointer, ref objEx);
if (objEx.ErrorCode > 0) throw new CIDRSException(objEx);
m_classPointer = IntPtr.Zero;
}

internal bool RemoveBlobTest(uint uiBlobHeight, uint uiBlobWidth, uint uiBlobPixelsCount)
{
idrs_exception objEx = new idrs_exception();
int intCResult = CAdvancedDespeckleCallback_RemoveBlobTest(m_classPointer, uiBlobHeight, uiBlobWidth, uiBlobPixelsCount, ref objEx);
if (objEx.ErrorCode > 0) throw new CIDRSException(objEx);
// Any nonzero native result counts as true.
if (intCResult != 0) return true;
return false;
}
}
}
