-- The Access database of the audit log (AuditLog.mdb in DB_DIRECTORY).
CREATE TABLE tblLog (Severity SHORT, AppName TEXT(50), AppVersion TEXT(50), Description MEMO, EventCode TEXT(50), UserName TEXT(50), EventDate DATETIME, EventTime DATETIME, LogDate DATETIME, LogTime DATETIME, UserComment MEMO, UserDescription MEMO, WorkStation TEXT(50));
