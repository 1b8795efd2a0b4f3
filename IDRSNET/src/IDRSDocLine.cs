/*
 * Converts a text line between a managed object and its native record, which points to a packed
 * array of word records and also holds a count, a bounding rectangle and a baseline. Update steps
 * through the native word array by record size and wraps each word. ToStruct and the record's
 * class-taking constructor each allocate a fresh unmanaged word array, write every word into it in
 * order, and return a record pointing at it. The pointer-taking constructor reads a record from
 * native memory and gives a zeroed record for a zero pointer.
 */
using System;
using System.Runtime.InteropServices;
namespace IDRSNET
{
    /// 
    /// \ingroup idrsnet
    /// 
    /// \brief Line class, made of words.
    /// 
    public class CIDRSDocLine
    {
        /// \internal
        public CIDRSDocLine()
        {

        }
        /// \internal
        ~CIDRSDocLine()
        {

        }
        /// \internal
        internal CIDRSDocLine(
            IDRS_DOC_LINE _struct
        )
        {
            Update(_struct);
        }
        /// \internal
        internal void Update(IDRS_DOC_LINE _struct)
        {
            // The managed array length comes from uiWordCount, and the loop trusts xWords to hold
            // that many records.
            Words = new CIDRSDocWord[_struct.uiWordCount];
            int structSize = Marshal.SizeOf(typeof(IDRS_DOC_WORD));
            for( int i = 0; i < Words.Length; ++i )
            {
                IntPtr pt;
                // With a record size of 24, word 3 sits at xWords + 72. The 32-bit read of the
                // base is used only in an x86 process, where addresses fit an int.
                if( System.Runtime.InteropServices.RuntimeInformation.ProcessArchitecture == System.Runtime.InteropServices.Architecture.X86 )
                {
                    pt = new System.IntPtr( _struct.xWords.ToInt32() + ( i * structSize ) );
                }
                else
                {
                    pt = new System.IntPtr( _struct.xWords.ToInt64() + ( i * structSize ) );
                }

                IDRS_DOC_WORD newStruct = new IDRS_DOC_WORD(pt);

                Words[i] = new CIDRSDocWord(newStruct);
            }
            WordCount = _struct.uiWordCount;
            Coordinates = new CIDRSRect(_struct.rcCoordinates);
            Baseline = _struct.uiBaseline;
        }
        /// \internal
        internal IDRS_DOC_LINE ToStruct()
        {
            IDRS_DOC_LINE _struct = new IDRS_DOC_LINE();
            int structSize = Marshal.SizeOf(typeof(IDRS_DOC_WORD));
            // The block holds WordCount records back to back, and each write below advances
            // address by one record size. WordCount must not exceed Words.Length.
            _struct.xWords = Marshal.AllocHGlobal((int)(structSize * WordCount));
            long address;
            address = 0;
            if( System.Runtime.InteropServices.RuntimeInformation.ProcessArchitecture == System.Runtime.InteropServices.Architecture.X86 )
            {
                address = _struct.xWords.ToInt32();
            }
            else
            {
                address = _struct.xWords.ToInt64();
            }

            for (int i = 0; i < WordCount; ++i)
            {
                IntPtr pt = new IntPtr(address);
                // fDeleteOld is false because the new block has no earlier contents to free.
                Marshal.StructureToPtr(Words[i].ToStruct(), pt, false);
                address += structSize;
            }
            _struct.uiWordCount = WordCount;
            _struct.rcCoordinates = Coordinates.ToStruct();
            _struct.uiBaseline = Baseline;
            return _struct;
        }
        /// \brief Words of this line
        public CIDRSDocWord[] Words { get; set; }
        /// \brief Length of Words array
        public uint WordCount { get; set; }
        /// \brief Coordinates of this line
        public CIDRSRect Coordinates { get; set; }
        /// \brief Baseline of this line
        public uint Baseline { get; set; }
    }

#pragma warning disable 1591
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
#pragma warning restore 1591
    internal struct IDRS_DOC_LINE
    {
        /// <summary>
        /// The pointer comes first, then the count, rectangle and baseline; this order has to match
        /// the native layout.
        /// </summary>
        public IntPtr xWords;
        public uint uiWordCount;
        public IDRS_RECT rcCoordinates;
        public uint uiBaseline;

        public IDRS_DOC_LINE(IntPtr ptr)
        {
            if( IntPtr.Zero != ptr )
            {
                this = Marshal.PtrToStructure<IDRS_DOC_LINE>(ptr);
                return;
            }
            this = new IDRS_DOC_LINE();
        }
        /// <summary>
        /// Each call allocates a new word array, so calling both this and ToStruct on the same line
        /// yields two separate blocks.
        /// </summary>
        public IDRS_DOC_LINE(CIDRSDocLine _class)
        {
            int structSize = Marshal.SizeOf(typeof(IDRS_DOC_WORD));
            this.xWords = Marshal.AllocHGlobal((int)(structSize * _class.WordCount));
            long address;
            address = 0;
            if( System.Runtime.InteropServices.RuntimeInformation.ProcessArchitecture == System.Runtime.InteropServices.Architecture.X86 )
            {
                address = xWords.ToInt32();
            }
            else
            {
                address = xWords.ToInt64();
            }

            for (int i = 0; i < _class.WordCount; ++i)
            {
                IntPtr pt = new IntPtr(address);
                Marshal.StructureToPtr(_class.Words[i].ToStruct(), pt, false);
                address += structSize;
            }
            this.uiWordCount = _class.WordCount;
            this.rcCoordinates = _class.Coordinates.ToStruct();
            this.uiBaseline = _class.Baseline;
        }
    }
}
