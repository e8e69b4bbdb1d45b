/*
 * Dialog for adding entries to one day's list and removing entries from it. The caller sets Nownae
 * (entries joined by 'レ'), Headd and the other properties before showing the dialog, because Load
 * reads them. A parallel isnew list records, for each row of listBox1, whether the row was typed
 * in this dialog. After OK, Innae holds only the newly typed rows and Outnae the pre-existing rows
 * that were deleted.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace dravalio.schoolmaster.month_gongmun
{
    public partial class pop_addnae : Form
    {
        #region 속성
        string yundo = "";
        string headd = "";
        string yuil = "";
        string nownae = "";
        bool editmode = false;
        bool mymode = false;
        bool gongji = false;
        List<string> innae = new List<string>();
        List<string> outnae = new List<string>();
        List<bool> isnew = new List<bool>();

        public string Headd { get { return headd; } set { headd = value; } }
        public string Yuil { get { return yuil; } set { yuil = value; } }
        public string Nownae { get { return nownae; } set { nownae = value; } }
        public bool Editmode { get { return editmode; } set { editmode = value; } }
        public bool Mymode { get { return mymode; } set { mymode = value; } }
        public bool Gongji { get { return gongji; } set { gongji = value; } }
        public List<string> Innae { get { return innae; } }
        public List<string> Outnae { get { return outnae; } }
        #endregion

        public pop_addnae(string yundo)
        {
            InitializeComponent();
            this.yundo = yundo;
        }

        #region 추가 삭제
        private void pop_addnae_Load(object sender, EventArgs e)
        {
            Text = yundo + (yuil != "" ? "(" + yuil + ")" : "") + (editmode ? " 내용 수정" : " 내용 추가");
            foreach (string s in nownae.Split('レ'))
            {
                if (s != "") { listBox1.Items.Add(s); isnew.Add(false); }
            }
        }

        private void add_nae()
        {
            string t = textBox1.Text;
            // Separator characters are removed so typed text cannot split the stored entry format.
            foreach (char c in "レコヲム$") t = t.Replace(c.ToString(), "");
            t = t.Trim();
            textBox1.Text = "";
            if (t == "") return;
            // ◆ and ▶ are prepended as they are, while ● adds category 1, giving "●1" + text. Any
            // other marker leaves the text unprefixed.
            if (headd == "◆" || headd == "▶") t = headd + t;
            else if (headd == "●") t = "●1" + t;
            listBox1.Items.Add(t);
            isnew.Add(true);
        }

        private void button_add_Click(object sender, EventArgs e)
        {
            add_nae();
            textBox1.Focus();
        }

        private void button_del_Click(object sender, EventArgs e)
        {
            // Walks backwards so RemoveAt does not shift indexes still to be visited. isnew is
            // removed at the same index to stay aligned with the rows.
            for (int i = listBox1.Items.Count - 1; i >= 0; i--)
            {
                if (!listBox1.GetSelected(i)) continue;
                // Rows typed in this dialog simply vanish; only pre-existing rows are reported for
                // removal.
                if (!isnew[i]) outnae.Add(listBox1.Items[i].ToString());
                listBox1.Items.RemoveAt(i);
                isnew.RemoveAt(i);
            }
        }

        private void button_ok_Click(object sender, EventArgs e)
        {
            // Text still in the box counts as an added entry. Innae is rebuilt here, while Outnae
            // keeps what deletions have already collected.
            add_nae();
            innae.Clear();
            for (int i = 0; i < listBox1.Items.Count; i++)
            {
                if (isnew[i]) innae.Add(listBox1.Items[i].ToString());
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

        #region InitializeComponent
        ListBox listBox1;
        TextBox textBox1;
        Button button_del;
        Button button_add;
        Button button_ok;
        Button button_cancel;

        private void InitializeComponent()
        {
            listBox1 = new ListBox();
            textBox1 = new TextBox();
            button_del = new Button();
            button_add = new Button();
            button_ok = new Button();
            button_cancel = new Button();
            SuspendLayout();
            listBox1.Name = "listBox1";
            listBox1.Location = new Point(10, 10);
            listBox1.Size = new Size(360, 184);
            listBox1.HorizontalScrollbar = true;
            listBox1.SelectionMode = SelectionMode.MultiExtended;
            button_del.Name = "button_del";
            button_del.Text = "삭제";
            button_del.Location = new Point(380, 10);
            button_del.Size = new Size(75, 27);
            button_del.Click += button_del_Click;
            textBox1.Name = "textBox1";
            textBox1.Location = new Point(10, 205);
            textBox1.Size = new Size(360, 23);
            button_add.Name = "button_add";
            button_add.Text = "추가";
            button_add.Location = new Point(380, 203);
            button_add.Size = new Size(75, 27);
            button_add.Click += button_add_Click;
            button_ok.Name = "button_ok";
            button_ok.Text = "확인";
            button_ok.Location = new Point(295, 245);
            button_ok.Size = new Size(75, 27);
            button_ok.Click += button_ok_Click;
            button_cancel.Name = "button_cancel";
            button_cancel.Text = "취소";
            button_cancel.Location = new Point(380, 245);
            button_cancel.Size = new Size(75, 27);
            button_cancel.Click += button_cancel_Click;
            ClientSize = new Size(465, 282);
            Controls.AddRange(new Control[] { listBox1, button_del, textBox1, button_add, button_ok, button_cancel });
            Name = "pop_addnae";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            AcceptButton = button_add;
            CancelButton = button_cancel;
            Load += pop_addnae_Load;
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion
    }
}
