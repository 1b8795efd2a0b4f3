using System;

namespace IDRSNET
{
    //! \class CBarcodeDetailedParameters
    /*!
    \brief Options for barcode reading.
    */
    public class CBarcodeDetailedParameters : IDisposable
    {
        private WGBarcodeDetailedParameters m_wgInstance;
        private bool m_disposedValue;

        /// <summary>
        /// When isFromCreate is false, the native parameters are borrowed and are not freed on
        /// Dispose.
        /// </summary>
        internal CBarcodeDetailedParameters(IntPtr ptr,bool isFromCreate=false)
        {
            m_wgInstance = new WGBarcodeDetailedParameters(ptr,isFromCreate);
        }

        /*!
        \brief Constructor for a detailed barcode options object.
        \sa CBarcodeDetailedParameters::~CBarcodeDetailedParameters
        */
        public CBarcodeDetailedParameters()
        {
            try{
            m_wgInstance = new WGBarcodeDetailedParameters();
            m_wgInstance.Create();
            }
            finally
            {
            GC.KeepAlive(this);
            }}

        /// <summary>
        /// The finalizer frees the native parameters only if Dispose has not already run.
        /// </summary>
        ~CBarcodeDetailedParameters()
        {
            if(!m_disposedValue)
            {
                m_wgInstance.Destroy();
                m_wgInstance = null;
                m_disposedValue = true;
            }
        }

        /*!
        \brief disposes of the calling object.
        \sa CBarcodeDetailedParameters::CBarcodeDetailedParameters
        */
        public virtual void Dispose()
        {
            // The guard flag makes Dispose idempotent. Destroy runs at most once per instance.
            if(!m_disposedValue)
            {
                m_wgInstance.Destroy();
                m_wgInstance = null;
                m_disposedValue = true;
            }
            // Finalization is suppressed so the native object is not destroyed again.
            GC.SuppressFinalize(this);
        }

        internal virtual IntPtr GetPointer()
        {
            return m_wgInstance.GetPointer();
        }

        internal virtual void SetPointer(IntPtr ptr)
        {
            m_wgInstance.SetPointer(ptr);
        }

        /*!
        \brief Enables or disables a specific barcode engine.
        \param [in] uiBarcodeEngine A barcode engine, as provided in IDRS_BARCODE_ENGINE.
        \param [in] bEnable true to enable barcode engine, false otherwise.
        \sa CBarcodeDetailedParameters::IsBarcodeEngineEnabled, IDRS_BARCODE_ENGINE
        */
        public void EnableBarcodeEngine(UInt32 uiBarcodeEngine, 
                                bool bEnable)
        {
            try{
            m_wgInstance.EnableBarcodeEngine(uiBarcodeEngine,
                                            bEnable);
            }
            finally
            {
            GC.KeepAlive(uiBarcodeEngine );
            GC.KeepAlive(bEnable );
            // Keeping this alive covers the whole native call. The KeepAlive calls on value
            // arguments have no effect on collection.
            GC.KeepAlive(this);
            }}

        /*!
        \brief Determines if both the requested engine and the zone property exists and therefore the requested engine is enabled.
        \param [in] uiBarcodeEngine A barcode engine, as provided in IDRS_BARCODE_ENGINE.
        \return true if the provided barcode engine is enabled, false otherwise.
        \sa CBarcodeDetailedParameters::EnableBarcodeEngine, IDRS_BARCODE_ENGINE
        */
        public bool IsBarcodeEngineEnabled(UInt32 uiBarcodeEngine)
        {
            try{
            return m_wgInstance.IsBarcodeEngineEnabled(uiBarcodeEngine);
            }
            finally
            {
            GC.KeepAlive(uiBarcodeEngine );
            GC.KeepAlive(this);
            }}

