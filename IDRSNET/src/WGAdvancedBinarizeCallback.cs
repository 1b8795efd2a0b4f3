/*
 * Wraps a native callback object for binarization that, once created, calls a managed delegate
 * through a cdecl function pointer. Create hands the delegate to the native side and records that
 * this instance owns the result, and Destroy frees only owned objects. RemovePixel calls the
 * native object's own RemovePixel and turns its int result into a bool.
 */
using System;
using System.Runtime.InteropServices;

namespace IDRSNET
{
internal class WGAdvancedBinarizeCallback : WrapperGlue
{

[DllImport("idrsc16.dll", EntryPoint="CAdvancedBinarizeCallback_Create", CallingConvention=CallingConvention.Cdecl)]
private static extern IntPtr CAdvancedBinarizeCallback_Create([MarshalAs(UnmanagedType.FunctionPtr)] PtrRemovePixelFn ptrRemovePixelFn, ref idrs_exception pargException);

[DllImport("idrsc16.dll", EntryPoint="CAdvancedBinarizeCallback_Destroy", CallingConvention=CallingConvention.Cdecl)]
private static extern void CAdvancedBinarizeCallback_Destroy(IntPtr argAdvancedBinarizeCallback, ref idrs_exception pargException);

[DllImport("idrsc16.dll", EntryPoint="IsNullObject", CallingConvention=CallingConvention.Cdecl)]
private static extern int IsNullObject(IntPtr argCObjPtr);
[DllImport("idrsc16.dll", EntryPoint="CAdvancedBinarizeCallback_RemovePixel", CallingConvention=CallingConvention.Cdecl)]
private static extern int CAdvancedBinarizeCallback_RemovePixel(IntPtr argIAdvancedBinarizeCallback, byte ucRed, byte ucGreen, byte ucBlue, ref idrs_exception pargException);

//Declare prototype of callback function
[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
public delegate int PtrRemovePixelFn(byte ucRed, byte ucGreen, byte ucBlue);

internal WGAdvancedBinarizeCallback() 
{
SetDllImportResolver(); //Necessary because the class is created by another class, not by a constructor.
}

/// <summary>
/// Wraps an existing native callback pointer. The default isFromCreate of false leaves it to its
/// owner.
/// </summary>
internal WGAdvancedBinarizeCallback(IntPtr ptr, bool isFromCreate = false) { SetDllImportResolver(); m_classPointer = ptr; m_isClassPointerFromCreate = isFromCreate;}

internal IntPtr GetPointer() { return m_classPointer; }

internal void Create(PtrRemovePixelFn ptrRemovePixelFn)
{
idrs_exception objEx = new idrs_exception();
// init 
m_isClassPointerFromCreate = false;
// The marshaler turns the delegate into a cdecl function pointer that the native object keeps.
m_classPointer = CAdvancedBinarizeCallback_Create(ptrRemovePixelFn, ref objEx);
if (objEx.ErrorCode > 0) throw new CIDRSException(objEx);
m_isClassPointerFromCreate = true;
}

internal void Destroy()
{
if (m_isClassPointerFromCreate == false) return;
if (m_classPointer == IntPtr.Zero) { return; }
idrs_exception objEx = new idrs_exception();
CAdvancedBinarizeCallback_Destroy(m_classPointer, ref objEx);
if (objEx.ErrorCode > 0) throw new CIDRSException(objEx);
m_classPointer = IntPtr.Zero;
}

internal bool RemovePixel(byte ucRed, byte ucGreen, byte ucBlue)
{
idrs_exception objEx = new idrs_exception();
// Calls through the native object, so if that object was built by Create, this reaches the
// delegate that was passed to Create.
int intCResult = CAdvancedBinarizeCallback_RemovePixel(m_classPointer, ucRed, ucGreen, ucBlue, ref objEx);
if (objEx.ErrorCode > 0) throw new CIDRSException(objEx);
if (intCResult != 0) return true;
return false;
}
}
}
