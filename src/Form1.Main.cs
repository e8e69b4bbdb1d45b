/*
 * Runs the month calendar form and handles its cell context menu and the moving of entries between
 * day cells. Each day cell is a DataGridView whose hidden second column holds an entry key whose
 * first character is a marker, and whose Tag names the day. A drag is armed on mouse-down, started
 * on mouse-move and finished on drop, with `mdown` and `dn` shared between the steps. A drop and
 * the date dialog both hand the source tag, target tag and key to `do_dragdrop_work`, and
 * `refresh_all` runs only when it reports success.
 */
using System;
using System.Data.OleDb;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace dravalio.schoolmaster.month_gongmun
{
    public partial class Form1 : Form
    {
        #region 상태 필드
        bool mymode = false;
        bool anyok = false;
        bool stok = false;
        bool show_hide_gongmun = false;
        bool show_toyohuupil = false;
        bool show_suhang = false;
        bool myschedule_loaded = false;
        bool myschedule_changed = false;
        Thread webthread;
        DataGridView click_label;
        int click_label_idx = 0;
        int click_yuilidx = 0;
        /// <summary>
        /// -1 means no row of the clicked grid is selected; readers bounds-check it against the
        /// grid's RowCount.
        /// </summary>
        int click_row_idx = -1;
        Label[] labelarr_mmdd;
        DataGridView[] labelarr_nae;
        Point previousSelect = new Point();
        bool mdown = false;
        Color gridview_backgroundcolor = Color.White;
        ToolStripStatusLabel click_statelabel;
        /// <summary>
        /// Starts empty rather than null, so its Length can be read before any labels are
        /// collected.
        /// </summary>
        ToolStripStatusLabel[] toolstlabel = new ToolStripStatusLabel[0];
        Cursor cudown;
        #endregion

        #region Main
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            // With a command-line argument, the first one goes to the string constructor; any
            // further arguments are ignored.
            Application.Run(args.Length > 0 ? new Form1(args[0]) : new Form1());
        }
        #endregion

        #region 셀 메뉴 - 추가/보기/수정/삭제
        private void 추가ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // In `mymode`, this item also sets the `•` marker before adding; otherwise it does the
            // same as the item below.
            if (mymode) headd = "•";
            direct_add_gongmun(click_label, 1);
        }

        private void 공문추가ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            direct_add_gongmun(click_label, 1);
        }

        private void 보기ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            direct_add_gongmun(click_label, 3);
        }

        private void 수정ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            direct_add_gongmun(click_label, 2);
        }

        private void 삭제ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            direct_add_gongmun(click_label, 4);
        }

        /// <summary>
        /// The marker of the clicked row's entry key, or "" when no row is clicked.
        /// </summary>
        private string get_headd_value(DataGridView dg)
        {
            // Also guards against a stale index left from a grid that has since lost rows.
            if (dg == null || click_row_idx < 0 || click_row_idx >= dg.RowCount) return "";
            string s = dg[1, click_row_idx].Value.ToString();
            return s == "" ? "" : s[0].ToString();
        }

        /// <summary>
        /// True for a school-calendar row that comes from the database (♥, ☞, ♣), not from a file.
        /// </summary>
        private bool click_gyo_hangsa(DataGridView dg)
        {
            string h = get_headd_value(dg);
            return h == "♥" || h == "☞" || h == "♣";
        }
        #endregion

        #region 끌어서 옮기기
        private void dataGridView_11_MouseDown(object sender, MouseEventArgs e)
        {
            DataGridView dg = (DataGridView)sender;
            // Cleared first, so a right click or a click on empty space leaves no armed drag
            // behind.
            mdown = false;
            if (e.Button != MouseButtons.Left) return;
            int row = dg.HitTest(e.X, e.Y).RowIndex;
            if (row < 0 || row >= dg.RowCount) return;
            drag_nae = dg[1, row].Value.ToString();
            drag_nae_view = dg[0, row].Value.ToString();
            // Empty keys and the database-backed calendar rows are never armed for dragging.
            if (drag_nae == "" || "♥☞♣".Contains(drag_nae[0].ToString())) return;
            // As in the cell menu, only the writer moves a document-like entry.
            if ("◆▪★•".Contains(drag_nae[0].ToString()) && !myschedule_gongmun_own(drag_nae.Split('コ'))) return;
            drag_start_tag = dg.Tag.ToString();
            mdown = true;
        }

        private void dataGridView_11_MouseMove(object sender, MouseEventArgs e)
        {
            // `dn` must be true, so a new drag starts only after the previous drop has finished;
            // it is cleared here so repeated mouse-move events do not start a second drag.
            if (!mdown || !dn || e.Button != MouseButtons.Left) return;
            dn = false;
            Cursor = cudown;
            ((DataGridView)sender).DoDragDrop(drag_nae, DragDropEffects.Move | DragDropEffects.Copy);
            Cursor = Cursors.Default;
        }

        private void dataGridView_11_DragOver(object sender, DragEventArgs e)
        {
            // Refuses any drag not armed by mouse-down in these grids.
            if (!mdown) { e.Effect = DragDropEffects.None; return; }
            // Holding Ctrl copies the entry; otherwise it moves.
            e.Effect = (ModifierKeys & Keys.Control) != 0 ? DragDropEffects.Copy : DragDropEffects.Move;
        }

        private void dataGridView_11_DragDrop(object sender, DragEventArgs e)
        {
            if (!mdown) return;
            drag_end_tag = ((DataGridView)sender).Tag.ToString();
            dn = true;
            mdown = false;
            Cursor = Cursors.Default;
            // In `mymode`, the dragged key's own marker is kept for the new entry.
            if (mymode) headd = drag_nae[0].ToString();
            if (do_dragdrop_work(drag_start_tag, drag_end_tag, drag_nae, (ModifierKeys & Keys.Control) != 0))
            {
                refresh_all();
            }
        }

        /// <summary>
        /// The week text with the entry moved (or copied) from one weekday to another.
        /// </summary>
        private string fix_sameweek(string weeknae, string nae, int from_yuilidx, int to_yuilidx, bool copyy)
        {
            // A copy leaves the source weekday untouched; a move first deletes the entry there and
            // then inserts it at the target.
            string s = copyy ? weeknae : dell_week_nae(weeknae, from_yuilidx, nae);
            return input_week_nae(s, to_yuilidx, nae);
        }

        /// <summary>
        /// Moves the clicked entry to a day of the school year picked in a small date dialog.
        /// </summary>
        private void 다른달로보내기ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (click_row_idx < 0 || click_row_idx >= click_label.RowCount) return;
            string nae = click_label[1, click_row_idx].Value.ToString();
            int year = int.Parse(yundo.TrimEnd('년'));
            Form pick = new Form();
            pick.Text = "다른 날로 보내기";
            pick.FormBorderStyle = FormBorderStyle.FixedDialog;
            pick.StartPosition = FormStartPosition.CenterParent;
            pick.ClientSize = new Size(240, 80);
            DateTimePicker dateTimePicker1 = new DateTimePicker();
            dateTimePicker1.Name = "dateTimePicker1";
            dateTimePicker1.SetBounds(10, 10, 220, 24);
            // The range is one school year: with `yundo` "2026년" it runs from 2026-03-01 to the
            // day before 2027-03-01, i.e. 2027-02-28.
            dateTimePicker1.MinDate = new DateTime(year, 3, 1);
            dateTimePicker1.MaxDate = new DateTime(year + 1, 3, 1).AddDays(-1);
            Button button_ok = new Button();
            button_ok.Name = "button_ok";
            button_ok.Text = "보내기";
            button_ok.DialogResult = DialogResult.OK;
            button_ok.SetBounds(80, 45, 80, 26);
            pick.Controls.Add(dateTimePicker1);
            pick.Controls.Add(button_ok);
            pick.AcceptButton = button_ok;
            DialogResult r = pick.ShowDialog(this);
            // Read before Dispose, while the picker still exists.
            DateTime d = dateTimePicker1.Value;
            pick.Dispose();
            if (r != DialogResult.OK) return;
            // Builds the key without zero padding; picking April 5 gives "4.5".
            string amd = d.Month + "." + d.Day;
            string to_tag = "";
            OleDbConnection conn = new OleDbConnection(ConStr);
            conn.Open();
            OleDbCommand comm = new OleDbCommand("Select atweek, ay, mdno From sm_mdm Where amd = ?", conn);
            comm.Parameters.AddWithValue("?", amd);
            OleDbDataReader reader = comm.ExecuteReader();
            if (reader.Read())
            {
                // The target tag is "0_", week, first weekday index, month.day and day number
                // joined by underscores; only the first matching row is used.
                to_tag = "0_" + reader[0] + "_" + get_firstidx_fromyuil(reader[1].ToString()) + "_" + amd + "_" + reader[2];
            }
            reader.Close();
            conn.Close();
            // A date with no row in sm_mdm leaves the tag empty, and nothing moves.
            if (to_tag == "") return;
            // Always a move, never a copy.
            if (do_dragdrop_work(click_label.Tag.ToString(), to_tag, nae, false))
            {
                refresh_all();
            }
        }
        #endregion
    }
}
