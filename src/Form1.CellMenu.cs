/*
 * Drives the right-click menu and the edit dialogs for the calendar cells of the month view, and
 * keeps the user's own schedule lists in memory until they are uploaded. Mouse handlers on the day
 * labels record the clicked cell in shared fields such as click_label, click_row_idx,
 * click_yuilidx and click_weekt, and the menu handlers and dialogs read those fields later. The
 * current entry marker in headd and the mymode flag decide which menu items show, which dialog
 * opens and which list a result goes to. Schedule entries live in myschedule as 'レ'-joined
 * strings, and hidden and done keys live in my_donegongmun and my_donegongmun_ok. Edits set
 * myschedule_changed, and upload_myschedule_all writes all three lists to one web text file only
 * when that flag is set.
 */
using System;
using System.Drawing;
using System.Text;
using System.Collections.Generic;
using System.Windows.Forms;
using dravalio.schoolmaster.smhamsu;

namespace dravalio.schoolmaster.month_gongmun
{
    public partial class Form1 : Form
    {

        /// <summary>
        /// Sets which items of contextMenuStrip3 are visible for the row just clicked in dg. The
        /// rules are applied in order and each later one can only narrow the result: the row test,
        /// then the headd marker, then ownership of the entry, then mymode, then the hidden state.
        /// An early return freezes what has been set so far, so moving a block changes what the
        /// menu shows.
        /// </summary>
        void set_contextmenu3_item(DataGridView dg)
        {

            // With no rows, or when the click landed outside a row (click_row_idx is -1), every
            // row-level item is hidden. The later blocks can turn on only 보이기 or 숨기기, and only
            // when a row exists.
            if (dg.RowCount == 0 || click_row_idx == -1)
            {
                보기ToolStripMenuItem.Visible = false;
                수정ToolStripMenuItem1.Visible = false;
                삭제ToolStripMenuItem.Visible = false;
                toolStripSeparator1.Visible = false;
                다른달로보내기ToolStripMenuItem.Visible = false;
                숨기기ToolStripMenuItem.Visible = false;
                보이기ToolStripMenuItem.Visible = false;
            }
            else if (click_row_idx >= 0)
            {
                보기ToolStripMenuItem.Visible = true;
                수정ToolStripMenuItem1.Visible = true;
                삭제ToolStripMenuItem.Visible = true;
                toolStripSeparator1.Visible = true;
                다른달로보내기ToolStripMenuItem.Visible = true;
                숨기기ToolStripMenuItem.Visible = true;
                보이기ToolStripMenuItem.Visible = true;
            }


            // The ♥ marker hides every item and returns at once, so neither the ownership check
            // nor the hide/show logic runs. The marker is tested both on headd and on the value
            // get_headd_value gives for click_label.
            if (headd == "♥" || get_headd_value(click_label) == "♥")
            {
                보기ToolStripMenuItem.Visible = false;
                수정ToolStripMenuItem1.Visible = false;
                삭제ToolStripMenuItem.Visible = false;
                toolStripSeparator1.Visible = false;
                다른달로보내기ToolStripMenuItem.Visible = false;
                숨기기ToolStripMenuItem.Visible = false;
                보이기ToolStripMenuItem.Visible = false;
                return;
            }


            // Unlike ♥, this marker does not return. 숨기기 and 보이기 keep their visibility from the
            // first block, and the mymode block below still decides them.
            if (headd == "♣" || get_headd_value(click_label) == "♣")
            {
                보기ToolStripMenuItem.Visible = false;
                수정ToolStripMenuItem1.Visible = false;
                삭제ToolStripMenuItem.Visible = false;
                toolStripSeparator1.Visible = false;
                다른달로보내기ToolStripMenuItem.Visible = false;
            }


      

            // For these markers only 보기 is hidden, and edit, delete and move stay as the first
            // block set them.
            if (headd == "▶" || headd == "☞" || headd == "●")
            {
                보기ToolStripMenuItem.Visible = false;
            }
            else if (headd == "◆" || headd == "▪" || headd == "★" || headd == "•")
            {
                
                // Column 1 holds the row text as fields separated by 'コ'. Edit, delete and move
                // stay visible only when myschedule_gongmun_own accepts those fields.
                if (dg.RowCount > 0 && click_row_idx != -1)
                {
                    // Index 1 of the split is read by the ownership check. A cell with no 'コ'
                    // gives a one-element array, and what happens then depends on
                    // myschedule_gongmun_own.
                    string[] nae_split = dg[1, click_row_idx].Value.ToString().Split('コ');
                    if (!myschedule_gongmun_own(nae_split))
                    {
                        수정ToolStripMenuItem1.Visible = false;
                        삭제ToolStripMenuItem.Visible = false;
                        다른달로보내기ToolStripMenuItem.Visible = false;
                    }
                }
            }


            // This block runs after the ownership check, so ☞ entries, and rows that
            // click_gyo_hangsa accepts, lose edit, delete, move and the separator whatever the
            // check returned.
            if (headd == "☞" || click_gyo_hangsa(dg))
            {
                수정ToolStripMenuItem1.Visible = false;
                삭제ToolStripMenuItem.Visible = false;
                toolStripSeparator1.Visible = false;
                다른달로보내기ToolStripMenuItem.Visible = false;
            }


            // Outside mymode there is no per-user hide list, so both hide and show items are
            // turned off and the method ends.
            if (!mymode)
            {
                숨기기ToolStripMenuItem.Visible = false;
                보이기ToolStripMenuItem.Visible = false;
                return;
            }


            if (click_row_idx == -1)
            {
                return;
            }

       
         
            if (dg.RowCount > 0 && click_row_idx != -1)

            {
              
            

                // Every marker that reaches this point except ♥ qualifies, because ♥ returned
                // earlier. Column 0 holds the display text, and a hidden entry shows the "<숨김>"
                // prefix there.
                if (headd == "◆" || headd == "▪" || headd == "★" || headd == "•" || headd == "▶" || headd == "●" || headd == "☞" || headd == "♣")
                {
                    string s = dg[0, click_row_idx].Value.ToString();

                    // "<숨김>" is four characters long, so Substring(0,4) compares exactly the
                    // prefix. The Length test stops Substring from throwing on shorter cells.
                    if (s.Length >= 4 && s.Substring(0,4) == "<숨김>")
                    {
                        보이기ToolStripMenuItem.Visible = true;
                        숨기기ToolStripMenuItem.Visible = false;
                        return;
                    }
                    else
                    {
                        보이기ToolStripMenuItem.Visible = false;
                        숨기기ToolStripMenuItem.Visible = true;
                    }
                }
            }

        }




