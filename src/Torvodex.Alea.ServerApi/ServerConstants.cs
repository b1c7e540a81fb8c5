/*
 * Collects integer length limits and flag values for server-side code. Several limits are derived
 * from others, so editing a base value such as MAX_DIM or DIM_LNAME_LENGTH moves every constant
 * built on it. Most flag groups use powers of two, so members of one group combine with | and are
 * tested with &.
 */
namespace Torvodex.Alea.ServerApi
{
	internal static class ServerConstants
	{




        public const int MAX_DIM 			= 20;
        /// <summary>
        /// With MAX_DIM at 20 this is 20 - 11; raising MAX_DIM by one lengthens DIM_PNAME_LENGTH
        /// and, through it, DIM_PNAME_FULL_LEN by one as well.
        /// </summary>
        public const int DIM_PNAME_LENGTH 		= (MAX_DIM-11);   // 9 
        public const int DIM_PNAME_FULL_LEN    = DIM_PNAME_LENGTH + 4;	  // 13  
        public const int DIM_LNAME_LENGTH 		= 64;
        /// <summary>
        /// 64 + 8 = 72, so it follows any change to DIM_LNAME_LENGTH, as do MAX_RULE_TEXT,
        /// SUBSET_LONGNAME_LENGTH and DW_LNAME_LENGTH.
        /// </summary>
        public const int EL_NAME_LENGTH 		= (DIM_LNAME_LENGTH + 8);
        public const int EL_INFO_LENGTH 		= 15;
        public const int EL_ADD_INFO 			= 3;

        public const int MDS_ATTR_FIELD_LEN    = (63*4+2);			      // 254  
        public const int MAX_LEVEL_NAMES     = 127;
        
        public const int DIM_LEVELNAME_LEN	= 42;

        /// <summary>
        /// 65530 is 5 below 65535, the largest value an unsigned 16-bit count can hold, while
        /// MAX_DIM32_SIZE goes to 250000.
        /// </summary>
        public const int MAX_ELEM_COUNT		= 65530;
        public const int MAX_DIM16_SIZE		= 65530;
        public const int MAX_DIM32_SIZE		= 250000;
        public const int MAX_CHILDREN_COUNT	= 65530;

        public const int TABLE_PNAME_LENGTH	= 9;
        public const int TABLE_LNAME_LENGTH	= 64;
        public const int TABLE_USER_LENGTH	= 9;
        
        public const int MAX_STRING_LENGTH	= 127;
        /// <summary>
        /// 3 * 64 + 188 = 380, so each extra character in DIM_LNAME_LENGTH adds three here.
        /// </summary>
        public const int MAX_RULE_TEXT		= (3*DIM_LNAME_LENGTH+188);  // 380

        public const int SUBSET_REFNAME_LENGTH = 9;
        /// <summary>
        /// Both long-name limits track DIM_LNAME_LENGTH: 64 + 32 = 96 here and 64 + 17 = 81 for
        /// DW_LNAME_LENGTH.
        /// </summary>
        public const int SUBSET_LONGNAME_LENGTH = (DIM_LNAME_LENGTH+32);

        public const int DW_PNAME_LENGTH		= 9;
        public const int DW_LNAME_LENGTH		= (DIM_LNAME_LENGTH+17);


        /// <summary>
        /// This group starts at bit value 8; DW_CALC_CELLS | DW_CELL_NOTES is 16 | 64 = 80.
        /// </summary>
        public const int DW_SUPPRESS_NA		= 8;
        public const int DW_CALC_CELLS		= 16;
        public const int DW_CELL_VALUES		= 32;
        public const int DW_CELL_NOTES		= 64;
        public const int DW_QUOTATION		= 128;

        public const int ATTR_FLD_IN_FILE		= 50;
        public const int ATTR_MAX_DEFNAME		= 11;
        public const int ATTR_MAX_LOGNAME		= 48;
        public const int MAX_ATTR_RECORD_LEN	= 4096;

        public const int ATTRTABNAME_LEN		= 31;


        // Processing cells flags

