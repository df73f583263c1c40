/*
 * Handles SET MARKUP. Parse maps seven parser option slots to tagged name/value tuples, and
 * SetValues applies each tuple to the session's existing markup settings, so options left out of a
 * command keep their earlier values. ToString renders every option on one markup line,
 * substituting built-in defaults when Head or Table is empty and framing the line with <br> lines
 * when HTML is on. StoreString turns that rendering into a single-line set command, and
 * PrintInHTMLFormat tells output code whether to emit HTML.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
    internal class OracleSQLPlusSetMarkupCommand: OracleSQLPlusISystemVariable
    {
        private static string _KeywordRegex;
        /// <summary>
        /// Defaults: HTML, SPOOL and PREFORMAT off, ENTMAP on, and empty head, body and table text;
        /// ToString fills in defaults for head and table.
        /// </summary>
        public OracleSQLPlusSetMarkupCommand()
        {
            HTML = false;
            Head = string.Empty;
            Body = string.Empty;
            Table = string.Empty;
            ENTMap = true;
            Spool = false;
            Preformat = false;
        }

        /// <summary>
        /// Read together with Preformat by PrintInHTMLFormat; it also controls the &lt;br&gt; lines
        /// around the ToString output.
        /// </summary>
        public bool HTML
        {
            get;
            set;
        }

        public string Head
        {
            get;
            set;
        }

        public string Body
        {
            get;
            set;
        }

        public string Table
        {
            get;
            set;
        }

        /// <summary>
        /// Shown as ENTMAP ON or OFF; on by default.
        /// </summary>
        public bool ENTMap
        {
            get;
            set;
        }

        public bool Spool
        {
            get;
            set;
        }

        public bool Preformat
        {
            get;
            set;
        }

        internal static string Keyword
        {
            get
            {
                return "MARK[UP]";
            }
        }

        private static string KeywordRegex
        {
            get
            {
                if (string.IsNullOrEmpty(_KeywordRegex))
                {
                    _KeywordRegex = OracleSQLPlusHelper.GenerateShortCutRegex(Keyword);
                }
                return _KeywordRegex;
            }
            set
            {
                _KeywordRegex = value;
            }
        }

        public override string ToString()
        {
            StringBuilder MarkUp = new StringBuilder();
            // With HTML on, the rendering gets a <br> line above and below; StoreString relies on
            // these markers to strip them again.
            if (HTML)
            {
                MarkUp.Append("<br>").Append(OracleSQLPlusConstants.NEW_LINE);
            }
            MarkUp.Append("markup");
            MarkUp.Append(OracleSQLPlusConstants.SPACE);
            MarkUp.Append("HTML");
            MarkUp.Append(OracleSQLPlusConstants.SPACE);
            MarkUp.Append(HTML ? "ON" : "OFF");
            MarkUp.Append(OracleSQLPlusConstants.SPACE);
            MarkUp.Append("HEAD");
            MarkUp.Append(OracleSQLPlusConstants.SPACE);
            MarkUp.Append("\"");
            // An empty Head is shown as the built-in default style block and title rather than as
            // empty quotes; a non-empty value is used as given.
            string Head = string.IsNullOrEmpty(this.Head) ? "<style type='text/css'> body {font:10pt Arial,Helvetica,sans-serif; color:black; background:White;} p {font:10pt Arial,Helvetica,sans-serif; color:black; background:White;} table,tr,td {font:10pt Arial,Helvetica,sans-serif; color:Black; background:#f7f7e7; padding:0px 0px 0px 0px; margin:0px 0px 0px 0px;} th {font:bold 10pt Arial,Helvetica,sans-serif; color:#336699; background:#cccc99; padding:0px 0px 0px 0px;} h1 {font:16pt Arial,Helvetica,Geneva,sans-serif; color:#336699; background-color:White; border-bottom:1px solid #cccc99; margin-top:0pt; margin-bottom:0pt; padding:0px 0px 0px 0px;-} h2 {font:bold 10pt Arial,Helvetica,Geneva,sans-serif; color:#336699; background-color:White; margin-top:4pt; margin-bottom:0pt;} a {font:9pt Arial,Helvetica,sans-serif; color:#663300; background:#ffffff; margin-top:0pt; margin-bottom:0pt;vertical-align:top;}</style><title>ODT Report</title>\r\n" : this.Head;
            MarkUp.Append(Head);
            MarkUp.Append("\"");
            MarkUp.Append(OracleSQLPlusConstants.SPACE);
            MarkUp.Append("BODY");
            MarkUp.Append(OracleSQLPlusConstants.SPACE);
            MarkUp.Append("\"");
            // Body has no default, so an empty value renders as two adjacent quotes.
            MarkUp.Append(this.Body);
            MarkUp.Append("\"");
            MarkUp.Append(OracleSQLPlusConstants.SPACE);
            MarkUp.Append("Table");
            MarkUp.Append(OracleSQLPlusConstants.SPACE);
            MarkUp.Append("\"");
            // Same fallback rule as Head: empty Table text is replaced by default table
            // attributes.
            string Table = string.IsNullOrEmpty(this.Table) ? " border='1' width='90%' align='center' summary='Script output'" : this.Table;
            MarkUp.Append(Table);
            MarkUp.Append("\"");
            MarkUp.Append(OracleSQLPlusConstants.SPACE);
            MarkUp.Append("SPOOL");
            MarkUp.Append(OracleSQLPlusConstants.SPACE);
            MarkUp.Append(Spool ? "ON" : "OFF");
            MarkUp.Append(OracleSQLPlusConstants.SPACE);
            MarkUp.Append("ENTMAP");
            MarkUp.Append(OracleSQLPlusConstants.SPACE);
            MarkUp.Append(ENTMap ? "ON" : "OFF");
            MarkUp.Append(OracleSQLPlusConstants.SPACE);
            MarkUp.Append("PREFORMAT");
            MarkUp.Append(OracleSQLPlusConstants.SPACE);
            MarkUp.Append(Preformat ? "ON" : "OFF");
            // The output always ends with a space after the PREFORMAT value, before any closing
            // <br> line.
            MarkUp.Append(OracleSQLPlusConstants.SPACE);
            if (HTML)
            {
                MarkUp.Append(OracleSQLPlusConstants.NEW_LINE).Append("<br>");
            }
            return MarkUp.ToString();
        }

        internal override string GetKeywordRegex()
        {
            return KeywordRegex;
        }

        public override string Name
        {
            get { return "markup"; }
        }

        protected override void SetValues(OracleSQLPlusISQLCommand command, object result, OracleSQLPlusSession sQLPLUSSession)
        {
            // The as cast yields null for any other result type, and then nothing is changed.
            List<Tuple<string, string>> markUpContent = result as List<Tuple<string, string>>;

            if (markUpContent != null)
            {
                // Writes go to sQLPLUSSession.SET_MARKUP, not to this instance, so the session's
                // current markup object must already exist. A later tuple with the same tag
                // overwrites an earlier one.
                foreach (Tuple<string, string> optionTuple in markUpContent)
                {
                    switch (optionTuple.Item1)
                    {
                        case "MarkUPHTML":
                            // Only a case-insensitive "ON" turns the flag on; any other text,
                            // including empty text, turns it off.
                            sQLPLUSSession.SET_MARKUP.HTML = string.Equals(optionTuple.Item2, "ON", StringComparison.InvariantCultureIgnoreCase);
                            break;
                        case "MarkUPHead":
                            sQLPLUSSession.SET_MARKUP.Head = optionTuple.Item2;
                            break;
                        case "MarkUPBody":
                            sQLPLUSSession.SET_MARKUP.Body = optionTuple.Item2;
                            break;
                        case "MarkUPTable":
                            sQLPLUSSession.SET_MARKUP.Table = optionTuple.Item2;
                            break;
                        case "MarkUPENTMAP":
                            sQLPLUSSession.SET_MARKUP.ENTMap = string.Equals(optionTuple.Item2, "ON", StringComparison.InvariantCultureIgnoreCase);
                            break;
                        case "MarkUPSpool":
                            sQLPLUSSession.SET_MARKUP.Spool = string.Equals(optionTuple.Item2, "ON", StringComparison.InvariantCultureIgnoreCase);
                            break;
                        case "MarkUPPreFormat":
                            sQLPLUSSession.SET_MARKUP.Preformat = string.Equals(optionTuple.Item2, "ON", StringComparison.InvariantCultureIgnoreCase);
                            break;
                        // Tags not listed above are ignored.
                        default:
                            break;
                    }
                }
            }
        }

        protected override object Parse(OracleSQLPlusISQLCommand iSQLCommand)
        {
            // Option slot 0 is not read; slots 1 through 7 hold HTML, HEAD, BODY, TABLE, ENTMAP,
            // SPOOL and PREFORMAT in that order. The tag strings attached below must match the
            // case labels in SetValues exactly.
            List<Tuple<string, string>> markUpContent = new List<Tuple<string, string>>();
            OracleSQLPlusCommandParser parser = new OracleSQLPlusCommandParser();
            OracleSQLPlusCommandParseResult parseResult = parser.Parse(OracleSQLPlusHelper.GetSetCommandName(this.Name), iSQLCommand.ModifiedSQL);

            OracleSQLPlusHelper.AddOption(markUpContent, "MarkUPHTML", parseResult.OptionResults[1]);
            OracleSQLPlusHelper.AddOption(markUpContent, "MarkUPHead", parseResult.OptionResults[2]);
            OracleSQLPlusHelper.AddOption(markUpContent, "MarkUPBody", parseResult.OptionResults[3]);
            OracleSQLPlusHelper.AddOption(markUpContent, "MarkUPTable", parseResult.OptionResults[4]);
            OracleSQLPlusHelper.AddOption(markUpContent, "MarkUPENTMAP", parseResult.OptionResults[5]);
            OracleSQLPlusHelper.AddOption(markUpContent, "MarkUPSpool", parseResult.OptionResults[6]);
            OracleSQLPlusHelper.AddOption(markUpContent, "MarkUPPreFormat", parseResult.OptionResults[7]);

            // Captured so the caller continues after the text the parser consumed.
            GetNextCommandStartIndex = () => { return parseResult.NextCommandIndex; };
            return markUpContent;
        }

        internal override string StoreString
        {
            get
            {
                // Example: with HTML on, ToString yields "<br>", a line break, "markup HTML ON
                // ...", a line break and "<br>". The cut keeps the text between the first
                // "<br>\r\n" and the last "<br>", and any CR LF pairs left inside are then
                // removed.
                string storeString = this.ToString();
                if (HTML)
                {
                    //removing the leading and trailing <br> lines
                    int startIndex = storeString.IndexOf("<br>\r\n");
                    // The leading marker is searched for as "<br>" followed by CR LF, and the kept
                    // text runs up to the last "<br>" in the string.
                    storeString = storeString.Substring(startIndex + ("<br>\r\n").Length, storeString.LastIndexOf("<br>") - (startIndex + ("<br>\r\n").Length));
                }

                // Removes every CR LF pair, including the one ending the default head style block,
                // so the stored command fits on one line.
                storeString = storeString.Replace('\r'.ToString() + '\n'.ToString(), "");
                // The result reads "set markup HTML ...", with the option keywords in the order
                // ToString writes them.
                return string.Format("set {0}", storeString);
            }
        }
        /// <summary>
        /// True only when HTML is on and PREFORMAT is off; with PREFORMAT on, output is not treated
        /// as HTML even though markup is enabled.
        /// </summary>
        public bool PrintInHTMLFormat
        {
            get
            {
                return HTML &&  !Preformat;
            }
        }
    }
}
