/*
 * Managed copy of a native image-size record holding width, height, byte width and image size.
 * Update and ToStruct copy these field for field in both directions, and no field is computed from
 * another.
 */
namespace IDRSNET
{
	public class CIDRSImageSize
	{
		public CIDRSImageSize()
		{

		}

		~CIDRSImageSize()
		{

		}

		internal CIDRSImageSize(IDRS_IMAGE_SIZE _struct)
		{
			this.Update(_struct);
		}

		internal void Update(IDRS_IMAGE_SIZE _struct)
		{
			this.Width = _struct.uiWidth;
			this.Height = _struct.uiHeight;
			this.ByteWidth = _struct.uiByteWidth;
			this.ImageSize = _struct.uiImageSize;
		}

		internal IDRS_IMAGE_SIZE ToStruct()
		{
			return new IDRS_IMAGE_SIZE { uiWidth = this.Width, uiHeight = this.Height, uiByteWidth = this.ByteWidth, uiImageSize = this.ImageSize };
		}

		public uint Width
		{
			get;
			set;
		}
		public uint Height
		{
			get;
			set;
		}
		public uint ByteWidth
		{
			get;
			set;
		}
		public uint ImageSize
		{
			get;
			set;
		}
	}
}
