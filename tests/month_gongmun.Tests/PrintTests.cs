/*
 * Prints the December plan from the print menu in calendar and list form and checks the .hml file
 * the program writes into the working folder, using regular expressions that stay inside one cell
 * or row. The print-format dialog, driven through Yangsic, changes the title, the whole-week range
 * and the Saturday-off days, while the form's own checkbox rules the sign-off box; the tests check
 * both the stored ini values and the printed or shown result. Each dialog is answered by a
 * Ui.Answer handler set up before the click that opens it.
 */
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;
using Yangsic = dravalio.schoolmaster.set_printyangsic_monthplan.Form1;

namespace month_gongmun.Tests
{
    public class PrintTests
    {
        /// <summary>Prints the month from the print menu (button3) and returns the .hml file, checked as well-formed XML.</summary>
        static string Print(Planner p, dravalio.schoolmaster.month_gongmun.Form1 f, string form)
        {
            Ui.Click(f, "button3");
            Ui.Get<ContextMenuStrip>(f, "contextMenuStrip2").Close();
            Ui.Get<ToolStripMenuItem>(f, form + "ToolStripMenuItem").PerformClick();
            // The file name follows the form: 달력형태 writes 월간계획_달력_12월.hml, and any other form
            // writes 월간계획_세로_12월.hml.
            string file = Path.Combine(p.Work, "월간계획_" + (form == "달력형태" ? "달력" : "세로") + "_12월.hml");
            // Loading into XmlDocument throws on malformed markup, so a broken file fails the test
            // before any text check.
            new System.Xml.XmlDocument().Load(file);
            return File.ReadAllText(file, Encoding.UTF8);
        }

        static int Count(string s, string part)
        {
            // The part is escaped so that markup such as <ROW> is matched literally; the result
            // counts non-overlapping matches.
            return Regex.Matches(s, Regex.Escape(part)).Count;
        }

        static void Yangsic(dravalio.schoolmaster.month_gongmun.Form1 f, System.Action<Yangsic> set)
        {
            // The answer is registered before button43 is clicked because the format dialog opens
            // modally and blocks this thread until it closes; the handler sets the fields and then
            // presses button_ok.
            Ui.Answer<Yangsic>(d => { set(d); Ui.Click(d, "button_ok"); });
            Ui.Click(f, "button43");
            // Pumping lets the dialog close and lets the form act on its result before the test
            // looks.
            Ui.Pump(300);
        }

        [Fact]
        public void Calendar_and_list_forms_write_the_months_days_entries_and_notices()
        {
            using (Planner p = new Planner())
            {
                p["data/hakgo/43g"] = "ヲ◆학업성적 보고コ전직원コ261201090000김철수_31コ0ヲヲヲヲヲ";
                p["data/hakgo/12월g"] = "◆겨울방학 계획 제출レ";
                // Week 44 spans 12.27 into January, and its entry must not reach month_naep_m when
                // December is printed.
                p["data/hakgo/44g"] = "ヲヲヲヲヲ◆신년 계획コ전직원コ261201090000김철수_31コ0ヲ";
                Ui.Run(() =>
                {
                    var f = Ui.Open("1");
                    Ui.Month(f, "12월");
                    string cal = Print(p, f, "달력형태");
                    Assert.Contains("12월 공문 보고 일정", cal);
                    Assert.Equal(6, Count(cal, "<ROW>"));
                    Assert.Contains("<CHAR>31</CHAR>", cal);
                    // The lookahead stops the match at the first </CELL>, so the entry must sit in
                    // the same cell as day 21.
                    Assert.Matches(new Regex("<CHAR>21</CHAR>((?!</CELL>).)*학업성적 보고", RegexOptions.Singleline), cal);
                    Assert.Contains("▣ 겨울방학 계획 제출", cal);
                    // The month alone is printed: January's days reach the printer blank.
                    Assert.DoesNotContain(Ui.Get<System.Collections.Generic.List<string>>(f, "month_naep_m"), n => n.Contains("신년 계획"));
                    string se = Print(p, f, "세로형태");
                    // In the list form the 21일 row must carry the weekday 월 and then the entry
                    // before the row ends; a single 30일 shows that only December's days are listed
                    // while the stored setting is untouched.
                    Assert.Matches(new Regex("<CHAR>21일</CHAR>((?!<CHAR>).)*<CHAR>월</CHAR>((?!</ROW>).)*학업성적 보고", RegexOptions.Singleline), se);
                    Assert.Equal(1, Count(se, "<CHAR>30일</CHAR>"));
                    Assert.Contains("▣ 겨울방학 계획 제출", se);
                    Ui.Close(f);
                });
            }
        }

