// The SQL*Plus engine (Oracle.VsDevTools.ManagedSqlPlus and its sub-namespaces, its formatters and the integrator)
// classifies statements with the statement enums and reads the constants that stand in
// Oracle.Tools.Shared.ManagedSqlPlus (OracleSQLPlusEnums.cs, OracleSQLPlusConstants.cs): one copy serves both.
global using OracleSQLPlusStmtType = Oracle.Tools.Shared.ManagedSqlPlus.OracleSQLPlusStmtType;
global using OracleSQLPlusStmtSubType = Oracle.Tools.Shared.ManagedSqlPlus.OracleSQLPlusStmtSubType;
global using OracleSQLPlusConstants = Oracle.Tools.Shared.ManagedSqlPlus.OracleSQLPlusConstants;
