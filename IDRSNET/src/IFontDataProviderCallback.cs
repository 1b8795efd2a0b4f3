namespace IDRSNET
{
    //! \class IFontDataProviderCallback
    /*!
    \brief A document output's font provider; CDocumentOutput.FontDataProvider takes it.
    */
    public interface IFontDataProviderCallback
    {
    }
}