        [Fact]
        public void The_monthly_events_print_holds_its_events_and_school_calendar_rows_on_their_days()
        {
            using (Planner p = new Planner())
            {
                p["data/hakgo/43g"] = "ヲヲ●1송년 음악회ヲヲヲヲヲ";
                Ui.Run(() =>
                {
                    var f = Ui.Open("4");
                    Ui.Month(f, "12월");
                    string cal = Print(p, f, "달력형태");
                    // Kind 4's calendar print holds the week file's event on 22 and the school
                    // calendar's 겨울방학식 on 24, each matched within its own cell.
                    Assert.Matches(new Regex("<CHAR>22</CHAR>((?!</CELL>).)*<CHAR>●송년 음악회</CHAR>", RegexOptions.Singleline), cal);
                    Assert.Matches(new Regex("<CHAR>24</CHAR>((?!</CELL>).)*<CHAR>☞겨울방학식</CHAR>", RegexOptions.Singleline), cal);
                    Ui.Close(f);
                });
            }
        }

        [Fact]
        public void Print_format_dialog_title_and_whole_weeks_reach_the_file()
        {
            using (Planner p = new Planner())
            {
                Ui.Run(() =>
                {
                    var f = Ui.Open("1");
                    Ui.Month(f, "12월");
                    Yangsic(f, d =>
                    {
                        Ui.Get<TextBox>(d, "textBox_title").Text = "2학기 공문 일정표";
                        Ui.Get<CheckBox>(d, "checkBox_ending").Checked = false;
                    });
                    Assert.Equal("1", p.Ini("print_monp.ini", "gyangsic", "ending"));
                    string se = Print(p, f, "세로형태");
                    Assert.Contains("12월 2학기 공문 일정표", se);
                    // Whole weeks add the days around the month: December 1, 2026 is a Tuesday, so
                    // the first week starts on November 29 and 30일 appears for both November 30
                    // and December 30.
                    Assert.Equal(2, Count(se, "<CHAR>30일</CHAR>"));
                    Ui.Close(f);
                });
            }
        }

        [Fact]
        public void Saturday_off_switch_hides_and_shows_the_day_in_monthly_events()
        {
            using (Planner p = new Planner())
            {
                Ui.Run(() =>
                {
                    var f = Ui.Open("4");
                    Ui.Month(f, "12월");
                    // 12.12 is a Saturday, and no week file is put on the server, so this day text
                    // comes from the working folder's data.
                    Assert.Contains("☞토요휴업일", Ui.Day(f, "12.12"));
                    Yangsic(f, d => Ui.Get<CheckBox>(d, "checkBox_toyo").Checked = false);
                    // Wait returns at once unless the change started a reload, in which case it
                    // waits until 로딩 clears.
                    Ui.Wait(f);
                    Assert.DoesNotContain("☞토요휴업일", Ui.Day(f, "12.12"));
                    Yangsic(f, d => Ui.Get<CheckBox>(d, "checkBox_toyo").Checked = true);
                    Ui.Wait(f);
                    Assert.Contains("☞토요휴업일", Ui.Day(f, "12.12"));
                    Ui.Close(f);
                });
            }
        }

        [Fact]
        public void Sign_off_box_setting_survives_a_restart_and_rules_the_box()
        {
            using (Planner p = new Planner())
            {
                Ui.Run(() =>
                {
                    var f = Ui.Open("4");
                    Ui.Month(f, "12월");
                    // With a fresh working folder checkBox_bokmu starts checked, and while it is
                    // checked the print carries the 교장 sign-off cell.
                    Assert.True(Ui.Get<CheckBox>(f, "checkBox_bokmu").Checked);
                    Assert.Contains("<CHAR>교장</CHAR>", Print(p, f, "달력형태"));
                    Ui.Get<CheckBox>(f, "checkBox_bokmu").Checked = false;
                    Ui.Close(f);
                    // The setting string is read after Close, so closing the form is what writes
                    // it; the reopened form reads it back as unchecked.
                    Assert.Equal("11011", p.Ini("print_monp.ini", "set", "setting"));
                    f = Ui.Open("4");
                    Assert.False(Ui.Get<CheckBox>(f, "checkBox_bokmu").Checked);
                    Ui.Month(f, "12월");
                    Assert.DoesNotContain("교장", Print(p, f, "달력형태"));
                    Ui.Close(f);
                });
            }
        }
    }
}
