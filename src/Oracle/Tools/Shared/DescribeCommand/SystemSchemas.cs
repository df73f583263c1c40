/*
 * Decides whether a schema name belongs to the predefined system accounts of a database version. A
 * static constructor fills a dictionary once, mapping each of four version keys to an uppercase
 * name list. Lookups uppercase the requested name and test membership in the list for that
 * version, falling back to the 12.1 list for any version without its own entry. IsSystemSchema is
 * the negation of IsNonAdminSchema.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Oracle.Management.Omo;

namespace Oracle.Tools.Shared.DescribeCommand
{
  /// <summary>
  /// This class holds the list of system and predefined schemas as per the Oracle database versions.
  /// </summary>
  internal sealed class SystemSchemas
  {
    /// <summary>
    /// Filled only in the static constructor and only read afterwards; the lists are handed out by
    /// reference, so changing one would change every later answer for its version.
    /// </summary>
    private static Dictionary<DatabaseVersion, List<string>> s_vOraSysSchemasDict;

    static SystemSchemas()
    {
      s_vOraSysSchemasDict = new Dictionary<DatabaseVersion, List<string>>();
      // Both 10.2 keys call the initializer separately, so they hold equal but distinct lists.
      s_vOraSysSchemasDict.Add(DatabaseVersion.Ora10gR2, Initialize10_2SystemSchemas());
      s_vOraSysSchemasDict.Add(DatabaseVersion.Version10R3, Initialize10_2SystemSchemas());
      s_vOraSysSchemasDict.Add(DatabaseVersion.Version11R2, Initialize11_2SystemSchemas());
      s_vOraSysSchemasDict.Add(DatabaseVersion.Ora12g, Initialize12_1SystemSchemas());
    }

    /// <summary>
    /// Uppercases with the invariant culture before a case-sensitive list lookup, so sys and SYS
    /// give the same answer, and the stored names must stay uppercase. A null schemaName throws
    /// NullReferenceException.
    /// </summary>
    internal static bool IsNonAdminSchema(DatabaseVersion version, string schemaName)
    {
      var result = true;
      // For example, with Version11R2 and sysman, SYSMAN is in the 11.2 list, so the result is
      // false; with Ora12g it is absent from the 12.1 list and the result stays true.
      if (GetSystemSchemaList(version).Contains(schemaName.ToUpperInvariant()))
      {
        result = false;
      }
      return result;
    }

    private static List<string> GetSystemSchemaList(DatabaseVersion version)
    {
      List<string> l_schemalist = new List<string>();

      if (s_vOraSysSchemasDict.ContainsKey(version))
      {
        l_schemalist = s_vOraSysSchemasDict[version];
      }
      else
      {
        // Unmapped versions use the 12.1 list instead of failing.
        l_schemalist = s_vOraSysSchemasDict[DatabaseVersion.Ora12g];
      }

      return l_schemalist;
    }

    /// <summary>
    /// Holds 34 names. Compared with 11.2 it adds names such as AUDSYS, SYSBACKUP, SYSDG and SYSKM,
    /// and it drops SYSMAN, MGMT_VIEW, OWBSYS and OWBSYS_AUDIT.
    /// </summary>
    private static List<string> Initialize12_1SystemSchemas()
    {
      return (new List<string> { "ANONYMOUS",
                      "APEX_040200",
                      "APEX_PUBLIC_USER",
                      "APPQOSSYS",
                      "AUDSYS",
                      "BI",
                      "CTXSYS",
                      "DBSNMP",
                      "DIP",
                      "DVF",
                      "DVSYS",
                      "EXFSYS",
                      "FLOWS_FILES",
                      "GSMADMIN_INTERNAL",
                      "GSMCATUSER",
                      "GSMUSER",
                      "LBACSYS",
                      "MDDATA",
                      "MDSYS",
                      "ORACLE_OCM",
                      "ORDDATA",
                      "ORDPLUGINS",
                      "ORDSYS",
                      "OUTLN",
                      "SI_INFORMTN_SCHEMA",
                      "SPATIAL_CSW_ADMIN_USR",
                      "SPATIAL_WFS_ADMIN_USR",
                      "SYS",
                      "SYSBACKUP",
                      "SYSDG",
                      "SYSKM",
                      "SYSTEM",
                      "WMSYS",
                      "XDB"});
    }

    /// <summary>
    /// Holds 30 names and is mapped only to Version11R2; its APEX_030200 entry is absent from the
    /// 12.1 list, which has APEX_040200 instead.
    /// </summary>
    private static List<string> Initialize11_2SystemSchemas()
    {
      return (new List<string> { "ANONYMOUS",
                      "APEX_030200",
                      "APEX_PUBLIC_USER",
                      "APPQOSSYS",
                      "BI",
                      "CTXSYS",
                      "DBSNMP",
                      "DIP",
                      "DVSYS",
                      "EXFSYS",
                      "FLOWS_FILES",
                      "LBACSYS",
                      "MDDATA",
                      "MDSYS",
                      "MGMT_VIEW",
                      "ORACLE_OCM",
                      "ORDDATA",
                      "ORDPLUGINS",
                      "ORDSYS",
                      "OUTLN",
                      "OWBSYS",
                      "OWBSYS_AUDIT",
                      "SI_INFORMTN_SCHEMA",
                      "SPATIAL_CSW_ADMIN_USR",
                      "SPATIAL_WFS_ADMIN_USR",
                      "SYS",
                      "SYSMAN",
                      "SYSTEM",
                      "WMSYS",
                      "XDB"});
    }

    /// <summary>
    /// Holds 24 names for both 10.2 keys; MGMT_VIEW and SYSMAN appear here and in 11.2 but not in
    /// 12.1, so they count as non-admin for Ora12g and for any unmapped version.
    /// </summary>
    private static List<string> Initialize10_2SystemSchemas()
    {
      return (new List<string> { "ANONYMOUS",
                      "BI",
                      "CTXSYS",
                      "DBSNMP",
                      "DIP",
                      "DMSYS",
                      "EXFSYS",
                      "LBACSYS",
                      "MDDATA",
                      "MDSYS",
                      "MGMT_VIEW",
                      "OLAPSYS",
                      "ORDPLUGINS",
                      "ORDSYS",
                      "OUTLN",
                      "SI_INFORMTN_SCHEMA",
                      "SYS",
                      "SYSMAN",
                      "SYSTEM",
                      "WK_TEST",
                      "WKPROXY",
                      "WKSYS",
                      "WMSYS",
                      "XDB"});
    }

    /// <summary>
    /// Follows the same null and case rules as IsNonAdminSchema, since it only inverts that result.
    /// </summary>
    internal static bool IsSystemSchema(DatabaseVersion databaseVersion, string schemaname)
    {
      return !IsNonAdminSchema(databaseVersion, schemaname);
    }

  }
}
