using System;
using System.Runtime.InteropServices;

namespace IDRSNET
{
    //! \class CIDRSException
    /*!
    \brief Thrown when a call into the engine fails: the error code and where the engine raised it.
    */
    public class CIDRSException : Exception
    {
        internal CIDRSException(idrs_exception argException) : base("iDRS error " + argException.ErrorCode)
        {
            ErrorCode = argException.ErrorCode;
            SourceFile = Marshal.PtrToStringAnsi(argException.SourceFile);
            SourceLine = argException.SourceLine;
        }

        public IDRS_ERROR ErrorCode { get; }

        public string SourceFile { get; }

        public int SourceLine { get; }
    }
}
