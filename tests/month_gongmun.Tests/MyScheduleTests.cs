/*
 * Covers the personal-schedule view (kind 3) and checks its results in smm.ini and the personal
 * file. That view has status labels that switch row types on and off, three option checkboxes,
 * hiding and showing single rows from the cell menu, and one read and one write of the personal
 * file. Fixture seeds week 43, the December notice and, unless personal is false, a personal file
 * with Mine in slot 297. Open starts kind 3 on December. After each close, myscheduleview holds
 * one '0' or '1' per row type and myschedule holds the options. Hidden rows are stored by key in
 * the personal file's second 'ム' section.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using dravalio.schoolmaster.month_gongmun;
using Xunit;

namespace month_gongmun.Tests
{
    // Kind 3, the personal schedule: view toggles, options, hide and show, the personal file.
    public class MyScheduleTests
    {
        static readonly string[] Options = { "checkBox_done", "checkBox_hideview", "checkBox_gongji" };
        const string Mine = "•치과 예약コ홍길동コ261220093000홍길동_45コ0", Hide = "숨기기ToolStripMenuItem", Show = "보이기ToolStripMenuItem";

        // December: ◆ on 12.21, ▶ and a personal • on 12.22 (mdno 297), ● on 12.23, ☞ 12.24, ♣ (suh_s.mdb) on 12.9.
        static Planner Fixture(bool personal = true, string more = "")
        {
            Planner p = new Planner();
            p["data/hakgo/43g"] = "ヲ◆학업성적 보고コ전직원コ261201090000김철수_31コ0ヲ▶홍길동コ연가ココヲ●x현장학습ヲヲヲ";
            p["data/hakgo/12월g"] = "◆성적 입력 마감 안내";
            string[] s = Enumerable.Repeat("", 367).ToArray();
            // Extra entries passed in more are joined on with 'レ', so they appear on the same day,
            // 12.22.
            s[297] = Mine + more;
            // Without a personal file the form starts empty, as a new teacher's would.
            if (personal) p["data/year/4/s_5"] = string.Join("ヲ", s) + "ムム";
            return p;
        }

        static Form1 Open() { Form1 f = Ui.Open("3"); Ui.Month(f, "12월"); return f; }
        static ToolStripStatusLabel Label(Form1 f, string n) => Ui.Get<ToolStripStatusLabel>(f, "toolStripStatusLabel" + n);
        /// <summary>
        /// A left mouse-up on a status label flips one row type. All uses a click on the "_nun" or
        /// "_all" label instead.
        /// </summary>
        static void Toggle(Form1 f, string n) { Ui.Raise(Label(f, n), "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0)); Ui.Wait(f); }
        static void All(Form1 f, string n) { Ui.Raise(Label(f, n), "OnClick", EventArgs.Empty); Ui.Wait(f); }
        static void Check(Form1 f, string box, bool on) { Ui.Get<CheckBox>(f, box).Checked = on; Ui.Wait(f); }
        /// <summary>
        /// Reads the saved row-type flags from smm.ini in the Planner's work folder.
        /// </summary>
        static string View(Planner p) => p.Ini("smm.ini", "setm", "myscheduleview");

        // Selects the row as a left click does, opens the cell menu and clicks the item (when given).
        static void Menu(Form1 f, string amd, int row, string item = null)
        {
            DataGridView g = Ui.Cell(f, amd);
            g.CurrentCell = g[0, row];
            Ui.RightClick(g);
            // With no item, only the menu is opened, so a test can check which items are
            // Available.
            if (item == null) return;
            Ui.Get<ToolStripMenuItem>(f, item).PerformClick();
            Ui.Wait(f);
        }

        [Fact]
        public void A_status_label_turns_its_kind_off_and_the_view_is_saved_on_close_and_back_at_the_next_start()
        {
            using (Planner p = Fixture())
                Ui.Run(() =>
                {
                    var f = Open();
                    Assert.Equal(new[] { "◆학업성적 보고" }, Ui.Day(f, "12.21"));
                    // Label 8 controls the ◆ rows, so 12.21 empties while 12.22 keeps its other
                    // rows.
                    Toggle(f, "8");
                    Assert.Empty(Ui.Day(f, "12.21"));
                    Assert.Equal(new[] { "▶홍길동(연가)", "•치과 예약" }, Ui.Day(f, "12.22"));
                    Ui.Close(f);
                    // Label 8 is the first flag of the saved view.
                    Assert.Equal("011111111", View(p));
                    f = Open();
                    // A yellow back colour marks a row type that is on, and it is restored from
                    // the saved view.
                    Assert.NotEqual(Color.Yellow, Label(f, "8").BackColor);
                    Assert.Equal(Color.Yellow, Label(f, "1").BackColor);
                    Assert.Empty(Ui.Day(f, "12.21"));
                    Ui.Close(f);
                });
        }

        [Fact]
        public void None_all_the_assessment_label_the_view_order_and_a_short_saved_view()
        {
            using (Planner p = Fixture())
            {
                // A four-flag view is written before the form opens, and with it the assessment
                // row on 12.9 still shows.
                inicls.IniControl.setIni(p.Work + "/smm.ini", "setm", "myscheduleview", "0000");
                Ui.Run(() =>
                {
                    var f = Open();
                    Assert.Equal(new[] { "♣3단원(말하기 평가)" }, Ui.Day(f, "12.9"));
                    All(f, "_nun");
                    // "_nun" turns every type off, so all five seeded days come out empty.
                    Assert.Empty(new[] { "12.9", "12.21", "12.22", "12.23", "12.24" }.SelectMany(d => Ui.Day(f, d)));
                    Toggle(f, "9");
                    Toggle(f, "7");
                    Assert.Equal(new[] { "♣3단원(말하기 평가)" }, Ui.Day(f, "12.9"));
                    Assert.Equal(new[] { "▶홍길동(연가)" }, Ui.Day(f, "12.22"));
                    Ui.Close(f);
                    // Label 9 is the second flag and label 7 the ninth, so the saved order does
                    // not follow the label numbers.
                    Assert.Equal("010000001", View(p));
                    f = Open();
                    All(f, "_all");
                    Assert.Equal(new[] { "●현장학습" }, Ui.Day(f, "12.23"));
                    Ui.Close(f);
                    // "_all" sets all nine flags to '1'.
                    Assert.Equal("111111111", View(p));
                });
            }
        }

        [Fact]
        public void The_three_options_redraw_and_come_back_checked_at_the_next_start()
        {
            // •약국 has no done field: it counts as not done.
            using (Planner p = Fixture(true, "レ•병원コ홍길동コ261220100000홍길동_45コ1レ•약국コ홍길동コ261220110000홍길동_45"))
                Ui.Run(() =>
                {
                    var f = Open();
                    // Before the options are on, the done marker "<완료>" does not appear.
                    Assert.DoesNotContain("<완료>•병원", Ui.Day(f, "12.22"));
                    Assert.Contains("•약국", Ui.Day(f, "12.22"));
                    foreach (string c in Options) Check(f, c, true);
                    Assert.Contains("<완료>•병원", Ui.Day(f, "12.22"));
                    // checkBox_gongji brings the December notice into label_gongji.
                    Assert.Contains("▣ 성적 입력 마감 안내", Ui.Get<Label>(f, "label_gongji").Text);
                    Ui.Close(f);
                    // All three options were checked, so each of the three stored flags is '1'.
                    Assert.Equal("111", p.Ini("smm.ini", "setm", "myschedule"));
                    f = Open();
                    Assert.True(Options.All(c => Ui.Get<CheckBox>(f, c).Checked));
                    Assert.Contains("<완료>•병원", Ui.Day(f, "12.22"));
                    Ui.Close(f);
                });
        }

        [Fact]
        public void Options_default_off_and_kind_2_keeps_its_41jo_box_under_its_own_key()
        {
            using (Planner p = Fixture())
            {
                // Week 43 is replaced with a single ▶ row on 12.22, which kind 2 shows through its
                // checkBox_gongji.
                p["data/hakgo/43g"] = "ヲヲ▶홍길동コ41조연수ココヲヲヲヲ";
                Ui.Run(() =>
                {
                    var f = Open();
                    // Without saved flags, the kind 3 options start unchecked.
                    Assert.DoesNotContain(Options, c => Ui.Get<CheckBox>(f, c).Checked);
                    Ui.Close(f);
                    f = Ui.Open("2");
                    Ui.Month(f, "12월");
                    // For kind 2, checkBox_gongji starts checked and is stored under
                    // myschedule_bokmu, apart from kind 3's myschedule.
                    Assert.True(Ui.Get<CheckBox>(f, "checkBox_gongji").Checked);
                    Assert.Equal(new[] { "▶홍길동(41조연수)" }, Ui.Day(f, "12.22"));
                    Check(f, "checkBox_gongji", false);
                    Assert.Empty(Ui.Day(f, "12.22"));
                    Ui.Close(f);
                    Assert.Equal(new[] { "0", "000" }, new[] { "myschedule_bokmu", "myschedule" }.Select(k => p.Ini("smm.ini", "setm", k)));
                    f = Ui.Open("2");
                    Assert.False(Ui.Get<CheckBox>(f, "checkBox_gongji").Checked);
                    Ui.Close(f);
                });
            }
        }

        [Fact]
        public void Hide_then_show_a_row_from_the_cell_menu()
        {
            using (Planner p = Fixture())
                Ui.Run(() =>
                {
                    var f = Open();
                    // A hidden row disappears until checkBox_hideview shows it with a "<숨김>"
                    // prefix.
                    Menu(f, "12.21", 0, Hide);
                    Assert.Empty(Ui.Day(f, "12.21"));
                    Check(f, "checkBox_hideview", true);
                    Assert.Equal(new[] { "<숨김>◆학업성적 보고" }, Ui.Day(f, "12.21"));
                    Menu(f, "12.21", 0);
                    // For a hidden row, the menu offers Show and not Hide.
                    Assert.True(Ui.Get<ToolStripMenuItem>(f, Show).Available && !Ui.Get<ToolStripMenuItem>(f, Hide).Available);
                    Menu(f, "12.21", 0, Show);
                    Assert.Equal(new[] { "◆학업성적 보고" }, Ui.Day(f, "12.21"));
                    Ui.Close(f);
                });
        }

        [Fact]
        public void Every_kind_of_row_hides_and_shows_by_the_same_key()
        {
            using (Planner p = Fixture())
                Ui.Run(() =>
                {
                    var f = Open();
                    string[] days = { "12.9", "12.22", "12.23", "12.24" };
                    var shown = days.Select(d => Ui.Day(f, d)).ToList();
                    // 12.22 is listed twice because it has two rows; after the first is hidden,
                    // the other becomes row 0.
                    string[] rows = { "12.9", "12.22", "12.22", "12.23", "12.24" };
                    foreach (string d in rows) Menu(f, d, 0, Hide);
                    Assert.All(days, d => Assert.Empty(Ui.Day(f, d)));
                    Check(f, "checkBox_hideview", true);
                    Assert.Equal(shown.Select(l => l.Select(t => "<숨김>" + t)), days.Select(d => Ui.Day(f, d)));
                    // Each Show targets the first row on that day that still carries the prefix.
                    foreach (string d in rows) Menu(f, d, Ui.Day(f, d).FindIndex(t => t.StartsWith("<숨김>")), Show);
                    Assert.Equal(shown, days.Select(d => Ui.Day(f, d)));
                    Ui.Close(f);
                });
        }

        [Fact]
        public void A_new_teachers_personal_file_holds_the_hidden_row_after_close()
        {
            using (Planner p = Fixture(false))
            {
                Ui.Run(() =>
                {
                    var f = Open();
                    Menu(f, "12.21", 0, Hide);
                    Ui.Close(f);
                });
                // A new file holds 367 empty slots and, in its second section, Doc's key taken
                // from the entry's third 'コ' field.
                Assert.Equal(new string('ヲ', 366) + "ム261201090000김철수_31ム", p["data/year/4/s_5"]);
            }
        }

        [Fact]
        public void The_personal_file_is_read_once_kept_when_unchanged_written_whole_and_a_failed_write_is_told()
        {
            using (Planner p = Fixture())
            {
                string other = p["data/year/4/s_5"].Replace(Mine, "•학부모 상담コ홍길동コ261221150000홍길동_45コ0");
                Ui.Run(() =>
                {
                    var f = Open();
                    p["data/year/4/s_5"] = other;
                    // The file was changed behind the form, yet switching months and back still
                    // shows Mine, so the file is not read again while the form is open.
                    Ui.Month(f, "11월");
                    Ui.Month(f, "12월");
                    Assert.Contains("•치과 예약", Ui.Day(f, "12.22"));
                    Ui.Close(f);
                    // Closing without changes leaves the file exactly as it was, not overwritten
                    // with what the form read.
                    Assert.Equal(other, p["data/year/4/s_5"]);
                    f = Open();
                    // Row 1 of 12.22 is the replaced personal entry, and its key goes into the
                    // second section.
                    Menu(f, "12.22", 1, Hide);
                    Ui.Close(f);
                    Assert.Equal(other.Replace("ムム", "ム261221150000홍길동_45ム"), p["data/year/4/s_5"]);
                    f = Open();
                    Menu(f, "12.21", 0, Hide);
                    // A hide is pending when the Planner stops, so closing must show the
                    // upload-failure message, which button1 dismisses.
                    p.Stop();
                    string msg = null;
                    Ui.Answer<dravalio.kjuclass.Form1>(d => { msg = Ui.Get<Label>(d, "label1").Text; Ui.Click(d, "button1"); });
                    Ui.Close(f);
                    Assert.Equal("일정을 웹서버에 올리는 데 실패했습니다.", msg);
                });
            }
        }

        [Fact]
        public void The_view_setting_dialog_saves_its_flags_and_applies_them()
        {
            using (Planner p = Fixture())
                Ui.Run(() =>
                {
                    var f = Open();
                    Ui.Answer<pop_myschedule_view_setting>(d =>
                    {
                        // Clearing checkBox1 and checkBox4 turns off flags 1 and 4, and 12.21 and
                        // the personal row on 12.22 disappear.
                        Ui.Get<CheckBox>(d, "checkBox1").Checked = Ui.Get<CheckBox>(d, "checkBox4").Checked = false;
                        Ui.Click(d, "button_ok");
                    });
                    Ui.Raise(Ui.Get<Button>(f, "button1"), "OnClick", EventArgs.Empty);
                    Ui.Wait(f);
                    Assert.Empty(Ui.Day(f, "12.21"));
                    Assert.Equal(new[] { "▶홍길동(연가)" }, Ui.Day(f, "12.22"));
                    Ui.Close(f);
                    Assert.Equal("011011111", View(p));
                });
        }
    }
}
