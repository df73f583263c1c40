/*
 * Holds the fixed keywords and HTML fragments used to render describe-command output as an HTML
 * page. Most fragments are composite format strings whose {0} and {1} slots are filled by
 * string.Format, and the templates nest: cell content goes into a data or header cell, cells into
 * a row, rows into a table, and a head section and the table sit between the html begin and end
 * tags. Cell templates come in pairs that differ only in the descColGap or descColNoGap class, so
 * the spacing is chosen by picking the constant.
 */
using System;

namespace Oracle.Tools.Shared.DescribeCommand
{
  /// <summary>
  /// This class holds contants that are needed for the logic of desc command, We should cluster all these constants into this static class so when we 
  /// need to move this class to a different contants class the change will become easy
  /// </summary>
  internal class OracleSQLPlusConstants
  {
    /// <summary>
    /// Keywords of the markup option and its sub-options; MARKUP alone is lowercase while the rest
    /// are uppercase.
    /// </summary>
    internal const string MARKUP             = "markup";
    internal const string HTML               = "HTML";
    internal const string HEAD               = "HEAD";
    internal const string BODY               = "BODY";
    internal const string TABLE              = "TABLE";
    internal const string SPOOL_ARG          = "SPOOL";
    internal const string ENTMAP             = "ENTMAP";
    internal const string PREFORMAT          = "PREFORMAT";
    /// <summary>
    /// Bare break with no trailing newline, unlike HTML_TABLE_LINE_BREAK.
    /// </summary>
    internal const string LINE_BREAK         = "<br>";

    /// <summary>
    /// Opening cell tags with no content slot; the content and the matching end tag are appended
    /// after them.
    /// </summary>
    internal const string HTML_TABLE_BEGIN_ROWDATA_TAG                   = "<td class = \"descColGap\">";
    internal const string HTML_TABLE_BEGIN_ROWDATA_TAG_Without_COL_GAP   = "<td class = \"descColNoGap\">";
    internal const string HTML_TABLE_END_ROWDATA_TAG                     = "</td>";
    /// <summary>
    /// The two header variants list their attributes in different orders, which HTML ignores, so
    /// only the class name changes the output.
    /// </summary>
    internal const string HTML_TABLE_BEGIN_ROWHEADER_TAG                 = "<th scope=\"col\" class = \"descColGap\">";
    internal const string HTML_TABLE_BEGIN_ROWHEADER_TAG_Without_COL_GAP = "<th class = \"descColNoGap\" scope=\"col\">";
    internal const string HTML_TABLE_END_ROWHEADER_TAG                   = "</th>";
    /// <summary>
    /// Split form of HTML_TABLE_TAG: {0} takes the attribute text, and the body is written between
    /// this and HTML_TABLE_END_TAG.
    /// </summary>
    internal const string HTML_TABLE_BEGIN_TAG                           = "<table class = \"descTableBody\" {0}>\r\n";
    internal const string HTML_TABLE_END_TAG                             = "\r\n</table>\r\n";
    /// <summary>
    /// {0} is the attribute text and {1} the already formatted rows; HTML_TABLE_TAG_WITH_MARGIN
    /// differs only by the extra descTableMargin class.
    /// </summary>
    internal const string HTML_TABLE_TAG                                 = "<table class = \"descTableBody\" {0}>\r\n{1}\r\n</table>\r\n";
    /// <summary>
    /// Has no attribute slot; {0} takes cell markup and is wrapped in a single row.
    /// </summary>
    internal const string HTML_TABLE_TAG2                                = "<table class = \"descTableBody\"><tr>{0}</tr></table>\r\n";
    internal const string HTML_TABLE_TAG_WITH_MARGIN                     = "<table class = \"descTableBody descTableMargin\" {0}>\r\n{1}\r\n</table>\r\n";
    /// <summary>
    /// {0} must hold one or more already formatted cells.
    /// </summary>
    internal const string HTML_TABLE_ROW                                 = "<tr>\r\n{0}</tr>\r\n";
    /// <summary>
    /// Left-aligned header cell carrying the descTableHeader class; {0} is the header text.
    /// </summary>
    internal const string HTML_TABLE_HEAD                                = "<th scope=\"col\" class = \"descTableHeader descColGap\" align= \"left\">\r\n{0}\r\n</th>\r\n";
    internal const string HTML_TABLE_HEAD_Without_COL_GAP                = "<th scope=\"col\" class = \"descTableHeader descColNoGap\" align= \"left\">\r\n{0}\r\n</th>\r\n";
    internal const string HTML_TABLE_ROW_DATA                            = "<td class = \"descColGap\">\r\n{0}\r\n</td>\r\n";
    internal const string HTML_TABLE_ROW_DATA_Without_COL_GAP            = "<td class = \"descColNoGap\">\r\n{0}\r\n</td>\r\n";
    /// <summary>
    /// {0} is the cell content and {1} the align value, so formatting with right gives
    /// align="right".
    /// </summary>
    internal const string HTML_TABLE_ROW_DATA_WITH_ALIGNMENT             = "<td class = \"descColGap\" align=\"{1}\">\r\n{0}\r\n</td>\r\n";
    internal const string HTML_TABLE_ROW_DATA_WITH_ALIGNMENT_Without_COL_GAP = "<td class = \"descColNoGap\" align=\"{1}\">\r\n{0}\r\n</td>\r\n";
    /// <summary>
    /// {0} is written verbatim after a line break, and no break is added before the closing tag, so
    /// content that should end on its own line must carry its own trailing newline.
    /// </summary>
    internal const string HTML_TABLE_PRE_TAG                             = "<pre>\r\n{0}</pre>\r\n";
    internal const string HTML_TABLE_LINE_BREAK                          = "<br>\r\n";

