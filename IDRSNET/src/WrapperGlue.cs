using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;

namespace IDRSNET
{
    /// <summary>
    /// Base of every glue class: holds the native pointer with its ownership flag, the names under
    /// which the glue imports the engine, and the string helpers that the glue calls.
    /// </summary>
    internal class WrapperGlue
    {
        internal const string s_strDLLName = "idrs";
        protected const string interfaceDLL = "idrsc16.dll";
        // Size of the byte buffers that the native side fills with a string.
        internal const uint WG_BUF_MAX_SIZE = 1024;

        // Every name under which a DllImport of this assembly reaches the engine.
        private static readonly string[] s_arrDllNames = { s_strDLLName, interfaceDLL, "idrsc16" };
        private const string s_strEngineLibrary = "libidrs.so";
        private static readonly object s_objLock = new object();
        private static bool s_bResolverSet;

        protected IntPtr m_classPointer;
        protected bool m_isClassPointerFromCreate;

        /// <summary>
        /// Registers, once, the resolver that maps each import name to the engine library beside
        /// this assembly. Every glue constructor calls it before its first native call.
        /// </summary>
        internal static void SetDllImportResolver()
        {
            lock (s_objLock)
            {
                if (s_bResolverSet) { return; }
                NativeLibrary.SetDllImportResolver(typeof(WrapperGlue).Assembly, ResolveDll);
                s_bResolverSet = true;
            }
        }

        private static IntPtr ResolveDll(string strLibraryName, Assembly argAssembly, DllImportSearchPath? argSearchPath)
        {
            if (Array.IndexOf(s_arrDllNames, strLibraryName) < 0) { return IntPtr.Zero; }
            string strPath = Path.Combine(Path.GetDirectoryName(argAssembly.Location), s_strEngineLibrary);
            return File.Exists(strPath) ? NativeLibrary.Load(strPath) : NativeLibrary.Load(s_strEngineLibrary, argAssembly, argSearchPath);
        }

        /// <summary>
        /// The _W imports hand strings over as UTF-16, which only the Windows engine takes;
        /// elsewhere the _A imports pass them as narrow (UTF-8) strings.
        /// </summary>
        internal static bool IsWideCharacter()
        {
            return RuntimeInformation.IsOSPlatform(OSPlatform.Windows);
        }

        /// <summary>
        /// Reads a narrow string that the engine owns; the pointer is not freed.
        /// </summary>
        internal static string GetStringFromIntPtr(IntPtr ptr)
        {
            return ptr == IntPtr.Zero ? null : Marshal.PtrToStringUTF8(ptr);
        }

        /// <summary>
        /// Reads the zero-terminated string that the engine wrote into a buffer.
        /// </summary>
        internal static string GetStringFromByteBuffer(byte[] buffer)
        {
            int iLength = Array.IndexOf(buffer, (byte)0);
            return Encoding.UTF8.GetString(buffer, 0, iLength < 0 ? buffer.Length : iLength);
        }
    }
}
