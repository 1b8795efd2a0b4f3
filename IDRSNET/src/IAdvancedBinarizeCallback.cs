namespace IDRSNET
{
    //! \class IAdvancedBinarizeCallback
    /*!
    \brief Decides, during a binarization, which colours of the source are removed (turn white).
    */
    public interface IAdvancedBinarizeCallback
    {
        /*!
        \brief Called once for each distinct colour of the source image.
        \return true to remove the colour, false to binarize it as usual.
        */
        bool RemovePixel(byte ucRed, byte ucGreen, byte ucBlue);
    }
}
