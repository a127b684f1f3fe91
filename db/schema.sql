-- Tables the application queries. Character columns are text.

create table SYS_INI (
    INI_SYSTYPE text primary key,
    INI_SYSNAME text
);

create table SYS_USERBASE (
    UB_USERID text primary key,
    UB_PWD text,            -- AES (see README)
    UB_STARTDATE text,      -- ROC date yyyMMdd
    UB_ENDDATE text,        -- ROC date yyyMMdd
    UB_SYSTYPE text,        -- systems, comma list
    UB_GRPID text           -- groups, comma list
);

create table SYS_CONFIRM (
    CF_USERID text,
    CF_RADOM text
);

create table SYS_COUNT (
    COUNT_SYSTYPE text,
    COUNT_DATE integer,     -- yyyyMMdd
    COUNT_ONLINE integer,
    COUNT_TODAYTOTAL integer,
    COUNT_TOTAL integer,
    primary key (COUNT_SYSTYPE, COUNT_DATE)
);

create table SYS_COUNTPAGE (
    CP_SYSTYPE text,
    CP_YM text              -- yyyyMM
);

create table SYS_COUNTOUTER (
    CO_SYSTYPE text,
    CO_YM text              -- yyyyMM
);

create table SYS_PGM (
    PGM_SYSTYPE text,
    PGM_ID text,
    PGM_PARENT text,
    PGM_KIND text,
    PGM_NAME text,
    PGM_URL text,
    PGM_ENABLED text,
    PGM_ORDER integer,
    PGM_INMENU text,
    PGM_TESTING text,
    PGM_OPEN text,
    primary key (PGM_SYSTYPE, PGM_ID)
);

create table SYS_PGMGRP (
    PG_SYSTYPE text,
    PG_PGMID text,
    PG_GRPID text
);

create table SYS_URL (
    URL_SYSTYPE text,
    URL_MODNAME text,
    URL_LINKNAME text,
    URL_ORDER integer
);

create table SYS_DEPT (
    DPT_DEPTCODE text primary key,
    DPT_DEPTNAME text
);

create table SYS_WORD (
    WD_TYPE text,
    WD_CODE text,
    WD_NAME text,
    WD_DISPLAY text,        -- Y shown, N hidden
    WD_ORDER integer
);

create table T_FILES (
    FS_SN integer primary key,
    FS_TYPE text,
    FS_KEY text,
    FS_INT_KEY integer,
    FS_OLD_FILENAME text,
    FS_NEW_FILENAME text,
    FS_DELETED text
);

create table T_MAIL_CONTROL (
    MC_ID text,
    MC_CSMOID text,
    MC_UNITSN integer,
    MC_DATE date
);
