namespace IDRSNET
{
    //! \class IOutputProgress
    /*!
    \brief Told of a document output's progress; it can stop the output.
    */
    public interface IOutputProgress
    {
        /*!
        \brief A page is about to be written.
        \param [in] uiPageIndex The page's index, from 0.
        */
        void BeginPageProcess(uint uiPageIndex);

        /*!
        \brief Asked before each page, after BeginPageProcess.
        \return true to stop the output; what was written stays.
        */
        bool GetAbortFlag();
    }
}