        /*!
        \brief Setting the height of the barcode's lines.
        \param [in] uiBarcodeEngine A barcode engine, as provided in IDRS_BARCODE_ENGINE.
        \param [in] ucMinWorkDepth Minimal value for this engine's work depth.
        \param [in] ucMaxWorkDepth Maximal value for this engine's work depth.
        \sa CBarcodeDetailedParameters::GetWorkDepthRange, IDRS_BARCODE_ENGINE
        */
        public void SetWorkDepthRange(UInt32 uiBarcodeEngine, 
                                byte ucMinWorkDepth, 
                                byte ucMaxWorkDepth)
        {
            try{
            m_wgInstance.SetWorkDepthRange(uiBarcodeEngine,
                                            ucMinWorkDepth,
                                            ucMaxWorkDepth);
            }
            finally
            {
            GC.KeepAlive(uiBarcodeEngine );
            GC.KeepAlive(ucMinWorkDepth );
            GC.KeepAlive(ucMaxWorkDepth );
            // Keeps this object alive for the native call. The minimum and maximum are passed
            // through without any range check here.
            GC.KeepAlive(this);
            }}

        /*!
        \brief Getting the height of the barcode's lines.
        \param [in] uiBarcodeEngine A barcode engine, as provided in IDRS_BARCODE_ENGINE.
        \param [out] rucMinWorkDepth Address of a variable to which the minimal value for the engine's work depth is copied.
        \param [out] rucMaxWorkDepth Address of a variable to which the maximal value for the engine's work depth is copied.
        \sa CBarcodeDetailedParameters::SetWorkDepthRange, IDRS_BARCODE_ENGINE
        */
        public void GetWorkDepthRange(UInt32 uiBarcodeEngine, 
                                ref byte rucMinWorkDepth, 
                                ref byte rucMaxWorkDepth)
        {
            try{
            // Both values are written through the references by the wrapper call.
            m_wgInstance.GetWorkDepthRange(uiBarcodeEngine,
                                            ref rucMinWorkDepth,
                                            ref rucMaxWorkDepth);
            }
            finally
            {
            GC.KeepAlive(uiBarcodeEngine );
            GC.KeepAlive(rucMinWorkDepth );
            GC.KeepAlive(rucMaxWorkDepth );
            // Keeps this object alive until the values have been written back.
            GC.KeepAlive(this);
            }}

        /*!
        \brief Used to set the exact excepted height of the barcode, or remove the exact excepted height value.
        \param [in] uiBarcodeEngine A barcode engine, as provided in IDRS_BARCODE_ENGINE.
        \param [in] ucWorkDepth Value of exact excepted height of the barcode, or for IDRS_BARCODE_NO_SPECIFIC_WORK_DEPTH - removes the exact excepted height value from the barcode options instance.
        \sa CBarcodeDetailedParameters::GetSpecificWorkDepth, CBarcodeDetailedParameters::HasSpecificWorkDepth, IDRS_BARCODE_ENGINE
        */
        public void SetSpecificWorkDepth(UInt32 uiBarcodeEngine, 
                                byte ucWorkDepth=255)
        {
            try{
            // The work depth value is forwarded unchanged. This method does not check it.
            m_wgInstance.SetSpecificWorkDepth(uiBarcodeEngine,
                                                ucWorkDepth);
            }
            finally
            {
            GC.KeepAlive(uiBarcodeEngine );
            GC.KeepAlive(ucWorkDepth );
            GC.KeepAlive(this);
            }}

        /*!
        \brief Used to get the exact excepted height of the barcode.
        \note You should check if the exact excepted height value is initialized before calling the get function.
        \param [in] uiBarcodeEngine A barcode engine, as provided in IDRS_BARCODE_ENGINE.
        \sa CBarcodeDetailedParameters::HasSpecificWorkDepth, CBarcodeDetailedParameters::SetSpecificWorkDepth, IDRS_BARCODE_ENGINE
        */
        public byte GetSpecificWorkDepth(UInt32 uiBarcodeEngine)
        {
            try{
            return m_wgInstance.GetSpecificWorkDepth(uiBarcodeEngine);
            }
            finally
            {
            GC.KeepAlive(uiBarcodeEngine );
            // Keeps this object alive until the native result returns.
            GC.KeepAlive(this);
            }}

