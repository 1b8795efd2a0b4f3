/*
 * Exposes a native OCR advanced-parameter object through paired setters and getters. Each is a
 * P/Invoke call on m_classPointer that throws CIDRSException when the native idrs_exception comes
 * back with a positive ErrorCode. Boolean options cross the boundary as int, with 1 or 0 going in
 * and any nonzero value read as true coming out. The fine pitch travels as UInt32 and the
 * segmentation filter as the IDRS_SEGMENTATION_FILTER enum. The native object is owned only after
 * Create, or when a constructor is given isFromCreate true, and Destroy frees it only then. Clone
 * and IsEqual work on whole parameter sets.
 */
using System;
using System.Runtime.InteropServices;

namespace IDRSNET
{
    internal class WGOcrContextAdvancedParameters : WrapperGlue
    {
        /* Create a new instance of the class and get the reference back
         */

        [DllImport(interfaceDLL, CallingConvention = CallingConvention.Cdecl)]
        static extern System.IntPtr COcrContextAdvancedParameters_Create(ref idrs_exception pargException);

        // constructor needed for interface
        internal WGOcrContextAdvancedParameters(IntPtr ptr, bool isFromCreate = false)
        {
            WrapperGlue.SetDllImportResolver();
            this.m_classPointer = ptr;
            // With the default isFromCreate of false the pointer is treated as borrowed, and
            // Destroy will leave it in place.
            this.m_isClassPointerFromCreate = isFromCreate;
        }

        internal IntPtr Create()
        {
            idrs_exception exception = new idrs_exception();

            // If the native call throws, the flag set here stays false. Destroy then skips
            // whatever pointer was stored, since ownership is only granted below after a clean
            // result.
            m_isClassPointerFromCreate = false; // reset the flag to signal that if the object has been created with Create method
            m_classPointer = COcrContextAdvancedParameters_Create(ref exception);

            // Only a positive ErrorCode is treated as failure; zero or negative codes let the call
            // count as a success.
            if (exception.ErrorCode > 0)
            {
                throw new CIDRSException(exception);
            }

            // Ownership is recorded last, so it becomes true only for a pointer that passed the
            // error check.
            m_isClassPointerFromCreate = true;
            return m_classPointer;
        }


        /* WGOcrContextAdvancedParameters constructor for when the base class is inherited
         * but not constructed properly by the user
         */
        internal WGOcrContextAdvancedParameters()
        {
            WrapperGlue.SetDllImportResolver();
        }

        /* Destroy the instance
	     */

        [DllImport(interfaceDLL, CallingConvention = CallingConvention.Cdecl)]
        static extern void COcrContextAdvancedParameters_Destroy(IntPtr argCOcrContextAdvancedParameters, ref idrs_exception pargException);

        internal void Destroy()
        {
            // Returning early for borrowed or zeroed pointers means a second Destroy, or a Destroy
            // on an adopted pointer, does nothing.
            if (!m_isClassPointerFromCreate || m_classPointer == System.IntPtr.Zero)
                return;

            idrs_exception exception = new idrs_exception();

            COcrContextAdvancedParameters_Destroy(m_classPointer, ref exception);

            // A native error is thrown before the pointer is zeroed, so the object keeps its owned
            // pointer and a later Destroy can try again.
            if (exception.ErrorCode > 0)
            {
                throw new CIDRSException(exception);
            }

            // Zeroing the pointer is what makes the early-return check above stop repeat frees.
            m_classPointer = System.IntPtr.Zero;
        }

        /* Access the pointer.
         */
        internal IntPtr GetPointer()
        {
            return m_classPointer;
        }

