/*
 * Holds the string and char constants that name the elements, attributes, attribute values,
 * request classes and request methods used in XML exchanged with the server. Most element names
 * are built at compile time from ALEAPREFIX, a colon and a local name, and a later block repeats
 * many of those local names without the prefix. Every member is const in an internal class, so
 * each value is baked into the call sites of this assembly when it compiles; changing one changes
 * what is written or matched in XML. XML names are case-sensitive, so each value must keep its
 * exact spelling and case.
 */
using System;

namespace Torvodex.Alea.ServerApi
{
	/// <summary>
	/// Contains constants for all tags and attributes of Alea.NET XML API.
	/// </summary>
	internal static class AX
	{		
		/// <summary>
		/// Namespace URI string kept beside ALEAPREFIX; in namespace-aware XML a prefixed name such
		/// as Alea:Document is only well formed when its prefix is declared against a URI, and a
		/// reader that matches by namespace compares this exact text.
		/// </summary>
		public const string ALEAURI             = "http://www.olapvendor.example";

		/// <summary>
		/// Joined with a colon to the local names below; editing it renames every prefixed tag at
		/// once, so DOCUMENTTAG and all its siblings would change together.
		/// </summary>
		public const string ALEAPREFIX          = "Alea";

		/// <summary>
		/// Held as the text 1, not a number, so an ordinal string comparison against an attribute
		/// read from XML fails for 01 or for 1 with a leading space.
		/// </summary>
		public const string NAMESPACEVERSIONATTRVAL = "1";
			
		/// <summary>
		/// The concatenation is a constant expression, so DOCUMENTTAG is the literal Alea:Document
		/// at compile time and costs nothing at run time.
		/// </summary>
		public const string DOCUMENTTAG     = ALEAPREFIX + ":Document";
		public const string NAMEATTR        = "Name";
		public const string NUMBERATTR      = "Number";
		/// <summary>
		/// Attribute names carry no prefix while element names do: NAMEATTR is Name but NAMETAG is
		/// Alea:Name, so the two are not interchangeable.
		/// </summary>
		public const string NAMETAG         = ALEAPREFIX + ":Name";
		public const string LANGUAGEATTR    = "Language";
		public const string PROPERTIESTAG   = ALEAPREFIX + ":Properties";
		public const string TIMEATTR        = "Time";
		public const string USERATTR        = "User";
		public const string VERSIONATTR     = "Version";
		public const string PUBLICATTR      = "Public";
		public const string EXPANDEDATTR    = "Expanded";
		public const string SELECTEDATTR    = "Selected";
		public const string SECUREDATTR     = "Secured";
		public const string CODEPAGEATTR	= "CodePage";
		public const string EVENTAGENTTAG   = ALEAPREFIX + ":EventAgent";
		/// <summary>
		/// The five strings from here to NOTRUNNINGATTRVAL are attribute values; ordinal comparison
		/// is case-sensitive, so running in lower case would match none of them.
		/// </summary>
		public const string UNKNOWNATTRVAL	= "Unknown";
		public const string RUNNINGATTRVAL  = "Running";
		public const string STOPPEDATTRVAL  = "Stopped";
		public const string PAUSEDATTRVAL   = "Paused";
		public const string NOTRUNNINGATTRVAL   = "NotRunning";
		public const string TICKETTAG				= ALEAPREFIX + ":Ticket";
		public const string LOCALCOMPUTERNAMETAG	= ALEAPREFIX + ":LocalComputerName";
		public const string SHARINGSTRINGTAG		= ALEAPREFIX + ":SharingString";
		public const string DATABASETAG				= ALEAPREFIX + ":Database";
		/// <summary>
		/// Despite lacking the TAG suffix, this is a prefixed element name, Alea:ProcessID, like
		/// its neighbours.
		/// </summary>
		public const string PROCESSID				= ALEAPREFIX + ":ProcessID";
		public const string NEUTRALATTRVAL          = "Neutral";
		public const string CZECHTTRVAL             = "Czech";
		public const string ENGLISHATTRVAL          = "English";
		public const string GERMANATTRVAL           = "German";
		public const string FRENCHATTRVAL           = "French";
		
