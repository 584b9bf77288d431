/*
 * Declares only enumerations: int-backed lists of named values with no methods, fields or shared
 * state. Apart from the explicit starts in SvEditRiskParamDataPos, SvPODataPos and SynDataPos,
 * each member's number comes only from its place in the list, counting up by one from zero. The
 * same name, such as InstanceCount, Grid or Account, can appear in several enums with a different
 * number in each. Because the values are implicit, inserting, removing or reordering a member
 * renumbers every member after it. Appending at the end of an enum leaves existing values
 * unchanged.
 */
using System;

namespace com.welteno.gallero
{
    /// <summary>
    /// Values run from 0 for WindowModels to 30 for SyncTime. DpiX, DpiY and DpiRatio are 19, 20
    /// and 21 here but 21, 22 and 23 in SvWindowDataPos, so equal names in different enums do not
    /// give equal numbers.
    /// </summary>
    public enum SvAppDataPos
    {
        WindowModels,
        Preferences,
        Contracts,
        UnclosedWindows,
        Size,
        Location,
        WindowState,
        LaunchBarVisible,
        ClientRectangle,
        MaxWinTrackSize,
        RMSTemplates,
        LaunchBarDocked,
        LaunchBarDispSize,
        LaunchBarLocation,
        LaunchBarFloatSize,
        Version,
        LauchBarData,
        Contrain,
        CustomColors,
        DpiX,
        DpiY,
        DpiRatio,
        LaunchDefault,
        LaunchUser,
        LaunchIB,
        LaunchFCM,
        LaunchSortType,
        LaunchAll,
        WndP,
        UserTags,
        SyncTime
    }

    /// <summary>
    /// Font is the last member at 17, so this enum covers the contiguous range 0 to 17.
    /// </summary>
    public enum SvColumnDataPos
    {
        FieldName,
        Width,
        VisibleIndex,
        Visible,
        HorAlignment,
        Tag,
        DataComparer,
        SortDirection,
        Title,
        Sortable,
        DefaultVisibility,
        DoNotShow,
        ImageColumn,
        DisplayTitle,
        UserDefined,
        ForeColor,
        BackColor,
        Font
    }

    /// <summary>
    /// Values run from 0 to 16, and Buttons through ButtonField take 8 to 14. Account sits at 15,
    /// between ButtonField and ButtonDoubleSize at 16. A new button member inserted before Account
    /// would therefore move both Account and ButtonDoubleSize.
    /// </summary>
    public enum SvCommonWindowPos
    {
        InstanceCount,
        Grid,
        WindowData,
        SelectedIndex,
        TvVisible,
        TvWidth,
        Symbol,
        Exchange,
        Buttons,
        ButtonRow,
        ButtonCol,
        ButtonId,
        ButtonIsTicks,
        ButtonTicks,
        ButtonField,
        Account,
        ButtonDoubleSize
    }

    /// <summary>
    /// InstanceCount, Grid and WindowData are 0, 1 and 2, the same numbers those names have in
    /// SvCommonWindowPos and SvTradeHistoryDataPos. The list ends with Route at 26.
    /// </summary>
    public enum SvDripDataPos
    {
        InstanceCount,
        Grid,
        WindowData,
        Symbol,
        Exchange,
        Trans,
        Qty,
        PriceType,
        LimitField,
        LimitTicks,
        UseMaxShow,
        MaxShowQty,
        UseCancelAfter,
        CancelAfter,
        MoreOptionsVisible,
        DripInterval,
        StartTime,
        EndTime,
        Duration,
        Account,
        Venue,
        MaxQty,
        EndAtOrder,
        UseBracket,
        BracketTemplate,
        BrDynamicChecked,
        Route
    }

    /// <summary>
    /// Values run from 0 for InstanceCount to 4 for ProductGrid, then jump to 6 at TvVisible.
    /// </summary>
    public enum SvEditRiskParamDataPos
    {
        InstanceCount,
        AccountGrid,
        IB,
        AccountKey,
        ProductGrid,
        /// <summary>
        /// The explicit 6 restarts the count, so no member holds 5. TvWidth, TraderTabVisible,
        /// IBTabVisible and Dummy follow as 7, 8, 9 and 10. Casting the integer 5 to this enum
        /// gives a value with no name.
        /// </summary>
        TvVisible = 6,
        TvWidth,
        TraderTabVisible,
        IBTabVisible,
        Dummy
    }