        /*!
        \brief Used to verify if the exact excepted height value was initialized to some valid value (different than IDRS_BARCODE_NO_SPECIFIC_WORK_DEPTH).
        \param [in] uiBarcodeEngine A barcode engine, as provided in IDRS_BARCODE_ENGINE.
        \return A Boolean value indicating whether the exact excepted height value was initialized to some valid value (different than IDRS_BARCODE_NO_SPECIFIC_WORK_DEPTH).
        \sa CBarcodeDetailedParameters::GetSpecificWorkDepth, CBarcodeDetailedParameters::SetSpecificWorkDepth, IDRS_BARCODE_ENGINE
        */
        public bool HasSpecificWorkDepth(UInt32 uiBarcodeEngine)
        {
            try{
            return m_wgInstance.HasSpecificWorkDepth(uiBarcodeEngine);
            }
            finally
            {
            GC.KeepAlive(uiBarcodeEngine );
            // Keeps this object alive for the native query.
            GC.KeepAlive(this);
            }}

        /*!
        \brief Changes the priority of the barcode engine, with respect to the engine's current priority.
        \param [in] uiBarcodeEngine A barcode engine, as provided in IDRS_BARCODE_ENGINE.
        \param [in] bepPriorityChange This enum defines the engine's new priority.
        \sa CBarcodeDetailedParameters::GetEnginePriority, IDRS_BARCODE_ENGINE, IDRS_BARCODE_ENGINE_PRIORITY_CHANGE
        */
        public void ModifyEnginePriority(UInt32 uiBarcodeEngine, 
                                        IDRS_BARCODE_ENGINE_PRIORITY_CHANGE bepPriorityChange)
        {
            try{
            m_wgInstance.ModifyEnginePriority(uiBarcodeEngine,
                                                bepPriorityChange);
            }
            finally
            {
            GC.KeepAlive(uiBarcodeEngine );
            GC.KeepAlive(bepPriorityChange );
            // Keeps this object alive while the native side applies the priority change.
            GC.KeepAlive(this);
            }}

        /*!
        \brief Gets the priority of the requested barcode engine.
        \note A lower priority value indicates that the engine should be used first.
        \param [in] uiBarcodeEngine A barcode engine, as provided in IDRS_BARCODE_ENGINE.
        \return The priority of <tt>uiBarcodeEngine</tt>. A smaller value means higher priority.
        \sa CBarcodeDetailedParameters::ModifyEnginePriority, IDRS_BARCODE_ENGINE
        */
        public UInt32 GetEnginePriority(UInt32 uiBarcodeEngine)
        {
            try{
            return m_wgInstance.GetEnginePriority(uiBarcodeEngine);
            }
            finally
            {
            GC.KeepAlive(uiBarcodeEngine );
            // Keeps this object alive until the priority is returned.
            GC.KeepAlive(this);
            }}

        /*!
        \brief  Enables or disables a specific barcode type for a specific engine. The specific barcode type that is to be enabled or disabled may be one of the standard types (IDRS_BARCODE_TYPE) or a specific one, of Extra type (as value of IDRS_BARCODE_TYPE), in which case the third parameter isn't relevant.
        \param [in] uiBarcodeEngine A barcode engine, as provided in IDRS_BARCODE_ENGINE.
        \param [in] evBarcodeType A barcode type, as provided in IDRS_BARCODE_TYPE. If \p evBarcodeType parameter has the value <tt>IDRS_BARCODE_EXTRA</tt>, the \p uiCustomBarcodeType parameter should also be provided and is relevant.
        \param [in] uiCustomBarcodeType If the barcode type is Extra type (the second parameter has the value <tt>IDRS_BARCODE_EXTRA</tt>), the specific barcode type is provided here, as provided in IDRS_BARCODE_TYPE.
        \param [in] bEnabled The value <tt>true</tt> enables the barcode type, the value <tt>false</tt> disables it.
        \sa CBarcodeDetailedParameters::IsBarcodeTypeForEngineEnabled, IDRS_BARCODE_ENGINE
        */
        public void EnableBarcodeTypeForEngine(UInt32 uiBarcodeEngine, 
                                                IDRS_BARCODE_TYPE evBarcodeType, 
                                                UInt32 uiCustomBarcodeType,
                                                bool bEnabled)
        {
            try{
            // All four arguments are forwarded in the same order. uiCustomBarcodeType is passed
            // even when it is not used.
            m_wgInstance.EnableBarcodeTypeForEngine(uiBarcodeEngine,
                                                    evBarcodeType,
                                                    uiCustomBarcodeType,
                                                    bEnabled);
            }
            finally
            {
            GC.KeepAlive(uiBarcodeEngine );
            GC.KeepAlive(evBarcodeType );
            GC.KeepAlive(uiCustomBarcodeType );
            GC.KeepAlive(bEnabled );
            // Keeps this object alive for the native update.
            GC.KeepAlive(this);
            }}