		/// <summary>
		/// Alea:Request is an element; CLASSATTR and METHODATTR are bare attribute names, and text
		/// of the kind found in the class and method groups further down, such as Cube or GetRules,
		/// fills them.
		/// </summary>
		public const string ALEAREQUESTTAG  = ALEAPREFIX + ":Request";
		public const string CLASSATTR       = "Class";
		public const string METHODATTR      = "Method";
		public const string REQUESTIDATTR   = "RequestID";
		public const string COMMENTATTR     = "Comment";
		public const string SESSIONTAG      = ALEAPREFIX + ":Session";
		public const string CURSORATTR      = "Cursor";
		public const string RETURNTAG       = ALEAPREFIX + ":Return";
		/// <summary>
		/// Alea:Error is an element while ErrorID, like every attribute name here, has no prefix,
		/// so a lookup for it must use the unqualified name.
		/// </summary>
		public const string ERRORTAG        = ALEAPREFIX + ":Error";
		public const string ERRORIDATTR     = "ErrorID";

        /// <summary>
        /// Rule vocabulary runs from here to FALSEATTRVAL; elements such as Alea:Rule and
        /// Alea:RuleGroup are prefixed, while RuleID, Cells and Enabled are bare attribute names.
        /// </summary>
        public const string RULESTAG            = ALEAPREFIX + ":Rules";
		public const string ACCELERATEDATTR     = "Accelerated";
        public const string ACCELERATORTAG      = ALEAPREFIX + ":Accelerator";
        public const string ACCELERATORIDATTR   = "AcceleratorID";
		public const string SOURCETAG           = ALEAPREFIX + ":Source";
		public const string DESTINATIONTAG      = ALEAPREFIX + ":Destination";
		public const string ERRORPOSITIONATTR   = "ErrorPosition";
		public const string CUBEATTR            = "Cube";
		public const string RULETAG             = ALEAPREFIX + ":Rule";
		/// <summary>
		/// This value contains a space, so it can only appear as attribute text or element content
		/// and never as an XML name, since names cannot contain whitespace.
		/// </summary>
		public const string DIMENSIONALRULESATTRVAL     = "Dimensional Rules";
		public const string RULEGROUPTAG        = ALEAPREFIX + ":RuleGroup";
        public const string RULEIDATTR          = "RuleID";
		public const string CELLSATTR           = "Cells";
		public const string ALLATTRVAL          = "All";
		public const string CONSATTRVAL         = "Consolidated";
		public const string BASICATTRVAL        = "Basic";
		public const string ENABLEDATTR         = "Enabled";
		/// <summary>
		/// Lower-case true and false are the canonical xs:boolean forms and match what
		/// XmlConvert.ToString(bool) writes; bool.ToString() yields True and False, which would not
		/// compare equal to these.
		/// </summary>
		public const string TRUEATTRVAL         = "true";
		public const string FALSEATTRVAL        = "false";

