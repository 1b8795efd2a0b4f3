namespace IDRSNET
{
    //! \class IPageQueue
    /*!
    \brief A queue of output pages that a document output takes one after another, as they come.
    */
    public interface IPageQueue
    {
        /*!
        \brief Takes the first page out of the queue.
        \return The page, or null when the queue is empty.
        */
        CDocumentOutputPage PopFront();
    }
}