        /// <summary>
        /// The previous pointer is replaced without calling Destroy. The cleared flag keeps Destroy
        /// from freeing the newly adopted pointer.
        /// </summary>
        internal void SetPointer(IntPtr ptr)
        {
            m_classPointer = ptr;
            m_isClassPointerFromCreate = false;
        }
        /* Methods
        **/
        [DllImport(interfaceDLL, CallingConvention = CallingConvention.Cdecl)]
        static extern void COcrContextAdvancedParameters_SetSeparateCharacters(IntPtr argCOcrContextAdvancedParameters,
                                     int bSeparateCharacters,
                                     ref idrs_exception pargException);
        /// <summary>
        /// The bool is marshalled as an int, 1 for true and 0 for false, because the native entry
        /// point takes an int flag. The same mapping is used by every boolean setter in this class.
        /// </summary>
        internal void SetSeparateCharacters(bool bSeparateCharacters)
        {
            idrs_exception exception = new idrs_exception();

            COcrContextAdvancedParameters_SetSeparateCharacters(m_classPointer, (bSeparateCharacters) ? 1 : 0, ref exception);

            if (exception.ErrorCode > 0)
            {
                throw new CIDRSException(exception);
            }
        }

        [DllImport(interfaceDLL, CallingConvention = CallingConvention.Cdecl)]
        static extern void COcrContextAdvancedParameters_SetEnableCleanupRectangles(IntPtr argCOcrContextAdvancedParameters,
                                     int bEnableBlobCleanupRectangles,
                                     ref idrs_exception pargException);
        /// <summary>
        /// Same int mapping as the other boolean setters: true is sent as 1, false as 0. The change
        /// is visible through GetEnableCleanupRectangles.
        /// </summary>
        internal void SetEnableCleanupRectangles(bool bEnableBlobCleanupRectangles)
        {
            idrs_exception exception = new idrs_exception();

            COcrContextAdvancedParameters_SetEnableCleanupRectangles(m_classPointer, (bEnableBlobCleanupRectangles) ? 1 : 0, ref exception);

            if (exception.ErrorCode > 0)
            {
                throw new CIDRSException(exception);
            }
        }

        [DllImport(interfaceDLL, CallingConvention = CallingConvention.Cdecl)]
        static extern void COcrContextAdvancedParameters_SetReadAlternativeSolutions(IntPtr argCOcrContextAdvancedParameters,
                                     int bReadAlternativeSolutions,
                                     ref idrs_exception pargException);
        /// <summary>
        /// The value sent here is what GetReadAlternativeSolutions later reads back through the
        /// native object, subject to the nonzero-means-true rule.
        /// </summary>
        internal void SetReadAlternativeSolutions(bool bReadAlternativeSolutions)
        {
            idrs_exception exception = new idrs_exception();

            COcrContextAdvancedParameters_SetReadAlternativeSolutions(m_classPointer, (bReadAlternativeSolutions) ? 1 : 0, ref exception);

            if (exception.ErrorCode > 0)
            {
                throw new CIDRSException(exception);
            }
        }

        [DllImport(interfaceDLL, CallingConvention = CallingConvention.Cdecl)]
        static extern void COcrContextAdvancedParameters_SetFormatKeepDotLeaders(IntPtr argCOcrContextAdvancedParameters,
                                     int bFormatKeepDotLeaders,
                                     ref idrs_exception pargException);
        /// <summary>
        /// Sends 1 or 0; GetFormatKeepDotLeaders returns true for any nonzero value the native side
        /// reports.
        /// </summary>
        internal void SetFormatKeepDotLeaders(bool bFormatKeepDotLeaders)
        {
            idrs_exception exception = new idrs_exception();

            COcrContextAdvancedParameters_SetFormatKeepDotLeaders(m_classPointer, (bFormatKeepDotLeaders) ? 1 : 0, ref exception);

            if (exception.ErrorCode > 0)
            {
                throw new CIDRSException(exception);
            }
        }

