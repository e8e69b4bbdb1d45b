/*
 * A dialog that searches the schedule for the term in Naes. The caller sets the per-day entry
 * lists, indexed by day number, and the user's identity fields before showing it. Load reads the
 * day rows from the local sm_mdm table and passes each day's shared and personal strings to
 * add_day. add_day keeps only entries visible to this user whose display text contains the term,
 * and tags each grid row with its day tag, raw entry and weekday. Opening a row hands that tag and
 * the user's lists to Form1. A true result closes this dialog with OK.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;

namespace dravalio.schoolmaster.month_gongmun
{
    public partial class pop_search : Form
    {
        #region 속성
        /// <summary>
        /// These lists are indexed by day number (mdno). A day beyond a list's count is skipped for
        /// that list.
        /// </summary>
        List<string> come_mynae = new List<string>();
        List<string> come_my_donegongmun = new List<string>();
        List<string> come_my_donegongmun_ok = new List<string>();
        List<string> come_nae = new List<string>();
        List<string> come_ghangsa = new List<string>();
        string username_hakban = "";
        string username = "";
        string userhak = "";
        string userhakban = "";
        string userhakyun = "";
        string naes = "";
        int yuilidx3m = 0;
        /// <summary>
        /// When false, entries counted as done are left out of the results.
        /// </summary>
        bool show_done = true;
        string ConStr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sm_md.mdb";

        public List<string> Come_mynae { get { return come_mynae; } set { come_mynae = value; } }
        public List<string> Come_my_donegongmun { get { return come_my_donegongmun; } set { come_my_donegongmun = value; } }
        public List<string> Come_my_donegongmun_ok { get { return come_my_donegongmun_ok; } set { come_my_donegongmun_ok = value; } }
        public List<string> Come_nae { get { return come_nae; } set { come_nae = value; } }
        public List<string> Come_ghangsa { get { return come_ghangsa; } set { come_ghangsa = value; } }
        public string Username_hakban { get { return username_hakban; } set { username_hakban = value; } }
        public string Username { get { return username; } set { username = value; } }
        public string Userhak { get { return userhak; } set { userhak = value; } }
        public string Userhakban { get { return userhakban; } set { userhakban = value; } }
        public string Userhakyun { get { return userhakyun; } set { userhakyun = value; } }
        public string Naes { get { return naes; } set { naes = value; } }
        public int Yuilidx3m { get { return yuilidx3m; } set { yuilidx3m = value; } }
        public bool Show_done { get { return show_done; } set { show_done = value; } }
        #endregion

        public pop_search()
        {
            InitializeComponent();
        }

        #region 검색
        private void pop_search_Load(object sender, EventArgs e)
        {
            Text = "일정 검색 : " + naes;
            // Without this return, an empty term would match every entry, because any string
            // contains "".
            if (naes == "") { label_count.Text = "검색어를 입력하세요."; return; }
            OleDbConnection conn = new OleDbConnection(ConStr);
            conn.Open();
            // Ordering by mdno lists results in day order.
            OleDbDataReader rd = new OleDbCommand("Select mdno, amd, ay, atweek From sm_mdm order by mdno", conn).ExecuteReader();
            while (rd.Read())
            {
                int mdno = int.Parse(rd[0].ToString());
                string amd = rd[1].ToString(), ay = rd[2].ToString();
                // The tag is "0_{atweek}_{weekday index}_{amd}_{mdno}", where the index is the
                // position in "일월화수목금토". For example, "화" gives 2, and an unlisted value gives -1.
                string tag = "0_" + rd[3] + "_" + "일월화수목금토".IndexOf(ay) + "_" + amd + "_" + mdno;
                // Shared entries go through the non-personal rules, and personal entries through
                // the "•" rule.
                if (mdno < come_nae.Count) add_day(come_nae[mdno], false, amd, ay, tag);
                if (mdno < come_mynae.Count) add_day(come_mynae[mdno], true, amd, ay, tag);
            }
            rd.Close();
            conn.Close();
            label_count.Text = dataGridView1.Rows.Count == 0 ? "검색 결과가 없습니다." : dataGridView1.Rows.Count + "건";
        }

        private void add_day(string day, bool my, string amd, string ay, string tag)
        {
            foreach (string j in day.Split('レ'))
            {
                // Skips the empty pieces left by adjacent or trailing separators.
                if (j == "") continue;
                string h = j[0].ToString(), view = "", pre = "";
                string[] f = j.Split('コ');
                // Personal entries need "•" and at least three fields. Shared ◆/▪/★ entries need
                // at least four fields and must belong to the user.
                if (my ? h == "•" && f.Length >= 3 : (h == "◆" || h == "▪" || h == "★") && f.Length >= 4 && is_mygongmun(f))
                {
                    // An entry is done if its field 3 is "1", or if its field 2 appears in
                    // come_my_donegongmun_ok.
                    bool done = (f.Length > 3 && f[3] == "1") || come_my_donegongmun_ok.Contains(f[2]);
                    if (done && !show_done) continue;
                    if (done) pre = "<완료>";
                    view = f[0];
                }
                else if (!my && h == "▶" && f.Length >= 4 && f[0].Length > 1 && is_myname(f[0].Substring(1)))
                {
                    // "▶" rows show the name list with the type. For a 41조 row naming this user,
                    // only the user's own name is shown. Leave-type rows omit fields 2 and 3.
                    if (f[1].Contains("41조") && f[0].Contains(username)) view = "▶" + username + "(" + f[1] + ")";
                    else if (f[1] == "연가" || f[1] == "병가" || f[1] == "공가" || f[1] == "특별휴가" || f[1].Contains("41조")) view = f[0] + "(" + f[1] + ")";
                    else view = f[0] + "(" + f[1] + ":" + f[2] + "," + f[3] + ")";
                }
                else if (!my && h == "●" && j.Length > 2) view = "●" + j.Substring(2);
                // The term is matched against the displayed text, not the raw entry, so the "<완료>"
                // prefix and hidden fields are never searched.
                if (view == "" || !view.Contains(naes)) continue;
                int r = dataGridView1.Rows.Add(amd, ay, pre + view);
                // button_open_Click reads this array as [0] day tag, [1] raw entry, [2] weekday.
                dataGridView1.Rows[r].Tag = new string[] { tag, j, ay };
            }
        }

        private bool is_mygongmun(string[] f)
        {
            // Compares field 2 from position 12 to its end; for example, a 15-character field
            // yields its last 3 characters. A shorter field falls back to the name check.
            return (f[2].Length >= 12 && f[2].Substring(12) == username_hakban) || is_myname(f[1]);
        }

        private bool is_myname(string names)
        {
            List<string> p = new List<string>(names.Split(','));
            // A comma-separated list matches on "전직원", on "전학년" unless userhak is "7" or "0", on
            // "전교사" unless userhak is "7", or on an exact username, userhakban or userhakyun
            // entry.
            return p.Contains("전직원") || (userhak != "7" && userhak != "0" && p.Contains("전학년")) || (userhak != "7" && p.Contains("전교사"))
                || p.Contains(username) || p.Contains(userhakban) || p.Contains(userhakyun);
        }
        #endregion

        #region 열기 닫기
        private void button_open_Click(object sender, EventArgs e)
        {
            // Falls back to the current row when nothing is selected.
            DataGridViewRow row = dataGridView1.SelectedRows.Count > 0 ? dataGridView1.SelectedRows[0] : dataGridView1.CurrentRow;
            if (row == null || row.Tag == null) return;
            string[] t = (string[])row.Tag;
            // The raw entry is never empty, because add_day skips empty pieces, so its first
            // character, the kind marker, always exists.
            Form1 f = new Form1(1, t[1][0].ToString(), t[0], t[1], t[2], yuilidx3m, Location, Size);
            // Hands over the same list objects this dialog received.
            f.Myschedule = come_mynae;
            f.My_donegongmun = come_my_donegongmun;
            f.My_donegongmun_ok = come_my_donegongmun_ok;
            // As the cell menu: only the writer edits a document-like entry; the others view it.
            bool ok = f.direct_add_gongmun_any(null, "◆▪★•".Contains(t[1].Substring(0, 1)) && !f.myschedule_gongmun_own(t[1].Split('コ')) ? 3 : 2);
            // Form1 is disposed whatever the call returned.
            f.Dispose();
            // On a false result the search stays open for another pick.
            if (ok) { DialogResult = DialogResult.OK; Close(); }
        }

        private void dataGridView1_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header clicks arrive with row index -1 and are ignored.
            if (e.RowIndex >= 0) button_open.PerformClick();
        }

        private void button_cancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
        #endregion

        #region InitializeComponent
        DataGridView dataGridView1;
        Label label_count;
        Button button_open;
        Button button_cancel;

        private void InitializeComponent()
        {
            dataGridView1 = new DataGridView();
            label_count = new Label();
            button_open = new Button();
            button_cancel = new Button();
            ((System.ComponentModel.ISupportInitialize)dataGridView1).BeginInit();
            SuspendLayout();
            dataGridView1.Name = "dataGridView1";
            dataGridView1.Location = new Point(10, 10);
            dataGridView1.Size = new Size(520, 330);
            dataGridView1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            dataGridView1.AllowUserToAddRows = false;
            dataGridView1.AllowUserToDeleteRows = false;
            dataGridView1.ReadOnly = true;
            dataGridView1.MultiSelect = false;
            dataGridView1.RowHeadersVisible = false;
            dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dataGridView1.BackgroundColor = Color.White;
            dataGridView1.Columns.Add("Column1", "날짜");
            dataGridView1.Columns.Add("Column2", "요일");
            dataGridView1.Columns.Add("Column3", "내용");
            dataGridView1.Columns[0].Width = 60;
            dataGridView1.Columns[1].Width = 45;
            dataGridView1.Columns[2].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridView1.CellDoubleClick += dataGridView1_CellDoubleClick;
            label_count.Name = "label_count";
            label_count.Location = new Point(10, 353);
            label_count.Size = new Size(300, 20);
            label_count.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            button_open.Name = "button_open";
            button_open.Text = "열기";
            button_open.Location = new Point(370, 348);
            button_open.Size = new Size(75, 27);
            button_open.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            button_open.Click += button_open_Click;
            button_cancel.Name = "button_cancel";
            button_cancel.Text = "닫기";
            button_cancel.Location = new Point(455, 348);
            button_cancel.Size = new Size(75, 27);
            button_cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            button_cancel.Click += button_cancel_Click;
            ClientSize = new Size(540, 385);
            Controls.AddRange(new Control[] { dataGridView1, label_count, button_open, button_cancel });
            Name = "pop_search";
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            CancelButton = button_cancel;
            Load += pop_search_Load;
            ((System.ComponentModel.ISupportInitialize)dataGridView1).EndInit();
            ResumeLayout(false);
        }
        #endregion
    }
}