        /// <summary>
        /// Opens pop_bokmu_list for the clicked cell and applies what the user saved: attachment
        /// changes, a schedule or board edit, and changes to the done list. joungryu 2, 3 or 4
        /// means an existing row is edited and its text is passed in as Nownae. Any other value,
        /// such as the 1 sent from a double-click, opens the dialog with an empty text for a new
        /// entry. The grid view is redrawn only when one of the steps reports a change.
        /// </summary>
        public void direct_add_gongmun(DataGridView dg, int joungryu)
        {

            // Every dialog in this file checks the connection first, because saving can upload or
            // delete attachment files through webup_file_morefile.
            if (!Class1.IsConnectedToInternet())
            {
                show_popup_message("컴퓨터가 인터넷에 연결되지 않았습니다. 인터넷 연결을 확인하신 후에 다시 시도해 보세요.", kjuclass.Form1.image_selection.warning);
                return;
            }


            web_hamsu.Form1 kf = new web_hamsu.Form1(1);
            string gomun_tag_body = "";
            string tag_add = click_label.Tag.ToString();
            string yyil = "";
            string nae = "";
            int md_no = 0;

            if (joungryu == 2 || joungryu == 3 || joungryu == 4)
            {
                // Editing needs a selected row. A click outside any row ends the method here,
                // after disposing kf.
                if (click_row_idx == -1)  // 임시로 달력에서만 
                {
                    kf.Dispose();
                    return;
                }
                if (dg.RowCount > click_row_idx)
                {
                    // In mymode a ▶ row is rebuilt before editing. When its second 'コ' field
                    // contains "41조", the first field is replaced by "▶" plus username and the
                    // other three fields are kept. For example "▶xコ41조aコbコc" becomes "▶" +
                    // username + "コ41조aコbコc".
                    if (mymode && headd == "▶")
                    {


                        nae = dg[1, click_row_idx].Value.ToString();
                        // A row with fewer than four 'コ' fields throws on the index access. The
                        // empty catch swallows that, and nae keeps the raw cell text read on the
                        // line before.
                        try
                        {
                            string[] nae_split = nae.Split('コ');
                            if (nae_split[1].Contains("41조"))
                            {
                                nae = "▶" + username + "コ" + nae_split[1] + "コ" + nae_split[2] + "コ" + nae_split[3];
                            }
                            else
                            {
                                nae = dg[1, click_row_idx].Value.ToString();
                            }
                        }
                        catch
                        {
                        }
                    }
                    else
                    {
                        nae = dg[1, click_row_idx].Value.ToString();
                    }
                }
            }

            if (tag_add == "공지사항")
            {
             
                kf.Dispose();
                return;
            }
            else
            {
                // The grid tag is '_'-separated. Field 2 is the weekday index, field 3 the date
                // body whose part before '.' becomes click_month (for a body starting "12." it is
                // "12"), and field 4 is the number of the myschedule slot.
                string[] tag_add_split = tag_add.Split('_');
                gomun_tag_body = tag_add_split[3];
                click_month = gomun_tag_body.Split('.')[0];

                yyil = get_yuil_from_idx(tag_add_split[2]);
                md_no = int.Parse(tag_add_split[4]);
            }

            pop_bokmu_list ppp = new pop_bokmu_list(gomun_tag_body,joungryu);

            ppp.Yuil = yyil;
            ppp.Editmode = true;
            // The dialog receives the current text and the caller's state. My_donegongmun_ok is
            // handed over as the same list object, so the dialog sees the current done list.
            ppp.Nownae = nae;

            ppp.Headd = headd;
            ppp.Mymode = mymode;
            ppp.G_server = g_server;
            ppp.My_donegongmun_ok = my_donegongmun_ok;

            if (ppp.ShowDialog() == DialogResult.OK)
            {
                bool refresh = false;
                
                // gigan holds the dialog's period only while the results are applied, and it is
                // cleared again before refresh_all runs.
                gigan = ppp.Gigan;

                // 웹하드에 파일 올릴 때
                // 첨부파일 조사해서 지우기 그리고 update 시키기 
                if (tag_add != "공지사항")  // 공지사항에는 별도의 파일이 없음  
                {
                    // The dialog returns three lists: files to delete on the web store, files to
                    // upload, and the resulting attachment names. webup_file_morefile applies them
                    // under the date body. This path sets refresh every time, so an OK always ends
                    // in a redraw.
                    List<string> dell_web_filelist = ppp.Dell_web_filelist;
                    List<string> upload_web_filelist = ppp.Upload_web_filelist;
                    List<string> mfn = ppp.More_naelist;
                    webup_file_morefile(gomun_tag_body, mfn, dell_web_filelist, upload_web_filelist);
                    refresh = true;
                }

                // 일정관리에서...
                if (mymode && headd == "•")
                {
                    // Personal schedule entries (mymode with the • marker) swap Outnae for Innae
                    // in myschedule slot md_no. Every other entry goes through in_dell_nae, whose
                    // return value tells whether anything changed.
                    add_myschedule_nae(ppp.Innae, ppp.Outnae, md_no);
                    myschedule_changed = true;
                    refresh = true;  // 필요한 곳에만 사용하도록 
                }
                else
                {
                    // 게시판에서
                    if (in_dell_nae(ppp.Innae, ppp.Outnae, tag_add))
                    {
                        refresh = true;
                    }
                }

                // 완료 문서 설정하기
                if (mymode)
                {
                    // Each item in the returned list is one flag character followed by a file
                    // name: '0' removes the name from my_donegongmun_ok and '1' adds it. For
                    // example "1abc" adds "abc" unless it is already there, and "0abc" removes its
                    // first match. Items with any other first character are ignored.
                    List<string> done_file_list = ppp.Done_gongmun_morefilename;
                    if (done_file_list.Count > 0)
                    {
                        foreach (string s in done_file_list)
                        {
                            string file_ff = s.Substring(1);  // 파일이름
                            if (s[0] == '0')
                            {
                                // 추가하려는게 아니요 ...삭제하기
                                for (int i = 0; i < my_donegongmun_ok.Count; i++)
                                {
                                    if (my_donegongmun_ok[i] == file_ff)
                                    {
                                        my_donegongmun_ok.RemoveAt(i);
                                        myschedule_changed = true;
                                        refresh = true;
                                        break;
                                    }
                                }
                            }
                            else if (s[0] == '1')
                            {
                                if (!my_donegongmun_ok.Contains(file_ff))
                                {
                                    my_donegongmun_ok.Add(file_ff);
                                    refresh = true;
                                    myschedule_changed = true;
                                }
                            }

                        }
                    }

                }


                gigan = "";
                if (refresh)
                {
                    refresh_all();
                }


            }
            else
            {

                
                // On Cancel nothing is saved; only the grid colours are restored.
                set_gridview_color();
               
            }
            ppp.Dispose();
            kf.Dispose();
        }