		public const string TYPEATTR            = "Type";
		/// <summary>
		/// The text Cube is held by CUBEATTR, CUBEATTRVAL and CUBECLASS; they are separate
		/// constants, so editing one leaves the others unchanged even though all three read the
		/// same.
		/// </summary>
		public const string CUBEATTRVAL         = "Cube";
		public const string DIMENSIONALATTRVAL	= "Dimensional";
		public const string NUMERICATTRVAL      = "Numeric";
		public const string STRINGATTRVAL       = "String";
		public const string NAATTRVAL           = "NA";
		public const string DESCRIPTIONTAG      = ALEAPREFIX + ":Description";
		public const string TARGETTAG           = ALEAPREFIX + ":Target";
        public const string FORMULATAG          = ALEAPREFIX + ":Formula";
        public const string SUBSETTAG           = ALEAPREFIX + ":Subset";
		public const string SAVERESULTATTR      = "SaveResult";
		public const string USERDATAATTR        = "UserData";
		public const string UNIONTAG            = ALEAPREFIX + ":Union";
		public const string INTERSECTIONTAG     = ALEAPREFIX + ":Intersection";
		public const string PICKLISTTAG         = ALEAPREFIX + ":PickList";
		public const string DIMENSIONATTR       = "Dimension";
		public const string ELEMENTTAG          = ALEAPREFIX + ":Element";
		public const string LEVELMEMBERSTAG     = ALEAPREFIX + ":LevelMembers";
		public const string LEVELTAG            = ALEAPREFIX + ":Level";
		public const string DATAQUERYTAG	    = ALEAPREFIX + ":DataQuery";
		public const string SIMPLETYPEATTRVAL	= "Simple";
		public const string EXTENDEDTYPEATTRVAL	= "Extended";
		public const string DATAAREATAG	        = ALEAPREFIX + ":DataArea";
		public const string NONEXISTENTCELLSUPRESSIONATTR	= "NonExistentCellSupression";
		public const string USEONLYBASICELEMENTSATTR		= "UseOnlyBasicElements";
		public const string CONDITIONTAG	    = ALEAPREFIX + ":Condition";
		public const string OPERATORATTR	    = "Operator";
		/// <summary>
		/// Operator values run from EQ to ClosedInterval; the six comparison codes and LIKE are
		/// upper case while Enumeration and the two interval names are mixed case, and since
		/// matching is case-sensitive each must be used exactly as written.
		/// </summary>
		public const string OPERATOREQATTRVAL    	= "EQ";
		public const string OPERATORGEATTRVAL    	= "GE";
		public const string OPERATORGTATTRVAL    	= "GT";
		public const string OPERATORLEATTRVAL    	= "LE";
		public const string OPERATORLTATTRVAL    	= "LT";
		public const string OPERATORNEATTRVAL    	= "NE";
		public const string OPERATORLIKEATTRVAL    	= "LIKE";
		public const string OPERATORENUMERATIONATTRVAL    	= "Enumeration";
		public const string OPERATOROPENINTERVALATTRVAL    	= "OpenInterval";
		public const string OPERATORCLOSEDINTERVALATTRVAL    	= "ClosedInterval";
		public const string VALUETAG	        = ALEAPREFIX + ":Value";
		public const string ATTRIBUTEQUERYTAG	= ALEAPREFIX + ":AttributeQuery";
		public const string ATTRIBTABLEIDATTR	= "AttribTableID";
		public const string ATTRCONDITIONGROUPTAG	= ALEAPREFIX + ":AttrConditionGroup";
		public const string ATTRCONDITIONTAG	= ALEAPREFIX + ":AttrCondition";
		public const string FIELDNAMEATTR		= "FieldName";
		public const string FIELDTYPEATTR		= "FieldType";


		// Class constants
		public const string CUBECLASS		    = "Cube";
		/// <summary>
		/// Class values carry no Alea: prefix; the text Dimension also appears as DIMENSIONATTR and
		/// DIMENSIONLTAG, all independent constants.
		/// </summary>
		public const string DIMENSIONCLASS	    = "Dimension";
		public const string DATABASECLASS       = "Database";
        public const string CONNECTIONCLASS     = "Connection";

