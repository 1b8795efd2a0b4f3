/*
 * Lets managed code create and drive a native interpolation object that is made for a CIDRS
 * instance and holds an interpolation mode. Interpolate hands native code the target and source
 * image pointers and the target resolution. Each call fills an idrs_exception and turns an
 * ErrorCode above zero into a CIDRSException. Create makes this wrapper the owner, while the
 * pointer constructor and SetPointer only borrow, and Destroy frees only an owned object.
 */
using System;
using System.Runtime.InteropServices;

namespace IDRSNET
{
    /// <summary>
    /// Wrapper glue class for image interpolation.
    /// </summary>
    internal class WGInterpolation : WrapperGlue
    {
        #region Extern functions accessed via PInvoke layer.

        private const string m_strDllName = "idrsc16.dll";

        #region Create/destroy.
        /// <summary>
        /// Native creation needs the engine's pointer along with the starting mode. Create gets
        /// that pointer from the CIDRS argument.
        /// </summary>
        [DllImport(m_strDllName, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr CInterpolation_Create(IntPtr argIDRS, IDRS_INTERPOLATION_MODE imInterpolationMode, ref idrs_exception pargException);

        [DllImport(m_strDllName, CallingConvention = CallingConvention.Cdecl)]
        private static extern void CInterpolation_Destroy(IntPtr argCInterpolation, ref idrs_exception pargException);
        #endregion

        #region IsNullObject
        [DllImport(m_strDllName, CallingConvention = CallingConvention.Cdecl)]
        private static extern int IsNullObject(IntPtr argCObjPtr);
        #endregion

        #region Get/set
        [DllImport(m_strDllName, CallingConvention = CallingConvention.Cdecl)]
        private static extern void CInterpolation_SetInterpolationMode(IntPtr argCInterpolation, IDRS_INTERPOLATION_MODE uiInterpolationMode, ref idrs_exception pargException);

        [DllImport(m_strDllName, CallingConvention = CallingConvention.Cdecl)]
        private static extern IDRS_INTERPOLATION_MODE CInterpolation_GetInterpolationMode(IntPtr argCInterpolation, ref idrs_exception pargException);
        #endregion

        #region Special functions.
        [DllImport(m_strDllName, CallingConvention = CallingConvention.Cdecl)]
        private static extern void CInterpolation_Interpolate(IntPtr argCInterpolation, IntPtr argImageTarget, UInt32 uiTargetResolution, IntPtr argImageSource, ref idrs_exception pargException);
        #endregion

        #endregion

        #region Constructor. 
        /// <summary>
        /// isFromCreate defaults to false, so a pointer wrapped here is not freed by Destroy unless
        /// true is passed.
        /// </summary>
        internal WGInterpolation(IntPtr ptr, bool isFromCreate = false)
        {
            SetDllImportResolver();

            m_classPointer = ptr;
            m_isClassPointerFromCreate = isFromCreate;
        }
        #endregion

        #region Create/destroy
        internal IntPtr Create(CIDRS argIDRS, IDRS_INTERPOLATION_MODE imInterpolationMode)
        {
            idrs_exception objIDRSException;
            objIDRSException = new idrs_exception();

            // Ownership is cleared before the call, so a failed create leaves Destroy with nothing
            // to free.
            m_isClassPointerFromCreate = false;
            // A null CIDRS is sent as IntPtr.Zero rather than rejected here. Whether zero is
            // accepted is up to the native create, which reports any refusal through the exception
            // structure.
            m_classPointer = CInterpolation_Create(argIDRS == null ? System.IntPtr.Zero : argIDRS.GetPointer(), imInterpolationMode, ref objIDRSException);
            if (objIDRSException.ErrorCode > 0)
            {
                throw new CIDRSException(objIDRSException);
            }

            m_isClassPointerFromCreate = true;
            return m_classPointer;
        }

        internal WGInterpolation()
        {
            SetDllImportResolver();
        }

        internal void Destroy()
        {
            // Returns early for a borrowed pointer or a zero pointer, so a repeated Destroy does
            // no native work.
            if (m_isClassPointerFromCreate == false ||
                m_classPointer == System.IntPtr.Zero)
            {
                return;
            }

            idrs_exception objIDRSException;
            objIDRSException = new idrs_exception();

            CInterpolation_Destroy(m_classPointer, ref objIDRSException);
            if (objIDRSException.ErrorCode > 0)
            {
                throw new CIDRSException(objIDRSException);
            }

            // This line is reached only on success. After a native error the pointer and ownership
            // stay as they were, so Destroy can be retried.
            m_classPointer = System.IntPtr.Zero;
        }
        #endregion

        #region System functions
        internal IntPtr GetPointer()
        {
            return m_classPointer;
        }

        internal void SetPointer(IntPtr ptr)
        {
            // The adopted pointer is treated as borrowed and is never freed by Destroy.
            m_classPointer = ptr;
            m_isClassPointerFromCreate = false;
        }
        #endregion

        #region Special functions
        /// <summary>
        /// The mode is passed as the enum itself, with no managed-side validation.
        /// </summary>
        internal void SetInterpolationMode(IDRS_INTERPOLATION_MODE uiInterpolationMode)
        {
            idrs_exception objIDRSException;
            objIDRSException = new idrs_exception();

            CInterpolation_SetInterpolationMode(m_classPointer, uiInterpolationMode, ref objIDRSException);
            if (objIDRSException.ErrorCode > 0)
            {
                throw new CIDRSException(objIDRSException);
            }
        }

        internal IDRS_INTERPOLATION_MODE GetInterpolationMode()
        {
            idrs_exception objIDRSException;
            objIDRSException = new idrs_exception();

            IDRS_INTERPOLATION_MODE enumRetVal = CInterpolation_GetInterpolationMode(m_classPointer, ref objIDRSException);
            if (objIDRSException.ErrorCode > 0)
            {
                throw new CIDRSException(objIDRSException);
            }

            return enumRetVal;
        }

        internal void Interpolate(CImage argImageTarget, UInt32 uiTargetResolution, CImage argImageSource)
        {
            idrs_exception objIDRSException;
            objIDRSException = new idrs_exception();

            // A null CImage becomes a zero pointer instead of a managed error. The argument order
            // is target, resolution, source, and because both images have the same type, swapping
            // them would still compile.
            CInterpolation_Interpolate(m_classPointer, argImageTarget == null ? System.IntPtr.Zero : argImageTarget.GetPointer(), uiTargetResolution, argImageSource == null ? System.IntPtr.Zero : argImageSource.GetPointer(), ref objIDRSException);
            if (objIDRSException.ErrorCode > 0)
            {
                throw new CIDRSException(objIDRSException);
            }
        }
        #endregion
    }
}