        // 지정한 칸에 새글  2개 
        public bool direct_add_gongmun_any(DataGridView dg, int joungryu)
        {
            if (!Class1.IsConnectedToInternet())
            {
                show_popup_message("컴퓨터가 인터넷에 연결되지 않았습니다. 인터넷 연결을 확인하신 후에 다시 시도해 보세요.", kjuclass.Form1.image_selection.warning);
                return false;
            }

            web_hamsu.Form1 kf = new web_hamsu.Form1(1);
           
            string gomun_tag_body = click_mmdd;

            string tag_add = any_tag;
            string yyil = any_yuil;
            string nae = any_nae;
            // any_mdno is parsed before the "공지사항" test, so it must hold a number even for that
            // tag. For other tags md_no is then replaced by field 4 of the tag.
            int md_no = int.Parse(any_mdno);


            if (tag_add == "공지사항")
            {
                kf.Dispose();
                return false;
            }
            else
            {
                string[] tag_add_split = tag_add.Split('_');

                gomun_tag_body = tag_add_split[3];
                click_month = gomun_tag_body.Split('.')[0];

                yyil = any_yuil;

                md_no = int.Parse(tag_add_split[4]);

            }

            pop_bokmu_list ppp = new pop_bokmu_list(gomun_tag_body, joungryu);

            ppp.Yuil = yyil;
         
            ppp.Editmode = true;
            ppp.Nownae = nae;

            ppp.Headd = headd;
            ppp.Mymode = mymode;
            ppp.G_server = g_server;
            ppp.My_donegongmun_ok = my_donegongmun_ok;

            if (ppp.ShowDialog() == DialogResult.OK)
            {
             
                gigan = ppp.Gigan;

                // 웹하드에 파일 올릴 때
                // 첨부파일 조사해서 지우기 그리고 update 시키기 
                if (tag_add != "공지사항")  // 공지사항에는 별도의 파일이 없음  
                {
                    List<string> mfn = ppp.More_naelist;
                    List<string> dell_web_filelist = ppp.Dell_web_filelist;
                    List<string> upload_web_filelist = ppp.Upload_web_filelist;
                    webup_file_morefile(gomun_tag_body, mfn, dell_web_filelist, upload_web_filelist);
                  
                }

                // 일정관리에서...
                if (mymode && headd == "•")
                {
                    add_myschedule_nae(ppp.Innae, ppp.Outnae, md_no);
                    myschedule_changed = true;
                }
                else
                {
                    // 게시판에서
                    in_dell_nae(ppp.Innae, ppp.Outnae, tag_add);
                }

                // 완료 문서 설정하기
                if (mymode)
                {
                    List<string> done_file_list = ppp.Done_gongmun_morefilename;
                    if (done_file_list.Count > 0)
                    {
                        foreach (string s in done_file_list)
                        {
                            string file_ff = s.Substring(1);  // 파일이름
                            if (s[0] == '0')
                            {
                                // 추가하려는게 아니요 ...삭제하기
                                for (int i = 0; i < my_donegongmun_ok.Count; i++)
                                {
                                    if (my_donegongmun_ok[i] == file_ff)
                                    {
                                        my_donegongmun_ok.RemoveAt(i);
                                        myschedule_changed = true;
                                        break;
                                    }
                                }
                            }
                            else if (s[0] == '1')
                            {
                                if (!my_donegongmun_ok.Contains(file_ff))
                                {
                                    my_donegongmun_ok.Add(file_ff);
                                    myschedule_changed = true;
                                }
                            }

                        }
                    }
                }

                gigan = "";
                ppp.Dispose();
                kf.Dispose();
                return true;
            }
            else
            {
                ppp.Dispose();
                kf.Dispose();
                return false;
            }
        }