		// Method constants
		public const string GETRULESMETHOD	    = "GetRules";
		/// <summary>
		/// Method values are bare PascalCase words; an ordinal match treats GetRules and getrules
		/// as different, so callers must copy the case shown.
		/// </summary>
		public const string PUTRULESMETHOD	    = "PutRules";
        public const string VERIFYRULEMETHOD    = "VerifyRule";
        public const string GETPROPERTIESMETHOD = "GetProperties";
        public const string PUTPROPERTIESMETHOD = "PutProperties";
        public const string GETUSERSANDGROUPSMETHOD = "GetUsersAndGroups";
        public const string PUTUSERSANDGROUPSMETHOD = "PutUsersAndGroups";
        public const string GETMYGROUPSMETHOD   = "GetMyGroups";
        public const string DISCONNECTUSERMETHOD = "DisconnectUser";
        public const string CONNECTUSERMETHOD   = "ConnectUser";
        public const string STOPTASKMETHOD      = "StopTask";
        public const string INITEVAFILTERMETHOD = "InitEvAFilter";
        public const string UPDATEROLESMETHOD   = "UpdateRoles";
        /// <summary>
        /// RESERVATIONMODE, REREADINIFILES and GETLICENSELOCKINGCODE sit in this group without the
        /// METHOD suffix, as do DISPATCH, RESOLVECUBES, WRITETOPROTOCOL and DATAAREACOPY below;
        /// RESERVATIONMODE holds the same text as RESERVATIONMODELTAG.
        /// </summary>
        public const string RESERVATIONMODE     = "ReservationMode";
        public const string REREADINIFILES      = "ReReadINIFiles";
        public const string GETLICENSELOCKINGCODE = "GetLicenseLockingCode";
        public const string DELETEUNDOFILESMETHOD = "DeleteUndoFiles";
        public const string GETSUBSETDEFINITIONMETHOD		= "GetSubsetDefinition";
        public const string PUTSUBSETDEFINITIONMETHOD		= "PutSubsetDefinition";
        public const string DELETESUBSETDEFINITIONMETHOD	= "DeleteSubsetDefinition";
        public const string GETATTRIBUTECOLUMNSMETHOD		= "GetAttributeColumns";
        public const string GETDIMENSIONTYPEMETHOD			= "GetDimensionType";
        public const string SETDIMENSIONTYPEMETHOD			= "SetDimensionType";
        public const string RENAMEELEMENTSMETHOD			= "RenameElements";
        public const string SPLASHINGMETHOD		= "Splashing";       
        public const string UNDOSPLASHINGMETHOD	= "UndoSplashing";       
        public const string GETCELLNOTEMETHOD	= "GetCellNote";       
        public const string PUTCELLNOTEMETHOD	= "PutCellNote";       
        public const string DELETECELLNOTEMETHOD= "DeleteCellNote";       
        public const string GETCELLNOTEDIMENSIONMASKMETHOD= "GetCellNoteDimensionMask";       
        public const string SETCELLNOTEDIMENSIONMASKMETHOD= "SetCellNoteDimensionMask";       
        public const string BATCHCALCPUTRULESMETHOD     = "BatchCalcPutRules";
        public const string BATCHCALCULATIONMETHOD      = "BatchCalculation";
        public const string BATCHCALCRESTORERULESMETHOD = "BatchCalcRestoreRules";
		public const string DISPATCH					= "Dispatch";
		public const string RESOLVECUBES				= "ResolveCubes";
		public const string BACKUPDATABASEMETHOD		= "BackupDatabase";
        public const string GETCOSINFOMETHOD			= "GetCOSInfo";
        public const string SETAPMBINDINGMETHOD			= "SetAPMBinding";
        public const string GETAPMBINDINGMETHOD			= "GetAPMBinding";
        public const string WRITETOPROTOCOL				= "WriteToProtocol";
        public const string IMPORTCELLSMETHOD			= "ImportCells";
        /// <summary>
        /// The value is DataareaCopy with a lower-case a in area, unlike DataArea in DATAAREATAG;
        /// names compare case-sensitively, so the exact spelling here is what is written or
        /// matched.
        /// </summary>
        public const string DATAAREACOPY                = "DataareaCopy";


        // Tags, Elements and Attributes
        public const string CUBETAG         = ALEAPREFIX + ":Cube";
        public const string DIMENSIONTAG    = ALEAPREFIX + ":Dimension";
        public const string USERSANDGROUPSTAG = ALEAPREFIX + ":UsersAndGroups";
        public const string GROUPSTAG       = ALEAPREFIX + ":Groups";
        public const string GROUPTAG        = ALEAPREFIX + ":Group";
        public const string FULLNAMETAG     = ALEAPREFIX + ":FullName";
        public const string RIGHTSTAG       = ALEAPREFIX + ":Rights";
        public const string USERSTAG        = ALEAPREFIX + ":Users";
        public const string USERTAG         = ALEAPREFIX + ":User";
        public const string PASSWORDTAG     = ALEAPREFIX + ":Password";
        public const string CODEDPASSWORDTAG= ALEAPREFIX + ":CodedPassword";
        public const string WINDOWSTAG      = ALEAPREFIX + ":Windows";
        public const string USERIDATTR      = "UserId";
        public const string RIGHTSATTR      = "Rights";
        public const string SWITCHATTR      = "Switch";
        public const string RESERVATIONMODETAG = ALEAPREFIX + ":ReservationMode";
        public const string CELLBATCHTAG       = ALEAPREFIX + ":CellBatch";

        // Nonalnumeric characters escapes
        public const char ESCAPE_CHAR           = '^';
        /// <summary>
        /// Each escape is ESCAPE_CHAR followed by one character: t for tab, r for carriage return,
        /// n for line feed, and a second caret for the caret itself. Doubling the caret keeps a
        /// literal ^ from being read as the start of an escape: under this scheme a tab between a
        /// and b reads a^tb, while the literal text a^tb reads a^^tb.
        /// </summary>
        public const string ESCAPE_TAB          = "^t";
        public const string ESCAPE_CR           = "^r";
        public const string ESCAPE_LF           = "^n";
        public const string ESCAPE_ESC          = "^^";

