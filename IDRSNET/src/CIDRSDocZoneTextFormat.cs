/*
 * Managed copy of a native text-zone format: a text direction and a counted native array of
 * flowing-paragraph formats. Update walks the native array at fixed strides to build managed
 * objects. ToStruct allocates a block sized from FlowingParagraphCount and writes each entry's
 * native form into it.
 */
namespace IDRSNET
{
	using System;

	public class CIDRSDocZoneTextFormat
	{
		public CIDRSDocZoneTextFormat()
		{

		}

		~CIDRSDocZoneTextFormat()
		{

		}

		internal CIDRSDocZoneTextFormat(IDRS_DOC_ZONE_TEXT_FORMAT _struct)
		{
			this.Update(_struct);
		}

		internal void Update(IDRS_DOC_ZONE_TEXT_FORMAT _struct)
		{
			this.TextDirection = _struct.tdTextDirection;
			// The array length follows the native count. FlowingParagraphCount is set from the
			// same value after the loop, so both agree once Update returns.
			this.FlowingParagraphs = new CIDRSDocFlowingParagraphFormat[_struct.uiFlowingParagraphCount];
			int _iSize = System.Runtime.InteropServices.Marshal.SizeOf(typeof(IDRS_DOC_FLOWING_PARAGRAPH_FORMAT));
			for (int i = 0; i < this.FlowingParagraphs.Length; i++)
			{
				IntPtr _ptr;
				// The offset of entry i is i times the marshalled element size. A 32-bit process
				// adds it to the base as an int and a 64-bit one as a long.
				if (System.Runtime.InteropServices.RuntimeInformation.ProcessArchitecture == System.Runtime.InteropServices.Architecture.X86)
				{
					_ptr = new IntPtr(_struct.xFlowingParagraphs.ToInt32() + (i * _iSize));
				}
				else
				{
					//x64
					_ptr = new IntPtr(_struct.xFlowingParagraphs.ToInt64() + (i * _iSize));
				}
				IDRS_DOC_FLOWING_PARAGRAPH_FORMAT _xStruct = new IDRS_DOC_FLOWING_PARAGRAPH_FORMAT(_ptr);
				this.FlowingParagraphs[i] = new CIDRSDocFlowingParagraphFormat(_xStruct);
			}
			this.FlowingParagraphCount = _struct.uiFlowingParagraphCount;
		}

		internal IDRS_DOC_ZONE_TEXT_FORMAT ToStruct()
		{
			IDRS_DOC_ZONE_TEXT_FORMAT _struct = new IDRS_DOC_ZONE_TEXT_FORMAT();

			_struct.tdTextDirection = this.TextDirection;
			int _iSize = System.Runtime.InteropServices.Marshal.SizeOf(typeof(IDRS_DOC_FLOWING_PARAGRAPH_FORMAT));
			_struct.xFlowingParagraphs = System.Runtime.InteropServices.Marshal.AllocHGlobal(_iSize * (int)this.FlowingParagraphCount);
			long _iPtr;
			if (System.Runtime.InteropServices.RuntimeInformation.ProcessArchitecture == System.Runtime.InteropServices.Architecture.X86)
			{
				_iPtr = _struct.xFlowingParagraphs.ToInt32();
			}
			else
			{
				//x64
				_iPtr = _struct.xFlowingParagraphs.ToInt64();
			}
			// The loop covers FlowingParagraphCount entries, so the managed array must be at least
			// that long. The count is written to the native record after the entries.
			for (int i = 0; i < this.FlowingParagraphCount; i++)
			{
				IntPtr _ptr = new IntPtr(_iPtr);
				System.Runtime.InteropServices.Marshal.StructureToPtr(this.FlowingParagraphs[i].ToStruct(), _ptr, false);
				_iPtr += _iSize;
			}
			_struct.uiFlowingParagraphCount = this.FlowingParagraphCount;

			return _struct;
		}

		public TextDirection TextDirection
		{
			get;
			set;
		}
		public CIDRSDocFlowingParagraphFormat[] FlowingParagraphs
		{
			get;
			set;
		}
		public uint FlowingParagraphCount
		{
			get;
			set;
		}
	}
}
