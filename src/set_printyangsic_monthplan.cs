/*
 * Edits the month plan's print settings in print_monp.ini: a title stored under a key chosen by
 * the plan kind, the month-only printing flag and the first character of a five-character setting.
 * The caller sets Come_month and Joungryu before showing the dialog. Load reads all three values
 * into the controls. OK writes them back, records whether the first setting character changed, and
 * closes with DialogResult.OK. After Cancel the two read-only flags stay false.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace dravalio.schoolmaster.set_printyangsic_monthplan
{
    /// <summary>
    /// Print-format dialog of the month plan: the title of one kind ([gyangsic] titleg/titleb/titlei/title),
    /// month-only printing ([gyangsic] ending, "1" = whole weeks) and the Saturday-off flag
    /// (character 0 of [set] setting) in print_monp.ini.
    /// </summary>
    public class Form1 : Form
    {
        #region ----------------------------- 속성 -------------------------
        string come_month = "";
        string joungryu = "일정";
        bool changed_toyohuupil = false;
        bool checkd_toyohuupil = false;
        string title_key = "title";
        /// <summary>
        /// Setting string as loaded; OK replaces only its first character and writes the other four
        /// back unchanged.
        /// </summary>
        string print_set = "11111";
        public string Come_month { get { return come_month; } set { come_month = value; } }
        public string Joungryu { get { return joungryu; } set { joungryu = value; } }
        public bool Changed_toyohuupil { get { return changed_toyohuupil; } }
        public bool Checkd_toyohuupil { get { return checkd_toyohuupil; } }
        #endregion

        public Form1()
        {
            InitializeComponent();
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            // Joungryu must be set before Load runs, since the key is picked here; any kind not
            // listed, including the default, uses "title".
            if (joungryu == "공문") title_key = "titleg";
            else if (joungryu == "복무") title_key = "titleb";
            else if (joungryu == "행사") title_key = "titlei";
            else title_key = "title";
            label1.Text = "대상: " + come_month + " " + joungryu;
            string tit = inicls.IniControl.getIni(".\\print_monp.ini", "gyangsic", title_key);
            // The "error" reply or an empty value falls back to the default title for the same
            // key.
            textBox_title.Text = (tit == "error" || tit == "") ? monthp.Form1.default_title(title_key) : tit;
            checkBox_ending.Checked = inicls.IniControl.getIni(".\\print_monp.ini", "gyangsic", "ending") != "1";
            string setting = inicls.IniControl.getIni(".\\print_monp.ini", "set", "setting");
            // A missing or malformed value becomes "11111", which gives print_set the five
            // characters that Substring(1) and the [0] index in OK rely on.
            if (setting == "error" || setting.Length != 5)
            {
                setting = "11111";
            }
            print_set = setting;
            checkBox_toyo.Checked = setting[0] != '0';
        }

        private void button_ok_Click(object sender, EventArgs e)
        {
            inicls.IniControl.setIni(".\\print_monp.ini", "gyangsic", title_key, textBox_title.Text.Trim());
            inicls.IniControl.setIni(".\\print_monp.ini", "gyangsic", "ending", checkBox_ending.Checked ? "0" : "1");
            string new_set = (checkBox_toyo.Checked ? "1" : "0") + print_set.Substring(1);
            inicls.IniControl.setIni(".\\print_monp.ini", "set", "setting", new_set);
            // Compared with the loaded value: with "01111" loaded and the box checked, new_set is
            // "11111", so both flags end up true.
            changed_toyohuupil = new_set[0] != print_set[0];
            checkd_toyohuupil = checkBox_toyo.Checked;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void button_cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        #region ----------------------------- 디자이너 -------------------------
        private Label label1;
        private Label label2;
        private TextBox textBox_title;
        private CheckBox checkBox_ending;
        private CheckBox checkBox_toyo;
        private Button button_ok;
        private Button button_cancel;

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.label2 = new Label();
            this.textBox_title = new TextBox();
            this.checkBox_ending = new CheckBox();
            this.checkBox_toyo = new CheckBox();
            this.button_ok = new Button();
            this.button_cancel = new Button();
            this.SuspendLayout();
            this.label1.Name = "label1";
            this.label1.Location = new Point(12, 12);
            this.label1.Size = new Size(300, 20);
            this.label2.Name = "label2";
            this.label2.Location = new Point(12, 42);
            this.label2.Size = new Size(40, 20);
            this.label2.Text = "제목";
            this.textBox_title.Name = "textBox_title";
            this.textBox_title.Location = new Point(56, 39);
            this.textBox_title.Size = new Size(256, 21);
            this.checkBox_ending.Name = "checkBox_ending";
            this.checkBox_ending.Location = new Point(14, 72);
            this.checkBox_ending.Size = new Size(200, 20);
            this.checkBox_ending.Text = "해당 월만 인쇄";
            this.checkBox_toyo.Name = "checkBox_toyo";
            this.checkBox_toyo.Location = new Point(14, 98);
            this.checkBox_toyo.Size = new Size(200, 20);
            this.checkBox_toyo.Text = "토요휴업일 표시";
            this.button_ok.Name = "button_ok";
            this.button_ok.Location = new Point(156, 130);
            this.button_ok.Size = new Size(75, 26);
            this.button_ok.Text = "확인";
            this.button_ok.Click += new EventHandler(this.button_ok_Click);
            this.button_cancel.Name = "button_cancel";
            this.button_cancel.Location = new Point(237, 130);
            this.button_cancel.Size = new Size(75, 26);
            this.button_cancel.Text = "취소";
            this.button_cancel.Click += new EventHandler(this.button_cancel_Click);
            this.AcceptButton = this.button_ok;
            this.CancelButton = this.button_cancel;
            this.ClientSize = new Size(326, 168);
            this.Controls.AddRange(new Control[] { label1, label2, textBox_title, checkBox_ending, checkBox_toyo, button_ok, button_cancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "인쇄 양식 설정";
            this.Load += new EventHandler(this.Form1_Load);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
