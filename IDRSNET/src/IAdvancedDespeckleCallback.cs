namespace IDRSNET
{
    //! \class IAdvancedDespeckleCallback
    /*!
    \brief Decides, during a despeckle, which blobs (connected groups of black pixels) are removed.
    */
    public interface IAdvancedDespeckleCallback
    {
        /*!
        \brief Called once for each blob, with the height and width of its bounding box and its pixel count.
        \return true to remove the blob (it turns white), false to keep it.
        */
        bool RemoveBlobTest(uint uiBlobHeight, uint uiBlobWidth, uint uiBlobPixelsCount);
    }
}
