/*
 * Opens the planner window of each kind against a throwaway working folder and local web host,
 * puts week and month files on the server, and reads back what the day cells, labels and title
 * show. Every test builds a Planner first, so the server and databases exist before Ui.Run opens a
 * window, and each window is closed before the next one opens. The checks cover which entries each
 * kind keeps from one shared week file, month navigation and refresh, the server scripts and
 * window place written at start, and a window opened with no server running.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace month_gongmun.Tests
{
    public class PlannerTests
    {
        /// <summary>
        /// Week 43 file content; the refresh test writes it only after December has loaded empty,
        /// so a change there can come only from the reload.
        /// </summary>
        const string week43 = "ヲ◆학업성적 보고コ전직원コ261201090000김철수_31コ0ヲ▶홍길동コ연가ココヲ●1학예회ヲ◆3학년 보고コ3학년コ261201090000김철수_31コ0ヲヲ";

        [Fact]
        public void Each_kind_draws_december_with_its_own_entries_from_the_server()
        {
            using (Planner p = new Planner())
            {
                // The server files are written before any window opens, so the first load of
                // December already reads them.
                p["data/hakgo/43g"] = week43;
                p["data/hakgo/12월g"] = "◆보고 공지レ▶복무 공지";
                // The year's table has no week numbers on weekdays; the start numbers every day.
                Planner.Sh("cd '" + p.Work + "' && sqlite3 sm_md.mdb \"update sm_md set atweek = 0 where ay <> '일'\"");
                Ui.Run(() =>
                {
                    // In a kind 1 window the title and the notice label set it apart from kind 3,
                    // which titles itself 일정 관리.
                    var f = Ui.Open("1");
                    Ui.Month(f, "12월");
                    Assert.Equal("공문 보고 일정", f.Text);
                    // December 1, 2026 is a Tuesday and week rows start on Sunday (week 43 is
                    // 12.20 to 12.26), so day 1 lands in label 2; the day text carries a leading
                    // space.
                    Assert.Equal(" 1", Ui.Get<Label[]>(f, "labelarr_mmdd")[2].Text);
                    Assert.Equal(" 31", Ui.DayLabel(f, "12.31").Text);
                    // These colours survive a stopped server in the last test, so they come from
                    // the working folder's year table and not from the server files.
                    Assert.Equal(Color.Orange, Ui.DayLabel(f, "12.25").BackColor);
                    Assert.Equal(Color.Gainsboro, Ui.DayLabel(f, "12.24").BackColor);
                    Assert.Equal(new[] { "♥성탄절" }, Ui.Day(f, "12.25"));
                    Assert.Equal(new[] { "◆학업성적 보고(전직원)" }, Ui.Day(f, "12.21"));
                    Assert.Empty(Ui.Day(f, "12.22"));
                    // The notice is the December file's ◆ entry, shown with ▣ in place of its
                    // mark.
                    Assert.Equal("▣ 보고 공지", Ui.Get<Label>(f, "label_gongji").Text);
                    Ui.Close(f);
                    f = Ui.Open("2");
                    Ui.Month(f, "12월");
                    // The same week file gives kind 2 only the 12.22 leave entry and kind 4 only
                    // the 12.23 event; each kind drops what the others show.
                    Assert.Equal(new[] { "▶홍길동(연가)" }, Ui.Day(f, "12.22"));
                    Assert.Empty(Ui.Day(f, "12.21"));
                    Ui.Close(f);
                    f = Ui.Open("4");
                    Ui.Month(f, "12월");
                    Assert.Equal(new[] { "●학예회" }, Ui.Day(f, "12.23"));
                    Assert.Empty(Ui.Day(f, "12.22"));
                    Ui.Close(f);
                    // Kind 3 shows what reaches this teacher (4-5): not the 3학년 document.
                    f = Ui.Open("3");
                    Ui.Month(f, "12월");
                    Assert.Equal("일정 관리", f.Text);
                    Assert.Equal(new[] { "◆학업성적 보고" }, Ui.Day(f, "12.21"));
                    Assert.Equal(new[] { "▶홍길동(연가)" }, Ui.Day(f, "12.22"));
                    Assert.Equal(new[] { "☞겨울방학식" }, Ui.Day(f, "12.24"));
                    // This entry is in neither server file written above, so it comes from the
                    // working folder's data.
                    Assert.Contains("♣3단원(말하기 평가)", Ui.Day(f, "12.9"));
                    Ui.Close(f);
                    // A null kind takes the parameterless constructor, which shows the 3학년
                    // document with its target in brackets, unlike kind 3.
                    f = Ui.Open(null);
                    Ui.Month(f, "12월");
                    Assert.Contains("◆3학년 보고(3학년)", Ui.Day(f, "12.24"));
                    Ui.Close(f);
                });
            }
        }

        [Fact]
        public void Month_changes_with_the_arrows_and_refresh_reloads_the_server_files()
        {
            // No week files are put on the server here, so December first loads with 12.21 empty.
            using (Planner p = new Planner())
            {
                Ui.Run(() =>
                {
                    var f = Ui.Open("1");
                    Ui.Month(f, "12월");
                    // pictureBox1 is the next-month arrow, kept in a variable for the 2월 check at
                    // the end; a left-button mouse-up is what a click on it raises.
                    var next = Ui.Get<PictureBox>(f, "pictureBox1");
                    Ui.Raise(next, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
                    Ui.Wait(f);
                    Assert.Equal("1월", Ui.Get<ComboBox>(f, "comboBox1").Text);
                    // Moving on past 12월 rolls the year label on to 2027년.
                    Assert.Equal("2027년", Ui.Get<Label>(f, "label_year").Text);
                    Assert.Equal(new[] { "♥신정" }, Ui.Day(f, "1.1"));
                    Ui.Raise(Ui.Get<PictureBox>(f, "pictureBox2"), "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
                    Ui.Wait(f);
                    Assert.Equal("12월", Ui.Get<ComboBox>(f, "comboBox1").Text);
                    Assert.Empty(Ui.Day(f, "12.21"));
                    // The week file appears only after the month has loaded, so the entry on 12.21
                    // shows that button_refresh fetched the server files again.
                    p["data/hakgo/43g"] = week43;
                    Ui.Get<Button>(f, "button_refresh").PerformClick();
                    Ui.Wait(f);
                    Assert.Equal(new[] { "◆학업성적 보고(전직원)" }, Ui.Day(f, "12.21"));
                    // The last month has no next one.
                    Ui.Month(f, "2월");
                    Ui.Raise(next, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
                    Ui.Wait(f);
                    Assert.Equal("2월", Ui.Get<ComboBox>(f, "comboBox1").Text);
                    Ui.Close(f);
                });
            }
        }

        [Fact]
        public void Start_puts_the_server_scripts_on_the_server_and_keeps_the_window_place()
        {
            using (Planner p = new Planner())
            {
                Ui.Run(() =>
                {
                    var f = Ui.Open("4");
                    // Opening the window copies the script from the working folder's sdb/ini to
                    // the server unchanged; makedir_upfile.php is checked only for being there.
                    Assert.Equal(File.ReadAllText(Path.Combine(p.Work, "sdb/ini/read_filenae7.php")), p["read_filenae7.php"]);
                    Assert.NotNull(p["makedir_upfile.php"]);
                    f.Location = new Point(37, 41);
                    f.Size = new Size(900, 700);
                    Ui.Close(f);
                    // The second window takes the place and size the first one saved on close;
                    // Planner.Dispose then puts the user's own saved place back.
                    f = Ui.Open("4");
                    Assert.Equal(new Point(37, 41), f.Location);
                    Assert.Equal(new Size(900, 700), f.Size);
                    Ui.Close(f);
                });
            }
        }

        [Fact]
        public void A_stopped_server_leaves_the_window_usable()
        {
            // With false no host starts, yet inis.ini still names the two free ports, so every
            // request the window makes finds nothing listening.
            using (Planner p = new Planner(false))
            {
                Ui.Run(() =>
                {
                    var f = Ui.Open("1");
                    // The failure text replaces 로딩 in the title, which is what lets Ui.Wait
                    // return.
                    Assert.Equal("데이터를 불러오지 못했습니다.", f.Text);
                    Ui.Month(f, "12월");
                    Assert.Equal("데이터를 불러오지 못했습니다.", f.Text);
                    Assert.Equal(Color.Orange, Ui.DayLabel(f, "12.25").BackColor);
                    Ui.Close(f);
                });
            }
        }
    }
}
