/*
 * Loads the form's settings and builds the monthly calendar grid from the local Access tables,
 * then fetches the online texts for that month on a background thread. Form1_Load reads the login
 * values and options. It rebuilds the week-numbered sm_mdm table, picks today's month in comboBox1
 * and calls set_label_tag. set_label_tag fills the shared month_*, week_* and weektarr lists and
 * the labelarr_mmdd/labelarr_nae cells, one slot per shown day. loadweb_setlabel then downloads
 * one file for the month and one per week in weektarr, plus the personal schedule once per
 * session. It hands the result back to the UI thread through Invoke.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Collections.Generic;
using inicls;

namespace dravalio.schoolmaster.month_gongmun
{
    public partial class Form1 : Form
    {
        #region Form-Control
        private void Form1_Load(object sender, EventArgs e)
        {           
            // 이미지설정
            set_buttonimage();
            set_toolstriplabels_arr();           
            // All user values come from the usd.ini login section, which is read relative to the
            // working directory. The combined forms, such as "name_1" + ban or "1-" + ban, are
            // built here once and reused.
            username = IniControl.getIni(".\\usd.ini", "login", "aname");
            userhak = IniControl.getIni(".\\usd.ini", "login", "ayear");
            userhakyun = userhak + "학년";
            userban = IniControl.getIni(".\\usd.ini", "login", "aban");
            username_hakban = username + "_" + userhak + userban;
            userhakban = userhak + "-" + userban;
            // 환경설정 로드
            load_regi();
            // 개인캘린더 서버url추가
            g_server_my = g_server_my + userhak + "/s_" + userban;
            // When anyok is set, loading stops here, after only the settings. The table copy, the
            // month selection and set_label_tag are skipped, but stok is still set to true.
            if (anyok)
            {
                stok = true;
                return;
            }
            make_readnae_php();
            copy_sm_mdm_db();
            // 오늘날짜 설정
            DateTime d = DateTime.Today;
            // The combo box lists the school year from March, so calendar month 3 maps to index 0
            // and month 2 maps to index 11. For example, May gives index 2 and January gives index
            // 10.
            today_mm = d.Month.ToString();
            if (today_mm == "3")
            {
                comboBox1.SelectedIndex = 0;
            }
            else if (today_mm == "4")
            {
                comboBox1.SelectedIndex = 1;
            }
            else if (today_mm == "5")
            {
                comboBox1.SelectedIndex = 2;
            }
            else if (today_mm == "6")
            {
                comboBox1.SelectedIndex = 3;
            }
            else if (today_mm == "7")
            {
                comboBox1.SelectedIndex = 4;
            }
            else if (today_mm == "8")
            {
                comboBox1.SelectedIndex = 5;
            }
            else if (today_mm == "9")
            {
                comboBox1.SelectedIndex = 6;
            }
            else if (today_mm == "10")
            {
                comboBox1.SelectedIndex = 7;
            }
            else if (today_mm == "11")
            {
                comboBox1.SelectedIndex = 8;
            }
            else if (today_mm == "12")
            {
                comboBox1.SelectedIndex = 9;
            }
            else if (today_mm == "1")
            {
                comboBox1.SelectedIndex = 10;
            }
            else if (today_mm == "2")
            {
                comboBox1.SelectedIndex = 11;
            }

            // monthnow holds the combo text, such as "5월". It is used later as the file name of
            // the month's online text.
            monthnow = comboBox1.Text;
            // 공문 현황 옵션
            load_my_view_option(true);
            // stok을 true로 바꿔줌
            stok = true;
            set_mousewheel_event();
            // 라벨 작업 준비
            label1.Focus();
            // The "월" suffix is stripped, so "5월" becomes "5", which is the month part used by
            // set_label_tag to match amd values like "5.14".
            set_label_tag(comboBox1.Text.Replace("월", ""));
        }

        /// <summary>
        /// Rebuilds sm_mdm as a fresh copy of sm_md, then numbers weeks into atweek. Each Sunday
        /// (ay '일') starts a new week, which its days up to the next Sunday take. Numbering starts
        /// at 1 when mdno 1 is itself a Sunday, otherwise at 2, so the partial first week keeps
        /// number 1.
        /// </summary>
        private void copy_sm_mdm_db()
        {
            OleDbConnection conn = new OleDbConnection(ConStr);
            conn.Open();
            // 테이블 검사
            bool y = false;
            DataTable tbls = conn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });
            for (int i = 0; i < tbls.Rows.Count; i++)
            {
                // Column 2 of the OleDb Tables schema is TABLE_NAME.
                string tblname = tbls.Rows[i].ItemArray[2].ToString();
                if (tblname == "sm_mdm")
                {
                    y = true;
                }
            }
            // sm_mdm_db 이전 테이블 있으면 삭제
            try
            {
                // Any error from dropping the old copy is swallowed. The SELECT INTO below needs
                // sm_mdm to be absent.
                if (y)
                {
                    string sqld = "drop table sm_mdm";
                    OleDbCommand comml = new OleDbCommand(sqld, conn);
                    comml.ExecuteNonQuery();
                }
            }
            catch
            {
            }
            // sm_mdm 테이블 카피
            string sql1 = "select * into sm_mdm from sm_md";
            OleDbCommand comm1 = new OleDbCommand(sql1, conn);
            comm1.ExecuteNonQuery();
            // 기본 날짜 구하기
            string sql = "Select mdno From sm_md Where ay = '일' order by mdno";
            OleDbCommand comm = new OleDbCommand(sql, conn);
            OleDbDataReader reader = comm.ExecuteReader();
            // Only the first Sunday is read here, to choose the starting week number.
            reader.Read();
            string first = reader[0].ToString();
            reader.Close();
            int t = 2;
            if (first == "1")
            {
                t = 1;
            }

            sql = "Select mdno From sm_md Where ay = '일' order by mdno";
            comm = new OleDbCommand(sql, conn);
            reader = comm.ExecuteReader();
            while (reader.Read())
            {
                // Each update rewrites every row from this Sunday to the end, and the next Sunday
                // overwrites its own tail. For example, with Sundays at mdno 3 and 10 and t
                // starting at 2, rows 3–9 end as week 2 and rows 10 onward as week 3. This only
                // works because the Sundays are read in mdno order.
                string nboorder = "update sm_mdm set atweek = " + t + " where mdno >= " + reader[0].ToString();
                OleDbCommand comm2 = new OleDbCommand(nboorder, conn);
                comm2.ExecuteNonQuery();
                t++;
            }
            reader.Close();

            conn.Close();
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Settings and options are written before the view state is set and before the
            // personal schedule is uploaded.
            save_regi();
            save_ini();
            save_myschedule_option_ini();
            set_myview_by_statelabel(true);
            upload_myschedule_all();
        }
        #endregion

        #region Process
        private void set_label_tag(string mm)
        {
            // 액션 스레드 빠져나가기
            try
            {
                // A load still running for the previous month is aborted so that it cannot write
                // into the lists cleared below. Any exception, such as when no thread has started
                // yet, is ignored.
                if (webthread.IsAlive)
                {
                    webthread.Abort();
                }
            }
            catch
            {
            }
            // The window title tells the user which mode is loading. It becomes a failure title
            // below if the login check fails.
            if (mymode)
            {
                this.Text = "일정 관리 <데이터 로딩중......>";
            }
            else if (headd == "◆")
            {
                this.Text = "공문 보고 일정 <데이터 로딩중......>";
            }
            else if (headd == "▶")
            {
                this.Text = "복무 현황 <데이터 로딩중......>";
            }
            else if (headd == "●")
            {
                this.Text = "행사 현황 <데이터 로딩중......>";
            }
            g_siilsu_get.Form1 db = new g_siilsu_get.Form1(1);
            // 주간날짜 테그 초기화
            weektarr.Clear();
            week_yuil.Clear();
            // 월간 날짜/공사/결재 리스트
            month_nae.Clear();
            month_naep.Clear();
            month_dd.Clear();
            month_ilsu.Clear();
            month_yuil.Clear();
            // 주간 결재 리스트
            week_nae.Clear();
            // 휴가 리스트
            month_hangsa_nae.Clear();
            label_gongji.Text = "";
            // 수행 현황
            suhang_month.Clear();
            // 날짜 라벨
            label_gongji.BorderStyle = BorderStyle.None;
            firstyuil = "";
            firstidx = -1;
            // Every grid cell is hidden and blanked. Its Tag is reset to its own index, so cells
            // that no day reaches keep a plain number as their tag.
            for (int i = 0; i < labelarr_mmdd.Length; i++)
            {
                labelarr_mmdd[i].Visible = false;
                labelarr_nae[i].Visible = false;
                labelarr_nae[i].BackColor = Color.White;
                labelarr_nae[i].BackgroundColor = Color.White;
                labelarr_nae[i].DefaultCellStyle.BackColor = Color.White;               
                labelarr_mmdd[i].Text = "";
                // 내용 리셋
                labelarr_nae[i].Rows.Clear();
                labelarr_nae[i].Tag = i.ToString();
                labelarr_mmdd[i].Tag = i.ToString();
                labelarr_mmdd[i].Image = null;
            }

            DateTime d = DateTime.Today;
            today_mm = d.Month.ToString();
            today_dd = d.Day;
            today_mmdd = conv_two_mmdd(today_mm, today_dd.ToString());
            firstyuil = "";
            int dd2 = 0;
            OleDbConnection conn = new OleDbConnection(ConStr);
            conn.Open();
            OleDbConnection connh = null;
            if (show_suhang)
            {
                connh = new OleDbConnection(ConStrs);
                connh.Open();
            }
            
            // 12월31일은 1월2월일정표에서 제외
            if (mdno1231 == "")
            {
                string sql1231 = "Select mdno From sm_mdm Where amd = '12.31'";
                OleDbCommand command1231 = new OleDbCommand(sql1231, conn);
                OleDbDataReader reader1231 = command1231.ExecuteReader();
                while (reader1231.Read())
                {
                    mdno1231 = reader1231[0].ToString();
                }
                reader1231.Close();
            }
            label_year.Text = yundo;

            // 3월1일 요일 검색
            if (yuilidx_3m == -1)
            {
                string sql4 = "Select ay From sm_mdm Where mdno = 1";
                OleDbCommand command3m = new OleDbCommand(sql4, conn);
                OleDbDataReader reader3m = command3m.ExecuteReader();
                while (reader3m.Read())
                {
                    yuilidx_3m = get_firstidx_fromyuil(reader3m[0].ToString());
                }
                reader3m.Close();
            }

            // 월간 날짜 검색
            string sql = "Select amd, ay, atweek, bcolor From sm_mdm Where amd like ? order by mdno";
            if (mm == "1" || mm == "2")
            {
                // The LIKE pattern alone is ambiguous for January and February. "%1.%" also
                // matches "11.x", and "%2.%" also matches "12.x". Limiting to mdno after 12.31
                // leaves only the days of the new calendar year.
                sql = "Select amd, ay, atweek, bcolor From sm_mdm Where mdno > " + mdno1231 + " and amd like ? order by mdno";
                label_year.Text = yundo2;
            }
            OleDbCommand command = new OleDbCommand(sql, conn);
            // The pattern is the month plus a dot, for example "%4.%" for April, so it matches the
            // month part of amd values like "4.15".
            command.Parameters.AddWithValue("@amd", "%" + mm + ".%");
            OleDbDataReader reader = command.ExecuteReader();
            // The first pass only collects the distinct week numbers of the month's days, in day
            // order, into weektarr.
            while (reader.Read())
            {
                string tarrwk = reader[2].ToString();
                if (!weektarr.Contains(tarrwk))
                {
                    weektarr.Add(tarrwk);
                }
            }
            reader.Close();
            // 주간 날짜 검색
            string sqlweek = "";
            for (int i = 0; i < weektarr.Count; i++)
            {
                sqlweek = sqlweek + "'" + weektarr[i] + "', ";
            }            
            // The week numbers become a quoted IN list, for example weeks 5, 6 and 7 give "'5',
            // '6', '7'" once the trailing comma is trimmed.
            sqlweek = sqlweek.TrimEnd().TrimEnd(',');
            // This second query returns every day of those weeks, including days of the
            // neighbouring months, so the grid shows whole weeks.
            sql = "Select amd, ay, atweek, bcolor, mdno From sm_mdm Where atweek in (" + sqlweek + ") order by mdno";
            command = new OleDbCommand(sql, conn);
            reader = command.ExecuteReader();
            while (reader.Read())
            {
                string weekstr = "";
                string week_suno = "";
                string amd = reader[0].ToString();
                // The leading slots before the first day of the selected month that no row has
                // filled (March, whose first week has no rows before it) are padded with "ロ"
                // placeholders. This keeps the month_* lists aligned with the label grid index
                // dd2.
                if (firstyuil == "")
                {
                    if (amd.Split('.')[0] == thismonth)
                    {
                        firstyuil = reader[1].ToString();
                        firstidx = get_firstidx_fromyuil(firstyuil);
                        // When the month's first day is reached, dd2 jumps to its weekday index,
                        // so that day lands in its weekday column. Earlier rows from the previous
                        // month have already taken the slots before it.
                        dd2 = firstidx;
                        for (int k = month_dd.Count; k < firstidx; k++)
                        {
                            month_nae.Add("ロ");
                            month_naep.Add("ロ");
                            month_dd.Add("ロ");
                            month_ilsu.Add("ロ");
                            month_yuil.Add("ロ");
                            // month_hangsa_nae gets padding only for March. Other months fill
                            // these slots with the previous month's days.
                            if (thismonth == "3")
                            {
                                month_hangsa_nae.Add("ロ");
                            }
                        }
                    }
                }
                int yuilidx = get_firstidx_fromyuil(reader[1].ToString());
                labelarr_mmdd[dd2].Visible = true;
                labelarr_mmdd[dd2].Text = " " + amd.Split('.')[1];
                labelarr_nae[dd2].Visible = true;
                // 위치
                DataGridView nae = labelarr_nae[dd2];
                Label mmdd = labelarr_mmdd[dd2];
                // 테그
                string tagg = dd2 + "_" + reader[2].ToString() + "_" + yuilidx + "_" + amd + "_" + reader[4].ToString();
                mmdd.Tag = tagg;
                nae.Tag = tagg;
                month_nae.Add("");
                month_naep.Add("");
                month_dd.Add(amd.Split('.')[1]);
                month_ilsu.Add(reader[3].ToString());
                month_yuil.Add(reader[1].ToString());
                // week_yuil holds the converted week number followed by the weekday index. It is
                // added only for real days, never for padding.
                week_yuil.Add(conv_twonum(reader[2].ToString()) + yuilidx);
                // 공휴일 확인
                string bcolor = reader[3].ToString();
                // The date label colour comes from bcolor. Codes 31, 0, 2, 3 and 7 turn it orange.
                // Codes 8–13 and 30 turn it dark grey. Every other code, 4 and 6 included, gives
                // gainsboro.
                if (bcolor == "31" || bcolor == "0" || bcolor == "2")
                {
                    labelarr_mmdd[dd2].BackColor = Color.Orange;
                }
                else if (bcolor == "3" || bcolor == "7")
                {
                    labelarr_mmdd[dd2].BackColor = Color.Orange;
                }
                else if (bcolor == "4")
                {
                    labelarr_mmdd[dd2].BackColor = Color.Gainsboro;
                }
                else if (bcolor == "6")
                {
                    labelarr_mmdd[dd2].BackColor = Color.Gainsboro;
                }
                else if (bcolor == "12" || bcolor == "13" || bcolor == "30" || bcolor == "8" || bcolor == "9" || bcolor == "10" || bcolor == "11")
                {
                    labelarr_mmdd[dd2].BackColor = Color.DarkGray;
                }
                else
                {
                    labelarr_mmdd[dd2].BackColor = Color.Gainsboro;
                }
                // 해당월 아닌것 어둡게
                if (amd.Split('.')[0] != mm)
                {
                    labelarr_nae[dd2].BackColor = Color.Silver;
                    labelarr_nae[dd2].BackgroundColor = Color.Silver;
                    labelarr_nae[dd2].DefaultCellStyle.BackColor = Color.Silver;
                }
                // 휴가 검색
                string nay = "";
                string daynae = "";
                List<string> tarrs = new List<string>();
                // huha '7' entries are left out unless show_toyohuupil is set.
                string sql3 = "Select nayoung, huyear, huha From huhangsa Where shmd = ? and huha <> '7' order by huno, huchasi, huyear";
                if (show_toyohuupil)
                {
                    sql3 = "Select nayoung, huyear, huha From huhangsa Where shmd = ? order by huno, huchasi, huyear";
                }
                OleDbCommand comm3 = new OleDbCommand(sql3, conn);
                comm3.Parameters.AddWithValue("@shmd", amd);
                OleDbDataReader reader3 = comm3.ExecuteReader();               
                while (reader3.Read())
                {
                    string huha = reader3[2].ToString();
                    // huha 0, 3, 50 and 31 are always listed with ♥. Other entries are listed with
                    // ☞ only when show_hangsa_g is on.
                    if (huha == "0" || huha == "3" || huha == "50" || huha == "31")
                    {
                        // Fields are joined with 'ロ' as head, name, "3.2", grades and huha, so the
                        // split below finds the name at [1] and the grades at [3].
                        tarrs.Add("♥ロ" + reader3[0].ToString() + "ロ3.2ロ" + reader3[1].ToString() + "ロ" + huha);
                    }
                    else if (show_hangsa_g)
                    {
                        tarrs.Add("☞ロ" + reader3[0].ToString() + "ロ3.2ロ" + reader3[1].ToString() + "ロ" + huha);
                    }
                }
                reader3.Close();
                db.day_hangsa_nae_samedayhap = tarrs;
                foreach (string t in tarrs)
                {
                    string[] tarr = t.Split('ロ');
                    string head = tarr[0];
                    if (tarr[1] != "")
                    {
                        // 전학년 휴일 이름
                        if (tarr[3] != "1,2,3,4,5,6")
                        {
                            daynae = head + tarr[1] + "(" + tarr[3] + "학년)";
                        }
                        else
                        {
                            daynae = head + tarr[1];
                        }
                        nay = nay + daynae + "レ";
                        weekstr = weekstr + daynae + "レ";
                    }
                }
                if (show_suhang)
                {
                    // The list of subject tables is read once and cached while it stays non-empty.
                    // Names containing "TMPCLP" and the table "ex" are excluded.
                    if (suhang_subj.Count == 0)
                    {
                        DataTable tbl = connh.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });
                        for (int i = 0; i < tbl.Rows.Count; i++)
                        {
                            string tblname = tbl.Rows[i].ItemArray[2].ToString();
                            if (!tblname.Contains("TMPCLP") && tblname != "ex")
                            {
                                suhang_subj.Add(tblname);
                            }
                        }
                    }
                    foreach (string isubj in suhang_subj)
                    {
                        // The table name is concatenated into the SQL because an OleDb parameter
                        // can only carry a value, not a table name.
                        sql3 = "Select sdan,summa From " + isubj + " Where amd = ? order by sgno";
                        comm3 = new OleDbCommand(sql3, connh);
                        comm3.Parameters.AddWithValue("@amd", amd);
                        reader3 = comm3.ExecuteReader();
                        while (reader3.Read())
                        {
                            // Each matching row adds "♣sdan(summa)", with entries separated by
                            // 'レ'.
                            week_suno = week_suno + "♣" + reader3[0].ToString() + "(" + reader3[1].ToString() + ")レ";
                        }
                        reader3.Close();
                    }
                }
                // One entry per shown day is added to each list, with the trailing separator
                // removed. This keeps them indexed with the day slots that follow the padding.
                month_hangsa_nae.Add(weekstr.TrimEnd('レ'));
                suhang_month.Add(week_suno.TrimEnd('レ'));
                dd2 = dd2 + 1;
            }
            reader.Close();
            conn.Close();
            if (show_suhang)
            {
                connh.Close();
            }
            label_gongji.BorderStyle = BorderStyle.FixedSingle;
            // 오늘날짜 그림표시
            if (thismonth == today_mm)
            {
                // The slot of today is the day number plus the first day's weekday index, minus
                // one. For example, the 10th in a month starting at index 3 is slot 12.
                int todayidx = today_dd + firstidx - 1;
                labelarr_mmdd[todayidx].Image = dravalio.schoolmaster.month_gongmun.Properties.Resources.today5;
            }
            smhamsu.Class1 hs2 = new smhamsu.Class1();
            // The online load starts only when the login check passes. Otherwise, the title shows
            // the failure and the local grid stays as it is.
            if (hs2.loginuserok())
            {
                start_web_load_thread();
            }
            else
            {
                if (mymode)
                {
                    this.Text = "일정 관리 <데이터 로딩 실패>";
                }
                else if (headd == "◆")
                {
                    this.Text = "공문 보고 일정 <데이터 로딩 실패>";
                }
                else if (headd == "▶")
                {
                    this.Text = "복무 현황 <데이터 로딩 실패>";
                }
                else if (headd == "●")
                {
                    this.Text = "행사 현황 <데이터 로딩 실패>";
                }
            }          
        }
        private void start_web_load_thread()
        {           
            // 액션 스레드 빠져나가기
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
            // A new background thread is created on every call. Being a background thread, it does
            // not keep the process alive when the form closes.
            webthread = new Thread(loadweb_setlabel);
            webthread.IsBackground = true;
            webthread.Start();
        }
        private void loadweb_setlabel()
        {            
            web_hamsu.Form1 w = new web_hamsu.Form1(1);
            List<string> tarrnae = new List<string>();
            string nae = "ロ";
            // tsize counts the files to fetch: one per week plus the month file. It counts one
            // more when the personal schedule has not been loaded yet. Only 5 to 8 files are
            // handled; any other count skips both the download and the failure check.
            int tsize = weektarr.Count + 1;
            if (mymode && !myschedule_loaded)
            {
                tsize = tsize + 1;
            }
            string weeknaes = "";            
            if (tsize == 5)
            {
                if (mymode && !myschedule_loaded)
                {
                    // With the personal schedule pending, its URL fills the last argument. The
                    // weeks then cover only weektarr[0..2], which matches a count of three weeks
                    // for tsize 5.
                    weeknaes = w.read_web_textfile5_nae_noform(g_server + monthnow + g, g_server + weektarr[0] + g, g_server + weektarr[1] + g, g_server + weektarr[2] + g, g_server_my);
                }
                else
                {
                    weeknaes = w.read_web_textfile5_nae_noform(g_server + monthnow + g, g_server + weektarr[0] + g, g_server + weektarr[1] + g, g_server + weektarr[2] + g, g_server + weektarr[3] + g);
                }
                // A reply of "ロ", or one without a '$' separator, is treated as a failed download
                // and ends the thread.
                if (weeknaes == "ロ" || !weeknaes.Contains("$"))
                {
                    set_loading_fail();
                    return;
                }
            }
            else if (tsize == 6)
            {
                if (mymode && !myschedule_loaded)
                {
                    weeknaes = w.read_web_textfile6_nae_noform(g_server + monthnow + g, g_server + weektarr[0] + g, g_server + weektarr[1] + g, g_server + weektarr[2] + g, g_server + weektarr[3] + g, g_server_my);
                }
                else
                {
                    weeknaes = w.read_web_textfile6_nae_noform(g_server + monthnow + g, g_server + weektarr[0] + g, g_server + weektarr[1] + g, g_server + weektarr[2] + g, g_server + weektarr[3] + g, g_server + weektarr[4] + g);
                }
                if (weeknaes == "ロ" || !weeknaes.Contains("$"))
                {
                    set_loading_fail();
                    return;
                }
            }
            else if (tsize == 7)
            {
                if (mymode && !myschedule_loaded)
                {
                    weeknaes = w.read_web_textfile7_nae_noform(g_server + monthnow + g, g_server + weektarr[0] + g, g_server + weektarr[1] + g, g_server + weektarr[2] + g, g_server + weektarr[3] + g, g_server + weektarr[4] + g, g_server_my);
                }
                else
                {
                    weeknaes = w.read_web_textfile7_nae_noform(g_server + monthnow + g, g_server + weektarr[0] + g, g_server + weektarr[1] + g, g_server + weektarr[2] + g, g_server + weektarr[3] + g, g_server + weektarr[4] + g, g_server + weektarr[5] + g);
                }
                if (weeknaes == "ロ" || !weeknaes.Contains("$"))
                {
                    set_loading_fail();
                    return;
                }
            }
            else if (tsize == 8)
            {
                if (mymode && !myschedule_loaded)
                {
                    weeknaes = w.read_web_textfile8_nae_noform(g_server + monthnow + g, g_server + weektarr[0] + g, g_server + weektarr[1] + g, g_server + weektarr[2] + g, g_server + weektarr[3] + g, g_server + weektarr[4] + g, g_server + weektarr[5] + g, g_server_my);
                }
                else
                {
                    weeknaes = w.read_web_textfile8_nae_noform(g_server + monthnow + g, g_server + weektarr[0] + g, g_server + weektarr[1] + g, g_server + weektarr[2] + g, g_server + weektarr[3] + g, g_server + weektarr[4] + g, g_server + weektarr[5] + g, g_server + weektarr[6] + g);
                }
                if (weeknaes == "ロ" || !weeknaes.Contains("$"))
                {
                    set_loading_fail();
                    return;
                }
            }
            // The reply splits on '$' into the month text first, then one text per week, then the
            // personal schedule when it was requested. An "&" month text means it is empty.
            string[] tarrw = weeknaes.Split('$');
            nae = tarrw[0];
            if (nae == "&")
            {
                nae = "";
            }
            if (tarrw.Length > 1)
            {
                int newn = tarrw.Length;
                if (mymode && !myschedule_loaded)
                {
                    // The last piece is the personal schedule, not a week, so it is left out of
                    // the week list.
                    newn = newn - 1;
                }
                for (int i = 1; i < newn; i++)
                {
                    // 행사 형식 바꿔주기
                    tarrnae.Add(check_fix_weeknae(tarrw[i]));
                }
            }
            w.Dispose();

            if (mymode && !myschedule_loaded)
            {
                // The personal part splits on 'ム' into the daily entries, separated by 'ヲ', the
                // finished list and its follow-up list, both separated by 'レ'.
                string[] myscharr = tarrw[tarrw.Length - 1].Split('ム');
                string[] tmyscharr = myscharr[0].Split('ヲ');
                if (tmyscharr.Length > 1)
                {
                    foreach (string s in tmyscharr)
                    {
                        myschedule.Add(s);
                    }
                }
                else
                {
                    // When there is no 'ヲ' in the daily part, 367 empty entries are added instead.
                    for (int i = 0; i < 367; i++)
                    {
                        myschedule.Add("");
                    }
                }

                // 완료공문
                if (myscharr.Length >= 2)
                {
                    string[] donegongmun = myscharr[1].Split('レ');
                    foreach (string s in donegongmun)
                    {
                        my_donegongmun.Add(s);
                    }
                }
                // 완료공문 후속확인
                if (myscharr.Length >= 3)
                {
                    string[] donegongmun_ok = myscharr[2].Split('レ');
                    foreach (string s in donegongmun_ok)
                    {
                        my_donegongmun_ok.Add(s);
                    }
                }
                // Once this flag is set, later month changes fetch one file fewer and skip this
                // block.
                myschedule_loaded = true;
            }
            // 쓰레드 작업
            event_webthread conret = new event_webthread(do_working_threadwork);
            // The grid controls belong to the UI thread, so the results go through Invoke. Invoke
            // blocks this thread until do_working_threadwork has finished.
            this.Invoke(conret, new object[] { tarrnae, nae, myschedule });
        }          
        #endregion        
    }
}
