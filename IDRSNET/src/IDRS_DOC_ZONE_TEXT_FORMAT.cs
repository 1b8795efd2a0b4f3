/*
 * Native-layout form of a text-zone format: a text direction, a pointer to a flowing-paragraph
 * array and then its count, in that field order. It is read from a native address or built from a
 * CIDRSDocZoneTextFormat. The CIDRSDocZoneTextFormat path allocates a block of
 * FlowingParagraphCount entries and writes each one in turn.
 */
namespace IDRSNET
{
	using System;

	internal struct IDRS_DOC_ZONE_TEXT_FORMAT
	{
		public TextDirection tdTextDirection;
		public IntPtr xFlowingParagraphs;
		public uint uiFlowingParagraphCount;

		public IDRS_DOC_ZONE_TEXT_FORMAT(IntPtr ptr)
		{
			if (ptr != IntPtr.Zero)
			{
				this = (IDRS_DOC_ZONE_TEXT_FORMAT)System.Runtime.InteropServices.Marshal.PtrToStructure(ptr, typeof(IDRS_DOC_ZONE_TEXT_FORMAT));
			}
			else
			{
				this = new IDRS_DOC_ZONE_TEXT_FORMAT();
			}
		}

		public IDRS_DOC_ZONE_TEXT_FORMAT(CIDRSDocZoneTextFormat _class)
		{
			this.tdTextDirection = _class.TextDirection;
			int _iSize = System.Runtime.InteropServices.Marshal.SizeOf(typeof(IDRS_DOC_FLOWING_PARAGRAPH_FORMAT));
			// With a 12-byte entry and a count of 4, the block is 48 bytes and the entries land at
			// offsets 0, 12, 24 and 36.
			this.xFlowingParagraphs = System.Runtime.InteropServices.Marshal.AllocHGlobal(_iSize * (int)_class.FlowingParagraphCount);
			long _iPtr;
			if (System.Runtime.InteropServices.RuntimeInformation.ProcessArchitecture == System.Runtime.InteropServices.Architecture.X86)
			{
				_iPtr = this.xFlowingParagraphs.ToInt32();
			}
			else
			{
				//x64
				_iPtr = this.xFlowingParagraphs.ToInt64();
			}
			for (int i = 0; i < _class.FlowingParagraphCount; i++)
			{
				IntPtr _ptr = new IntPtr(_iPtr);
				System.Runtime.InteropServices.Marshal.StructureToPtr(_class.FlowingParagraphs[i].ToStruct(), _ptr, false);
				_iPtr += _iSize;
			}
			this.uiFlowingParagraphCount = _class.FlowingParagraphCount;
		}
	}
}
