/*
 * Dialog for one day's entries, or for a month's notices when the date string ends with "월", in
 * one of five modes. Each entry starts with a marker character, and its kind (kind_of) decides
 * which editor fields appear and how fields are joined with 'コ'. A day's entries are joined with
 * 'レ'. Mode 0 edits a working copy of the whole list; modes 1, 2 and 4 add, change or delete one
 * entry, and mode 3 only views. For ◆ entries with an id, attached files and replies are read
 * through web_hamsu.Form1. The caller reads the output lists and Gigan after OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace dravalio.schoolmaster.month_gongmun
{
    public partial class pop_bokmu_list : Form
    {
        #region 속성
        string mmdd = "";
        int mode = 0;   // 0 하루 전체, 1 추가, 2 수정, 3 보기, 4 삭제
        string yuil = "";
        string nownae = "";
        /// <summary>
        /// The marker of the kind being edited. Modes 2 to 4 replace it with the first character of
        /// Nownae.
        /// </summary>
        string headd = "◆";
        string g_server = "data/hakgo/";
        string gigan = "";
        bool editmode = false;
        bool mymode = false;
        List<string> innae = new List<string>();
        List<string> outnae = new List<string>();
        List<string> more_naelist = new List<string>();
        List<string> dell_web_filelist = new List<string>();
        List<string> upload_web_filelist = new List<string>();
        List<string> done_gongmun_morefilename = new List<string>();
        List<string> my_donegongmun_ok = null;

        string username_hakban = "";
        bool gongji = false;
        /// <summary>
        /// Set by any editor TextChanged or CheckedChanged. It is cleared after code fills the
        /// editor, so it reflects only user edits.
        /// </summary>
        bool dirty = false;
        List<string> nae_list = new List<string>();
        /// <summary>
        /// Id of the entry being edited: a 12-digit yyMMddHHmmss stamp followed by username_hakban.
        /// </summary>
        string nae_id = "";
        bool more_ok = false;
        bool more_none = true;
        List<string> file_list = new List<string>();
        string myreply_ori = "";
        bool mydone_ori = false;
        bool mydone_show = false;

        public string Yuil { get { return yuil; } set { yuil = value; } }
        public string Nownae { get { return nownae; } set { nownae = value; } }
        public string Headd { get { return headd; } set { headd = value; } }
        public string G_server { get { return g_server; } set { g_server = value; } }
        public string Gigan { get { return gigan; } set { gigan = value; } }
        public bool Editmode { get { return editmode; } set { editmode = value; } }
        public bool Mymode { get { return mymode; } set { mymode = value; } }
        public List<string> Innae { get { return innae; } set { innae = value; } }
        public List<string> Outnae { get { return outnae; } set { outnae = value; } }
        public List<string> More_naelist { get { return more_naelist; } set { more_naelist = value; } }
        public List<string> Dell_web_filelist { get { return dell_web_filelist; } set { dell_web_filelist = value; } }
        public List<string> Upload_web_filelist { get { return upload_web_filelist; } set { upload_web_filelist = value; } }
        public List<string> Done_gongmun_morefilename { get { return done_gongmun_morefilename; } set { done_gongmun_morefilename = value; } }
        public List<string> My_donegongmun_ok { get { return my_donegongmun_ok; } set { my_donegongmun_ok = value; } }
        #endregion

        public pop_bokmu_list(string mmdd)
        {
            InitializeComponent();
            this.mmdd = mmdd;
        }

        public pop_bokmu_list(string mmdd, int mode)
        {
            InitializeComponent();
            this.mmdd = mmdd;
            this.mode = mode;
        }

        #region 화면
        private void pop_bokmu_list_Load(object sender, EventArgs e)
        {
            // With aname "K", ayear "3" and aban "2", this gives "K_32". A missing ini key
            // contributes "error".
            username_hakban = inicls.IniControl.getIni(".\\usd.ini", "login", "aname") + "_"
                + inicls.IniControl.getIni(".\\usd.ini", "login", "ayear") + inicls.IniControl.getIni(".\\usd.ini", "login", "aban");
            gongji = mmdd.EndsWith("월");
            // An entry opened to edit, view or delete takes the form of its own marker, whatever
            // the planner's kind (kind none opens every entry with ◆).
            if (mode >= 2 && nownae != "") headd = nownae.Substring(0, 1);
            string kind = kind_name(headd);
            string[] mode_names = { "편집", "추가", "수정", "보기", "삭제" };
            // Notices always show mode name 0. Otherwise mode indexes mode_names, so it must be 0
            // to 4.
            Text = gongji ? mmdd + " 공지사항 " + mode_names[0] : kind + " " + mode_names[mode];
            label_date.Text = gongji ? mmdd + " 공지사항 (" + kind + ")" : mmdd + (yuil != "" ? " (" + yuil + ")" : "") + " " + kind + " " + mode_names[mode];
            comboBox_cat.SelectedIndex = 0;
            comboBox_type.SelectedIndex = 0;
            textBox_start.Text = textBox_end.Text = mmdd;

            // Must run before set_editor, because it chooses the fields for the kind and sets
            // panel_edit's height, which the stacking below uses.
            set_editor_layout();
            if (mode == 0)
            {
                foreach (string s in nownae.Split('レ'))
                {
                    if (s != "") nae_list.Add(s);
                }
                refresh_list();
            }
            else if (nownae != "")
            {
                set_editor(nownae);
            }
            if (mode == 3 || mode == 4) panel_edit.Enabled = false;
            if (mode == 4) button_ok.Text = "삭제";
            // Related content is loaded only for ◆ day entries being edited or viewed whose id
            // holds at least the 12-digit stamp. load_more and button_file_del rely on that
            // length.
            if ((mode == 2 || mode == 3) && headd == "◆" && !gongji && nae_id.Length >= 12) load_more();

            // Visible panels are stacked from y = 36 with a gap of 6. For a ◆ entry in mode 2,
            // panel_edit is 88 high (30 + 30 + 28) and sits at 36, and panel_more (262) sits at
            // 130. The buttons go to 402, and the client height becomes 438.
            int y = 36;
            foreach (Panel p in new Panel[] { panel_list, panel_edit, panel_gigan, panel_more })
            {
                bool v = p == panel_list ? mode == 0 : p == panel_edit ? true
                    : p == panel_gigan ? mode == 1 && headd == "▶" : more_ok || panel_more.Tag != null;
                p.Visible = v;
                if (v) { p.Location = new Point(0, y); y += p.Height + 6; }
            }
            button_ok.Location = new Point(264, y + 4);
            button_cancel.Location = new Point(346, y + 4);
            ClientSize = new Size(432, y + 40);
            // Filling the controls above fired editor_changed, so the flag is reset to mean
            // unsaved user edits only.
            dirty = false;
        }

        private string kind_name(string h)
        {
            if (h == "◆") return "공문";
            if (h == "▪") return "공지메모";
            if (h == "★") return "회신";
            if (h == "•") return "일정";
            if (h == "▶") return "복무";
            if (h == "●") return "행사";
            return "일정";
        }

        private string kind_of(string h)
        {
            // Notices give "g", or "g2" for ●. Otherwise ▶ is "b", ● is "e", and every other
            // marker, ◆ included, is "d".
            if (gongji) return h == "●" ? "g2" : "g";
            if (h == "▶") return "b";
            if (h == "●") return "e";
            return "d";
        }

        int ly = 0;
        private void add_row(Label l, string t, Control c)
        {
            l.Text = t;
            l.Location = new Point(12, ly + 4);
            c.Location = new Point(70, ly);
            l.Visible = c.Visible = true;
            ly += 30;
        }

        private void set_editor_layout()
        {
            // Fields per kind: d has title, persons and the done box; b has name, leave type,
            // place and time. Every other kind has a category box (except g) and the content, and
            // panel_edit's height becomes the rows used.
            string k = kind_of(headd);
            ly = 0;
            if (k == "d")
            {
                add_row(label_title, "제목", textBox_title);
                add_row(label_person, "대상", textBox_person);
                checkBox_done.Location = new Point(70, ly);
                checkBox_done.Visible = true;
                ly += 28;
            }
            else if (k == "b")
            {
                add_row(label_person, "이름", textBox_person);
                add_row(label_type, "종류", comboBox_type);
                add_row(label_f2, "장소", textBox_f2);
                add_row(label_f3, "시간", textBox_f3);
            }
            else
            {
                if (k != "g") add_row(label_type, "분류", comboBox_cat);
                add_row(label_title, "내용", textBox_title);
            }
            panel_edit.Height = ly;
        }

        private void refresh_list()
        {
            listBox1.Items.Clear();
            foreach (string s in nae_list) listBox1.Items.Add(view_nae(s));
        }

        private string view_nae(string s)
        {
            if (gongji) return s;
            string h = s.Substring(0, 1);
            string[] f = s.Split('コ');
            // For a d entry "◆보고コ교무コidコ1", this shows "<완료>◆보고(교무)".
            if (kind_of(h) == "d" && f.Length >= 4) return (f[3] == "1" ? "<완료>" : "") + f[0] + (f[1] != "" ? "(" + f[1] + ")" : "");
            // A ▶ entry shows as "▶names(type:place,time)". When place and time are both empty,
            // only the type appears.
            if (h == "▶" && f.Length >= 4) return f[0] + "(" + f[1] + (f[2] + f[3] != "" ? ":" + f[2] + "," + f[3] : "") + ")";
            // ● entries hide the category digit, so "●1행사" shows as "●행사".
            if (h == "●" && s.Length > 2) return "●" + s.Substring(2);
            return s;
        }
        #endregion

        #region 입력내용
        private static string clean(string s)
        {
            // Removes the separator characters and line breaks so a field value cannot split the
            // stored format.
            foreach (string c in new string[] { "レ", "コ", "ヲ", "ム", "$", "\r", "\n" }) s = s.Replace(c, "");
            return s.Trim();
        }

        private static string clean_list(string s)
        {
            // Comma list with items trimmed and empties dropped: " a, ,b " becomes "a,b".
            return string.Join(",", clean(s).Split(',').Select(x => x.Trim()).Where(x => x != ""));
        }

        private void set_editor(string s)
        {
            string k = kind_of(headd);
            string[] f = s.Split('コ');
            // A d entry is markerコpersonsコidコdone flag. Its title is the first field without the
            // marker.
            if (k == "d")
            {
                textBox_title.Text = f[0].Substring(1);
                textBox_person.Text = f.Length > 1 ? f[1] : "";
                nae_id = f.Length > 2 ? f[2] : "";
                checkBox_done.Checked = f.Length > 3 && f[3] == "1";
            }
            else if (k == "b")
            {
                textBox_person.Text = f[0].Substring(1);
                comboBox_type.Text = f.Length > 1 ? f[1] : "";
                textBox_f2.Text = f.Length > 2 ? f[2] : "";
                textBox_f3.Text = f.Length > 3 ? f[3] : "";
            }
            else if (k == "g")
            {
                textBox_title.Text = s.Substring(1);
            }
            else
            {
                // Other kinds keep a one-character category right after the marker, defaulting to
                // "1" when absent.
                comboBox_cat.Text = s.Length > 1 ? s.Substring(1, 1) : "1";
                textBox_title.Text = s.Length > 2 ? s.Substring(2) : "";
            }
            dirty = false;
        }

        private string make_nae(string id)
        {
            string k = kind_of(headd);
            string t = clean(textBox_title.Text);
            string cat = clean(comboBox_cat.Text);
            if (cat == "") cat = "1";
            if (k == "b")
            {
                string nm = clean_list(textBox_person.Text);
                // An empty required field (names for ▶, text otherwise) yields "", which every
                // caller treats as nothing to store.
                if (nm == "") return "";
                return "▶" + nm + "コ" + clean(comboBox_type.Text) + "コ" + clean(textBox_f2.Text) + "コ" + clean(textBox_f3.Text);
            }
            if (t == "") return "";
            if (k == "d") return headd + t + "コ" + clean_list(textBox_person.Text) + "コ" + id + "コ" + (checkBox_done.Checked ? "1" : "0");
            if (k == "g") return headd + t;
            // The category is the first character of the box text, so "1" with "회의" gives headd +
            // "1회의".
            return headd + cat.Substring(0, 1) + t;
        }

        private string new_id()
        {
            DateTime t = DateTime.Now;
            string id = t.ToString("yyMMddHHmmss", CultureInfo.InvariantCulture) + username_hakban;
            // Steps one second forward while an entry already carries the id between 'コ'
            // separators, so ids stay unique within nae_list.
            while (nae_list.Any(x => x.Contains("コ" + id + "コ")))
            {
                t = t.AddSeconds(1);
                id = t.ToString("yyMMddHHmmss", CultureInfo.InvariantCulture) + username_hakban;
            }
            return id;
        }

        private string amd_key(string s)
        {
            string[] a = s.Trim().Split('.');
            int m, d;
            // Normalises "03.05" to "3.5". Anything that is not m.d is returned trimmed.
            if (a.Length == 2 && int.TryParse(a[0], out m) && int.TryParse(a[1], out d)) return m + "." + d;
            return s.Trim();
        }

        private void editor_changed(object sender, EventArgs e)
        {
            dirty = true;
        }
        #endregion

        #region 하루 전체 편집
        private bool sel_ok()
        {
            int i = listBox1.SelectedIndex;
            // The selection must map to nae_list, whose rows match listBox1 by index after
            // refresh_list. It must also carry this dialog's marker, so entries of other kinds can
            // be seen but not loaded, changed or deleted.
            return i >= 0 && i < nae_list.Count && nae_list[i].Substring(0, 1) == headd;
        }

        private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (sel_ok()) set_editor(nae_list[listBox1.SelectedIndex]);
        }

        private void button_add_Click(object sender, EventArgs e)
        {
            string s = make_nae(new_id());
            if (s == "") return;
            nae_list.Add(s);
            refresh_list();
            clear_editor();
        }

        private void button_edit_Click(object sender, EventArgs e)
        {
            if (!sel_ok()) return;
            int i = listBox1.SelectedIndex;
            string[] f = nae_list[i].Split('コ');
            // Keeps the entry's existing id when it holds a full stamp, so related content stays
            // linked. Otherwise a new id is made.
            string s = make_nae(f.Length > 2 && f[2].Length >= 12 ? f[2] : new_id());
            if (s == "") return;
            nae_list[i] = s;
            refresh_list();
            clear_editor();
        }

        private void button_del_Click(object sender, EventArgs e)
        {
            if (!sel_ok()) return;
            nae_list.RemoveAt(listBox1.SelectedIndex);
            refresh_list();
            clear_editor();
        }

        private void clear_editor()
        {
            textBox_title.Text = textBox_person.Text = textBox_f2.Text = textBox_f3.Text = "";
            checkBox_done.Checked = false;
            listBox1.ClearSelected();
            dirty = false;
        }
        #endregion

        #region 관련 내용(첨부 파일, 회신)
        private void load_more()
        {
            // A non-null Tag makes panel_more visible even when the read fails, so the failure
            // message is shown.
            panel_more.Tag = "";
            dravalio.web_hamsu.Form1 f = new dravalio.web_hamsu.Form1(1);
            // The remote path is g_server, then the first two id characters (the two-digit year of
            // the stamp), '/', and the id itself.
            string r = f.read_web_textfile_nae(g_server + nae_id.Substring(0, 2) + "/" + nae_id);
            f.Dispose();
            // An answer holding neither 'ヲ' nor "#0" counts as a failed read and disables the file
            // and reply controls. "#0" without 'ヲ' is accepted with more_none set.
            if (!r.Contains("ヲ") && !r.Contains("#0"))
            {
                label_reply.Text = "관련 내용을 불러오지 못했습니다.";
                listBox_file.Enabled = textBox_file.Enabled = button_find.Enabled = button_file_add.Enabled = button_file_del.Enabled = textBox_reply.Enabled = false;
                checkBox_mydone.Visible = false;
                return;
            }
            more_ok = true;
            more_none = !r.Contains("ヲ");
            // Record fields split on 'ヲ': 0 title, 1 persons, 2 files as 'レ'-joined "shown
            // nameコremote name", and 3 replies as "userコtext". This is the same layout button_ok
            // writes.
            string[] s = r.Split('ヲ');
            if (!more_none && s.Length > 2)
            {
                foreach (string a in s[2].Split('レ'))
                {
                    if (a.Contains("コ")) file_list.Add(a);
                }
            }
            if (!more_none && s.Length > 3)
            {
                foreach (string a in s[3].Split('レ'))
                {
                    string[] b = a.Split('コ');
                    if (a == "") continue;
                    string t = b.Length > 1 ? b[1] : "";
                    listBox_reply.Items.Add(b[0] + " : " + t);
                    // The current user's reply is kept to prefill the box and to detect a change
                    // on OK.
                    if (b[0] == username_hakban) myreply_ori = t;
                }
            }
            textBox_reply.Text = myreply_ori;
            refresh_files();
            // The personal done box appears only for mymode in view mode 3.
            checkBox_mydone.Visible = mydone_show = mymode && mode == 3;
            mydone_ori = my_donegongmun_ok != null && my_donegongmun_ok.Contains(nae_id);
            checkBox_mydone.Checked = mydone_ori;
        }

        private void refresh_files()
        {
            listBox_file.Items.Clear();
            foreach (string a in file_list) listBox_file.Items.Add(a.Split('コ')[0]);
        }

        private static string clean_file(string s)
        {
            foreach (string c in new string[] { "&", "\"", "'", "\\", "+" }) s = s.Replace(c, "");
            return clean(s);
        }

        private void button_find_Click(object sender, EventArgs e)
        {
            OpenFileDialog o = new OpenFileDialog();
            if (o.ShowDialog() == DialogResult.OK) textBox_file.Text = o.FileName;
            o.Dispose();
        }

        private void button_file_add_Click(object sender, EventArgs e)
        {
            string p = textBox_file.Text.Trim();
            if (p == "" || !File.Exists(p)) return;
            string shown = clean_file(Path.GetFileName(p));
            DateTime t = DateTime.Now;
            // The remote name is stamp + user + "_" + shown name. It steps one second forward
            // while file_list already ends with that name.
            string remote = t.ToString("yyMMddHHmmss", CultureInfo.InvariantCulture) + username_hakban + "_" + shown;
            while (file_list.Any(x => x.EndsWith("コ" + remote)))
            {
                t = t.AddSeconds(1);
                remote = t.ToString("yyMMddHHmmss", CultureInfo.InvariantCulture) + username_hakban + "_" + shown;
            }
            file_list.Add(shown + "コ" + remote);
            // Queued as "local pathコremote name" for the caller to upload.
            upload_web_filelist.Add(p + "コ" + remote);
            textBox_file.Text = "";
            refresh_files();
        }

        private void button_file_del_Click(object sender, EventArgs e)
        {
            int i = listBox_file.SelectedIndex;
            if (i < 0) return;
            string remote = file_list[i].Split('コ')[1];
            int j = upload_web_filelist.FindIndex(x => x.EndsWith("コ" + remote));
            // A file added in this session only loses its pending upload. A stored file is queued
            // for deletion only if the current user wrote the entry (the id after its 12-digit
            // stamp) or the file name carries the user after its stamp.
            if (j != -1)
            {
                upload_web_filelist.RemoveAt(j);
            }
            else
            {
                bool own = nae_id.Substring(12) == username_hakban
                    || (remote.Length > 12 && remote.Substring(12).StartsWith(username_hakban + "_"));
                if (!own) return;
                dell_web_filelist.Add(remote);
            }
            file_list.RemoveAt(i);
            refresh_files();
        }
        #endregion

        #region 확인 취소
        private void button_ok_Click(object sender, EventArgs e)
        {
            // Every output except the upload and delete lists is rebuilt on each OK.
            innae.Clear();
            outnae.Clear();
            more_naelist.Clear();
            done_gongmun_morefilename.Clear();
            gigan = "";
            if (mode == 0)
            {
                // Unsaved editor changes are applied first: to the selected entry if it is
                // editable, otherwise as a new entry.
                if (dirty)
                {
                    if (sel_ok()) button_edit_Click(null, null);
                    else button_add_Click(null, null);
                }
                // Each original entry cancels one identical current entry. Unmatched originals go
                // to Outnae, and leftover current entries go to Innae, so original [A, B] and
                // current [A, C] give Outnae [B] and Innae [C].
                List<string> ori = nownae.Split('レ').Where(x => x != "").ToList();
                List<string> now = new List<string>(nae_list);
                foreach (string s in ori)
                {
                    if (!now.Remove(s)) outnae.Add(s);
                }
                innae.AddRange(now);
            }
            else if (mode == 1)
            {
                string s = make_nae(new_id());
                if (s != "") innae.Add(s);
                // For ▶ with 기간 checked, Gigan becomes start + "_" + end, for example "3.5_3.9".
                if (s != "" && headd == "▶" && checkBox_gigan.Checked) gigan = amd_key(textBox_start.Text) + "_" + amd_key(textBox_end.Text);
            }
            else if (mode == 2)
            {
                string s = make_nae(nae_id);
                // An unchanged entry produces no change; a changed entry is replaced while keeping
                // nae_id.
                if (s != "" && s != nownae)
                {
                    outnae.Add(nownae);
                    innae.Add(s);
                }
            }
            else if (mode == 4)
            {
                outnae.Add(nownae);
            }

            if (more_ok)
            {
                // Only mode 2 takes title and persons from the editor; other modes reuse the
                // fields of the original entry.
                string t = mode == 2 ? clean(textBox_title.Text) : nownae.Split('コ')[0].Substring(1);
                string person = mode == 2 ? clean_list(textBox_person.Text) : (nownae.Split('コ').Length > 1 ? nownae.Split('コ')[1] : "");
                string reply = clean(textBox_reply.Text);
                string[] ori = nownae.Split('コ');
                // A header change counts only when a record already existed and mode 2 altered the
                // title or the persons.
                bool head_ch = !more_none && mode == 2 && (t != ori[0].Substring(1) || person != (ori.Length > 1 ? ori[1] : ""));
                // The record is rewritten when files were added or removed or when the reply or
                // header changed. Only the current user's reply is written, and the item becomes
                // nae_id + "ム" + record.
                if (upload_web_filelist.Count > 0 || dell_web_filelist.Count > 0 || reply != myreply_ori || head_ch)
                {
                    string w = t + "ヲ" + person + "ヲ" + string.Join("レ", file_list);
                    if (reply != "") w = w + "ヲ" + username_hakban + "コ" + reply;
                    more_naelist.Add(nae_id + "ム" + w);
                }
                // Sent only when the done box changed, as "1" or "0" followed by nae_id.
                if (mydone_show && checkBox_mydone.Checked != mydone_ori)
                {
                    done_gongmun_morefilename.Add((checkBox_mydone.Checked ? "1" : "0") + nae_id);
                }
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        private void button_cancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
        #endregion

        #region Designer
        private Label label_date, label_title, label_person, label_type, label_f2, label_f3, label_to, label_file, label_reply;
        private Panel panel_list, panel_edit, panel_gigan, panel_more;
        private ListBox listBox1, listBox_file, listBox_reply;
        private TextBox textBox_title, textBox_person, textBox_f2, textBox_f3, textBox_start, textBox_end, textBox_file, textBox_reply;
        private ComboBox comboBox_type, comboBox_cat;
        private CheckBox checkBox_done, checkBox_gigan, checkBox_mydone;
        private Button button_add, button_edit, button_del, button_find, button_file_add, button_file_del, button_ok, button_cancel;

        /// <summary>
        /// Controls get fixed sizes here. Panel, button and editor-row positions are set later by
        /// the Load handler and set_editor_layout. Every editor text control and the done box mark
        /// the form dirty.
        /// </summary>
        private void InitializeComponent()
        {
            label_date = new Label(); label_title = new Label(); label_person = new Label(); label_type = new Label();
            label_f2 = new Label(); label_f3 = new Label(); label_to = new Label(); label_file = new Label(); label_reply = new Label();
            panel_list = new Panel(); panel_edit = new Panel(); panel_gigan = new Panel(); panel_more = new Panel();
            listBox1 = new ListBox(); listBox_file = new ListBox(); listBox_reply = new ListBox();
            textBox_title = new TextBox(); textBox_person = new TextBox(); textBox_f2 = new TextBox(); textBox_f3 = new TextBox();
            textBox_start = new TextBox(); textBox_end = new TextBox(); textBox_file = new TextBox(); textBox_reply = new TextBox();
            comboBox_type = new ComboBox(); comboBox_cat = new ComboBox();
            checkBox_done = new CheckBox(); checkBox_gigan = new CheckBox(); checkBox_mydone = new CheckBox();
            button_add = new Button(); button_edit = new Button(); button_del = new Button(); button_find = new Button();
            button_file_add = new Button(); button_file_del = new Button(); button_ok = new Button(); button_cancel = new Button();
            SuspendLayout();
            // label_date
            label_date.Location = new Point(12, 10);
            label_date.Size = new Size(408, 20);
            label_date.Font = new Font(Font, FontStyle.Bold);
            // panel_list
            panel_list.Size = new Size(432, 136);
            listBox1.Location = new Point(12, 0);
            listBox1.Size = new Size(320, 134);
            listBox1.SelectedIndexChanged += listBox1_SelectedIndexChanged;
            button_add.Location = new Point(340, 0); button_add.Size = new Size(80, 26); button_add.Text = "추가";
            button_edit.Location = new Point(340, 30); button_edit.Size = new Size(80, 26); button_edit.Text = "수정";
            button_del.Location = new Point(340, 60); button_del.Size = new Size(80, 26); button_del.Text = "삭제";
            button_add.Click += button_add_Click;
            button_edit.Click += button_edit_Click;
            button_del.Click += button_del_Click;
            panel_list.Controls.AddRange(new Control[] { listBox1, button_add, button_edit, button_del });
            // panel_edit
            panel_edit.Size = new Size(432, 120);
            foreach (Label l in new Label[] { label_title, label_person, label_type, label_f2, label_f3 })
            {
                l.Size = new Size(56, 20);
                l.Visible = false;
            }
            foreach (Control c in new Control[] { textBox_title, textBox_person, comboBox_type, comboBox_cat, textBox_f2, textBox_f3 })
            {
                c.Size = new Size(350, 23);
                c.Visible = false;
                c.TextChanged += editor_changed;
            }
            comboBox_cat.Size = new Size(80, 23);
            comboBox_type.Items.AddRange(new object[] { "연가", "병가", "공가", "특별휴가", "출장", "41조연수", "기타" });
            comboBox_cat.Items.AddRange(new object[] { "1", "2", "3", "4", "5" });
            checkBox_done.Text = "완료";
            checkBox_done.Size = new Size(80, 22);
            checkBox_done.Visible = false;
            checkBox_done.CheckedChanged += editor_changed;
            panel_edit.Controls.AddRange(new Control[] { label_title, label_person, label_type, label_f2, label_f3,
                textBox_title, textBox_person, comboBox_type, comboBox_cat, textBox_f2, textBox_f3, checkBox_done });
            // panel_gigan
            panel_gigan.Size = new Size(432, 26);
            checkBox_gigan.Location = new Point(12, 2); checkBox_gigan.Size = new Size(56, 22); checkBox_gigan.Text = "기간";
            textBox_start.Location = new Point(70, 0); textBox_start.Size = new Size(80, 23);
            label_to.Location = new Point(155, 4); label_to.Size = new Size(16, 20); label_to.Text = "~";
            textBox_end.Location = new Point(175, 0); textBox_end.Size = new Size(80, 23);
            panel_gigan.Controls.AddRange(new Control[] { checkBox_gigan, textBox_start, label_to, textBox_end });
            // panel_more
            panel_more.Size = new Size(432, 262);
            label_file.Location = new Point(12, 0); label_file.Size = new Size(200, 18); label_file.Text = "첨부 파일";
            listBox_file.Location = new Point(12, 20); listBox_file.Size = new Size(320, 60);
            button_file_del.Location = new Point(340, 20); button_file_del.Size = new Size(80, 26); button_file_del.Text = "삭제";
            textBox_file.Location = new Point(12, 86); textBox_file.Size = new Size(250, 23);
            button_find.Location = new Point(266, 85); button_find.Size = new Size(66, 26); button_find.Text = "찾기";
            button_file_add.Location = new Point(340, 85); button_file_add.Size = new Size(80, 26); button_file_add.Text = "추가";
            label_reply.Location = new Point(12, 116); label_reply.Size = new Size(400, 18); label_reply.Text = "회신";
            listBox_reply.Location = new Point(12, 136); listBox_reply.Size = new Size(408, 68);
            textBox_reply.Location = new Point(12, 208); textBox_reply.Size = new Size(408, 23);
            checkBox_mydone.Location = new Point(12, 236); checkBox_mydone.Size = new Size(120, 22); checkBox_mydone.Text = "나의 완료";
            checkBox_mydone.Visible = false;
            button_find.Click += button_find_Click;
            button_file_add.Click += button_file_add_Click;
            button_file_del.Click += button_file_del_Click;
            panel_more.Controls.AddRange(new Control[] { label_file, listBox_file, button_file_del, textBox_file, button_find,
                button_file_add, label_reply, listBox_reply, textBox_reply, checkBox_mydone });
            // button_ok, button_cancel
            button_ok.Size = new Size(76, 28); button_ok.Text = "확인";
            button_cancel.Size = new Size(76, 28); button_cancel.Text = "취소";
            button_ok.Click += button_ok_Click;
            button_cancel.Click += button_cancel_Click;
            // pop_bokmu_list
            ClientSize = new Size(432, 420);
            Controls.AddRange(new Control[] { label_date, panel_list, panel_edit, panel_gigan, panel_more, button_ok, button_cancel });
            CancelButton = button_cancel;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Name = "pop_bokmu_list";
            Load += pop_bokmu_list_Load;
            ResumeLayout(false);
        }
        #endregion
    }
}
