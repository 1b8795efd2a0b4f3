/*
 * Holds the FileFormat enumeration. Its numbering skips 4 and 7 to 9, so IDRS_JBIG_2 is 6 and
 * IDRS_PDF is 11.
 */
namespace IDRSNET
{
    public class CImageFileFormat
    {
        public enum FileFormat
        {
            IDRS_TIFF = 0,
            IDRS_PNG,
            IDRS_JPEG,
            IDRS_BMP,
            IDRS_JPEG_2000 = 5,
            IDRS_JBIG_2,
            IDRS_CUSTOM = 10,
            IDRS_PDF,
        };


        public CImageFileFormat()
        {

        }

    }
}
