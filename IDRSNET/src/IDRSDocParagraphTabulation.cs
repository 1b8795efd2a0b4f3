/*
 * Carries one tab stop between native and managed form. It has four plain fields and no pointers,
 * so conversion in either direction is a field-by-field copy with no allocation.
 */
using System.Runtime.InteropServices;

namespace IDRSNET
{
	/// <summary>
	/// Fields map by position under sequential layout, two uints and then two bytes; Reserved is
	/// copied through like the others, not zeroed.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct IDRS_DOC_PARAGRAPH_TABULATION
	{
		#region Members
		public uint uiStopValue;
		public uint uiReserved;
		public byte atAlign;
		public byte tlTabLeader;
		#endregion

		#region Constructor/Destructor
		/// <summary>
		/// A zero pointer gives an all-zero tab stop.
		/// </summary>
		public IDRS_DOC_PARAGRAPH_TABULATION(System.IntPtr ptr)
		{
			if (ptr != System.IntPtr.Zero) {
				this = Marshal.PtrToStructure<IDRS_DOC_PARAGRAPH_TABULATION>(ptr);
			} else {
				this = new IDRS_DOC_PARAGRAPH_TABULATION();
			}
		}

		public IDRS_DOC_PARAGRAPH_TABULATION(CIDRSDocParagraphTabulation _class)
		{
			uiStopValue = _class.StopValue;
			uiReserved = _class.Reserved;
			atAlign = _class.Align;
			tlTabLeader = _class.TabLeader;
		}
		#endregion
	}

	public class CIDRSDocParagraphTabulation
	{
		#region Constructor/Destructor
		public CIDRSDocParagraphTabulation()
		{ }
		~CIDRSDocParagraphTabulation()
		{ }

		internal CIDRSDocParagraphTabulation(IDRS_DOC_PARAGRAPH_TABULATION _struct)
		{
			Update(_struct);
		}
		#endregion

		#region Internal methods
		internal void Update(IDRS_DOC_PARAGRAPH_TABULATION _struct)
		{
			StopValue = _struct.uiStopValue;
			Reserved = _struct.uiReserved;
			Align = _struct.atAlign;
			TabLeader = _struct.tlTabLeader;
		}

		/// <summary>
		/// Returns a value copy, which CIDRSDocParagraphStyle writes into its own tab-stop array.
		/// </summary>
		internal IDRS_DOC_PARAGRAPH_TABULATION ToStruct()
		{
			return new IDRS_DOC_PARAGRAPH_TABULATION {
				uiStopValue = StopValue,
				uiReserved = Reserved,
				atAlign = Align,
				tlTabLeader = TabLeader
			};
		}
		#endregion

		#region Properties
		public uint StopValue { get; set; }
		public uint Reserved { get; set; }
		public byte Align { get; set; }
		public byte TabLeader { get; set; }
		#endregion
	}
}
