/*
 * Adds, edits and removes month notices and memos shown in label_gongji, answering the pop_addnae
 * dialog set up before each action and checking both the stored files and the label text. Kinds 1,
 * 2 and 4 write school notices to the month file data/hakgo/12월g, joined by 'レ', each with its own
 * marker, and the label shows them as "▣ " lines. Kind 3 keeps a month memo in slot 0 of the
 * personal file and shows it as "◈ " lines under "[ 메모 ]". The personal file is written when the
 * form closes. Each test uses its own Planner, and one stops it to check the offline message.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using dravalio.schoolmaster.month_gongmun;
using Xunit;

namespace month_gongmun.Tests
{
    public class GongjiTests
    {
        static Label Gongji(Form1 f) { return Ui.Get<Label>(f, "label_gongji"); }

        /// <summary>
        /// Clicks a menu item by its field name and waits for the form before the caller asserts.
        /// </summary>
        static void Menu(Form1 f, string item) { Ui.Get<ToolStripMenuItem>(f, item).PerformClick(); Ui.Wait(f); }

        [Fact]
        public void A_notice_added_by_double_click_lands_in_the_month_file_and_the_cell()
        {
            using (Planner p = new Planner())
            {
                Ui.Run(() =>
                {
                    var f = Ui.Open("1");
                    Ui.Month(f, "12월");
                    // The dialog's answer is set before the double-click that opens it.
                    Ui.Answer<pop_addnae>(d => { Ui.Get<TextBox>(d, "textBox1").Text = "학업성적 공지"; Ui.Click(d, "button_ok"); });
                    Ui.Raise(Gongji(f), "OnDoubleClick", EventArgs.Empty);
                    Ui.Wait(f);
                    // Kind 1 stores the typed text behind a "◆", and the label shows it as "▣ "
                    // plus the text.
                    Assert.Equal("◆학업성적 공지", p["data/hakgo/12월g"]);
                    Assert.Equal("▣ 학업성적 공지", Gongji(f).Text);
                    Ui.Close(f);
                });
            }
        }

        [Fact]
        public void A_notice_removed_through_the_edit_menu_leaves_the_month_file()
        {
            using (Planner p = new Planner())
            {
                // Two notices joined by 'レ'. The edit dialog lists them in stored order, markers
                // included.
                p["data/hakgo/12월g"] = "◆학업성적 공지レ◆연수 안내";
                Ui.Run(() =>
                {
                    var f = Ui.Open("1");
                    Ui.Month(f, "12월");
                    string[] shown = null;
                    Ui.Answer<pop_addnae>(d =>
                    {
                        var lb = Ui.Get<ListBox>(d, "listBox1");
                        shown = lb.Items.Cast<string>().ToArray();
                        lb.SetSelected(0, true);
                        Ui.Click(d, "button_del");
                        Ui.Click(d, "button_ok");
                    });
                    // A single click on the label shows contextMenuStrip1, where the edit item is
                    // clicked next.
                    Ui.Raise(Gongji(f), "OnClick", EventArgs.Empty);
                    Assert.True(Ui.Get<ContextMenuStrip>(f, "contextMenuStrip1").Visible);
                    Menu(f, "수정ToolStripMenuItem");
                    Assert.Equal(new[] { "◆학업성적 공지", "◆연수 안내" }, shown);
                    // Deleting index 0 leaves only the second notice, and the file keeps it with
                    // its marker.
                    Assert.Equal("◆연수 안내", p["data/hakgo/12월g"]);
                    Assert.Equal("▣ 연수 안내", Gongji(f).Text);
                    Ui.Close(f);
                });
            }
        }

        [Fact]
        public void The_month_memo_of_kind_3_reaches_the_personal_file_on_close()
        {
            using (Planner p = new Planner())
            {
                p["data/hakgo/12월g"] = "◆학업성적 공지";
                Ui.Run(() =>
                {
                    var f = Ui.Open("3");
                    Ui.Month(f, "12월");
                    // checkBox_gongji adds the school notices below the memo, after the blank
                    // lines seen in the expected label text.
                    Ui.Get<CheckBox>(f, "checkBox_gongji").Checked = true;
                    Ui.Wait(f);
                    Ui.Answer<pop_addnae>(d => { Ui.Get<TextBox>(d, "textBox1").Text = "성적표 준비"; Ui.Click(d, "button_ok"); });
                    Menu(f, "내용입력ToolStripMenuItem");
                    Assert.Equal("[ 메모 ]\r\n◈ 성적표 준비\r\n\r\n\r\n\r\n[학교 공지 사항]\r\n▣ 학업성적 공지", Gongji(f).Text);
                    // Nothing is written to the personal file while the form is open.
                    Assert.Null(p["data/year/4/s_5"]);
                    Ui.Close(f);
                });
                string[] slots = p["data/year/4/s_5"].Split('ム')[0].Split('ヲ');
                Assert.Equal(367, slots.Length);
                // December's memo is field 11 of slot 0, after 11 'コ', which fits fields 0 to 11
                // standing for the months.
                Assert.Equal(new string('コ', 11) + "성적표 준비", slots[0]);
            }
        }

        [Fact]
        public void A_blank_line_is_not_added_and_offline_the_message_box_says_so_and_nothing_is_written()
        {
            using (Planner p = new Planner())
            {
                Ui.Run(() =>
                {
                    var f = Ui.Open("1");
                    Ui.Month(f, "12월");
                    // A whitespace-only entry must leave the month file absent.
                    Ui.Answer<pop_addnae>(d => { Ui.Get<TextBox>(d, "textBox1").Text = "  "; Ui.Click(d, "button_ok"); });
                    Ui.Raise(Gongji(f), "OnDoubleClick", EventArgs.Empty);
                    Assert.Null(p["data/hakgo/12월g"]);
                    // Once the Planner is stopped, the double-click must show the not-connected
                    // message in the message form's label1 without opening pop_addnae.
                    p.Stop();
                    string said = null;
                    bool opened = false;
                    Ui.Answer<pop_addnae>(d => { opened = true; Ui.Click(d, "button_cancel"); });
                    Ui.Answer<dravalio.kjuclass.Form1>(m => { said = Ui.Get<Label>(m, "label1").Text; m.Close(); });
                    Ui.Raise(Gongji(f), "OnDoubleClick", EventArgs.Empty);
                    Assert.Contains("인터넷에 연결되지 않았습니다", said);
                    Assert.False(opened);
                    Ui.Close(f);
                });
                Assert.Null(p["data/hakgo/12월g"]);
            }
        }

        [Fact]
        public void Each_kind_adds_its_own_marker_and_lists_its_notices()
        {
            using (Planner p = new Planner())
            {
                Ui.Run(() =>
                {
                    // Kind 4 adds first and then kind 2, so the month file lists kind 4's "●1"
                    // entry before kind 2's "▶" entry.
                    foreach (string kind in new[] { "4", "2" })
                    {
                        var f = Ui.Open(kind);
                        Ui.Month(f, "12월");
                        Ui.Answer<pop_addnae>(d => { Ui.Get<TextBox>(d, "textBox1").Text = kind == "4" ? "체육대회" : "연수 안내"; Ui.Click(d, "button_ok"); });
                        Menu(f, "내용입력ToolStripMenuItem");
                        // The label shows "▣ " plus the text, whatever marker the kind stored.
                        Assert.Contains(kind == "4" ? "▣ 체육대회" : "▣ 연수 안내", Gongji(f).Text.Split(new[] { "\r\n" }, 0));
                        Ui.Close(f);
                    }
                });
                Assert.Equal("●1체육대회レ▶연수 안내", p["data/hakgo/12월g"]);
            }
        }

        [Fact]
        public void Editing_the_memo_keeps_the_other_months_days_and_sections_of_the_personal_file()
        {
            using (Planner p = new Planner())
            {
                string[] slots = Enumerable.Repeat("", 367).ToArray();
                // Field 2 of slot 0 holds another month's memo and field 11 holds December's two
                // lines, joined by 'レ'.
                slots[0] = "ココ삼월 메모" + new string('コ', 9) + "가レ나";
                slots[280] = "•개인 일정";
                // The two extra 'ム' sections hold keys in the same form as the third field of the
                // week entries.
                p["data/year/4/s_5"] = string.Join("ヲ", slots) + "ム261201090000김철수_31ム261202090000김철수_31";
                Ui.Run(() =>
                {
                    var f = Ui.Open("3");
                    Ui.Month(f, "12월");
                    Assert.StartsWith("[ 메모 ]\r\n◈ 가\r\n◈ 나", Gongji(f).Text);
                    string[] shown = null;
                    Ui.Answer<pop_addnae>(d =>
                    {
                        var lb = Ui.Get<ListBox>(d, "listBox1");
                        shown = lb.Items.Cast<string>().ToArray();
                        lb.SetSelected(0, true);
                        Ui.Click(d, "button_del");
                        Ui.Get<TextBox>(d, "textBox1").Text = "다";
                        Ui.Click(d, "button_ok");
                    });
                    Menu(f, "수정ToolStripMenuItem");
                    // The edit list shows the memo lines without the "◈ " prefix.
                    Assert.Equal(new[] { "가", "나" }, shown);
                    Assert.StartsWith("[ 메모 ]\r\n◈ 나\r\n◈ 다", Gongji(f).Text);
                    Ui.Close(f);
                });
                slots[0] = "ココ삼월 메모" + new string('コ', 9) + "나レ다";
                // The whole file is compared, so slot 280, the other month's field and both
                // trailing sections must come back unchanged.
                Assert.Equal(string.Join("ヲ", slots) + "ム261201090000김철수_31ム261202090000김철수_31", p["data/year/4/s_5"]);
            }
        }
    }
}
