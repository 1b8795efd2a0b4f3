/*
 * Managed copy of a native geometrical shape: bounding rectangle, skew angle, height, width,
 * centre point, shape type and colour id. Update wraps the nested rectangle and point in their
 * managed classes. ToStruct converts them back through their own ToStruct and copies the scalar
 * fields directly.
 */
namespace IDRSNET
{
	public class CIDRSGeometricalShape
	{
		public CIDRSGeometricalShape()
		{

		}

		~CIDRSGeometricalShape()
		{

		}

		internal CIDRSGeometricalShape(IDRS_GEOMETRICAL_SHAPE _struct)
		{
			this.Update(_struct);
		}

		internal void Update(IDRS_GEOMETRICAL_SHAPE _struct)
		{
			this.Coordinates = new CIDRSRect(_struct.rcCoordinates);
			this.SkewAngle = _struct.dSkewAngle;
			this.Height = _struct.uiHeight;
			this.Width = _struct.uiWidth;
			this.Center = new CIDRSPoint(_struct.ptCenter);
			this.GeometricalShapeType = _struct.gstGeometricalShapeType;
			this.ColorId = _struct.uiColorId;
		}

		internal IDRS_GEOMETRICAL_SHAPE ToStruct()
		{
			// Coordinates and Center must be non-null, because the parameterless constructor
			// leaves both unset.
			return new IDRS_GEOMETRICAL_SHAPE { rcCoordinates = this.Coordinates.ToStruct(), dSkewAngle = this.SkewAngle, uiHeight = this.Height, uiWidth = this.Width, ptCenter = this.Center.ToStruct(), gstGeometricalShapeType = this.GeometricalShapeType, uiColorId = this.ColorId };
		}

		public CIDRSRect Coordinates
		{
			get;
			set;
		}
		public double SkewAngle
		{
			get;
			set;
		}
		public uint Height
		{
			get;
			set;
		}
		public uint Width
		{
			get;
			set;
		}
		public CIDRSPoint Center
		{
			get;
			set;
		}
		public IDRS_GEOMETRICAL_SHAPE_TYPE GeometricalShapeType
		{
			get;
			set;
		}
		public uint ColorId
		{
			get;
			set;
		}
	}
}
