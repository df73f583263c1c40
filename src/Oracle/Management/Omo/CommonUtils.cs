/*
 * Upper-cases an Oracle type name. Renaming tests the unchanged input, so only exact
 * OPAQUE/XMLTYPE and PL/SQL BOOLEAN become XMLTYPE and BOOLEAN.
 */
using System;

namespace Oracle.Management.Omo
{
    public class CommonUtils
    {
        public static string GetDataType(string type)
        {
            string dType = type.ToUpper();

            switch (type)
            {
                case "OPAQUE/XMLTYPE":
                    dType = "XMLTYPE";
                    break;
                case "PL/SQL BOOLEAN":
                    dType = "BOOLEAN";
                    break;
            }

            return dType;
        }
    }
}
