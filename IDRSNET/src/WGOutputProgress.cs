using System;
using System.Runtime.InteropServices;

namespace IDRSNET
{
    /// <summary>
    /// IDRS output progress.
    /// </summary>
    internal class WGOutputProgress : WrapperGlue
    {
        /// <summary>
        /// Callback function to retrieve the IOutputProgress.BeginPageProcess().
        /// </summary>
        /// <param name="uiPageIndex">Current page index.</param>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void PtrBeginPageProcessFn(UInt32 uiPageIndex);
        /// <summary>
        /// Callback function to retrieve the IOutputProgress.GetAbortFlag().
        /// </summary>
        /// <returns>Must return 1 or 0.</returns>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int PtrGetAbortFlagFn();

        #region Extern functions accessed via PInvoke layer.

        /// <summary>
        /// Same library and Cdecl convention as the other glue classes.
        /// </summary>
        private const string m_strDllName = "idrsc16.dll";

        #region Create/destroy.
        /// <summary>
        /// The delegates are marshalled as raw function pointers and are not kept alive by the
        /// marshaller. The caller must hold them for as long as native code may call back.
        /// </summary>
        [DllImport(m_strDllName, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr COutputProgress_Create([MarshalAs(UnmanagedType.FunctionPtr)] PtrBeginPageProcessFn ptrBeginPageProcessFn,
                                                            [MarshalAs(UnmanagedType.FunctionPtr)] PtrGetAbortFlagFn ptrGetAbortFlagFn,
                                                            ref idrs_exception pargException);
        [DllImport(m_strDllName, CallingConvention = CallingConvention.Cdecl)]
        private static extern void COutputProgress_Destroy(IntPtr argOutputProgress, ref idrs_exception pargException);
        #endregion

        #region IsNullObject
        [DllImport(m_strDllName, CallingConvention = CallingConvention.Cdecl)]
        private static extern int IsNullObject(IntPtr argCObjPtr);
        #endregion

        #region Special functions.
        [DllImport(m_strDllName, CallingConvention = CallingConvention.Cdecl)]
        private static extern void COutputProgress_BeginPageProcess(IntPtr argIOutputProgress, UInt32 uiPageIndex, ref idrs_exception pargException);
        [DllImport(m_strDllName, CallingConvention = CallingConvention.Cdecl)]
        private static extern int COutputProgress_GetAbortFlag(IntPtr argIOutputProgress, ref idrs_exception pargException);
        #endregion

        #endregion

        #region Constructor. 
        /// <summary>
        /// Initializes an instance of  the WGOutputProgress class.
        /// </summary>
        internal WGOutputProgress()
        {
            SetDllImportResolver();
        }

        /// <summary>
        /// Initializes an instance of  the WGOutputProgress class.
        /// </summary>
        /// <param name="ptr">Output progress</param>
        /// <param name="isFromCreate">Indicate if the class pointer is from create.</param>
        internal WGOutputProgress(IntPtr ptr, bool isFromCreate = false)
        {
            SetDllImportResolver();

            m_classPointer = ptr;
            m_isClassPointerFromCreate = isFromCreate;
        }
        #endregion

        #region Create/Destroy
        /// <summary>
        /// Returns nothing. The new native pointer is read through GetPointer.
        /// </summary>
        internal void Create(PtrBeginPageProcessFn ptrBeginPageProcessFn, PtrGetAbortFlagFn ptrGetAbortFlagFn)
        {
            idrs_exception objIDRSException;
            objIDRSException = new idrs_exception();

            // Not owned until the native create succeeds, so a failed create is never released by
            // Destroy.
            m_isClassPointerFromCreate = false;
            m_classPointer = COutputProgress_Create(ptrBeginPageProcessFn, ptrGetAbortFlagFn, ref objIDRSException);
            if (objIDRSException.ErrorCode > 0)
            {
                throw new CIDRSException(objIDRSException);
            }
            m_isClassPointerFromCreate = true;
        }

        /// <summary>
        /// Releases only an owned, non-zero pointer and clears it, so repeated calls do nothing.
        /// </summary>
        internal void Destroy()
        {
            if (m_isClassPointerFromCreate == false ||
                m_classPointer == System.IntPtr.Zero)
            {
                return;
            }

            idrs_exception objIDRSException;
            objIDRSException = new idrs_exception();

            COutputProgress_Destroy(m_classPointer, ref objIDRSException);
            if (objIDRSException.ErrorCode > 0)
            {
                throw new CIDRSException(objIDRSException);
            }

            m_classPointer = System.IntPtr.Zero;
        }

        internal IntPtr GetPointer() { return m_classPointer; }
        #endregion

        #region Special functions

        internal void BeginPageProcess(UInt32 uiPageIndex)
        {
            idrs_exception objIDRSException;
            objIDRSException = new idrs_exception();

            COutputProgress_BeginPageProcess(m_classPointer, uiPageIndex, ref objIDRSException);
            if (objIDRSException.ErrorCode > 0)
            {
                throw new CIDRSException(objIDRSException);
            }
        }

        internal bool GetAbortFlag()
        {
            idrs_exception objIDRSException;
            objIDRSException = new idrs_exception();

            int ret = COutputProgress_GetAbortFlag(m_classPointer, ref objIDRSException);
            if (objIDRSException.ErrorCode > 0)
            {
                throw new CIDRSException(objIDRSException);
            }

            // Any nonzero native value means abort, not only 1.
            if (ret != 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion
    }

    /// <summary>
    /// The wrapper of the WGOutputProgress is used to gets notified about 
    /// changes in the output progress.
    /// </summary>
    internal class WGOutputProgressHelper
    {
        private WGOutputProgress m_wgOutputProgress;
        private IOutputProgress m_objUserOutputProgress;

        /// <summary>
        /// Held in fields so the garbage collector keeps both delegates alive while the native
        /// object holds their function pointers. Letting them go would leave native callbacks
        /// pointing at collected delegates.
        /// </summary>
        private WGOutputProgress.PtrBeginPageProcessFn m_ptrBeginPageProcessFn;
        private WGOutputProgress.PtrGetAbortFlagFn m_ptrGetAbortFlagFn;

        /// <summary>
        /// Initializes an instance of  the WGOutputProgressHelper class.
        /// </summary>
        /// <param name="argOutputProgress">Output progress</param>
        internal WGOutputProgressHelper(IOutputProgress argOutputProgress)
        {
            m_wgOutputProgress = new WGOutputProgress();

            m_ptrBeginPageProcessFn = new WGOutputProgress.PtrBeginPageProcessFn(BeginPageProcess);
            m_ptrGetAbortFlagFn = new WGOutputProgress.PtrGetAbortFlagFn(GetAbortFlag);

            // If a callback runs before the user object is assigned below, the null checks make it
            // a no-op that reports no abort.
            m_wgOutputProgress.Create(m_ptrBeginPageProcessFn, m_ptrGetAbortFlagFn);

            m_objUserOutputProgress = argOutputProgress;
        }

        /// <summary>
        /// Destroy is not paired with SuppressFinalize, so this also runs after an explicit
        /// Destroy. The release happens once because WGOutputProgress.Destroy clears its pointer.
        /// </summary>
        ~WGOutputProgressHelper()
        {
            Destroy();
        }

        internal void Destroy()
        {
            m_wgOutputProgress.Destroy();
        }

        internal IntPtr GetPointer()
        {
            return m_wgOutputProgress.GetPointer();
        }

        /// <summary>
        /// Invoked from native code. With no user object, the notification is dropped.
        /// </summary>
        internal void BeginPageProcess(UInt32 uiPageIndex)
        {
            if (m_objUserOutputProgress != null)
            {
                m_objUserOutputProgress.BeginPageProcess(uiPageIndex);
            }
        }

        /// <summary>
        /// Converts to 1 or 0 as the callback contract requires. A null user object always means no
        /// abort.
        /// </summary>
        internal int GetAbortFlag()
        {
            if (m_objUserOutputProgress == null || m_objUserOutputProgress.GetAbortFlag() == false)
            {
                return 0;
            }
            else
            {
                return 1;
            }
        }
    }

    /// <summary>
    /// The wrapper of the WGOutputProgress is used to gets notified about 
    /// changes in the output progress. 
    /// 
    /// This class is created in case if a user implements the IOutputProgress interface
    /// directly and doesn't pass as a parameter of the WGOutputProgressHelper. Share it over multiple
    /// macro tasks  to retrieve progress command calls. 
    /// </summary>
    internal class WGOutputProgressImplement : IOutputProgress, System.IDisposable
    {
        /// <summary>
        /// Ownership of the wrapped native object follows isFromCreate. For a borrowed pointer,
        /// Dispose and the finalizer release nothing.
        /// </summary>
        private WGOutputProgress m_wgInstance;
        private bool m_disposedValue;


        /// <summary>
        /// Initializes an instance of  the WGOutputProgressImplement class.
        /// </summary>
        /// <param name="ptr">Output progress</param>
        /// <param name="isFromCreate">Indicate if the class pointer is from create.</param>
        public WGOutputProgressImplement(IntPtr ptr, bool isFromCreate = false)
        {
            m_wgInstance = new WGOutputProgress(ptr, isFromCreate);
        }

        /// <summary>
        /// Same guarded release as Dispose, for instances that were never disposed.
        /// </summary>
        ~WGOutputProgressImplement()
        {
            if (!m_disposedValue)
            {
                m_wgInstance.Destroy();
                m_wgInstance = null;

                m_disposedValue = true;
            }
        }

        /// <summary>
        /// Releases the wrapped output progress.
        /// </summary>
        public void Dispose()
        {
            // Runs the release once. Afterwards m_wgInstance is null, so BeginPageProcess and
            // GetAbortFlag throw NullReferenceException.
            if (!m_disposedValue)
            {
                m_wgInstance.Destroy();
                m_wgInstance = null;

                m_disposedValue = true;
            }
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Virtual so a derived class can replace the forwarding to the native object.
        /// </summary>
        public virtual void BeginPageProcess(UInt32 uiPageIndex)
        {
            m_wgInstance.BeginPageProcess(uiPageIndex);
        }

        public virtual bool GetAbortFlag()
        {
            return m_wgInstance.GetAbortFlag();
        }
    }
}