        /*!
        \brief Checks whether a specific barcode type is enabled for a specific engine, or not.
        \param [in] uiBarcodeEngine A barcode engine, as provided in IDRS_BARCODE_ENGINE.
        \param [in] evBarcodeType A barcode type, as provided in IDRS_BARCODE_TYPE. If \p evBarcodeType parameter has the value <tt>IDRS_BARCODE_EXTRA</tt>, the \p uiCustomBarcodeType parameter should also be provided and is relevant.
        \param [in] uiCustomBarcodeType If the barcode type is Extra type (the second parameter has the value <tt>IDRS_BARCODE_EXTRA</tt>), the specific barcode type is provided here, as provided in IDRS_BARCODE_TYPE.
        \return <tt>true</tt> if the specified barcode type already is enabled for the engine, otherwise <tt>false</tt>.
        \sa CBarcodeDetailedParameters::EnableBarcodeTypeForEngine, IDRS_BARCODE_ENGINE
        */
        public bool IsBarcodeTypeForEngineEnabled(UInt32 uiBarcodeEngine, 
                                                    IDRS_BARCODE_TYPE evBarcodeType, 
                                                    UInt32 uiCustomBarcodeType)
        {
            try{
            return m_wgInstance.IsBarcodeTypeForEngineEnabled(uiBarcodeEngine,
                                                                evBarcodeType,
                                                                uiCustomBarcodeType);
            }
            finally
            {
            GC.KeepAlive(uiBarcodeEngine );
            GC.KeepAlive(evBarcodeType );
            GC.KeepAlive(uiCustomBarcodeType );
            // Keeps this object alive for the native query.
            GC.KeepAlive(this);
            }}

        /*!
        \brief Sets the confidence threshold specific to the barcode engine and barcode type.
        \note The default value of the threshold is <tt>IDRS_BARCODE_DEFAULT_THRESHOLD</tt> and means that the confidence is computed internally, using no standard threshold.
        \param [in] uiBarcodeEngine A barcode engine, as provided in IDRS_BARCODE_ENGINE.
        \param [in] evBarcodeType A barcode type, as provided in IDRS_BARCODE_TYPE. If \p evBarcodeType parameter has the value <tt>IDRS_BARCODE_EXTRA</tt>, the \p uiCustomBarcodeType parameter should also be provided and is relevant.
        \param [in] uiCustomBarcodeType If the barcode type is Extra type (the second parameter has the value <tt>IDRS_BARCODE_EXTRA</tt>), the specific barcode type is provided here, as provided in IDRS_BARCODE_TYPE.
        \param [in] ucThreshold Value of the decision threshold for recognition, given by the user.
        \sa CBarcodeDetailedParameters::GetEngineConfidenceThresholdForBarcodeType, IDRS_BARCODE_ENGINE
        */
        public void SetEngineConfidenceThresholdForBarcodeType(UInt32 uiBarcodeEngine, 
                                                            IDRS_BARCODE_TYPE evBarcodeType, 
                                                            UInt32 uiCustomBarcodeType, 
                                                            byte ucThreshold)
        {
            try{
            // The threshold byte is forwarded without validation.
            m_wgInstance.SetEngineConfidenceThresholdForBarcodeType(uiBarcodeEngine,
                                                                    evBarcodeType,
                                                                    uiCustomBarcodeType,
                                                                    ucThreshold);
            }
            finally
            {
            GC.KeepAlive(uiBarcodeEngine );
            GC.KeepAlive(evBarcodeType );
            GC.KeepAlive(uiCustomBarcodeType );
            GC.KeepAlive(ucThreshold );
            // Keeps this object alive until the native setter returns.
            GC.KeepAlive(this);
            }}

