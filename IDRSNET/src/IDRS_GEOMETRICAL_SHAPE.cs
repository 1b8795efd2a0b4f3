/*
 * Native-layout geometrical shape whose rectangle and point records are stored inline rather than
 * by pointer. It is read from a native address or copied from a CIDRSGeometricalShape, whose
 * Coordinates and Center must then be non-null.
 */
namespace IDRSNET
{
	using System;

	internal struct IDRS_GEOMETRICAL_SHAPE
	{
		/// <summary>
		/// Declaration order sets the marshalled layout, so the fields must keep the native order.
		/// </summary>
		public IDRS_RECT rcCoordinates;
		public double dSkewAngle;
		public uint uiHeight;
		public uint uiWidth;
		public IDRS_POINT ptCenter;
		public IDRS_GEOMETRICAL_SHAPE_TYPE gstGeometricalShapeType;
		public uint uiColorId;

		public IDRS_GEOMETRICAL_SHAPE(IntPtr ptr)
		{
			if (ptr != IntPtr.Zero)
			{
				this = (IDRS_GEOMETRICAL_SHAPE)System.Runtime.InteropServices.Marshal.PtrToStructure(ptr, typeof(IDRS_GEOMETRICAL_SHAPE));
			}
			else
			{
				this = new IDRS_GEOMETRICAL_SHAPE();
			}
		}

		public IDRS_GEOMETRICAL_SHAPE(CIDRSGeometricalShape _class)
		{
			this.rcCoordinates = _class.Coordinates.ToStruct();
			this.dSkewAngle = _class.SkewAngle;
			this.uiHeight = _class.Height;
			this.uiWidth = _class.Width;
			this.ptCenter = _class.Center.ToStruct();
			this.gstGeometricalShapeType = _class.GeometricalShapeType;
			this.uiColorId = _class.ColorId;
		}
	}
}
