/*
 * Builds the month calendar view from week strings: each week splits into days on 'ヲ', and each
 * day's entries split on 'レ' and fields on 'コ'. Each day maps to one DataGridView in labelarr_nae
 * by its running position. do_working_threadwork first records each day's current grid text for
 * the print form, then adds rows by the first character of each entry: ◆ ▪ ★ • for documents, ▶
 * for duty entries, ● for events. Rows are filtered by the show_* flags, mymode, the hide lists
 * and the three filter combo boxes, and the notice label and window title are set.
 * set_gridview_size or set_gridview_color then colors rows from the raw entry kept in column 1,
 * and the load_* helpers fetch the week and notice text from g_server.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
namespace dravalio.schoolmaster.month_gongmun
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// weeks holds one string per week with days joined by 'ヲ', gongji is the notice text and
        /// mynae is the personal data, whose slot 0 holds monthly memos. Rows are shown text in
        /// column 0 and the raw entry in column 1, which set_gridview_size later reads for colors.
        /// </summary>
        private void do_working_threadwork(List<string> weeks, string gongji, List<string> mynae)
        {
            // Both month lists are rebuilt on every call, but week_nae is only appended to here,
            // so it grows across calls unless it is cleared elsewhere.
            month_nae.Clear();
            month_naep.Clear();

            // daynum counts days across all weeks, so the n-th day of the month, counting through
            // every week, uses labelarr_nae[n]; the grid array must hold at least that many grids.
            int daynum = 0;
            for (int i = 0; i < weeks.Count; i++)
            {
                week_nae.Add(weeks[i]);
                foreach (string j in weeks[i].Split('ヲ'))
                {
                    month_nae.Add(j);

                    string first_nae = "";
                    // A grid with no rows leaves first_nae empty, so only the raw day text is
                    // stored for that day.
                    if (labelarr_nae[daynum].Rows.Count > 0)
                    {
                        first_nae = labelarr_nae[daynum][0, 0].Value.ToString();
                    }
                    if (first_nae != "")
                    {
                        // The text captured here is what the grid holds on entry, before the loop
                        // below adds rows. Example: rows "a" and "b" with day text "◆x" give
                        // "aレbレ◆x".
                        month_naep.Add(get_gridview_all_nae(labelarr_nae[daynum], "レ") + "レ" + j);
                    }
                    else
                    {
                        month_naep.Add(j);
                    }
                    daynum++;
                }
            }//공문보고 양식 만들어 졌다.***
            // Called once, after every day has an entry, so the print form gets one string per day
            // in calendar order.
            conv_print_yangsic(month_naep);
            int plusdy = 0;
            // Only the first character is checked, so the text must not be empty; "3월" starts the
            // fill at firstidx and leaves the earlier day grids without new rows.
            if (comboBox1.Text[0] == '3')
            {
                plusdy = firstidx;
            }
            // The same i indexes the grid, month_nae, month_hangsa_nae and suhang_month, and
            // through the grid's Tag also mynae.
            for (int i = plusdy; i < labelarr_nae.Length; i++)//gridview
            {
                // month_hangsa_nae and suhang_month are read with the same index i. They end with
                // the school year's last day, which can fall before the end of its week.
                if (month_nae.Count > i && month_hangsa_nae.Count > i)
                {
                    {
                        // These event lines are added without checking show_hangsa; only the hide
                        // list and show_hide_gongmun decide whether they appear.
                        string ss1 = month_hangsa_nae[i];
                        if (ss1 != "")
                        {
                            // Field 4 of the '_'-split Tag is the day key. Hiding uses text plus
                            // day, so an item hidden on one day still shows on other days.
                            string day = labelarr_nae[i].Tag.ToString().Split('_')[4];
                            foreach (string j in ss1.Split('レ'))
                            {
                                bool isview = true;
                                string j_day = j + day;
                                string hidden = "";
                                if (my_donegongmun.Contains(j_day))
                                {
                                    hidden = "<숨김>";
                                    if (!show_hide_gongmun)
                                    {
                                        isview = false;
                                    }
                                }
                                if (isview)
                                {
                                    // Column 1 keeps text plus day rather than the bare text, and
                                    // its first character still sets the row color later.
                                    labelarr_nae[i].Rows.Add(hidden + j, j + day);
                                }
                            }
                        }
                    }
                    // Uses the same per-day hide rule as the event lines above, gated by
                    // show_suhang.
                    if (show_suhang)
                    {
                        string ss1 = suhang_month[i];
                        if (ss1 != "")
                        {
                            string day = labelarr_nae[i].Tag.ToString().Split('_')[4];
                            foreach (string j in ss1.Split('レ'))
                            {
                                bool isview = true;
                                string j_day = j + day;
                                string hidden = "";
                                if (my_donegongmun.Contains(j_day))
                                {
                                    hidden = "<숨김>";
                                    if (!show_hide_gongmun)
                                    {
                                        isview = false;
                                    }
                                }
                                if (isview)
                                {
                                    labelarr_nae[i].Rows.Add(hidden + j, j + day);
                                }
                            }
                        }
                    }
                    // Each 'レ' part of a day is sorted by its first character; parts with any
                    // other leading character add no row.
                    if(month_nae[i] != "") {
                        foreach (string j in month_nae[i].Split('レ'))
                        {
                            if (j != "")
                            {
                                // Safe to index because empty parts are skipped just above.
                                string ssc = j[0].ToString();
                                if(ssc == "◆" || ssc == "▪" || ssc == "★" || ssc == "•") {
                                    // As used below, field 0 is the marked title, field 1 the
                                    // comma list of recipients, field 2 an id whose characters
                                    // from 12 on name the author, and field 3 is "1" when done.
                                    string[] naee = j.Split('コ');
                                    // check_view_gongmun gates by marker and joungryu before the
                                    // field count is checked, so short entries can still pass it
                                    // but are dropped on the next line.
                                    if (check_view_gongmun(ssc, naee))
                                    {
                                        if (naee.Length >= 4)
                                        {
                                            if (show_gongmun)
                                            {
                                                //itemsort등록
                                                input_sort_item_gongmun(naee[1], naee[0]);

                                                string hidden = "";
                                                if (naee[3] == "1")
                                                {
                                                    hidden = "<완료>";
                                                }
                                                // In mymode the personal done list, keyed by field
                                                // 2, marks an item done even when field 3 is not
                                                // "1".
                                                if (hidden == "" && mymode && my_donegongmun_ok.Contains(naee[2]))//나의 완료된 일정
                                                {
                                                    hidden = "<완료>";
                                                }

                                                // Done items need show_done_gongmun and open items
                                                // need show_going_gongmun; the hide check runs after
                                                // this and only in mymode.
                                                bool isview = false;
                                                if (hidden == "<완료>")
                                                {
                                                    if (show_done_gongmun)
                                                    {
                                                        isview = true;
                                                    }
                                                }
                                                else
                                                {
                                                    if (show_going_gongmun)
                                                    {
                                                        isview = true;
                                                    }
                                                }
                                                if (mymode && isview)
                                                {
                                                    // In mymode the item must also be addressed to the
                                                    // user. A hidden mark replaces "<완료>", so hidden
                                                    // items show "<숨김>" even when done.
                                                    isview = myschedule_gongmun(naee); //게시일과 무관해서 중요!!
                                                    if (isview && my_donegongmun.Contains(naee[2]))//나의 숨김
                                                    {
                                                        hidden = "<숨김>";
                                                        if (!show_hide_gongmun)
                                                        {
                                                            isview = false;
                                                        }
                                                    }
                                                }
                                                if (isview)
                                                {
                                                        // conv_filter returns "" for "전체" or in mymode, and
                                                        // Contains("") is true, so those cases filter
                                                        // nothing; s3 matches the title in field 0 and s2
                                                        // matches the recipients in field 1.
                                                        string sfil = conv_filter(comboBox_s2.Text.Trim());
                                                        string sfil1 = conv_filter(comboBox_s3.Text.Trim());
                                                        if (naee[0].Contains(sfil1) && naee[1].Contains(sfil))
                                                        {
                                                            if (mymode)
                                                            {
                                                                // ◆ items and items the user wrote show the bare
                                                                // title; other ★ or • items addressed to the user
                                                                // show who made them.
                                                                if (ssc == "◆" || myschedule_gongmun_own(naee))
                                                                {//나에게 적용
                                                                    labelarr_nae[i].Rows.Add(hidden + naee[0], j);
                                                                }
                                                                else
                                                                {
                                                                    {//나의 요청한 일정
                                                                        // The name is field 2 up to its first '_', from
                                                                        // character 12 on; that first segment needs at least
                                                                        // 12 characters or Substring throws.
                                                                        string host = naee[2].Split('_')[0].Substring(12);
                                                                        labelarr_nae[i].Rows.Add(hidden + naee[0] + "(" + host + ")", j);
                                                                    }
                                                                }
                                                            }
                                                            else
                                                            {
                                                                // Outside mymode the recipient list goes in
                                                                // parentheses after the title.
                                                                labelarr_nae[i].Rows.Add(hidden + naee[0] + "(" + naee[1] + ")", j);
                                                            }
                                                        }
                                                }
                                            }
                                        }
                                    }
                                }
                                else if (ssc == "▶")
                                {
                                    // For ▶ entries field 0 is the ▶-marked recipient list and
                                    // field 1 the kind of leave or duty; fields 2 and 3 are added
                                    // to the label for the kinds not listed below.
                                    string[] naee = j.Split('コ');
                                    if (show_bokmu)
                                    {
                                        if (naee.Length >= 4)
                                        {
                                            // myschedule_bokmu decides by joungryu, and otherwise
                                            // by whether the recipients include the user.
                                            if (myschedule_bokmu(naee,ssc))
                                            {
                                                bool isview = true;
                                                string day = labelarr_nae[i].Tag.ToString().Split('_')[4];
                                                string hidden = "";
                                                // The hide key leaves out field 0 and joins fields 1
                                                // to 3 with the day, so the recipient text plays no
                                                // part in it.
                                                string j_day = naee[1] + naee[2] + naee[3] + day;
                                                if (my_donegongmun.Contains(j_day))
                                                {
                                                    hidden = "<숨김>";
                                                    if (!show_hide_gongmun)
                                                    {
                                                        isview = false;
                                                    }
                                                }
                                                // With show_41 off, any kind containing "41조" is
                                                // dropped even when the hide settings would show it.
                                                if (!show_41 && naee[1].Contains("41조"))
                                                {
                                                    isview = false;
                                                }
                                                if (isview)
                                                {
                                                    //itemsort등록
                                                    input_sort_item_bokmu(naee[1], naee[0], naee[2]);
                                                            // The filters are kept in step with
                                                            // input_sort_item_bokmu: s1 matches the kind in
                                                            // field 1, s2 the recipients in field 0 and s3 field
                                                            // 2.
                                                            string sfil = conv_filter(comboBox_s1.Text.Trim());
                                                            string sfil1 = conv_filter(comboBox_s2.Text.Trim());
                                                            string sfil2 = conv_filter(comboBox_s3.Text.Trim());
                                                            if (naee[1].Contains(sfil) && naee[0].Contains(sfil1) && naee[2].Contains(sfil2)) {
                                                                // In mymode the user's own "41조" entry shows the
                                                                // user's name, not the whole recipient list.
                                                                if (mymode && naee[1].Contains("41조") && naee[0].Contains(username))
                                                                {
                                                                    labelarr_nae[i].Rows.Add(hidden + "▶" + username + "(" + naee[1] + ")", j);
                                                                }
                                                                else
                                                                {
                                                                    // These kinds show only recipients and kind; any
                                                                    // other kind adds fields 2 and 3, e.g. "A(출장:x,y)".
                                                                    if (naee[1] == "연가" || naee[1] == "병가" || naee[1] == "공가" || naee[1] == "특별휴가" || naee[1].Contains("41조"))
                                                                    {
                                                                        labelarr_nae[i].Rows.Add(hidden + naee[0] + "(" + naee[1] + ")", j);
                                                                    }
                                                                    else
                                                                    {
                                                                        labelarr_nae[i].Rows.Add(hidden + naee[0] + "(" + naee[1] + ":" + naee[2] + "," + naee[3] + ")", j);
                                                                    }
                                                                }
                                                            }
                                                }
                                            }
                                        }
                                    }
                                }
                                else if (ssc == "●" && j.Length > 2)
                                {
                                    if (show_hangsa)
                                    {
                                        bool isview = true;
                                        string day = labelarr_nae[i].Tag.ToString().Split('_')[4];
                                        string hidden = "";
                                        string j_day = j + day;
                                        if (my_donegongmun.Contains(j_day))
                                        {
                                            hidden = "<숨김>";
                                            if (!show_hide_gongmun)
                                            {
                                                isview = false;
                                            }
                                        }
                                        if (isview)
                                        {
                                            // Example: "●-체육대회" becomes "●체육대회". Column 1 keeps
                                            // the full line, so the Azure color still applies.
                                            labelarr_nae[i].Rows.Add(hidden + ssc + j.Substring(2), j);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Adds the user's own schedule for the day, read from the mynae slot named by
                    // the Tag.
                    if (mymode && show_myschedule)
                    {
                        string[] bb = labelarr_nae[i].Tag.ToString().Split('_');
                        if (bb.Length >= 4)
                        {
                            // Tag field 4 must parse as an int within mynae, else int.Parse or the
                            // index throws.
                            string can = mynae[int.Parse(bb[4])];
                            if (can != "")
                            {
                                foreach (string j in can.Split('レ'))
                                {
                                    string[] naee = j.Split('コ');
                                    if (naee.Length >= 3)
                                    {
                                        bool isview = true;
                                        string hidden = "";
                                        // Field 3 is optional here, so three-field entries always
                                        // count as open.
                                        if (naee.Length > 3 && naee[3] == "1")
                                        {
                                            hidden = "<완료>";
                                            if(!show_done_gongmun) {
                                                isview = false;
                                            }
                                        }
                                        // The hide check runs last and sets visibility from
                                        // show_hide_gongmun alone. Example: done with
                                        // show_done_gongmun off, but hidden with show_hide_gongmun
                                        // on, gives a visible "<숨김>" row.
                                        if (my_donegongmun.Contains(naee[2]))
                                        {
                                            hidden = "<숨김>";
                                            if (show_hide_gongmun)
                                            {
                                                isview = true;
                                            }
                                            else
                                            {
                                                isview = false;
                                            }
                                        }
                                        if (isview)
                                        {
                                            labelarr_nae[i].Rows.Add(hidden + naee[0], j);
                                        }
                                    }
                                }                                
                            }
                        }
                    }
                }//내용넣기 완료                  
            }//메모 넣기와 일정 넣기
            if (mymode)
            {
                // Memo text for the month shown in the combo, followed by school notices when
                // show_hakgongji is set.
                string memo = "[ 메모 ]\r\n";
                // mynae[0] holds one 'コ' slot per month; fewer than 12 slots leaves the label text
                // as it was.
                string[] mm1 = mynae[0].Split('コ');
                if (mm1.Length >= 12)
                {
                    // "3월" gives 3, then index 2 after subtracting one; text other than a number
                    // plus "월" makes int.Parse throw.
                    int cmidx = int.Parse(comboBox1.Text.Replace("월", "")) - 1;
                    foreach (string mm2 in mm1[cmidx].Split('レ'))
                    {
                        if (mm2 != "")
                        {
                            memo += "◈ " + mm2 + "\r\n";
                        }
                    }
                    // Trimming '\n' and then '\r' removes the last CRLF only.
                    label_gongji.Text = memo.TrimEnd('\n').TrimEnd('\r');
                }
                if (show_hakgongji)
                {
                    string memo2 = "\r\n\r\n\r\n\r\n[학교 공지 사항]\r\n";
                    // In mymode only ◆ and ▶ notices are listed, each with its marker replaced by
                    // "▣ "; ● notices are skipped.
                    if (isokreceive(gongji))
                    {
                        foreach (string mm2 in gongji.Split('レ'))
                        {
                            if (mm2 != "")
                            {
                                if (show_gongmun)
                                {
                                    if (mm2[0] == '◆')
                                    {
                                        memo2 += "▣ " + mm2.Substring(1) + "\r\n";
                                        continue;
                                    }
                                }
                                if (show_bokmu)
                                {
                                    if (mm2[0] == '▶')
                                    {
                                        memo2 += "▣ " + mm2.Substring(1) + "\r\n";
                                        continue;
                                    }
                                }
                            }
                        }
                        // Appended with +=, so it follows the memo set above. When the memo was
                        // not set, it follows whatever text the label already held.
                        label_gongji.Text += memo2.TrimEnd('\n').TrimEnd('\r');
                    }
                }
            }
            else
            {
                // Outside mymode the label shows only notices, and ● notices are included when
                // show_hangsa is set.
                if (isokreceive(gongji))
                {
                    string ff = "";
                    foreach (string mm2 in gongji.Split('レ'))
                    {
                        if (mm2 != "")
                        {
                            if (show_gongmun)
                            {
                                if (mm2[0] == '◆')
                                {
                                    ff += "▣ " + mm2.Substring(1) + "\r\n";
                                    continue;
                                }
                            }
                            if (show_bokmu)
                            {
                                if (mm2[0] == '▶')
                                {
                                    ff += "▣ " + mm2.Substring(1) + "\r\n";
                                    continue;
                                }
                            }
                            if (show_hangsa)
                            {
                                if (mm2[0] == '●')
                                {
                                    // A notice of one character such as "●" makes Substring(2)
                                    // throw. The empty catch skips that line only.
                                    try
                                    {
                                        ff += "▣ " + mm2.Substring(2) + "\r\n";
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                        }
                    }
                    ff = ff.TrimEnd('\n').TrimEnd('\r');
                    if (ff == "")
                    {
                        // With no notice lines shown, the label falls back to the bare header.
                        label_gongji.Text = "[ 공지 사항 ]";
                    }
                    else
                    {
                        label_gongji.Text = ff;
                    }
                }
                else
                {
                    label_gongji.Text = "[ 공지 사항 ]";
                }
            }

            // Sizing and coloring run after all rows are in, since heights come from the row
            // count.
            set_gridview_size();
            if (mymode)
            {
                this.Text = "일정 관리";
            }
            else
            {
                // The title follows headd; another headd value leaves the title unchanged.
                if (headd == "◆")
                {
                    this.Text = "공문 보고 일정";
                }
                else if (headd == "▶")
                {
                    this.Text = "복무 현황";
                }
                else if (headd == "●")
                {
                    this.Text = "월중 행사";
                }
            }
            // Restores the cursor that the loading step presumably changed; this line runs on
            // every path of the method.
            Cursor.Current = Cursors.Default;
        }
        /// <summary>
        /// Fits each day grid to its rows and then colors them; the color part matches
        /// set_gridview_color and both should change together.
        /// </summary>
        private void set_gridview_size()
        {
            // While anyok is set, nothing is resized or recolored.
            if (anyok)
            {
                return;
            }
            for (int i = 0; i < labelarr_nae.Length; i++)
            {
                // return, not continue: the first hidden grid after index 10 ends the pass, so the
                // first 11 grids are always handled and later ones only up to the first hidden
                // grid.
                if (!labelarr_nae[i].Visible && i > 10)
                {
                    return;
                }
                int hei = 0;
                for (int j = 0; j < labelarr_nae[i].RowCount; j++)
                {
                    hei += labelarr_nae[i].Rows[j].Height;
                }
                // Empty or short grids keep a minimum height of 30 pixels.
                if (hei < 30)
                {
                    hei = 30;
                }
                labelarr_nae[i].ClientSize = new Size(labelarr_nae[i].ClientSize.Width, hei);
                if (labelarr_nae[i].Rows.Count > 0)
                {
                    // Clears the default selection of the first cell, so no row looks picked after
                    // a fill.
                    labelarr_nae[i][0, 0].Selected = false;
                }
                for (int j = 0; j < labelarr_nae[i].RowCount; j++)
                {
                    // Column 0 is the shown text and column 1 the raw entry; both must be
                    // non-null, and the raw entry must not be empty for gf[0][0].
                    string ss = labelarr_nae[i][0, j].Value.ToString();
                    string[] gf = labelarr_nae[i][1, j].Value.ToString().Split('コ');
                    string aa1 = gf[0][0].ToString();
                    if (gf.Length >= 4)
                    {
                        if (aa1 == "◆" || aa1 == "▪" || aa1 == "★" || aa1 == "•")
                        {
                            // Characters 2 to 5 of field 2 are compared with today_mmdd, so field
                            // 2 needs at least 6 characters. A match paints the text red.
                            if (today_mmdd == gf[2].Substring(2, 4))
                            {
                                labelarr_nae[i][0, j].Style.ForeColor = Color.Red;
                            }
                            // Background follows the shown text, so a "<완료>" or "<숨김>" prefix
                            // starts with '<' and gets no ◆ ▪ ★ background, only the gray text
                            // below.
                            if (ss != "")
                            {
                                if (ss[0] == '◆')
                                {
                                    labelarr_nae[i].Rows[j].DefaultCellStyle.BackColor = Color.PeachPuff;
                                }
                                else if (ss[0] == '▪')
                                {
                                    labelarr_nae[i].Rows[j].DefaultCellStyle.BackColor = Color.FromArgb(231, 252, 210);
                                }
                                else if (ss[0] == '★')
                                {
                                    // The user's own ★ items get MistyRose and others get
                                    // LightPink; outside mymode myschedule_gongmun_own is always
                                    // true.
                                    if (myschedule_gongmun_own(gf))
                                    {
                                        labelarr_nae[i].Rows[j].DefaultCellStyle.BackColor = Color.MistyRose;
                                    }
                                    else
                                    {
                                        labelarr_nae[i].Rows[j].DefaultCellStyle.BackColor = Color.LightPink;
                                    }
                                }
                            }
                        }
                    }
                    // ▶ needs four fields; ☞ ● ♥ ♣ color the row whatever the field count.
                    if (gf.Length >= 4 && aa1 == "▶")
                    {
                        labelarr_nae[i].Rows[j].DefaultCellStyle.BackColor = Color.Lavender;
                    }
                    else if (aa1 == "☞")
                    {
                        labelarr_nae[i].Rows[j].DefaultCellStyle.BackColor = Color.LightBlue;
                    }
                    else if (aa1 == "●")
                    {
                        labelarr_nae[i].Rows[j].DefaultCellStyle.BackColor = Color.Azure;
                    }
                    else if (aa1 == "♥")
                    {
                        labelarr_nae[i].Rows[j].DefaultCellStyle.BackColor = Color.Red;
                    }
                    else if (aa1 == "♣")
                    {
                        labelarr_nae[i].Rows[j].DefaultCellStyle.BackColor = Color.FromArgb(250, 251, 126);
                    }

                    // Both prefixes are four characters. Length above 5 means the prefix and at
                    // least two more characters, so bare short text is left alone.
                    if (ss.Length > 5)
                    {
                        string cc = ss.Substring(0, 4);
                        if (cc == "<완료>" || cc == "<숨김>")
                        {
                            labelarr_nae[i][0, j].Style.ForeColor = Color.Gray;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Repaints row colors with the same rules as set_gridview_size, but without resizing or
        /// deselecting, so it fits refreshes that leave the rows unchanged.
        /// </summary>
        private void set_gridview_color()
        {
            if (anyok)
            {
                return;
            }
            for (int i = 0; i < labelarr_nae.Length; i++)
            {
                // As in sizing, the first hidden grid after index 10 ends the pass.
                if (!labelarr_nae[i].Visible && i > 10)
                {
                    return;
                }
                for (int j = 0; j < labelarr_nae[i].RowCount; j++)
                {
                    string ss = labelarr_nae[i][0, j].Value.ToString();
                    string[] gf = labelarr_nae[i][1, j].Value.ToString().Split('コ');
                    string aa1 = gf[0][0].ToString();
                    if (gf.Length >= 4)
                    {
                        if (aa1 == "◆" || aa1 == "▪" || aa1 == "★" || aa1 == "•")
                        {
                            // Red text marks items whose date part in field 2 equals today_mmdd.
                            if (today_mmdd == gf[2].Substring(2, 4))
                            {
                                labelarr_nae[i][0, j].Style.ForeColor = Color.Red;
                            }
                            if (ss != "")
                            {
                                // The background again follows the first character of the shown
                                // text, so prefixed rows keep the default background.
                                if (ss[0] == '◆')
                                {
                                    labelarr_nae[i].Rows[j].DefaultCellStyle.BackColor = Color.PeachPuff;
                                }
                                else if (ss[0] == '▪')
                                {
                                    labelarr_nae[i].Rows[j].DefaultCellStyle.BackColor = Color.FromArgb(231, 252, 210);
                                }
                                else if (ss[0] == '★')
                                {
                                    if (myschedule_gongmun_own(gf))
                                    {
                                        labelarr_nae[i].Rows[j].DefaultCellStyle.BackColor = Color.MistyRose;
                                    }
                                    else
                                    {
                                        labelarr_nae[i].Rows[j].DefaultCellStyle.BackColor = Color.LightPink;
                                    }
                                }
                            }
                        }
                    }
                    // The ▶, ☞, ●, ♥ and ♣ colors follow the raw entry in column 1, not the shown
                    // text.
                    if (gf.Length >= 4 && aa1 == "▶")
                    {
                        labelarr_nae[i].Rows[j].DefaultCellStyle.BackColor = Color.Lavender;
                    }
                    else if (aa1 == "☞")
                    {
                        labelarr_nae[i].Rows[j].DefaultCellStyle.BackColor = Color.LightBlue;
                    }
                    else if (aa1 == "●")
                    {
                        labelarr_nae[i].Rows[j].DefaultCellStyle.BackColor = Color.Azure;
                    }
                    else if (aa1 == "♥")
                    {
                        labelarr_nae[i].Rows[j].DefaultCellStyle.BackColor = Color.Red;
                    }
                    else if (aa1 == "♣")
                    {
                        labelarr_nae[i].Rows[j].DefaultCellStyle.BackColor = Color.FromArgb(250, 251, 126);
                    }

                    // Grays done and hidden rows once their prefix and at least two more
                    // characters are present.
                    if (ss.Length > 5)
                    {
                        string cc = ss.Substring(0, 4);
                        if (cc == "<완료>" || cc == "<숨김>")
                        {
                            labelarr_nae[i][0, j].Style.ForeColor = Color.Gray;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Decides whether a document-type entry may show, by its marker: joungryu overrides every
        /// flag, and otherwise show_gongmun and a per-marker flag must both be on.
        /// </summary>
        private bool check_view_gongmun(string head, string[] naee)
        {
            bool isview = false;
            // joungryu "1" shows only ◆ items, whatever the show flags are.
            if (joungryu == "1") {
                if (head == "◆") {
                    return true;
                }
                return false;
            } else if (joungryu == "2" || joungryu == "4") {
                return false; 
            } else if (show_gongmun) {
                if (head == "◆") {
                    if (show_gongmunschedule) {
                        return true;
                    }
                } else  if (head == "▪") {
                    if (show_gongjimemo) {
                        return true;
                    }
                } else if (head == "★") {
                    // ★ items split by authorship: the user's own need show_replygongmun_my and
                    // those sent to the user need show_replygongmun.
                    if (myschedule_gongmun_own(naee)) {
                        if (show_replygongmun_my) {//본인이 쓴거
                            return true;
                        }
                    } else {
                        if (show_replygongmun) {//내게 온거
                            return true;
                        }
                    }
                } else if (head == "•" && show_myschedule) {
                    return true;
                }
            }
            // isview is never set, so every case not returned above yields false.
            return isview;
        }
        /// <summary>
        /// Outside mymode every item passes. In mymode an item passes if the user wrote it or if
        /// field 1 names the user or a group that includes them.
        /// </summary>
        private bool myschedule_gongmun(string[] ns) {
            if (!mymode)
            {
                return true;
            }
            // Characters from index 12 of field 2 must equal username_hakban; field 2 shorter than
            // 12 characters makes Substring throw.
            if (ns[2].Substring(12) == username_hakban)
            {
                return true; 
            }
            // Recipients are split on ',' without trimming, so "a, b" gives " b", which does not
            // match "b".
            List<string> person = new List<string>(ns[1].Split(','));
            if (person.Contains("전직원")) {
                return true;
            }
            // "전학년" excludes users whose userhak is "7" or "0"; "전교사" below excludes only "7".
            if ((userhak != "7" && userhak != "0") && person.Contains("전학년"))
            {
                return true;
            }
            if ((userhak != "7") && person.Contains("전교사"))
            {
                return true;
            }
            if (person.Contains(username) || person.Contains(userhakban) || person.Contains(userhakyun))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Outside mymode every item counts as the user's own, which also makes ★ rows MistyRose in
        /// set_gridview_color.
        /// </summary>
        internal bool myschedule_gongmun_own(string[] ns)
        {
            if (!mymode)
            {
                return true;
            }
            if (ns[2].Substring(12) == username_hakban)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Decides whether a ▶ duty entry shows: joungryu "2" shows every ▶, "1" and "4" show none,
        /// and other values match the user against the recipients.
        /// </summary>
        private bool myschedule_bokmu(string[] ns, string head)
        {//복무
            if (joungryu == "2")
            {
                if (head == "▶")
                {
                    return true;
                }
                return false;
            }
            else if (joungryu == "1" || joungryu == "4")
            {
                return false;
            }
            else
            {
                // Field 0 starts with the ▶ marker, so the list is read from character 1; a bare
                // marker or empty field matches no one.
                string recipients = ns[0];
                if (recipients.Length <= 1)
                {
                    return false;
                }
                // Example: "▶A,B" gives ["A","B"]; as in myschedule_gongmun, parts are not
                // trimmed.
                List<string> person = new List<string>(recipients.Substring(1).Split(','));
                if (person.Contains("전직원"))
                {
                    return true;
                }
                if ((userhak != "7" && userhak != "0") && person.Contains("전학년"))
                {
                    return true;
                }
                if ((userhak != "7") && person.Contains("전교사"))
                {
                    return true;
                }
                if (person.Contains(username) || person.Contains(userhakban) || person.Contains(userhakyun))
                {
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Joins column 0 of every row, each followed by separator. Example: rows "a" and "b" with
        /// "レ" give "aレbレ" and then "aレb".
        /// </summary>
        private string get_gridview_all_nae(DataGridView dg, string separator)
        {
            string all_nae = "";
            for (int i = 0; i < dg.Rows.Count; i++)
            {
                all_nae += dg[0, i].Value.ToString() + separator;
            }
            // Trims 'レ' whatever separator was passed, and also strips 'レ' at the start of the
            // first value.
            return all_nae.Trim('レ');
        }
        private string check_validate_webnae(string webnae)
        {
            return "";
        }
        /// <summary>
        /// Marks a failed load in the title, restores the cursor and stops the web thread if it
        /// still runs; any exception from Abort is ignored.
        /// </summary>
        private void set_loading_fail()
        {
            this.Text = "데이터를 불러오지 못했습니다.";
            Cursor.Current = Cursors.Default;
            try
            {
                if (webthread.IsAlive)
                {
                    webthread.Abort();
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Pads one character to two, e.g. "7" gives "07"; empty or longer strings return
        /// unchanged.
        /// </summary>
        private string conv_twonum(string num)
        {
            if (num.Length == 1)
            {
                return "0" + num;
            }
            return num;
        }
        /// <summary>
        /// An empty result makes the Contains checks match everything, so "전체" and every mymode
        /// call turn filtering off.
        /// </summary>
        private string conv_filter(string filter)
        {
            if (filter == "전체" || mymode)
            {
                return "";
            }
            return filter;
        }
        /// <summary>
        /// Fills the filter combos from a ▶ entry: s1 is the kind, s2 the recipient field and s3
        /// the third field, in the order the caller filters them.
        /// </summary>
        private void input_sort_item_bokmu(string s1, string s2, string s3)
        {
            // Kind and s3 items are added only outside mymode; recipients are added in both modes.
            if (!mymode)
            {
                if (s1 != "" && !comboBox_s1.Items.Contains(s1))
                {
                    comboBox_s1.Items.Add(s1);
                }
                if (s3 != "" && !comboBox_s3.Items.Contains(s3))
                {
                    comboBox_s3.Items.Add(s3);
                }
            }
            if (s2 == "")
            {
                return;
            }
            // Only a ▶-marked recipient field is split into names, which are trimmed and added
            // once each to comboBox_s2.
            if (s2[0].ToString() != "▶")
            {
                return;
            }
            string[] persons = s2.Substring(1).Split(',');
            foreach (string p in persons)
            {
                string item = p.Trim();
                if (item != "" && !comboBox_s2.Items.Contains(item))
                {
                    comboBox_s2.Items.Add(item);
                }
            }
        }
        /// <summary>
        /// Fills the filter combos from a document entry, where s3 is the marked title and s2 the
        /// recipient list.
        /// </summary>
        private void input_sort_item_gongmun(string s2, string s3)
        {
            if (mymode)
            {
                if (s3 != "")
                {
                    // In mymode the first character is dropped whatever it is, and recipients are
                    // not added.
                    string title = s3.Substring(1);
                    if (title != "" && !comboBox_s3.Items.Contains(title))
                    {
                        comboBox_s3.Items.Add(title);
                    }
                }
                return;
            }
            if (s3 != "")
            {
                // Outside mymode only ◆ titles are added; the marker is removed, so "◆회의" gives
                // "회의", and "◆회의".Contains("회의") still matches in the filter.
                if (s3[0].ToString() == "◆")
                {
                    string title = s3.Substring(1);
                    if (title != "" && !comboBox_s3.Items.Contains(title))
                    {
                        comboBox_s3.Items.Add(title);
                    }
                }
            }
            if (s2 == "")
            {
                return;
            }
            // Names are trimmed before being added, and duplicates are skipped.
            string[] persons = s2.Split(',');
            foreach (string p in persons)
            {
                string item = p.Trim();
                if (item != "" && !comboBox_s2.Items.Contains(item))
                {
                    comboBox_s2.Items.Add(item);
                }
            }
        }
        /// <summary>
        /// Creates a web helper, loads the notice with it and disposes it; the overload below does
        /// the work.
        /// </summary>
        private string load_gongji()
        {
            dravalio.web_hamsu.Form1 webham = new dravalio.web_hamsu.Form1(1);
            string nae = load_gongji(webham);
            webham.Dispose();
            return nae;
        }
        /// <summary>
        /// Returns the text if the file exists and passes isokreceive, "ロ" if it exists but fails,
        /// and "" if there is no file.
        /// </summary>
        private string load_gongji(dravalio.web_hamsu.Form1 webham)
        {
            if (webham.file_exist(g_server + monthnow + g))
            {
                string nae = webham.get_web_textfile_loadingform(g_server + monthnow + g, Encoding.UTF8);
                if (isokreceive(nae))
                {
                    return nae;
                }
                return "ロ";
            }
            return "";
        }
        public string load_weekt_nae(string weekt)
        {
            dravalio.web_hamsu.Form1 webham = new dravalio.web_hamsu.Form1(1);
            string nae = load_weekt_nae(weekt, webham);
            webham.Dispose();
            return nae;
        }
        /// <summary>
        /// "ロ" from the reader passes through as is; other text is cleaned by check_fix_weeknae
        /// only if it passes isokreceive, else "ロ".
        /// </summary>
        public string load_weekt_nae(string weekt, dravalio.web_hamsu.Form1 webham)
        {
            string nae = webham.read_web_textfile1_nae_noform(g_server + weekt + g);
            if (nae == "ロ")
            {
                return nae;
            }
            if (isokreceive(nae))
            {
                return check_fix_weeknae(nae);
            }
            return "ロ";
        }
        /// <summary>
        /// Same wrapper pattern as load_gongji, but it reads two week files at once.
        /// </summary>
        private string load_weekt_nae2(string weekt, string weekt2)
        {
            dravalio.web_hamsu.Form1 webham = new dravalio.web_hamsu.Form1(1);
            string nae = load_weekt_nae2(weekt, weekt2, webham);
            webham.Dispose();
            return nae;
        }
        private string load_weekt_nae2(string weekt, string weekt2, dravalio.web_hamsu.Form1 webham)
        {
            string nae = webham.read_web_textfile22_nae(g_server + weekt + g, g_server + weekt2 + g);
            // The reader's result must join the two files with '$'; without one the call reports
            // failure as "ロ".
            if (nae == "ロ" || !nae.Contains("$"))
            {
                return "ロ";
            }
            // Only the first two parts are kept: "A$B$C" gives fix(A) + "$" + fix(B), so any '$'
            // inside a file's text cuts off the rest.
            string[] parts = nae.Split('$');
            string first = check_fix_weeknae(parts[0]);
            string second = check_fix_weeknae(parts[1]);
            return first + "$" + second;
        }
        /// <summary>
        /// Creates a web helper, passes it along with weekt and morefile, and disposes it after the
        /// call returns.
        /// </summary>
        private string load_weekt_nae_morefilenae(string weekt, string morefile)
        {
            dravalio.web_hamsu.Form1 webham = new dravalio.web_hamsu.Form1(1);
            string nae = load_weekt_nae_morefilenae(weekt, webham, morefile);
            webham.Dispose();
            return nae;
        }
    }
}