        /*!
        \brief  Gets the confidence threshold for a specific barcode engine and barcode type.
        \param [in] uiBarcodeEngine A barcode engine, as provided in IDRS_BARCODE_ENGINE.
        \param [in] evBarcodeType A barcode type, as provided in IDRS_BARCODE_TYPE. If \p evBarcodeType parameter has the value <tt>IDRS_BARCODE_EXTRA</tt>, the \p uiCustomBarcodeType parameter should also be provided and is relevant.
        \param [in] uiCustomBarcodeType If the barcode type is Extra type (the second parameter has the value <tt>IDRS_BARCODE_EXTRA</tt>), the specific barcode type is provided here, as an UInt32. The specific type of Extra type is first provided in an entity of type IDRS_BARCODE_TYPE.
        \return Confidence threshold specific to the provided engine and barcode type.
        \sa CBarcodeDetailedParameters::SetEngineConfidenceThresholdForBarcodeType, IDRS_BARCODE_ENGINE
        */
        public byte GetEngineConfidenceThresholdForBarcodeType(UInt32 uiBarcodeEngine, 
                                                            IDRS_BARCODE_TYPE evBarcodeType, 
                                                            UInt32 uiCustomBarcodeType)
        {
            try{
            return m_wgInstance.GetEngineConfidenceThresholdForBarcodeType(uiBarcodeEngine,
                                                                            evBarcodeType,
                                                                            uiCustomBarcodeType);
            }
            finally
            {
            GC.KeepAlive(uiBarcodeEngine );
            GC.KeepAlive(evBarcodeType );
            GC.KeepAlive(uiCustomBarcodeType );
            // Keeps this object alive until the threshold is returned.
            GC.KeepAlive(this);
            }}

        /*!
        \brief  Compares two engine priorities.
        \param [in] eLeftEngine Left engine identifier.
        \param [in] eRightEngine Right engine identifier.
        \return true if the priority of eLeftEngine is smaller than the priority of eRightEngine, false otherwise.
        \sa CBarcodeDetailedParameters::GetEnginePriority
        */
        public bool CompareEnginePriorities(UInt32 eLeftEngine, 
                                    UInt32 eRightEngine)
        {
            try{
            // The engines are passed in left, right order. Swapping them inverts the meaning of
            // the result.
            return m_wgInstance.CompareEnginePriorities(eLeftEngine,
                                                        eRightEngine);
            }
            finally
            {
            GC.KeepAlive(eLeftEngine );
            GC.KeepAlive(eRightEngine );
            // Keeps this object alive for the comparison.
            GC.KeepAlive(this);
            }}

        /*!
        \brief Clones this barcode options set.
        \return Returns a new options set that can be modified without affecting the cloned object.
        */
        public CBarcodeDetailedParameters Clone()
        {
            try{
            // The returned clone is a separate wrapper. Disposing one object does not affect the
            // other.
            return m_wgInstance.Clone();
            }
            finally
            {
            // Keeps the source alive while the native clone is made.
            GC.KeepAlive(this);
            }}

