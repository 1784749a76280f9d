-- The matter database the add-in reads (DataSource section: Type MatterMasterSQL, ConnectionString,
-- Mapping). Tables and columns are those its queries name; keys are numbers, flags are 0/1.
CREATE TABLE IF NOT EXISTS MatterMaster (
    MM_Key INT PRIMARY KEY,
    MM_ClientCode VARCHAR(50),
    MM_ClientMatterCode VARCHAR(50),
    MM_ClientFileNumber VARCHAR(50),
    MM_ClientIsCompany TINYINT(1),
    MM_MatterName VARCHAR(255),
    MM_MatterReLine TEXT,
    MM_DateOpened DATE,
    MM_BlankLine VARCHAR(255),
    MM_ERB TEXT
);

CREATE TABLE IF NOT EXISTS Addresses (
    AD_Key INT PRIMARY KEY,
    AD_Street VARCHAR(255),
    AD_City VARCHAR(100),
    AD_Prov VARCHAR(100),
    AD_Postal VARCHAR(20),
    AD_Country VARCHAR(100)
);

CREATE TABLE IF NOT EXISTS Entities (
    EN_Key INT PRIMARY KEY,
    EN_ClientID VARCHAR(50),
    EN_Name_Title VARCHAR(50),
    EN_Name_First VARCHAR(100),
    EN_Name_Middle VARCHAR(100),
    EN_Name_Last VARCHAR(100),
    EN_Name_Suffix VARCHAR(50),
    EN_Name_Alias VARCHAR(100),
    EN_Salutation VARCHAR(100),
    EN_JobTitle VARCHAR(100),
    EN_Is_Company TINYINT(1) NOT NULL DEFAULT 0,
    EN_Company_Name VARCHAR(255),
    EN_Company_Division VARCHAR(255),
    EN_Company_Key INT,
    EN_Company_Address INT,
    EN_MailingAddress INT,
    EN_Use_CompAddr TINYINT(1) NOT NULL DEFAULT 0,
    EN_DirectPhone VARCHAR(50),
    EN_HomePhone VARCHAR(50),
    EN_Mobile VARCHAR(50),
    EN_DirectFax VARCHAR(50),
    EN_Email VARCHAR(255),
    EN_LSN VARCHAR(50),
    EN_User1 VARCHAR(255),
    EN_User2 VARCHAR(255),
    EN_User3 VARCHAR(255),
    EN_User4 VARCHAR(255),
    EN_User5 VARCHAR(255)
);

CREATE TABLE IF NOT EXISTS AddressXref (
    AX_EN_Key INT NOT NULL,
    AX_AD_Key INT NOT NULL
);

CREATE TABLE IF NOT EXISTS EntityRoles (
    ER_Code VARCHAR(10) PRIMARY KEY,
    ER_Description VARCHAR(100),
    ER_IsRepRole TINYINT(1) NOT NULL DEFAULT 0
);

-- One row per entity taking part in a matter: its role, party number and representatives.
CREATE TABLE IF NOT EXISTS EntityXref (
    EX_MM_Key INT NOT NULL,
    EX_EN_Key INT NOT NULL,
    EX_ER_Code VARCHAR(10),
    EX_AD_Key INT,
    EX_PartyNo INT,
    EX_IsClient TINYINT(1) NOT NULL DEFAULT 0,
    EX_IsMinor TINYINT(1) NOT NULL DEFAULT 0,
    EX_EN_Rep INT,
    EX_Rep1 INT,
    EX_Rep2 INT,
    EX_Rep3 INT,
    EX_Rep4 INT,
    EX_CCList INT NOT NULL DEFAULT 0,
    EX_BCCList INT NOT NULL DEFAULT 0,
    EX_ReLine TEXT,
    EX_YourFile VARCHAR(100),
    EX_Ref1 VARCHAR(100),
    EX_Ref2 VARCHAR(100),
    EX_Notes TEXT
);

-- Court-form data of a matter.
CREATE TABLE IF NOT EXISTS InForm (
    IN_MM_Key INT PRIMARY KEY,
    IN_ShortStyle TEXT,
    IN_CourtFileNo VARCHAR(100),
    IN_CourtName VARCHAR(255),
    IN_PlaceCommenced VARCHAR(255),
    IN_ActForParty VARCHAR(255),
    IN_ActForNames TEXT
);

CREATE TABLE IF NOT EXISTS InFormLSOC (
    IL_IN_Key INT PRIMARY KEY,
    IL_LSOC LONGTEXT
);

CREATE TABLE IF NOT EXISTS CustomFieldDefs (
    FD_FieldName VARCHAR(100) PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS MatterCustomFields (
    MF_MM_Key INT NOT NULL,
    MF_FieldName VARCHAR(100) NOT NULL,
    MF_Value TEXT
);