        /// <summary>
        /// A plain string marker; any real value with exactly this text is indistinguishable from
        /// it in a comparison against DELETE_TOKEN.
        /// </summary>
        public const string DELETE_TOKEN        = "%#DELETED#%";

        /// <summary>
        /// Its length is 3, so removing it from the front of [+]10 leaves 10.
        /// </summary>
        public const string ADDITIVE_PREFIX     = "[+]";

        
        public const string BREAKONERRORATTR    = "BreakOnError";
        public const string SERVERATTR          = "Server";
        public const string SPLASHINGTAG        = ALEAPREFIX + ":Splashing";
        public const string CELLCOORDINATESTAG	= ALEAPREFIX + ":CellCoordinates";
        public const string ELEMENTSATTR        = "Elements";
        public const string UNDOREFNUMBERTAG	 = ALEAPREFIX + ":UndoRefNumber";
        public const string ALLOCATIONMODEATTR  = "AllocationMode";
        public const string ROUNDINGATTR        = "Rounding";
        public const string DECIMALPLACESATTR   = "DecimalPlaces";
        public const string ERRORCORRECTIONATTR = "ErrorCorrection";
        public const string UNDOATTR            = "Undo";
        public const string PURPOSEATTR         = "Purpose";
        /// <summary>
        /// The last three allocation values contain spaces, so they can only be attribute text;
        /// External weighted basic begins with External weighted, so a prefix check for the shorter
        /// value also matches the longer one.
        /// </summary>
        public const string ALLOCATIONMODEEQATTRVAL  = "Equal";
        public const string ALLOCATIONMODEWEATTRVAL  = "Weighted";
        public const string ALLOCATIONMODEEWATTRVAL  = "External weighted";
        public const string ALLOCATIONMODEEWBATTRVAL = "External weighted basic";
        public const string ALLOCATIONMODEADATTRVAL  = "Absolute Distribution";
        public const string PURPOSESOURCEATTRVAL     = "Source";
        public const string PURPOSETARGETATTRVAL     = "Target";
        /// <summary>
        /// DATACOPY and DIMFILTER lack the TAG suffix yet are prefixed element names, Alea:DataCopy
        /// and Alea:DimFilter.
        /// </summary>
        public const string DATACOPY				 = ALEAPREFIX + ":DataCopy";
        public const string DIMFILTER				 = ALEAPREFIX + ":DimFilter";
        public const string FACTORATTR              = "Factor";
        /// <summary>
        /// SOURCEATTR holds Source, the same text as PURPOSESOURCEATTRVAL and SOURCELTAG; they are
        /// distinct constants, so equal strings do not make their roles interchangeable.
        /// </summary>
        public const string SOURCEATTR              = "Source";
        public const string TYPERELATIVEATTRVAL      = "Relative";
        public const string TYPEABSOLUTEATTRVAL      = "Absolute";
        public const string CELLNOTETAG				 = ALEAPREFIX + ":CellNote";
        public const string ADDITIVEATTR			 = "Additive";
        public const string SELECTORTAG				= ALEAPREFIX + ":Selector";
        /// <summary>
        /// LCODETAG is the prefixed Alea:Code, while CODETAG further down is the bare Code;
        /// LCODELTAG and CODEATTR also hold Code, so four constants share that local name.
        /// </summary>
        public const string LCODETAG				= ALEAPREFIX + ":Code";
        public const string ATTRIBUTESTAG			= ALEAPREFIX + ":Attributes";
        public const string COLUMNTAG				= ALEAPREFIX + ":Column";
        public const string ATTRIBUTETAG			= ALEAPREFIX + ":Attribute";
        public const string CAPTIONATTR				= "Caption";
        public const string ATTRIBVALUEATTR			= "AttribValue";
        public const string ELEMIDATTR				= "ElemId";
        public const string PATHTAG						= ALEAPREFIX + ":Path";
        public const string MDACLISTTAG				= ALEAPREFIX + ":MDACList";
        public const string MDACTAG					= ALEAPREFIX + ":MDAC";
        public const string EVENTSTAG				= ALEAPREFIX + ":Events";
        public const string GENERATEATTR				= "Generate";

