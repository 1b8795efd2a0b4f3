/*
 * Managed copy of a native font record holding a typeface id, a size and a stretch. Update copies
 * the three native fields in, and ToStruct copies them back out unchanged.
 */
namespace IDRSNET
{
	public class CIDRSFont
	{
		public CIDRSFont()
		{

		}

		~CIDRSFont()
		{

		}

		internal CIDRSFont(IDRS_FONT _struct)
		{
			this.Update(_struct);
		}

		internal void Update(IDRS_FONT _struct)
		{
			this.TypefaceId = _struct.uiTypefaceId;
			this.Size = _struct.uiSize;
			this.Stretch = _struct.uiStretch;
		}

		internal IDRS_FONT ToStruct()
		{
			return new IDRS_FONT { uiTypefaceId = this.TypefaceId, uiSize = this.Size, uiStretch = this.Stretch };
		}

		public uint TypefaceId
		{
			get;
			set;
		}
		public uint Size
		{
			get;
			set;
		}
		public uint Stretch
		{
			get;
			set;
		}
	}
}