        [DllImport(interfaceDLL, CallingConvention = CallingConvention.Cdecl)]
        static extern void COcrContextAdvancedParameters_SetFinePitch(IntPtr argCOcrContextAdvancedParameters,
                                     UInt32 uiFinePitch,
                                     ref idrs_exception pargException);
        /// <summary>
        /// uiFinePitch is passed as an unsigned 32-bit value with no range check on the managed
        /// side. Any limit on its value is left to the native call, which reports problems through
        /// the exception record.
        /// </summary>
        internal void SetFinePitch(UInt32 uiFinePitch)
        {
            idrs_exception exception = new idrs_exception();

            COcrContextAdvancedParameters_SetFinePitch(m_classPointer, uiFinePitch, ref exception);

            if (exception.ErrorCode > 0)
            {
                throw new CIDRSException(exception);
            }
        }

        [DllImport(interfaceDLL, CallingConvention = CallingConvention.Cdecl)]
        static extern void COcrContextAdvancedParameters_SetSegmentationFilter(IntPtr argCOcrContextAdvancedParameters,
                                     IDRS_SEGMENTATION_FILTER argSegmentationFilter,
                                     ref idrs_exception pargException);
        /// <summary>
        /// The enum is passed by value in its underlying integer form. A value outside the declared
        /// members is not filtered here and reaches the native call as is.
        /// </summary>
        internal void SetSegmentationFilter(IDRS_SEGMENTATION_FILTER argSegmentationFilter)
        {
            idrs_exception exception = new idrs_exception();

            COcrContextAdvancedParameters_SetSegmentationFilter(m_classPointer, argSegmentationFilter, ref exception);

            if (exception.ErrorCode > 0)
            {
                throw new CIDRSException(exception);
            }
        }

        [DllImport(interfaceDLL, CallingConvention = CallingConvention.Cdecl)]
        static extern void COcrContextAdvancedParameters_SetFavorTextOverLayout(IntPtr argCOcrContextAdvancedParameters,
                                     int bFavorText,
                                     ref idrs_exception pargException);
        /// <summary>
        /// Paired with IsFavorTextOverLayout rather than a Get method. It uses the same 1 or 0
        /// encoding as the other boolean setters.
        /// </summary>
        internal void SetFavorTextOverLayout(bool bFavorText)
        {
            idrs_exception exception = new idrs_exception();

            COcrContextAdvancedParameters_SetFavorTextOverLayout(m_classPointer, (bFavorText) ? 1 : 0, ref exception);

            if (exception.ErrorCode > 0)
            {
                throw new CIDRSException(exception);
            }
        }

        [DllImport(interfaceDLL, CallingConvention = CallingConvention.Cdecl)]
        static extern int COcrContextAdvancedParameters_GetSeparateCharacters(IntPtr argCOcrContextAdvancedParameters,
                                           ref idrs_exception pargException);
        /// <summary>
        /// The native call returns an int flag. It is converted to bool only after the error check,
        /// so a failed call never yields a value.
        /// </summary>
        internal bool GetSeparateCharacters()
        {
            idrs_exception exception = new idrs_exception();

            int returnVal = COcrContextAdvancedParameters_GetSeparateCharacters(m_classPointer, ref exception);

            if (exception.ErrorCode > 0)
            {
                throw new CIDRSException(exception);
            }
            // Any nonzero result counts as true; for example a native 1 or 2 both give true, and
            // only 0 gives false.
            return (returnVal != 0);
        }

        [DllImport(interfaceDLL, CallingConvention = CallingConvention.Cdecl)]
        static extern int COcrContextAdvancedParameters_GetEnableCleanupRectangles(IntPtr argCOcrContextAdvancedParameters,
                                           ref idrs_exception pargException);
        /// <summary>
        /// Follows the same pattern as GetSeparateCharacters: check ErrorCode first, then map the
        /// int result to bool by comparing with zero.
        /// </summary>
        internal bool GetEnableCleanupRectangles()
        {
            idrs_exception exception = new idrs_exception();

            int returnVal = COcrContextAdvancedParameters_GetEnableCleanupRectangles(m_classPointer, ref exception);

            if (exception.ErrorCode > 0)
            {
                throw new CIDRSException(exception);
            }
            return (returnVal != 0);
        }