        public const int PC_USER            = 0;
        /// <summary>
        /// PC_USER is 0 and sets no bit, so a flag word equal to it has none of the others;
        /// PC_IMPORT | PC_LOG is 5 and (5 &amp; PC_LOG) != 0.
        /// </summary>
        public const int PC_IMPORT          = 1;
        public const int PC_ADITIVE         = 2;
        public const int PC_LOG             = 4;
        public const int PC_MULTI           = 8;
        public const int PC_STAMP           = 16;
        public const int PC_MULTIPUT        = 32;
        public const int PC_MULTIPUT_FLUSH  = 64;
        public const int PC_TRS             = 128;
        public const int PC_UNIXML          = 256;

        // Cell source codes
        public const int CS_LOCALRULETOP  = 1;
        /// <summary>
        /// Source codes are single bits from 1 to 128, so all fit in one byte; CS_NUMERIC |
        /// CS_CONSOLIDATED is 72.
        /// </summary>
        public const int CS_LOCALRULE     = 2;
        public const int CS_STRING        = 4;
        public const int CS_NUMERIC       = 8;
        public const int CS_GLOBALRULE    = 16;
        public const int CS_MISSING       = 32;
        public const int CS_CONSOLIDATED  = 64;
        public const int CS_ERROR         = 128;
        
		// Alea logging flag, log active when TI_LOG_ACTIVE := 64 bit ON
		public const int TI_ACCESS_CTRL       = 16;
        public const int TI_MODIFIED          = 32;
        public const int TI_LOG_ACTIVE        = 64;
        public const int TI_LOADED            = 128;
        public const int TI_SUPPRESS_BAD_TYPE = 256;
        public const int TI_VISIBLE           = 512;


        /// <summary>
        /// UR_READ is 0 and adds no bit; a rights word of UR_WRITE | UR_RULES is 48 and has no
        /// UR_ADMINISTRATOR bit.
        /// </summary>
        public const int UR_READ          = 0;
        public const int UR_ADMINISTRATOR = 1;
        public const int UR_PASSWORD      = 2;
        public const int UR_DIM_CHANGE    = 4;
        public const int UR_EXPORT        = 8;
        public const int UR_WRITE         = 16;
        public const int UR_RULES         = 32;
        // Editing of user data
        public const int UR_USER          = 64;

        public const int UR_SPARSITY      = 128;

        public const int MDS_ET_N         =  1;
        public const int MDS_ET_S         =  2;
        public const int MDS_ET_C         =  4;
        public const int MDS_ET_R         =  8;
        public const int MDS_ET_SAVE      = 16;
        public const int MDS_ET_HASPARENTS = 32;
        public const int MDS_ET_HASATTRIB = 64;
        public const int MDS_ET_NORIGHTS  = 128;
        /// <summary>
        /// Both hold 128, so a test against either gives the same answer.
        /// </summary>
        public const int MDS_ET_NORIGHTS_LONG  = 128;

        public const int MDSP_NOTUSERONLY = 1;
        public const int MDSP_REFRESH     = 2;
        public const int MDSP_SAVERESULT  = 4;
        public const int MDS_TOP_LEVEL    = 254;
        public const int MDS_TOP_LEVEL_IN_SUBSET = 253;


        //GetSubset Types
		public const int SST_PUBLIC = 1;
		/// <summary>
		/// SST_ALL is SST_PUBLIC | SST_PRIVATE = 3, while SST_ALLSUBSETS is a separate bit, 4,
		/// outside that union.
		/// </summary>
		public const int SST_PRIVATE = 2;
		public const int SST_ALL = 3;
		public const int SST_ALLSUBSETS = 4;  

        /// <summary>
        /// These values and SST_PUBLIC, SST_PRIVATE and SST_ALLSUBSETS equal the SubsetTypes
        /// members of like name, so a cast keeps each bit; SST_ALL casts to Public | Private, and
        /// SST_SAVE_RESULT, 64, has no matching member.
        /// </summary>
        public const int SST_STATIC = 8;
        public const int SST_DATA_QUERY = 16;
        public const int SST_ATTR_QUERY = 32;
        public const int SST_SAVE_RESULT = 64;

		

        public const int MDSVALDELETE = 22;

        // in memory
		public const int RESULT_END        = 1;			    	
	}
}