        /// <summary>
        /// MouseHover and MouseLeave draw a single-line border around a day label while the pointer
        /// is over it, as hover feedback.
        /// </summary>
        private void label_11_MouseHover(object sender, EventArgs e)
        {
            Label g = (Label)sender;
            g.BorderStyle = BorderStyle.FixedSingle;
        }

        private void label_11_MouseLeave(object sender, EventArgs e)
        {
            Label g = (Label)sender;
            g.BorderStyle = BorderStyle.None;
        }


        // 문서 건 클릭 했을 때 
        private void label_11_MouseUp(object sender, MouseEventArgs e)
        {
            // A right click on a day label itself, not on a grid row, records the cell from the
            // label's tag. Field 0 is the index into labelarr_nae, field 1 the week and field 2
            // the weekday index. It then shows the menu with every row-level item hidden.
            if (e.Button == MouseButtons.Right)
            {
              
                Label g = (Label)sender;
                string[] tagg_split = g.Tag.ToString().Split('_');
                click_weekt = tagg_split[1];
                click_label_idx = get_label_rowidx(tagg_split[0]);
                click_yuilidx = int.Parse(tagg_split[2]);
                // Resetting the row to -1 marks the click as outside any row, which the edit,
                // delete and hide handlers check before they touch a row.
                click_row_idx = -1; // 행번호  초기화

                click_label = labelarr_nae[int.Parse(tagg_split[0])];

                // MouseUp also fires when the button is released outside the label, and then no
                // menu opens.
                if (g.ClientRectangle.Contains(e.Location))
                {
                    보기ToolStripMenuItem.Visible = false;

                    수정ToolStripMenuItem1.Visible = false;
                    삭제ToolStripMenuItem.Visible = false;
                    다른달로보내기ToolStripMenuItem.Visible = false;

                    보이기ToolStripMenuItem.Visible = false;
                    숨기기ToolStripMenuItem.Visible = false;

                    toolStripSeparator1.Visible = false;



                    Point pp2 = MousePosition;

                    // Turns the screen position into a point relative to the form. For a pointer
                    // at (500,300) and the form at (100,50) the menu opens at (404,210).
                    Point p = new Point(pp2.X - this.Location.X + 4, MousePosition.Y - this.Location.Y - 40);

                    contextMenuStrip3.Show(this, p);
                }
            }

        }

        /// <summary>
        /// A double-click records the cell the same way as a right click and opens the entry dialog
        /// for a new entry.
        /// </summary>
        private void label_11_DoubleClick(object sender, EventArgs e)
        {
            Label g = (Label)sender;
            string[] tagg_split = g.Tag.ToString().Split('_');
            click_weekt = tagg_split[1];
            click_label_idx = get_label_rowidx(tagg_split[0]);
            click_yuilidx = int.Parse(tagg_split[2]);
            click_row_idx = -1; // 행번호  초기화

            click_label = labelarr_nae[int.Parse(tagg_split[0])];

            if (mymode)
            {
                // In mymode the marker is forced to •, so the result of the dialog goes into the
                // personal schedule through add_myschedule_nae instead of in_dell_nae.
                headd = "•";
            }

            // joungryu 1 skips the row-reading branch of direct_add_gongmun, so the dialog starts
            // with an empty text.
            direct_add_gongmun(click_label, 1);

        }


        private void 내일정추가ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            input_myschedule();
        }