        [DllImport(interfaceDLL, CallingConvention = CallingConvention.Cdecl)]
        static extern int COcrContextAdvancedParameters_GetReadAlternativeSolutions(IntPtr argCOcrContextAdvancedParameters,
                                           ref idrs_exception pargException);
        /// <summary>
        /// Reads the flag set by SetReadAlternativeSolutions. A nonzero native result becomes true.
        /// </summary>
        internal bool GetReadAlternativeSolutions()
        {
            idrs_exception exception = new idrs_exception();

            int returnVal = COcrContextAdvancedParameters_GetReadAlternativeSolutions(m_classPointer, ref exception);

            if (exception.ErrorCode > 0)
            {
                throw new CIDRSException(exception);
            }
            return (returnVal != 0);
        }

        [DllImport(interfaceDLL, CallingConvention = CallingConvention.Cdecl)]
        static extern int COcrContextAdvancedParameters_GetFormatKeepDotLeaders(IntPtr argCOcrContextAdvancedParameters,
                                           ref idrs_exception pargException);
        /// <summary>
        /// Reads the flag set by SetFormatKeepDotLeaders. The conversion happens after the
        /// exception check.
        /// </summary>
        internal bool GetFormatKeepDotLeaders()
        {
            idrs_exception exception = new idrs_exception();

            int returnVal = COcrContextAdvancedParameters_GetFormatKeepDotLeaders(m_classPointer, ref exception);

            if (exception.ErrorCode > 0)
            {
                throw new CIDRSException(exception);
            }
            return (returnVal != 0);
        }

        [DllImport(interfaceDLL, CallingConvention = CallingConvention.Cdecl)]
        static extern UInt32 COcrContextAdvancedParameters_GetFinePitch(IntPtr argCOcrContextAdvancedParameters,
                                          ref idrs_exception pargException);
        /// <summary>
        /// Returns the UInt32 exactly as the native call reports it, with no conversion. It is the
        /// counterpart of SetFinePitch.
        /// </summary>
        internal UInt32 GetFinePitch()
        {
            idrs_exception exception = new idrs_exception();

            UInt32 uiFinePitch = COcrContextAdvancedParameters_GetFinePitch(m_classPointer, ref exception);

            if (exception.ErrorCode > 0)
            {
                throw new CIDRSException(exception);
            }
            return uiFinePitch;
        }

        [DllImport(interfaceDLL, CallingConvention = CallingConvention.Cdecl)]
        static extern IDRS_SEGMENTATION_FILTER COcrContextAdvancedParameters_GetSegmentationFilter(IntPtr argCOcrContextAdvancedParameters,
                                                             ref idrs_exception pargException);
        /// <summary>
        /// The enum comes back in whatever integer form the native side returns. It is handed to
        /// the caller only when ErrorCode is not positive.
        /// </summary>
        internal IDRS_SEGMENTATION_FILTER GetSegmentationFilter()
        {
            idrs_exception exception = new idrs_exception();

            IDRS_SEGMENTATION_FILTER segmentationFilter = COcrContextAdvancedParameters_GetSegmentationFilter(m_classPointer, ref exception);

            if (exception.ErrorCode > 0)
            {
                throw new CIDRSException(exception);
            }
            return segmentationFilter;
        }

        [DllImport(interfaceDLL, CallingConvention = CallingConvention.Cdecl)]
        static extern int COcrContextAdvancedParameters_IsFavorTextOverLayout(IntPtr argCOcrContextAdvancedParameters,
                                           ref idrs_exception pargException);
        /// <summary>
        /// Counterpart of SetFavorTextOverLayout. The native int is read as true when nonzero.
        /// </summary>
        internal bool IsFavorTextOverLayout()
        {
            idrs_exception exception = new idrs_exception();

            int returnVal = COcrContextAdvancedParameters_IsFavorTextOverLayout(m_classPointer, ref exception);

            if (exception.ErrorCode > 0)
            {
                throw new CIDRSException(exception);
            }
            return (returnVal != 0);
        }

