/*
 * Wraps a native recognition zone, which pairs a zone area with an IDRS_ZONE_TYPE and a UInt32
 * style value. The area can be given as a CPolygon, passed as its native pointer, or as a
 * CIDRSRect, which is copied into an IDRS_RECT struct, handed over by reference and copied back
 * afterwards. Every call passes m_classPointer and an idrs_exception that the native side fills
 * in, and a positive ErrorCode is rethrown as CIDRSException. Ownership follows
 * m_isClassPointerFromCreate, so Destroy frees only zones made by Create, while GetRecognitionZone
 * and Clone return new wrappers around the pointers the native side hands back.
 */
using System;
using System.Runtime.InteropServices;

namespace IDRSNET
{
    internal class WGRecognitionZone : WrapperGlue
    {
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr CRecognitionZone_Create(IntPtr argPolygon,
                                                                IDRS_ZONE_TYPE ztZoneType,
                                                                UInt32 ui32Style,
                                                                ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr CRecognitionZone_Create3(ref IDRS_RECT rRectangle,
                                                                IDRS_ZONE_TYPE ztZoneType,
                                                                UInt32 ui32Style,
                                                                ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CRecognitionZone_Destroy(IntPtr argCRecognitionZone,
                                                            ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CRecognitionZone_SetRecognitionRectangle(IntPtr argCRecognitionZone,
                                                                                ref IDRS_RECT rRectangle,
                                                                                ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CRecognitionZone_SetRecognitionZone(IntPtr argCRecognitionZone,
                                                                        IntPtr argPolygon,
                                                                        ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr CRecognitionZone_GetRecognitionZone(IntPtr argCRecognitionZone,
                                                                            ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CRecognitionZone_SetZoneType(IntPtr argCRecognitionZone,
                                                                IDRS_ZONE_TYPE ztZoneType,
                                                                ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IDRS_ZONE_TYPE CRecognitionZone_GetZoneType(IntPtr argCRecognitionZone,
                                                                            ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CRecognitionZone_SetZoneStyle(IntPtr argCRecognitionZone,
                                                                    UInt32 ui32Style,
                                                                    ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern UInt32 CRecognitionZone_GetZoneStyle(IntPtr argCRecognitionZone,
                                                                    ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 CRecognitionZone_IsEqual(IntPtr argCRecognitionZone,
                                                                IntPtr argOtherRecognitionZone,
                                                                ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr CRecognitionZone_Clone(IntPtr argCRecognitionZone,
                                                            ref idrs_exception pargException);

        /// <summary>
        /// Adopts an existing native zone. isFromCreate decides whether Destroy will later free it,
        /// and it defaults to false, so a borrowed pointer is left alone.
        /// </summary>
        internal WGRecognitionZone(IntPtr ptr, bool isFromCreate = false)
        {
            SetDllImportResolver();
            m_classPointer = ptr;
            m_isClassPointerFromCreate = isFromCreate;
        }
        /// <summary>
        /// Polygon overload of Create; ztZoneType and ui32Style go to the native call unchanged.
        /// </summary>
        internal IntPtr Create(CPolygon argPolygon,
                                        IDRS_ZONE_TYPE ztZoneType,
                                        UInt32 ui32Style)
        {
            idrs_exception exception = new idrs_exception();
            // Cleared before the call and set again only after success, so a failed create never
            // marks a pointer as owned.
            m_isClassPointerFromCreate = false;
            // The polygon is passed as its native pointer, so a null argPolygon throws
            // NullReferenceException here, before the native call runs.
            m_classPointer = CRecognitionZone_Create(argPolygon.GetPointer(),
                                                            ztZoneType,
                                                            ui32Style,
                                                            ref exception);
            // The error code is checked before the flag is set, so on failure the wrapper holds
            // whatever pointer the call returned but does not own it.
            if (exception.ErrorCode > 0)
            {
                throw new CIDRSException(exception);
            }

            m_isClassPointerFromCreate = true;
            return m_classPointer;
        }
        /// <summary>
        /// Rectangle overload of Create, backed by the native CRecognitionZone_Create3 entry point
        /// rather than CRecognitionZone_Create.
        /// </summary>
        internal IntPtr Create(CIDRSRect rRectangle,
                                        IDRS_ZONE_TYPE ztZoneType,
                                        UInt32 ui32Style)
        {
            idrs_exception exception = new idrs_exception();
            m_isClassPointerFromCreate = false;
            // The managed rectangle is copied into an IDRS_RECT struct, which the native call
            // receives by reference.
            IDRS_RECT idrsRect = new IDRS_RECT( rRectangle);
            m_classPointer = CRecognitionZone_Create3(ref idrsRect,
                                                            ztZoneType,
                                                            ui32Style,
                                                            ref exception);
            if (exception.ErrorCode > 0)
            {
                throw new CIDRSException(exception);
            }

            m_isClassPointerFromCreate = true;
            // Copies the struct back into the caller's CIDRSRect after success, so any values the
            // native side wrote into it reach the caller. On error the throw above skips this step
            // and leaves the rectangle unchanged.
            rRectangle.Update(idrsRect);
            return m_classPointer;
        }
        /// <summary>
        /// This constructor assigns no pointer; one of the Create overloads is what gives the
        /// wrapper its native zone.
        /// </summary>
        internal WGRecognitionZone()
        {
            SetDllImportResolver();
        }

        internal void Destroy()
        {
            // Pointers adopted through the constructor or SetPointer are skipped, as is a zero
            // pointer, so a second Destroy after a successful one does nothing.
            if (m_isClassPointerFromCreate == false || m_classPointer == IntPtr.Zero)
            {
                return;
            }

            idrs_exception exception = new idrs_exception();
            CRecognitionZone_Destroy(m_classPointer, ref exception);

            if (exception.ErrorCode > 0)
            {
                throw new CIDRSException(exception);
            }
            // Reset only when the native destroy reports no error; a throw leaves the pointer and
            // the ownership flag in place.
            m_classPointer = IntPtr.Zero;
        }
        internal IntPtr GetPointer()
        {
            return m_classPointer;
        }
        internal void SetPointer(IntPtr ptr)
        {
            m_classPointer = ptr;
            // A pointer set here is treated as not owned, so Destroy will not free it.
            m_isClassPointerFromCreate = false;
        }
        internal void SetRecognitionRectangle(CIDRSRect rRectangle)
        {
            idrs_exception exception = new idrs_exception();
            // Same copy-in, copy-back round trip as the rectangle Create: the struct goes in by
            // reference, and rRectangle.Update runs only after the call succeeds.
            IDRS_RECT idrsRect = new IDRS_RECT( rRectangle);
            CRecognitionZone_SetRecognitionRectangle(m_classPointer,
                                                        ref idrsRect,
                                                        ref exception);
            if (exception.ErrorCode > 0)
            {
                throw new CIDRSException(exception);
            }
            rRectangle.Update(idrsRect);
        }
        internal void SetRecognitionZone(CPolygon argPolygon)
        {
            idrs_exception exception = new idrs_exception();
            // Only the polygon's native pointer is passed, and this method keeps no reference to
            // the argPolygon wrapper.
            CRecognitionZone_SetRecognitionZone(m_classPointer,
                                                        argPolygon.GetPointer(),
                                                        ref exception);
            if (exception.ErrorCode > 0)
            {
                throw new CIDRSException(exception);
            }
        }
        internal CPolygon GetRecognitionZone()
        {
            idrs_exception exception = new idrs_exception();
            IntPtr retVal = CRecognitionZone_GetRecognitionZone(m_classPointer,
                                                                    ref exception);
            if (exception.ErrorCode > 0)
            {
                throw new CIDRSException(exception);
            }

            // The returned pointer gets a fresh CPolygon wrapper built with true as its second
            // argument, the flag the wrapper constructors here use to mark a pointer as created.
            // Each call makes a new wrapper.
            CPolygon obj = new CPolygon(retVal, true);
            return obj;
        }
        internal void SetZoneType(IDRS_ZONE_TYPE ztZoneType)
        {
            idrs_exception exception = new idrs_exception();
            CRecognitionZone_SetZoneType(m_classPointer,
                                            ztZoneType,
                                            ref exception);
            if (exception.ErrorCode > 0)
            {
                throw new CIDRSException(exception);
            }
        }
        internal IDRS_ZONE_TYPE GetZoneType()
        {
            idrs_exception exception = new idrs_exception();
            IDRS_ZONE_TYPE retVal = CRecognitionZone_GetZoneType(m_classPointer,
                                                                    ref exception);
            if (exception.ErrorCode > 0)
            {
                throw new CIDRSException(exception);
            }

            return retVal;
        }
        /// <summary>
        /// The style is a UInt32 passed through unchanged in both directions; this layer does not
        /// check or interpret its bits.
        /// </summary>
        internal void SetZoneStyle(UInt32 ui32Style)
        {
            idrs_exception exception = new idrs_exception();
            CRecognitionZone_SetZoneStyle(m_classPointer,
                                            ui32Style,
                                            ref exception);
            if (exception.ErrorCode > 0)
            {
                throw new CIDRSException(exception);
            }
        }
        internal UInt32 GetZoneStyle()
        {
            idrs_exception exception = new idrs_exception();
            UInt32 retVal = CRecognitionZone_GetZoneStyle(m_classPointer,
                                                            ref exception);
            if (exception.ErrorCode > 0)
            {
                throw new CIDRSException(exception);
            }

            return retVal;
        }
        internal bool IsEqual(CRecognitionZone argOtherRecognitionZone)
        {
            idrs_exception exception = new idrs_exception();
            // A null argOtherRecognitionZone throws NullReferenceException at GetPointer, before
            // the native comparison runs.
            Int32 retVal = CRecognitionZone_IsEqual(m_classPointer,
                                                    argOtherRecognitionZone.GetPointer(),
                                                    ref exception);
            if (exception.ErrorCode > 0)
            {
                throw new CIDRSException(exception);
            }

            // A nonzero result from the native comparison means equal: 1 gives true and 0 gives
            // false. A positive error code has already thrown by this point.
            if(retVal != 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        internal CRecognitionZone Clone()
        {
            idrs_exception exception = new idrs_exception();
            IntPtr retVal = CRecognitionZone_Clone(m_classPointer,
                                                    ref exception);
            if (exception.ErrorCode > 0)
            {
                throw new CIDRSException(exception);
            }

            // Wraps the clone's pointer in a new CRecognitionZone with true as the second
            // argument, the same flag used for created pointers. Ownership of the copy therefore
            // follows that flag rather than this wrapper's.
            CRecognitionZone obj = new CRecognitionZone(retVal, true);
            return obj;
        }
    }
}