    /// <summary>
    /// Values run from 0 to 14, with ALChecked through PLChecked filling 9 to 14. The same six
    /// names sit one higher, at 10 to 15, in SvIBDashDataPos.
    /// </summary>
    public enum SvFCMDashDataPos
    {
        InstanceCount,
        Grid, 
        RiskAlgorithm, 
        FCMGrid, 
        CFGrid,  
        FCMHeight,
        CFHeight,
        FCMVisible,
        CFVisible,
        ALChecked,
        ABChecked,
        AMChecked,
        QLChecked,
        OPLChecked,
        PLChecked
    }

    /// <summary>
    /// Values run from 0 for Columns to 13 for SortedColumns. The horizontal and vertical members
    /// alternate from 5 to 10: HzLine 5, VtLine 6, HzFreq 7, VtFreq 8, HzColor 9 and VtColor 10.
    /// </summary>
    public enum SvGridDataPos
    {
        Columns,
        Font,
        ForeColor,
        BackColor,
        HeaderHeight,
        HzLine,
        VtLine,
        HzFreq,
        VtFreq,
        HzColor,
        VtColor,
        AttachToData,
        ScrollPos,
        SortedColumns
    }

    /// <summary>
    /// Values run from 0 to 29, with UserData at 24 and UserData2 at 25. By contrast, SvPADataPos
    /// puts those names at 19 and 20, and SvQBDataPos has only UserData2, at 23.
    /// </summary>
    public enum SvIBDashDataPos
    {
        InstanceCount,
        Grid,
        IB,
        Account,
        Filter,
        MaxAllLossSelected,
        RiskAlgorithm,
        IBExposureVisible,
        IBGrid,
        RMSActiveEnabled,
        ALChecked,
        ABChecked,
        AMChecked,
        QLChecked,
        OPLChecked,
        PLChecked,
        PerfSymbolGrid,
        PerfTradeGrid,
        PerfExpandedList,
        ShowSummary,
        ShowSeparators,
        WholeNumbers,
        NegColor,
        FilterKw,
        UserData,
        UserData2,
        StartIndex,
        FinishIndex,
        StartIndexChecked,
        FinishIndexChecked
    }

    /// <summary>
    /// This is the longest list in the group here, running from 0 to 97 for EnAccTemplate. The MP
    /// members occupy 70 for MPEnabled through 87 for MPShowMidPoint. Anything inserted before them
    /// shifts that whole block.
    /// </summary>
    public enum SvOBDataPos
    {
        InstanceCount,
        OBGrid,
        Symbol,
        Token,
        Exchange,
        Expiry,
        Account,
        ToolTipText,
        LimitRadio,
        MarketRadio,
        OrderSize,
        Session,
        Time,
        ButtonValues,
        QBarGrid,
        QBarHeight,
        ConfirmOrder,
        OrderDuration,
        StopLimit,
        TouchLimit,
        Bracket,
        BracketChecked,
        DefaultQty,
        PNLDisplay,
        VisualStyles,
        IsOpenPNL,
        FullScreen,
        ToggleText,
        SavableText,
        UseShowMaxQty,
        ShowMaxQty,
        ParamsVisible,
        OptionsVisible,
        BalDisplay,
        RevPosEnabled,
        CanAllEnabled,
        CanFltnEnabled,
        SellMktEnabled,
        BuyMktEnabled,
        TrFieldBuy,
        TrFieldSell,
        TrTicksBuy,
        TrTicksSell,
        TrCheckedBuy,
        TrCheckedSell,
        TradeButtonOrder,
        Route,
        TradingVenue,
        DynamicBracket,
        AccTemplate,
        FreezeEnabled,
        FreezeAtEnabled,
        FreezeAt,
        FreezeFor,
        UserTagEnabled,
        UserTag,
        HideButtons,
        Histogram,
        HistogramWithVol,
        TotalsEnabled,
        DrawLinks,
        ClassicDisplay,
        MBODisplay,
        PosDisplay,
        SemiStatic,
        Buttons,
        HideTop,
        HideAccountId,
        SplitVolEnabled,
        SplitVolTicks,
        MPEnabled,
        MPFromSSM,
        MPToSSM,
        MPBarsEnabled,
        MPLookback,
        MPShowVolume,
        MPShowVolNumber,
        MPShowVPOC,
        MPShowTPO,
        MPFixTPOEnabled,
        MPFixTPODaySSM,
        MPFixTPONightSSM,
        MPShowPOC,
        MPShowVA,
        MPVAPercent,
        MPTPOBasedVAEnabled,
        MPBidAskDominance,
        MPShowMidPoint,
        AutoCenter,
        ShowOpen,
        AutoSpacing,
        CustomSpacing,
        MaxLevelsEnabled,
        MaxLevels,
        TotalRows,
        EnBracket,
        EnOCO,
        EnAccTemplate
    }