        [DllImport(interfaceDLL, CallingConvention = CallingConvention.Cdecl)]
        static extern int COcrContextAdvancedParameters_GetAdjustAnalysisForCameraImages(IntPtr argCOcrContextAdvancedParameters,
                                           ref idrs_exception pargException);
        /// <summary>
        /// Reads the camera-image adjustment flag; any nonzero native value maps to true.
        /// </summary>
        internal bool GetAdjustAnalysisForCameraImages()
        {
            idrs_exception exception = new idrs_exception();

            int returnVal = COcrContextAdvancedParameters_GetAdjustAnalysisForCameraImages(m_classPointer, ref exception);

            if (exception.ErrorCode > 0)
            {
                throw new CIDRSException(exception);
            }
            return (returnVal != 0);
        }

        [DllImport(interfaceDLL, CallingConvention = CallingConvention.Cdecl)]
        static extern void COcrContextAdvancedParameters_SetAdjustAnalysisForCameraImages(IntPtr argCOcrContextAdvancedParameters,
                                     int bAdjustAnalysisForCameraImages,
                                     ref idrs_exception pargException);
        /// <summary>
        /// Sends 1 or 0 to the native call. GetAdjustAnalysisForCameraImages reads the same flag
        /// back.
        /// </summary>
        internal void SetAdjustAnalysisForCameraImages(bool bAdjustAnalysisForCameraImages)
        {
            idrs_exception exception = new idrs_exception();

            COcrContextAdvancedParameters_SetAdjustAnalysisForCameraImages(m_classPointer, (bAdjustAnalysisForCameraImages) ? 1 : 0, ref exception);

            if (exception.ErrorCode > 0)
            {
                throw new CIDRSException(exception);
            }
        }

        [DllImport(interfaceDLL, CallingConvention = CallingConvention.Cdecl)]
        static extern System.IntPtr COcrContextAdvancedParameters_Clone(System.IntPtr argCOcrContextAdvancedParameters,
                                          ref idrs_exception pargException);
        /// <summary>
        /// The native call returns a pointer to a separate parameter object. It is wrapped with
        /// true, so the new wrapper is marked as created rather than borrowed.
        /// </summary>
        internal COcrContextAdvancedParameters Clone()
        {
            idrs_exception exception = new idrs_exception();

            System.IntPtr contextAdvancedParameters = COcrContextAdvancedParameters_Clone(m_classPointer, ref exception);

            if (exception.ErrorCode > 0)
            {
                throw new CIDRSException(exception);
            }

            // The clone is wrapped only after the error check passes, so a failed clone throws
            // instead of returning a wrapper around the pointer.
            return new COcrContextAdvancedParameters(contextAdvancedParameters, true);
        }

        [DllImport(interfaceDLL, CallingConvention = CallingConvention.Cdecl)]
        static extern int COcrContextAdvancedParameters_IsEqual(IntPtr argCOcrContextAdvancedParameters,
                                           System.IntPtr argOcrContextAdvancedParameters,
                                           ref idrs_exception pargException);
        /// <summary>
        /// Compares this object's native pointer with the argument's pointer, obtained through
        /// GetPointer. A null argument throws NullReferenceException before any native call is
        /// made.
        /// </summary>
        internal bool IsEqual(COcrContextAdvancedParameters argOcrContextAdvancedParameters)
        {
            idrs_exception exception = new idrs_exception();

            int returnVal = COcrContextAdvancedParameters_IsEqual(m_classPointer, argOcrContextAdvancedParameters.GetPointer(), ref exception);

            if (exception.ErrorCode > 0)
            {
                throw new CIDRSException(exception);
            }
            // The native comparison result is an int, and any nonzero value is reported as equal.
            return (returnVal != 0);
        }


    }
}