        /*!
        \brief  Checks whether a specific barcode engine is used for recognition, according to the barcode context.
        \param [in] uiBarcodeEngine A barcode engine, as provided in IDRS_BARCODE_ENGINE.
        \param [in] argBarcodeContext The context for which the bargcode is recognised.
        \return true if a barcode engine is used, otherwise false.
        \sa CBarcodeDetailedParameters::EnableBarcodeEngine, IDRS_BARCODE_ENGINE
        */
        public bool IsEngineUsedForRecognition(UInt32 uiBarcodeEngine, 
                                CBarcodeContext argBarcodeContext)
        {
            try{
            return m_wgInstance.IsEngineUsedForRecognition(uiBarcodeEngine,
                                                            argBarcodeContext);
            }
            finally
            {
            GC.KeepAlive(uiBarcodeEngine );
            GC.KeepAlive(argBarcodeContext );
            // Keeps the context reachable so it is not finalized while native code uses it.
            GC.KeepAlive(this);
            }}

        /*!
        \brief Gets the engine identifier which has the given recognition priority.
        \note A lower priority value indicates that the engine should be used first.
        \param [in] uiEnginePriority The priority in the interval [1..IDRS_BARCODE_ENGINES_NUMBER].
        \return The identifier of the barcode engine found with that priority, or <tt>IDRS_BARCODE_ENGINE_NONE</tt>.
        \sa IDRS_BARCODE_ENGINE
        */
        public UInt32 GetEngineWithPriorityIndex(UInt32 uiEnginePriority)
        {
            try{
            // The priority index is forwarded without a range check.
            return m_wgInstance.GetEngineWithPriorityIndex(uiEnginePriority);
            }
            finally
            {
            GC.KeepAlive(uiEnginePriority );
            // Keeps this object alive for the native lookup.
            GC.KeepAlive(this);
            }}

        /*!
        \brief Sets extra operations for a barcode engine.
        \param [in] uiBarcodeEngine A barcode engine, as provided in IDRS_BARCODE_ENGINE.
        \param [in] argBarcodeExtraOperations The extra operations that will be made on the given engine.
        \sa CBarcodeEngineExtraOperationsSet, IDRS_BARCODE_ENGINE
        */
        public void SetEngineExtraOperations(UInt32 uiBarcodeEngine, 
                                    CBarcodeEngineExtraOperationsSet argBarcodeExtraOperations)
        {
            try{
            m_wgInstance.SetEngineExtraOperations(uiBarcodeEngine,
                                                    argBarcodeExtraOperations);
            }
            finally
            {
            GC.KeepAlive(uiBarcodeEngine );
            GC.KeepAlive(argBarcodeExtraOperations );
            // Keeps the operations set reachable until the native call returns.
            GC.KeepAlive(this);
            }}

        /*!
        \brief Gets the defined extra operations for a barcode engine.
        \param [in] uiBarcodeEngine A barcode engine, as provided in IDRS_BARCODE_ENGINE.
        \param [out] rargBarcodeExtraOperations Extra operations for the given engine.
        \return TRUE if barcode extra operations were set for the givent engine, otherwise FALSE.
        \sa CBarcodeEngineExtraOperationsSet, IDRS_BARCODE_ENGINE
        */
        public bool GetEngineExtraOperations(UInt32 uiBarcodeEngine, 
                                CBarcodeEngineExtraOperationsSet rargBarcodeExtraOperations)
        {
            try{
            // The results are written into the caller's rargBarcodeExtraOperations object. That
            // object must exist before the call.
            return m_wgInstance.GetEngineExtraOperations(uiBarcodeEngine,
                                                        rargBarcodeExtraOperations);
            }
            finally
            {
            GC.KeepAlive(uiBarcodeEngine );
            GC.KeepAlive(rargBarcodeExtraOperations );
            // Keeps the caller's set alive while native code writes into it.
            GC.KeepAlive(this);
            }}

        /*!
        \brief Sets the barcode engine processing timeout to a given value.
        \note The engine will treat internally this value as an optimal recognition time but the engine should try to respect it.
        \param [in] uiBarcodeEngine A barcode engine, as provided in IDRS_BARCODE_ENGINE.
        \param [in] uiTimeoutMilliseconds Internal processing timeout, in milliseconds to be set for the given engine.
        \sa CBarcodeDetailedParameters::GetProcessingTimeoutForEngine, IDRS_BARCODE_ENGINE
        */
        public void SetProcessingTimeoutForEngine(UInt32 uiBarcodeEngine, 
                                                    UInt32 uiTimeoutMilliseconds)
        {
            try{
            // The timeout is forwarded unchanged in milliseconds. Zero is not handled specially
            // here.
            m_wgInstance.SetProcessingTimeoutForEngine(uiBarcodeEngine,
                                                        uiTimeoutMilliseconds);
            }
            finally
            {
            GC.KeepAlive(uiBarcodeEngine );
            GC.KeepAlive(uiTimeoutMilliseconds );
            // Keeps this object alive for the native setter.
            GC.KeepAlive(this);
            }}