    /// <summary>
    /// Starts with a space so it can fill the {0} attribute slot of the table templates directly.
    /// </summary>
    internal const string HTML_TABLE_DEFAULT_ATTRIBUTES                  = " border='1' width='90%' align='center' summary='Script output'";
    /// <summary>
    /// HTML Head tag with custom style
    /// </summary>

    //Different element level styling - font, font-weight, spacing, margin, padding, border, width, height, border-collapse
    internal const string HTML_HEAD_DEFAULT =
      "<style type='text/css'>" +
      " body {font:10pt Arial,Helvetica,sans-serif; color:black; background:White;}" +
      " p {font:10pt Arial,Helvetica,sans-serif; color:black; background:White;}" +
      " table,tr,td {font:10pt Arial,Helvetica,sans-serif; color:Black; background:#f7f7e7; padding:0px 0px 0px 0px; margin:0px 0px 0px 0px;}" +
      " th {font:bold 10pt Arial,Helvetica,sans-serif; color:#336699; background:#cccc99; padding:0px 0px 0px 0px;}" +
      " h1 {font:16pt Arial,Helvetica,Geneva,sans-serif; color:#336699; background-color:White; border-bottom:1px solid #cccc99; margin-top:0pt; margin-bottom:0pt; padding:0px 0px 0px 0px;-}" +
      " h2 {font:bold 10pt Arial,Helvetica,Geneva,sans-serif; color:#336699; background-color:White; margin-top:4pt; margin-bottom:0pt;}" +
      " a {font:9pt Arial,Helvetica,sans-serif; color:#663300; background:#ffffff; margin-top:0pt; margin-bottom:0pt;vertical-align:top;}" +
      "</style><title>ODT Report</title>\r\n";


    /// <summary>
    /// Repeats the two meta tags that HTML_HEAD_TAG already embeds, wrapped in line breaks, for use
    /// without the head element.
    /// </summary>
    internal const string HTML_HEAD_METATAG =
      "\r\n<meta http-equiv=\"Content-Type\" content=\"text/html; charset=US-ASCII\">\r\n<meta name=\"generator\" content=\"ODT\">\r\n";

    /// <summary>
    /// {0} receives extra head content such as HTML_HEAD_DEFAULT; that style text contains literal
    /// braces, so it must be passed as a format argument and never used as the format string
    /// itself, where string.Format would throw FormatException.
    /// </summary>
    internal const string HTML_HEAD_TAG                                  = "<head>\r\n<meta http-equiv=\"Content-Type\" content=\"text/html; charset=US-ASCII\">\r\n<meta name=\"generator\" content=\"ODT\">\r\n{0}</head>";

    /// <summary>
    /// Html tag that need to be at the begining of the HTML open file
    /// </summary>
    internal const string HTML_BEGIN_TAG                               = "<html>\r\n";
                                                                        
    /// <summary>
    /// HTML tag that need to be at the end of the HTML file
    /// </summary>
    internal const string HTML_END_TAG                                 = "\r\n</html>";
    /// <summary>
    /// Inline fragments placed around text as they are; none of them contain format slots.
    /// </summary>
    internal const string HTML_NON_BRK_SPACE                           = "&nbsp;";
    internal const string HTML_BOLD_BEGIN_TAG                          = "<b>";
    internal const string HTML_BOLD_END_TAG                            = "</b>";
    internal const string HTML_QUOTE_BEGIN_TAG                         = "<q>";
    internal const string HTML_QUOTE_END_TAG                           = "</q>";
  }
}
