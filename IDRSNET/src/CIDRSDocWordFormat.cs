/*
 * Managed copy of a native word-format record that holds a count and a contiguous native array of
 * paragraph tabulations. Update reads that array element by element from native memory. ToStruct
 * writes the managed array back into a newly allocated native block. Both methods keep the count
 * field and the array pointer in step.
 */
namespace IDRSNET
{
	using System;

	public class CIDRSDocWordFormat
	{
		public CIDRSDocWordFormat()
		{

		}

		~CIDRSDocWordFormat()
		{

		}

		/// <summary>
		/// Builds the object from a native record by running Update, so all the reading logic sits
		/// in one place.
		/// </summary>
		internal CIDRSDocWordFormat(IDRS_DOC_WORD_FORMAT _struct)
		{
			this.Update(_struct);
		}

		internal void Update(IDRS_DOC_WORD_FORMAT _struct)
		{
			this.ParagraphTabulationCount = _struct.uiParagraphTabulationCount;
			// The array length follows the native count. With a count of zero the loop never runs
			// and the native pointer is never read.
			this.ParagraphTabulations = new CIDRSDocParagraphTabulation[_struct.uiParagraphTabulationCount];
			int _iSize = System.Runtime.InteropServices.Marshal.SizeOf(typeof(IDRS_DOC_PARAGRAPH_TABULATION));
			for (int i = 0; i < this.ParagraphTabulations.Length; i++)
			{
				IntPtr _ptr;
				// Element i starts at the base address plus i times the marshalled element size;
				// for a 40-byte element, i = 2 is read 80 bytes past the base. A 32-bit process
				// takes the address as an int and any other as a long.
				if (System.Runtime.InteropServices.RuntimeInformation.ProcessArchitecture == System.Runtime.InteropServices.Architecture.X86)
				{
					_ptr = new IntPtr(_struct.xParagraphTabulations.ToInt32() + (i * _iSize));
				}
				else
				{
					//x64
					_ptr = new IntPtr(_struct.xParagraphTabulations.ToInt64() + (i * _iSize));
				}
				IDRS_DOC_PARAGRAPH_TABULATION _xStruct = new IDRS_DOC_PARAGRAPH_TABULATION(_ptr);
				this.ParagraphTabulations[i] = new CIDRSDocParagraphTabulation(_xStruct);
			}
		}

		internal IDRS_DOC_WORD_FORMAT ToStruct()
		{
			IDRS_DOC_WORD_FORMAT _struct = new IDRS_DOC_WORD_FORMAT();

			_struct.uiParagraphTabulationCount = this.ParagraphTabulationCount;
			int _iSize = System.Runtime.InteropServices.Marshal.SizeOf(typeof(IDRS_DOC_PARAGRAPH_TABULATION));
			// The block is sized from ParagraphTabulationCount, not from the array length, and
			// this method does not free it. The loop below needs ParagraphTabulations to hold at
			// least that many entries.
			_struct.xParagraphTabulations = System.Runtime.InteropServices.Marshal.AllocHGlobal(_iSize * (int)this.ParagraphTabulationCount);
			long _iPtr;
			if (System.Runtime.InteropServices.RuntimeInformation.ProcessArchitecture == System.Runtime.InteropServices.Architecture.X86)
			{
				_iPtr = _struct.xParagraphTabulations.ToInt32();
			}
			else
			{
				//x64
				_iPtr = _struct.xParagraphTabulations.ToInt64();
			}
			for (int i = 0; i < this.ParagraphTabulationCount; i++)
			{
				IntPtr _ptr = new IntPtr(_iPtr);
				System.Runtime.InteropServices.Marshal.StructureToPtr(this.ParagraphTabulations[i].ToStruct(), _ptr, false);
				_iPtr += _iSize;
			}

			return _struct;
		}

		public uint ParagraphTabulationCount
		{
			get;
			set;
		}
		public CIDRSDocParagraphTabulation[] ParagraphTabulations
		{
			get;
			set;
		}
	}
}
