/*
 * Binds a managed scoring callback to a native advanced-decision object in idrsc16.dll.
 * WGAdvancedDecision holds the native pointer, creates the object with a Cdecl callback, forwards
 * ComputeScore to it and frees it. WGAdvancedDecisionHelper builds that callback over a user
 * CAdvancedDecision, so native calls to the callback reach that object's ComputeScore. Each native
 * call takes a fresh idrs_exception by reference, and a positive ErrorCode afterwards becomes a
 * CIDRSException. Only a pointer obtained through Create is ever released by Destroy.
 */
using System.Runtime.InteropServices;
using IDRSNET;

namespace IDRSNET
{
    // Responsibility: Wrapper Glue for CAdvancedDecision class
    internal class WGAdvancedDecision : WrapperGlue
    {
        /// <summary>
        /// Cdecl must match how the native library invokes the callback; the four arguments mirror
        /// those ComputeScore forwards, and the uint result goes back to native code as the score.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate uint PtrComputeScoreFn(
                                        uint uiOcrEngineTotalScore,
                                        byte ucOcrScore,
                                        byte ucLexiconScore,
                                        byte ucTypographicScore);
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern System.IntPtr CAdvancedDecision_Create(
                                        // Callback
                                        [MarshalAs(UnmanagedType.FunctionPtr)]
                                        PtrComputeScoreFn ptrComputeScoreFn,
                                        ref idrs_exception pargException);
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern void CAdvancedDecision_Destroy(
                                            System.IntPtr argAdvancedDecision,
                                            ref idrs_exception pargException);
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern System.UInt32 CAdvancedDecision_ComputeScore(
                                            System.IntPtr argCAdvancedDecision,
                                            System.UInt32 uiOcrEngineTotalScore,
                                            System.Byte ucOcrScore,
                                            System.Byte ucLexiconScore,
                                            System.Byte ucTypographicScore,
                                            ref idrs_exception pargException);

        internal WGAdvancedDecision()
        {
            // Called in every constructor, so it runs before the first native call made through
            // this instance.
            SetDllImportResolver();
        }

        internal WGAdvancedDecision(System.IntPtr ptr, bool isFromCreate = false)
        {
            SetDllImportResolver();
            m_classPointer = ptr;
            // isFromCreate decides ownership: only when it is true will Destroy release the native
            // object.
            m_isClassPointerFromCreate = isFromCreate;
        }

        internal void Create(PtrComputeScoreFn ptrComputeScoreFn)
        {
            idrs_exception exception = new idrs_exception();
            // Cleared before the call so that, if creation reports an error and throws, Destroy
            // treats the pointer as not owned and skips it.
            m_isClassPointerFromCreate = false;
            m_classPointer = CAdvancedDecision_Create(ptrComputeScoreFn, ref exception);
            if (exception.ErrorCode > 0)
            {
                throw new CIDRSException(exception);
            }
            // Set only after an error-free return, marking the pointer as one this instance must
            // free.
            m_isClassPointerFromCreate = true;
        }

        internal void Destroy()
        {
            // Leaves wrapped or already freed pointers alone; because a successful free zeroes the
            // pointer, a second Destroy returns here.
            if (m_isClassPointerFromCreate == false || m_classPointer == System.IntPtr.Zero)
            {
                return;
            }

            idrs_exception exception = new idrs_exception();

            CAdvancedDecision_Destroy(m_classPointer, ref exception);

            if (exception.ErrorCode > 0)
            {
                throw new CIDRSException(exception);
            }

            // Zeroed only after a successful native destroy; if an error throws first, the pointer
            // and ownership flag stay as they were.
            m_classPointer = System.IntPtr.Zero;
        }

        /// <summary>
        /// Needs a live pointer from Create, SetPointer or the constructor; the native result is
        /// returned unchanged once no error is reported.
        /// </summary>
        internal System.UInt32 ComputeScore(System.UInt32 uiOcrEngineTotalScore, System.Byte ucOcrScore, System.Byte ucLexiconScore,
          System.Byte ucTypographicScore)
        {
            idrs_exception exception = new idrs_exception();

            System.UInt32 res =
                CAdvancedDecision_ComputeScore(m_classPointer, uiOcrEngineTotalScore, ucOcrScore, ucLexiconScore, ucTypographicScore, ref exception);

            if (exception.ErrorCode > 0)
            {
                throw new CIDRSException(exception);
            }

            return res;
        }

        internal System.IntPtr GetPointer() { return m_classPointer; }

        internal void SetPointer(System.IntPtr ptr)
        {
            m_classPointer = ptr;
            // A pointer set from outside is never owned, so Destroy will not release it.
            m_isClassPointerFromCreate = false;
        }
    };

    // Responsibility: Helper Wrapper Glue for CAdvancedDecision class
    internal class WGAdvancedDecisionHelper
    {
        /// <summary>
        /// Creates the native object at once, so GetPointer returns a usable native handle as soon
        /// as the helper exists.
        /// </summary>
        internal WGAdvancedDecisionHelper(CAdvancedDecision argAdvancedDecision)
        {
            m_wgAdvancedDecision = new WGAdvancedDecision();
            m_objUserAdvancedDecision = argAdvancedDecision;

            // Kept in a field so the delegate stays referenced while native code holds its
            // function pointer; if the garbage collector reclaimed it, native code would call into
            // freed memory.
            m_ptrComputeScoreFn = new WGAdvancedDecision.PtrComputeScoreFn(ComputeScore);

            m_wgAdvancedDecision.Create(m_ptrComputeScoreFn);
        }

        ~WGAdvancedDecisionHelper()
        {
            // If Destroy was already called explicitly, the wrapper's zeroed pointer makes this
            // call a no-op.
            Destroy();
        }

        internal void Destroy()
        {
            m_wgAdvancedDecision.Destroy();
        }

        internal System.IntPtr GetPointer()
        {
            return m_wgAdvancedDecision.GetPointer();
        }

        internal System.UInt32 ComputeScore(System.UInt32 uiOcrEngineTotalScore, System.Byte ucOcrScore, System.Byte ucLexiconScore,
          System.Byte ucTypographicScore)
        {
            // Target of the native callback: passes the four values unchanged to the user's object
            // and returns its score to native code.
            return m_objUserAdvancedDecision.ComputeScore(uiOcrEngineTotalScore, ucOcrScore, ucLexiconScore, ucTypographicScore);
        }

        WGAdvancedDecision                   m_wgAdvancedDecision;
        CAdvancedDecision                    m_objUserAdvancedDecision;
        WGAdvancedDecision.PtrComputeScoreFn m_ptrComputeScoreFn;
    };
}
