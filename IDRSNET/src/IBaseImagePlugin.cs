namespace IDRSNET
{
    //! \class IBaseImagePlugin
    /*!
    \brief An image plugin that a document output is created with.
    */
    public interface IBaseImagePlugin
    {
    }
}
