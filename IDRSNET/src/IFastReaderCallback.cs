using System;

namespace IDRSNET
{
    //! \interface IFastReaderCallback
    /*!
    \brief The caller's side of a fast read: it hands the images over and is told what was read in them.
    */
    public interface IFastReaderCallback
    {
        /*!
        \brief Hands over the next black-and-white image to read.
        \param [out] uiWidth The image width, in pixels.
        \param [out] uiHeight The image height, in pixels.
        \param [out] uiResolution The image resolution, in dots per inch.
        \param [out] pbPixels The pixels: 1 bit a pixel, 1 = black, the most significant bit first, each row padded to a whole byte.
        \return false when there is no image left to read.
        */
        bool OnNextBlackAndWhiteImage(ref UInt32 uiWidth, ref UInt32 uiHeight, ref UInt32 uiResolution, out Byte[] pbPixels);

        /*!
        \brief A line of text starts.
        \param [in] rcLinePosition The line's rectangle.
        */
        void OnStartLine(CIDRSRect rcLinePosition);

        /*!
        \brief The current line of text ends.
        */
        void OnEndLine();

        /*!
        \brief A word starts in the current line.
        \param [in] rcWordPosition The word's rectangle.
        */
        void OnStartWord(CIDRSRect rcWordPosition);

        /*!
        \brief The current word ends.
        */
        void OnEndWord();

        /*!
        \brief A text element of the current word was read.
        \param [in] wstrValue The text read.
        \param [in] uiStatus Its score; the advanced decision's score when one is set.
        \param [in] rcPosition The text element's rectangle.
        \param [in] ui32Attributes Its attributes.
        */
        void OnReadTextElement(string wstrValue, uint uiStatus, CIDRSRect rcPosition, uint ui32Attributes);

        /*!
        \brief Another reading of the last text element.
        \param [in] wstrValue The text of that reading.
        \param [in] uiStatus Its score.
        */
        void OnReadAlternativeTextElement(string wstrValue, uint uiStatus);

        /*!
        \brief A barcode was read.
        \param [in] wstrValue The barcode's value.
        \param [in] uiStatus Its score.
        \param [in] uiType Its type, an IDRS_BARCODE_TYPE value.
        \param [in] rcPosition The barcode's rectangle.
        */
        void OnReadBarcode(string wstrValue, uint uiStatus, uint uiType, CIDRSRect rcPosition);
    }
}
