/*
 * A dialog that edits a string of '1'/'0' flags, one per schedule kind, in the order the check
 * boxes are built. Load applies as many characters as both lengths allow. Missing flags leave a
 * box at its default checked state, so "101" checks boxes 1 and 3, clears box 2 and leaves 4–9
 * checked. OK always writes back a nine-character string.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace dravalio.schoolmaster.month_gongmun
{
    public partial class pop_myschedule_view_setting : Form
    {
        #region 속성
        string g_server = "";
        /// <summary>
        /// The array order defines which flag position each kind owns.
        /// </summary>
        CheckBox[] checks;

        public string G_server { get { return g_server; } set { g_server = value; } }
        #endregion

        public pop_myschedule_view_setting()
        {
            InitializeComponent();
        }

        #region 설정
        private void pop_myschedule_view_setting_Load(object sender, EventArgs e)
        {
            for (int i = 0; i < checks.Length && i < g_server.Length; i++)
            {
                checks[i].Checked = g_server[i] == '1';
            }
        }

        private void button_ok_Click(object sender, EventArgs e)
        {
            string s = "";
            // Every box contributes a character, so a shorter input string comes back padded to
            // nine.
            foreach (CheckBox c in checks) s += c.Checked ? "1" : "0";
            g_server = s;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void button_cancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
        #endregion

        #region InitializeComponent
        CheckBox checkBox1, checkBox2, checkBox3, checkBox4, checkBox5, checkBox6, checkBox7, checkBox8, checkBox9;
        Button button_ok;
        Button button_cancel;

        private void InitializeComponent()
        {
            checks = new CheckBox[] { checkBox1 = new CheckBox(), checkBox2 = new CheckBox(), checkBox3 = new CheckBox(),
                checkBox4 = new CheckBox(), checkBox5 = new CheckBox(), checkBox6 = new CheckBox(),
                checkBox7 = new CheckBox(), checkBox8 = new CheckBox(), checkBox9 = new CheckBox() };
            string[] kinds = { "공문", "복무", "행사", "내일정", "회신", "공지메모", "내회신", "학사", "수행평가" };
            button_ok = new Button();
            button_cancel = new Button();
            SuspendLayout();
            for (int i = 0; i < checks.Length; i++)
            {
                checks[i].Name = "checkBox" + (i + 1);
                checks[i].Text = kinds[i];
                checks[i].Checked = true;
                checks[i].Location = new Point(15 + i % 3 * 105, 15 + i / 3 * 30);
                checks[i].Size = new Size(100, 24);
            }
            button_ok.Name = "button_ok";
            button_ok.Text = "확인";
            button_ok.Location = new Point(155, 115);
            button_ok.Size = new Size(75, 27);
            button_ok.Click += button_ok_Click;
            button_cancel.Name = "button_cancel";
            button_cancel.Text = "취소";
            button_cancel.Location = new Point(240, 115);
            button_cancel.Size = new Size(75, 27);
            button_cancel.Click += button_cancel_Click;
            ClientSize = new Size(330, 152);
            Controls.AddRange(checks);
            Controls.AddRange(new Control[] { button_ok, button_cancel });
            Name = "pop_myschedule_view_setting";
            Text = "내 일정 보기 설정";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            AcceptButton = button_ok;
            CancelButton = button_cancel;
            Load += pop_myschedule_view_setting_Load;
            ResumeLayout(false);
        }
        #endregion
    }
}
