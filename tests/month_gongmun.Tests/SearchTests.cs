/*
 * Runs the year-wide search from comboBox_s3 and drives the dialogs it opens: pop_search lists the
 * matches, and opening a row brings up pop_bokmu_list to edit it. Search and Open register
 * Ui.Answer handlers before the action that shows each modal dialog, and the result rows are
 * captured inside the handler while the list is still open. The tests then compare the server's
 * week files, or the personal file under data/year/4, with what they should hold after the edit,
 * some only after the window has closed.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using dravalio.schoolmaster.month_gongmun;
using Xunit;

namespace month_gongmun.Tests
{
    public class SearchTests
    {
        // Week 10 = 5.3 .. 5.9, week 43 = 12.20 .. 12.26; the 3학년 document does not reach 4-5.
        const string week10 = "ヲヲヲ◆체험학습 보고コ4학년コ260501090000김철수_31コ0ヲヲヲ";
        const string week43 = "ヲ◆학업성적 보고コ전직원コ261201090000홍길동_45コ0ヲ▶홍길동コ연가ココヲヲ◆3학년 보고コ3학년コ261201090000김철수_31コ0ヲヲ";

        /// <summary>Types the word in the search box, presses Enter, and returns the rows pop_search listed.</summary>
        static string[] Search(Form1 f, string word, Action<pop_search> act)
        {
            // Stays null when no pop_search opens, which the stopped-server test relies on.
            string[] rows = null;
            Ui.Answer<pop_search>(d =>
            {
                var g = Ui.Get<DataGridView>(d, "dataGridView1");
                // Each row becomes month.day, weekday and text joined by spaces, and the count
                // label's text is added last, e.g. 12.21 월 ◆학업성적 보고 followed by 2건.
                rows = g.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value + " " + r.Cells[1].Value + " " + r.Cells[2].Value)
                    .Concat(new[] { Ui.Get<Label>(d, "label_count").Text }).ToArray();
                act(d);
            });
            var box = Ui.Get<ComboBox>(f, "comboBox_s3");
            box.Text = word;
            // Enter in the box starts the search; because the list dialog is modal, the answer
            // handler has read it before Wait runs.
            Ui.Raise(box, "OnKeyDown", new KeyEventArgs(Keys.Return));
            Ui.Wait(f);
            return rows;
        }

        /// <summary>Selects a found row and opens it; the dialog gets a new title (and done for me) and OKs.</summary>
        static void Open(pop_search d, int row, string title, bool mydone = false)
        {
            // The edit dialog's handler is set up first, since clicking button_open shows that
            // dialog modally.
            Ui.Answer<pop_bokmu_list>(b =>
            {
                Ui.Get<TextBox>(b, "textBox_title").Text = title;
                if (mydone) Ui.Get<CheckBox>(b, "checkBox_mydone").Checked = true;
                Ui.Click(b, "button_ok");
            });
            var g = Ui.Get<DataGridView>(d, "dataGridView1");
            g.CurrentCell = g.Rows[row].Cells[0];
            // The click is queued with BeginInvoke so that the pop_search handler returns, and its
            // timer tick ends, before the edit dialog opens.
            d.BeginInvoke((Action)(() => Ui.Click(d, "button_open")));
        }

        [Fact]
        public void A_word_lists_every_day_of_the_year_that_holds_it()
        {
            using (Planner p = new Planner())
            {
                p["data/hakgo/10g"] = week10;
                p["data/hakgo/43g"] = week43;
                Ui.Run(() =>
                {
                    var f = Ui.Open("3");
                    string[] rows = Search(f, "보고", d => Ui.Click(d, "button_cancel"));
                    // The 3학년 document also holds 보고 but is left out, and the rows come in date
                    // order, with week 10 before week 43.
                    Assert.Equal(new[] { "5.6 수 ◆체험학습 보고", "12.21 월 ◆학업성적 보고", "2건" }, rows);
                    Ui.Close(f);
                });
            }
        }

        [Fact]
        public void Opening_a_found_entry_and_changing_it_changes_the_week_file()
        {
            using (Planner p = new Planner())
            {
                p["data/hakgo/10g"] = week10;
                p["data/hakgo/43g"] = week43;
                Ui.Run(() =>
                {
                    var f = Ui.Open("3");
                    Ui.Month(f, "12월");
                    Search(f, "보고", d => Open(d, 1, "학업성적 최종 보고"));
                    // Only the edited title changes in week 43 and week 10 keeps its content
                    // unchanged, while the open month redraws 12.21 with the new title.
                    Assert.Equal(week43.Replace("학업성적 보고", "학업성적 최종 보고"), p["data/hakgo/43g"]);
                    Assert.Equal(week10, p["data/hakgo/10g"]);
                    Assert.Equal(new[] { "◆학업성적 최종 보고" }, Ui.Day(f, "12.21"));
                    Ui.Close(f);
                });
            }
        }

        [Fact]
        public void A_found_document_of_another_writer_opens_for_viewing_where_done_for_me_works()
        {
            using (Planner p = new Planner())
            {
                p["data/hakgo/10g"] = week10;
                Ui.Run(() =>
                {
                    var f = Ui.Open("3");
                    Search(f, "체험", d => Open(d, 0, "체험학습 결과 보고", true));
                    // The title typed for another writer's document does not reach the week file,
                    // while done for me adds to the personal file under data/year/4, which is
                    // checked after the window has closed.
                    Assert.Equal(week10, p["data/hakgo/10g"]);
                    Ui.Close(f);
                });
                Assert.EndsWith("ム260501090000김철수_31", p["data/year/4/s_5"]);
            }
        }

        [Fact]
        public void A_personal_entry_edited_through_search_reaches_the_personal_file_on_close()
        {
            using (Planner p = new Planner())
            {
                // A personal file of 367 slots joined by ヲ, all empty except slot 297, so a change
                // anywhere else would break the comparison.
                string[] slots = new string[367];
                for (int i = 0; i < slots.Length; i++) slots[i] = "";
                slots[297] = "•학부모 상담ココ261201090000홍길동_45コ0";   // 12.22
                p["data/year/4/s_5"] = string.Join("ヲ", slots) + "ムム";
                Ui.Run(() =>
                {
                    var f = Ui.Open("3");
                    string[] rows = Search(f, "상담", d => Open(d, 0, "학부모 상담 2차"));
                    Assert.Equal(new[] { "12.22 화 •학부모 상담", "1건" }, rows);
                    Ui.Close(f);
                });
                slots[297] = "•학부모 상담 2차ココ261201090000홍길동_45コ0";
                // The expected file is the same slots with only slot 297's title changed; it is
                // read after Ui.Run because the edit reaches the file on close.
                Assert.Equal(string.Join("ヲ", slots) + "ムム", p["data/year/4/s_5"]);
            }
        }

        [Fact]
        public void A_search_that_finds_nothing_says_why()
        {
            using (Planner p = new Planner())
            {
                p["data/hakgo/43g"] = week43;
                Ui.Run(() =>
                {
                    var f = Ui.Open("3");
                    // A blank word and a word found nowhere each leave only the count label's
                    // message in the returned rows.
                    Assert.Equal(new[] { "검색어를 입력하세요." }, Search(f, " ", d => Ui.Click(d, "button_cancel")));
                    Assert.Equal(new[] { "검색 결과가 없습니다." }, Search(f, "운동회", d => Ui.Click(d, "button_cancel")));
                    // A server that does not answer is not "nothing found": the message box says so and no list opens.
                    p.Stop();
                    string msg = null;
                    // The failure notice is a form of its own; its label1 text is saved and the
                    // form is closed so the test can go on.
                    Ui.Answer<dravalio.kjuclass.Form1>(k => { msg = Ui.Get<Label>(k, "label1").Text; k.Close(); });
                    Assert.Null(Search(f, "보고", d => Ui.Click(d, "button_cancel")));
                    Assert.StartsWith("웹 서버에서 데이터를 불러오는 데 실패했습니다.", msg);
                    Ui.Close(f);
                });
            }
        }
    }
}
