/*
 * Wraps one native advanced-binarization object from idrsc16.dll and forwards each setting and
 * each binarization request to it. The object's address is kept in m_classPointer, together with a
 * flag that says whether this instance created it. Every call allocates a fresh idrs_exception,
 * passes it by ref to the native function, and throws CIDRSException when the native side leaves a
 * positive ErrorCode. A pointer must come from Create, the pointer constructor or SetPointer
 * before any instance method is used, and Destroy frees only pointers this instance created. The
 * callback overloads wrap the user's IAdvancedBinarizeCallback in a
 * WGAdvancedBinarizeCallbackHelper, whose native pointer is handed to the call. The two static
 * overloads need only the engine object and no instance.
 */
using System;
using System.Runtime.InteropServices;

namespace IDRSNET
{
/// <summary>
/// Apart from the native pointer and its ownership flag inherited from WrapperGlue, the class keeps
/// no state; the native object holds every binarization setting.
/// </summary>
internal class WGAdvancedBinarize : WrapperGlue
{

/// <summary>
/// The handle comes back as the return value, but failure is reported only through pargException,
/// so the caller must check ErrorCode and not just the returned pointer.
/// </summary>
[DllImport("idrsc16.dll", EntryPoint="CAdvancedBinarize_Create", CallingConvention=CallingConvention.Cdecl)]
private static extern IntPtr CAdvancedBinarize_Create(IntPtr argIDRS, ref idrs_exception pargException);

[DllImport("idrsc16.dll", EntryPoint="CAdvancedBinarize_Destroy", CallingConvention=CallingConvention.Cdecl)]
private static extern void CAdvancedBinarize_Destroy(IntPtr argCAdvancedBinarize, ref idrs_exception pargException);

[DllImport("idrsc16.dll", EntryPoint="IsNullObject", CallingConvention=CallingConvention.Cdecl)]
private static extern int IsNullObject(IntPtr argCObjPtr);
[DllImport("idrsc16.dll", EntryPoint="CAdvancedBinarize_SetThreshold", CallingConvention=CallingConvention.Cdecl)]
private static extern void CAdvancedBinarize_SetThreshold(IntPtr argCAdvancedBinarize, byte ucThreshold, ref idrs_exception pargException);

[DllImport("idrsc16.dll", EntryPoint="CAdvancedBinarize_SetSmoothingLevel", CallingConvention=CallingConvention.Cdecl)]
private static extern void CAdvancedBinarize_SetSmoothingLevel(IntPtr argCAdvancedBinarize, byte ucSmoothingLevel, ref idrs_exception pargException);

[DllImport("idrsc16.dll", EntryPoint="CAdvancedBinarize_SetContrast", CallingConvention=CallingConvention.Cdecl)]
private static extern void CAdvancedBinarize_SetContrast(IntPtr argCAdvancedBinarize, byte ucContrast, ref idrs_exception pargException);

[DllImport("idrsc16.dll", EntryPoint="CAdvancedBinarize_SetBrightness", CallingConvention=CallingConvention.Cdecl)]
private static extern void CAdvancedBinarize_SetBrightness(IntPtr argCAdvancedBinarize, byte ucBrightness, ref idrs_exception pargException);

[DllImport("idrsc16.dll", EntryPoint="CAdvancedBinarize_SetParameters", CallingConvention=CallingConvention.Cdecl)]
private static extern void CAdvancedBinarize_SetParameters(IntPtr argCAdvancedBinarize, byte ucThreshold, byte ucSmoothingLevel, byte ucContrast, byte ucBrightness, ref idrs_exception pargException);

/// <summary>
/// Each out value is one byte that the native side writes; the wrapper passes the first byte of
/// each caller's array.
/// </summary>
[DllImport("idrsc16.dll", EntryPoint="CAdvancedBinarize_GetParameters", CallingConvention=CallingConvention.Cdecl)]
private static extern void CAdvancedBinarize_GetParameters(IntPtr argCAdvancedBinarize, ref byte ucThreshold, ref byte ucSmoothingLevel, ref byte ucContrast, ref byte ucBrightness, ref idrs_exception pargException);

/// <summary>
/// The native function writes its result into the target image and reads from the source image,
/// both passed as raw pointers. The 2 variants take the same arguments plus a raw pointer to a
/// native callback object.
/// </summary>
[DllImport("idrsc16.dll", EntryPoint="CAdvancedBinarize_AdaptiveBinarization", CallingConvention=CallingConvention.Cdecl)]
private static extern void CAdvancedBinarize_AdaptiveBinarization(IntPtr argCAdvancedBinarize, IntPtr argImageTarget, IntPtr argImageSource, ref idrs_exception pargException);

[DllImport("idrsc16.dll", EntryPoint="CAdvancedBinarize_AdaptiveBinarization2", CallingConvention=CallingConvention.Cdecl)]
private static extern void CAdvancedBinarize_AdaptiveBinarization2(IntPtr argCAdvancedBinarize, IntPtr argImageTarget, IntPtr argImageSource, IntPtr argAdvancedBinarizeCallback, ref idrs_exception pargException);

[DllImport("idrsc16.dll", EntryPoint="CAdvancedBinarize_ThresholdBinarization", CallingConvention=CallingConvention.Cdecl)]
private static extern void CAdvancedBinarize_ThresholdBinarization(IntPtr argCAdvancedBinarize, IntPtr argImageTarget, IntPtr argImageSource, ref idrs_exception pargException);

[DllImport("idrsc16.dll", EntryPoint="CAdvancedBinarize_ThresholdBinarization2", CallingConvention=CallingConvention.Cdecl)]
private static extern void CAdvancedBinarize_ThresholdBinarization2(IntPtr argCAdvancedBinarize, IntPtr argImageTarget, IntPtr argImageSource, IntPtr argAdvancedBinarizeCallback, ref idrs_exception pargException);

/// <summary>
/// The 3 variants take the engine pointer where the others take a binarize object, and receive the
/// settings as arguments, so the static wrappers can call them without Create.
/// </summary>
[DllImport("idrsc16.dll", EntryPoint="CAdvancedBinarize_AdaptiveBinarization3", CallingConvention=CallingConvention.Cdecl)]
private static extern void CAdvancedBinarize_AdaptiveBinarization3(IntPtr argIDRS, IntPtr argImageTarget, IntPtr argImageSource, IntPtr argAdvancedBinarizeCallback, byte ucSmoothingLevel, byte ucContrast, byte ucBrightness, ref idrs_exception pargException);

[DllImport("idrsc16.dll", EntryPoint="CAdvancedBinarize_ThresholdBinarization3", CallingConvention=CallingConvention.Cdecl)]
private static extern void CAdvancedBinarize_ThresholdBinarization3(IntPtr argIDRS, IntPtr argImageTarget, IntPtr argImageSource, IntPtr argAdvancedBinarizeCallback, byte ucThreshold, byte ucSmoothingLevel, byte ucContrast, byte ucBrightness, ref idrs_exception pargException);

/// <summary>
/// Native booleans cross as int: zero means false and any other value means true.
/// </summary>
[DllImport("idrsc16.dll", EntryPoint="CAdvancedBinarize_GetUndithering", CallingConvention=CallingConvention.Cdecl)]
private static extern int CAdvancedBinarize_GetUndithering(IntPtr argCAdvancedBinarize, ref idrs_exception pargException);

[DllImport("idrsc16.dll", EntryPoint="CAdvancedBinarize_SetUndithering", CallingConvention=CallingConvention.Cdecl)]
private static extern void CAdvancedBinarize_SetUndithering(IntPtr argCAdvancedBinarize, int bUndithering, ref idrs_exception pargException);

/// <summary>
/// Wraps a pointer obtained elsewhere. With the default isFromCreate of false the pointer is
/// borrowed, so Destroy leaves it to its owner.
/// </summary>
internal WGAdvancedBinarize(IntPtr ptr, bool isFromCreate = false) 
{ 
    // Runs before this instance makes any P/Invoke call.
    SetDllImportResolver();
    m_classPointer = ptr; 
    m_isClassPointerFromCreate = isFromCreate;
}

internal IntPtr Create(CIDRS argIDRS)
{
idrs_exception objEx = new idrs_exception();
// init 
m_isClassPointerFromCreate = false;
// A null engine is sent as IntPtr.Zero, and the native side decides whether that fails.
m_classPointer = CAdvancedBinarize_Create((argIDRS == null)?IntPtr.Zero : argIDRS.GetPointer(), ref objEx);
if (objEx.ErrorCode > 0) throw new CIDRSException(objEx);
// The object counts as owned only once the native call has succeeded. Only then will Destroy
// release it.
m_isClassPointerFromCreate = true;

return m_classPointer;
}

internal WGAdvancedBinarize() 
{
SetDllImportResolver(); //Necessary because the class is created by another class, not by a constructor.
}

internal void Destroy()
{
// A borrowed pointer, from the constructor or SetPointer, is never destroyed here.
if (m_isClassPointerFromCreate == false) return;
if (m_classPointer == IntPtr.Zero) { return; }
idrs_exception objEx = new idrs_exception();
CAdvancedBinarize_Destroy(m_classPointer, ref objEx);
if (objEx.ErrorCode > 0) throw new CIDRSException(objEx);
// The pointer is zeroed so that a second Destroy stops at the zero check instead of freeing the
// object twice. If the native Destroy reports an error, the throw comes first and the pointer is
// kept.
m_classPointer = IntPtr.Zero;
}

internal IntPtr GetPointer()
{
    return m_classPointer;
}
/// <summary>
/// The new pointer is treated as borrowed, so Destroy will not free it. Any pointer held before is
/// replaced without a native Destroy.
/// </summary>
internal void SetPointer(IntPtr ptr)
{ 
    m_classPointer = ptr; 
    m_isClassPointerFromCreate = false;
}
/// <summary>
/// Each setter passes one byte straight through. Nothing is range-checked here, so any value from 0
/// to 255 reaches the native side, which can reject it only through the exception record.
/// </summary>
internal void SetThreshold(byte ucThreshold)
{
idrs_exception objEx = new idrs_exception();
CAdvancedBinarize_SetThreshold(m_classPointer, ucThreshold, ref objEx);
if (objEx.ErrorCode > 0) throw new CIDRSException(objEx);
}

internal void SetSmoothingLevel(byte ucSmoothingLevel)
{
idrs_exception objEx = new idrs_exception();
CAdvancedBinarize_SetSmoothingLevel(m_classPointer, ucSmoothingLevel, ref objEx);
if (objEx.ErrorCode > 0) throw new CIDRSException(objEx);
}

internal void SetContrast(byte ucContrast)
{
idrs_exception objEx = new idrs_exception();
CAdvancedBinarize_SetContrast(m_classPointer, ucContrast, ref objEx);
if (objEx.ErrorCode > 0) throw new CIDRSException(objEx);
}

internal void SetBrightness(byte ucBrightness)
{
idrs_exception objEx = new idrs_exception();
CAdvancedBinarize_SetBrightness(m_classPointer, ucBrightness, ref objEx);
if (objEx.ErrorCode > 0) throw new CIDRSException(objEx);
}

/// <summary>
/// Sends all four settings in one native call, in the same order as the single setters: threshold,
/// smoothing, contrast, brightness.
/// </summary>
internal void SetParameters(byte ucThreshold, byte ucSmoothingLevel, byte ucContrast, byte ucBrightness)
{
idrs_exception objEx = new idrs_exception();
CAdvancedBinarize_SetParameters(m_classPointer, ucThreshold, ucSmoothingLevel, ucContrast, ucBrightness, ref objEx);
if (objEx.ErrorCode > 0) throw new CIDRSException(objEx);
}

/// <summary>
/// Each array must be non-null and hold at least one element. A null array throws
/// NullReferenceException and an empty one IndexOutOfRangeException before any native call.
/// Elements after index 0 are left unchanged.
/// </summary>
internal void GetParameters(ref byte[] ucThreshold, ref byte[] ucSmoothingLevel, ref byte[] ucContrast, ref byte[] ucBrightness)
{
idrs_exception objEx = new idrs_exception();
CAdvancedBinarize_GetParameters(m_classPointer, ref ucThreshold[0], ref ucSmoothingLevel[0], ref ucContrast[0], ref ucBrightness[0], ref objEx);
if (objEx.ErrorCode > 0) throw new CIDRSException(objEx);
}

internal void AdaptiveBinarization(CImage argImageTarget, CImage argImageSource)
{
idrs_exception objEx = new idrs_exception();
// A null image is sent as IntPtr.Zero rather than rejected here.
CAdvancedBinarize_AdaptiveBinarization(m_classPointer, (argImageTarget == null)?IntPtr.Zero : argImageTarget.GetPointer(), (argImageSource == null)?IntPtr.Zero : argImageSource.GetPointer(), ref objEx);
if (objEx.ErrorCode > 0) throw new CIDRSException(objEx);
}

internal void AdaptiveBinarization(CImage argImageTarget, CImage argImageSource, IAdvancedBinarizeCallback argAdvancedBinarizeCallback)
{
// Building the helper creates a native callback object at once, and that object calls back into
// the user's RemovePixel. A null user callback is not checked here.
WGAdvancedBinarizeCallbackHelper wgHelperargAdvancedBinarizeCallback = new WGAdvancedBinarizeCallbackHelper(argAdvancedBinarizeCallback);
idrs_exception objEx = new idrs_exception();
CAdvancedBinarize_AdaptiveBinarization2(m_classPointer, (argImageTarget == null)?IntPtr.Zero : argImageTarget.GetPointer(), (argImageSource == null)?IntPtr.Zero : argImageSource.GetPointer(), (wgHelperargAdvancedBinarizeCallback == null) ? IntPtr.Zero : wgHelperargAdvancedBinarizeCallback.GetPointer(), ref objEx);
if (objEx.ErrorCode > 0) throw new CIDRSException(objEx);
// Keeps the helper reachable until the native call has returned. The native side holds only a raw
// pointer, so without this the garbage collector could finalize the helper during the call and
// destroy the native callback object in use.
GC.KeepAlive(wgHelperargAdvancedBinarizeCallback);
}

internal void ThresholdBinarization(CImage argImageTarget, CImage argImageSource)
{
idrs_exception objEx = new idrs_exception();
CAdvancedBinarize_ThresholdBinarization(m_classPointer, (argImageTarget == null)?IntPtr.Zero : argImageTarget.GetPointer(), (argImageSource == null)?IntPtr.Zero : argImageSource.GetPointer(), ref objEx);
if (objEx.ErrorCode > 0) throw new CIDRSException(objEx);
}

/// <summary>
/// Same steps as the callback overload of AdaptiveBinarization, but it calls the threshold entry
/// point.
/// </summary>
internal void ThresholdBinarization(CImage argImageTarget, CImage argImageSource, IAdvancedBinarizeCallback argAdvancedBinarizeCallback)
{
WGAdvancedBinarizeCallbackHelper wgHelperargAdvancedBinarizeCallback = new WGAdvancedBinarizeCallbackHelper(argAdvancedBinarizeCallback);
idrs_exception objEx = new idrs_exception();
CAdvancedBinarize_ThresholdBinarization2(m_classPointer, (argImageTarget == null)?IntPtr.Zero : argImageTarget.GetPointer(), (argImageSource == null)?IntPtr.Zero : argImageSource.GetPointer(), (wgHelperargAdvancedBinarizeCallback == null) ? IntPtr.Zero : wgHelperargAdvancedBinarizeCallback.GetPointer(), ref objEx);
if (objEx.ErrorCode > 0) throw new CIDRSException(objEx);
GC.KeepAlive(wgHelperargAdvancedBinarizeCallback);
}

internal static void AdaptiveBinarization(CIDRS argIDRS, CImage argImageTarget, CImage argImageSource, IAdvancedBinarizeCallback argAdvancedBinarizeCallback, byte ucSmoothingLevel, byte ucContrast, byte ucBrightness)
{
// Static calls run no constructor, so the resolver is set here before the first P/Invoke.
SetDllImportResolver();
WGAdvancedBinarizeCallbackHelper wgHelperargAdvancedBinarizeCallback = new WGAdvancedBinarizeCallbackHelper(argAdvancedBinarizeCallback);
idrs_exception objEx = new idrs_exception();
CAdvancedBinarize_AdaptiveBinarization3((argIDRS == null)?IntPtr.Zero : argIDRS.GetPointer(), (argImageTarget == null)?IntPtr.Zero : argImageTarget.GetPointer(), (argImageSource == null)?IntPtr.Zero : argImageSource.GetPointer(), (wgHelperargAdvancedBinarizeCallback == null) ? IntPtr.Zero : wgHelperargAdvancedBinarizeCallback.GetPointer(), ucSmoothingLevel, ucContrast, ucBrightness, ref objEx);
if (objEx.ErrorCode > 0) throw new CIDRSException(objEx);
GC.KeepAlive(wgHelperargAdvancedBinarizeCallback);
}

/// <summary>
/// Unlike the adaptive static overload, it also sends ucThreshold, placed before the other three
/// settings in the native argument list.
/// </summary>
internal static void ThresholdBinarization(CIDRS argIDRS, CImage argImageTarget, CImage argImageSource, IAdvancedBinarizeCallback argAdvancedBinarizeCallback, byte ucThreshold, byte ucSmoothingLevel, byte ucContrast, byte ucBrightness)
{
SetDllImportResolver();
WGAdvancedBinarizeCallbackHelper wgHelperargAdvancedBinarizeCallback = new WGAdvancedBinarizeCallbackHelper(argAdvancedBinarizeCallback);
idrs_exception objEx = new idrs_exception();
CAdvancedBinarize_ThresholdBinarization3((argIDRS == null)?IntPtr.Zero : argIDRS.GetPointer(), (argImageTarget == null)?IntPtr.Zero : argImageTarget.GetPointer(), (argImageSource == null)?IntPtr.Zero : argImageSource.GetPointer(), (wgHelperargAdvancedBinarizeCallback == null) ? IntPtr.Zero : wgHelperargAdvancedBinarizeCallback.GetPointer(), ucThreshold, ucSmoothingLevel, ucContrast, ucBrightness, ref objEx);
if (objEx.ErrorCode > 0) throw new CIDRSException(objEx);
GC.KeepAlive(wgHelperargAdvancedBinarizeCallback);
}

internal bool GetUndithering()
{
idrs_exception objEx = new idrs_exception();
int intCResult = CAdvancedBinarize_GetUndithering(m_classPointer, ref objEx);
if (objEx.ErrorCode > 0) throw new CIDRSException(objEx);
// Any nonzero native result maps to true.
if (intCResult != 0) return true;
return false;
}

internal void SetUndithering(bool bUndithering)
{
idrs_exception objEx = new idrs_exception();
// The bool is sent to the native side as 1 or 0.
CAdvancedBinarize_SetUndithering(m_classPointer, (bUndithering == true) ? (1) : (0), ref objEx);
if (objEx.ErrorCode > 0) throw new CIDRSException(objEx);
}
}
}
