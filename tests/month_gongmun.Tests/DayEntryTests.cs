/*
 * xUnit tests that drive the month planner form through its UI against a Planner fixture, whose
 * indexer reads and writes the server's files. Each test seeds week files and opens the form in a
 * kind (null, "1" to "4") on December. It queues answers for the next pop_bokmu_list before
 * triggering a day double-click, a cell-menu item or a weekday header. It then asserts both the
 * raw files and the rows a day shows. A week file is seven ヲ-separated days from Sunday; entries
 * within a day are joined by レ and their fields by コ.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using dravalio.schoolmaster.month_gongmun;
using Xunit;

namespace month_gongmun.Tests
{
    /// <summary>Day entries: pop_bokmu_list from a day label's double-click, the cell menu and a weekday header.</summary>
    public class DayEntryTests
    {
        /// <summary>
        /// A document entry holds ◆title, persons, an id of twelve digits plus a user part, and a
        /// done flag. Doc's id ends in the same user part that new documents get, so it counts as
        /// the user's own; Other's does not.
        /// </summary>
        const string Doc = "◆학업성적 보고コ전직원コ261214103000홍길동_45コ0";
        const string Other = "◆급식 조사コ전직원コ261201090000김철수_31コ0";

        /// <summary>A week file text: the given days from Sunday on, the rest empty.</summary>
        static string Week(params string[] days)
        {
            // Week("", x) gives "ヲxヲヲヲヲヲ", putting x on Monday. More than seven days makes the
            // Repeat count negative, which throws.
            return string.Join("ヲ", days.Concat(Enumerable.Repeat("", 7 - days.Length)));
        }

        /// <summary>Opens the planner in a kind on December, runs the steps, then closes it (which saves).</summary>
        static void December(string kind, Action<Form1> steps)
        {
            Ui.Run(() => { var f = Ui.Open(kind); Ui.Month(f, "12월"); steps(f); Ui.Close(f); });
        }

        /// <summary>Answers the next pop_bokmu_list: "control=text" (checkBox =1/=0, listBox =index), a bare button name clicks it; then OK.</summary>
        static void Answer(params string[] steps)
        {
            // A bare name works only for a Button, since every other branch reads a[1]. A text
            // containing '=' is cut at it.
            Ui.Answer<pop_bokmu_list>(d =>
            {
                foreach (string[] a in steps.Select(s => s.Split('=')))
                {
                    Control c = Ui.Get<Control>(d, a[0]);
                    if (c is Button) ((Button)c).PerformClick();
                    else if (c is CheckBox) ((CheckBox)c).Checked = a[1] == "1";
                    else if (c is ListBox) ((ListBox)c).SelectedIndex = int.Parse(a[1]);
                    else c.Text = a[1];
                }
                // OK is clicked after all steps, so Answer() with no steps just confirms, as the
                // delete cases need.
                Ui.Click(d, "button_ok");
            });
        }

        static void DoubleClick(Form1 f, string amd)
        {
            // The label's double-click handler is raised directly. The form is then waited on so
            // the asserts see the saved files.
            Ui.Raise(Ui.DayLabel(f, amd), "OnDoubleClick", EventArgs.Empty);
            Ui.Wait(f);
        }

        /// <summary>Selects a row of a day cell (-1: none) and right-clicks the cell, as the cell menu opens.</summary>
        static void RightClick(Form1 f, string amd, int row)
        {
            DataGridView g = Ui.Cell(f, amd);
            g.ClearSelection();
            if (row >= 0) g[0, row].Selected = true;
            Ui.RightClick(g);
            // The menu is closed right away. Shown and Item read Available afterwards, so they see
            // what opening the menu set.
            Ui.Get<ContextMenuStrip>(f, "contextMenuStrip3").Close();
        }

        /// <summary>An item of the cell menu by its text (its 수정 is 수정ToolStripMenuItem1).</summary>
        static ToolStripMenuItem Item(Form1 f, string text)
        {
            return Ui.Get<ToolStripMenuItem>(f, text + (text == "수정" ? "ToolStripMenuItem1" : "ToolStripMenuItem"));
        }

        static void Menu(Form1 f, string amd, int row, string item)
        {
            RightClick(f, amd, row);
            Item(f, item).PerformClick();
            Ui.Wait(f);
        }

        /// <summary>Which of 보기, 수정, 삭제, 다른달로보내기, 숨기기, 보이기 the cell menu offers.</summary>
        static bool[] Shown(Form1 f)
        {
            return new[] { "보기", "수정", "삭제", "다른달로보내기", "숨기기", "보이기" }.Select(i => Item(f, i).Available).ToArray();
        }

        [Fact]
        public void A_double_click_on_a_day_adds_a_document_with_a_new_id_to_the_week_file()
        {
            using (Planner p = new Planner())
                December("1", f =>
                {
                    // The space after the comma in the persons box is dropped on save. Since 12.21
                    // is the Monday of 43g, the entry lands at index 1 with a fresh id.
                    Answer("textBox_title=학업성적 보고", "textBox_person=전직원, 4학년");
                    DoubleClick(f, "12.21");
                    Assert.Matches(@"^ヲ◆학업성적 보고コ전직원,4학년コ\d{12}홍길동_45コ0ヲヲヲヲヲ$", p["data/hakgo/43g"]);
                    // A day row shows the title followed by the persons in parentheses.
                    Assert.Equal(new[] { "◆학업성적 보고(전직원,4학년)" }, Ui.Day(f, "12.21"));
                });
        }

        [Fact]
        public void The_cell_menu_views_edits_and_deletes_the_clicked_document()
        {
            using (Planner p = new Planner())
            {
                p["data/hakgo/43g"] = Week("", Other + "レ" + Doc);
                December("1", f =>
                {
                    string seen = null;
                    // 보기 shows the entry's title with its parent panel disabled, so viewing edits
                    // nothing and the file stays as seeded.
                    Ui.Answer<pop_bokmu_list>(d => { TextBox t = Ui.Get<TextBox>(d, "textBox_title"); seen = t.Text + t.Parent.Enabled; Ui.Click(d, "button_ok"); });
                    Menu(f, "12.21", 1, "보기");
                    Assert.Equal("학업성적 보고False", seen);
                    Assert.Equal(Week("", Other + "レ" + Doc), p["data/hakgo/43g"]);

                    // checkBox_done=1 sets the entry's last field to 1, and its row gains the <완료>
                    // prefix; the other entry is untouched.
                    Answer("textBox_title=학업성적 보고(수정)", "checkBox_done=1");
                    Menu(f, "12.21", 1, "수정");
                    Assert.Equal(Week("", Other + "レ◆학업성적 보고(수정)コ전직원コ261214103000홍길동_45コ1"), p["data/hakgo/43g"]);
                    Assert.Equal(new[] { "◆급식 조사(전직원)", "<완료>◆학업성적 보고(수정)(전직원)" }, Ui.Day(f, "12.21"));

                    // Deleting row 0 removes Other and keeps the edited document; the dialog is
                    // only confirmed.
                    Answer();
                    Menu(f, "12.21", 0, "삭제");
                    Assert.Equal(Week("", "◆학업성적 보고(수정)コ전직원コ261214103000홍길동_45コ1"), p["data/hakgo/43g"]);
                });
            }
        }

        [Fact]
        public void In_kind_none_the_cell_menu_edits_a_duty_and_an_event_in_their_own_form()
        {
            using (Planner p = new Planner())
            {
                // Monday holds a document, Tuesday a duty (▶name, type and two empty fields) and
                // Wednesday an event whose digit follows ●.
                p["data/hakgo/43g"] = Week("", Doc, "▶홍길동コ연가ココ", "●1학예회");
                December(null, f =>
                {
                    Answer("comboBox_type=병가");
                    Menu(f, "12.22", 0, "수정");
                    Answer("textBox_title=학예회 리허설");
                    Menu(f, "12.23", 0, "수정");
                    // The event keeps its digit and only its title changes; the duty keeps its
                    // empty fields and only its type changes.
                    Assert.Equal(Week("", Doc, "▶홍길동コ병가ココ", "●1학예회 리허설"), p["data/hakgo/43g"]);
                    Assert.Equal(new[] { "▶홍길동(병가)" }, Ui.Day(f, "12.22"));
                });
            }
        }

        [Fact]
        public void A_duty_over_a_period_lands_on_each_school_day_of_it()
        {
            using (Planner p = new Planner())
                December("2", f =>
                {
                    // The period runs from 12.23 to 12.28. Only Wednesday and Thursday of 43g and
                    // Monday 12.28 of 44g get the duty, while 12.25 to 12.27 stay empty.
                    Answer("textBox_person=홍길동", "comboBox_type=출장", "textBox_f2=교육청", "textBox_f3=오후", "checkBox_gigan=1", "textBox_end=12.28");
                    DoubleClick(f, "12.23");
                    string duty = "▶홍길동コ출장コ교육청コ오후";
                    Assert.Equal(Week("", "", "", duty, duty), p["data/hakgo/43g"]);
                    Assert.Equal(Week("", duty), p["data/hakgo/44g"]);
                    // The two extra fields show as type:place,time.
                    Assert.Equal(new[] { "▶홍길동(출장:교육청,오후)" }, Ui.Day(f, "12.28"));
                    // A week that fails to download stops the whole period and nothing is uploaded:
                    // over eight weeks (one request a week, 10.1-12.28) and over two (one batch, 12.30-1.4).
                    string down = "<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0//EN\">" + new string(' ', 200) + "<title>503</title>";
                    // 40g now holds an HTML error page instead of a week.
                    p["data/hakgo/40g"] = down;
                    // read_batch sends a two-path batch to read_filenae22.php, so removing it
                    // makes the two-week period's read fail.
                    File.Delete(Path.Combine(p.Root, "read_filenae22.php"));
                    foreach (string start in new[] { "10.1", "12.30" })
                    {
                        string msg = null;
                        Answer("textBox_person=김철수", "comboBox_type=연가", "checkBox_gigan=1", "textBox_start=" + start, "textBox_end=" + (start == "10.1" ? "12.28" : "1.4"));
                        // The failure appears in a kjuclass form; its label text is kept and the
                        // form closed.
                        Ui.Answer<dravalio.kjuclass.Form1>(k => { msg = Ui.Get<Label>(k, "label1").Text; k.Close(); });
                        DoubleClick(f, "12.23");
                        Assert.StartsWith("웹 서버에서 데이터를 불러오는 데 실패했습니다.", msg);
                    }
                    Assert.Equal(down, p["data/hakgo/40g"]);
                    Assert.Equal(Week("", "", "", duty, duty), p["data/hakgo/43g"]);
                    // 31g and 45g, the weeks holding the start 10.1 and the end 1.4, are never
                    // created.
                    Assert.Null(p["data/hakgo/31g"]);
                    Assert.Null(p["data/hakgo/45g"]);
                });
        }

        [Fact]
        public void A_41jo_duty_merges_its_names_into_the_one_already_on_the_day()
        {
            using (Planner p = new Planner())
            {
                p["data/hakgo/43g"] = Week("", "▶김철수,이영희コ41조연수コ도서관コ");
                December("2", f =>
                {
                    Answer("textBox_person=이영희,홍길동", "comboBox_type=41조연수");
                    DoubleClick(f, "12.21");
                    // The new names go after those already on the same-type entry, a name already
                    // present is not repeated, and the place field is kept.
                    Assert.Equal(Week("", "▶김철수,이영희,홍길동コ41조연수コ도서관コ"), p["data/hakgo/43g"]);
                });
            }
        }

        [Fact]
        public void An_attachment_and_a_reply_reach_the_reply_file_and_the_file_is_uploaded()
        {
            using (Planner p = new Planner())
            {
                p["data/hakgo/43g"] = Week("", Doc);
                string local = Path.Combine(p.Work, "계획서.txt");
                File.WriteAllText(local, "첨부 내용");
                December("1", f =>
                {
                    // The file is attached with button_file_add and the reply text set. The
                    // uploads happen when the dialog's OK saves.
                    Answer("textBox_file=" + local, "button_file_add", "textBox_reply=제출했습니다");
                    Menu(f, "12.21", 0, "수정");
                });
                // The reply file is named by the document's id under a folder of its first two
                // characters, 26 for "261214103000…".
                string reply = p["data/hakgo/26/261214103000홍길동_45"];
                // Layout: title ヲ persons ヲ attachments (original name コ stored name) ヲ replies
                // (user コ text). The stored name is a fresh twelve-digit id with the user part and
                // the original name.
                Match m = Regex.Match(reply, @"^학업성적 보고ヲ전직원ヲ계획서.txtコ(\d{12}홍길동_45_계획서.txt)ヲ홍길동_45コ제출했습니다$");
                Assert.True(m.Success, reply);
                // The attachment itself sits under the folder named by its stored name's first two
                // characters.
                Assert.Equal("첨부 내용", p["data/hakgo/" + m.Groups[1].Value.Substring(0, 2) + "/" + m.Groups[1].Value]);
            }
        }

        [Fact]
        public void Done_for_me_in_kind_3_marks_the_row_done_and_undone()
        {
            using (Planner p = new Planner())
            {
                p["data/hakgo/43g"] = Week("", Other);
                foreach (string done in new[] { "1", "0" })
                {
                    December("3", f =>
                    {
                        // Ticking checkBox_done on the planner comes before the dialog's own
                        // checkBox_mydone. Each round reopens the form, so the second round starts
                        // from the saved state of the first.
                        Ui.Get<CheckBox>(f, "checkBox_done").Checked = true;
                        Ui.Wait(f);
                        Answer("checkBox_mydone=" + done);
                        Menu(f, "12.21", 0, "보기");
                        Assert.Equal(new[] { (done == "1" ? "<완료>" : "") + "◆급식 조사" }, Ui.Day(f, "12.21"));
                    });
                    // The user's done mark lives in data/year/4/s_5: "ム" plus the id when done,
                    // "ムム" when undone, while the week file never changes.
                    Assert.EndsWith(done == "1" ? "ム261201090000김철수_31" : "ムム", p["data/year/4/s_5"]);
                }
                Assert.Equal(Week("", Other), p["data/hakgo/43g"]);
            }
        }

        [Fact]
        public void The_add_item_in_kind_4_adds_an_event()
        {
            using (Planner p = new Planner())
                December("4", f =>
                {
                    // Category index 2 is stored as the digit after ●, and the day shows the event
                    // without it.
                    Answer("comboBox_cat=2", "textBox_title=학예회");
                    // Row -1 leaves nothing selected, as for a click on an empty part of the cell.
                    Menu(f, "12.22", -1, "공문추가");
                    Assert.Equal(Week("", "", "●2학예회"), p["data/hakgo/43g"]);
                    Assert.Contains("●학예회", Ui.Day(f, "12.22"));
                });
        }

        [Fact]
        public void A_weekday_header_click_edits_the_whole_chosen_day_at_once()
        {
            using (Planner p = new Planner())
            {
                p["data/hakgo/43g"] = Week("", "▶김철수コ연가ココレ" + Other);
                December("2", f =>
                {
                    Label head = Ui.Get<Label>(f, "label12");
                    // The first header click and the right-click choose the day. Answer is queued
                    // only after them, so the dialog comes from the second header click.
                    Ui.Raise(head, "OnClick", EventArgs.Empty);
                    RightClick(f, "12.21", -1);
                    // listBox1 lists the day's entries; item 0, the old duty, is deleted and a new
                    // duty added, while the document stays.
                    Answer("listBox1=0", "button_del", "textBox_person=홍길동", "comboBox_type=병가", "button_add");
                    Ui.Raise(head, "OnClick", EventArgs.Empty);
                    Ui.Wait(f);
                    Assert.Equal(Week("", Other + "レ▶홍길동コ병가ココ"), p["data/hakgo/43g"]);
                    Assert.Equal(new[] { "▶홍길동(병가)" }, Ui.Day(f, "12.21"));
                });
            }
        }

        [Fact]
        public void The_cell_menu_hides_what_the_clicked_row_does_not_allow()
        {
            using (Planner p = new Planner())
            {
                p["data/hakgo/43g"] = Week("", Other + "レ●2학예회");
                December("1", f =>
                {
                    // An empty day offers none of the six items, only 공문추가.
                    RightClick(f, "12.25", 0);
                    Assert.Equal(new[] { false, false, false, false, false, false }, Shown(f));
                    Assert.True(Item(f, "공문추가").Available);
                    RightClick(f, "12.21", 0);
                    // In kind 1 another user's document can be viewed, edited, deleted and moved,
                    // but not hidden or shown.
                    Assert.Equal(new[] { true, true, true, true, false, false }, Shown(f));
                    RightClick(f, "12.22", -1);
                    Assert.Equal(new[] { false, false, false, false, false, false }, Shown(f));
                });
                December("3", f =>
                {
                    RightClick(f, "12.21", 0);
                    // Kind 3 offers only 보기 and 숨기기 for the same row.
                    Assert.Equal(new[] { true, false, false, false, true, false }, Shown(f));
                    RightClick(f, "12.25", 0);
                    Assert.Equal(new[] { false, false, false, false, false, false }, Shown(f));
                });
                December("4", f =>
                {
                    RightClick(f, "12.24", 0);
                    Assert.Equal(new[] { false, false, false, false, false, false }, Shown(f));
                    RightClick(f, "12.21", 0);
                    // Kind 4 offers editing, deleting and moving but not viewing.
                    Assert.Equal(new[] { false, true, true, true, false, false }, Shown(f));
                });
            }
        }

        [Fact]
        public void A_reply_to_another_users_document_keeps_its_header_files_and_other_replies_and_replaces_my_old_one()
        {
            using (Planner p = new Planner())
            {
                p["data/hakgo/43g"] = Week("", Other);
                string head = "급식 조사 안내ヲ전직원ヲ식단.hwpコ261201090000김철수_31_식단.hwp";
                p["data/hakgo/26/261201090000김철수_31"] = head + "ヲ이영희_32コ확인";
                December("3", f =>
                {
                    foreach (string r in new[] { "제출", "다시 제출" })
                    {
                        Answer("textBox_reply=" + r);
                        Menu(f, "12.21", 0, "보기");
                    }
                });
                // The header, the files and another user's reply stay; the second reply replaces
                // this user's first one instead of adding another.
                Assert.Equal(head + "ヲ이영희_32コ확인レ홍길동_45コ다시 제출", p["data/hakgo/26/261201090000김철수_31"]);
                Assert.Equal(Week("", Other), p["data/hakgo/43g"]);
            }
        }

        [Fact]
        public void An_edit_of_a_document_changed_on_the_server_meanwhile_keeps_the_writers_fields_unless_it_is_mine()
        {
            using (Planner p = new Planner())
            {
                p["data/hakgo/43g"] = Week("", Other + "レ" + Doc);
                December("1", f =>
                {
                    // The server copy changes after the form has loaded: Other's title and persons
                    // change and Doc is retitled.
                    p["data/hakgo/43g"] = Week("", "◆급식 조사(변경)コ4학년コ261201090000김철수_31コ0レ◆성적 보고コ4학년コ261214103000홍길동_45コ0");
                    Answer("textBox_title=새 제목", "checkBox_done=1");
                    Menu(f, "12.21", 0, "수정");
                    // Row 0 is Other, not the user's, so only the done flag from the dialog
                    // applies; the server's title and persons stay and the entry ends up after
                    // Doc.
                    Assert.Equal(Week("", "◆성적 보고コ4학년コ261214103000홍길동_45コ0レ◆급식 조사(변경)コ4학년コ261201090000김철수_31コ1"), p["data/hakgo/43g"]);
                    p["data/hakgo/43g"] = Week("", "◆성적 보고(변경)コ4학년コ261214103000홍길동_45コ0");
                    Answer("textBox_title=새 제목");
                    Menu(f, "12.21", 0, "수정");
                    // For the user's own entry the dialog's title replaces the server's, while the
                    // persons field stays as the server has it.
                    Assert.Equal(Week("", "◆새 제목コ4학년コ261214103000홍길동_45コ0"), p["data/hakgo/43g"]);
                });
            }
        }

        [Fact]
        public void In_kind_3_the_add_item_adds_a_personal_entry_to_the_day_slot_where_the_menu_edits_and_deletes_it()
        {
            using (Planner p = new Planner())
            {
                p["data/hakgo/43g"] = Week("", Other);
                December("3", f =>
                {
                    Answer("textBox_title=학부모 상담");
                    // In kind 3, 추가 adds a • entry that shows after the day's documents but is not
                    // written to the week file.
                    Menu(f, "12.21", 0, "추가");
                    Assert.Equal(new[] { "◆급식 조사", "•학부모 상담" }, Ui.Day(f, "12.21"));
                });
                // Field 296 of the ヲ-split s_5 file holds it: title, empty persons, a fresh id and
                // done 0.
                Assert.Matches(@"^•학부모 상담ココ\d{12}홍길동_45コ0$", p["data/year/4/s_5"].Split('ヲ')[296]);
                December("3", f =>
                {
                    Answer("textBox_title=학부모 상담 4시");
                    Menu(f, "12.21", 1, "수정");
                    Assert.Equal(new[] { "◆급식 조사", "•학부모 상담 4시" }, Ui.Day(f, "12.21"));
                    Answer();
                    Menu(f, "12.21", 1, "삭제");
                });
                // Deleting empties that field again and leaves the week file as seeded.
                Assert.Equal("", p["data/year/4/s_5"].Split('ヲ')[296]);
                Assert.Equal(Week("", Other), p["data/hakgo/43g"]);
            }
        }

        [Fact]
        public void A_period_of_days_off_only_still_gets_the_duty_a_41jo_period_merges_on_each_day_and_kind_3_deletes_only_my_name()
        {
            using (Planner p = new Planner())
            {
                p["data/hakgo/43g"] = Week("", "▶김철수コ41조연수ココ");
                December("2", f =>
                {
                    // 12.26 to 12.27 is only Saturday and Sunday, and each still gets the duty:
                    // index 6 of 43g and index 0 of 44g.
                    Answer("textBox_person=홍길동", "comboBox_type=연가", "checkBox_gigan=1", "textBox_end=12.27");
                    DoubleClick(f, "12.26");
                    // A 41조연수 period merges into the existing entry on Monday and makes a new one
                    // on Tuesday.
                    Answer("textBox_person=홍길동", "comboBox_type=41조연수", "checkBox_gigan=1", "textBox_end=12.22");
                    DoubleClick(f, "12.21");
                });
                Assert.Equal(Week("", "▶김철수,홍길동コ41조연수ココ", "▶홍길동コ41조연수ココ", "", "", "", "▶홍길동コ연가ココ"), p["data/hakgo/43g"]);
                Assert.Equal(Week("▶홍길동コ연가ココ"), p["data/hakgo/44g"]);
                December("3", f =>
                {
                    Answer();
                    // In kind 3 the delete removes only the user's name from the merged duty, and
                    // the day then shows nothing.
                    Menu(f, "12.21", 0, "삭제");
                    Assert.Empty(Ui.Day(f, "12.21"));
                });
                Assert.Equal(Week("", "▶김철수コ41조연수ココ", "▶홍길동コ41조연수ココ", "", "", "", "▶홍길동コ연가ココ"), p["data/hakgo/43g"]);
            }
        }
    }
}
