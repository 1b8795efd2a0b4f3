/*
 * Offers a static check, run on the native side, of whether an OCR context can limit its character
 * set. It passes the context's pointer to a Cdecl entry point and turns the nonzero int result
 * into true.
 */
using System;
using System.Runtime.InteropServices;

namespace IDRSNET
{
    internal class WGOcrContextHelper : WrapperGlue
    {
        [DllImport(interfaceDLL, CallingConvention = CallingConvention.Cdecl)]
        static extern int COcrContextHelper_CanLimitCharset(System.IntPtr argOcrContext, ref idrs_exception pargException);
        internal static bool CanLimitCharset(COcrContext argOcrContext)
        {
            // No instance constructor runs for this static call, so the resolver setup the other
            // wrappers perform in their constructors is done here first.
            WrapperGlue.SetDllImportResolver();

            idrs_exception exception = new idrs_exception();
           
            int iCanLimitCharset = COcrContextHelper_CanLimitCharset(argOcrContext.GetPointer(), ref exception);

            if (exception.ErrorCode > 0)
            {
                throw new CIDRSException(exception);
            }
            return (iCanLimitCharset != 0);

        }

    }
}
