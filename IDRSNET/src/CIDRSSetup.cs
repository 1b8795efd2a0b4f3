namespace IDRSNET
{
    //! \class CIDRSSetup
    /*!
    \brief Sets the engine's modules up from their licences, tells whether a module is ready, and
    unloads them. The OCR resources path must be set before the OCR module is set up.
    */
    public static class CIDRSSetup
    {
        /*!
        \brief Sets up the module of the licence; throws CIDRSException when the licence is refused.
        */
        public static void SetupModule(CIDRSLicense argLicense)
        {
            try{
            WGIDRSSetup.SetupModule(argLicense == null ? System.IntPtr.Zero : argLicense.GetPointer());
            }finally{System.GC.KeepAlive(argLicense);}
        }

        public static bool IsModuleReady(Module evModule)
        {
            return WGIDRSSetup.IsModuleReady(evModule);
        }

        /*!
        \brief Releases every module that was set up.
        */
        public static void Unload()
        {
            WGIDRSSetup.Unload();
        }

        /*!
        \brief The folder that holds the OCR resources (the .ilex files).
        */
        public static string ResourcesPath
        {
            get { return WGIDRSSetup.GetResourcesPath(); }
            set { WGIDRSSetup.SetResourcesPath(value); }
        }
    }
}
