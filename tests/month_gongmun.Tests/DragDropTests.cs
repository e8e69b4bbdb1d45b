/*
 * Moves schedule entries by drag-and-drop and by the send-to-another-month menu, then checks the
 * stored week files and the rows the day cells list. Drag hands a mouse-down and a drop directly
 * to the two grids. MouseDrag moves the real X pointer from a worker thread while the UI thread
 * keeps pumping, so the form's cursor can be sampled in mid-drag. Each test seeds week file 43
 * inside its own Planner, opens the form on December, and closes it before the Planner is
 * disposed. The asserted strings show each 'ヲ'-separated field of a week file as one day, with
 * 12.21 at field 1.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using dravalio.schoolmaster.month_gongmun;
using Xunit;

namespace month_gongmun.Tests
{
    public class DragDropTests
    {
        /// <summary>
        /// The cells show its first two 'コ'-separated fields as the first followed by the second in
        /// parentheses, which gives "◆학업성적 보고(전직원)".
        /// </summary>
        const string Doc = "◆학업성적 보고コ전직원コ261201090000김철수_31コ0";
        /// <summary>
        /// Seven fields with Doc in field 1, so 12.21 holds the entry and 12.22 through 12.27 are
        /// empty in the week file.
        /// </summary>
        const string Week43 = "ヲ" + Doc + "ヲヲヲヲヲ";

        /// <summary>Presses the left button on row 0 of one day and drops on another.</summary>
        static void Drag(Form1 f, string from, string to)
        {
            // The source day must already list a row, because row 0's display rectangle supplies
            // the press point.
            DataGridView s = Ui.Cell(f, from), t = Ui.Cell(f, to);
            Rectangle r = s.GetRowDisplayRectangle(0, false);
            // The press lands 5 pixels in from the row's left edge and halfway down it, which
            // keeps it inside row 0.
            Ui.Raise(s, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, r.X + 5, r.Y + r.Height / 2, 0));
            // The drop carries an empty-string DataObject at zero coordinates, allows Move and
            // Copy, and reports Move as the effect, so this helper can only test moves.
            Ui.Raise(t, "OnDragDrop", new DragEventArgs(new DataObject(""), 0, 0, 0, DragDropEffects.Move | DragDropEffects.Copy, DragDropEffects.Move));
            Ui.Pump(300);
            Ui.Wait(f);
        }

        /// <summary>
        /// These are resolved by library name at the first call, so MouseDrag needs libX11 and
        /// libXtst and a reachable X display with the XTest extension.
        /// </summary>
        [DllImport("libX11.so.6")] static extern IntPtr XOpenDisplay(IntPtr name);
        [DllImport("libX11.so.6")] static extern int XFlush(IntPtr d);
        [DllImport("libX11.so.6")] static extern int XCloseDisplay(IntPtr d);
        [DllImport("libXtst.so.6")] static extern int XTestFakeMotionEvent(IntPtr d, int screen, int x, int y, ulong delay);
        [DllImport("libXtst.so.6")] static extern int XTestFakeButtonEvent(IntPtr d, uint button, bool press, ulong delay);
        [DllImport("libXtst.so.6")] static extern int XTestFakeKeyEvent(IntPtr d, uint keycode, bool press, ulong delay);
        [DllImport("libX11.so.6")] static extern uint XKeysymToKeycode(IntPtr d, IntPtr keysym);

        /// <summary>A real mouse drag (XTest) from row 0 of a day onto a control, with Ctrl held down through it
        /// when ctrl is set; returns the form's cursor halfway.</summary>
        static Cursor MouseDrag(Form1 f, string from, Control to, bool ctrl = false)
        {
            DataGridView s = Ui.Cell(f, from);
            Rectangle r = s.GetRowDisplayRectangle(0, false);
            // Point a is 10 pixels into row 0 of the source, vertically centred, and b is 5,5
            // inside the target; both are screen coordinates because XTest works on the screen.
            Point a = s.PointToScreen(new Point(r.X + 10, r.Y + r.Height / 2)), b = to.PointToScreen(new Point(5, 5));
            // Written by the worker thread at step 5 and read only after that thread has ended.
            Cursor mid = null;
            // The fake input runs on its own thread so the UI thread stays free to pump messages
            // while the drag is in progress.
            Thread th = new Thread(() =>
            {
                // A zero name makes XOpenDisplay use the DISPLAY environment variable.
                IntPtr d = XOpenDisplay(IntPtr.Zero);
                uint ctrl_l = XKeysymToKeycode(d, (IntPtr)0xffe3);
                // Each event is flushed and followed by a pause, so the form handles the move onto
                // the row, the press, and each step as separate inputs.
                XTestFakeMotionEvent(d, -1, a.X, a.Y, 0); XFlush(d); Thread.Sleep(300);
                // Ctrl goes down before the button and comes up after the release, so it is held
                // for the whole drag, including the drop.
                if (ctrl) { XTestFakeKeyEvent(d, ctrl_l, true, 0); XFlush(d); Thread.Sleep(100); }
                XTestFakeButtonEvent(d, 1, true, 0); XFlush(d); Thread.Sleep(300);
                // Ten equal steps along the straight line from a to b. For example, from (100,200)
                // to (300,200), step 5 is at 100+200*5/10 = (200,200).
                for (int i = 1; i <= 10; i++)
                {
                    XTestFakeMotionEvent(d, -1, a.X + (b.X - a.X) * i / 10, a.Y + (b.Y - a.Y) * i / 10, 0); XFlush(d); Thread.Sleep(100);
                    // Sampled halfway, while the button is still down, so it captures the drag
                    // cursor rather than the idle cursor.
                    if (i == 5) mid = f.Cursor;
                }
                // The pause at b before the release makes sure the last move has reached the
                // target before the drop.
                Thread.Sleep(300);
                XTestFakeButtonEvent(d, 1, false, 0); XFlush(d); Thread.Sleep(300);
                if (ctrl) { XTestFakeKeyEvent(d, ctrl_l, false, 0); XFlush(d); }
                XCloseDisplay(d);
            });
            // The UI thread loops on pumping until the worker exits, because the form must handle
            // the fake input on its own thread.
            th.Start();
            while (th.IsAlive) Ui.Pump(50);
            Ui.Pump(300);
            Ui.Wait(f);
            return mid;
        }

        static void Seed(Planner p)
        {
            p["data/hakgo/43g"] = Week43;
        }

        [Fact]
        public void Drag_within_a_week_moves_the_entry_in_its_week_file()
        {
            using (Planner p = new Planner())
            {
                Seed(p);
                Ui.Run(() =>
                {
                    var f = Ui.Open("1");
                    Ui.Month(f, "12월");
                    // cudown is the form's own cursor object. The mid-drag sample must be that
                    // same instance, and the cursor must be back to Cursors.Default after the
                    // drop.
                    Cursor cudown = Ui.Get<Cursor>(f, "cudown");
                    Assert.Same(cudown, MouseDrag(f, "12.21", Ui.Cell(f, "12.23")));
                    Assert.Same(Cursors.Default, f.Cursor);
                    // 12.23 is field 3 of the same week, so the entry moves from field 1 to field
                    // 3 and week 43 is the only file rewritten.
                    Assert.Equal("ヲヲヲ" + Doc + "ヲヲヲ", p["data/hakgo/43g"]);
                    Assert.Empty(Ui.Day(f, "12.21"));
                    Assert.Equal(new[] { "◆학업성적 보고(전직원)" }, Ui.Day(f, "12.23"));
                    Ui.Close(f);
                });
            }
        }

        [Fact]
        public void Drag_to_another_week_rewrites_both_week_files()
        {
            using (Planner p = new Planner())
            {
                Seed(p);
                Ui.Run(() =>
                {
                    var f = Ui.Open("1");
                    Ui.Month(f, "12월");
                    // 12.28 is seven days after 12.21, so it is field 1 of week 44.
                    Drag(f, "12.21", "12.28");
                    // Week 43 keeps its seven empty fields instead of being removed, and week 44
                    // is created with the entry in the matching field.
                    Assert.Equal("ヲヲヲヲヲヲ", p["data/hakgo/43g"]);
                    Assert.Equal("ヲ" + Doc + "ヲヲヲヲヲ", p["data/hakgo/44g"]);
                    Assert.Empty(Ui.Day(f, "12.21"));
                    Assert.Equal(new[] { "◆학업성적 보고(전직원)" }, Ui.Day(f, "12.28"));
                    Ui.Close(f);
                });
            }
        }

        [Fact]
        public void Ctrl_drag_copies_in_the_same_week_and_into_another_week()
        {
            using (Planner p = new Planner())
            {
                Seed(p);
                Ui.Run(() =>
                {
                    var f = Ui.Open("1");
                    Ui.Month(f, "12월");
                    // With Ctrl held, the source row stays and a copy goes into field 2 (12.22) of
                    // the same week file.
                    MouseDrag(f, "12.21", Ui.Cell(f, "12.22"), true);
                    Assert.Equal("ヲ" + Doc + "ヲ" + Doc + "ヲヲヲヲ", p["data/hakgo/43g"]);
                    // A copy into another week writes only week 44, so week 43 still holds both
                    // entries from the first copy.
                    MouseDrag(f, "12.21", Ui.Cell(f, "12.28"), true);
                    Assert.Equal("ヲ" + Doc + "ヲ" + Doc + "ヲヲヲヲ", p["data/hakgo/43g"]);
                    Assert.Equal("ヲ" + Doc + "ヲヲヲヲヲ", p["data/hakgo/44g"]);
                    Assert.Equal(new[] { "◆학업성적 보고(전직원)" }, Ui.Day(f, "12.21"));
                    Assert.Equal(new[] { "◆학업성적 보고(전직원)" }, Ui.Day(f, "12.28"));
                    Ui.Close(f);
                });
            }
        }

        [Fact]
        public void A_personal_entry_moves_between_personal_slots_and_is_saved_on_close()
        {
            using (Planner p = new Planner())
            {
                string mine = "•치과 예약コ홍길동コ261201090000홍길동_45コ0";
                // The personal file is 367 'ヲ'-joined slots followed by two empty 'ム' sections.
                // Slot 296 is 12.21, so 12.24 is slot 299.
                string[] slots = new string[367];
                for (int i = 0; i < slots.Length; i++) slots[i] = "";
                slots[296] = mine; // 12.21
                p["data/year/4/s_5"] = string.Join("ヲ", slots) + "ムム";
                Ui.Run(() =>
                {
                    // Kind "3" opens the personal view, which reads this file instead of the week
                    // files.
                    var f = Ui.Open("3");
                    Ui.Month(f, "12월");
                    Assert.Contains("•치과 예약", Ui.Day(f, "12.21"));
                    Drag(f, "12.21", "12.24");
                    Assert.DoesNotContain("•치과 예약", Ui.Day(f, "12.21"));
                    Assert.Contains("•치과 예약", Ui.Day(f, "12.24"));
                    // A personal move must not create or touch week file 43.
                    Assert.Null(p["data/hakgo/43g"]);
                    Ui.Close(f);
                });
                // Read after the form has closed; only the first 'ム' section is split back into
                // day slots.
                string[] saved = p["data/year/4/s_5"].Split('ム')[0].Split('ヲ');
                Assert.Equal("", saved[296]);
                Assert.Equal(mine, saved[299]);
            }
        }

        [Fact]
        public void Send_to_another_month_moves_the_entry_to_the_picked_date()
        {
            using (Planner p = new Planner())
            {
                Seed(p);
                Ui.Run(() =>
                {
                    var f = Ui.Open("1");
                    Ui.Month(f, "12월");
                    DataGridView g = Ui.Cell(f, "12.21");
                    // Row 0 is entered before the right click, and after the click the send item
                    // must be visible.
                    Ui.Raise(g, "OnCellMouseEnter", new DataGridViewCellEventArgs(0, 0));
                    Ui.RightClick(g);
                    ToolStripMenuItem send = Ui.Get<ToolStripMenuItem>(f, "다른달로보내기ToolStripMenuItem");
                    Assert.True(send.Visible);
                    // Every 200 ms the timer looks for a visible open form that holds a
                    // dateTimePicker1. Once it finds one, it stops, sets the picker, and clicks
                    // button_ok.
                    var tm = new System.Windows.Forms.Timer { Interval = 200 };
                    tm.Tick += (s, e) =>
                    {
                        Form d = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Visible && x.Controls.Find("dateTimePicker1", false).Length > 0);
                        if (d == null) return;
                        tm.Stop();
                        ((DateTimePicker)d.Controls.Find("dateTimePicker1", false)[0]).Value = new DateTime(2026, 11, 18);
                        ((Button)d.Controls.Find("button_ok", false)[0]).PerformClick();
                    };
                    tm.Start();
                    send.PerformClick();
                    Ui.Wait(f);
                    Assert.Equal("ヲヲヲヲヲヲ", p["data/hakgo/43g"]);
                    // 11.18 is 35 days, or five weeks, before 12.23, so the entry lands in field 3
                    // of week 38 (43 - 5) and week 43 is left empty.
                    Assert.Equal("ヲヲヲ" + Doc + "ヲヲヲ", p["data/hakgo/38g"]);
                    Ui.Month(f, "11월");
                    Assert.Equal(new[] { "◆학업성적 보고(전직원)" }, Ui.Day(f, "11.18"));
                    Ui.Close(f);
                });
            }
        }

        [Fact]
        public void Drops_on_the_same_day_or_off_the_cells_and_drags_of_school_calendar_rows_or_others_documents_change_nothing()
        {
            using (Planner p = new Planner())
            {
                Seed(p);
                Ui.Run(() =>
                {
                    var f = Ui.Open("1");
                    Ui.Month(f, "12월");
                    // A drop onto its own day must not move anything.
                    Drag(f, "12.21", "12.21");
                    // Week 43's field for 12.25 is empty, so the row dragged from there does not
                    // come from the week file.
                    Drag(f, "12.25", "12.24");
                    // Dropping on the day label instead of a grid leaves the cursor at the default
                    // and changes nothing.
                    MouseDrag(f, "12.21", Ui.DayLabel(f, "12.24"));
                    Assert.Same(Cursors.Default, f.Cursor);
                    Assert.Equal(Week43, p["data/hakgo/43g"]);
                    Assert.Equal(new[] { "◆학업성적 보고(전직원)" }, Ui.Day(f, "12.21"));
                    Assert.Empty(Ui.Day(f, "12.24"));
                    Ui.Close(f);
                    // Reopened as kind 3, Doc is someone else's document according to the test
                    // name, and dragging it leaves week 43 exactly as seeded.
                    f = Ui.Open("3");
                    Ui.Month(f, "12월");
                    Drag(f, "12.21", "12.24");
                    Assert.Equal(Week43, p["data/hakgo/43g"]);
                    Ui.Close(f);
                });
            }
        }
    }
}
