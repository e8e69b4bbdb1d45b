/*
 * Produces a month plan as HWPML 2.8 XML built entirely by string concatenation. save_monthp_hml
 * lays the days out as a seven-column calendar grid, and save_monthp_se_hml as one row per day.
 * Both read parallel lists by the same index, treat "ロ" as an empty slot, split a day's entries on
 * 'レ', append notice lines and pass the body to write_hml. write_hml wraps the body in a header
 * that defines the fonts, border fills and shapes the body refers to by number. It then adds the
 * title and an optional sign-off box, saves the file in the working folder and asks the shell to
 * open it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace dravalio.schoolmaster.monthp
{
    /// <summary>
    /// Writes the month plan as a Hangul HML document (HWPML 2.8) in the working folder and hands
    /// it to the program that opens .hml files.
    /// </summary>
    public class Form1
    {
        /// <summary>
        /// Index 0 is Sunday; the calendar columns and is_hyuil both rely on this order.
        /// </summary>
        string[] yoil = { "일", "월", "화", "수", "목", "금", "토" };
        /// <summary>
        /// Shared by every table built on this instance. table() increments it before use, so the
        /// first table gets 2 and later saves keep counting up.
        /// </summary>
        int inst_id = 1;
        /// <summary>
        /// The text width of the page defined in write_hml: 59528 wide minus the 4252 left and
        /// right margins.
        /// </summary>
        const int page_w = 51024;

        #region ----------------------------- 달력형 / 세로형 -------------------------
        public void save_monthp_hml(string month, List<string> days, List<string> entries, List<string> daycodes, List<string> weeks, string notices, string titlekey)
        {
            // 51024 / 7 truncates to 7289, so the seven columns total 51023.
            int cw = page_w / 7;
            int[] ws = { cw, cw, cw, cw, cw, cw, cw };
            // Rows share a nominal 60000 height, so five weeks give 12000 each. Math.Max keeps an
            // empty weeks list from dividing by zero. Only the count of weeks is used.
            int rh = 60000 / Math.Max(weeks.Count, 1);
            StringBuilder rows = new StringBuilder("<ROW>");
            for (int c = 0; c < 7; c++)
            {
                // Weekday header row, centred, with Sunday in char shape 3.
                rows.Append(cell(c, 0, cw, 1400, "Center", para(yoil[c], 1, c == 0 ? 3 : 0)));
            }
            rows.Append("</ROW>");
            for (int r = 0; r < weeks.Count; r++)
            {
                rows.Append("<ROW>");
                for (int c = 0; c < 7; c++)
                {
                    // days, daycodes and entries are flat row-major lists: the Tuesday cell of the
                    // second week (r = 1, c = 2) reads index 9. Indexes past the end read as "ロ"
                    // and give an empty cell.
                    int i = r * 7 + c;
                    string d = at(days, i);
                    string ps = para("", 0, 0);
                    if (d != "ロ")
                    {
                        // The date paragraph takes char shape 3 on Sundays and on flagged day
                        // codes. Each entry then follows as its own paragraph.
                        ps = para(d, 0, is_hyuil(c, at(daycodes, i)) ? 3 : 0) + entry_paras(at(entries, i));
                    }
                    rows.Append(cell(c, r + 1, cw, rh, "Top", ps));
                }
                rows.Append("</ROW>");
            }
            // The table height is the 1400 header plus one rh per week. The whole table sits in a
            // single paragraph placed before the notices.
            string body = para_xml(table(weeks.Count + 1, ws, 1400 + rh * weeks.Count, rows.ToString()), 0, 0) + notice_paras(notices);
            write_hml("월간계획_달력_" + month + ".hml", month, titlekey, body);
        }
        public void save_monthp_se_hml(string month, List<string> days, List<string> yuils, List<string> entries, List<string> daycodes, string notices, string titlekey)
        {
            // The three widths add up to page_w: 7000 + 4000 + 40024.
            int[] ws = { 7000, 4000, page_w - 11000 };
            StringBuilder rows = new StringBuilder("<ROW>");
            string[] head = { "날짜", "요일", "내용" };
            for (int c = 0; c < 3; c++)
            {
                rows.Append(cell(c, 0, ws[c], 1400, "Center", para(head[c], 1, 0)));
            }
            rows.Append("</ROW>");
            // r is the next row address. Skipped "ロ" days take no row, so addresses stay
            // contiguous, and r ends as the row count including the header.
            int r = 1;
            for (int i = 0; i < days.Count; i++)
            {
                if (days[i] == "ロ") continue;
                string y = at(yuils, i);
                // The weekday name is looked up in yoil, so "일" gives index 0. A name not in yoil
                // gives -1, and then only the day code can colour the row.
                int cs = is_hyuil(Array.IndexOf(yoil, y), at(daycodes, i)) ? 3 : 0;
                string nae = entry_paras(at(entries, i));
                rows.Append("<ROW>" + cell(0, r, ws[0], 1400, "Center", para(days[i] + "일", 1, cs))
                    + cell(1, r, ws[1], 1400, "Center", para(y, 1, cs))
                    + cell(2, r, ws[2], 1400, "Center", nae == "" ? para("", 0, 0) : nae) + "</ROW>");
                r++;
            }
            string body = para_xml(table(r, ws, 1400 * r, rows.ToString()), 0, 0) + notice_paras(notices);
            write_hml("월간계획_세로_" + month + ".hml", month, titlekey, body);
        }
        string at(List<string> l, int i)
        {
            // Reads past the end of a shorter list as the empty marker instead of throwing.
            return i < l.Count ? l[i] : "ロ";
        }
        bool is_hyuil(int yidx, string code)
        {
            // True for column 0 or one of the listed day codes; callers use the result to choose
            // char shape 3.
            return yidx == 0 || code == "31" || code == "0" || code == "2" || code == "3" || code == "7";
        }
        string entry_paras(string nae)
        {
            // Empty or "ロ" yields no paragraphs. Otherwise "AレB" yields two entry paragraphs in
            // char shape 2, and an empty piece gives an empty paragraph.
            if (nae == "" || nae == "ロ") return "";
            string s = "";
            foreach (string e in nae.Split('レ'))
            {
                s += para(e, 0, 2);
            }
            return s;
        }
        string notice_paras(string notices)
        {
            if (notices == "") return "";
            // A blank paragraph separates the notices from the table. Each line becomes a
            // paragraph, with '\r' removed so CRLF and LF input give the same result.
            string s = para("", 0, 0);
            foreach (string n in notices.Split('\n'))
            {
                s += para(n.TrimEnd('\r'), 0, 0);
            }
            return s;
        }
        #endregion

        #region ----------------------------- 제목 -------------------------
        public static string default_title(string titlekey)
        {
            // Fallback used when print_monp.ini has no usable value; unknown keys give "일정".
            if (titlekey == "titleg") return "공문 보고 일정";
            else if (titlekey == "titleb") return "복무 현황";
            else if (titlekey == "titlei") return "월중 행사";
            else return "일정";
        }
        #endregion

        #region ----------------------------- HML -------------------------
        static string esc(string s)
        {
            // '&' is replaced first so the entities added afterwards are not escaped a second
            // time.
            return s.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;");
        }
        // ParaShape 0 left, 1 center, 2 right; CharShape 0 10pt, 1 title 18pt bold, 2 entries 9pt, 3 red 10pt.
        string para(string text, int ps, int cs)
        {
            // Empty text gives a TEXT element with no CHAR child.
            return para_xml(text == "" ? "" : "<CHAR>" + esc(text) + "</CHAR>", ps, cs);
        }
        string para_xml(string inner, int ps, int cs)
        {
            // inner is inserted as raw XML, so callers pass either escaped text or whole elements
            // such as a table or the section definition.
            return "<P ParaShape=\"" + ps + "\" Style=\"0\"><TEXT CharShape=\"" + cs + "\">" + inner + "</TEXT></P>\r\n";
        }
        string cell(int c, int r, int w, int h, string valign, string paras)
        {
            // BorderFill 2 is the solid border defined in write_hml. ColAddr and RowAddr must
            // match the cell's place in the table.
            return "<CELL BorderFill=\"2\" ColAddr=\"" + c + "\" ColSpan=\"1\" RowAddr=\"" + r + "\" RowSpan=\"1\" Width=\"" + w + "\" Height=\"" + h
                + "\" Header=\"false\" HasMargin=\"false\" Protect=\"false\" Editable=\"false\" Dirty=\"false\"><PARALIST LineWrap=\"Break\" TextDirection=\"0\" VertAlign=\""
                + valign + "\" LinkListID=\"0\" LinkListIDNext=\"0\">" + paras + "</PARALIST></CELL>";
        }
        string table(int rows, int[] ws, int h, string rowsxml)
        {
            int w = 0;
            // The table width is the sum of the column widths. inst_id serves as both InstId and
            // ZOrder.
            foreach (int x in ws) w += x;
            inst_id++;
            return "<TABLE BorderFill=\"2\" CellSpacing=\"0\" ColCount=\"" + ws.Length + "\" RowCount=\"" + rows + "\" PageBreak=\"Cell\" RepeatHeader=\"true\">"
                + "<SHAPEOBJECT InstId=\"" + inst_id + "\" Lock=\"false\" NumberingType=\"Table\" TextFlow=\"BothSides\" TextWrap=\"TopAndBottom\" ZOrder=\"" + inst_id + "\">"
                + "<SIZE Width=\"" + w + "\" WidthRelTo=\"Absolute\" Height=\"" + h + "\" HeightRelTo=\"Absolute\" Protect=\"false\"/>"
                + "<POSITION TreatAsChar=\"true\" AffectLSpacing=\"false\" VertRelTo=\"Para\" VertAlign=\"Top\" HorzRelTo=\"Para\" HorzAlign=\"Left\" VertOffset=\"0\" HorzOffset=\"0\" FlowWithText=\"true\" AllowOverlap=\"false\" HoldAnchorAndSO=\"false\"/>"
                + "<OUTSIDEMARGIN Left=\"283\" Right=\"283\" Top=\"283\" Bottom=\"283\"/></SHAPEOBJECT>"
                + "<INSIDEMARGIN Left=\"510\" Right=\"510\" Top=\"141\" Bottom=\"141\"/>" + rowsxml + "</TABLE>";
        }
        string lang_attrs(string v)
        {
            // Closes the element with "/>", so callers write only the opening "<NAME" before it.
            return " Hangul=\"" + v + "\" Latin=\"" + v + "\" Hanja=\"" + v + "\" Japanese=\"" + v + "\" Other=\"" + v + "\" Symbol=\"" + v + "\" User=\"" + v + "\"/>";
        }
        string char_shape(int id, int height, int color, bool bold)
        {
            return "<CHARSHAPE Id=\"" + id + "\" Height=\"" + height + "\" TextColor=\"" + color + "\" ShadeColor=\"4294967295\" UseFontSpace=\"false\" UseKerning=\"false\" SymMark=\"0\" BorderFillId=\"0\">"
                + "<FONTID" + lang_attrs("0") + "<RATIO" + lang_attrs("100") + "<CHARSPACING" + lang_attrs("0") + "<RELSIZE" + lang_attrs("100") + "<CHAROFFSET" + lang_attrs("0")
                + (bold ? "<BOLD/>" : "") + "</CHARSHAPE>";
        }
        string para_shape(int id, string align)
        {
            return "<PARASHAPE Id=\"" + id + "\" Align=\"" + align + "\" VerAlign=\"Baseline\" HeadingType=\"None\" Level=\"0\" TabDef=\"0\" BreakLatinWord=\"KeepWord\" BreakNonLatinWord=\"true\" Condense=\"0\" WidowOrphan=\"false\" KeepWithNext=\"false\" KeepLines=\"false\" PageBreakBefore=\"false\" FontLineHeight=\"false\" SnapToGrid=\"true\" LineWrap=\"Break\" AutoSpaceEAsianEng=\"true\" AutoSpaceEAsianNum=\"true\">"
                + "<PARAMARGIN Left=\"0\" Right=\"0\" Indent=\"0\" Prev=\"0\" Next=\"0\" LineSpacingType=\"Percent\" LineSpacing=\"130\"/>"
                + "<PARABORDER BorderFill=\"1\" OffsetLeft=\"0\" OffsetRight=\"0\" OffsetTop=\"0\" OffsetBottom=\"0\" Connect=\"false\" IgnoreMargin=\"false\"/></PARASHAPE>";
        }
        string border_fill(int id, string type)
        {
            // One line definition reused for all four sides. Id 1 (None) is the paragraph border,
            // and id 2 (Solid) is used by tables and cells.
            string b = " Type=\"" + type + "\" Width=\"0.12mm\" Color=\"0\"/>";
            return "<BORDERFILL Id=\"" + id + "\" ThreeD=\"false\" Shadow=\"false\" Slash=\"0\" BackSlash=\"0\" CrookedSlash=\"0\" CounterSlash=\"0\" CounterBackSlash=\"0\" BreakCellSeparateLine=\"0\">"
                + "<LEFTBORDER" + b + "<RIGHTBORDER" + b + "<TOPBORDER" + b + "<BOTTOMBORDER" + b + "<DIAGONAL Type=\"Solid\" Width=\"0.1mm\" Color=\"0\"/></BORDERFILL>";
        }
        /// <summary>
        /// Writes the HML frame around body: the title on top (print_monp.ini [gyangsic] titlekey)
        /// and, for monthly events with flag 2 of [set] setting on, a 담당/교감/교장 box at the top right.
        /// </summary>
        void write_hml(string fname, string month, string titlekey, string body)
        {
            // With titlekey titlei and no usable ini value, the title becomes month + " 월중 행사".
            string tit = inicls.IniControl.getIni(".\\print_monp.ini", "gyangsic", titlekey);
            if (tit == "error" || tit == "") tit = default_title(titlekey);
            tit = month + " " + tit;
            string set = inicls.IniControl.getIni(".\\print_monp.ini", "set", "setting");
            // Any value that is not exactly five characters falls back to "11111", so the sign-off
            // box is on by default for titlei. Only the third character is read here.
            if (set == "error" || set.Length != 5) set = "11111";
            bool sign = titlekey == "titlei" && set[2] == '1';

            StringBuilder sb = new StringBuilder();
            sb.Append("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"no\"?>\r\n<HWPML Version=\"2.8\" SubVersion=\"8.0.0.0\" Style2=\"embed\">\r\n<HEAD SecCnt=\"1\">");
            sb.Append("<DOCSUMMARY><TITLE>" + esc(tit) + "</TITLE></DOCSUMMARY>");
            sb.Append("<DOCSETTING><BEGINNUMBER Page=\"1\" Footnote=\"1\" Endnote=\"1\" Picture=\"1\" Table=\"1\" Equation=\"1\"/><CARETPOS List=\"0\" Para=\"0\" Pos=\"0\"/></DOCSETTING>\r\n<MAPPINGTABLE><FACENAMELIST>");
            foreach (string lang in new string[] { "Hangul", "Latin", "Hanja", "Japanese", "Other", "Symbol", "User" })
            {
                sb.Append("<FONTFACE Lang=\"" + lang + "\" Count=\"1\"><FONT Id=\"0\" Type=\"ttf\" Name=\"바탕\"/></FONTFACE>");
            }
            // Each list's Count states how many entries follow, and the body refers to the entries
            // by Id. Adding a shape therefore means changing both the list and its Count.
            sb.Append("</FACENAMELIST>\r\n<BORDERFILLLIST Count=\"2\">" + border_fill(1, "None") + border_fill(2, "Solid") + "</BORDERFILLLIST>\r\n");
            sb.Append("<CHARSHAPELIST Count=\"4\">" + char_shape(0, 1000, 0, false) + char_shape(1, 1800, 0, true) + char_shape(2, 900, 0, false) + char_shape(3, 1000, 255, true) + "</CHARSHAPELIST>\r\n");
            sb.Append("<TABDEFLIST Count=\"1\"><TABDEF Id=\"0\" AutoTabLeft=\"false\" AutoTabRight=\"false\"/></TABDEFLIST>\r\n");
            sb.Append("<PARASHAPELIST Count=\"3\">" + para_shape(0, "Left") + para_shape(1, "Center") + para_shape(2, "Right") + "</PARASHAPELIST>\r\n");
            sb.Append("<STYLELIST Count=\"1\"><STYLE Id=\"0\" Type=\"Para\" Name=\"바탕글\" EngName=\"Normal\" ParaShape=\"0\" CharShape=\"0\" NextStyle=\"0\" LangId=\"1042\" LockForm=\"0\"/></STYLELIST>");
            sb.Append("</MAPPINGTABLE></HEAD>\r\n<BODY><SECTION Id=\"0\">\r\n");

            // The page is 59528 by 84188 with 4252 side margins, which is where page_w comes from.
            // This definition is emitted inside the first paragraph in both branches below.
            string secdef = "<SECDEF TextDirection=\"0\" SpaceColumns=\"1134\" TabStop=\"8000\" OutlineShape=\"0\" LineGrid=\"0\" CharGrid=\"0\" FirstBorder=\"false\" FirstFill=\"false\" TextVerticalWidthHead=\"0\">"
                + "<STARTNUMBER PageStartsOn=\"Both\" Page=\"0\" Figure=\"0\" Table=\"0\" Equation=\"0\"/>"
                + "<HIDE Header=\"false\" Footer=\"false\" MasterPage=\"false\" Border=\"false\" Fill=\"false\" PageNumPos=\"false\" EmptyLine=\"false\"/>"
                + "<PAGEDEF Landscape=\"0\" Width=\"59528\" Height=\"84188\" GutterType=\"LeftOnly\"><PAGEMARGIN Left=\"4252\" Right=\"4252\" Top=\"2835\" Bottom=\"2835\" Header=\"0\" Footer=\"0\" Gutter=\"0\"/></PAGEDEF>"
                + "</SECDEF><COLDEF Type=\"Newspaper\" Count=\"1\" Layout=\"Left\" SameSize=\"true\" SameGap=\"0\"/>";
            string title = "<CHAR>" + esc(tit) + "</CHAR>";
            if (sign)
            {
                int[] ws = { 3500, 3500, 3500 };
                string rows = "<ROW>" + cell(0, 0, 3500, 1200, "Center", para("담당", 1, 0)) + cell(1, 0, 3500, 1200, "Center", para("교감", 1, 0)) + cell(2, 0, 3500, 1200, "Center", para("교장", 1, 0)) + "</ROW>"
                    + "<ROW>" + cell(0, 1, 3500, 3500, "Center", para("", 1, 0)) + cell(1, 1, 3500, 3500, "Center", para("", 1, 0)) + cell(2, 1, 3500, 3500, "Center", para("", 1, 0)) + "</ROW>";
                // The box has three 3500-wide columns (10500 in all), a 1200 header row and a 3500
                // signing row, 4700 high in total. It sits in a right-aligned paragraph, and the
                // title follows in its own centred paragraph.
                sb.Append(para_xml(secdef + table(2, ws, 4700, rows), 2, 0));
                sb.Append(para_xml(title, 1, 1));
            }
            else
            {
                sb.Append(para_xml(secdef + title, 1, 1));
            }
            sb.Append(para("", 0, 0));
            sb.Append(body);
            sb.Append("</SECTION></BODY>\r\n</HWPML>\r\n");
            // Overwrites any file of the same name in the working folder. Encoding.UTF8 writes a
            // byte order mark before the XML declaration.
            File.WriteAllText(fname, sb.ToString(), Encoding.UTF8);
            // Opens the saved file through its shell file association. A failure to start a
            // program is ignored, and the file stays on disk.
            try
            {
                ProcessStartInfo si = new ProcessStartInfo(Path.GetFullPath(fname));
                si.UseShellExecute = true;
                Process.Start(si);
            }
            catch
            {
            }
        }
        #endregion
    }
}
