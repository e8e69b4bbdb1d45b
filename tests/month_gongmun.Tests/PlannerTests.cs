using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace month_gongmun.Tests
{
    public class PlannerTests
    {
        [Fact]
        public void December_draws_its_days_and_the_week_file_entries_of_the_kind()
        {
            using (Planner p = new Planner())
            {
                p["data/hakgo/43g"] = "ヲ◆학업성적 보고コ전직원コ261201090000김철수_31コ0ヲ▶홍길동コ연가ココヲヲヲヲ";
                Ui.Run(() =>
                {
                    var f = Ui.Open("1");
                    Ui.Month(f, "12월");
                    Assert.Equal(" 1", Ui.Get<Label[]>(f, "labelarr_mmdd")[2].Text);
                    Assert.Equal(Color.Orange, Ui.DayLabel(f, "12.25").BackColor);
                    Assert.Contains("♥성탄절", Ui.Day(f, "12.25"));
                    Assert.Equal(new[] { "◆학업성적 보고(전직원)" }, Ui.Day(f, "12.21"));
                    Assert.Empty(Ui.Day(f, "12.22"));
                    Ui.Close(f);
                });
            }
        }
    }
}
