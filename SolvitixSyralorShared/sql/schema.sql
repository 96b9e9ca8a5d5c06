-- Tables named by the SQL of the business classes (Business/*). Columns follow the entity
-- properties in Model/Table, keys follow the WHERE clauses of Update and Delete. Every table also
-- has the audit columns UpdateUserId, UpdateDate (yyyy/MM/dd), UpdateTime (HH:mm:ss) and
-- UpdateFunction: DBManager fills them, and SysBusiness.SelectTableData orders by them.
-- Plain enough for SQLite as well: one statement per semicolon.

CREATE TABLE Aut01 (
    UserId int NOT NULL,
    UserLoginId nvarchar(50),
    UserLoginPwdSha256 nvarchar(64),
    UserName nvarchar(100),
    LoginErrorTimes int,
    UpdateUserId varchar(50),
    UpdateDate varchar(10),
    UpdateTime varchar(8),
    UpdateFunction varchar(100),
    PRIMARY KEY (UserId)
);

CREATE TABLE Aut11 (
    UserId int NOT NULL,
    UserRole int NOT NULL,
    UpdateUserId varchar(50),
    UpdateDate varchar(10),
    UpdateTime varchar(8),
    UpdateFunction varchar(100),
    PRIMARY KEY (UserId, UserRole)
);

CREATE TABLE Aut13 (
    UserRole int NOT NULL,
    MenuId int NOT NULL,
    Orderby int,
    UpdateUserId varchar(50),
    UpdateDate varchar(10),
    UpdateTime varchar(8),
    UpdateFunction varchar(100),
    PRIMARY KEY (UserRole, MenuId)
);

CREATE TABLE Aut14 (
    UserId int NOT NULL,
    MenuId int NOT NULL,
    UpdateUserId varchar(50),
    UpdateDate varchar(10),
    UpdateTime varchar(8),
    UpdateFunction varchar(100),
    PRIMARY KEY (UserId, MenuId)
);

CREATE TABLE Aut21 (
    MenuTitleId int NOT NULL,
    MenuTitleName nvarchar(100),
    MenuTitleIcon nvarchar(100),
    UpdateUserId varchar(50),
    UpdateDate varchar(10),
    UpdateTime varchar(8),
    UpdateFunction varchar(100),
    PRIMARY KEY (MenuTitleId)
);

CREATE TABLE Aut22 (
    MenuTitleId int,
    MenuId int NOT NULL,
    MenuName nvarchar(100),
    MenuUrl nvarchar(200),
    IsUse int,
    UpdateUserId varchar(50),
    UpdateDate varchar(10),
    UpdateTime varchar(8),
    UpdateFunction varchar(100),
    PRIMARY KEY (MenuId)
);

CREATE TABLE Option10 (
    Exchange nvarchar(50) NOT NULL,
    AssetType nvarchar(50) NOT NULL,
    SymbolCode nvarchar(50) NOT NULL,
    AnnoDate datetime NOT NULL,
    ForeignLongShortQty int,
    ForeignLongShortQtyDiff int,
    ForeignLongShortAmt float,
    ForeignLongShortAmtDiff float,
    InvestTrustLongShortQty int,
    InvestTrustLongShortQtyDiff int,
    InvestTrustLongShortAmt float,
    InvestTrustLongShortAmtDiff float,
    DealerLongShortQty int,
    DealerLongShortQtyDiff int,
    DealerLongShortAmt float,
    DealerLongShortAmtDiff float,
    SumLongShortQty int,
    SumLongShortQtyDiff int,
    SumLongShortAmt float,
    SumLongShortAmtDiff float,
    UpdateUserId varchar(50),
    UpdateDate varchar(10),
    UpdateTime varchar(8),
    UpdateFunction varchar(100),
    PRIMARY KEY (Exchange, AssetType, SymbolCode, AnnoDate)
);

CREATE TABLE Option11 (
    Exchange nvarchar(50) NOT NULL,
    AssetType nvarchar(50) NOT NULL,
    SymbolCode nvarchar(50) NOT NULL,
    AnnoDate datetime NOT NULL,
    PutOpenInterest int,
    PutOpenInterestDiff int,
    CallOpenInterest int,
    CallOpenInterestDiff int,
    PutCallRatio float,
    PutCallRatioDiff float,
    UpdateUserId varchar(50),
    UpdateDate varchar(10),
    UpdateTime varchar(8),
    UpdateFunction varchar(100),
    PRIMARY KEY (Exchange, AssetType, SymbolCode, AnnoDate)
);

CREATE TABLE Option12 (
    Exchange nvarchar(50) NOT NULL,
    AssetType nvarchar(50) NOT NULL,
    SymbolCode nvarchar(50) NOT NULL,
    AnnoDate datetime NOT NULL,
    ContractMonthWeek nvarchar(50) NOT NULL,
    ContractDate datetime NOT NULL,
    StrikePrice int NOT NULL,
    CallPut nvarchar(50) NOT NULL,
    OpenInterest int,
    OpenInterestDiff int,
    UpdateUserId varchar(50),
    UpdateDate varchar(10),
    UpdateTime varchar(8),
    UpdateFunction varchar(100),
    PRIMARY KEY (Exchange, AssetType, SymbolCode, AnnoDate, ContractMonthWeek, ContractDate, StrikePrice, CallPut)
);

CREATE TABLE Option20 (
    Exchange nvarchar(50) NOT NULL,
    AssetType nvarchar(50) NOT NULL,
    SymbolCode nvarchar(50) NOT NULL,
    LastTradeDay datetime NOT NULL,
    RecordDatetime datetime NOT NULL,
    TimeValue int,
    UpdateUserId varchar(50),
    UpdateDate varchar(10),
    UpdateTime varchar(8),
    UpdateFunction varchar(100),
    PRIMARY KEY (Exchange, AssetType, SymbolCode, LastTradeDay, RecordDatetime)
);

CREATE TABLE Option21 (
    Exchange nvarchar(50) NOT NULL,
    AssetType nvarchar(50) NOT NULL,
    SymbolCode nvarchar(50) NOT NULL,
    RecordDatetime datetime NOT NULL,
    WeekTimeValue int,
    NextWeekTimeValue int,
    FuturePrice int,
    UpdateUserId varchar(50),
    UpdateDate varchar(10),
    UpdateTime varchar(8),
    UpdateFunction varchar(100),
    PRIMARY KEY (Exchange, AssetType, SymbolCode, RecordDatetime)
);

CREATE TABLE Option30 (
    Exchange nvarchar(50) NOT NULL,
    AssetType nvarchar(50) NOT NULL,
    SymbolCode nvarchar(50) NOT NULL,
    LastTradeDay datetime NOT NULL,
    RecordDatetime datetime NOT NULL,
    CallInOutQtySum int,
    PutInOutQtySum int,
    InOutQtySumMinus int,
    InOutQtySumDiff int,
    UpdateUserId varchar(50),
    UpdateDate varchar(10),
    UpdateTime varchar(8),
    UpdateFunction varchar(100),
    PRIMARY KEY (Exchange, AssetType, SymbolCode, LastTradeDay, RecordDatetime)
);

CREATE TABLE Option31 (
    Exchange nvarchar(50) NOT NULL,
    AssetType nvarchar(50) NOT NULL,
    SymbolCode nvarchar(50) NOT NULL,
    LastTradeDay datetime NOT NULL,
    StrikePrice int NOT NULL,
    StrikePriceCss nvarchar(50),
    CallSymbol nvarchar(50),
    CallAvg float,
    CallInOutQty int,
    CallInOutRatio int,
    CallInOutRatioRank int,
    CallOpenInterestMax int,
    CallEstimateOpenQty int,
    CallEstimateOpenRatio int,
    CallEstimateOpenRank int,
    CallTimeValue float,
    PutSymbol nvarchar(50),
    PutAvg float,
    PutInOutQty int,
    PutInOutRatio int,
    PutInOutRatioRank int,
    PutOpenInterestMax int,
    PutEstimateOpenQty int,
    PutEstimateOpenRatio int,
    PutEstimateOpenRank int,
    PutTimeValue float,
    UpdateUserId varchar(50),
    UpdateDate varchar(10),
    UpdateTime varchar(8),
    UpdateFunction varchar(100),
    PRIMARY KEY (Exchange, AssetType, SymbolCode, LastTradeDay, StrikePrice)
);

CREATE TABLE Option32 (
    Exchange nvarchar(50) NOT NULL,
    AssetType nvarchar(50) NOT NULL,
    SymbolCode nvarchar(50) NOT NULL,
    ContractDate datetime NOT NULL,
    RecordDatetime datetime,
    FutureSymbolCode nvarchar(50),
    FuturePriceAvg int,
    FuturePriceChange int,
    CallInOutQtyTotal int,
    PutInOutQtyTotal int,
    Temperature int,
    TimeValue int,
    WeekTimeValueAvg int,
    WeekTimeValueAvgChangeRate int,
    UpdateUserId varchar(50),
    UpdateDate varchar(10),
    UpdateTime varchar(8),
    UpdateFunction varchar(100),
    PRIMARY KEY (Exchange, AssetType, SymbolCode, ContractDate)
);

CREATE TABLE Order01 (
    OrderId nvarchar(50) NOT NULL,
    UserId int,
    FutureAcct nvarchar(50),
    TradeFunction nvarchar(50),
    UseStartTime datetime,
    UseEndTime datetime,
    OrderAmt int,
    OrderStatus int,
    UpdateUserId varchar(50),
    UpdateDate varchar(10),
    UpdateTime varchar(8),
    UpdateFunction varchar(100),
    PRIMARY KEY (OrderId)
);

CREATE TABLE Service10 (
    UserName nvarchar(100),
    UserEmail nvarchar(200),
    UserTel nvarchar(50),
    MessageType int,
    UserMessage nvarchar(4000),
    CreateTime datetime,
    SourceIp nvarchar(50),
    UpdateUserId varchar(50),
    UpdateDate varchar(10),
    UpdateTime varchar(8),
    UpdateFunction varchar(100)
);

CREATE TABLE Setting01 (
    PhraseType nvarchar(50) NOT NULL,
    PhraseKey nvarchar(50) NOT NULL,
    PhraseValue nvarchar(200),
    PhraseSort int,
    IsUse int,
    UpdateUserId varchar(50),
    UpdateDate varchar(10),
    UpdateTime varchar(8),
    UpdateFunction varchar(100),
    PRIMARY KEY (PhraseType, PhraseKey)
);

CREATE TABLE Setting02 (
    Holiday datetime NOT NULL,
    UpdateUserId varchar(50),
    UpdateDate varchar(10),
    UpdateTime varchar(8),
    UpdateFunction varchar(100),
    PRIMARY KEY (Holiday)
);

CREATE TABLE Setting04 (
    CalendarDate datetime NOT NULL,
    CalendarName nvarchar(100),
    CalendarType nvarchar(50) NOT NULL,
    CalendarDuration int,
    UpdateUserId varchar(50),
    UpdateDate varchar(10),
    UpdateTime varchar(8),
    UpdateFunction varchar(100),
    PRIMARY KEY (CalendarDate, CalendarType)
);

CREATE TABLE Trade01 (
    UserId int NOT NULL,
    FutureAcct nvarchar(50) NOT NULL,
    TradeFunction nvarchar(50) NOT NULL,
    StartStatus int,
    ContractWeek nvarchar(50),
    AutoExchangeContract nvarchar(50),
    InvestCost int,
    CanTradeAmt int,
    CanTradeAmtUnit nvarchar(50),
    TradeCheckCycle int,
    MinPriceLimit float,
    MaxPriceLimit float,
    DuplexReducePrice float,
    StopGapSecond int,
    UsePutCallTransBehavior nvarchar(50),
    UseTemperature nvarchar(50),
    TemperatureLong int,
    TemperatureShort int,
    UseReversalTemperature nvarchar(50),
    ReversalTemperatureLong int,
    ReversalTemperatureShort int,
    UseInOutVolumn nvarchar(50),
    InOutVolumnLong int,
    InOutVolumnShort int,
    UseFutureIn nvarchar(50),
    FutureInLong int,
    FutureInShort int,
    UseReversalFutureIn nvarchar(50),
    ReversalFutureInLong int,
    ReversalFutureInShort int,
    UseDirectSyncSetting nvarchar(50),
    TvPeriodCompare float,
    SpTvDivide int,
    SpDuplexOut int,
    ScTvDivide int,
    ScDuplexOut int,
    UseConditionSyncSetting nvarchar(50),
    UseTemperatureAdj nvarchar(50),
    TemperatureAdjOutputIntensity int,
    TemperatureAdjAllowableRange int,
    UseAdjSyncSetting nvarchar(50),
    UseStopLossSc nvarchar(50),
    StopLossSc int,
    UseStopLossSp nvarchar(50),
    StopLossSp int,
    UseStopSpreadPercentSc nvarchar(50),
    StopSpreadPercentSc int,
    UseStopSpreadPercentSp nvarchar(50),
    StopSpreadPercentSp int,
    UseStopProfitSc nvarchar(50),
    StopProfitSc int,
    UseStopProfitSp nvarchar(50),
    StopProfitSp int,
    UseStopNowPointSum nvarchar(50),
    StopNowPointSum int,
    UseDayTimingClose nvarchar(50),
    DayTimingCloseHour nvarchar(50),
    DayTimingCloseMinute nvarchar(50),
    DayTimingCloseExceed int,
    UseNightTimingClose nvarchar(50),
    NightTimingCloseHour nvarchar(50),
    NightTimingCloseMinute nvarchar(50),
    NightTimingCloseExceed int,
    UseKeepProfit nvarchar(50),
    KeepProfit float,
    KeepProfitPoint float,
    UseKeepProfit2 nvarchar(50),
    KeepProfit2 float,
    KeepProfitPoint2 float,
    UseKeepProfit3 nvarchar(50),
    KeepProfit3 float,
    KeepProfitPoint3 float,
    UseCloseSyncSetting nvarchar(50),
    UseLossReducePoint nvarchar(50),
    LossReducePointPercent float,
    LossReducePointKeep float,
    UseLossReduceTotal nvarchar(50),
    LossReduceTotalPercent float,
    LossReduceTotalKeep float,
    BuyerCost int,
    InvestProfitRiskAversionRate int,
    BuyerContractDate datetime,
    BuyerMaxCostPoint float,
    UpdateUserId varchar(50),
    UpdateDate varchar(10),
    UpdateTime varchar(8),
    UpdateFunction varchar(100),
    PRIMARY KEY (UserId, FutureAcct, TradeFunction)
);

CREATE TABLE Trade10 (
    UserId int NOT NULL,
    FutureAcct nvarchar(50) NOT NULL,
    TradeFunction nvarchar(50) NOT NULL,
    TradeId nvarchar(50) NOT NULL,
    ContractDate datetime,
    OptionProduct nvarchar(50),
    CommType nvarchar(50),
    EntrustTime datetime,
    SymbolCode nvarchar(50),
    SymbolCode2 nvarchar(50),
    BuySell nvarchar(50),
    BuySell2 nvarchar(50),
    BuySellName nvarchar(50),
    StrikePrice int,
    StrikePrice2 int,
    SpreadPoint int,
    Qty int,
    TriggerPrice float,
    EntrustPrice float,
    EntrustType nvarchar(50),
    EntrustNewClose nvarchar(50),
    EntrustNo nvarchar(50),
    TradeStatus nvarchar(50),
    TradePrice float,
    TradeTime datetime,
    TradeMsg nvarchar(1000),
    IsTradeError int,
    StopPrice float,
    StopTime datetime,
    ActionName nvarchar(100),
    UpdateUserId varchar(50),
    UpdateDate varchar(10),
    UpdateTime varchar(8),
    UpdateFunction varchar(100),
    PRIMARY KEY (UserId, FutureAcct, TradeFunction, TradeId)
);

CREATE TABLE Trade20 (
    UserId int NOT NULL,
    FutureAcct nvarchar(50) NOT NULL,
    TradeFunction nvarchar(50) NOT NULL,
    ContractDate datetime,
    OptionProduct nvarchar(50),
    Equity int,
    AbleAmt int,
    ProfitPoint float,
    OpenCost float,
    NowPoint float,
    ScPoint float,
    SpPoint float,
    OpenTemperature float,
    ScCnt int,
    SpCnt int,
    BcCnt int,
    BpCnt int,
    StopLossCnt int,
    StopProfitCnt int,
    EquityProfit float,
    CloseProfitPoint float,
    ExpectedTotalProfit float,
    FinalSettleContractDate datetime,
    StatistAutoExchangeContract nvarchar(50),
    StatistInvestCost int,
    StatistStatus int,
    StatistContractDate datetime,
    StartStatus int,
    UpdateUserId varchar(50),
    UpdateDate varchar(10),
    UpdateTime varchar(8),
    UpdateFunction varchar(100),
    PRIMARY KEY (UserId, FutureAcct, TradeFunction)
);

CREATE TABLE Trade21 (
    UserId int NOT NULL,
    FutureAcct nvarchar(50) NOT NULL,
    TradeFunction nvarchar(50),
    RecordTime datetime NOT NULL,
    ContractDate datetime,
    OptionProduct nvarchar(50),
    OpenTemperature float,
    EquityProfit float,
    AbleAmtRatio int,
    UpdateUserId varchar(50),
    UpdateDate varchar(10),
    UpdateTime varchar(8),
    UpdateFunction varchar(100),
    PRIMARY KEY (UserId, FutureAcct, RecordTime)
);

-- The table that MyColumnDefine reads, named by TableName:ColumnDefine:Name in appSettings.json.
CREATE TABLE ColumnDefine (
    TableName nvarchar(50) NOT NULL,
    ColumnName nvarchar(50) NOT NULL,
    ColumnTitle nvarchar(100),
    UpdateUserId varchar(50),
    UpdateDate varchar(10),
    UpdateTime varchar(8),
    UpdateFunction varchar(100),
    PRIMARY KEY (TableName, ColumnName)
);