        public const string REPOSITORYTAG				= ALEAPREFIX + ":Repository";
        public const string MODELTAG					= ALEAPREFIX + ":Model";
        public const string PROJECTTAG					= ALEAPREFIX + ":Project";
        public const string APMBINDINGTAG				= ALEAPREFIX + ":APMBinding";
        /// <summary>
        /// From here some values use the ATTRVALUE suffix where earlier ones use ATTRVAL; both
        /// kinds are plain strings without prefix.
        /// </summary>
        public const string CHANGEABLEATTRVALUE		= "Changeable";
        public const string STRONGATTRVALUE			= "Strong";
        public const string BINDINGATTR				= "Binding";
        public const string APMATTR					= "APM";
        public const string PROJECTATTR				= "Project";
        /// <summary>
        /// DEFAULTMEMBER, ODBOTYPE and HIERARCHY lack the TAG suffix yet are prefixed element
        /// names.
        /// </summary>
        public const string DEFAULTMEMBER					= ALEAPREFIX + ":DefaultMember";
        public const string ODBOTYPE			= ALEAPREFIX + ":ODBOType";
        public const string CODEATTR			= "Code";
        public const string HIERARCHY			= ALEAPREFIX + ":Hierarchy";
        public const string REVERSEATTR			= "Reverse";
        public const string MESSAGETAG			= ALEAPREFIX + ":Message"; 
        public const string PRINTLEVELATTR		= "PrintLevel";
        public const string PROTOCOLLEVELATTR	= "ProtocolLevel";
        public const string TEXTATTR			= "Text";
        public const string DEBUGATTRVALUE		= "Debug";
        public const string VERBOSEATTRVALUE	= "Verbose";
        public const string QUIETATTRVALUE		= "Quiet";
        public const string INSERTATATTR		= "InsertAt";
        public const string TOPATTRVALUE		= "Top";
        public const string BOTTOMATTRVALUE		= "Bottom";
        public const string REPLACEATTRVALUE	= "Replace";
        public const string NONEXISTSCELLSTAG		= ALEAPREFIX + ":NonExistsCells";
        public const string SUPPRESSATTR			= "Suppress";
        public const string CHANGEDCUBESTAG			= ALEAPREFIX + ":ChangedCubes";
        public const string ATTRIBUTEERRORSTAG		= ALEAPREFIX + ":AttributeErrors";
        public const string SUBSETERRORSTAG			= ALEAPREFIX + ":SubsetErrors";
        public const string RULEERRORSTAG			= ALEAPREFIX + ":RuleErrors";

		public const string NEWNAMEATTR				= "NewName";
		public const string ELEMENTATTR				= "Element";
		
		/// <summary>
		/// Unlike the tag constants above, these four tag names carry no Alea: prefix, so they
		/// match unqualified element names; FLAGSATTR and TARGETTBLATTR are ordinary bare attribute
		/// names.
		/// </summary>
		public const string TRIGGERSTAG				= "Triggers";
		public const string TRIGGERTAG				= "Trigger";
		public const string EPPARAMSTAG				= "EPParams";
		public const string CODETAG					= "Code";
		public const string FLAGSATTR				= "Flags";
		public const string TARGETTBLATTR			= "TargetTbl";