    /// <summary>
    /// Values run from 0 for InstanceCount to 36 for HideAccId, with VolumeSeparators at 34.
    /// </summary>
    public enum SvOpBDataPos
    {
        InstanceCount,
        QBGrid,
        OptionsGrid,
        QBGridHeight,
        TvWidth,
        TvVisible,
        TreeText,
        TreeTag,
        Contracts,
        Account,
        ToolTipText,
        LimitRadio,
        MarketRadio,
        OrderSize,
        ButtonValues,
        ConfirmOrder,
        OrderDuration,
        Exchange,
        Product,
        Expiry,
        TokenText,
        UseShowMaxQty,
        ShowMaxQty,
        UExchange,
        UnderlyingGrid,
        ParamsVisible,
        EuropeanSelected,
        Type,
        Period,
        DisclaimerShown,
        Legs,
        Descending,
        UserTag,
        UserTagEnabled,
        VolumeSeparators, 
        Collapsed,
        HideAccId
    }

    /// <summary>
    /// Values run from 0 for InstanceCount to 20 for UserData2.
    /// </summary>
    public enum SvPADataPos
    {
        InstanceCount,
        PosGrid,
        FillGrid,
        PosFilter,
        FillFilter,
        TvWidth, 
        TvVisible, 
        TreeText, 
        TreeTag,
        PosHeight,
        FillVisible,
        Account,
        FillHeight,
        Tabbed,
        SelectedIndex,
        Grid1Pc,
        Grid2Pc,
        FilterKw,
        HideFlat,
        UserData,
        UserData2
    }

    /// <summary>
    /// Unlike most enums here, this one starts at 1 rather than 0.
    /// </summary>
    public enum SvPODataPos
    {
      /// <summary>
      /// The explicit 1 means no member has the value 0. default(SvPODataPos), and any
      /// zero-initialized field of this type, therefore matches no name. The remaining members
      /// count on from here to CloseWhenDone at 44.
      /// </summary>
      Account = 1,
      Exchange,
      Duration,
      TradeRoute,
      RoutingIns,
      TicketFee,
      BuySell,
      Qty,
      Symbol,
      PriceType,
      Static,
      LimitPrice,
      StopPrice,
      TrailByChk,
      TrailByField,
      TrailByTicks,
      MaxShowQtyChk,
      MaxShowQty, 
      BracketChk,
      Bracket,
      AccTempChk,
      AccTemp,
      TagOrderChk,
      TagOrder,
      ReleaseAtChk,
      ReleaseAtTimeChk,
      ReleaseAtTime,
      ReleaseAtTimeUsecs,
      ReleaseAtMode,
      ReleaseWhenChk,
      ReleaseWhenField,
      ReleaseWhenPrice,
      ReleaseWhenSize,
      CancelAtChk,
      CancelAtTime,
      CancelAtTimeUsecs,
      CancelAfterChk,
      CancelAfterSecs,
      IfTField,
      IfTSymbol,
      IfTExchange,
      IfTCondition,
      IfTPrice,
      CloseWhenDone
    }

    /// <summary>
    /// Values run from 0 to 24. DummySpacer holds 9 and Dummy holds 16, so removing either one
    /// would renumber every member after it.
    /// </summary>
    public enum SvQBDataPos
    {
        InstanceCount,
        QBGrid,
        TvWidth,
        TvVisible,
        TreeText,
        TreeTag,
        Spinner,
        Account,
        Contracts,
        DummySpacer,
        AccKey,
        ConfirmOrder,
        UseShowMaxQty,
        ShowMaxQty,
        OrderDuration,
        ParamsVisible,
        Dummy,
        LimitRadio,
        MarketRadio,
        ColumnWiseData,
        UserTag,
        UserTagEnabled,
        VolumeSeperators,
        UserData2,
        Collapsed
    }

