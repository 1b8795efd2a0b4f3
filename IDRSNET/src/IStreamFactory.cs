namespace IDRSNET
{
    //! \class IStreamFactory
    /*!
    \brief Gives a split document output a stream for each document that it writes.
    */
    public interface IStreamFactory
    {
        /*!
        \brief A new stream, open for writing, for the next document.
        */
        System.IO.Stream CreateNewStream();
    }
}