        // Localized strings for XML output
		public const string DOCUMENTLTAG     = "Document";
		/// <summary>
		/// Each constant in this block is the local part of a prefixed tag above: DOCUMENTTAG is
		/// Alea:Document while DOCUMENTLTAG is Document, so code matching on local names uses these
		/// and code matching qualified names uses the TAG ones.
		/// </summary>
		public const string NAMELTAG        = "Name";
		public const string PROPERTIESLTAG  = "Properties";
		/// <summary>
		/// EVENLTAGENTLTAG holds EventAgent, the local part of EVENTAGENTTAG.
		/// </summary>
		public const string EVENLTAGENTLTAG  = "EventAgent";
		public const string TICKETLTAG		    = "Ticket";
		public const string LOCALCOMPUTERNAMELTAG  = "LocalComputerName";
		public const string SHARINGSTRINGLTAG	= "SharingString";
		public const string DATABASELTAG		= "Database";
		/// <summary>
		/// PROCESSIDL holds ProcessID, the local part of the prefixed PROCESSID.
		/// </summary>
		public const string PROCESSIDL			= "ProcessID";
		public const string ALEAREQUESTLTAG     = "Request";
		public const string SESSIONLTAG         = "Session";
		public const string RETURNLTAG          = "Return";
		public const string ERRORLTAG           = "Error";
		public const string RULESLTAG           = "Rules";
        public const string ACCELERATORLTAG     = "Accelerator";
		public const string SOURCELTAG          = "Source";
		public const string DESTINATIONLTAG     = "Destination";
		public const string RULELTAG            = "Rule";
		public const string RULEGROUPLTAG       = "RuleGroup";
		public const string DESCRIPTIONLTAG     = "Description";
		public const string TARGETLTAG          = "Target";
		public const string FORMULALTAG         = "Formula";
		public const string SUBSETLTAG          = "Subset";
		public const string UNIONLTAG           = "Union";
		public const string INTERSECTIONLTAG    = "Intersection";
		public const string PICKLISTLTAG        = "PickList";
		public const string ELEMENTLTAG         = "Element";
		public const string LEVELMEMBERSLTAG    = "LevelMembers";
		public const string LEVELLTAG           = "Level";
		public const string DATAQUERYLTAG       = "DataQuery";
		public const string DATAAREALTAG        = "DataArea";
		public const string CONDITIONLTAG       = "Condition";
		public const string VALUELTAG           = "Value";
		public const string ATTRIBUTEQUERYLTAG  = "AttributeQuery";
		public const string ATTRCONDITIONGROUPLTAG  = "AttrConditionGroup";
		public const string ATTRCONDITIONLTAG   = "AttrCondition";

		public const string CUBELTAG            = "Cube";
		public const string DIMENSIONLTAG       = "Dimension";
		public const string USERSANDGROUPSLTAG  = "UsersAndGroups";
		public const string GROUPSLTAG          = "Groups";
		public const string GROUPLTAG           = "Group";
		public const string FULLNAMELTAG        = "FullName";
		public const string RIGHTSLTAG          = "Rights";
		public const string USERSLTAG           = "Users";
		public const string USERLTAG            = "User";
		public const string PASSWORDLTAG        = "Password";
		public const string CODEDPASSWORDLTAG   = "CodedPassword";
		public const string WINDOWSLTAG         = "Windows";
		public const string RESERVATIONMODELTAG = "ReservationMode";
		public const string CELLBATCHLTAG       = "CellBatch";

        public const string SPLASHINGLTAG        = "Splashing";
        public const string CELLCOORDINATESLTAG	= "CellCoordinates";
        public const string UNDOREFNUMBERLTAG	 = "UndoRefNumber";
        /// <summary>
        /// DATACOPYL and DIMFILTERL pair with DATACOPY and DIMFILTER, keeping their missing TAG
        /// suffix and adding an L.
        /// </summary>
        public const string DATACOPYL				 = "DataCopy";
        public const string DIMFILTERL				 = "DimFilter";
        public const string CELLNOTELTAG				 = "CellNote";
        public const string SELECTORLTAG				= "Selector";
        public const string LCODELTAG				= "Code";
        public const string ATTRIBUTESLTAG			= "Attributes";
        public const string COLUMNLTAG				= "Column";
        public const string ATTRIBUTELTAG			= "Attribute";
        public const string PATHLTAG						= "Path";
        public const string MDACLISTLTAG				= "MDACList";
        public const string MDACLTAG					= "MDAC";
        public const string EVENTSLTAG				= "Events";
        public const string REPOSITORYLTAG				= "Repository";
        public const string MODELLTAG					= "Model";
        public const string PROJECTLTAG					= "Project";
        public const string APMBINDINGLTAG				= "APMBinding";
        public const string DEFAULTMEMBERL					= "DefaultMember";
        public const string ODBOTYPEL			= "ODBOType";
        public const string HIERARCHYL			= "Hierarchy";
        public const string MESSAGELTAG			= "Message"; 
        public const string NONEXISTSCELLSLTAG		= "NonExistsCells";
        public const string CHANGEDCUBESLTAG			= "ChangedCubes";
        public const string ATTRIBUTEERRORSLTAG		= "AttributeErrors";
        public const string SUBSETERRORSLTAG			= "SubsetErrors";
        /// <summary>
        /// The block ends with the three error-list names; each matches the local part of the
        /// prefixed constant of like name above.
        /// </summary>
        public const string RULEERRORSLTAG			= "RuleErrors";
	}
}
