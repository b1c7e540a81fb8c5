namespace Torvodex.Alea.ErrorCodes
{
    internal enum ExcelIntegrationErrorCodes
    {
        NO_ERROR = 0,

        /// <summary>
        /// Members after this count up by one from 2200, so MDSINTERR_SLICEFAILED is 2201 and
        /// SLICEERR_NO_ELEMS_ON_ROWS_OR_COLUMNS is 2217. Inserting mid-list renumbers everything
        /// below, so append new codes at the end.
        /// </summary>
        MDSINTERR_OFFSET = 2200,
        MDSINTERR_SLICEFAILED,
        MDSINTERR_SLICECANCELD,
        SLICEERR_WRONG_EXCELID,                // addin graph loaded from another excel or addin version,due to excel reload and other addin invalid
        SLICEERR_WRONG_VERSION,                // some changes (sizes) with new version, graph invalid
        SLICEERR_LOADED_VIA_XL,                // maybe we can load
        SLICEERR_MORE_THAN_ONE_INSTANCE,       // real maybe user error
        SLICEERR_CHANGES_MODIFIED_AFTER_RESTART,// real safty error, some values modifyed after reload
        SLICEERR_DATA_LOOP,                    // hp user error
        SLICEERR_SHOW_PENDING_ERRMSG,          // hp user error
        SLICEERR_NOTEMARKERS_WILL_DEACTIVATED, // hp user error, with no difference
        SLICEERR_STRUCTURE_CHANGED,            // hp server error
        SLICEERR_VIEWEXIST_FOR_DIFF_CUBE,      // add in related, hp server error, in special try to avoid damaging of not same cube mainly in cube view
        DIMENSION_EDIT_TO_MANY_ELEMS,          // hp user error, warning user cannot edit try editing interface
        SLICEERR_TABLESTRUCTURE_CHANGED,       // hp server error
        USER_ABORT_TRY_AGAIN,                  // user seased to try display
        UNKNOWN_ODBC_TYPE,                     // internal error
        SLICEERR_NO_ELEMS_ON_ROWS_OR_COLUMNS,  // hp user error - user must first re-arrange the slice to have elements on Rows and Columns
        // and then press ViewRefresh
        //MDSXL
        MDSXLERR_OFFSET = 2400,
        /// <summary>
        /// Counting restarts at 2400, so this is 2401 and MDSXLERR_INTERNAL_ERROR is 2402. The
        /// block above must stay below 2400 or its values collide with these.
        /// </summary>
        MDSXLERR_SUBSETALREADYEXIST,
        MDSXLERR_INTERNAL_ERROR, //for not expecty error from server in specials like exec or csvimport, the error for user is prepared
    };
}
