/*
 * Assigns a fixed integer code to each named server function through one internal enum. Every
 * member carries an explicit value, so the numbers stay put when members are moved, and the
 * numbering has gaps between groups. Regions only group names in the editor and add nothing to the
 * compiled values. The IPO group sits in its own range starting at 1000.
 */
using System;

namespace Torvodex.Alea.ServerApi
{
    /// <summary>
    /// The underlying type is int by default, so casting a member to int yields the number written
    /// beside it. C# does not reject two members sharing a value, so a new member must be given a
    /// number that no existing member uses.
    /// </summary>
    internal enum UniFunction
    {
        #region DIM
        SetPagePath = 1,
        SetCommSettings = 2,
        GetSettings = 3,
        GetDimensionCount = 4,
        GetDimensionInfo = 5,
        GetDimensionInfoId = 6,
        GetElementInfo = 7,
        GetElementInfoId = 8,
        GetSubElem = 9,
        LoadDimension = 10,
        SaveDimension = 11,
        KillDimension = 12,
        GetCell = 13,
        PutCell = 14,
        DeleteCell = 15,
        GetTableCount = 16,
        GetTableInfo = 17,
        GetTableInfoId = 18,
        SaveTable = 19,
        LoadTable = 20,
        KillTable = 21,
        RefreshOneDimension = 22,
        RefreshTable = 23,
        CreateTable = 24,
        InitKernel = 25,
        Connect = 26,
        Disconnect = 27,
        CompileDimBegin = 28,
        CompileDimEnd = 29,
        CompileDimBreak = 30,
        AddDimElement = 31,
        SubElementBegin = 32,
        AddSubElement = 33,
        SubElementEnd = 34,
        /// <summary>
        /// Codes 35 through 41 have no member, so GetUserId follows SubElementEnd at 42 rather than
        /// 35. Codes 43 to 45 are likewise skipped before AddRunElemToDim.
        /// </summary>
        GetUserId = 42,
        AddRunElemToDim = 46,
        DeleteRunElemFromDim = 47,
        SaveKernel = 48,
        ShutDown = 49,
        GetParentElem = 50,
        SetTableAccess = 58,
        RemoveTableAccess = 59,
        SetDimAccess = 60,
        RemoveDimAccess = 61,
        GetElemId = 62,
        #endregion
        #region DF_NODE
        #region ATTR_CREATE
        /// <summary>
        /// The DF_NODE region opened just above stays open to the end of the enum, so everything
        /// from 64 onward, IPO included, is nested inside it. ATTR_CREATE covers the four values 64
        /// to 67.
        /// </summary>
        CreateAttrBegin = 64,
        CreateAttrAddField = 65,
        CreateAttrEnd = 66,
        CreateAttrAbort = 67,
        #endregion
        #region ATTR_SUBSET
        AttrDropTable = 68,
        AttrGetInfo = 69,
        AttrGetFieldInfo = 70,
        AttrGetField = 71,
        AttrPutField = 72,
        AttrAllocQuery = 73,
        AttrAddQueryObject = 74,
        AttrFreeQuery = 75,
        AttrActivateQuery = 76,
        AttrLoadQuery = 77,
        AttrSaveQuery = 78,
        AttrRemoveIndex = 79,
        AttrTempIndex = 80,
        AttrSetIndex = 81,
        AttrGetIndexInfo = 82,
        AttrGoTo = 83,
        AttrRead = 84,
        AttrGetFieldBuffer = 85,
        #endregion
        #region RULES
        AddRuleToElement = 86,
        GetRuleText = 87,
        #endregion
        #region ATTR_SUBSET
        /// <summary>
        /// A second ATTR_SUBSET region resumes the attribute group after RULES, so the attribute
        /// codes run 68 to 85 and then 88 to 90 rather than as one unbroken run.
        /// </summary>
        AttrFind = 88,
        AttrFindNext = 89,
        AttrFindPrevious = 90,
        #endregion
        #region SUBSET
        SetSubset = 91,
        DeleteSubset = 92,
        SelectSubset = 93,
        FetchSubset = 94,
        AddSubsetElement = 95,
        AddSubsetQuery = 96,
        BuildSubset = 97,
        #endregion
        #region SUBSET_DATAWORLD
        GetSubsetItem = 98,
        SetDataWorld = 99,
        DeleteDataWorld = 100,
        SelectDataWorld = 101,
        FetchDataWorld = 102,
        #endregion
        /// <summary>
        /// These two sit outside any inner region, between SUBSET_DATAWORLD, which ends at 102, and
        /// RefreshLists at 105.
        /// </summary>
        TableMemRemove = 103,
        DimMemRemove = 104,
        #region UPDATE LISTBOXES
        RefreshLists = 105,
        #endregion
        AttrGetFieldInfoId = 106,
        AttrGetIndexInfoId = 107,
        #region LIST_ARRAY
        LrGetLineCount = 108,
        LrGetLine = 109,
        LrClearAll = 110,
        LrAddLine = 111,
        #endregion
        #region SLICE
        /// <summary>
        /// SLICE starts at 114, which leaves 112 and 113 unused after LrAddLine at 111.
        /// </summary>
        PrepareSliceArea = 114,
        SetSliceElement = 115,
        GoSlice = 116,
        GetSliceValue = 117,
        ClearSlice = 118,
        #endregion
        #region BUILD_HIERARCHY
        AddParentChild = 119,
        #endregion
        #region QUERIES
        AdHocSubset = 120,
        AddSubsetAttrQuery = 122,
        AdHocSubsetQuery = 123,
        GetQueryInfo = 124,
        GetQueryObject = 125,
        #endregion
        #region COMP_TEMPLATE
        TogleTransaction = 127,
        ClearCompValues = 128,
        #endregion
        #region LIST_ARRAY
        /// <summary>
        /// The LIST_ARRAY region name is reused here for 131 and 132. Region names need not be
        /// unique, so this second block groups with the first only by name.
        /// </summary>
        LrUpdateValues = 131,
        AllMemRemove = 132,
        #endregion
        #region DATA_ACCESS
        daCreateDataArea = 133,
        daDestroyDataArea = 134,
        daSetDimElement = 135,
        daGetFirst = 136,
        daGetNext = 137,
        daSaveAsExportFile = 138,
        dsCreateStructureArea = 139,
        dsDestroyStructureArea = 140,
        dsSetDimElement = 141,
        dsGetFirst = 142,
        dsGetNext = 143,
        dsSaveAsExportFile = 144,
        AdHocStructureQuery = 145,
        AdHocDataAccessQuery = 146,
        AddExtDataQuery = 147,
        CopySubsetDefinition = 148,
        #endregion
        GetSiblingElement = 149,
        SetCommentText = 150,
        GetCommentText = 151,
        DelCommentText = 152,
        #region DATA_ACCESS
        /// <summary>
        /// A second DATA_ACCESS region adds the two set-value codes at 155 and 156, after the
        /// comment-text codes that end at 152.
        /// </summary>
        daSetValue = 155,
        dsSetValue = 156,
        #endregion

