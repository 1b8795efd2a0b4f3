/*
 * Connects a user IAdvancedBinarizeCallback to native code. The constructor builds a native
 * callback object whose function pointer is this helper's RemovePixel, and the finalizer destroys
 * that object.
 */
using System;

namespace IDRSNET
{
internal class WGAdvancedBinarizeCallbackHelper
{
WGAdvancedBinarizeCallback m_wgAdvancedBinarizeCallback;

IAdvancedBinarizeCallback m_objUserAdvancedBinarizeCallback; 
/// <summary>
/// The delegate is kept in a field so it stays alive as long as the helper, which the native
/// function pointer needs.
/// </summary>
WGAdvancedBinarizeCallback.PtrRemovePixelFn m_ptrRemovePixelFn;

internal WGAdvancedBinarizeCallbackHelper(IAdvancedBinarizeCallback argAdvancedBinarizeCallback)
{ 
    m_wgAdvancedBinarizeCallback = new WGAdvancedBinarizeCallback();
    m_ptrRemovePixelFn = RemovePixel;
    m_wgAdvancedBinarizeCallback.Create(m_ptrRemovePixelFn); 
    m_objUserAdvancedBinarizeCallback = argAdvancedBinarizeCallback;
}

~WGAdvancedBinarizeCallbackHelper ()
{
    Destroy();
}

internal void Destroy()
{
    m_wgAdvancedBinarizeCallback.Destroy(); 
}
internal IntPtr GetPointer()
{
    return m_wgAdvancedBinarizeCallback.GetPointer();
}
internal int RemovePixel(byte ucRed, byte ucGreen, byte ucBlue)
{ 
    // Maps the user's bool to 1 or 0.
    if (m_objUserAdvancedBinarizeCallback.RemovePixel(ucRed, ucGreen, ucBlue) == false) { return 0; } else { return 1; }
}

}
}
