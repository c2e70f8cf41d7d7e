using System.Windows.Forms;
using Xunit;

namespace 寻北仪上位机.Tests
{
    public class Form1Tests
    {
        [Fact]
        public void 定位方式_自主定位_locks_coordinates_and_发送坐标_unlocks_them()
        {
            using (var rig = new Rig())
            {
                var mode = rig.Control<ComboBox>("cbx_GPS_mode");
                var jd = rig.Control<TextBox>("txt_JD");
                var wd = rig.Control<TextBox>("txt_WD");

                rig.Ui(() => mode.SelectedItem = "自主定位");
                Assert.True(rig.Ui(() => jd.ReadOnly && wd.ReadOnly));

                rig.Ui(() => mode.SelectedItem = "发送坐标");
                Assert.False(rig.Ui(() => jd.ReadOnly || wd.ReadOnly));
            }
        }
    }
}