        private void 내일정수정ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            edit_myschedule();
        }

        private void 내일정삭제ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dell_myschedule_nae();
        }

        private void 내일정숨기기ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // hide_myschedule_nae writes the flag as the first character of the entry. 숨기기 sends
            // "0" and 보이기 sends "1".
            hide_myschedule_nae("0");
        }

        private void 내일정보이기ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            hide_myschedule_nae("1");
        }

        /// <summary>
        /// Hides an entry by adding a key for the selected row to my_donegongmun. The key depends
        /// on the marker: field 2 of the row text for ◆▪★•, fields 1 to 3 plus tag field 4 for ▶,
        /// and the whole cell text plus tag field 4 for ● (column 1), ☞ and ♣ (column 0). Any
        /// exception, such as a missing field or a click_row_idx of -1, is caught and nothing
        /// happens.
        /// </summary>
        private void 숨기기ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                string idx = "";

                // * 제목만 있는 경우

                if (headd == "◆" || headd == "▪" || headd == "★" || headd == "•")
                {
                    string s = click_label[1, click_row_idx].Value.ToString();
                    string[] nae_split = s.Split('コ');
                    idx = nae_split[2];
                }
                // ▶
                else if (headd == "▶")
                {
                    string s = click_label[1, click_row_idx].Value.ToString();
                    string[] nae_split = s.Split('コ');
                    string s1 = click_label.Tag.ToString();
                    string s2 = s1.Split('_')[4];

                    // For a ▶ row "▶uコaコbコc" with a tag whose field 4 is "7", the key is "abc7".
                    // The first field is left out, so the key does not depend on the name at the
                    // front.
                    idx = nae_split[1] + nae_split[2] + nae_split[3] + s2;
                }
                // ● 
                else if (headd == "●")
                {
                    string s = click_label[1, click_row_idx].Value.ToString();
                    string s1 = click_label.Tag.ToString();
                    string s2 = s1.Split('_')[4];

                    idx = s + s2;
                }
                // ☞
                else if (headd == "☞")
                {
                    string s = click_label[0, click_row_idx].Value.ToString();
                    string s1 = click_label.Tag.ToString();
                    string s2 = s1.Split('_')[4];

                    idx = s + s2;
                }
                else if (headd == "♣")
                {
                    string s = click_label[0, click_row_idx].Value.ToString();
                    string s1 = click_label.Tag.ToString();
                    string s2 = s1.Split('_')[4];

                    idx = s + s2;

                }

                // An unknown marker leaves idx empty and nothing is stored.
                if (idx == "")
                {
                    return;
                }

                // The list is kept free of duplicates, and myschedule_changed marks it for the
                // next upload.
                if (!my_donegongmun.Contains(idx))
                {
                    my_donegongmun.Add(idx);
                    myschedule_changed = true;
                    refresh_all();
                }
               

            }
            catch
            {
            }




        }

        /// <summary>
        /// Shows a hidden entry again by removing the key that 숨기기 stored. The key is built the
        /// same way, so the two methods must stay in step: a change to one key format has to be
        /// made in the other as well.
        /// </summary>
        private void 보이기ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {

                string idx = "";

                if (headd == "◆" || headd == "▪" || headd == "★" || headd == "•")
                {
                    string s = click_label[1, click_row_idx].Value.ToString();
                    string[] nae_split = s.Split('コ');
                    idx = nae_split[2];

                }
                else if (headd == "▶")
                {
                    string s = click_label[1, click_row_idx].Value.ToString();
                    string[] nae_split = s.Split('コ');
                    string s1 = click_label.Tag.ToString();
                    string s2 = s1.Split('_')[4];

                    idx = nae_split[1] + nae_split[2] + nae_split[3] + s2;
                }
                else if (headd == "●")
                {
                    string s = click_label[1, click_row_idx].Value.ToString();
                    string s1 = click_label.Tag.ToString();
                    string s2 = s1.Split('_')[4];

                    idx = s + s2;
                }
                else if (headd == "☞")
                {
                    // Column 0 of a hidden row starts with "<숨김>". Substring(4) cuts off those
                    // four characters so the key matches the one 숨기기 built from the cell before it
                    // carried that prefix.
                    string s = click_label[0, click_row_idx].Value.ToString().Substring(4);
                    string s1 = click_label.Tag.ToString();
                    string s2 = s1.Split('_')[4];

                    idx = s + s2;
                }
                else if (headd == "♣")
                {
                    string s = click_label[0, click_row_idx].Value.ToString().Substring(4);
                    string s1 = click_label.Tag.ToString();
                    string s2 = s1.Split('_')[4];

                    idx = s + s2;
                }

                if (idx == "")
                {
                    return;
                }

                // Only the first match is removed. Because 숨기기 never adds a key twice, that match
                // is the only one.
                int idx_int = my_donegongmun.IndexOf(idx);


                if (idx_int != -1)
                {
                    my_donegongmun.RemoveAt(idx_int);
                    myschedule_changed = true;
                    refresh_all();
                }


            }
            catch
            {
            }
        }



        /// <summary>
        /// Adds a new personal schedule entry through pop_addnae. For the "공지사항" tag the date comes
        /// from comboBox1 and md_no stays 0, so the entry goes into myschedule[0]. For other tags
        /// the date and slot come from fields 3 and 4 of the tag.
        /// </summary>
        void input_myschedule()
        {

            if (!Class1.IsConnectedToInternet())
            {
                show_popup_message("컴퓨터가 인터넷에 연결되지 않았습니다. 인터넷 연결을 확인하신 후에 다시 시도해 보세요.", kjuclass.Form1.image_selection.warning);
                return;
            }


            string yydd = "";
            string tag_add = click_label.Tag.ToString();
            string yyil = "";
            int md_no = 0;

            if (tag_add == "공지사항")
            {

                yydd = comboBox1.Text;


            }
            else
            {
                string[] tag_add_split = tag_add.Split('_');

                yydd = tag_add_split[3];

                md_no = int.Parse(tag_add_split[4]);


                click_month = yydd.Split('.')[0]; // 12


                yyil = get_yuil_from_idx(tag_add_split[2]);
            }

            pop_addnae paea = new pop_addnae(yydd);

            paea.Headd = "1";
            paea.Yuil = yyil;



            if (paea.ShowDialog() == DialogResult.OK)
            {
                // Passing null as the text to remove is harmless: the list built from the 'レ'
                // split never holds null, so IndexOf returns -1 and nothing is removed.
                add_myschedule_nae(paea.Innae, null, md_no);

                refresh_all();

                myschedule_changed = true;
            }
        }




        /// <summary>
        /// Replaces the text of the selected personal entry. Done_nae holds the new text and
        /// Come_nae the old one. add_myschedule_nae removes the old text and appends the new one,
        /// so an edited entry moves to the end of its slot.
        /// </summary>
        void edit_myschedule()
        {
            if (click_row_idx == -1) return;


            if (!Class1.IsConnectedToInternet())
            {
                show_popup_message("컴퓨터가 인터넷에 연결되지 않았습니다. 인터넷 연결을 확인하신 후에 다시 시도해 보세요.", kjuclass.Form1.image_selection.warning);
                return;
            }


            DataGridView dgg = click_label;
            string tag_add = dgg.Tag.ToString();
            string hang_nae = dgg[1, click_row_idx].Value.ToString();
            string[] tag_add_split = tag_add.Split('_');

            int md_no = int.Parse(tag_add_split[4]);
            string yydd = tag_add_split[3];
            click_month = yydd.Split('.')[0]; // 12
            string yyil = get_yuil_from_idx(tag_add_split[2]);

            pop_edit_myschedule paea = new pop_edit_myschedule(yydd);

            paea.Yuil = yyil;
            paea.Come_nae = hang_nae;


            if (paea.ShowDialog() == DialogResult.OK)
            {
                string addnae = paea.Done_nae; // return 2개
                string outnae = paea.Come_nae;


                add_myschedule_nae(addnae, outnae, md_no);
                refresh_all();
                myschedule_changed = true;
            }

        }


        /// <summary>
        /// Deletes the selected personal entry after a Yes answer. Passing null as the added text
        /// still appends a null to the list, but string concatenation turns it into an empty piece,
        /// and Trim('レ') then removes the extra separator it leaves.
        /// </summary>
        void dell_myschedule_nae()
        {

            if (click_row_idx == -1) return;


            if (!Class1.IsConnectedToInternet())
            {
                show_popup_message("컴퓨터가 인터넷에 연결되지 않았습니다. 인터넷 연결을 확인하신 후에 다시 시도해 보세요.", kjuclass.Form1.image_selection.warning);
                return;
            }


            DataGridView dgg = click_label;
            string tag_add = dgg.Tag.ToString();
            string hang_nae = dgg[1, click_row_idx].Value.ToString();
            if (hang_nae == "") { return; }

            string[] tag_add_split = tag_add.Split('_');
            int md_no = int.Parse(tag_add_split[4]);


            // Substring(1) leaves out the leading flag character, so the question shows only the
            // entry text.
            string mess = "《 " + hang_nae.Substring(1) + " 》을 삭제하시겠습니까?";


            kjuclass.Form1 fom1 = new kjuclass.Form1(kjuclass.Form1.Win_type.Yes_or_no, true, mess, "예", "아니오", "취소", kjuclass.Form1.poptext_aligion.Center);

            fom1.kju_margin_x = 20;

            fom1.kju_image_view = true;
            fom1.kju_image_size = new Size(40, 40);
            fom1.kju_image = kjuclass.Form1.image_selection.qurstion_info;

            fom1.kju_Parent_location = this.Location;
            fom1.kju_Parent_size = this.Size;
            fom1.kju_X_move = -10;

            if (fom1.ShowDialog() == DialogResult.Yes)
            {
                add_myschedule_nae(null, hang_nae, md_no);
                refresh_all();
                myschedule_changed = true;
            }

            fom1.Dispose();
        }


        /// <summary>
        /// Sets an entry's first character to flag ("0" from 숨기기, "1" from 보이기) by swapping the
        /// old text for the reflagged text.
        /// </summary>
        void hide_myschedule_nae(string flag)
        {

            if (click_row_idx == -1) return;


            if (!Class1.IsConnectedToInternet())
            {
                show_popup_message("컴퓨터가 인터넷에 연결되지 않았습니다. 인터넷 연결을 확인하신 후에 다시 시도해 보세요.", kjuclass.Form1.image_selection.warning);
                return;
            }


            DataGridView dgg = click_label;
            string tag_add = dgg.Tag.ToString();
            string hang_nae = dgg[1, click_row_idx].Value.ToString();
            if (hang_nae == "") { return; }
            // With flag "0" an entry "1abc" becomes "0abc". The old text is removed and the new
            // one appended, so the entry also moves to the end of its slot.
            string hang_nae_come = flag + hang_nae.Substring(1);
            string[] tag_add_split = tag_add.Split('_');
            int md_no = int.Parse(tag_add_split[4]);

            add_myschedule_nae(hang_nae_come, hang_nae, md_no);
            refresh_all();
            myschedule_changed = true;
        }


        /// <summary>
        /// Updates one month of the memo record in myschedule[0]. That record holds twelve
        /// 'コ'-separated months, each a 'レ'-separated list. mm is a month number from 1, so "3"
        /// edits index 2. A record with fewer than twelve fields is replaced by twelve empty months
        /// before the edit.
        /// </summary>
        void input_memo_myschedule(List<string> addnae, List<string> outnae, string mm)
        {
            string s = myschedule[0];

            string[] tokk = s.Split('コ');
            if (tokk.Length < 12)
            {
                string[] xx = new string[12] { "", "", "", "", "", "", "", "", "", "", "", "" };
                tokk = xx;
            }
            // A value of mm outside 1 to 12 gives an index outside the array and throws.
            int mm_int = int.Parse(mm) - 1;

            string[] zj = tokk[mm_int].Split('レ');

            List<string> list = new List<string>(zj);


            if (outnae != null)
            {
                foreach (string nn in outnae)    // 삭제  
                {
                    // Each removal takes only the first equal item, so duplicates need one
                    // matching entry each in outnae.
                    int id_int = list.IndexOf(nn);
                    if (id_int != -1)
                    {
                        list.RemoveAt(id_int);
                    }
                }
            }

            if (addnae != null)
            {
                foreach (string nn in addnae)
                {
                    list.Add(nn);
                }
            }


            string k = "";
            for (int i = 0; i < list.Count; i++)
            {
                k = k + list[i] + "レ";
            }

            // Trim removes separators from both ends. This drops the trailing one added by the
            // loop and the leading one left by an empty first piece: an empty month split into
            // [""] plus an added "A" gives "レAレ", which trims to "A".
            k = k.Trim('レ');
            tokk[mm_int] = k;

            string not = "";
            for (int i = 0; i < tokk.Length; i++)
            {
                not = not + tokk[i] + "コ";
            }
            // Only the last 'コ' is cut here, so empty months inside or at the ends of the record
            // keep their places.
            not = not.Substring(0, not.Length - 1);   // 마지막 "コ" 글자 삭제     


            myschedule[0] = not;
        }



        /// <summary>
        /// Replaces texts in the 'レ'-separated list at myschedule[idx]: every item in outnae is
        /// removed once, then every item in addnae is appended.
        /// </summary>
        void edit_myschedule_nae(List<string> addnae, List<string> outnae, int idx)
        {
            string s = myschedule[idx];

            string[] tokk = s.Split('レ');
            List<string> list = new List<string>(tokk);

            if (outnae != null)
            {
                foreach (string nn in outnae)    // 삭제  
                {
                    int id_int = list.IndexOf(nn);
                    if (id_int != -1)
                    {
                        list.RemoveAt(id_int);
                    }
                }
            }

            if (addnae != null)
            {
                foreach (string nn in addnae)
                {
                    list.Add(nn);
                }
            }



            string k = "";
            for (int i = 0; i < list.Count; i++)
            {
                k = k + list[i] + "レ";
            }

            k = k.Trim('レ');
            myschedule[idx] = k;

        }





        /// <summary>
        /// Wraps single texts in one-item lists for the list overload. A null on either side
        /// becomes a one-item list holding null and not a null list, which is why the null cases in
        /// the other methods behave as described there.
        /// </summary>
        void add_myschedule_nae(string addnae, string outnae, int idx)
        {
            List<string> addnae2 = new List<string>();
            List<string> outnae2 = new List<string>();

            addnae2.Add(addnae);
            outnae2.Add(outnae);
            add_myschedule_nae(addnae2, outnae2, idx);
        }

        /// <summary>
        /// The list overload removes every outnae item once, appends every addnae item and joins
        /// the result with 'レ'. For a slot "aレb" with outnae ["b"] and addnae ["c"] the result is
        /// "aレc". An empty slot splits to [""], and the final Trim removes the separator that this
        /// empty piece would leave.
        /// </summary>
        void add_myschedule_nae(List<string> addnae, List<string> outnae, int idx)
        {
            string s = myschedule[idx];

            string[] tokk = s.Split('レ');
            List<string> list = new List<string>(tokk);

            if (outnae != null)
            {
                foreach (string nn in outnae)    // 삭제  
                {
                    int id_int = list.IndexOf(nn);
                    if (id_int != -1)
                    {
                        list.RemoveAt(id_int);
                    }
                }
            }

            if (addnae != null)
            {
                foreach (string nn in addnae)
                {
                    list.Add(nn);
                }
            }



            string k = "";
            for (int i = 0; i < list.Count; i++)
            {
                k = k + list[i] + "レ";
            }

            k = k.Trim('レ');
            myschedule[idx] = k;
        }




        void upload_myschedule_all()
        {



            // Nothing is sent unless an edit since the last upload set myschedule_changed. The
            // flag is not cleared here.
            if (!myschedule_changed) { return; }
            bool called = true;
            // The text sent has three sections divided by 'ム': the myschedule slots joined by 'ヲ',
            // then the hidden keys joined by 'レ', then the done file names joined by 'レ'. For
            // slots ["x","y"], hidden keys ["a",""] and no done names it is "xヲyムaム".
            StringBuilder stb = new StringBuilder();
            for (int i = 0; i < myschedule.Count; i++)
            {
                // called marks the first item of a section, so separators go only between items.
                // Empty slots are kept so slot numbers stay in place, while empty hidden and done
                // keys are skipped.
                if (called)
                {
                    stb.Append(myschedule[i]);
                    called = false;
                }
                else
                {
                    stb.Append("ヲ" + myschedule[i]);
                }


            }

            called = true;
            stb.Append("ム");


            for (int i = 0; i < my_donegongmun.Count; i++)
            {
                if (my_donegongmun[i] != "")
                {
                    if (called)
                    {
                        stb.Append(my_donegongmun[i]);
                        called = false;
                    }
                    else
                    {
                        stb.Append("レ" + my_donegongmun[i]);
                    }
                }
            }

            called = true;
            stb.Append("ム");

            for (int i = 0; i < my_donegongmun_ok.Count; i++)
            {
                if (my_donegongmun_ok[i] != "")
                {
                    if (called)
                    {
                        stb.Append(my_donegongmun_ok[i]);
                        called = false;
                    }
                    else
                    {
                        stb.Append("レ" + my_donegongmun_ok[i]);
                    }
                }

            }

            web_hamsu.Form1 kf = new web_hamsu.Form1(1);
            // The whole text replaces the file at g_server_my in one call. A failure only shows an
            // error message, and the lists stay in memory.
            if (!kf.edit_web_textfile(g_server_my, stb.ToString()))
            {
                show_popup_message("일정을 웹서버에 올리는 데 실패했습니다.", kjuclass.Form1.image_selection.error);
            }
            kf.Dispose();
        }




        /// <summary>
        /// Each checkbox sets its display flag. stok gates the redraw, so these handlers do not
        /// redraw before stok is set.
        /// </summary>
        private void checkBox_hideview_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox_hideview.Checked)
            {
                show_hide_gongmun = true;
            }
            else
            {
                show_hide_gongmun = false;
            }

            if (stok)
            {
                refresh_all();
            }
        }

        private void checkBox_done_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox_done.Checked)
            {
                show_done_gongmun = true;
            }
            else
            {
                show_done_gongmun = false;
            }
            if (stok)
            {
                refresh_all();
            }
        }

        private void checkBox_gongji_CheckedChanged(object sender, EventArgs e)
        {
            // The same checkbox controls show_41 when the joungryu field is "2" and show_hakgongji
            // otherwise.
            if (joungryu == "2")
            {
                if (checkBox_gongji.Checked)
                {
                    show_41 = true;
                }
                else
                {
                    show_41 = false;
                }
            }
            else
            {
                if (checkBox_gongji.Checked)
                {
                    show_hakgongji = true;
                }
                else
                {
                    show_hakgongji = false;
                }
            }
            if (stok)
            {
                refresh_all();
            }
        }



        void set_mymode_view()
        {
        }
        /// <summary>
        /// Chooses which kinds of content the view shows. Every show flag is cleared first, then
        /// idx 1 turns all of them on, 2 to 7 turn on fixed subsets, and 0 loads the saved options.
        /// Any other value leaves every flag off.
        /// </summary>
        void set_mymode_view(int idx)
        {
            show_gongmun = false;
            show_bokmu = false;
            show_hangsa = false;
            show_hangsa_g = false;
            show_myschedule = false;
            show_replygongmun = false;
            show_replygongmun_my = false;
            show_gongjimemo = false;
            show_gongmunschedule = false;

            if (idx == 0)
            {
                load_my_view_option(true);
            }
            else if (idx == 1)
            {
                show_gongmun = true;
                show_bokmu = true;
                show_hangsa = true;
                show_hangsa_g = true;
                show_myschedule = true;
                show_replygongmun = true;
                show_replygongmun_my = true;
                show_gongjimemo = true;
                show_gongmunschedule = true;

            }
            else if (idx == 2)
            {
                show_gongmun = true;
                show_myschedule = true;
            }
            else if (idx == 3)
            {
                show_gongmun = true;
                show_gongjimemo = true;
            }
            else if (idx == 4)
            {
                show_gongmun = true;
                show_replygongmun = true;
                show_replygongmun_my = true;
            }

            else if (idx == 5)
            {
                show_gongmun = true;
                show_gongmunschedule = true;
            }
            else if (idx == 6)
            {
                show_bokmu = true;
            }
            else if (idx == 7)
            {
                show_hangsa = true;
                show_hangsa_g = true;
            }

        }





        /// <summary>
        /// Lets the user pick which personal schedule kinds are shown and saves the choice as a
        /// flag string under setm/myscheduleview in smm.ini.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            pop_myschedule_view_setting plvs = new pop_myschedule_view_setting();

            string view_flags = inicls.IniControl.getIni(".\\smm.ini", "setm", "myscheduleview");

            // When getIni returns "error" the dialog starts from "111111", six characters.
            // load_my_view_option below treats any string shorter than nine characters as missing.
            if(view_flags == "error") view_flags = "111111";  // (안내,기념,초대,휴가,축하,모임,휴강,보강,약속 )

            plvs.G_server = view_flags;

            if (plvs.ShowDialog() == DialogResult.OK)
            {
                string new_flags = plvs.G_server;

                inicls.IniControl.setIni(".\\smm.ini", "setm", "myscheduleview", new_flags);

                // The index is set to 0 before the options are reloaded, which matches the idx 0
                // branch of set_mymode_view, the one that loads saved options.
                comboBox_s1.SelectedIndex = 0;

                // load_my_view_option only checks labels, and the view is saved from the labels on close.
                reset_toolstriplabels();
                load_my_view_option(new_flags, true);
                refresh_all();
            }
        }
        /// <summary>
        /// Reads the saved view flags and hands them to the overload that applies them. Outside
        /// mymode it returns without reading. A missing value ("error") or one shorter than nine
        /// characters is replaced by nine "1"s, so every kind is shown.
        /// </summary>
        void load_my_view_option(bool checkdok)
        {
            if (mymode == false)
            {
                return;
            }

            string view_flags = inicls.IniControl.getIni(".\\smm.ini", "setm", "myscheduleview");

            if (view_flags == "error" || view_flags.Length < 9)
            {
                view_flags = "111111111";  // (안내,기념,초대,휴가,축하,모임,휴강,보강,약속 )
            }

            load_my_view_option(view_flags, checkdok);
        }


    }


         
 }
