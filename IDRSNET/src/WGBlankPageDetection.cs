/*
 * Wraps a native blank page detection object. Create builds one from an engine pointer, the
 * setters and getters read and write its detection mode and sensitivity, and the two IsBlank
 * overloads test an image or a page. State lives in the inherited class pointer and ownership
 * flag, which are set by Create, SetPointer or the pointer constructor and checked by Destroy
 * before freeing. Every native call fills an idrs_exception by reference, and an ErrorCode above
 * zero is rethrown as CIDRSException before any result is used.
 */
using System;
using System.Runtime.InteropServices;

namespace IDRSNET
{
    internal class WGBlankPageDetection : WrapperGlue
    {
        /// <summary>
        /// With no EntryPoint given, the method name itself is the exported symbol that is looked
        /// up, so renaming these externs changes what gets bound.
        /// </summary>
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr CBlankPageDetection_Create(IntPtr argIDRS, ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CBlankPageDetection_Destroy(IntPtr argCBlankPageDetection, ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int IsNullObject(IntPtr argCObjPtr);

        /// <summary>
        /// The enum crosses by value as its underlying integer, so its member values must line up
        /// with the native ones.
        /// </summary>
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CBlankPageDetection_SetDetectionMode(IntPtr argCBlankPageDetection,
                   BlankPageDetectionMode evBlankPageDetectionMode, ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern BlankPageDetectionMode CBlankPageDetection_GetDetectionMode(IntPtr argCBlankPageDetection, ref idrs_exception pargException);


        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CBlankPageDetection_SetDetectionSensitivity(IntPtr argCBlankPageDetection,
                   BlankPageDetectionSensitivity evBlankPageDetectionSensitivity, ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern BlankPageDetectionSensitivity CBlankPageDetection_GetDetectionSensitivity(IntPtr argCBlankPageDetection, ref idrs_exception pargException);

        /// <summary>
        /// IsBlank and IsBlank2 are separate exports, one for an image and one for a page; the
        /// managed overloads below choose between them by argument type.
        /// </summary>
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int CBlankPageDetection_IsBlank(IntPtr argCBlankPageDetection, IntPtr argImage, ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int CBlankPageDetection_IsBlank2(IntPtr argCBlankPageDetection, IntPtr argPage, ref idrs_exception pargException);


        /// <summary>
        /// Adopts an existing native pointer; unless isFromCreate is true, Destroy leaves it alone.
        /// </summary>
        internal WGBlankPageDetection(IntPtr ptr, bool isFromCreate = false)
        {
            SetDllImportResolver();
            m_classPointer = ptr;
            m_isClassPointerFromCreate = isFromCreate;
        }

        internal IntPtr Create(IDRSNET.CIDRS argIDRS)
        {
            idrs_exception ex = new idrs_exception();
            // The flag stays false until the error check passes, so a failed create never marks
            // whatever pointer came back as owned.
            m_isClassPointerFromCreate = false;
            // A null engine is passed as IntPtr.Zero rather than rejected here.
            m_classPointer = CBlankPageDetection_Create(argIDRS == null ? IntPtr.Zero : argIDRS.GetPointer(), ref ex);
            if (ex.ErrorCode > 0)
            {
                throw new CIDRSException(ex);
            }
            m_isClassPointerFromCreate = true;

            return m_classPointer;
        }

        internal WGBlankPageDetection()
        {
            SetDllImportResolver();
        }

        internal void Destroy()
        {
            // Only objects made by Create are freed. If the native destroy reports an error, the
            // pointer is kept and the exception propagates. On success the pointer is zeroed, so
            // repeated calls return early.
            if ((m_isClassPointerFromCreate == false) || (m_classPointer == IntPtr.Zero)) return;
            idrs_exception ex = new idrs_exception();
            CBlankPageDetection_Destroy(m_classPointer, ref ex);
            if (ex.ErrorCode > 0)
            {
                throw new CIDRSException(ex);
            }
            m_classPointer = IntPtr.Zero;
        }

        internal IntPtr GetPointer()
        {
            return m_classPointer;
        }

        /// <summary>
        /// The new pointer is treated as borrowed, so Destroy will free neither it nor any object
        /// that Create made earlier.
        /// </summary>
        internal void SetPointer(IntPtr ptr)
        {
            m_classPointer = ptr;
            m_isClassPointerFromCreate = false;
        }

        internal void SetDetectionMode(
                   BlankPageDetectionMode evBlankPageDetectionMode)
        {
            idrs_exception ex = new idrs_exception();
            CBlankPageDetection_SetDetectionMode(m_classPointer, evBlankPageDetectionMode, ref ex);
            if (ex.ErrorCode > 0)
            {
                throw new CIDRSException(ex);
            }
        }

        internal BlankPageDetectionMode GetDetectionMode()
        {
            idrs_exception ex = new idrs_exception();
            BlankPageDetectionMode Result = CBlankPageDetection_GetDetectionMode(m_classPointer, ref ex);
            if (ex.ErrorCode > 0)
            {
                throw new CIDRSException(ex);
            }
            return Result;
        }

        internal void SetDetectionSensitivity(
                   BlankPageDetectionSensitivity evBlankPageDetectionSensitivity)
        {
            idrs_exception ex = new idrs_exception();
            CBlankPageDetection_SetDetectionSensitivity(m_classPointer, evBlankPageDetectionSensitivity, ref ex);
            if (ex.ErrorCode > 0)
            {
                throw new CIDRSException(ex);
            }
        }

        internal BlankPageDetectionSensitivity GetDetectionSensitivity()
        {
            idrs_exception ex = new idrs_exception();
            BlankPageDetectionSensitivity Result = CBlankPageDetection_GetDetectionSensitivity(m_classPointer, ref ex);
            if (ex.ErrorCode > 0)
            {
                throw new CIDRSException(ex);
            }
            return Result;
        }

        internal Boolean IsBlank(
                   IDRSNET.CImage argImage)
        {
            idrs_exception ex = new idrs_exception();
            // A null image goes to native code as IntPtr.Zero, and the int result maps to true
            // when it is nonzero and to false when it is zero.
            int Result = CBlankPageDetection_IsBlank(m_classPointer, argImage == null ? IntPtr.Zero : argImage.GetPointer(), ref ex);
            if (ex.ErrorCode > 0)
            {
                throw new CIDRSException(ex);
            }

            if (Result != 0)
                return true;
            return false;
        }

        internal Boolean IsBlank(
                   IDRSNET.CPage argPage)
        {
            idrs_exception ex = new idrs_exception();
            // Follows the image overload but calls CBlankPageDetection_IsBlank2 with a page
            // pointer.
            int Result = CBlankPageDetection_IsBlank2(m_classPointer, argPage == null ? IntPtr.Zero : argPage.GetPointer(), ref ex);
            if (ex.ErrorCode > 0)
            {
                throw new CIDRSException(ex);
            }

            if (Result != 0)
                return true;
            return false;
        }

    };
}
