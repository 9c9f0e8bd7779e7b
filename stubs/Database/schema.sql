-- Stand-in for the ERP's SQL Server database, in SQLite: the tables and views the jobs touch.
-- Made fresh for each run or test; it holds no data.

-- ==== 005 Base (SqlEntity tables and the views the code reads) ====

-- ==== 003 BillSynchData ====

-- ==== 001 KingDee ====

-- ==== 002 YonYou ====

-- ==== 004 DorteDex ====

-- ==== 006 Pritalia ====

-- ==== 007 TalneVia ====

-- ==== 008 Jst ====

-- ==== 009 CalneLia ====

