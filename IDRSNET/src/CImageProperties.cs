namespace IDRSNET
{
    //! \class CImageProperties
    /*!
    \brief Properties of an image; holds the colour modes that an image can have.
    */
    public class CImageProperties
    {
        /*!
        \brief The colour mode of an image, which sets its pixel layout (see CImage::SetPixels).
        */
        public enum ColorMode
        {
            /// <summary>
            /// The numeric values are explicit, so each mode keeps its number even if members are
            /// reordered or added.
            /// </summary>
            ColorModeBlackAndWhite = 0,
            ColorModeGreyscale = 1,
            ColorModeColor = 2
        }
    }
}