        /*!
        \brief Gets the barcode engine processing timeout.
        \param [in] uiBarcodeEngine A barcode engine, as provided in IDRS_BARCODE_ENGINE.
        \return The barcode engine's processing timeout. The '0' value means infinite time.
        \sa CBarcodeDetailedParameters::SetProcessingTimeoutForEngine, IDRS_BARCODE_ENGINE
        */
        public UInt32 GetProcessingTimeoutForEngine(UInt32 uiBarcodeEngine)
        {
            try{
            return m_wgInstance.GetProcessingTimeoutForEngine(uiBarcodeEngine);
            }
            finally
            {
            GC.KeepAlive(uiBarcodeEngine );
            // Keeps this object alive until the timeout is returned.
            GC.KeepAlive(this);
            }}

        /*!
        \brief Sets the barcode specific options to be used for the given barcode engine.
        \param [in] uiBarcodeEngine A barcode engine, as provided in IDRS_BARCODE_ENGINE.
        \param [in] argBarcodeSpecificOptions Barcode specific options.
        \sa CBarcodeDetailedParameters::GetEngineBarcodeSpecificOptionsAt, CBarcodeSpecificOptions, IDRS_BARCODE_ENGINE
        */
        public void SetEngineBarcodesSpecificOptions(UInt32 uiBarcodeEngine, 
            CBarcodeSpecificOptions argBarcodeSpecificOptions)
        {
            try{
            // The options object is forwarded to the native side.
            m_wgInstance.SetEngineBarcodesSpecificOptions(uiBarcodeEngine,
                                                        argBarcodeSpecificOptions);
            }
            finally
            {
            GC.KeepAlive(uiBarcodeEngine );
            GC.KeepAlive(argBarcodeSpecificOptions );
            // Keeps the options object reachable until native code has used it.
            GC.KeepAlive(this);
            }}

        /*!
        \brief Removes and frees all specific barcode options that were set for the given engine.
        \param [in] uiBarcodeEngine A barcode engine, as provided in IDRS_BARCODE_ENGINE.
        \return true, if barcode specific options were set for the given engine (and they are now removed), otherwise false.
        \sa CBarcodeDetailedParameters::GetEngineBarcodeSpecificOptionsAt, CBarcodeSpecificOptions, IDRS_BARCODE_ENGINE
        */
        public bool RemoveAllEngineBarcodesSpecificOptions(UInt32 uiBarcodeEngine)
        {
            try{
            return m_wgInstance.RemoveAllEngineBarcodesSpecificOptions(uiBarcodeEngine);
            }
            finally
            {
            GC.KeepAlive(uiBarcodeEngine );
            // Keeps this object alive while the options are removed.
            GC.KeepAlive(this);
            }}

        /*!
        \brief Gets the count of the barcode performance options for the given engine.
        \param [in] uiBarcodeEngine A barcode engine, as provided in IDRS_BARCODE_ENGINE.
        \return The count of the barcode performance options for the given engine.
        \sa CBarcodeDetailedParameters::GetEngineBarcodeSpecificOptionsAt, CBarcodeSpecificOptions, IDRS_BARCODE_ENGINE
        */
        public UInt32 GetEngineBarcodeSpecificOptionsCount(UInt32 uiBarcodeEngine)
        {
            try{
            return m_wgInstance.GetEngineBarcodeSpecificOptionsCount(uiBarcodeEngine);
            }
            finally
            {
            GC.KeepAlive(uiBarcodeEngine );
            // Keeps this object alive until the count is returned.
            GC.KeepAlive(this);
            }}