    /// <summary>
    /// Three values, 0 to 2.
    /// </summary>
    public enum SvRMSDataPos
    {
        InstanceCount,
        RMSGrid,
        DetailGridCols
    }

    /// <summary>
    /// Matrix is 0 and Name is 1.
    /// </summary>
    public enum SvRMSTemplateDataPos
    {
        Matrix,
        Name
    }
   

    /// <summary>
    /// Values run from 0 for InstanceCount to 22 for ShowExpired.
    /// </summary>
    public enum SvSBDataPos
    {
        InstanceCount,
        StgyGrid,
        Account,
        LimitRadio,
        MarketRadio,
        OrderSize,
        ConfirmOrder,
        OrderDuration,
        Exchange,
        Product,
        StgyType,
        Expiry,
        ExpandedList,
        DetailGrid,
        UseShowMaxQty,
        ShowMaxQty,
        ParamsVisible,
        DisclaimerShown,
        KeyLeg,
        UserTag,
        UserTagEnabled,
        Collapsed,
        ShowExpired
    }
    
    /// <summary>
    /// Values run from 0 to 6. IB at 2 and AccountKey at 3 match the numbers those names have in
    /// SvEditRiskParamDataPos, although value 1 is Grid here and AccountGrid there.
    /// </summary>
    public enum SvSymbolDashDataPos
    {
        InstanceCount,
        Grid,
        IB,
        AccountKey,
        Symbol,
        Exchange,
        ThisHandle
    }
    
    /// <summary>
    /// Values run from 0 for TextRow to 8 for Ratio.
    /// </summary>
    public enum SvSymbolDataPos
    {
        TextRow,
        Contract,
        Product,
        Exchange,
        Token,
        Font,
        BackColor,
        ForeColor,
        Ratio
    }

    /// <summary>
    /// Values run from 0 for InstanceCount to 14 for Collapsed.
    /// </summary>
    public enum SvSynDataPos
    {
        InstanceCount,
        SynGrid,
        Account,
        SelectedToken,
        SynList,
        CollapedList,
        DetailGrid,
        ConfirmOrder,
        UseShowMaxQty,
        ShowMaxQty,
        OrderDuration,
        ParamsVisible,
        UserTag,
        UserTagEnabled,
        Collapsed
    }
    
