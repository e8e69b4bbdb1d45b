using System.Drawing;
using System.Windows.Forms;

namespace dravalio.schoolmaster.month_gongmun
{
    partial class Form1
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form 디자이너에서 생성한 코드
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel1 = new Panel();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.statusStrip1 = new StatusStrip();
            this.toolTip1 = new ToolTip(this.components);
            this.contextMenuStrip1 = new ContextMenuStrip(this.components);
            this.contextMenuStrip2 = new ContextMenuStrip(this.components);
            this.contextMenuStrip3 = new ContextMenuStrip(this.components);
            this.panel1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            #region panel1 (상단 메뉴)
            this.label_year = (Label)bar(new Label(), "label_year", "2026년", 5, 52);
            this.comboBox1 = (ComboBox)bar(new ComboBox(), "comboBox1", "", 60, 72);
            this.comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox1.Items.AddRange(new object[] { "3월", "4월", "5월", "6월", "7월", "8월", "9월", "10월", "11월", "12월", "1월", "2월" });
            this.comboBox1.SelectedIndexChanged += this.comboBox1_SelectedIndexChanged;
            this.pictureBox2 = (PictureBox)bar(new PictureBox(), "pictureBox2", "", 140, 24);
            this.pictureBox2.MouseDown += this.pictureBox2_MouseDown;
            this.pictureBox2.MouseUp += this.pictureBox2_MouseUp;
            this.pictureBox1 = (PictureBox)bar(new PictureBox(), "pictureBox1", "", 168, 24);
            this.pictureBox1.MouseDown += this.pictureBox1_MouseDown;
            this.pictureBox1.MouseUp += this.pictureBox1_MouseUp;
            this.pictureBox1.SizeMode = this.pictureBox2.SizeMode = PictureBoxSizeMode.StretchImage;
            this.label_s1 = (Label)bar(new Label(), "label_s1", "◆종류", 200, 48);
            this.comboBox_s1 = search_combo("s1", 250, 100);
            this.label_s2 = (Label)bar(new Label(), "label_s2", "◆담당", 360, 48);
            this.comboBox_s2 = search_combo("s2", 410, 100);
            this.label_s3 = (Label)bar(new Label(), "label_s3", "◆제목", 520, 48);
            this.comboBox_s3 = search_combo("s3", 570, 150);
            this.checkBox_gongji = bar_check("checkBox_gongji", "공지사항", 725, 78, this.checkBox_gongji_CheckedChanged);
            this.checkBox_done = bar_check("checkBox_done", "완료보기", 500, 78, this.checkBox_done_CheckedChanged);
            this.checkBox_hideview = bar_check("checkBox_hideview", "숨김보기", 580, 78, this.checkBox_hideview_CheckedChanged);
            this.checkBox_bokmu = bar_check("checkBox_bokmu", "복무", 411, 100, this.checkBox_bokmu_CheckedChanged);
            this.checkBox_donegongmun = bar_check("checkBox_donegongmun", "완료공문", 725, 96, this.checkBox_donegongmun_CheckedChanged);
            this.checkBox1 = bar_check("checkBox1", "방학", 725, 60, this.checkBox1_CheckedChanged);
            this.button1 = (Button)bar(new Button(), "button1", "보기설정", 510, 70);
            this.button1.Visible = false;
            this.button1.Click += this.button1_Click;
            this.button_search = (Button)bar(new Button(), "button_search", "검색", 200, 50);
            this.button_search.Visible = false;
            this.button_search.Click += this.button_search_Click;
            this.button_refresh = (Button)bar(new Button(), "button_refresh", "새로고침", 828, 60);
            this.button_refresh.Click += this.button_refresh_Click;
            this.button3 = (Button)bar(new Button(), "button3", "", 890, 28);
            this.button3.Bounds = new Rectangle(890, 4, 28, 28);
            this.button3.Click += this.button3_Click;
            this.button43 = (Button)bar(new Button(), "button43", "인쇄양식", 920, 60);
            this.button43.Click += this.button43_Click;
            this.label1 = (Label)bar(new Label(), "label1", "", 0, 1);
            this.label1.Size = new Size(1, 1);
            this.toolTip1.SetToolTip(this.pictureBox2, "이전달");
            this.toolTip1.SetToolTip(this.pictureBox1, "다음달");
            this.toolTip1.SetToolTip(this.button3, "인쇄");
            this.panel1.Name = "panel1";
            this.panel1.Dock = DockStyle.Top;
            this.panel1.Height = 36;
            #endregion
            #region tableLayoutPanel1 (달력)
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.Dock = DockStyle.Top;
            this.tableLayoutPanel1.BackColor = Color.White;
            this.tableLayoutPanel1.CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;
            this.tableLayoutPanel1.ColumnCount = 7;
            for (int i = 0; i < 7; i++)
                this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 14.28571F));
            this.tableLayoutPanel1.RowCount = 14;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 24F));
            for (int i = 0; i < 6; i++)
            {
                this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 22F));
                this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            }
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            this.label11 = head_label(1, "일");
            this.label12 = head_label(2, "월");
            this.label13 = head_label(3, "화");
            this.label14 = head_label(4, "수");
            this.label15 = head_label(5, "목");
            this.label16 = head_label(6, "금");
            this.label17 = head_label(7, "토");
            this.label11.ForeColor = Color.Red;
            this.label17.ForeColor = Color.Blue;
            this.label_11 = day_label(1, 1); this.label_12 = day_label(1, 2); this.label_13 = day_label(1, 3); this.label_14 = day_label(1, 4); this.label_15 = day_label(1, 5); this.label_16 = day_label(1, 6); this.label_17 = day_label(1, 7);
            this.label_21 = day_label(2, 1); this.label_22 = day_label(2, 2); this.label_23 = day_label(2, 3); this.label_24 = day_label(2, 4); this.label_25 = day_label(2, 5); this.label_26 = day_label(2, 6); this.label_27 = day_label(2, 7);
            this.label_31 = day_label(3, 1); this.label_32 = day_label(3, 2); this.label_33 = day_label(3, 3); this.label_34 = day_label(3, 4); this.label_35 = day_label(3, 5); this.label_36 = day_label(3, 6); this.label_37 = day_label(3, 7);
            this.label_41 = day_label(4, 1); this.label_42 = day_label(4, 2); this.label_43 = day_label(4, 3); this.label_44 = day_label(4, 4); this.label_45 = day_label(4, 5); this.label_46 = day_label(4, 6); this.label_47 = day_label(4, 7);
            this.label_51 = day_label(5, 1); this.label_52 = day_label(5, 2); this.label_53 = day_label(5, 3); this.label_54 = day_label(5, 4); this.label_55 = day_label(5, 5); this.label_56 = day_label(5, 6); this.label_57 = day_label(5, 7);
            this.label_61 = day_label(6, 1); this.label_62 = day_label(6, 2); this.label_63 = day_label(6, 3); this.label_64 = day_label(6, 4); this.label_65 = day_label(6, 5); this.label_66 = day_label(6, 6); this.label_67 = day_label(6, 7);
            this.dataGridView_11 = day_grid(1, 1); this.dataGridView_12 = day_grid(1, 2); this.dataGridView_13 = day_grid(1, 3); this.dataGridView_14 = day_grid(1, 4); this.dataGridView_15 = day_grid(1, 5); this.dataGridView_16 = day_grid(1, 6); this.dataGridView_17 = day_grid(1, 7);
            this.dataGridView_21 = day_grid(2, 1); this.dataGridView_22 = day_grid(2, 2); this.dataGridView_23 = day_grid(2, 3); this.dataGridView_24 = day_grid(2, 4); this.dataGridView_25 = day_grid(2, 5); this.dataGridView_26 = day_grid(2, 6); this.dataGridView_27 = day_grid(2, 7);
            this.dataGridView_31 = day_grid(3, 1); this.dataGridView_32 = day_grid(3, 2); this.dataGridView_33 = day_grid(3, 3); this.dataGridView_34 = day_grid(3, 4); this.dataGridView_35 = day_grid(3, 5); this.dataGridView_36 = day_grid(3, 6); this.dataGridView_37 = day_grid(3, 7);
            this.dataGridView_41 = day_grid(4, 1); this.dataGridView_42 = day_grid(4, 2); this.dataGridView_43 = day_grid(4, 3); this.dataGridView_44 = day_grid(4, 4); this.dataGridView_45 = day_grid(4, 5); this.dataGridView_46 = day_grid(4, 6); this.dataGridView_47 = day_grid(4, 7);
            this.dataGridView_51 = day_grid(5, 1); this.dataGridView_52 = day_grid(5, 2); this.dataGridView_53 = day_grid(5, 3); this.dataGridView_54 = day_grid(5, 4); this.dataGridView_55 = day_grid(5, 5); this.dataGridView_56 = day_grid(5, 6); this.dataGridView_57 = day_grid(5, 7);
            this.dataGridView_61 = day_grid(6, 1); this.dataGridView_62 = day_grid(6, 2); this.dataGridView_63 = day_grid(6, 3); this.dataGridView_64 = day_grid(6, 4); this.dataGridView_65 = day_grid(6, 5); this.dataGridView_66 = day_grid(6, 6); this.dataGridView_67 = day_grid(6, 7);
            this.label_gongji = new Label();
            this.label_gongji.Name = "label_gongji";
            this.label_gongji.Tag = "공지사항";
            this.label_gongji.Text = "[ 공지 사항 ]";
            this.label_gongji.AutoSize = true;
            this.label_gongji.MinimumSize = new Size(0, 60);
            this.label_gongji.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.label_gongji.Click += this.label_gongji_Click;
            this.label_gongji.DoubleClick += this.label_gongji_DoubleClick;
            this.tableLayoutPanel1.Controls.Add(this.label_gongji, 0, 13);
            this.tableLayoutPanel1.SetColumnSpan(this.label_gongji, 7);
            #endregion
            #region statusStrip1
            this.toolStripStatusLabel1 = status_label(1, "내일정");
            this.toolStripStatusLabel2 = status_label(2, "공지메모");
            this.toolStripStatusLabel3 = status_label(3, "회신");
            this.toolStripStatusLabel4 = status_label(4, "내회신");
            this.toolStripStatusLabel5 = status_label(5, "행사");
            this.toolStripStatusLabel6 = status_label(6, "학사");
            this.toolStripStatusLabel7 = status_label(7, "복무");
            this.toolStripStatusLabel8 = status_label(8, "공문");
            this.toolStripStatusLabel9 = status_label(9, "수행평가");
            this.toolStripStatusLabel_all = status_label(0, "전체");
            this.toolStripStatusLabel_all.Name = "toolStripStatusLabel_all";
            this.toolStripStatusLabel_all.Click += this.toolStripStatusLabel9_Click;
            this.toolStripStatusLabel_nun = status_label(0, "해제");
            this.toolStripStatusLabel_nun.Name = "toolStripStatusLabel_nun";
            this.toolStripStatusLabel_nun.Click += this.toolStripStatusLabel10_Click;
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Dock = DockStyle.Bottom;
            #endregion
            #region contextMenuStrip1..3
            this.내용입력ToolStripMenuItem = menu_item(this.contextMenuStrip1, "내용입력", this.내용입력ToolStripMenuItem_Click);
            this.수정ToolStripMenuItem = menu_item(this.contextMenuStrip1, "수정", this.수정ToolStripMenuItem_Click);
            this.복무사항추가및수정ToolStripMenuItem = menu_item(this.contextMenuStrip1, "복무사항추가및수정", this.복무사항추가및수정ToolStripMenuItem_Click);
            this.달력형태ToolStripMenuItem = menu_item(this.contextMenuStrip2, "달력형태", this.달력형태ToolStripMenuItem_Click);
            this.세로형태ToolStripMenuItem = menu_item(this.contextMenuStrip2, "세로형태", this.세로형태ToolStripMenuItem_Click);
            this.보기ToolStripMenuItem = menu_item(this.contextMenuStrip3, "보기", this.보기ToolStripMenuItem_Click);
            this.수정ToolStripMenuItem1 = menu_item(this.contextMenuStrip3, "수정", this.수정ToolStripMenuItem1_Click);
            this.수정ToolStripMenuItem1.Name = "수정ToolStripMenuItem1";
            this.삭제ToolStripMenuItem = menu_item(this.contextMenuStrip3, "삭제", this.삭제ToolStripMenuItem_Click);
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.contextMenuStrip3.Items.Add(this.toolStripSeparator1);
            this.다른달로보내기ToolStripMenuItem = menu_item(this.contextMenuStrip3, "다른달로보내기", this.다른달로보내기ToolStripMenuItem_Click);
            this.숨기기ToolStripMenuItem = menu_item(this.contextMenuStrip3, "숨기기", this.숨기기ToolStripMenuItem_Click);
            this.보이기ToolStripMenuItem = menu_item(this.contextMenuStrip3, "보이기", this.보이기ToolStripMenuItem_Click);
            this.추가ToolStripMenuItem = menu_item(this.contextMenuStrip3, "추가", this.추가ToolStripMenuItem_Click);
            this.공문추가ToolStripMenuItem = menu_item(this.contextMenuStrip3, "공문추가", this.공문추가ToolStripMenuItem_Click);
            this.내일정추가ToolStripMenuItem = menu_item(this.contextMenuStrip3, "내일정추가", this.내일정추가ToolStripMenuItem_Click);
            this.내일정수정ToolStripMenuItem = menu_item(this.contextMenuStrip3, "내일정수정", this.내일정수정ToolStripMenuItem_Click);
            this.내일정삭제ToolStripMenuItem = menu_item(this.contextMenuStrip3, "내일정삭제", this.내일정삭제ToolStripMenuItem_Click);
            this.내일정숨기기ToolStripMenuItem = menu_item(this.contextMenuStrip3, "내일정숨기기", this.내일정숨기기ToolStripMenuItem_Click);
            this.내일정보이기ToolStripMenuItem = menu_item(this.contextMenuStrip3, "내일정보이기", this.내일정보이기ToolStripMenuItem_Click);
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip2.Name = "contextMenuStrip2";
            this.contextMenuStrip3.Name = "contextMenuStrip3";
            #endregion
            #region Form1
            this.AutoScroll = true;
            this.ClientSize = new Size(984, 721);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.statusStrip1);
            this.Name = "Form1";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "공문 보고 일정";
            this.FormClosing += this.Form1_FormClosing;
            this.FormClosed += this.Form1_FormClosed;
            this.Load += this.Form1_Load;
            this.SizeChanged += this.Form1_SizeChanged;
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
            #endregion
        }
        #endregion

        #region 디자이너 도우미 (반복 컨트롤)
        private Control bar(Control c, string name, string text, int x, int w)
        {
            c.Name = name;
            c.Text = text;
            c.Bounds = new Rectangle(x, 6, w, 24);
            if (c is Label) ((Label)c).TextAlign = ContentAlignment.MiddleLeft;
            this.panel1.Controls.Add(c);
            return c;
        }

        private ComboBox search_combo(string tag, int x, int w)
        {
            ComboBox c = (ComboBox)bar(new ComboBox(), "comboBox_" + tag, "", x, w);
            c.Tag = tag;
            c.Items.Add("전체");
            c.SelectedIndex = 0;
            c.SelectedIndexChanged += this.comboBox_s1_SelectedIndexChanged;
            c.KeyDown += this.comboBox_s1_KeyDown;
            return c;
        }

        private CheckBox bar_check(string name, string text, int x, int w, System.EventHandler changed)
        {
            CheckBox c = (CheckBox)bar(new CheckBox(), name, text, x, w);
            c.Visible = false;
            c.CheckedChanged += changed;
            return c;
        }

        private Label head_label(int d, string text)
        {
            Label l = new Label();
            l.Name = "label1" + d;
            l.Text = text;
            l.Dock = DockStyle.Fill;
            l.Margin = new Padding(0);
            l.TextAlign = ContentAlignment.MiddleCenter;
            l.MouseEnter += this.label11_MouseEnter;
            l.MouseHover += this.label11_MouseHover;
            l.MouseLeave += this.label11_MouseLeave;
            l.Click += this.label11_Click;
            this.tableLayoutPanel1.Controls.Add(l, d - 1, 0);
            return l;
        }

        private Label day_label(int w, int d)
        {
            Label l = new Label();
            l.Name = "label_" + w + d;
            l.Dock = DockStyle.Fill;
            l.Margin = new Padding(0);
            l.TextAlign = ContentAlignment.MiddleLeft;
            l.MouseHover += this.label_11_MouseHover;
            l.MouseLeave += this.label_11_MouseLeave;
            l.MouseUp += this.label_11_MouseUp;
            l.DoubleClick += this.label_11_DoubleClick;
            this.tableLayoutPanel1.Controls.Add(l, d - 1, 2 * w - 1);
            return l;
        }

        private DataGridView day_grid(int w, int d)
        {
            DataGridView g = new DataGridView();
            DataGridViewTextBoxColumn c0 = new DataGridViewTextBoxColumn();
            DataGridViewTextBoxColumn c1 = new DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)g).BeginInit();
            c0.Name = "Column1";
            c0.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            c0.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            c1.Name = "Column2";
            c1.Visible = false;
            g.Columns.AddRange(new DataGridViewColumn[] { c0, c1 });
            g.Name = "dataGridView_" + w + d;
            g.AllowDrop = true;
            g.AllowUserToAddRows = false;
            g.AllowUserToDeleteRows = false;
            g.AllowUserToResizeColumns = false;
            g.AllowUserToResizeRows = false;
            g.ColumnHeadersVisible = false;
            g.RowHeadersVisible = false;
            g.MultiSelect = false;
            g.ReadOnly = true;
            g.ScrollBars = ScrollBars.None;
            g.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            g.BackgroundColor = Color.White;
            g.BorderStyle = BorderStyle.None;
            g.CellBorderStyle = DataGridViewCellBorderStyle.SingleHorizontal;
            g.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            g.Margin = new Padding(0);
            g.Size = new Size(130, 30);
            g.CellMouseEnter += this.dataGridView_11_CellMouseEnter;
            g.MouseLeave += this.dataGridView_11_MouseLeave;
            g.MouseUp += this.dataGridView_11_MouseUp;
            g.MouseDown += this.dataGridView_11_MouseDown;
            g.MouseMove += this.dataGridView_11_MouseMove;
            g.DragOver += this.dataGridView_11_DragOver;
            g.DragDrop += this.dataGridView_11_DragDrop;
            this.tableLayoutPanel1.Controls.Add(g, d - 1, 2 * w);
            ((System.ComponentModel.ISupportInitialize)g).EndInit();
            return g;
        }

        private ToolStripStatusLabel status_label(int no, string text)
        {
            ToolStripStatusLabel t = new ToolStripStatusLabel();
            t.Name = "toolStripStatusLabel" + no;
            t.Text = text;
            t.Visible = false;
            if (no > 0)
            {
                t.MouseEnter += this.toolStripStatusLabel1_MouseEnter;
                t.MouseLeave += this.toolStripStatusLabel1_MouseLeave;
                t.MouseDown += this.toolStripStatusLabel1_MouseDown;
                t.MouseUp += this.toolStripStatusLabel1_MouseUp;
            }
            else
            {
                t.MouseEnter += this.toolStripStatusLabel9_MouseEnter;
                t.MouseLeave += this.toolStripStatusLabel9_MouseLeave;
                t.MouseDown += this.toolStripStatusLabel9_MouseDown;
                t.MouseUp += this.toolStripStatusLabel9_MouseUp;
            }
            this.statusStrip1.Items.Add(t);
            return t;
        }

        private ToolStripMenuItem menu_item(ContextMenuStrip cms, string text, System.EventHandler click)
        {
            ToolStripMenuItem m = new ToolStripMenuItem();
            m.Name = text + "ToolStripMenuItem";
            m.Text = text;
            m.Click += click;
            cms.Items.Add(m);
            return m;
        }
        #endregion

        private Panel panel1;
        private TableLayoutPanel tableLayoutPanel1;
        private Label label11, label12, label13, label14, label15, label16, label17;
        private Label label_11, label_12, label_13, label_14, label_15, label_16, label_17;
        private Label label_21, label_22, label_23, label_24, label_25, label_26, label_27;
        private Label label_31, label_32, label_33, label_34, label_35, label_36, label_37;
        private Label label_41, label_42, label_43, label_44, label_45, label_46, label_47;
        private Label label_51, label_52, label_53, label_54, label_55, label_56, label_57;
        private Label label_61, label_62, label_63, label_64, label_65, label_66, label_67;
        private DataGridView dataGridView_11, dataGridView_12, dataGridView_13, dataGridView_14, dataGridView_15, dataGridView_16, dataGridView_17;
        private DataGridView dataGridView_21, dataGridView_22, dataGridView_23, dataGridView_24, dataGridView_25, dataGridView_26, dataGridView_27;
        private DataGridView dataGridView_31, dataGridView_32, dataGridView_33, dataGridView_34, dataGridView_35, dataGridView_36, dataGridView_37;
        private DataGridView dataGridView_41, dataGridView_42, dataGridView_43, dataGridView_44, dataGridView_45, dataGridView_46, dataGridView_47;
        private DataGridView dataGridView_51, dataGridView_52, dataGridView_53, dataGridView_54, dataGridView_55, dataGridView_56, dataGridView_57;
        private DataGridView dataGridView_61, dataGridView_62, dataGridView_63, dataGridView_64, dataGridView_65, dataGridView_66, dataGridView_67;
        private Label label_gongji;
        private Label label_year;
        private Label label1;
        private ComboBox comboBox1;
        private PictureBox pictureBox1;
        private PictureBox pictureBox2;
        private Label label_s1, label_s2, label_s3;
        private ComboBox comboBox_s1, comboBox_s2, comboBox_s3;
        private CheckBox checkBox_gongji, checkBox_done, checkBox_hideview, checkBox_bokmu, checkBox_donegongmun, checkBox1;
        private Button button1, button3, button43, button_refresh, button_search;
        private ToolTip toolTip1;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel toolStripStatusLabel1, toolStripStatusLabel2, toolStripStatusLabel3, toolStripStatusLabel4, toolStripStatusLabel5;
        private ToolStripStatusLabel toolStripStatusLabel6, toolStripStatusLabel7, toolStripStatusLabel8, toolStripStatusLabel9;
        private ToolStripStatusLabel toolStripStatusLabel_all, toolStripStatusLabel_nun;
        private ContextMenuStrip contextMenuStrip1, contextMenuStrip2, contextMenuStrip3;
        private ToolStripMenuItem 내용입력ToolStripMenuItem, 수정ToolStripMenuItem, 복무사항추가및수정ToolStripMenuItem;
        private ToolStripMenuItem 달력형태ToolStripMenuItem, 세로형태ToolStripMenuItem;
        private ToolStripMenuItem 보기ToolStripMenuItem, 수정ToolStripMenuItem1, 삭제ToolStripMenuItem, 다른달로보내기ToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem 숨기기ToolStripMenuItem, 보이기ToolStripMenuItem, 추가ToolStripMenuItem, 공문추가ToolStripMenuItem;
        private ToolStripMenuItem 내일정추가ToolStripMenuItem, 내일정수정ToolStripMenuItem, 내일정삭제ToolStripMenuItem, 내일정숨기기ToolStripMenuItem, 내일정보이기ToolStripMenuItem;
    }
}
