/*
 * Maps a geometrical shape between a managed object and its sequential native record: rectangle,
 * skew angle, size, center point, shape type and color. Update and ToStruct copy the same seven
 * fields in opposite directions, wrapping or unwrapping the nested rectangle, point and color
 * through their own classes. The record's two constructors either read a record from native memory
 * or build one from a managed object.
 */
using System;
using System.Runtime.InteropServices;

namespace IDRSNET
{
    /// 
    /// \ingroup idrsnet
    /// 
    /// \brief Geometrical shape instance.
    /// 
    public class CIDRSDocGeometricalShape
    {
        /// \internal
        public CIDRSDocGeometricalShape()
        {

        }
        /// \internal
        ~CIDRSDocGeometricalShape()
        {

        }
        /// \internal
        internal CIDRSDocGeometricalShape(
            IDRS_DOC_GEOMETRICAL_SHAPE _struct
        )
        {
            Update(_struct);
        }
        /// \internal
        internal void Update(IDRS_DOC_GEOMETRICAL_SHAPE _struct)
        {
            Coordinates = new CIDRSRect(_struct.rcCoordinates);
            SkewAngle = _struct.dSkewAngle;
            Height = _struct.uiHeight;
            Width = _struct.uiWidth;
            Center = new CIDRSPoint(_struct.ptCenter);
            GeometricalShapeType = _struct.gstGeometricalShapeType;
            Shape = new CIDRSColor(_struct.clrShape);
        }
        /// \internal
        internal IDRS_DOC_GEOMETRICAL_SHAPE ToStruct()
        {
            IDRS_DOC_GEOMETRICAL_SHAPE _struct = new IDRS_DOC_GEOMETRICAL_SHAPE();
            // Coordinates, Center and Shape are dereferenced here, and the parameterless
            // constructor leaves them null. They must be set before calling ToStruct, or a
            // NullReferenceException follows.
            _struct.rcCoordinates = Coordinates.ToStruct();
            _struct.dSkewAngle = SkewAngle;
            _struct.uiHeight = Height;
            _struct.uiWidth = Width;
            _struct.ptCenter = Center.ToStruct();
            _struct.gstGeometricalShapeType = GeometricalShapeType;
            _struct.clrShape = Shape.ToStruct();
            return _struct;
        }
        /// \brief Coordinates of this shape
        public CIDRSRect Coordinates { get; set; }
        /// \brief Skew angle of shape
        public double SkewAngle { get; set; }
        /// \internal
        public uint Height { get; set; }
        /// \internal
        public uint Width { get; set; }
        /// \brief Center of shape
        public CIDRSPoint Center { get; set; }
        /// \internal
        public IDRS_GEOMETRICAL_SHAPE_TYPE GeometricalShapeType { get; set; }
        /// \brief Predominate color of shape
        public CIDRSColor Shape { get; set; }
    }

#pragma warning disable 1591
    // Fields are laid out in declaration order to match the native record. The rectangle, point
    // and color are embedded by value, not pointed to.
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
#pragma warning restore 1591
    internal struct IDRS_DOC_GEOMETRICAL_SHAPE
    {
        public IDRS_RECT rcCoordinates;
        public double dSkewAngle;
        public uint uiHeight;
        public uint uiWidth;
        public IDRS_POINT ptCenter;
        public IDRS_GEOMETRICAL_SHAPE_TYPE gstGeometricalShapeType;
        public IDRS_COLOR clrShape;

        public IDRS_DOC_GEOMETRICAL_SHAPE(IntPtr ptr)
        {
            // A zero pointer yields a zeroed record rather than a read from address zero.
            if (IntPtr.Zero != ptr)
            {
                this = Marshal.PtrToStructure<IDRS_DOC_GEOMETRICAL_SHAPE>(ptr);
                return;
            }
            this = new IDRS_DOC_GEOMETRICAL_SHAPE();
        }
        /// <summary>
        /// Performs the same conversion as ToStruct, written as a constructor, and likewise needs
        /// non-null Coordinates, Center and Shape.
        /// </summary>
        public IDRS_DOC_GEOMETRICAL_SHAPE(CIDRSDocGeometricalShape _class)
        {
            this.rcCoordinates = _class.Coordinates.ToStruct();
            this.dSkewAngle = _class.SkewAngle;
            this.uiHeight = _class.Height;
            this.uiWidth = _class.Width;
            this.ptCenter = _class.Center.ToStruct();
            this.gstGeometricalShapeType = _class.GeometricalShapeType;
            this.clrShape = _class.Shape.ToStruct();
        }
    }
}