    /// <summary>
    /// The end-of-line markers give every tenth value and the last one, 146. Inserting a member in
    /// the middle renumbers everything after it and also makes those markers wrong.
    /// </summary>
    public enum SvTimeBarDataPos
    {
        InstanceCount,              // 0
        Symbol,
        Exchange,
        LookBack,
        Interval,
        ApplyMaxRecords,
        MaxRecords,
        ApplyTimeFilter,
        TimeFrom,
        TimeTo,
        ChartData,                  // 10
        MainSeriesHidden,
        TimeZone,
        BarGradientTop,
        BarGradientBottom,
        Grid,
        HzGrid,
        VtGrid,
        StaleWindow,
        WindowGradientTop,
        WindowGradientBottom,       // 20
        AlwaysShowPriceInfo,        
        Account,
        OrderSize,
        ConfirmOrder,
        DefaultQty,
        IsOpenPNL,
        Bracket,
        PNLDisplay,
        BalDisplay,
        OrderDuration,              // 30
        UseShowMaxQty,
        ShowMaxQty,
        TradeBar,                   
        StopLimit,
        TouchLimit,
        SeriesGrid,                 
        PriceStyle,
        ScaleType,                  
        SeriesType,
        ThreeDStyle,                // 40
        WickWidth,
        RightDrawingSpace,
        ScaleAlign,                 
        UpColor,
        DownColor,
        HzSeparators,               
        ChartGridColor,
        ChartForeColor,             
        ChartBackColor,
        ChartGradientTop,           // 50
        ChartGradientBottom,        
        DisplayTitles,
        PriceInfoLocation,          
        TrFieldBuy,
        TrFieldSell,
        TrTicksBuy,                 
        TrTicksSell,
        TrCheckedBuy,               
        MoreInfoVisible,
        TrCheckedSell,              // 60
        CompactMode,                
        TradebarGradientTop,
        TradebarGradientBottom,     
        Route,
        TradingVenue,
        IndBySymbol,                
        SymbolByLine,
        ChartDrawingColor,          
        UpdateType,
        Sentiment,                  // 70
        Source,                     
        Indicator,
        InvertedLines,              
        HideEmptyBars,
        DynamicBracket,
        PrevVolume,                 
        RangeTicks,
        ChartType,                  
        WickColor,
        Ticks,                      // 80
        Volume,                     
        DisableResetTime,
        PriceInfoCompactMode,       
        KagRevSize,
        KagPcPt,
        RenBoxSize,                 
        PFBoxSize,
        PFRevSize,                  
        TLBLine,
        IsSecond,                   // 90
        ChartType2,                 
        HourInterval,
        MinuteInterval,             
        SecondInterval,
        LBSecond,
        LBSecond11,                 
        LBMinute,
        LBHour,                     
        LBDaily,
        LBTick,                     // 100
        LBRange,                    
        LBVolume,
        LBWeek,                     
        LBTick1,
        LBRange1,
        LBVolume1,                  
        TrendLines,
        SsboeFrom,                  
        SsboeTo,
        HideFills,                  // 110
        HideOrders,                 
        KagRevSizeD,
        RenBoxSizeD,                
        PFBoxSizeD,
        ShowBid,
        ShowAsk,                    
        BidWeight,
        BidColor,                   
        BidStyle,
        AskWeight,                  // 120
        AskColor,                   
        AskStyle,
        VWAPLines,                  
        TickerColor,
        ShowTrd,
        TrdWeight,                  
        TrdColor,  
        TrdStyle,               
        Retracements,
        RetraceList,                // 130
        LineStyle,                  
        HideFillPrices,
        HideOrderPrices,            
        HideVolumnePanel,
        VolumeUpDownCol,
        BuyOrderColor,               
        SellOrderColor,
        MaxScale,              
        MinScale,
        DeltaTicks,                 // 140
        VolumeSeparators,      
        VolumeTypeCon,
        ShowAOFP,
        AOFPWeight,
        AOFPColor,
        AOFPStyle					// 146
    }

    /// <summary>
    /// Values run from 0 to 8. SsboeMid is 7, after Symbol and Exchange, not next to SsboeFrom at 3
    /// and SsboeTo at 4.
    /// </summary>
    public enum SvTradeHistoryDataPos
    {
        InstanceCount,
        Grid,
        WindowData,
        SsboeFrom,
        SsboeTo,
        Symbol,
        Exchange,
        SsboeMid,
        Interval
    }

    /// <summary>
    /// Values run from 0 for Size to 32 for ThisKey, 33 members in all.
    /// </summary>
    public enum SvWindowDataPos
    {
        Size,
        Position,
        WindowState,
        Text,
        HScroll,
        VScroll,
        WindowType,
        WndP,
        ExtendedData,
        Ownership,
        Version,
        WindowCount,
        Title,
        TitleUserDefined,
        AutoSaveFileName,
        AutoSavePeriod,
        AutoSaveEnabled,
        RestoreRect,
        FullScreen,
        FullScreenIndex,
        RestoreBounds,
        DpiX,
        DpiY,
        DpiRatio,
        DefaultWindowName,
        SaveKey,
        AutoSaveDaily,
        AutoSaveTimeSpanSecs,
        AutoSaveAppend,
        AutoSaveDayToRun,
        AlwaysOnTop,
        HideBanner,
        ThisKey
    }

    /// <summary>
    /// Symbol is 0 and Exchange is 1.
    /// </summary>
    public enum SynDataPos
    {
        Symbol,
        Exchange,
        /// <summary>
        /// The explicit 3 leaves 2 without a name. Legs, Ratio and Watch then follow as 4, 5 and 6.
        /// </summary>
        Row = 3,
        Legs,
        Ratio,
        Watch
    }

    /// <summary>
    /// Each color has a set member followed by a reset member: ForeColor 0, ResetForeColor 1,
    /// BackColor 2 and ResetBackColor 3.
    /// </summary>
    public enum TextEdit
    {
        ForeColor,
        ResetForeColor,
        BackColor,
        ResetBackColor
    }

    /// <summary>
    /// None is 0, so default(Tick) and any zero-initialized field of this type read as None.
    /// </summary>
    public enum Tick
    {
        None,
        AskPrice,
        BidPrice
    }
}
