using System;

namespace IDRSNET
{
    /// <summary>
    /// Hands a caller's IBaseImagePlugin to native code as a native image plugin, and keeps the
    /// caller's object with it.
    /// </summary>
    internal class WGBaseImagePluginHelper
    {
        private WGBaseImagePlugin m_wgBaseImagePlugin;
        private IBaseImagePlugin m_objUserBaseImagePlugin;

        internal WGBaseImagePluginHelper(IBaseImagePlugin argImagePlugin)
        {
            m_wgBaseImagePlugin = new WGBaseImagePlugin();
            m_wgBaseImagePlugin.Create();
            m_objUserBaseImagePlugin = argImagePlugin;
        }

        ~WGBaseImagePluginHelper()
        {
            Destroy();
        }

        internal void Destroy()
        {
            m_wgBaseImagePlugin.Destroy();
        }

        internal IntPtr GetPointer()
        {
            return m_wgBaseImagePlugin.GetPointer();
        }
    }
}
