/*
 * Tests UtilsBase's static helpers with fixed inputs. These cover when an identifier needs quotes,
 * mapping server version strings to releases, mapping type names to and from enum values, and
 * formatting identifiers and qualified names.
 */
using Oracle.Management.Omo;
using Xunit;

namespace ZalraNia.Tests
{
    public class UtilsBaseTests
    {
        /// <summary>
        /// Quotes are expected for lower case, a leading digit, a space or the word TABLE. '$',
        /// '#', '_' and digits after the first character need none.
        /// </summary>
        [Theory]
        [InlineData("EMPLOYEES", false)]
        [InlineData("A$B#_1", false)]
        [InlineData("Employees", true)]
        [InlineData("1ABC", true)]
        [InlineData("MY TABLE", true)]
        [InlineData("TABLE", true)]
        public void IdentifierNeedsQuotesFollowsTheOracleRules(string name, bool needsQuotes)
        {
            Assert.Equal(needsQuotes, UtilsBase.IdentifierNeedsQuotes(name));
        }

        /// <summary>
        /// A 23.x version string still maps to Ora19g.
        /// </summary>
        [Theory]
        [InlineData("19.0.0.0.0", DatabaseVersion.Ora19g)]
        [InlineData("23.4.0.24.05", DatabaseVersion.Ora19g)]
        [InlineData("12.2.0.1.0", DatabaseVersion.Ora12g)]
        [InlineData("11.2.0.4.0", DatabaseVersion.Version11R2)]
        [InlineData("10.1.0.5.0", DatabaseVersion.Ora10g)]
        public void ServerVersionMapsToItsRelease(string serverVersion, DatabaseVersion version)
        {
            Assert.Equal(version, UtilsBase.GetDBVersion(serverVersion));
        }

        [Fact]
        public void TypeNamesMapToPLSQLTypesAndBack()
        {
            Assert.Equal(PLSQLType.RefCursor, UtilsBase.GetPLSQLType("REF CURSOR"));
            Assert.Equal(PLSQLType.Boolean, UtilsBase.GetPLSQLType("pl/sql boolean"));
            // RemoveSpaceBrackets runs first, stripping the "(6)" and the double space before the
            // lookup.
            Assert.Equal(PLSQLType.TimestampTimeZone, UtilsBase.GetPLSQLType(UtilsBase.RemoveSpaceBrackets("TIMESTAMP(6)  WITH TIME ZONE")));
            // An unknown type name yields NotExists.
            Assert.Equal(PLSQLType.NotExists, UtilsBase.GetPLSQLType("EMP_REC_T"));
            Assert.Equal("INTERVAL DAY TO SECOND", UtilsBase.GetPLSQLType(PLSQLType.IntervalDayToSec));
            Assert.Equal(DataBaseType.NATIONAL_CHARACTER_VARYING, UtilsBase.GetDatabaseType("NATIONAL CHARACTER VARYING"));
        }

        [Fact]
        public void QuotedIdentifiersKeepTheirCase()
        {
            // FormatIdentifier trims and quotes, keeping lower case. TrimIdentifier strips the
            // spaces and quotes again.
            Assert.Equal("\"hr\"", UtilsBase.FormatIdentifier(" hr "));
            Assert.Equal("hr", UtilsBase.TrimIdentifier(" \"hr\" "));
            Assert.Equal("HR", UtilsBase.DBFormattedString("hr", false));
            // When the first two names differ, the second is used as a prefix (SCOTT.T). When both
            // are HR, only T is returned.
            Assert.Equal("SCOTT.T", UtilsBase.GetQualifiedName("HR", "SCOTT", "T", false, false, true, null, false, true));
            Assert.Equal("T", UtilsBase.GetQualifiedName("HR", "HR", "T", false, false, true, null, false, true));
        }
    }
}