        #region GR_xxx
        GrTestCompile = 157,
        #endregion
        ActivateDataArea = 158,

        /** Attribute records */
        AttrGetMultipleFieldPrepare = 159,
        AttrGetMultipleFieldNext = 160,


        /// <summary>
        /// From here on, members are grouped by blank lines rather than regions. GetSettings2 is a
        /// separate code, 161, alongside GetSettings at 3, not in place of it.
        /// </summary>
        GetSettings2 = 161,
        GetCommentTextSlice = 163,
        SetSliceHeader = 164,
        SetMultipleSliceElements = 165,
        AttrDeleteRecord = 166,
        MultiplePutCell = 167,
        GetDimLevelName = 168,
        SetDimLevelName = 169,
        SetElementRealyDepth = 170,
        
        SetObjectProperty = 172,
        GetLocalTime = 173,

        /// <summary>
        /// Codes 174 to 178 have no member, so this group starts at 179.
        /// </summary>
        AddAccelerator_CB = 179,
        DeleteAccelerator = 180,
        GetAccelerator = 181,
        GetTableAccelerators = 182,

        #region AdHocSubsets
        SelectFetchMultiSubset = 196,
        ReadWriteSubsetDefinition = 197,
        #endregion
        #region AttrSelect
        ASCreate = 198,
        SLCreate = 200,
        MSCreate = 201,
        #endregion
        SwitchTableAccelerators = 202,
        RegisterASOHandler = 203,
        /// <summary>
        /// ASAddElem at 211 stands outside the AttrSelect region even though it shares a prefix
        /// with it, and codes 204 to 210 have no member.
        /// </summary>
        ASAddElem = 211,
        LockServer = 212,
        UnlockServer = 213,
        ConnectUnsync = 214,
        AttrGetFieldMultipleElement = 219,
        CryptEnable = 220,
        GenericEvent = 221,
        SetMeasureDimension = 222,
        GetMeasureDimension = 223,
        SetCacheState = 224,
        ConnectExt = 225,
        GetKernelSettings = 226,
        SetKernelSettings = 227,
        GetSchedulerSettings = 228,
        SetSchedulerSettings = 229,
        GetProtocolSettings = 230,
        SetProtocolSettings = 231,
        ReadProfileString = 232,
        WriteProfileString = 233,
        GetMultipleElems2 = 234,
        GetMultipleSubsetItems2 = 235,
        GetMultipleElemsInfo2 = 236,
        GetMultipleSubsetItemsExt2 = 237,
        AdHocKeyQuery2 = 238,
        ASAddElemId2 = 239,
        GetMultipleSubElems2 = 240,
        SetErrorSuppression = 241,
        CheckWriteRights = 242,

        GHRelease = 243,

        #region IPO
        /// <summary>
        /// The IPO group begins its own range at 1000, well above GHRelease at 243, so codes 244 to
        /// 999 are free.
        /// </summary>
        IpoConnect = 1000,
        IpoDisconnect = 1001,
        ExportCube = 1002,
        ExportDimension = 1003,
        ImportCube = 1004,
        ImportDimension = 1005,
        ExportRules = 1006,
        ImportRules = 1007,
        /// <summary>
        /// CalculateHash, at 1008, is the highest value in the enum. It has no trailing comma, so
        /// appending a member requires adding one here first.
        /// </summary>
        CalculateHash = 1008
        #endregion
        #endregion
    }
}
