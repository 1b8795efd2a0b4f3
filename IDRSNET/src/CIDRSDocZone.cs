/*
 * Managed copy of a native document zone: its type, style and bounding rectangle, pointers to a
 * table part and a text part, and a counted native array of points. Update dereferences both part
 * pointers and walks the point array to build managed objects. ToStruct works the other way: it
 * allocates native blocks for the table part, the text part and the points, and fills them through
 * each part's own ToStruct. The table and text conversions nest further, so one call converts the
 * whole tree below the zone.
 */
namespace IDRSNET
{
	using System;

	public class CIDRSDocZone
	{
		public CIDRSDocZone()
		{

		}

		~CIDRSDocZone()
		{

		}

		internal CIDRSDocZone(IDRS_DOC_ZONE _struct)
		{
			this.Update(_struct);
		}

		internal void Update(IDRS_DOC_ZONE _struct)
		{
			this.ZoneType = _struct.ztZoneType;
			this.ZoneStyle = _struct.uiZoneStyle;
			this.Coordinates = new CIDRSRect(_struct.rcCoordinates);
			// A zero pTableZone gives an all-zero native table, so TableZone becomes an object
			// with no cells rather than null. The text part below behaves the same way.
			IDRS_DOC_ZONE_TABLE _tableStruct = new IDRS_DOC_ZONE_TABLE(_struct.pTableZone);
			this.TableZone = new CIDRSDocZoneTable(_tableStruct);
			IDRS_DOC_ZONE_TEXT _textStruct = new IDRS_DOC_ZONE_TEXT(_struct.pTextZone);
			this.TextZone = new CIDRSDocZoneText(_textStruct);
			this.PointCount = _struct.uiPointCount;
			this.Points = new CIDRSPoint[_struct.uiPointCount];
			int _iSize = System.Runtime.InteropServices.Marshal.SizeOf(typeof(IDRS_POINT));
			for (int i = 0; i < this.Points.Length; i++)
			{
				IntPtr _ptr;
				// Each point is read at xPoints plus i times the marshalled IDRS_POINT size. With
				// 3 points of 8 bytes each, the reads start at offsets 0, 8 and 16.
				if (System.Runtime.InteropServices.RuntimeInformation.ProcessArchitecture == System.Runtime.InteropServices.Architecture.X86)
				{
					_ptr = new IntPtr(_struct.xPoints.ToInt32() + (i * _iSize));
				}
				else
				{
					//x64
					_ptr = new IntPtr(_struct.xPoints.ToInt64() + (i * _iSize));
				}
				IDRS_POINT _pointStruct = new IDRS_POINT(_ptr);
				this.Points[i] = new CIDRSPoint(_pointStruct);
			}
		}

		internal IDRS_DOC_ZONE ToStruct()
		{
			IDRS_DOC_ZONE _struct = new IDRS_DOC_ZONE();

			_struct.ztZoneType = this.ZoneType;
			_struct.uiZoneStyle = this.ZoneStyle;
			// Coordinates, TableZone and TextZone must be set before this call, because a zone
			// made with the parameterless constructor leaves them null.
			_struct.rcCoordinates = this.Coordinates.ToStruct();
			_struct.pTableZone = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(IDRS_DOC_ZONE_TABLE)));
			System.Runtime.InteropServices.Marshal.StructureToPtr(this.TableZone.ToStruct(), _struct.pTableZone, true);
			_struct.pTextZone = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(IDRS_DOC_ZONE_TEXT)));
			System.Runtime.InteropServices.Marshal.StructureToPtr(this.TextZone.ToStruct(), _struct.pTextZone, true);
			_struct.uiPointCount = this.PointCount;
			int _iSize = System.Runtime.InteropServices.Marshal.SizeOf(typeof(IDRS_POINT));
			// Points are written one after another from the start of the block. The loop runs
			// PointCount times, so Points must hold at least that many entries, and this method
			// does not free the blocks it allocates.
			_struct.xPoints = System.Runtime.InteropServices.Marshal.AllocHGlobal(_iSize * (int)this.PointCount);
			long _iPtr;
			if (System.Runtime.InteropServices.RuntimeInformation.ProcessArchitecture == System.Runtime.InteropServices.Architecture.X86)
			{
				_iPtr = _struct.xPoints.ToInt32();
			}
			else
			{
				//x64
				_iPtr = _struct.xPoints.ToInt64();
			}
			for (int i = 0; i < this.PointCount; i++)
			{
				IntPtr _ptr = new IntPtr(_iPtr);
				System.Runtime.InteropServices.Marshal.StructureToPtr(this.Points[i].ToStruct(), _ptr, false);
				_iPtr += _iSize;
			}

			return _struct;
		}

		public ZoneType ZoneType
		{
			get;
			set;
		}
		public uint ZoneStyle
		{
			get;
			set;
		}
		public CIDRSRect Coordinates
		{
			get;
			set;
		}
		public CIDRSDocZoneTable TableZone
		{
			get;
			set;
		}
		public CIDRSDocZoneText TextZone
		{
			get;
			set;
		}
		public uint PointCount
		{
			get;
			set;
		}
		public CIDRSPoint[] Points
		{
			get;
			set;
		}
	}
}