        /*!
        \brief Gets the barcode specific options to be used for the given barcode engine at a certain index.
        \param [in] uiBarcodeEngine A barcode engine, as provided in IDRS_BARCODE_ENGINE.
        \param [in] uiIndex The index of the barcode specific options.
        \return The barcode options.
        \sa CBarcodeDetailedParameters::GetEngineBarcodeSpecificOptionsCount, CBarcodeSpecificOptions, IDRS_BARCODE_ENGINE
        */
        public  CBarcodeSpecificOptions GetEngineBarcodeSpecificOptionsAt(UInt32 uiBarcodeEngine,
                                                     UInt32 uiIndex)
        {
            try{
            // Valid indexes run from 0 to the count minus 1. No bounds check is made on this side.
            return m_wgInstance.GetEngineBarcodeSpecificOptionsAt(uiBarcodeEngine,
                                                                    uiIndex);
            }
            finally
            {
            GC.KeepAlive(uiBarcodeEngine );
            GC.KeepAlive(uiIndex );
            // Keeps this object alive for the native read.
            GC.KeepAlive(this);
            }}

        /*!
        \brief Sets the barcode engine for automatically converting, detecting and validating the encoding the character set in the read barcode contents to UTF8.
        \param [in] eEncodingType The encoding type whose convert detection and validating is being set.
        \param [in] bEnable TRUE to enable the convert detection and validating, FALSE to disable it.
        \sa CBarcodeDetailedParameters::GetAutomaticEncodingDetectionStatus
        */
        public void SetAutomaticEncodingDetection(IDRS_BARCODE_AUTOMATIC_ENCODING_DETECTION eEncodingType,
                                        bool bEnable)
        {
            try{
            m_wgInstance.SetAutomaticEncodingDetection(eEncodingType,
                                                        bEnable);
            }
            finally
            {
            GC.KeepAlive(eEncodingType );
            GC.KeepAlive(bEnable );
            // Keeps this object alive for the native setter.
            GC.KeepAlive(this);
            }}

        /*!
        \brief Gets the status of the convert detection and validating for a certain barcode encoding type.
        \param [in] eEncodingType The encoding type for which the convert detection and validation status is returned.
        \return TRUE if the engine will convert the barcode encoding to UTF8, FALSE if the engine will not convert.
        \sa CBarcodeDetailedParameters::SetAutomaticEncodingDetection
        */
        public bool GetAutomaticEncodingDetectionStatus(IDRS_BARCODE_AUTOMATIC_ENCODING_DETECTION eEncodingType)
        {
            try{
            return m_wgInstance.GetAutomaticEncodingDetectionStatus(eEncodingType);
            }
            finally
            {
            GC.KeepAlive(eEncodingType );
            // Keeps this object alive until the status is returned.
            GC.KeepAlive(this);
            }}

        /*!
        \brief Sets/Gets the barcode engine behaviour on error type.
        \sa IDRS_BARCODE_ENGINE_ON_ERROR_BEHAVIOUR
        */
        public IDRS_BARCODE_ENGINE_ON_ERROR_BEHAVIOUR
            BehaviourOnError
        {
            // Both accessors keep this object alive across their native calls.
            get{
            try{
            return m_wgInstance.GetBehaviourOnError();
            }
            finally
            {
            GC.KeepAlive(this);
            }}
            set{
            try{
            m_wgInstance.SetBehaviourOnError(value);
            }
            finally
            {
            GC.KeepAlive(this);
            }}
        }

        /*!
        \brief Gets the barcodes engines set to be used for reading current barcode zone.
        \return The set of engines.
        \sa CBarcodeDetailedParameters
        */
        public CBarcodeEngineSet
            CurrentBarcodeEngineSet
        {
            // Keeps this object alive while the engine set is fetched.
            get{
            try{
            return m_wgInstance.GetCurrentBarcodeEngineSet();
            }
            finally
            {
            GC.KeepAlive(this);
            }}
        }
    }
}
