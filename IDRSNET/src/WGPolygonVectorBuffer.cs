/*
 * Binds a native polygon vector buffer in the idrs library to managed code through Cdecl P/Invoke
 * calls. A wrapper either creates its own native buffer with Create, which marks it as owned, or
 * wraps a pointer obtained elsewhere, with ownership set by the isFromCreate argument. Every call
 * passes a fresh idrs_exception by reference, and an ErrorCode above zero is turned into a
 * CIDRSException. Vectors cross the boundary as IDRS_VECTOR structs. CIDRSVector objects are
 * converted before a call, and after the single-vector calls and the array GetAt they are updated
 * from the structs.
 */
using System;

using System.Runtime.InteropServices;

namespace IDRSNET
{
    internal class WGPolygonVectorBuffer : WrapperGlue
    {
        [DllImport("idrs", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr CPolygonVectorBuffer_Create(ref idrs_exception pargException);

        [DllImport("idrs", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CPolygonVectorBuffer_Destroy([In] IntPtr argCPolygonVectorBuffer, ref idrs_exception pargException);

        [DllImport("idrs", CallingConvention = CallingConvention.Cdecl)]
        private static extern int IsNullObject([In] IntPtr argCObjPtr);

        [DllImport("idrs", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CPolygonVectorBuffer_Add([In] IntPtr argCPolygonVectorBuffer, ref IDRS_VECTOR vVectorToAdd, ref idrs_exception pargException);

        [DllImport("idrs", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CPolygonVectorBuffer_Add2([In] IntPtr argCPolygonVectorBuffer, IDRS_VECTOR[] xvVectorToAdd, uint uiCount, ref idrs_exception pargException);

        [DllImport("idrs", CallingConvention = CallingConvention.Cdecl)]
        private static extern uint CPolygonVectorBuffer_GetCount([In] IntPtr argCPolygonVectorBuffer, ref idrs_exception pargException);

        [DllImport("idrs", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CPolygonVectorBuffer_GetAt([In] IntPtr argCPolygonVectorBuffer, uint uiIndex, ref IDRS_VECTOR vVector, ref idrs_exception pargException);

        [DllImport("idrs", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CPolygonVectorBuffer_GetAt2([In] IntPtr argCPolygonVectorBuffer, uint uiIndex, uint uiVectorCount, IDRS_VECTOR[] xvVector, ref idrs_exception pargException);

        [DllImport("idrs", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CPolygonVectorBuffer_RemoveAll([In] IntPtr argCPolygonVectorBuffer, ref idrs_exception pargException);

        [DllImport("idrs", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CPolygonVectorBuffer_RemoveAt([In] IntPtr argCPolygonVectorBuffer, uint uiFirstIndex, uint uiCount, ref idrs_exception pargException);

        [DllImport("idrs", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CPolygonVectorBuffer_Clone([In] IntPtr argCPolygonVectorBuffer, IntPtr toClone, ref idrs_exception pargException);

        [DllImport("idrs", CallingConvention = CallingConvention.Cdecl)]
        private static extern int CPolygonVectorBuffer_Find([In] IntPtr argCPolygonVectorBuffer, ref IDRS_VECTOR v, ref uint uiIndex, ref idrs_exception pargException);

        /// <summary>
        /// With isFromCreate false the wrapper only borrows ptr, and Destroy leaves the native
        /// buffer alone. Both constructors call SetDllImportResolver before any native call can be
        /// made.
        /// </summary>
        internal WGPolygonVectorBuffer(IntPtr ptr, bool isFromCreate = false)
        {
            WrapperGlue.SetDllImportResolver();
            this.m_classPointer = ptr;
            this.m_isClassPointerFromCreate = isFromCreate;
        }
        /// <summary>
        /// The ownership flag is cleared before the native call and set only after it succeeds. If
        /// Create throws, Destroy will therefore not try to free the returned pointer. This Create
        /// also returns the new handle.
        /// </summary>
        internal IntPtr Create()
        {
            idrs_exception exception = new idrs_exception();
            m_isClassPointerFromCreate = false;
            m_classPointer = CPolygonVectorBuffer_Create(
            
                ref exception);
            if (exception.ErrorCode > 0)
            {
                throw new CIDRSException(exception);
            }
            m_isClassPointerFromCreate = true;
            return m_classPointer;
        }
        /// <summary>
        /// The parameterless form leaves the handle unset until Create or SetPointer supplies one.
        /// </summary>
        internal WGPolygonVectorBuffer()
        {
            WrapperGlue.SetDllImportResolver();
        }
        /// <summary>
        /// Frees only a non-zero handle that this wrapper owns, then zeroes it, so a second call
        /// does nothing. If native destroy reports an error, the exception is thrown before the
        /// handle is cleared.
        /// </summary>
        internal void Destroy()
        {
            if (m_isClassPointerFromCreate && m_classPointer != IntPtr.Zero)
            {
                idrs_exception exception = new idrs_exception();
                CPolygonVectorBuffer_Destroy(m_classPointer, ref exception);
                if (exception.ErrorCode > 0)
                {
                    throw new CIDRSException(exception);
                }
                m_classPointer = IntPtr.Zero;
            }
        }
        internal IntPtr GetPointer()
        {
            return m_classPointer;
        }
        /// <summary>
        /// Adopts ptr as a borrowed handle, so Destroy will not free it. A handle this wrapper
        /// owned before is not freed here.
        /// </summary>
        internal void SetPointer(IntPtr ptr)
        {
            m_classPointer = ptr;
            m_isClassPointerFromCreate = false;
        }
        /// <summary>
        /// The vector is sent by reference and copied back with Update afterwards. Any change
        /// native code makes to the struct therefore shows up in vVectorToAdd.
        /// </summary>
        internal void Add(CIDRSVector vVectorToAdd)
        {
            idrs_exception exception = new idrs_exception();
    
            IDRS_VECTOR vVectorToAdd_idrsValue = new IDRS_VECTOR(vVectorToAdd);
            CPolygonVectorBuffer_Add( m_classPointer,ref vVectorToAdd_idrsValue, ref exception);
            if (exception.ErrorCode > 0)
            {
                throw new CIDRSException(exception);
            }
        
            vVectorToAdd.Update(vVectorToAdd_idrsValue);
        }
        /// <summary>
        /// Builds a struct array with ToStruct and passes its length as the count, so an empty
        /// array sends a count of 0. Unlike the single-vector form, nothing is copied back. The
        /// array and each of its elements must be non-null.
        /// </summary>
        internal void Add(CIDRSVector[] xvVectorToAdd)
        {
            idrs_exception exception = new idrs_exception();
    
            IDRS_VECTOR[] xvVectorToAdd_idrsValue = new IDRS_VECTOR[xvVectorToAdd.Length];
            for (int i = 0; i < xvVectorToAdd.Length; i++)
            {
                xvVectorToAdd_idrsValue[i] = xvVectorToAdd[i].ToStruct();
            }
            CPolygonVectorBuffer_Add2( m_classPointer,xvVectorToAdd_idrsValue, (uint)xvVectorToAdd.Length, ref exception);
            if (exception.ErrorCode > 0)
            {
                throw new CIDRSException(exception);
            }
        
        }
        internal uint GetCount()
        {
            uint returnValue_GetCount;
            idrs_exception exception = new idrs_exception();
            returnValue_GetCount = CPolygonVectorBuffer_GetCount( m_classPointer, 
                ref exception);
            if (exception.ErrorCode > 0)
            {
                throw new CIDRSException(exception);
            }
            return returnValue_GetCount;
        }
        /// <summary>
        /// vVector acts as an output. Its current values are sent in, and after the call Update
        /// writes whatever the native call left in the struct back into it.
        /// </summary>
        internal void GetAt(uint uiIndex, CIDRSVector vVector)
        {
            idrs_exception exception = new idrs_exception();
    
            IDRS_VECTOR vVector_idrsValue = new IDRS_VECTOR(vVector);
            CPolygonVectorBuffer_GetAt( m_classPointer,uiIndex,ref vVector_idrsValue, ref exception);
            if (exception.ErrorCode > 0)
            {
                throw new CIDRSException(exception);
            }
        
            vVector.Update(vVector_idrsValue);
        }
        /// <summary>
        /// The results are written into a temporary struct array and copied back into the xvVector
        /// objects; uiVectorCount is passed as given, apart from the array length.
        /// </summary>
        internal void GetAt(uint uiIndex, uint uiVectorCount, CIDRSVector[] xvVector)
        {
            idrs_exception exception = new idrs_exception();
    
            IDRS_VECTOR[] xvVector_idrsValue = new IDRS_VECTOR[xvVector.Length];
            for (int i = 0; i < xvVector.Length; i++)
            {
                xvVector_idrsValue[i] = xvVector[i].ToStruct();
            }
            CPolygonVectorBuffer_GetAt2( m_classPointer,uiIndex,uiVectorCount,xvVector_idrsValue, ref exception);
            if (exception.ErrorCode > 0)
            {
                throw new CIDRSException(exception);
            }
            for (int i = 0; i < xvVector.Length; i++)
            {
                xvVector[i].Update(xvVector_idrsValue[i]);
            }
        }
        internal void RemoveAll()
        {
            idrs_exception exception = new idrs_exception();
            CPolygonVectorBuffer_RemoveAll( m_classPointer, ref exception);
            if (exception.ErrorCode > 0)
            {
                throw new CIDRSException(exception);
            }
        }
        /// <summary>
        /// No range check is made here; uiFirstIndex and uiCount go to native code as given, and
        /// any error it reports comes back as a CIDRSException.
        /// </summary>
        internal void RemoveAt(uint uiFirstIndex, uint uiCount)
        {
            idrs_exception exception = new idrs_exception();
            CPolygonVectorBuffer_RemoveAt( m_classPointer,uiFirstIndex,uiCount, ref exception);
            if (exception.ErrorCode > 0)
            {
                throw new CIDRSException(exception);
            }
        }
        /// <summary>
        /// A null toClone is passed as IntPtr.Zero; otherwise its native handle is passed together
        /// with this buffer's handle.
        /// </summary>
        internal void Clone(CPolygonVectorBuffer toClone)
        {
            idrs_exception exception = new idrs_exception();
            CPolygonVectorBuffer_Clone( m_classPointer,toClone == null ? IntPtr.Zero : toClone.GetPointer(), ref exception);
            if (exception.ErrorCode > 0)
            {
                throw new CIDRSException(exception);
            }
        }
        /// <summary>
        /// The native int result becomes a bool, with nonzero meaning true. Native code writes
        /// uiIndex through the reference, and v is updated from its struct in the same way as in
        /// Add.
        /// </summary>
        internal bool Find(CIDRSVector v,ref uint uiIndex)
        {
            int returnValue_Find;
            idrs_exception exception = new idrs_exception();
    
            IDRS_VECTOR v_idrsValue = new IDRS_VECTOR(v);
            returnValue_Find = CPolygonVectorBuffer_Find( m_classPointer,ref v_idrsValue,ref uiIndex, ref exception);
            if (exception.ErrorCode > 0)
            {
                throw new CIDRSException(exception);
            }
        
            v.Update(v_idrsValue);
            if (returnValue_Find != 0)
            {
                return true;
            }
            return false;
        }
    }
}
