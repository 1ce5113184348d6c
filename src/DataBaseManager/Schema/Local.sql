-- The local Access database (Local.mdb in DB_DIRECTORY).
CREATE TABLE ModemStrings (ID LONG, InitString TEXT(255), ResetString TEXT(255));
