/*
 * Managed copy of a native list record: a one-byte type and style, a start value, a single post
 * character and a bounding rectangle. Update and ToStruct copy the fields one to one and convert
 * the rectangle through CIDRSRect.
 */
namespace IDRSNET
{
	using System;

	public class CIDRSList
	{
		public CIDRSList()
		{

		}

		~CIDRSList()
		{

		}

		internal CIDRSList(IDRS_LIST _struct)
		{
			this.Update(_struct);
		}

		internal void Update(IDRS_LIST _struct)
		{
			this.Type = _struct.ucType;
			this.Style = _struct.ucStyle;
			this.Start = _struct.uiStart;
			this.Post = _struct.wcPost;
			this.Coordinates = new CIDRSRect(_struct.rcCoordinates);
		}

		internal IDRS_LIST ToStruct()
		{
			// Coordinates must be set before this call, because the parameterless constructor
			// leaves it null.
			return new IDRS_LIST { ucType = this.Type, ucStyle = this.Style, uiStart = this.Start, wcPost = this.Post, rcCoordinates = this.Coordinates.ToStruct() };
		}

		public byte Type
		{
			get;
			set;
		}
		public byte Style
		{
			get;
			set;
		}
		public uint Start
		{
			get;
			set;
		}
		public char Post
		{
			get;
			set;
		}
		public CIDRSRect Coordinates
		{
			get;
			set;
		}
	}
}
