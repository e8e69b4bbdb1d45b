/*
 * Edits the entries of one calendar day or of the notice list, both kept as delimited text files
 * on a web server, and writes the changes back. show_edit_click_date loads the clicked day's text
 * and opens pop_bokmu_list in edit mode. It then passes the dialog's added and removed entries to
 * in_dell_nae, which merges them into the day or notice list and uploads the result; with a period
 * set, in_dell_nae_gigan instead adds one entry to many days across several week files, chosen
 * through the local sm_mdm table. A week file is seven day strings joined by 'ヲ', a day is entries
 * joined by 'レ', fields inside an entry are split by 'コ', and "ロ" is the failure marker the
 * loaders return. set_gongmun_edit and set_bokmu_41 fold an incoming entry into a matching entry
 * already in the day, and set_bokmu_41_dell shrinks one; webup_file_morefile separately merges and
 * uploads the attached files an edit touched.
 */
using System.Collections.Generic;
using System.Data.OleDb;
using System.Windows.Forms;

namespace dravalio.schoolmaster.month_gongmun
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Reads click_label.Tag to choose between the notice list (tag "공지사항") and one day slot of
        /// the week click_weekt. For a day, the tag is split on '_': part 2 goes to
        /// get_yuil_from_idx, and part 3 is the day label whose text before '.' becomes
        /// click_month. Only the slot click_yuilidx is handed to the dialog as Nownae. Every
        /// failure path shows a popup and disposes f before returning, so no helper outlives this
        /// method.
        /// </summary>
        private void show_edit_click_date()
        {

            // Checked before any web call, so without a connection nothing is loaded and no dialog
            // opens.
            if(!dravalio.schoolmaster.smhamsu.Class1.IsConnectedToInternet())
            {
                show_popup_message("컴퓨터가 인터넷에 연결되지 않았습니다. 인터넷 연결을 확인하신 후에 다시 시도해 보세요."
                    , kjuclass.Form1.image_selection.pasing);
                return;
            }
            else
            {
                web_hamsu.Form1 f = new web_hamsu.Form1(1);
              

                string inm = "";
                string lbt = click_label.Tag.ToString();
                string yuil = "";
                string nn = "";
                int yidx = click_yuilidx;
                if (lbt == "공지사항")
                {
                    // In notice mode the whole notice text is edited, and the dialog is titled
                    // with comboBox1's text, which is also the notice file name used when saving.
                    nn = load_gongji(f);
                    if (nn == "ロ")
                    {
                        show_popup_message("웹서버 접속에 실패했습니다.\r\n인터넷 연결을 확인하신 후에 다시 시도해 보세요"
                                   , kjuclass.Form1.image_selection.massit);
                        f.Dispose();
                        return;
                    }
                    inm = comboBox1.Text;
                }
                else
                {

                    // The week file must split into exactly seven day parts; any other count is
                    // reported the same way as a connection failure, because indexing by yidx
                    // would otherwise be unsafe.
                    nn = load_weekt_nae(click_weekt, f);
                    if (nn == "ロ")
                    {
                        show_popup_message("웹서버 접속에 실패했습니다.\r\n인터넷 연결을 확인하신 후에 다시 시도해 보세요"
                                    , kjuclass.Form1.image_selection.massit);
                        f.Dispose();
                        return;
                    }
                    string[] ar = nn.Split('ヲ');
                    if(ar.Length!=7)
                    {
                        show_popup_message("웹서버 접속에 실패했습니다.\r\n인터넷 연결을 확인하신 후에 다시 시도해 보세요"
                                    , kjuclass.Form1.image_selection.massit);
                        f.Dispose();
                        return;
                    }


                    // are[3] is the day label shown in the dialog, and the text before its first
                    // '.' is kept in click_month for later use.
                    string[] are = lbt.Split('_');
                    nn = ar[yidx];
                    inm = are[3];
                    click_month = inm.Split('.')[0];
                    yuil = get_yuil_from_idx(are[2]);
                }
                // f is released before the modal dialog opens; the writes that follow create their
                // own helpers.
                f.Dispose();
                pop_bokmu_list pop = new pop_bokmu_list(inm);
                pop.Yuil = yuil;
                pop.Editmode = true;
                pop.Nownae = nn;
                pop.Headd = headd;
                pop.G_server = g_server;
                // Cancel leaves the server untouched. On OK, attachment files are synced before
                // the entry list, and only for day entries.
                if (pop.ShowDialog() == DialogResult.OK)
                {

                    if (lbt != "공지사항")
                    {

                        webup_file_morefile(inm, pop.More_naelist, pop.Dell_web_filelist, pop.Upload_web_filelist);

                    }

                    // refresh_all runs only when in_dell_nae reports true; the notice branch never
                    // reports true and calls refresh() itself.
                    if (in_dell_nae(pop.Innae, pop.Outnae, lbt))
                    {
                        refresh_all();
                    }
                }

            }

        }
        /// <summary>
        /// Returns one day's entry string from a week text, or "ロ" when the week text is the
        /// failure marker or does not have exactly seven 'ヲ' parts. yuilidxx must be 0 to 6; it is
        /// not checked.
        /// </summary>
        private string get_dd_nae(string nownae, int yuilidxx)
        {
            if(nownae=="ロ")
            {
                return "ロ";
            }
            string[] ar = nownae.Split('ヲ');
            if(ar.Length!=7)
            {
                return "ロ";
            }
            return ar[yuilidxx];
        }

        /// <summary>
        /// Applies the dialog's additions (in_nae) and removals (out_nae) to either the notice list
        /// or the clicked day, then uploads the whole file. It returns true only when a day's week
        /// file was uploaded successfully.
        /// </summary>
        private bool in_dell_nae(List<string> in_nae,List<string> out_nae, string tagg)
        {
            bool bb = false;


            // In period mode the first added entry is spread over every school day in gigan, and
            // out_nae is ignored. With nothing added, the removals go to the clicked day as below.
            if (gigan != "" && headd == "▶" && in_nae != null && in_nae.Count > 0)
            {
                return in_dell_nae_gigan(in_nae[0], gigan);
            }


            // These guards return false without any web access when there is nothing to add and
            // nothing to remove, whether a list is null or empty; for example, in_nae empty and
            // out_nae null ends here.
            if (in_nae == null && out_nae == null)
            {
                return false;
            }
            else if (in_nae == null && out_nae != null)
            {
                if (out_nae.Count == 0)
                {
                    return false;
                }
            }
            else if (in_nae != null && out_nae == null)
            {
                if (in_nae.Count == 0)
                {
                    return false;
                }
            }
            if (in_nae != null && out_nae != null)
            {
                if (in_nae.Count == 0 && out_nae.Count == 0)
                {
                    return false;
                }
            }
           

            web_hamsu.Form1 f = new web_hamsu.Form1(1);
            // The notice list is one 'レ'-joined string; the current server copy is reloaded here
            // so edits apply to the latest text rather than to what the dialog showed.
            if (tagg == "공지사항")
            {
                
                string gongji_str = "";
                string gongji_nae = load_gongji(f);
                if (gongji_nae != "ロ")
                {
                    // Additions skip text already present; each removal deletes only the first
                    // matching item, so a duplicated notice loses one copy per removal.
                    List<string> gongji_list = new List<string>(gongji_nae.Split('レ'));
                    if (in_nae != null)
                    {
                        foreach (string mm in in_nae)
                        {
                            if (!gongji_list.Contains(mm))
                            {
                                gongji_list.Add(mm);
                            }
                        }
                    }
                    if (out_nae != null)
                    {
                        foreach (string mm in out_nae)
                        {
                            int idx = gongji_list.IndexOf(mm);
                            if (idx != -1)
                            {
                                gongji_list.RemoveAt(idx);
                            }
                        }
                    }

                    // Empty items are dropped while rejoining, which also removes doubled or
                    // trailing separators left by the split.
                    foreach (string mm in gongji_list)
                    {
                        if (mm != "")
                        {
                            gongji_str = gongji_str + mm + "レ";
                        }
                    }
                    gongji_str = gongji_str.TrimEnd('レ');

                    // bb is never set in this branch, so the method returns false even after a
                    // successful write; the view is refreshed here instead.
                    if (f.edit_web_textfile(g_server + comboBox1.Text + g, gongji_str))
                    {
                        refresh();
                    }
                    else
                    {
                        show_popup_message("웹서버 접속에 실패했습니다.\r\n인터넷 연결을 확인하신 후에 다시 시도해 보세요"
                                   , kjuclass.Form1.image_selection.massit);
                        
                    }
                }
                else
                {
                   
                    show_popup_message("웹서버 접속에 실패했습니다.\r\n인터넷 연결을 확인하신 후에 다시 시도해 보세요"
                                    , kjuclass.Form1.image_selection.massit);
                   
                }
            }
            else
            {
                
                // ar is split before the "ロ" check but is only used once the load has succeeded.
                string nn = load_weekt_nae(click_weekt, f);
                string[] ar = nn.Split('ヲ');
                if (nn != "ロ")
                {

                    // The week text is reloaded rather than reused from the dialog, so edits other
                    // users made to other days are kept.
                    string dd_str = get_dd_nae(nn, click_yuilidx);
                    if (dd_str == "ロ")
                    {
                        show_popup_message("웹서버 접속에 실패했습니다1.\r\n인터넷 연결을 확인하신 후에 다시 시도해 보세요"
                                    , kjuclass.Form1.image_selection.massit);
                        f.Dispose();
                        return false;
                    }
                   
                    List<string> dd_str_arr = new List<string>(dd_str.Split('レ'));
                    // Removals run before additions. An entry that is not found verbatim goes to
                    // set_bokmu_41_dell, which can take names out of a merged ▶ entry; only its
                    // changes to dd_str_arr matter, because its return value is discarded.
                    if (out_nae != null)
                    {
                        foreach (string mm in out_nae)
                        {
                            int idx = dd_str_arr.IndexOf(mm);
                            if (idx != -1)
                            {
                                dd_str_arr.RemoveAt(idx);
                            }
                            else
                            {
                                set_bokmu_41_dell(mm, dd_str_arr);
                            }
                        }
                    }
                    if (in_nae != null)
                    {
                        foreach (string mm in in_nae)
                        {
                            // Each new entry first goes through set_gongmun_edit, which may
                            // replace a matching ◆ entry and remove it from the list, and then
                            // through set_bokmu_41, which may merge it into an existing ▶ entry
                            // and return "", in which case nothing is appended.
                            if (dd_str_arr.Contains(mm) == false)
                            {
                                string ggcc = set_gongmun_edit(mm, dd_str_arr);
                                ggcc = set_bokmu_41(ggcc, dd_str_arr);
                                if (ggcc != "")
                                {
                                    dd_str_arr.Add(ggcc);
                                }
                            }
                        }
                    }

                    
                    string new_dd_str = "";
                    foreach (string mm in dd_str_arr)
                    {
                        if (mm != "")
                        {
                            new_dd_str = new_dd_str + mm + "レ";
                        }

                    }
                    new_dd_str = new_dd_str.TrimEnd('レ');

                    // When anyok is set, the rebuilt day text is also kept in any_edit.
                    if (anyok)
                    {
                        any_edit = new_dd_str;
                    }


                    // Only the clicked slot is replaced; ar already has seven parts, so the
                    // rejoined text keeps seven, and Substring drops the final 'ヲ'.
                    List<string> td = new List<string>(ar);
                    td[click_yuilidx] = new_dd_str;
                  

                    string bb2 = "";
                    foreach (string n in td)
                    {
                        bb2 = bb2 + n + "ヲ";
                    }
                    bb2 = bb2.Substring(0, bb2.Length - 1);
                   
                    // bb becomes true only on a successful upload; every other outcome leaves it
                    // false.
                    if (upload_weekt_nae(click_weekt, bb2, f))
                    {
                        
                        bb = true;
                    }
                    else
                    {
                        show_popup_message("수정한 내용을 웹서버에 올리는 데 실패했습니다.\r\n인터넷 연결을 확인하신 후에 다시 시도해 보세요"
                                   , kjuclass.Form1.image_selection.massit);
                    }


                }
                else
                {
                    show_popup_message("웹서버 접속에 실패했습니다3.\r\n인터넷 연결을 확인하신 후에 다시 시도해 보세요"
                                   , kjuclass.Form1.image_selection.massit);
                }
            }
            f.Dispose();
            return bb;
        }

        /// <summary>
        /// Adds one entry to each qualifying day between the two date keys in gigan2 ("start_end").
        /// The keys are matched against amd in sm_mdm and turned into a mdno interval. Every
        /// affected week file is downloaded, edited in memory and uploaded. Returns false when a
        /// key is missing, a download fails or an upload fails.
        /// </summary>
        private bool in_dell_nae_gigan(string in_nae, string gigan2)
        {
            if (in_nae == "")
            {
                return false;
            }
            if (gigan2 == "")
            {
                return false;
            }
            string[] gg = gigan2.Split('_');
            if (gg.Length < 2)
            {
                return false;
            }
            List<string> weeks = new List<string>();
            List<string> week_idxs = new List<string>();

            // One connection serves all three lookups and is closed before any web work begins.
            OleDbConnection CONN;
            CONN = new OleDbConnection(ConStr);
            CONN.Open();
            string amm = "";
            string bll = "";
            string SQL;
            // Each date key in amd maps to a running number mdno, so the range becomes a numeric
            // interval. If a key is not found, amm or bll stays "" and nothing is added.
            SQL = "Select mdno From sm_mdm Where amd = ?";
            OleDbCommand DBCOMM;
            DBCOMM = new OleDbCommand(SQL, CONN);
            DBCOMM.Parameters.AddWithValue("?", gg[0]);
            OleDbDataReader DBREAD;

            DBREAD = DBCOMM.ExecuteReader();
            while (DBREAD.Read())
            {
                amm = DBREAD[0].ToString();
                
            }
            DBREAD.Close();

            SQL = "Select mdno From sm_mdm Where amd = ?";
            DBCOMM = new OleDbCommand(SQL, CONN);
            DBCOMM.Parameters.AddWithValue("?", gg[1]);
           
            DBREAD = DBCOMM.ExecuteReader();
            while (DBREAD.Read())
            {
                bll = DBREAD[0].ToString();

            }
            DBREAD.Close();
            // A missing key ends the method without a popup; the caller only sees false.
            if (amm == "" || bll == "")
            {
                CONN.Close();
                return false;
            }

            // The interval is built from the two mdno values just read, and ordering by mdno keeps
            // weeks in calendar order.
            SQL = "Select atweek, ay, bcolor From sm_mdm Where mdno >= " + amm + " and mdno <= " + bll + " order by mdno";

            DBCOMM = new OleDbCommand(SQL, CONN);

            DBREAD = DBCOMM.ExecuteReader();
            while (DBREAD.Read())
            {
                string yy = DBREAD[1].ToString();
                string rr = DBREAD[2].ToString();
                // Keeps only rows whose ay is neither 일 nor 토 and whose bcolor is not 50, 0 or 31.
                if (yy != "일" && yy != "토" && rr != "50" && rr != "0" && rr != "31")
                {
                    string we = DBREAD[0].ToString();
                    if (weeks.Contains(we) == false)
                        weeks.Add(we);
                    // weeks collects each atweek once, in first-seen order, while week_idxs gets
                    // one "week_ay" item for every kept day.
                    week_idxs.Add(we + "_" + yy);
                }
            }
            DBREAD.Close();

            // When the filter leaves no day, for example a range that covers only excluded days,
            // the same query runs again unfiltered, so every day in the range receives the entry.
            if (weeks.Count == 0)
            {
                DBCOMM = new OleDbCommand(SQL, CONN);

                DBREAD = DBCOMM.ExecuteReader();
                while (DBREAD.Read())
                {
                    string yy2 = DBREAD[1].ToString();
                    string we = DBREAD[0].ToString();
                    if (weeks.Contains(we) == false)
                        weeks.Add(we);
                    week_idxs.Add(we + "_" + yy2);

                }
                DBREAD.Close();
            }

            

            CONN.Close();

            // The list comes back in the same order as weeks, so weeknaes[k] is the text of
            // weeks[k].
            List<string> weeknaes = download_fromweb_allweeknae_atonce(weeks);
           
            // The batched download signals failure through a single marker item; over eight weeks
            // each week that failed holds its own marker.
            if (weeknaes.Count == 0 || weeknaes.Contains("ロ"))
            {
                show_popup_message("웹 서버에서 데이터를 불러오는 데 실패했습니다.\r\n인터넷 연결을 확인한 후에 다시 시도해 보세요."
                          , kjuclass.Form1.image_selection.massit);

                return false;
            }


            // Each call rewrites the week's text inside weeknaes, so several days of the same week
            // build on one another before that week is uploaded once.
            foreach (string max in week_idxs)
            {
                string[] mm = max.Split('_');
                add_bokmu_from_week_yuil(weeknaes, weeks, mm[0], mm[1], in_nae);
            }


            // Weeks are uploaded in order and the loop stops at the first failure; weeks already
            // uploaded keep the change, and the method returns false.
            bool allbb = true;
            web_hamsu.Form1 f = new web_hamsu.Form1(1);
            for (int k = 0; k < weeks.Count; k++)
            {
                if (upload_weekt_nae(weeks[k], weeknaes[k], f) == false)
                {
                    show_popup_message("수정한 내용을 웹서버에 올리는 데 실패했습니다.\r\n인터넷 연결을 확인하신 후에 다시 시도해 보세요"
                                  , kjuclass.Form1.image_selection.massit);
                    allbb = false;
                    break;
                }
            }
            f.Dispose();
            return allbb;
        }
        /// <summary>
        /// Adds nae to the day yuil of week inside the downloaded texts and stores the result back
        /// into s_allweek_nae at that week's index. A week that is not in s_allweek is skipped
        /// silently, and a week text without seven parts produces a popup and no change.
        /// </summary>
        private void add_bokmu_from_week_yuil(List<string> s_allweek_nae, List<string> s_allweek, string week, string yuil, string nae)
        {
            int idx = s_allweek.IndexOf(week);
            if (idx == -1)
            {
                return;
            }
            // get_firstidx_fromyuil gives the slot index for yuil that is used for both get_dd_nae
            // and the rewrite.
            int yidx = get_firstidx_fromyuil(yuil);
            string weekt = s_allweek_nae[idx];
            string[] daynaes = weekt.Split('ヲ');
            string dd_str = get_dd_nae(weekt, yidx);
            if (dd_str == "ロ")
            {
                show_popup_message("웹서버 접속에 실패했습니다1.\r\n인터넷 연결을 확인하신 후에 다시 시도해 보세요"
                          , kjuclass.Form1.image_selection.massit);
                return;
            }
            List<string> dd_str_arr = new List<string>(dd_str.Split('レ'));
            

            // An entry that is already present verbatim is not added again, but the day is still
            // rejoined, which drops empty items.
            if (!dd_str_arr.Contains(nae))
            {
               

                // The same two merge steps as in in_dell_nae: a matching ◆ entry is replaced, and
                // a ▶ entry may be merged into an existing one and returns "", so nothing is
                // appended.
                string ggcc = set_gongmun_edit(nae, dd_str_arr);
                ggcc = set_bokmu_41(ggcc, dd_str_arr);
                if (ggcc != "")
                {
                    dd_str_arr.Add(ggcc);
                }
            }
            

            string new_dd_str = "";
            foreach (string mm in dd_str_arr)
            {
                if (mm != "")
                {
                    new_dd_str = new_dd_str + mm + "レ";
                }

            }
            new_dd_str = new_dd_str.TrimEnd('レ');




            List<string> daynaeslist = new List<string>(daynaes);
            daynaeslist[yidx] = new_dd_str;
            

            string new_daynaites = "";
            foreach (string n in daynaeslist)
            {
                new_daynaites = new_daynaites + n + "ヲ";
            }
            // The rewritten week keeps all seven parts; Substring drops the trailing 'ヲ'.
            new_daynaites = new_daynaites.Substring(0, new_daynaites.Length - 1);
            s_allweek_nae[idx] = new_daynaites;
        }

        /// <summary>
        /// Downloads the texts of up to eight weeks in one batched request, one of the
        /// read_web_textfileN_nae calls, each of which returns the parts joined by '$'. More than
        /// eight weeks fall back to one request per week. On a batch failure the result is a single
        /// "ロ" item instead of one item per week.
        /// </summary>
        private List<string> download_fromweb_allweeknae_atonce(List<string> allweeks)
        {
            if (allweeks.Count > 8)
            {
                return download_fromweb_allweeknae(allweeks);
            }

            List<string> list = new List<string>();
            web_hamsu.Form1 f = new web_hamsu.Form1(1);
            int ccc = allweeks.Count;
            string all_nae = "";
            // With one week the text from load_weekt_nae is returned as is, and a failure arrives
            // as that single "ロ".
            if (ccc == 1)
            {
                list.Add(load_weekt_nae(allweeks[0], f));
                f.Dispose();
                return list;
            }
            else if (ccc == 2)
            {
                string cc = load_weekt_nae2(allweeks[0], allweeks[1], f);
                f.Dispose();
                // load_weekt_nae2 has already checked the reply and fixed both parts; its failure
                // is the single "ロ".
                if (cc == "ロ")
                {
                    list.Add("ロ");
                    return list;
                }
                string[] raa = cc.Split('$');
                list.Add(raa[0]);
                list.Add(raa[1]);
                return list;

            }
            else if (ccc == 3)
            {
                all_nae = f.read_web_textfile3_nae(g_server + allweeks[0] + g, g_server + allweeks[1] + g, g_server + allweeks[2] + g);
                // A reply without '$' cannot hold several weeks, so it is treated as a failure
                // just like "ロ".
                if (all_nae == "ロ" || !all_nae.Contains("$"))
                {
                    list.Add("ロ");
                    f.Dispose();
                    return list;

                }
            }
            else if (ccc == 4)
            {
                all_nae = f.read_web_textfile4_nae(g_server + allweeks[0] + g, g_server + allweeks[1] + g, g_server + allweeks[2] + g, g_server + allweeks[3] + g);
                if (all_nae == "ロ" || !all_nae.Contains("$"))
                {
                    list.Add("ロ");
                    f.Dispose();
                    return list;

                }
            }
            else if (ccc == 5)
            {
                all_nae = f.read_web_textfile5_nae(g_server + allweeks[0] + g, g_server + allweeks[1] + g, g_server + allweeks[2] + g, g_server + allweeks[3] + g, g_server + allweeks[4] + g);
                if (all_nae == "ロ" || !all_nae.Contains("$"))
                {
                    list.Add("ロ");
                    f.Dispose();
                    return list;

                }
            }

            else if (ccc == 6)
            {
                all_nae = f.read_web_textfile6_nae(g_server + allweeks[0] + g, g_server + allweeks[1] + g, g_server + allweeks[2] + g,
                    g_server + allweeks[3] + g, g_server + allweeks[4] + g, g_server + allweeks[5] + g);
                if (all_nae == "ロ" || !all_nae.Contains("$"))
                {
                    list.Add("ロ");
                    f.Dispose();
                    return list;

                }
            }

            else if (ccc == 7)
            {
                all_nae = f.read_web_textfile7_nae(g_server + allweeks[0] + g, g_server + allweeks[1] + g, g_server + allweeks[2] + g,
                   g_server + allweeks[3] + g, g_server + allweeks[4] + g, g_server + allweeks[5] + g,
                    g_server + allweeks[6] + g);
                if (all_nae == "ロ" || !all_nae.Contains("$"))
                {
                    list.Add("ロ");
                    f.Dispose();
                    return list;

                }
            }

            else if (ccc == 8)
            {
                all_nae = f.read_web_textfile8_nae(g_server + allweeks[0] + g, g_server + allweeks[1] + g, g_server + allweeks[2] + g,
                   g_server + allweeks[3] + g, g_server + allweeks[4] + g, g_server + allweeks[5] + g,
                   g_server + allweeks[6] + g, g_server + allweeks[7] + g);
                if (all_nae == "ロ" || !all_nae.Contains("$"))
                {
                    list.Add("ロ");
                    f.Dispose();
                    return list;

                }
            }
            // Each part is passed through check_fix_weeknae in week order. With zero weeks no
            // branch matches, and the loop adds nothing, so the list is empty; the caller treats
            // that as a failure.
            string[] bbar = all_nae.Split('$');
            for (int mn = 0; mn < ccc; mn++)
            {
                list.Add(check_fix_weeknae(bbar[mn]));
            }
            f.Dispose();
            return list;
        }
        /// <summary>
        /// Loads each week separately with one shared helper; a failed week yields "ロ" in its own
        /// position, and loading continues.
        /// </summary>
        private List<string> download_fromweb_allweeknae(List<string> allweeks)
        {
            List<string> list = new List<string>();
            web_hamsu.Form1 f = new web_hamsu.Form1(1);
            foreach (string day in allweeks)
            {


                list.Add(load_weekt_nae(day, f));

            }
            f.Dispose();
            return list;
        }
        /// <summary>
        /// Syncs attachment files for the edited day in three stages: merge and rewrite each entry
        /// file in more_naelist, delete the files in dell_web_filelist, and upload those in
        /// upload_web_filelist. A failure in the first stage returns at once, so deletions and
        /// uploads do not run. mmdd is not used.
        /// </summary>
        private void webup_file_morefile(string mmdd, List<string> more_naelist, List<string> dell_web_filelist,
            List<string> upload_web_filelist)
        {
            web_hamsu.Form1 f = new web_hamsu.Form1(1);

            foreach (string moo in more_naelist)
            {
                // Items are "fileムcontent"; items without 'ム' are skipped.
                string[] mm = moo.Split('ム');
                if (mm.Length >= 2)
                {
                    string filename = mm[0];
                    // The characters $ & " ' \ and + are removed from the edited content before it
                    // is merged and written.
                    string webnae = mm[1].Replace("$", "").Replace("&", "").Replace("\"", "").Replace("'", "").
                        Replace("\\", "").Replace("+", "");

                    // The server copy is read again so the merge accounts for changes other users
                    // made since the dialog opened.
                    string orinae = read_morefilenae(filename, f);
                    if (orinae != "ロ")
                    {
                        string nownae = set_replyfile_morefile_web_now(filename, orinae, webnae, dell_web_filelist, upload_web_filelist);

                        // Files are stored under a folder named after the first two characters of
                        // the file name, which must therefore be at least two characters long.
                        string btlp = g_server + filename.Substring(0, 2) + "/" + filename;
                        if (f.edit_web_textfile(btlp, nownae) == false)
                        {
                            show_popup_message("해당공문 관련 내용을 올리는 데 실패했습니다.", kjuclass.Form1.image_selection.massit);
                            f.Dispose();
                            return;
                        }
                    }
                    else
                    {
                        show_popup_message("해당공문 관련 내용을 올리는 데 실패했습니다.", kjuclass.Form1.image_selection.massit);
                        f.Dispose();
                        return;
                    }
                }
            }

            // ddir is built index for index with dell_web_filelist, so del_files receives each
            // file together with its own folder.
            if (dell_web_filelist != null && dell_web_filelist.Count > 0)
            {
                List<string> ddir = new List<string>();
                for (int k = 0; k < dell_web_filelist.Count; k++)
                {
                    ddir.Add(g_server + dell_web_filelist[k].Substring(0, 2) + "/");
                }
                f.del_files(ddir, dell_web_filelist);
            }

            if (upload_web_filelist != null && upload_web_filelist.Count > 0)
            {
                List<string> uaarr = new List<string>();
                List<string> uaarr2 = new List<string>();
                List<string> uaarr3 = new List<string>();

                foreach (string mmll in upload_web_filelist)
                {
                    // Each upload item is split on 'コ'; part 1 is the name on the server and gives
                    // the folder.
                    string[] mmlll = mmll.Split(new char[] { 'コ' });

                    // An item is skipped when its part 0 or its part 1 has already been taken, so
                    // neither value is uploaded twice.
                    if (uaarr2.Contains(mmlll[0]) == false && uaarr3.Contains(mmlll[1]) == false)
                    {
                        uaarr.Add(g_server + mmlll[1].Substring(0, 2) + "/");
                        uaarr2.Add(mmlll[0]);
                        uaarr3.Add(mmlll[1]);
                    }


                }
                string gg = "ZIP_PASSWORD_PLACEHOLDER";
                // uaarr, uaarr2 and uaarr3 stay parallel by index, one position per accepted item.
                f.up_file_zip(uaarr, uaarr2, gg, uaarr3, false,
                   "자료를 올리는 중입니다.", "성공적을 자료를 올렸습니다.");
            }
            f.Dispose();
            
        }

        /// <summary>
        /// Merges one entry file: webnae is the server copy and nownae is the edited copy. Part 2
        /// lists entries, and those containing 'コ' name a file after it; part 3 holds per-user
        /// items keyed by their first 'コ' field. The owner of the file, whose login follows the
        /// first 12 characters of its name, keeps the local header parts 0 and 1; any other user
        /// keeps the server's header.
        /// </summary>
        private string set_replyfile_morefile_web_now(string morefilename, string webnae, string nownae, List<string> dell_web_filelist,
           List<string> upload_web_filelist)
        {
            bool bbb = false;
            string fflogin = morefilename.Substring(12);
            if (fflogin == username_hakban)
            {
                bbb = true;
            }


            // A server copy of "#0", or one with fewer than three parts, is replaced wholesale by
            // the edited copy; a malformed edited copy instead keeps the server copy.
            if (webnae == "#0")
            {
                return nownae;
            }

            string[] webnaearr = webnae.Split('ヲ');
            if (webnaearr.Length < 3)
            {
                return nownae;
            }

            string[] webnaearr2 = webnaearr[2].Split('レ');
            List<string> webnaearrlist = new List<string>(webnaearr2);

            string[] nownaearr = nownae.Split('ヲ');
            if (nownaearr.Length < 3)
            {
                return webnae;
            }
            string[] nownaearr2 = nownaearr[2].Split('レ');
            List<string> nownaearrlist = new List<string>(nownaearr2);



            // File entries that appear only on the server are added back unless their file is
            // being deleted, so attachments other users added in the meantime survive.
            foreach (string mm in webnaearr2)
            {
                if (mm.Contains("コ") && nownaearrlist.Contains(mm) == false)
                {
                    if (dell_web_filelist.Contains(mm.Split('コ')[1]) == false)
                    {
                        nownaearrlist.Add(mm);
                    }
                }
            }
            // File entries that appear only locally stay only if their file is in the upload list.
            // For example, a local "aコx" whose file "x" is neither on the server nor being
            // uploaded is dropped.
            foreach (string mm in nownaearr2)
            {
                if (mm.Contains("コ") && webnaearrlist.Contains(mm) == false)
                {
                    string mfilename = mm.Split('コ')[1];
                    bool nnn = false;
                    foreach (string m2 in upload_web_filelist)
                    {
                        if (mfilename == m2.Split('コ')[1])
                        {

                            nnn = true;
                            break;
                        }
                    }
                    if (nnn == false)
                    {
                        nownaearrlist.Remove(mm);
                    }
                }
            }

            string nw = nownaearr[0] + "ヲ" + nownaearr[1] + "ヲ";
            if (bbb == false)
            {
                nw = webnaearr[0] + "ヲ" + webnaearr[1] + "ヲ";
            }
            foreach (string mm in nownaearrlist)
            {
                nw = nw + mm + "レ";
            }
            nw = nw.TrimEnd('レ');
            string nwav = "";
            List<string> allnwav = new List<string>();
            // Part 3 keeps the server items of every other user and then appends the local part 3
            // whole, so the current user's items come only from the edited copy.
            if (webnaearr.Length >= 4)
            {
                string[] ad = webnaearr[3].Split('レ');
                foreach (string mddz in ad)
                {
                    string[] ad3 = mddz.Split('コ');
                    if (username_hakban != ad3[0])
                    {

                        allnwav.Add( mddz);
                    }
                }
            }

            if (nownaearr.Length >= 4)
            {
                allnwav.Add(nownaearr[3]);
            }

            foreach (string av in allnwav)
            {
                nwav = nwav + av + "レ";
            }
            nwav = nwav.TrimEnd('レ');

            // Part 3 is written only when something remains in it; otherwise the result has just
            // three parts.
            if (nwav != "")
            {
                return nw + "ヲ" + nwav;
            }
            else
            {
                return nw;
            }
        }

        /// <summary>
        /// Folds an incoming ◆ entry into a ◆ entry already in nnn that has the same id in field 2.
        /// The id carries the writer's login after its first 12 characters. When a match exists, it
        /// is removed from nnn and the returned entry replaces it; without a match, comenae is
        /// returned unchanged and added as new.
        /// </summary>
        private string set_gongmun_edit(string comenae, List<string> nnn)
        {
            if (comenae == "")
            {
                return comenae;
            }
            string[] mm = comenae.Split('コ');
            if (comenae[0].ToString() != "◆")
            {
                return comenae;
            }
            // The id is 12 date digits and the writer's login, which Substring(12) reads.
            if (mm[2].Length < 12)
            {
                return comenae;
            }

            string a1 = mm[2].Substring(12);
            string a2 = "";
            int jdx = -1;

            // The writer's own edit replaces the matching entry in full.
            if (a1 == username_hakban)
            {
                a2 = comenae;
                for (int k = 0; k < nnn.Count; k++)
                {
                    if (nnn[k] != "")
                    {
                        if (nnn[k][0].ToString() == "◆")
                        {
                            string[] mm2 = nnn[k].Split('コ');
                            if (mm2.Length >= 4 && mm2[2] == mm[2])
                            {
                                jdx = k;
                                break;
                            }

                        }
                    }
                }


            }
            else
            {
                // For any other user only field 3 is taken over. Example: existing "◆AコBコIDコC" and
                // incoming "◆XコYコIDコZ" give "◆AコBコIDコZ".
                for (int k = 0; k < nnn.Count; k++)
                {
                    if (nnn[k] != "")
                    {
                        if (nnn[k][0].ToString() == "◆")
                        {
                            string[] mm2 = nnn[k].Split('コ');
                            if (mm2.Length >= 4 && mm2[2] == mm[2])
                            {

                                a2 = mm2[0] + "コ" + mm2[1] + "コ" + mm2[2] + "コ" + mm[3];
                                jdx = k;
                                break;
                            }

                        }
                    }
                }
            }

            if (a2 != "" && jdx != -1)
            {
                nnn.RemoveAt(jdx);
                return a2;
            }

            return comenae;

        }

        /// <summary>
        /// Merges an incoming ▶ entry whose field 1 contains "41조" into the first such ▶ entry
        /// already in nnn. The comma lists after the ▶ are united without duplicates, and the
        /// existing entry's other three fields are kept. The merged entry is written into nnn in
        /// place, and "" is returned so the caller adds nothing.
        /// </summary>
        private string set_bokmu_41(string nn,List<string> nnn)
        {
            if (nn == "")
            {
                return nn;
            }
            string[] mm = nn.Split('コ');
            if (nn[0].ToString() != "▶")
            {
                return nn;
            }
            if(mm[0]=="")
            {
                return nn;
            }
            if (mm.Length < 4)
            {
                return nn;
            }
            if(mm[1].Contains("41조")==false)
            {
                return nn;
            }
            string a2 = "";
            int jdx = -1;

            // Example: existing "▶a,bコPコQコR" and incoming "▶b,cコ..." give "▶a,b,cコPコQコR"; the
            // names keep the existing order, and new names are appended.
            for (int k = 0; k < nnn.Count; k++)
            {
                if (nnn[k] != "")
                {
                    if (nnn[k][0].ToString() == "▶")
                    {
                        string[] mm2 = nnn[k].Split('コ');
                        if (mm2.Length >= 4 && mm2[0]!="" && mm2[1].Contains("41조") == true)
                        {
                            List<string> naelist = new List<string>(mm2[0].Substring(1).Split(','));
                            string[] mm3 = mm[0].Substring(1).Split(',');
                            foreach(string mmm3 in mm3)
                            {
                                if(naelist.Contains(mmm3)==false)
                                {
                                    naelist.Add(mmm3);
                                }
                            }

                            string nn2 = "▶";
                            foreach(string nnaa in naelist)
                            {
                                nn2 = nn2 + nnaa + ",";
                            }
                            nn2 = nn2.TrimEnd(',');
                            a2 = nn2 + "コ" + mm2[1] + "コ" + mm2[2] + "コ" + mm2[3];

                            jdx = k;
                            break;
                        }
                    }
                }
            }

            if (jdx != -1)
            {
                
                nnn[jdx] = a2;
                return "";
            }

            // With no matching entry in nnn, the incoming entry is returned unchanged and is added
            // as a separate item.
            return nn;

        }
        /// <summary>
        /// Removal counterpart of set_bokmu_41. An exact copy in nnn is deleted outright; otherwise
        /// every name in the incoming comma list is taken out of the first ▶ "41조" entry, which
        /// keeps its other fields. "ノ" signals that nnn changed, and an unchanged nn means nothing
        /// matched.
        /// </summary>
        private string set_bokmu_41_dell(string nn, List<string> nnn)
        {
            if (nn == "")
            {
                return nn;
            }
            string[] mm = nn.Split('コ');
            if (nn[0].ToString() != "▶")
            {
                return nn;
            }
            if (mm[0] == "")
            {
                return nn;
            }
            if (mm.Length < 4)
            {
                return nn;
            }
            if (mm[1].Contains("41조") == false)
            {
                return nn;
            }

            int idx = nnn.IndexOf(nn);
            if (idx != -1)
            {
                nnn.RemoveAt(idx);
                return "ノ";
            }

            string a2 = "";
            int jdx = -1;

            // Example: existing "▶a,b,cコPコQコR" minus "▶b..." gives "▶a,cコPコQコR". If every name is
            // removed, the entry stays as "▶" followed directly by its other fields.
            for (int k = 0; k < nnn.Count; k++)
            {
                if (nnn[k] != "")
                {
                    if (nnn[k][0].ToString() == "▶")
                    {
                        string[] mm2 = nnn[k].Split('コ');
                        if (mm2.Length >= 4 && mm2[0] != "" && mm2[1].Contains("41조") == true)
                        {
                            List<string> naelist = new List<string>(mm2[0].Substring(1).Split(','));
                            string[] mm3 = mm[0].Substring(1).Split(',');
                            foreach (string mmm3 in mm3)
                            {
                                int kk = naelist.IndexOf(mmm3);
                                if(kk != -1)
                                {
                                    naelist.RemoveAt(kk);
                                }
                                
                            }

                            string nn2 = "▶";
                            foreach (string nnaa in naelist)
                            {
                                nn2 = nn2 + nnaa + ",";
                            }
                            nn2 = nn2.TrimEnd(',');
                            a2 = nn2 + "コ" + mm2[1] + "コ" + mm2[2] + "コ" + mm2[3];

                            jdx = k;
                            break;
                        }
                    }
                }
            }

            if (jdx != -1)
            {

                nnn[jdx] = a2;
                return "ノ";
            }

            return nn;

        }

        
    }

   

}
