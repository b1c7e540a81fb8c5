namespace Torvodex.Alea.ErrorCodes
{
    using System;

    
    /// <summary>
    /// Values are fixed explicitly, so reordering members changes nothing. Every code except ECI_OK
    /// is an offset from ECI_SS, so changing that base moves all of them.
    /// </summary>
    internal enum ClientSupportErrorCodes
    {
        /*****************************************************
         *
         *  ENTERSSC error and state codes
         *
         *****************************************************/
        ECI_SS                   = 1000,
        /// <summary>
        /// ECI_SS is a base, not an error. With it at 1000 the codes run from ECI_NOSLOT = 1001 to
        /// ECI_DBEXISTS = 1049. Success sits outside that range at 0, so a zero result means no
        /// error whatever ECI_SS is.
        /// </summary>
        ECI_OK                   = 0,   /* Everything is ok */
        ECI_NOSLOT               = (ECI_SS + 1),    /* No free slots */
        ECI_KERNEL               = (ECI_SS + 2),    /* Not initialized kernel system */
        ECI_SLOT                 = (ECI_SS + 3),    /* Invalid slot number */
        ECI_ID                   = (ECI_SS + 4),    /* Invalid param or function ID */
        ECI_FILE_OPEN            = (ECI_SS + 5),    /* Error by opening the file */
        ECI_MEMORY               = (ECI_SS + 6),    /* Not enough memory */
        ECI_EMPTY                = (ECI_SS + 7),    /* Call with empty slot */
        ECI_BAD_PARAM            = (ECI_SS + 8),    /* Call with wrong param */
        ECI_BREAK                = (ECI_SS + 9),    /* Call end by break */
        ECI_NOINIT               = (ECI_SS + 10),   /* Another system */
        ECI_COLOVER              = (ECI_SS + 11),   /* mds column overflow */
        ECI_SSCINIT              = (ECI_SS + 12),   /* Already initialized */
        ECI_SERVERSLOT           = (ECI_SS + 13),   /* Already open server slot */
        ECI_SSCERROR             = (ECI_SS + 14),   /* an error, but undefinied */
        ECI_SRVTM                = (ECI_SS + 15),   /* Initialisation time of server */
        ECI_BADSRVNM             = (ECI_SS + 16),   /* Not valid server name */
        /// <summary>
        /// ECI_SOCKERR through ECI_NORESPONSE (1017 to 1020) share one description but are distinct
        /// values, so callers can still tell them apart by number.
        /// </summary>
        ECI_SOCKERR              = (ECI_SS + 17),   /* Connection error */
        ECI_NOCONNECT            = (ECI_SS + 18),   /* Connection error */
        ECI_SERVERREQ            = (ECI_SS + 19),   /* Connection error */
        ECI_NORESPONSE           = (ECI_SS + 20),   /* Connection error */
        ECI_OPENTLI              = (ECI_SS + 21),   /* Can not open global, library or TLI file */
        ECI_SUBSYSTEM            = (ECI_SS + 22),   /* Windows wsa-start error */
        ECI_TOOMANY_CONNECTIONS  = (ECI_SS + 23),   /* Too many connections to alea OLE/DB or ODBC server */
        ECI_COMM_BUSY            = (ECI_SS + 24),   /* Previous server call is still in progress */
        ECI_ELEM_NAME            = (ECI_SS + 25),   /* Too long element name in cube definition in global file */
        ECI_INIT_LOCAL           = (ECI_SS + 26),   /* LAN SM Init() was already called from another application */
        ECI_BAD_LICENSE          = (ECI_SS + 27),   /* invalid license code */
        ECI_SERVER_NAME          = (ECI_SS + 28),   /* SM cannot initialize, because servername is unknown (called ssc_getsrv(), ssc_getdblocal(), sys_init first) */
        ECI_SYS_VERCHCK          = (ECI_SS + 29),   /* Startup error: executable and data are different versions */
        ECI_LINE_LONG            = (ECI_SS + 30),   /* maximum line length in TM1 config file exceeded */
        ECI_INI_READ_FAIL        = (ECI_SS + 31),   /* Cannot read from TM1 configuration file */
        ECI_BAD_PROD_CODE        = (ECI_SS + 32),   /* Cannot obtain specific license for this product */
        ECI_BAD_LICPATH          = (ECI_SS + 33),   /* Path name of license file is too long or is invalid */
        ECI_NOT_SUPPORTED        = (ECI_SS + 34),   /* the requested functionality is not supported by the server */
        ECI_CLIENTCONNECT_NOT_FILLED  = (ECI_SS + 35),   /* the requested functionality is not supported because connection parameters are not */
        ECI_INVALID_XML               = (ECI_SS + 36),   /* the xml is parsed but invalid for TM1Top*/
        ECI_AUTH_FAILS                = (ECI_SS + 37),   /* the authentication fails*/
        ECI_XML_NOT_INSTALLED         = (ECI_SS + 38),   /* xml is not installed on client PC*/
        ECI_SSO_BAD_PROVIDER_TYPE     = (ECI_SS + 39),   /* Bad Single Sign-on provider type*/
        ECI_SSO_BAD_CONNECTION        = (ECI_SS + 40),   /* Connection error occurred while contacting OLAP server*/
        ECI_SSO_BAD_PASSWORD          = (ECI_SS + 41),   /* Invalid Portal user password*/
        ECI_SSO_USERNAME              = (ECI_SS + 42),   /* Invalid username (empty string)*/
        ECI_SSO_NTAUTHENTICATION      = (ECI_SS + 43),   /* No Portal user password specified in ADSSO security package*/
        ECI_SSO_OTHER                 = (ECI_SS + 44),   /* Other error*/
        ECI_SHORT_BUFFER              = (ECI_SS + 45),   /* Out buffer too short*/
        ECI_INCOMPATIBLEVERSION       = (ECI_SS + 46),   /* incompatible versions and TM1AdminSrv*/
        ECI_ADMINSTART                = (ECI_SS + 47),   /* Include running in service mode. Return TM1_RUN_ADMIN_START in SSCState call */
        ECI_ALREADYRUNNING            = (ECI_SS + 48),   /* Server already started up (TM1s already running or TM1 database lock cannot be acquired)*/
        /// <summary>
        /// A new code should take the next offset, ECI_SS + 50. C# accepts two members with the
        /// same value, so a reused offset would compile silently and the two codes could not be
        /// told apart.
        /// </summary>
        ECI_DBEXISTS                  = (ECI_SS + 49),   /* the database already exists*/
    };
}
