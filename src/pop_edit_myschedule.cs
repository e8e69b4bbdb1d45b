/*
 * A modal dialog that edits one 'コ'-separated schedule entry. The caller sets Come_nae, and
 * optionally Yuil, before showing it. On load the entry is split, field 0 goes into the text box
 * and field 3 into the check box. OK rebuilds the entry into Done_nae, leaving every other field
 * unchanged, and returns DialogResult.OK. Cancel leaves Done_nae as it was, empty unless the
 * caller set it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace dravalio.schoolmaster.month_gongmun
{
    public partial class pop_edit_myschedule : Form
    {
        #region 속성
        string yydd = "";
        string yuil = "";
        string come_nae = "";
        string done_nae = "";

        public string Yuil { get { return yuil; } set { yuil = value; } }
        public string Come_nae { get { return come_nae; } set { come_nae = value; } }
        public string Done_nae { get { return done_nae; } set { done_nae = value; } }
        #endregion

        public pop_edit_myschedule(string yydd)
        {
            InitializeComponent();
            this.yydd = yydd;
        }

        #region 수정
        private void pop_edit_myschedule_Load(object sender, EventArgs e)
        {
            // The weekday suffix is added only when Yuil was set; otherwise the title is just the
            // date and the label.
            Text = yydd + (yuil != "" ? "(" + yuil + ")" : "") + " 내 일정 수정";
            string[] f = come_nae.Split('コ');
            // A leading "•" marker is hidden from the user and put back on OK.
            textBox1.Text = f[0].StartsWith("•") ? f[0].Substring(1) : f[0];
            // Only field 3 equal to "1" checks the box. An entry with fewer than four fields
            // always shows unchecked.
            checkBox1.Checked = f.Length > 3 && f[3] == "1";
        }

        private void button_ok_Click(object sender, EventArgs e)
        {
            string t = textBox1.Text;
            // Removes the separator characters, including 'コ' between fields and 'レ' between
            // entries, so typed text cannot split the entry or add fields.
            foreach (char c in "レコヲム$") t = t.Replace(c.ToString(), "");
            string[] f = come_nae.Split('コ');
            f[0] = "•" + t.Trim();
            // With fewer than four fields there is no slot for the flag, so the check box state is
            // dropped.
            if (f.Length > 3) f[3] = checkBox1.Checked ? "1" : "0";
            done_nae = string.Join("コ", f);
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
        TextBox textBox1;
        CheckBox checkBox1;
        Button button_ok;
        Button button_cancel;

        private void InitializeComponent()
        {
            textBox1 = new TextBox();
            checkBox1 = new CheckBox();
            button_ok = new Button();
            button_cancel = new Button();
            SuspendLayout();
            textBox1.Name = "textBox1";
            textBox1.Location = new Point(10, 12);
            textBox1.Size = new Size(340, 23);
            checkBox1.Name = "checkBox1";
            checkBox1.Text = "완료";
            checkBox1.Location = new Point(12, 44);
            checkBox1.Size = new Size(80, 24);
            button_ok.Name = "button_ok";
            button_ok.Text = "확인";
            button_ok.Location = new Point(190, 76);
            button_ok.Size = new Size(75, 27);
            button_ok.Click += button_ok_Click;
            button_cancel.Name = "button_cancel";
            button_cancel.Text = "취소";
            button_cancel.Location = new Point(275, 76);
            button_cancel.Size = new Size(75, 27);
            button_cancel.Click += button_cancel_Click;
            ClientSize = new Size(360, 113);
            Controls.AddRange(new Control[] { textBox1, checkBox1, button_ok, button_cancel });
            Name = "pop_edit_myschedule";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            AcceptButton = button_ok;
            CancelButton = button_cancel;
            Load += pop_edit_myschedule_Load;
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion
    }
}
