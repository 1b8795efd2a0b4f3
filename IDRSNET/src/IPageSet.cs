namespace IDRSNET
{
    //! \class IPageSet
    /*!
    \brief A set of output pages read one after another from a position, as a document output reads them.
    */
    public interface IPageSet
    {
        /*!
        \brief The number of pages in the set.
        */
        uint GetPageCount();

        /*!
        \brief Moves the read position by iOffset pages from spSeekPosition.
        \return The new position.
        */
        uint Seek(int iOffset, IDRS_SEEK_POSITION spSeekPosition);

        /*!
        \brief The page at the read position, which then moves on; null past the last page.
        */
        CDocumentOutputPage GetNextPage();
    }
}
