/*
 * Reads and writes per-week schedule text on the web server through web_hamsu.Form1. A week is
 * seven day slots joined by 'ヲ', each slot holds entries joined by 'レ', and "ロ" is used as the
 * no-content or failure marker. The picture-box buttons step comboBox1, and refresh_all checks the
 * internet connection and passes that month to set_label_tag. Printing pads the month lists with
 * set_fend_mmdd, can trim them to the month with fix_month_only_print_array, and hands them to
 * monthp.Form1. Right-clicking a day grid records its tag fields in the click_* fields, and
 * drag-drop uses label tags to move or copy an entry, either in the personal schedule or by
 * rewriting one or two week files on the server.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace dravalio.schoolmaster.month_gongmun
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Reads a week file (g_server + weekt + g) and a second file in one server call. The
        /// second file sits in the folder named by the first two characters of morefile, so
        /// morefile needs at least two characters. The reply is expected as two parts split by '$':
        /// the week part is normalized to seven slots by check_fix_weeknae and the second part is
        /// passed through.
        /// </summary>
        private string load_weekt_nae_morefilenae(string weekt,web_hamsu.Form1 webham,string morefile)
        {
            string folder = morefile.Substring(0,2);
            string nae = webham.read_web_textfile22_nae(
                this.g_server + weekt + this.g,this.g_server + folder + "/" + morefile);
            // A "ロ" reply, or one with no '$' separator, yields "ロ", which callers treat as a
            // failed read.
            if (nae == "ロ")
            {
                nae = "ロ";
            }
            else if (!nae.Contains('$'))
            {
                nae = "ロ";
            }
            else
            {
                // Only the first two '$' pieces are kept; a reply "aヲb$x" becomes "aヲbヲヲヲヲヲ$x".
                string[] splitString = nae.Split('$');
                nae =  this.check_fix_weeknae(splitString[0]) + "$" + splitString[1];
            }
            return nae;
        }
        /// <summary>
        /// Convenience overload that opens its own web_hamsu.Form1, delegates to the two-argument
        /// overload and disposes the helper afterwards.
        /// </summary>
        private string read_morefilenae(string morefile)
        {
            //파일명만 입력했을 때
            web_hamsu.Form1 webham = new web_hamsu.Form1(1);
            string nae = this.read_morefilenae(morefile,webham);
            webham.Dispose();
            return nae;
        }
        /// <summary>
        /// Reads the file from the folder named by the first two characters of morefile. The
        /// content is accepted only when it contains a 'ヲ' slot separator or the text "#0"; any
        /// other content comes back as "ロ".
        /// </summary>
        private string read_morefilenae(string morefile, web_hamsu.Form1 webham)
        {
            //파일명만 입력했을 때
            string folder = morefile.Substring(0, 2);
            string nae = webham.read_web_textfile_nae(this.g_server + folder + "/" + morefile);
            if (nae.Contains("ヲ") || nae.Contains("#0"))
            {
                return nae;
            }
            else
            {
                return "ロ";
            }
        }
        /// <summary>
        /// Overwrites the week file for weekt with nae and returns the helper's success flag; the
        /// callers here show the connection-failure popup on false.
        /// </summary>
        private bool upload_weekt_nae(string weekt, string nae, web_hamsu.Form1 webham)
        {
            if (webham.edit_web_textfile(g_server + weekt + g, nae))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Writes two week files through a single helper call, used when a move changes both the
        /// source and the target week; the result is that call's success flag.
        /// </summary>
        private bool upload_weekt_nae2(string weekt, string nae,string weekt2, string nae2, web_hamsu.Form1 webham)
        {
            if (webham.edit_web_textfile2(g_server + weekt + g, nae,g_server + weekt2 + g, nae2))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Guarantees exactly seven 'ヲ'-separated day slots: "&amp;" expands to seven empty slots,
        /// shorter strings are padded with empty slots and longer ones are cut to their first
        /// seven. Example: "aヲb" splits into two parts, the loop builds "aヲbヲヲヲヲヲヲ", and the
        /// Substring drops the last separator, giving "aヲbヲヲヲヲヲ". An empty string becomes six
        /// separators.
        /// </summary>
        private string check_fix_weeknae(string weeknae)
        {
            //토요휴업설정에 따른 읽어낸 주 스트링 보정
            // & --> ヲヲヲヲヲヲ 6개
            if (weeknae == "&")
            {
                return "ヲヲヲヲヲヲ";
            }
            string sourceweeknae = weeknae;
            string[] arr = sourceweeknae.Split('ヲ');
            if (arr.Length != 7)
            {
                List<string> ls = new List<string>(arr);
                sourceweeknae = "";
                for (int i = 0; i < 7; i++)
                {
                    if (ls.Count > i)
                    {
                        sourceweeknae += ls[i] + "ヲ";
                    }
                    else
                    {
                        sourceweeknae += "ヲ";
                    }
                }
                // Each pass appended one trailing separator, so the last one is removed to leave
                // six separators between seven slots.
                sourceweeknae = sourceweeknae.Substring(0, sourceweeknae.Length - 1);
            }
            return sourceweeknae;

        }
        /// <summary>
        /// Shows the _c image of pictureBox1 only while comboBox1 is not on its last item; the
        /// selection itself changes on MouseUp.
        /// </summary>
        private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
        {
            if (this.comboBox1.SelectedIndex < this.comboBox1.Items.Count - 1)
            {
                this.pictureBox1.Image = global::dravalio.schoolmaster.month_gongmun.Properties.Resources.blue02_next_c;
            }
        }
        /// <summary>
        /// On release, advances comboBox1 by one item, which fires its selection handler. On the
        /// last item the button switches to the _g image instead.
        /// </summary>
        private void pictureBox1_MouseUp(object sender, MouseEventArgs e)
        {
            if (this.comboBox1.SelectedIndex < this.comboBox1.Items.Count - 1)
            {
                this.pictureBox1.Image = global::dravalio.schoolmaster.month_gongmun.Properties.Resources.blue02_next;
                this.comboBox1.SelectedIndex = this.comboBox1.SelectedIndex + 1;
            }
            else
            {
                this.pictureBox1.Image = global::dravalio.schoolmaster.month_gongmun.Properties.Resources.blue02_next_g;
            }
        }
        /// <summary>
        /// Mirror of pictureBox1 for the other direction: the _c image appears only when comboBox1
        /// is past its first item.
        /// </summary>
        private void pictureBox2_MouseDown(object sender, MouseEventArgs e)
        {
            if (this.comboBox1.SelectedIndex > 0)
            {
                this.pictureBox2.Image = global::dravalio.schoolmaster.month_gongmun.Properties.Resources.blue02_back_c;
            }
        }
        /// <summary>
        /// On release, steps comboBox1 back one item, or shows the _g image when it is already at
        /// index 0.
        /// </summary>
        private void pictureBox2_MouseUp(object sender, MouseEventArgs e)
        {
            if (this.comboBox1.SelectedIndex > 0)
            {
                this.pictureBox2.Image = global::dravalio.schoolmaster.month_gongmun.Properties.Resources.blue02_back;
                this.comboBox1.SelectedIndex = this.comboBox1.SelectedIndex - 1;
            }
            else
            {
                this.pictureBox2.Image = global::dravalio.schoolmaster.month_gongmun.Properties.Resources.blue02_back_g;
            }
        }
        /// <summary>
        /// Sets both buttons from comboBox1's position: pictureBox2 gets its normal image only past
        /// index 0 and pictureBox1 only before the last item; otherwise each gets its _g image.
        /// </summary>
        private void set_picturebox_color()
        {
            if (this.comboBox1.SelectedIndex > 0)
            {
                this.pictureBox2.Image = global::dravalio.schoolmaster.month_gongmun.Properties.Resources.blue02_back;
            }
            else
            {
                this.pictureBox2.Image = global::dravalio.schoolmaster.month_gongmun.Properties.Resources.blue02_back_g;
            }
            if (this.comboBox1.SelectedIndex < this.comboBox1.Items.Count - 1)
            {
                this.pictureBox1.Image = global::dravalio.schoolmaster.month_gongmun.Properties.Resources.blue02_next;
            }
            else
            {
                this.pictureBox1.Image = global::dravalio.schoolmaster.month_gongmun.Properties.Resources.blue02_next_g;
            }
        }
        /// <summary>
        /// Opens contextMenuStrip2 near the cursor. The screen position minus the form's screen
        /// location gives a point relative to the form, which is then shifted by the fixed offsets
        /// +6 and -40.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            Point mouse_pos = Control.MousePosition;
            Point to_point = new Point(mouse_pos.X - this.Location.X + 6, Control.MousePosition.Y - this.Location.Y - 40);
            this.contextMenuStrip2.Show(this,to_point);
        }
        /// <summary>
        /// Saves the calendar-layout month plan through monthp.Form1.save_monthp_hml. set_fend_mmdd
        /// runs first so the date lists fill whole weeks, and the notice label's placeholder "[ 공지
        /// 사항 ]" is sent as an empty notice.
        /// </summary>
        private void 달력형태ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            set_fend_mmdd();
            string gongji_nae = this.label_gongji.Text;
            if (gongji_nae == "[ 공지 사항 ]")
            {
                gongji_nae = "";
            }
            string tit = this.get_joungryu_title_from_headd();
            monthp.Form1 m = new monthp.Form1();
            // With print_month set, the _m lists, which blank days outside the month, are rebuilt
            // and sent in place of the full lists.
            if (this.print_month)
            {
                this.fix_month_only_print_array();
                m.save_monthp_hml(this.monthnow,this.month_dd_m,this.month_naep_m,this.month_ilsu_m,
                    this.weektarr,gongji_nae,tit);
            }
            else
            {
                m.save_monthp_hml(this.monthnow, this.month_dd, this.month_naep, this.month_ilsu, 
                    this.weektarr, gongji_nae, tit);
            }
        }
        /// <summary>
        /// Same flow as the calendar layout, but saves the vertical layout with save_monthp_se_hml,
        /// which takes the weekday list instead of weektarr.
        /// </summary>
        private void 세로형태ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            set_fend_mmdd();
            string gongji_nae = this.label_gongji.Text;
            if (gongji_nae == "[ 공지 사항 ]")
            {
                gongji_nae = "";
            }
            string tit = this.get_joungryu_title_from_headd();
            monthp.Form1 m = new monthp.Form1();
            if (this.print_month)
            {
                this.fix_month_only_print_array();
                m.save_monthp_se_hml(this.monthnow, this.month_dd_m, this.month_yuil_m,this.month_naep_m, this.month_ilsu_m, gongji_nae, tit);
            }
            else
            {
                m.save_monthp_se_hml(this.monthnow, this.month_dd, this.month_yuil, this.month_naep, this.month_ilsu, gongji_nae, tit);
            }
        }
        /// <summary>
        /// Builds the "_m" print lists. Leading days whose first-week labels are Silver (outside
        /// the month) get "ロ" for date, content and day count, but keep their weekday. Days from
        /// the first Silver or hidden label at index 7 or later are blanked in the same way, their
        /// weekday too.
        /// </summary>
        private void fix_month_only_print_array()
        {
            // sidx is the count of Silver labels among the first seven, and that many leading
            // entries are blanked; the count is used, not the positions. Example: labels 0-2
            // Silver gives sidx = 3.
            int sidx = 0;
            int eidx = 0;
            for (int i = 0; i < 7; i++)
            {
                if (this.labelarr_nae[i].BackColor == Color.Silver)
                {
                    sidx++;
                }
            }
            // eidx is the first label from index 7 on that is Silver or hidden. Example: with sidx
            // = 3 and label 33 the first such label, entries 3-32 are copied and entries from 33
            // on become "ロ".
            for (int i = 7; i < this.labelarr_nae.Length; i++)
            {
                if (this.labelarr_nae[i].BackColor == Color.Silver || !this.labelarr_nae[i].Visible)
                {
                    eidx = i;
                    break;
                }
            }
            // The _m lists are rebuilt from scratch on every call, so repeated printing does not
            // accumulate entries.
            this.month_dd_m.Clear();
            this.month_yuil_m.Clear();
            this.month_naep_m.Clear();
            this.month_ilsu_m.Clear();
            for (int i = 0; i < sidx; i++)
            {
                this.month_naep_m.Add("ロ");
                this.month_dd_m.Add("ロ");
                this.month_ilsu_m.Add("ロ");
                this.month_yuil_m.Add(this.month_yuil[i]);
            }
            // Copies in-month days; month_dd, month_yuil, month_naep and month_ilsu must each hold
            // at least eidx entries.
            for (int i = sidx; i < eidx; i++)
            {
                this.month_dd_m.Add(this.month_dd[i]);
                this.month_yuil_m.Add(this.month_yuil[i]);
                this.month_naep_m.Add(this.month_naep[i]);
                this.month_ilsu_m.Add(this.month_ilsu[i]);
            }
            for (int i = eidx; i < this.month_dd.Count; i++)
            {
                this.month_naep_m.Add("ロ");
                this.month_dd_m.Add("ロ");
                this.month_ilsu_m.Add("ロ");
                this.month_yuil_m.Add("ロ");
            }
        }
        /// <summary>
        /// Maps the header symbol to the title key passed to monthp.Form1: '◆' gives "titleg", '▶'
        /// "titleb", '●' "titlei", and any other value "title".
        /// </summary>
        private string get_joungryu_title_from_headd()
        {
            if (this.headd == "◆")
            {
                return "titleg";
            }
            else if (this.headd == "▶")
            {
                return "titleb";
            }
            else if (this.headd == "●")
            {
                return "titlei";
            }
            else
            {
                return "title";
            }
        }
        /// <summary>
        /// Calls save_ini, then opens the print-format dialog for the current month and category.
        /// The category code maps to a label: "1" is 공문, "2" 복무, "4" 행사, and anything else 일정.
        /// </summary>
        private void button43_Click(object sender, EventArgs e)
        {
            this.save_ini();
            string joungryu = "일정";
            if (this.joungryu == "1")
            {
                joungryu = "공문";
            }
            else if (this.joungryu == "2")
            {
                joungryu = "복무";
            }
            else if (this.joungryu == "4")
            {
                joungryu = "행사";
            }
            dravalio.schoolmaster.set_printyangsic_monthplan.Form1 p = new dravalio.schoolmaster.set_printyangsic_monthplan.Form1();
            p.Come_month = this.comboBox1.Text;
            p.Joungryu = joungryu;
            if(p.ShowDialog() == DialogResult.OK)
            {
                // On OK, set_printending runs. When the dialog reports Changed_toyohuupil and the
                // category code is "3" or "4", the new Checkd_toyohuupil value is stored, settings
                // are reloaded and the view is refreshed.
                this.set_printending();
                if (p.Changed_toyohuupil)
                {
                    if (this.joungryu == "4" || this.joungryu == "3")
                    {
                        this.show_toyohuupil = p.Checkd_toyohuupil;
                        this.load_ini();
                        this.refresh_all();
                    }
                }
            }

        }
        /// <summary>
        /// Pads month_dd, month_ilsu and month_yuil with "ロ" so the last week is complete. The
        /// early return stops a second call from padding again once month_dd holds seven entries
        /// per item of weektarr.
        /// </summary>
        private void set_fend_mmdd()
        {
            int trequire = 7 * weektarr.Count;
            if (this.month_dd.Count == trequire)
            {
                return;
            }
            int idx = 0;
            // The last visible label's tag gives the weekday index in its third '_' field.
            // Example: field "4" gives fidx = 6 - 4 = 2 placeholders. If no label is visible, idx
            // stays 0 and six are added.
            for (int i = this.labelarr_nae.Length - 1; i >= 0; i--)
            {
                if (this.labelarr_nae[i].Visible)
                {
                    string[] tag_arr = this.labelarr_nae[i].Tag.ToString().Split('_');
                    idx = int.Parse(tag_arr[2]);
                    break;
                }
            }
            int fidx = 6 - idx;
            for (int i = 0; i < fidx; i++)
            {
                this.month_dd.Add("ロ");
                this.month_ilsu.Add("ロ");
                this.month_yuil.Add("ロ");
            }
            // month_naep gets the same padding only when its length differs from month_dd's padded
            // length.
            if (this.month_naep.Count != this.month_dd.Count)
            {
                for (int i = 0; i < fidx; i++)
                {
                    this.month_naep.Add("ロ");
                }
            }
        }
        /// <summary>
        /// Rewrites each day's 'レ'-separated entries, in place, into printable text. The day's
        /// school-calendar rows (♥, ☞) come first, as the cell shows them. Duty entries ("▶") and
        /// document entries ("◆") are kept only when their category is switched on and the fields
        /// split by 'コ' match the filter boxes; events ("●") are kept, as the cell writes them,
        /// while the events view is on. Other entries are dropped. Empty entries keep their 'レ'
        /// so that line positions are preserved.
        /// </summary>
        private void conv_print_yangsic(List<string> come_month_naep)
        {

            for(int i=0;i<come_month_naep.Count;i++)
            {
                string onedaysun = come_month_naep[i];
                // The day's month_hangsa_nae entry, when present and neither "" nor "ロ", is put in
                // front. It is joined with 'レ' only if the day already has content.
                if (i < month_hangsa_nae.Count && month_hangsa_nae[i] != "" && month_hangsa_nae[i] != "ロ")
                {
                    onedaysun = month_hangsa_nae[i] + (onedaysun == "" ? "" : "レ" + onedaysun);
                }
                string[] entries = onedaysun.Split('レ');
                string kep = "";
                for (int j = 0; j < entries.Length; j++)
                {
                    string r = entries[j];
                    if (r != "")
                    {
                        // Entries starting with '♥' or '☞' are always kept unchanged.
                        if (r[0] == '♥' || r[0] == '☞')
                        {
                            kep = kep + r + "レ";
                        }
                        else if (r[0] == '●')
                        {
                            // Events need more than two characters, and the character at index 1
                            // is dropped, so "●_abc" prints as "●abc".
                            if (this.show_hangsa && r.Length > 2)
                            {
                                kep = kep + "●" + r.Substring(2) + "レ";
                            }
                        }
                        else if(r[0] == '▶')
                        {
                            // Duty entries need at least four 'コ' fields. The s1 filter is matched
                            // against field 1, s2 against field 0 and s3 against field 2, all as
                            // substrings. A kept "▶AコBコCコD" prints as "▶A(B:C,D)".
                            string[] fields = r.Split('コ');
                            if(this.show_bokmu)
                            if(fields.Length >= 4)
                            {
                                string s11 = this.conv_filter(this.comboBox_s1.Text.Trim());
                                string s22 = this.conv_filter(this.comboBox_s2.Text.Trim());
                                string s33 = this.conv_filter(this.comboBox_s3.Text.Trim());
                                if (fields[1].Contains(s11) && fields[0].Contains(s22) && fields[2].Contains(s33))
                                {
                                    kep = kep + fields[0] + "(" + fields[1] + ":" + fields[2] + "," + fields[3] + ")" + "レ";                              
                                }
                             }
                        }
                        else if (r[0] == '◆')
                        {
                            string[] fields = r.Split('コ');
                            if (this.show_gongmun)
                            if (fields.Length >= 4)
                            {
                                // Field 3 equal to "1" marks a completed document: it is prefixed
                                // "<완료>" and kept only when show_done_gongmun is set. Any other
                                // value keeps the '◆' prefix and needs show_going_gongmun.
                                string da = "◆";
                                if (fields[3] == "1")
                                {
                                    da = "<완료>";
                                }
                                bool isok = false;
                                if (fields[3] == "1")
                                {
                                    if (this.show_done_gongmun)
                                    {
                                        isok = true;
                                    }
                                }
                                else
                                {
                                    if (this.show_going_gongmun)
                                    {
                                        isok = true;
                                    }
                                }
                                if (isok)
                                {
                                    // Here s3 is matched against field 0 and s2 against field 1.
                                    // s1 is not applied; for documents, the s1 selection sets the
                                    // done and in-progress flags in
                                    // comboBox_s1_SelectedIndexChanged.
                                    string s22 = this.conv_filter(this.comboBox_s2.Text.Trim());
                                    string s33 = this.conv_filter(this.comboBox_s3.Text.Trim());
                                    if (fields[0].Contains(s33) && fields[1].Contains(s22))
                                    {
                                        kep = kep + da + fields[0] + "(" + fields[1] + ")" + "レ";
                                    }
                                }
                            }
                        }

                    }
                    else
                    {
                        // An empty entry still adds its separator, so kept entries "a", "" and "b"
                        // give "aレレb" and the blank line stays.
                        kep += "レ";
                    }
                }
                // Every kept entry ends in 'レ', so one trailing separator is cut; a day with
                // nothing kept ends up as "".
                if (kep != "")
                {
                    kep = kep.Substring(0, kep.Length - 1);
                }
                come_month_naep[i] = kep;
            }
        }
        /// <summary>
        /// Shows a modal kjuclass.Form1 message with the given icon, passing this form's location
        /// and size as its parent geometry, and disposes it after it closes.
        /// </summary>
        private void show_popup_message(string message,kjuclass.Form1.image_selection icon)
        {
            kjuclass.Form1 f = new kjuclass.Form1(
                1, true,message, "확 인", "아니오", "취소", kjuclass.Form1.poptext_aligion.middle_left);
            f.kju_margin_x = 20;
            f.kju_image_view = true;
            f.kju_image_size = new Size(40, 40);
            f.kju_image = icon;
            f.kju_Parent_location = this.Location;
            f.kju_Parent_size = this.Size;
            f.kju_X_move = -10;
            f.ShowDialog();
            f.Dispose();
        }
        private void button_refresh_Click(object sender, EventArgs e)
        {
            this.refresh_all();
        }
        /// <summary>
        /// Reloads the month shown in comboBox1. Nothing happens while anyok is set, and with no
        /// internet connection only a popup appears. The "월" suffix is removed, so "3월" reaches
        /// set_label_tag as "3".
        /// </summary>
        private void refresh_all()
        {
            if (this.anyok)
            {
                return;
            }
            else if (!smhamsu.Class1.IsConnectedToInternet())
            {
                this.show_popup_message("컴퓨터가 인터넷에 연결되지 않았습니다. 인터넷 연결을 확인하신 후에 다시 시도해 보세요.",kjuclass.Form1.image_selection.information);
                return;
            }
            this.set_label_tag(this.comboBox1.Text.Replace("월",""));
        }
        private void refresh()
        {
            refresh_all();
        }
        /// <summary>
        /// On closing, starts "ssmain.dll" as a process without the shell. Any exception from the
        /// launch is swallowed, so closing goes on.
        /// </summary>
        private void Form1_FormClosed(object sender, FormClosedEventArgs e)
        {
            //학교경영
            try
            {
                Process p = new Process();
                p.StartInfo.FileName = "ssmain.dll";
                p.StartInfo.UseShellExecute = false;
                p.Start();
            }
            catch { }

        }
        /// <summary>
        /// Each read_filenaeN_php_form wrapper opens a web_hamsu.Form1, passes its N paths to the
        /// matching read_web_textfileN_nae call, disposes the helper and returns the reply
        /// unchanged.
        /// </summary>
        private string read_filenae4_php_form(string dirfromschool1, string dirfromschool2,
            string dirfromschool3, string dirfromschool4)
        {
            web_hamsu.Form1 webham = new web_hamsu.Form1(1);
            string s = webham.read_web_textfile4_nae(dirfromschool1, dirfromschool2,
                dirfromschool3, dirfromschool4);
            webham.Dispose();
            return s;
        }
        /// <summary>
        /// Five-path variant of the same wrapper.
        /// </summary>
        private string read_filenae5_php_form(string dirfromschool1, string dirfromschool2,
            string dirfromschool3, string dirfromschool4, string dirfromschool5)
        {
            web_hamsu.Form1 webham = new web_hamsu.Form1(1);
            string s = webham.read_web_textfile5_nae(dirfromschool1, dirfromschool2,
                dirfromschool3, dirfromschool4,dirfromschool5);
            webham.Dispose();
            return s;
        }
        /// <summary>
        /// Six-path variant of the same wrapper.
        /// </summary>
        private string read_filenae6_php_form(string dirfromschool1, string dirfromschool2,
            string dirfromschool3, string dirfromschool4, string dirfromschool5,string dirfromschool6)
        {
            web_hamsu.Form1 webham = new web_hamsu.Form1(1);
            string s = webham.read_web_textfile6_nae(dirfromschool1, dirfromschool2,
                dirfromschool3, dirfromschool4, dirfromschool5, dirfromschool6);
            webham.Dispose();
            return s;
        }
        /// <summary>
        /// Seven-path variant of the same wrapper.
        /// </summary>
        private string read_filenae7_php_form(string dirfromschool1, string dirfromschool2,
            string dirfromschool3, string dirfromschool4, string dirfromschool5, string dirfromschool6,
            string dirfromschool7)
        {
            web_hamsu.Form1 webham = new web_hamsu.Form1(1);
            string s = webham.read_web_textfile7_nae(dirfromschool1, dirfromschool2,
                dirfromschool3, dirfromschool4, dirfromschool5, dirfromschool6, dirfromschool7);
            webham.Dispose();
            return s;
        }
        /// <summary>
        /// Puts the helper scripts for the multi-file reads on the server, and returns silently
        /// when offline. The presence of read_filenae7.php alone decides whether all six scripts
        /// from sdb\ini are uploaded together; up_file shows the progress messages.
        /// </summary>
        private void make_readnae_php()
        {
            if (!smhamsu.Class1.IsConnectedToInternet())
            {
                return;
            }
            web_hamsu.Form1 webham = new web_hamsu.Form1(1);
            // Exceptions from the check or the upload are swallowed, and the helper is disposed in
            // either case.
            try
            {
                if (!webham.file_exist("read_filenae7.php"))
                {
                    List<string> lls = new List<string>();
                    lls.Add(@"sdb\ini\read_filenae22.php");
                    lls.Add(@"sdb\ini\read_filenae4.php");
                    lls.Add(@"sdb\ini\read_filenae5.php");
                    lls.Add(@"sdb\ini\read_filenae6.php");
                    lls.Add(@"sdb\ini\read_filenae7.php");
                    lls.Add(@"sdb\ini\makedir_upfile.php");
                    webham.up_file("", lls, "공유작업을 위한 기초작업을 하고 있습니다.", "기초작업을 완료했습니다.");
                }
            }
            catch
            {
            }
            webham.Dispose();
        }
        /// <summary>
        /// Copies the checkbox state into show_done_gongmun; the view is refreshed only once stok
        /// is set.
        /// </summary>
        private void checkBox_donegongmun_CheckedChanged(object sender, EventArgs e)
        {
            if (this.checkBox_donegongmun.Checked)
            {
                this.show_done_gongmun = true;
            }
            else
            {
                this.show_done_gongmun = false;
            }
            if (this.stok) { this.refresh_all(); }
        }
        /// <summary>
        /// Shared by the filter combo boxes, which are told apart by Tag. In mymode, the "s1" box
        /// calls set_mymode_view and saves its options before the refresh below. Any other box runs
        /// search_myschedule and returns without refreshing.
        /// </summary>
        private void comboBox_s1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.mymode)
            {
                ComboBox cbb = (ComboBox)sender;
                if (cbb.Tag.ToString() == "s1")
                {
                    this.set_mymode_view();
                    this.save_myschedule_option_ini();
                }
                else
                {
                    this.search_myschedule();
                    return;
                }
            }
            else
            {
                // Under the '◆' header, the s1 text picks which documents show: "완료공문" shows only
                // completed ones, "진행공문" only in-progress ones, and any other text both.
                if (this.headd == "◆")
                {
                    ComboBox cbb = (ComboBox)sender;
                    if (cbb.Tag.ToString() == "s1")
                    {
                        string ctx = cbb.Text;
                        if (ctx == "완료공문")
                        {
                            this.show_done_gongmun = true;
                            this.show_going_gongmun = false;
                        }
                        else if (ctx == "진행공문")
                        {
                            this.show_done_gongmun = false;
                            this.show_going_gongmun = true;
                        }
                        else
                        {
                            this.show_done_gongmun = true;
                            this.show_going_gongmun = true;
                        }
                    }
                }
            }
            // The refresh runs only once stok is set; focus then moves to label1.
            if (this.stok) { this.refresh_all(); }
            this.label1.Focus();
        }
        /// <summary>
        /// Enter runs the personal-schedule search in mymode; otherwise it refreshes the view, like
        /// a selection change does.
        /// </summary>
        private void comboBox_s1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                if (this.mymode)
                {
                    this.search_myschedule();
                }
                else
                {
                    if (this.stok) { this.refresh_all(); }
                    this.label1.Focus();
                }
            }
        }
       
        /// <summary>
        /// Zero-pads month and day to two characters each and joins them: "3" and "7" give "0307",
        /// and "12" and "25" give "1225". Longer values are not shortened, and an empty part stays
        /// empty.
        /// </summary>
        private string conv_two_mmdd(string todatm, string todayd)
        {
            string month = todatm;
            string mday = todayd;
            if (month.Length == 1)
            {
                month = "0" + month;
            }
            if (mday.Length == 1)
            {
                mday = "0" + mday;
            }
            return month + mday;
        }
        /// <summary>
        /// Hover highlight. enter_row records the row under the mouse, even -1 for headers. For
        /// real cells, the previously highlighted cell is deselected before the new one is
        /// selected. previousSelect holds the row in X and the column in Y.
        /// </summary>
        private void dataGridView_11_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView dg = (DataGridView)sender;
            int nColumn = e.ColumnIndex;
            int nRow = e.RowIndex;
            this.enter_row = e.RowIndex;

            if (nColumn >= 0 && nRow >= 0 && nRow < dg.Rows.Count)
            {
                // The catch ignores a stored position that is out of range for this grid.
                try { dg.Rows[previousSelect.X].Cells[previousSelect.Y].Selected = false; }
                catch { }
                dg.Rows[nRow].Cells[nColumn].Selected = true;
                previousSelect = new Point(nRow, nColumn);
            }
        }
        /// <summary>
        /// Clears the hover highlight and resets enter_row to -1 even if deselecting fails. While
        /// dn is set, an empty grid gets its background color back.
        /// </summary>
        private void dataGridView_11_MouseLeave(object sender, EventArgs e)
        {
            DataGridView dg = (DataGridView)sender;
            try { dg.Rows[previousSelect.X].Cells[previousSelect.Y].Selected = false; }
            catch { }
            finally
            {
                this.enter_row = -1;
            }
            if (this.dn)
            {
                if (dg.RowCount == 0)
                {
                    dg.BackgroundColor = this.gridview_backgroundcolor;
                }
            }
        }
        /// <summary>
        /// Grid sizes are recomputed only after stok is set.
        /// </summary>
        private void Form1_SizeChanged(object sender, EventArgs e)
        {
            if (!this.stok) return;
            this.set_gridview_size();
        }

        
        /// <summary>
        /// A right-click stores the grid. Except for the grid tagged "공지사항", its '_'-separated tag
        /// is also parsed: field 0 goes through get_label_rowidx into click_label_idx, field 1 into
        /// click_weekt, field 2 into click_yuilidx and field 3 into click_mmdd. The "공지사항" grid
        /// leaves the previous click_* values in place.
        /// </summary>
        private void dataGridView_11_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                this.click_label = (DataGridView)sender;
                if (this.click_label.Tag.ToString() != "공지사항")
                {
                    string[] arr = this.click_label.Tag.ToString().Split('_');
                    this.click_weekt = arr[1];
                    this.click_label_idx = this.get_label_rowidx(arr[0]);
                    this.click_yuilidx = int.Parse(arr[2]);
                    this.click_mmdd = arr[3];
                    // click_row_idx is the first selected cell's row, or -1 when the grid is empty
                    // or nothing is selected. In mymode, headd is set from the first character of
                    // that row's column 1, and headd then decides how a later drag-drop is routed.
                    if (this.click_label.RowCount >= 1 && this.click_label.SelectedCells.Count > 0)
                    {
                        this.click_row_idx = this.click_label.SelectedCells[0].RowIndex;
                        if (this.mymode)
                        {
                            string col_nae = this.click_label[1, this.click_row_idx].Value.ToString();
                            if (col_nae != "")
                            {
                                this.headd = col_nae[0].ToString();
                            }
                        }
                    }
                    else
                    {
                        this.click_row_idx = -1;
                    }
                }
                // The menu is built for this grid and shown only if the release is inside its
                // client area, using the same cursor offsets as button3_Click.
                if (this.click_label.ClientRectangle.Contains(e.Location))
                {
                    this.set_contextmenu3_item(this.click_label);
                    Point mouse_pos = Control.MousePosition;
                    Point to_point = new Point(mouse_pos.X - this.Location.X + 6, Control.MousePosition.Y - this.Location.Y - 40);
                    this.contextMenuStrip3.Show(this, to_point);
                }
            }
            else
            {
                // For other buttons, the first release while dn is false only sets dn and clears
                // mdown. Later releases reset the cursor.
                if (!this.dn)
                {
                    this.dn = true;
                    this.mdown = false;
                    return;
                }
                this.Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// Index overload: looks up both label tags and delegates. Dropping onto the same label
        /// does nothing and returns false.
        /// </summary>
        private bool do_dragdrop_work(int from_label_idx, int to_label_idx, string nae,bool copyy)
        {
            if (from_label_idx == to_label_idx) return false;
            string tag1 = this.labelarr_nae[from_label_idx].Tag.ToString();
            string tag2 = this.labelarr_nae[to_label_idx].Tag.ToString();
            return this.do_dragdrop_work(tag1, tag2, nae,copyy);
        }
        private bool do_dragdrop_work(string from_labeltag, string to_labeltag, string nae,bool copyy)
        {
            if (from_labeltag == to_labeltag) return false;
            // A '•' header routes to the personal schedule; any other header routes to the server
            // week files.
            if (this.headd == "•")
            {
                return this.do_dragdrop_work_myschedule(from_labeltag, to_labeltag, nae, copyy);
            }
            else
            {
                return this.do_dragdrop_work_other(from_labeltag, to_labeltag, nae, copyy);
            }
        }
        /// <summary>
        /// Tags are split on '_', and equal field 3 values return false without changes. Field 4 is
        /// an index into the personal schedule. The entry is passed as the first list for the
        /// target index and, on a move, as the second list for the source index. myschedule_changed
        /// is then set.
        /// </summary>
        private bool do_dragdrop_work_myschedule(string from_labeltag, string to_labeltag, string nae,bool copyy)
        {
            if (from_labeltag == to_labeltag) return false;
            string[] ar1 = from_labeltag.Split('_');
            string[] ar2 = to_labeltag.Split('_');
            if (ar1[3] == ar2[3]) return false;
            List<string> ar_memo = new List<string>();
            ar_memo.Add(nae);
            int n2 = int.Parse(ar2[4]);
            int n1 = int.Parse(ar1[4]);
            this.edit_myschedule_nae(ar_memo, null, n2);
            if (!copyy) this.edit_myschedule_nae(null, ar_memo, n1);
            this.myschedule_changed = true;
            return true;
        } 
        /// <summary>
        /// Works on the week files named by tag field 1, with field 2 as the day slot. Every
        /// failure after the helper is created shows the connection warning, disposes the helper
        /// and returns false.
        /// </summary>
        private bool do_dragdrop_work_other(string from_labeltag, string to_labeltag, string nae,bool copyy)
        {
            if (from_labeltag == to_labeltag) return false;
            string[] ar1 = from_labeltag.Split('_');
            string[] ar2 = to_labeltag.Split('_');
            if (ar1[3] == ar2[3]) return false;
            web_hamsu.Form1 webham = new web_hamsu.Form1(1);
            // Within one week, the file is read once, fix_sameweek rewrites both days, and a
            // single upload replaces it.
            if (ar1[1] == ar2[1])
            {
                string weeknae = this.load_weekt_nae(ar1[1], webham);
                if (weeknae == "ロ")
                {
                    this.show_popup_message("웹서버 접속에 실패했습니다.\r\n인터넷 연결을 확인하신 후에 다시 시도해 보세요",kjuclass.Form1.image_selection.warning);
                    webham.Dispose();
                    return false;
                }
                string fix_nae = this.fix_sameweek(weeknae, nae, int.Parse(ar1[2]), int.Parse(ar2[2]), copyy);
                if (!this.upload_weekt_nae(ar1[1], fix_nae, webham))
                {
                    this.show_popup_message("웹서버 접속에 실패했습니다.\r\n인터넷 연결을 확인하신 후에 다시 시도해 보세요", kjuclass.Form1.image_selection.warning);
                    webham.Dispose();
                    return false;
                }
            }
            else
            {
                // Across weeks, both files are read together; the reply holds the source week
                // before '$' and the target week after it.
                string weeknaes = this.load_weekt_nae2(ar1[1], ar2[1], webham);
                if (weeknaes == "ロ")
                {
                    this.show_popup_message("웹서버 접속에 실패했습니다.\r\n인터넷 연결을 확인하신 후에 다시 시도해 보세요",kjuclass.Form1.image_selection.warning);
                    webham.Dispose();
                    return false;
                }
                // A copy only inserts into the target and uploads that week. A move also deletes
                // from the source and uploads both weeks in one call.
                if (copyy)
                {
                    string[] arr = weeknaes.Split('$');
                    string kep2 = this.input_week_nae(arr[1], int.Parse(ar2[2]), nae);
                    if (!this.upload_weekt_nae(ar2[1], kep2, webham))
                    {
                        this.show_popup_message("웹서버 접속에 실패했습니다.\r\n인터넷 연결을 확인하신 후에 다시 시도해 보세요",kjuclass.Form1.image_selection.warning);
                        webham.Dispose();
                        return false;
                    }
                }
                else
                {
                    string[] arr = weeknaes.Split('$');
                    string kep1 = this.dell_week_nae(arr[0], int.Parse(ar1[2]), nae);
                    string kep2 = this.input_week_nae(arr[1], int.Parse(ar2[2]), nae);
                    if (!this.upload_weekt_nae2(ar1[1], kep1, ar2[1], kep2, webham))
                    {
                        this.show_popup_message("웹서버 접속에 실패했습니다.\r\n인터넷 연결을 확인하신 후에 다시 시도해 보세요",kjuclass.Form1.image_selection.warning);
                        webham.Dispose();
                        return false;
                    }
                }
            }
            webham.Dispose();
            return true;
        }
        /// <summary>
        /// Adds innae to day slot yuilindex of a week string and returns the rebuilt week. A week
        /// with fewer than seven slots is returned unchanged, and yuilindex must be below the slot
        /// count.
        /// </summary>
        private string input_week_nae(string nae,int yuilindex,string innae)
        {
            string[] arr = nae.Split('ヲ');
            if (arr.Length < 7)
            {
                return nae;
            }
            string naesep = arr[yuilindex];
            List<string> nae_list = new List<string>(naesep.Split('レ'));
            // When set_bokmu_41 returns "", the slot is rebuilt from nae_list as it stands after
            // that call, with trailing separators trimmed.
            if (this.set_bokmu_41(innae,nae_list) == "")
            {
                string kep4 = "";
                foreach (string ss in nae_list)
                {
                    kep4 += ss + "レ";
                }
                arr[yuilindex] = kep4.TrimEnd('レ');
                kep4 = "";
                foreach (string ss in arr)
                {
                    kep4 += ss + "ヲ";
                }
                return kep4.Substring(0, kep4.Length - 1);
            }
            else
            {
                // Otherwise an exact duplicate leaves the week unchanged. A new entry is appended
                // and outer 'レ' are trimmed, so adding "x" to an empty slot gives "x", not "レx".
                if (nae_list.Contains(innae))
                {
                    return nae;
                }
                else
                {
                    naesep = naesep + "レ" + innae;
                    naesep = naesep.Trim('レ');
                    arr[yuilindex] = naesep;
                    string kep4 = "";
                    foreach (string ss in arr)
                    {
                        kep4 += ss + "ヲ";
                    }
                    return kep4.Substring(0, kep4.Length - 1);
                }
            }
        }
        /// <summary>
        /// Removes innae from day slot yuilindex and rebuilds the week. A week with fewer than
        /// seven slots is returned unchanged.
        /// </summary>
        private string dell_week_nae(string nae, int yuilindex, string innae)
        {
            string[] arr = nae.Split('ヲ');
            if (arr.Length < 7)
            {
                return nae;
            }
            string naesep = arr[yuilindex];
            List<string> nae_list = new List<string>(naesep.Split('レ'));
            // A "ノ" result from set_bokmu_41_dell rebuilds the slot from nae_list as it stands
            // after that call, trimming trailing separators only.
            if (this.set_bokmu_41_dell(innae, nae_list) == "ノ")
            {
                string kep4 = "";
                foreach (string ss in nae_list)
                {
                    kep4 += ss + "レ";
                }
                arr[yuilindex] = kep4.TrimEnd('レ');
                kep4 = "";
                foreach (string ss in arr)
                {
                    kep4 += ss + "ヲ";
                }
                return kep4.Substring(0, kep4.Length - 1);
            }
            // Otherwise only the first exact match is removed, or nothing if there is none, and
            // separators are trimmed at both ends. Example: "aレbレc" minus "b" gives "aレc".
            nae_list.Remove(innae);
            string kep = "";
            foreach (string ss in nae_list)
            {
                kep += ss + "レ";
            }
            naesep = kep.Trim('レ');
            arr[yuilindex] = naesep;
            string kep5 = "";
            foreach (string ss in arr)
            {
                kep5 += ss + "ヲ";
            }
            return kep5.Substring(0, kep5.Length - 1);
        }
    }
}
