/*
 * Runs a month-calendar window whose behavior depends on the constructor used. The string
 * constructor stores the mode "1" to "4" in joungryu, loads ini options and binds the 42 day
 * labels and grids into arrays. It then adjusts controls and display flags for that mode, while
 * the two integer constructors skip InitializeComponent and only set fields. Options persist in
 * several ini files, and window placement persists in a registry key under the current user.
 * Calendar cells carry underscore-separated tags that click handlers split into the selected week,
 * row and weekday, and the add and edit menu handlers then open pop_addnae dialogs after an
 * internet check.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace dravalio.schoolmaster.month_gongmun
{
    public partial class Form1 : Form
    {

        #region ---------------------------------------------------------------------공통 라벨 및 배열 set------------------------------
         /// <summary>
         /// Mode chosen by the string constructor. load_ini, save_ini, load_bokmu_ini and
         /// save_myschedule_option_ini each test it and do nothing outside their own modes, so with
         /// the default constructor it stays empty and those methods skip their mode-specific work.
         /// </summary>
         string joungryu = "";
        string any_tag = "";   //practice할 tag, nae, yuil, datestartx,datehourx, coltimex, coltimex, dateendx, dateendhour, record 
        string any_nae = "";
        string any_yuil = "";
        string any_mdno = "";

        Point any_location = new Point();
        Size any_size = new Size();
        /// <summary>
        /// Five '0'/'1' characters from print_monp.ini. load_ini reads index 0 into show_toyohuupil
        /// and, in mode "4", index 2 into checkBox_bokmu. save_ini rewrites only index 2 and copies
        /// the other four, so the string must keep exactly five characters.
        /// </summary>
        string print_set = "11111" ;
        #region ----자동인쇄배열
        /// <summary>
        /// The capacity is only preallocation. get_month_memo reads element 0 and splits it into
        /// the twelve monthly memos, so element 0 must exist before a memo is edited.
        /// </summary>
        List<string> myschedule = new List<string>(367);

        #endregion
        #region ----개인공문 배열 set
        List<string> my_donegongmun = new List<string>(100);
        /// <summary>
        /// Both lists are exposed by reference through the properties below, so a caller that adds
        /// to the returned list changes this form's list.
        /// </summary>
        List<string> my_donegongmun_ok = new List<string>(100);
        #endregion

        #endregion---------------------------------------자동인쇄 배열 및 set set--------------------

        string any_edit = "";  //참조로 값넘김 일정추가 수정에서 사용
        /// <summary>
        /// All display flags start true. The mode constructor and the ini loaders switch them off:
        /// mode "2" clears show_gongmun, mode "4" clears show_bokmu and show_gongmun, and the
        /// checkbox states read from ini set show_done_gongmun, show_hakgongji and show_41.
        /// </summary>
        bool show_gongmun = true;
        bool show_bokmu = true;
        bool show_41 = true;
        bool show_done_gongmun = true;
        bool show_going_gongmun = true;
        bool show_hakgongji = true;
        bool show_hangsa = true;
        bool show_hangsa_g = true;
        bool show_myschedule = true;
        bool show_replygongmun = true;
        bool show_replygongmun_my = true;
        bool show_gongjimemo = true;
        bool show_gongmunschedule = true;

        string gigan = "";
        /// <summary>
        /// Marker passed to pop_addnae.Headd when content is added or edited. Mode "1" uses "◆",
        /// mode "2" "▶" and mode "4" "●", and the search constructor takes it as an argument.
        /// </summary>
        string headd =  "◆";
        #region 오늘의 월/일/요일 처리-------------------------
        string today_mm = "";
        int today_dd = 1;
        string today_mmdd = "0304";

        #endregion
        #region 각 주 날짜 배열
        List<string> weektarr = new List<string>();
        List<string> week_yuil = new List<string>();

        #endregion
        #region 각 주 내용배열
        List<string> month_nae = new List<string>();         //공문의 이름을 배열   이름1<!>구분(gongmun공문)<!>처리일2015/05/06
        List<string> month_ghangsa = new List<string>(); //각 주별 배열         학사의 날짜 1배열
        List<string> month_hangsa_nae = new List<string>();  //학사의 내용 2배열

        List<string> month_naep = new List<string>();  // 내일정의 내용 
        List<string> month_dd = new List<string>();  // 
        List<string> month_ilsu = new List<string>();
        List<string> month_yuil = new List<string>();
        //3월이전-------------3월이후
        List<string> month_naep_m = new List<string>();  // 내일정의 내용 
        List<string> month_dd_m = new List<string>();  // 
        List<string> month_ilsu_m = new List<string>();
        List<string> month_yuil_m = new List<string>();



        #endregion 
        List<string> week_nae = new List<string>();
        List<string> suhang_month = new List<string>(100);  //선택한달 배열    구분<!>기준일<!>기간<!>게시여부<!>날짜타입(2015/05)<!>sindex
        List<string> suhang_subj = new List<string>(12);    //모든 일정을  피시 배열

        /// <summary>
        /// Jet 4.0 OLE DB connection strings, each naming an Access database file by a relative
        /// path.
        /// </summary>
        string ConStr ="Provider=Microsoft.Jet.OLEDB.4.0;" +
                             "Data Source=sm_md.mdb";
        string ConStrs = "Provider=Microsoft.Jet.OLEDB.4.0;" +
                              "Data Source=suh_s.mdb";
        string firstyuil = "";
        int firstidx = -1;
        string mdno1231 = "";
        /// <summary>
        /// These defaults are replaced in set_arr_label: an ayear value N in inis.ini gives yundo
        /// "N년" and yundo2 "(N+1)년".
        /// </summary>
        string yundo = "2014년";
        string yundo2 = "2015년";
        /// <summary>
        /// comboBox1_SelectedIndexChanged keeps both in step with the month combo: "11월" gives
        /// monthnow "11월" and thismonth "11".
        /// </summary>
        string monthnow = "3월";
        string g = "g";
        string username_hakban = "";
        /// <summary>
        /// The search constructor overwrites these user fields from the login section of usd.ini
        /// and composes the derived forms from them.
        /// </summary>
        string username = "홍길동";
        string userhak = "4";
        string userhakyun = "4학년";
        string userban = "5";
        string userhakban = "4-5";
        string thismonth = "3";
        int yuilidx_3m = -1;

        /// <summary>
        /// Prefix that isokreceive compares with the start of long server replies.
        /// </summary>
        string errormessage = "<!DOCTYPE html PUBLIC";

        #region--------------------개인공문 set ---------------------
        
        /// <summary>
        /// Subkey under HKEY_CURRENT_USER where save_regi writes positionX, positionY, sizeX, sizeY
        /// and max, and where load_regi reads them back.
        /// </summary>
        string RegSetting = @"Software\BelbeVel\SchoolMaster\2012\month_plan";
        /// <summary>
        /// Shared by all labels that use the hover handlers. MouseEnter stores the label's color
        /// here and MouseLeave restores it, which works because the pointer is over only one label
        /// at a time.
        /// </summary>
        Color precolor = Color.White;
        /// <summary>
        /// Selected-cell state. label11_Click, label_gongji_Click and the search constructor fill
        /// these fields from the parts of a cell tag.
        /// </summary>
        string click_weekt = "3";
        string click_month = "";
        string click_mmdd = "3.1";
        string g_server="data/hakgo/";
        /// <summary>
        /// The search constructor appends the grade and class, so grade "4" and class "5" turn this
        /// into "data/year/4/s_5".
        /// </summary>
        string g_server_my = "data/year/";  //개인공문전자문서
        /// <summary>
        /// set_printending makes this false only when the ending key of the gyangsic section in
        /// print_monp.ini is exactly "1". Any other value, including a missing one, leaves it true.
        /// </summary>
        bool print_month = true;  //프린트할 많일 
        int enter_row = -1;
        bool dn = true;
        string drag_start_tag = "";
        string drag_end_tag = "";
        string drag_nae = "";
        string drag_nae_view = "";
        Color checked_color = Color.Yellow;
        /// <summary>
        /// Loads the icon and cursor from files in the working directory, then runs the setup
        /// chain. joungryu is still empty here, so load_ini only applies set_printending.
        /// </summary>
        public Form1()
        {
            InitializeComponent();

            Icon = new Icon("smico6.i");
            cudown = new Cursor("curclic.cu");
            Cursor.Current = Cursors.WaitCursor;
            load_ini();
            set_arr_label();
            set_buttonimage();
       
        }


         
        
        /// <summary>
        /// Assigns joungryu before load_ini because load_ini and the other ini loaders choose their
        /// work from it. Kinds other than "1" to "4" get only the shared setup. This constructor
        /// does not call set_buttonimage itself.
        /// </summary>
        public Form1(string kind)
        {
            InitializeComponent();

            Icon = new Icon("smico6.i");
            cudown = new Cursor("curclic.cu");
            joungryu = kind;
            Cursor.Current = Cursors.WaitCursor;
            load_ini();
            set_arr_label();
            // List mode: the first combo offers the in-progress and completed lists. DropDownList
            // limits the combo to those two entries and lets no free text be typed.
            if(kind == "1")
            {
                headd = "◆";
                show_bokmu = false;
                show_gongmun = true;
                show_hide_gongmun = true;
                label_s1.Text = "◆종류";
                label_s2.Text = "◆담당";
                label_s3.Text = "◆제목";
                comboBox_s1.Items.Add("진행공문");
                comboBox_s1.Items.Add("완료공문");
                comboBox_s1.DropDownStyle = ComboBoxStyle.DropDownList;
                set_mymode_view(5);
            }
            else if(kind == "2") //41 조연수
            {
                headd = "▶";
                show_bokmu = true;
                show_gongmun = false;
                show_hide_gongmun = true;
                checkBox_gongji.Visible = true;
                checkBox_gongji.Text = "41조연수";
                load_bokmu_ini();
                set_mymode_view(6);
            }
            else if(kind == "3")
            {
                // mymode must be set before load_myschedule_ini at the end of this branch, because
                // that method returns at once when mymode is false.
                mymode = true;
                show_gongmun = true;
                show_bokmu = true;
                checkBox_hideview.Visible = true;
                checkBox_gongji.Visible = true;
                button_search.Visible = true;
                checkBox_done.Visible = true;
                button1.Visible = true;
                toolStripStatusLabel1.Visible = toolStripStatusLabel2.Visible = toolStripStatusLabel3.Visible = toolStripStatusLabel4.Visible =
                    toolStripStatusLabel5.Visible = toolStripStatusLabel6.Visible = toolStripStatusLabel7.Visible = toolStripStatusLabel8.Visible =
                    toolStripStatusLabel9.Visible = toolStripStatusLabel_all.Visible = toolStripStatusLabel_nun.Visible = true;

                // Hides the second and third search rows and the first combo, then moves
                // comboBox_s3 left, widens it to 165 pixels and clears its items so it takes the
                // freed space.
                comboBox_s1.Visible = label_s2.Visible = comboBox_s2.Visible = label_s3.Visible = button1.Visible = false;
                comboBox_s3.Location = new Point(660, comboBox_s3.Location.Y);
                comboBox_s3.Size = new Size(165, comboBox_s3.Size.Height);
                comboBox_s3.Items.Clear();
                show_toyohuupil = false;
                checkBox_gongji.Text = "공지사항";
                label_s1.Text = "◆보기:";
                label_s1.Location = new Point(374, label_s1.Location.Y + 1);
                button1.Location = new Point(510, button1.Location.Y);
                checkBox_gongji.Location = new Point(421, checkBox_gongji.Location.Y);
                checkBox_done.Location = new Point(500, checkBox_done.Location.Y);
                checkBox_hideview.Location = new Point(580, checkBox_hideview.Location.Y);
                toolTip1.SetToolTip(checkBox_done, "체크하면 완료된 항목이 표시됩니다.");
                toolTip1.SetToolTip(checkBox_hideview, "체크하면 숨김 항목이 표시됩니다.");
                toolTip1.SetToolTip(checkBox_gongji, "체크하면 행사,공문일정,복무 등에서 공지한 내용이 표시됩니다.");
                load_myschedule_ini();




            }
            else if(kind == "4")   //월별 학사일정....------------
            {
                // Monthly academic mode hides all search controls and reuses checkBox_bokmu as the
                // option to print the approval box. load_ini has already set its checked state
                // from index 2 of print_set, and later changes reach save_ini through
                // checkBox_bokmu_CheckedChanged.
                label_s1.Visible = comboBox_s1.Visible = comboBox_s2.Visible = comboBox_s3.Visible = label_s2.Visible = label_s3.Visible = false;
                checkBox_bokmu.Text = "결재칸 인쇄";
                checkBox_bokmu.Visible = true;
                checkBox_bokmu.Location = new Point(411, checkBox_gongji.Location.Y);
                headd = "●";

                show_hangsa = true;
                show_hangsa_g = true;

                show_bokmu = false;
                show_gongmun = false;
                show_hide_gongmun = true;
                set_mymode_view(7);
            }

        }
        /// <summary>
        /// Builds no controls and sets only anyok, which makes set_buttonimage return at once if it
        /// is called.
        /// </summary>
        public Form1(int anyokk)
        {
            anyok = true;
        }

        #region-------- 창 없는 생성자 (검색 창에서 씀) ------------------------
        /// <summary>
        /// Builds no controls. It splits the tag on '_' and needs at least five parts. For a tag
        /// "x_3_5_3.1_12", part 1 gives week "3", part 3 gives click_mmdd "3.1" and click_month
        /// "3", and part 4 gives mdno "12". A tag with fewer than five parts makes the indexing
        /// throw. The user fields come from usd.ini, and stok is set last.
        /// </summary>
        public Form1(int anyokk, string head,string anytag, string anynae, string anyyuil, int yuilidx3m,Point anylocation, Size anysize)   //anyok는 index를 바꾼다.
        {
            headd = head;
            mymode = true;
            anyok = true;
           
            any_tag = anytag;
            any_nae = anynae;
            any_yuil = anyyuil;
            any_location = anylocation;
            any_size = anysize;
            string[] tag_split = any_tag.Split('_');   //tag    2015/03/기간9_3_5요일??_3.1??_1   mdno  //practice 하면서 변경사항이 생기므로 tag.text를 변형해서 실행함
            any_mdno = tag_split[4];
            click_weekt = tag_split[1];
            click_yuilidx = get_firstidx_fromyuil(any_yuil);

            click_month = tag_split[3].Split('.')[0];
            click_mmdd = tag_split[3];
            username = inicls.IniControl.getIni(".\\usd.ini", "login", "aname");
            userhak = inicls.IniControl.getIni(".\\usd.ini", "login", "ayear");
            userhakyun = userhak + "학년";
            userban = inicls.IniControl.getIni(".\\usd.ini", "login", "aban");
            username_hakban = username + "_" + userhak + userban;
            userhakban = userhak + "-" + userban;
            g_server_my = g_server_my + userhak + "/s_" + userban;
            yuilidx_3m = yuilidx3m;
            stok = true;

            

        }
        #endregion
        #region Myschedule
        /// <summary>
        /// The setter swaps in a different list, and get_month_memo then reads element 0 of
        /// whichever list was set.
        /// </summary>
        public List<string> Myschedule
        {
            get
            {
                return myschedule;
            }
            set
            {
                myschedule = value;
            }
        }
        #endregion
        #region should_gongmun
        public List<string> My_donegongmun
        {
            get { return my_donegongmun; }
            set { my_donegongmun = value; }
        }

        public List<string> My_donegongmun_ok
        {
            get { return my_donegongmun_ok; }
            set { my_donegongmun_ok = value; }
        }
        #endregion
        #region edit
        public string Any_edit
        {
            get
            {
                return any_edit;
            }
            set
            {
                any_edit = value;
            }
        }
        #endregion
        #endregion

        #region-------------------------유틸 -------------------------------------
        /// <summary>
        /// "ロ" is the failure marker. edit_gongji tests for the same marker after fetching from the
        /// server. With the length rule below, a 250-character reply that starts with the doctype
        /// prefix returns false, while a 150-character HTML page returns true.
        /// </summary>
        public bool isokreceive(string mess) //성공여부를 체크한다. mess가 ロ이거나 html 형태가 온경우 false 아니면 true
        {
            if (mess == "ロ") return false;
            // Only replies longer than 200 characters are checked for a leading HTML doctype.
            // Shorter text passes as success even if it is HTML, and the length check also
            // guarantees that the Substring below has enough characters.
            if (mess.Length > 200)
            {
                // This compares the reply's first characters with the whole prefix
                // "<!DOCTYPE html PUBLIC".
                if(mess.Substring(0, errormessage.Length) == errormessage)
                    return false;

            }
            return true;
        }
        #region---------------선 마우스휠값-
        /// <summary>
        /// Subscribes the refresh button's wheel event to the handler below.
        /// </summary>
        private void set_mousewheel_event()
        {
            button_refresh.MouseWheel += new MouseEventHandler(button_refresh_MouseWheel);
        }
        /// <summary>
        /// AutoScrollPosition reads back as negative offsets but must be assigned positive ones, so
        /// the value is read, focus moves to label1, and the negated value is written back. This
        /// restores the scroll position that the focus change could alter.
        /// </summary>
        void button_refresh_MouseWheel(object sender, EventArgs e)
        {
            int sx = AutoScrollPosition.Y;
            label1.Focus();
            AutoScrollPosition = new Point(0, -sx);
        }
        #endregion
        /// <summary>
        /// Reads a three-flag string for done, hidden and notice items, in the same order that
        /// save_myschedule_option_ini writes it. The "error" result counts as a missing value and
        /// becomes "000". Each index has its own try, so a stored "1" sets only the done box and
        /// leaves the other two unchanged.
        /// </summary>
        private void load_myschedule_ini()
        {
            if (!mymode) return;
            string cc = inicls.IniControl.getIni(".\\smm.ini", "setm", "myschedule");
            if (cc == "error")  //ini에 값이 없을 경우 셋팅
            {
                cc = "000";
            }
            try
            {
                if (cc[0] == '1')
                {
                    checkBox_done.Checked = true;
                    show_done_gongmun = true;
                }
                else
                {
                    checkBox_done.Checked = false;
                    show_done_gongmun = false;
                }
            }
            catch
            {

            }
            try
            {
                if (cc[1] == '1')
                {
                    checkBox_hideview.Checked = true;
                    show_hide_gongmun = true;
                }
                else
                {
                    checkBox_hideview.Checked = false;
                    show_hide_gongmun = false;
                }
            }
            catch
            {
            }
            try
            {
                if (cc[2] == '1')
                {
                    checkBox_gongji.Checked = true;
                    show_hakgongji = true;
                }
                else
                {
                    checkBox_gongji.Checked = false;
                    show_hakgongji = false;
                }

            }
            catch
            {
            }
        }
        /// <summary>
        /// Mode "2" stores the single notice flag under myschedule_bokmu. Mode "3" stores three
        /// flags in the order done, hidden, notice, so done and notice checked with hidden
        /// unchecked gives "101". Other modes write nothing.
        /// </summary>
        private void save_myschedule_option_ini()
        {

            if (joungryu == "2")
            {
                string cc = "0";
                if (checkBox_gongji.Checked) cc = "1";
           
                inicls.IniControl.setIni(".\\smm.ini", "setm", "myschedule_bokmu", cc);
                return;
            }
            if (joungryu != "3") return;
            string aa0 = "0";
            if (checkBox_done.Checked) aa0 = "1";

            string aa1 = "0";
            if (checkBox_hideview.Checked) aa1 = "1";

            string aa2 = "0";
            if (checkBox_gongji.Checked) aa2 = "1";

            string dd = aa0 + aa1 + aa2;
           
            inicls.IniControl.setIni(".\\smm.ini", "setm", "myschedule", dd);
        }
        
        #region ---- 월별 학사일정
        /// <summary>
        /// With no stored value the default "1" shows training items. An empty stored string makes
        /// cc[0] throw, the catch swallows it, and the checkbox keeps its current state.
        /// </summary>
        private void load_bokmu_ini()
        {
            if (joungryu != "2") return;
            string cc = inicls.IniControl.getIni(".\\smm.ini", "setm", "myschedule_bokmu");
            if (cc == "error")  //ini에 값이 없을 경우 셋팅
            {
                cc = "1";
            }
            try
            {
                if (cc[0] == '1')
                {
                    checkBox_gongji.Checked = true;
                    show_41 = true;
                }
                else
                {
                    checkBox_gongji.Checked = false;
                    show_41 = false;
                }
            }
            catch
            {
            }
        }
        #endregion

        /// <summary>
        /// set_printending runs for every mode, but the print_set part runs only for modes "3" and
        /// "4". A missing value or one that is not exactly five characters resets it to "11111".
        /// For "10011", index 0 '1' turns show_toyohuupil on, and in mode "4" index 2 '0' unchecks
        /// checkBox_bokmu.
        /// </summary>
        private void load_ini()
        {
            set_printending();
            if (joungryu != "4" && joungryu != "3") return;
            string cc = inicls.IniControl.getIni(".\\print_monp.ini", "set", "setting");
            if (cc == "error" || cc.Length != 5)
                {
                    cc = "11111";
                }
                print_set = cc;
                if (cc[0] == '0')
                {
                    show_toyohuupil = false;
                }
                else
                {
                    show_toyohuupil = true;
                }
               
                if(joungryu != "4") return;
           
                if (cc[2] == '0' )
                {
                    checkBox_bokmu.Checked = false;
                }
                else
                {
                    checkBox_bokmu.Checked = true;
                }
          
        }
        private void set_printending()
        {
            string cc = inicls.IniControl.getIni(".\\print_monp.ini", "gyangsic", "ending");
            if (cc == "1")
            {
                print_month = false;
            }
            else
            {
                print_month = true;
            }
        
        }
        /// <summary>
        /// Does nothing until stok is true and only in mode "4", so checkbox changes made during
        /// construction are not written back. It rebuilds the five flags from print_set with index
        /// 2 taken from the checkbox: "10011" with the box checked becomes "10111".
        /// </summary>
        private void save_ini()
        {
            if(!stok) return;
            if (joungryu != "4") return;
            
           string dd = print_set[0].ToString();
            dd += print_set[1].ToString();
            if (checkBox_bokmu.Checked)
            {
            dd += "1";
            }
            else
            {
                dd += "0";
            }
            dd += print_set[3].ToString();
            dd += print_set[4].ToString();
            inicls.IniControl.setIni(".\\print_monp.ini", "set", "setting", dd);  
            print_set = dd;
        }
        private void checkBox_bokmu_CheckedChanged(object sender, EventArgs e)
        {
                save_ini();      
        }

        #region----------------------------- Start form -------------------------
        /// <summary>
        /// int.Parse throws if the ayear entry is missing or not numeric, because getIni then
        /// returns text such as "error".
        /// </summary>
        private void set_arr_label()
        {

            // yundo ---------fisrt year
            int yearfirst = int.Parse(inicls.IniControl.getIni(".\\inis.ini", "ayear", "ayear"));
            int yearlast = yearfirst + 1;
             yundo = yearfirst.ToString() + "년";
            yundo2 = yearlast.ToString() + "년";
            
            #region //  날짜라벨의2차원배열의 각 엘리먼트에게 라벨을 상호연계 시킴
            // The 42 labels form six week rows of seven days in row-major order, so label_rc sits
            // at index (r-1)*7+(c-1). get_label_rowidx reverses this mapping, and labelarr_nae
            // below uses the same index for each cell.
            labelarr_mmdd = new Label[42] {   label_11,label_12,label_13,label_14,label_15,label_16,label_17,
                                                      label_21,label_22,label_23,label_24,label_25,label_26,label_27,
                                                      label_31,label_32,label_33,label_34,label_35,label_36,label_37,
                                                      label_41,label_42,label_43,label_44,label_45,label_46,label_47,
                                                      label_51,label_52,label_53,label_54,label_55,label_56,label_57,
                                                      label_61,label_62,label_63,label_64,label_65,label_66,label_67            
            };
            #endregion
            #region  // 이름보여주는 DTGRID View
            labelarr_nae = new DataGridView[42] {  dataGridView_11,dataGridView_12,dataGridView_13,dataGridView_14,dataGridView_15,dataGridView_16,dataGridView_17,
                                                        dataGridView_21,dataGridView_22,dataGridView_23,dataGridView_24,dataGridView_25,dataGridView_26,dataGridView_27,
                                                        dataGridView_31,dataGridView_32,dataGridView_33,dataGridView_34,dataGridView_35,dataGridView_36,dataGridView_37,
                                                        dataGridView_41,dataGridView_42,dataGridView_43,dataGridView_44,dataGridView_45,dataGridView_46,dataGridView_47,
                                                        dataGridView_51,dataGridView_52,dataGridView_53,dataGridView_54,dataGridView_55,dataGridView_56,dataGridView_57,
                                                        dataGridView_61,dataGridView_62,dataGridView_63,dataGridView_64,dataGridView_65,dataGridView_66,dataGridView_67 };
            #endregion
            // The notice label spans all seven day columns of the table.
            tableLayoutPanel1.SetColumnSpan(label_gongji, 7);
        }
        #endregion
        #region-------------- 전송 및 색칠-------
        /// <summary>
        /// monthnow and thismonth are updated before the stok check, so they follow the combo even
        /// while loading. The redraw and tag update run only once stok is true. The month number
        /// passed on is the text without "월", for example "3".
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)  //다른달선택시 rest
        {

            monthnow = comboBox1.Text;
            thismonth = comboBox1.Text.TrimEnd('월');
            if (!stok) return;
            
            set_picturebox_color();
            set_label_tag(comboBox1.Text.Replace("월", ""));
            label1.Focus();  //키보커용
        }
        private void checkBox1_CheckedChanged(object sender, EventArgs e)  //방학체크
        {
            if (!stok) return;
            refresh();
        }
       
        #endregion
        #region 요일 번호 및 버튼 이미지
        /// <summary>
        /// Maps Korean weekday names to a Sunday-based index, from "일" as 0 to "토" as 6. An unknown
        /// name also returns 0, so it cannot be told apart from Sunday.
        /// </summary>
        private int get_firstidx_fromyuil(string yuil)
        {
            if (yuil == "일") return 0;
            else if (yuil == "월") return 1;
            else if (yuil == "화") return 2;
            else if (yuil == "수") return 3;
            else if (yuil == "목") return 4;
            else if (yuil == "금") return 5;
            else if (yuil == "토") return 6;
            else return 0;
        }
        /// <summary>
        /// Loads the menu images from the imag folder under the working directory, and a missing
        /// file makes Image.FromFile throw. In mymode the general add item is hidden. Otherwise it
        /// is renamed to "추가" and the separate add, hide and show items are hidden, so only one add
        /// entry remains. In both modes the service and personal-schedule items are hidden.
        /// </summary>
        private void set_buttonimage()
        {
            if (anyok) return;
           

                button3.Image = Image.FromFile("./imag" + "/hwp00");
                수정ToolStripMenuItem.Image = Image.FromFile("./imag" + "/EditInformationHS");
                내용입력ToolStripMenuItem.Image = Image.FromFile("./imag" + "/c_fadd");
                보기ToolStripMenuItem.Image = Image.FromFile("./imag" + "/ActualSizeHS");
                수정ToolStripMenuItem1.Image = Image.FromFile("./imag" + "/EditInformationHS");
                삭제ToolStripMenuItem.Image = Image.FromFile("./imag" + "/Remove");
                추가ToolStripMenuItem.Image = 공문추가ToolStripMenuItem.Image = Image.FromFile("./imag" + "/c_fadd");
                다른달로보내기ToolStripMenuItem.Image = Image.FromFile("./imag" + "/arr_forward");
                if (mymode)
                {
                    공문추가ToolStripMenuItem.Visible = false;
                    숨기기ToolStripMenuItem.Image = Image.FromFile("./imag" + "/EditBrightContrastHS");
                    보이기ToolStripMenuItem.Image = Image.FromFile("./imag" + "/StopHS");
                }
                else
                {
                    공문추가ToolStripMenuItem.Text = "추가";
                    추가ToolStripMenuItem.Visible = false;
                    숨기기ToolStripMenuItem.Visible = 보이기ToolStripMenuItem.Visible = false;
                }
                복무사항추가및수정ToolStripMenuItem.Visible = false;
                내일정보이기ToolStripMenuItem.Visible = 내일정삭제ToolStripMenuItem.Visible = 내일정수정ToolStripMenuItem.Visible = 내일정숨기기ToolStripMenuItem.Visible = 내일정추가ToolStripMenuItem.Visible = false;
            

        }
        #endregion

        #region 윈도우 위치 크기 저장--------------------------------
        /// <summary>
        /// Skipped while minimized so that the minimized window's location and size are not stored.
        /// A maximized window is still saved, together with max=1.
        /// </summary>
        private void save_regi()
        {
            if(this.WindowState == FormWindowState.Minimized) return;
           
            try
            {
                Microsoft.Win32.RegistryKey key;
                //KEY가 열려있는지 체크 한다. 
                key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(RegSetting, true);
                if (key == null)
                {
                    //KEY가 없다면 만들어준다. 
                    key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(RegSetting);
                }
                int pointx = 10;
                int pointy = 10;
                try
                {
                    pointx = Location.X; 
                    pointy = Location.Y;
                }
                catch
                {
                    pointx = 10;
	                pointy = 10;
                }
                // Out-of-range coordinates reset only that axis: a window at (1200, 300) is saved
                // as (10, 300). Negative values are stored as they are.
                if(pointx  > 1000)
                {
                    pointx = 10;	                
                }
                if(pointy > 600)
                {
                    pointy = 10;
                }
                key.SetValue("positionX", pointx, Microsoft.Win32.RegistryValueKind.DWord);
                key.SetValue("positionY", pointy, Microsoft.Win32.RegistryValueKind.DWord);
                key.SetValue("sizeX",  this.Size.Width, Microsoft.Win32.RegistryValueKind.DWord);
                key.SetValue("sizeY", this.Size.Height, Microsoft.Win32.RegistryValueKind.DWord);
                
         
                if(WindowState == FormWindowState.Maximized)
                {
                    key.SetValue("max", 1, Microsoft.Win32.RegistryValueKind.DWord); 
                }
                else
                {
                    key.SetValue("max", 0, Microsoft.Win32.RegistryValueKind.DWord); 
                }
                key.Close();
            }
            catch{}
        }
        /// <summary>
        /// Each group of values has its own try, so a missing value, which makes ToString on a null
        /// result throw, skips only that group. A stored string must be under five characters
        /// before it is parsed. A position is applied only if it lies within the primary screen's
        /// width and height, and StartPosition is set to Manual so the form keeps that Location.
        /// </summary>
        private void load_regi()
        {
            Microsoft.Win32.RegistryKey key;
            //KEY가 열려있는지 체크 한다. 
            key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(RegSetting);
            if (key != null)
            {
                //본인의 모니터 크기를 구해서 넘어가면 걍 디폴트로 한다. 예:9.2 모니터에서 10.1에서 실행한플로그램.
                int  monitorX = Screen.PrimaryScreen.Bounds.Width;    //스크린 크기를 확인해시 넘어가는 위치는 디폴트로 
                int  monitorY = Screen.PrimaryScreen.Bounds.Height;       
                try
                {
                    int x_aa = 10;
	                int y_aa = 10;
                    string aa = key.GetValue("positionX").ToString();
                    string bb = key.GetValue("positionY").ToString();
                    if(aa.Length < 5 && bb.Length < 5)
                    {
                        x_aa = int.Parse(aa);
                        y_aa = int.Parse(bb);
                    }
                   
	                if(x_aa < monitorX && y_aa < monitorY)
	                {
		                StartPosition = FormStartPosition.Manual;
		                Location = new Point(x_aa , y_aa);
	                }
                }
                catch
                {
                }
                try
                {
                    				
                    string aa =key.GetValue("sizeX").ToString();
                    string bb = key.GetValue("sizeY").ToString();
	                int xx = this.Width;
	                int yy = this.Height;
                    if(aa.Length < 5 && bb.Length < 5)
                    {
                        xx = int.Parse(aa);
                        yy = int.Parse(bb);
                    }
	               
	                // A size is accepted only if each side is over 100 and smaller than the
	                // primary screen. A stored 1900x1000 fits a 1920x1080 screen, but on a
	                // 1366x768 screen the designer size is kept.
	                if(xx < monitorX && yy < monitorY && xx > 100 && yy > 100)
	                {
		                Size = new Size(xx, yy);
	                }
                }
                catch
                {
                }
                try
                {
                  // The value was written as a DWord, so it reads back as an int and the cast
                  // works. A missing value makes the cast throw, which leaves the window state
                  // unchanged.
                  int max = (int)key.GetValue("max");
                    if(max == 1)
                    {
                        WindowState = FormWindowState.Maximized;
                    }
                }
                catch
                {
                }
                key.Close();
            }

        }
        #endregion-ini--------------

        #region 달력 라벨 클릭 및 공지 메뉴
        #region------------------------------마우스 hover -------
       
        /// <summary>
        /// Hover colouring: MouseEnter saves the label's color, MouseHover paints it khaki and
        /// MouseLeave puts the saved color back.
        /// </summary>
        private void label11_MouseEnter(object sender, EventArgs e)
        {
           precolor = ((Label)sender).BackColor;
        }

        private void label11_MouseHover(object sender, EventArgs e)
        {
            ((Label)sender).BackColor = Color.Khaki;
        }

        private void label11_MouseLeave(object sender, EventArgs e)
        {
            ((Label)sender).BackColor = precolor;
        }
        #endregion
        /// <summary>
        /// Reads click_label rather than sender. Its tag holds cell index, week, weekday index and
        /// date: "9_2_2_3.10" gives row 1 from cell 9, week "2" and weekday 2. A label tagged
        /// "공지사항" keeps the previous selection, and the edit view opens either way.
        /// </summary>
        private void label11_Click(object sender, EventArgs e)  //달력(각요일을 누르면 연결된 패널에 클릭색 만들어 줌
        {
            if (click_label == null) return;
            if (click_label.Tag.ToString() != "공지사항")
            {
                string[] tag_split = click_label.Tag.ToString().Split('_');  //tagValue  3_3_1.1_3.1
                click_weekt = tag_split[1];
                click_label_idx = get_label_rowidx(tag_split[0]);
                click_yuilidx = int.Parse(tag_split[2]);
            }
            show_edit_click_date();
        }
        //---------------공지사항 공지사항-------------
        private void label_gongji_Click(object sender, EventArgs e)  //공지사항
        {
            Label gongji_label = (Label)sender;
            if (gongji_label.Tag.ToString() != "공지사항")
            {
                string[] tagArr = gongji_label.Tag.ToString().Split('_');  //tagValue  3_3_1.1_3.1
                click_weekt = tagArr[1];
                click_label_idx = get_label_rowidx(tagArr[0]);
                click_yuilidx = int.Parse(tagArr[2]);
                
            }
            // The mouse position is in screen coordinates. Subtracting the form's Location and
            // applying fixed offsets turns it into a point relative to the form, which is what
            // Show(this, point) expects.
            Point xloca = MousePosition;
            Point mloca = new Point(xloca.X - Location.X + 6, MousePosition.Y - Location.Y - 40);
            contextMenuStrip1.Show(this, mloca);
            
        }

        /// <summary>
        /// Double-click always uses the shared-notice path, even in mymode, unlike the
        /// content-input menu item.
        /// </summary>
        private void label_gongji_DoubleClick(object sender, EventArgs e)  //공지사항 추가
        {
           input_gongji();
           

        }

        //----------------------------------lable year ---색칠 공통--------------
        
      
        private int get_label_rowidx(string idx)
        {
            // Turns a 0-based cell index into its week row: "20" gives 2, "35" gives 5, and
            // anything above 34 also gives 5.
            int cell_idx = int.Parse(idx);
            if (cell_idx <= 6) return 0;
            else if (cell_idx <= 13) return 1;
            else if (cell_idx <= 20) return 2;
            else if (cell_idx <= 27) return 3;
            else if (cell_idx <= 34) return 4;
            return 5;
        }
         //---------------------공통메뉴 입력 수정 삽입다른달
        private void 내용입력ToolStripMenuItem_Click(object sender, EventArgs e)
        {
           
            if (mymode) input_gongji_mymode();
            else input_gongji();
        }
        private void input_gongji_mymode()
        {
            // Checked before the dialog opens, so no input is taken while offline.
            if (!smhamsu.Class1.IsConnectedToInternet())
            {
                show_popup_message("컴퓨터가 인터넷에 연결되지 않았습니다. 인터넷 연결을 확인하신 후에 다시 시도해 보세요.", kjuclass.Form1.image_selection.warnning);
                return;
            }
            string yundo_real = comboBox1.Text;
            string tagvalue = label_gongji.Tag.ToString();
            pop_addnae form1 = new pop_addnae(yundo_real);
            form1.Headd = "1";
            if (form1.ShowDialog() == DialogResult.OK)
            {
                // Passes null as the previous content because this is a new memo. The month
                // argument is the combo text without its last character, so "3월" becomes "3". A
                // nonempty month text is needed for this Substring to succeed.
                input_memo_myschedule(form1.Innae, null, yundo_real.Substring(0, yundo_real.Length - 1));
                refresh_all();
                myschedule_changed = true;
            }
        }
        private void input_gongji()
        {
            if (!smhamsu.Class1.IsConnectedToInternet())
            {
                show_popup_message("컴퓨터가 인터넷에 연결되지 않았습니다. 인터넷 연결을 확인하신 후에 다시 시도해 보세요.", kjuclass.Form1.image_selection.warnning);
                return;
            }
            string yundo_real = comboBox1.Text;
            string tagvalue = label_gongji.Tag.ToString();
            pop_addnae form1 = new pop_addnae(yundo_real);
            form1.Headd = headd;
            if (form1.ShowDialog() == DialogResult.OK)
            {
                // The list is refreshed only when in_dell_nae reports success. The notice label's
                // tag, read before the dialog opened, tells it where to store the content.
                if (in_dell_nae(form1.Innae, null, tagvalue))
                {
                    refresh_all();
                }
            }

        }
        //수정이지--------------------------
        private void 수정ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (mymode) //mymode공문이면 달력의 첫 칸밖에 없다.
            {
                edit_gongji_myschedule();
            }
            else
            {
                edit_gongji();
            } 
        }
        private void edit_gongji_myschedule()
        {
            if (!smhamsu.Class1.IsConnectedToInternet())
            {
                show_popup_message("컴퓨터가 인터넷에 연결되지 않았습니다. 인터넷 연결을 확인하신 후에 다시 시도해 보세요.", kjuclass.Form1.image_selection.warnning);
                return;
            }
            string yundo_real = comboBox1.Text;
            string tagvalue = label_gongji.Tag.ToString();
            // Loads the current memo for the chosen month so the dialog opens with that text. The
            // new text and the old one (Outnae) are then both passed on.
            string nownae = get_month_memo(comboBox1.Text.Replace("월", ""));
            
            pop_addnae form1 = new pop_addnae(yundo_real);
            form1.Headd = "";
            form1.Nownae = nownae;
            form1.Editmode = true;
             form1.Mymode = true;
            form1.Gongji = true;
            if (form1.ShowDialog() == DialogResult.OK)
            {
                input_memo_myschedule(form1.Innae, form1.Outnae, yundo_real.Substring(0, yundo_real.Length - 1));
                refresh_all();
                myschedule_changed = true;
            }
        }
        private void edit_gongji()
        {
            if (!smhamsu.Class1.IsConnectedToInternet())
            {
                show_popup_message("컴퓨터가 인터넷에 연결되지 않았습니다. 인터넷 연결을 확인하신 후에 다시 시도해 보세요.", kjuclass.Form1.image_selection.warnning);
                return;
            }
            web_hamsu.Form1 form1_h = new web_hamsu.Form1(1);
            string yundo_real = "";
            string tagvalue = label_gongji.Tag.ToString();

            // The content comes from the server through a helper form. "ロ" signals a failed fetch,
            // and the helper is disposed on both paths before the edit dialog opens.
            string nownae = load_gongji(form1_h);  //서버에서 가져온다.그종류 구분자<!>작성일자(2014-09-03)<!>기간0<!>게시여부<!>yearidx<!>label_year.Tag<!>작성자
            if (nownae == "ロ")
            {
                show_popup_message("웹서버 접속에 실패했습니다.\r\n인터넷 연결을 확인하신 후에 다시 시도해 보세요", kjuclass.Form1.image_selection.error);
                form1_h.Dispose();
                return;
            }
            form1_h.Dispose();
            //nownae값 기간값=0   serverurl = 계획  구분자=5   게시=6  yearidx =7
            yundo_real = comboBox1.Text;
            pop_addnae form1 = new pop_addnae(yundo_real);

            form1.Yuil = "";
            form1.Editmode = true;
            form1.Nownae = nownae;
            form1.Headd = headd;
            form1.Gongji = true;
            if (form1.ShowDialog() == DialogResult.OK)
            {
                if (in_dell_nae(form1.Innae, form1.Outnae, tagvalue))
                {
                    refresh_all();
                }
            }
        }

        /// <summary>
        /// Reverse of get_firstidx_fromyuil, from "0" as "일" to "6" as "토". Any other string
        /// returns "토", whereas the forward mapping falls back to index 0.
        /// </summary>
        private string get_yuil_from_idx(string idx)
        {
            if (idx == "0") return "일";
            else if (idx == "1") return "월";
            else if (idx == "2") return "화";
            else if (idx == "3") return "수";
            else if (idx == "4") return "목";
            else if (idx == "5") return "금";
            return "토";
        }

        /// <summary>
        /// Element 0 of myschedule holds twelve monthly memos joined by 'コ', and month "3" returns
        /// the third part. With fewer than twelve parts the result is empty. A non-numeric month
        /// makes int.Parse throw.
        /// </summary>
        private string get_month_memo(string mm)
        {
            string[] memos = myschedule[0].Split('コ');
            if (memos.Length < 12) return "";
            return memos[int.Parse(mm) - 1];
        }

        /// <summary>
        /// Opens the edit view for the currently selected date, the same call the day-cell click
        /// ends with.
        /// </summary>
        private void 복무사항추가및수정ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            show_edit_click_date();
        }
       
        #endregion
        #endregion
    }
}
