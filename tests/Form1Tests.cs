/*
 * Drives the window through Rig, which runs the program against a device process on a
 * pseudo-terminal pair, and checks both the controls and the frames the device logs as got. Each
 * test builds its own Rig, where device options such as --delay or --serial shape the replies, and
 * disposes it at the end. Clicks are posted without waiting, so each check polls through
 * Rig.WaitFor, WaitLog or Got until the expected text or command appears. Counting 读取成功 in the log
 * tracks handled replies, starting at one after Open reads the serial number.
 */
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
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

                // SelectedItem is set on the window's thread, and Ui waits for that call, so
                // whatever the selection change does synchronously has happened before ReadOnly is
                // checked.
                rig.Ui(() => mode.SelectedItem = "自主定位");
                Assert.True(rig.Ui(() => jd.ReadOnly && wd.ReadOnly));

                rig.Ui(() => mode.SelectedItem = "发送坐标");
                Assert.False(rig.Ui(() => jd.ReadOnly || wd.ReadOnly));
            }
        }

        [Fact]
        public void 串口_lists_opens_and_closes_the_device_port_and_wants_one_chosen()
        {
            // This --delay comes after Rig's own --delay 50 and overrides it, so the device waits
            // five seconds between run reports and the run is still going when the port closes.
            using (var rig = new Rig("--delay", "5000"))
            {
                // With no port selected, 打开串口 has to answer with a message box instead of opening
                // anything.
                rig.Ui(() => rig.Control<ComboBox>("cbxCOMPort").SelectedIndex = -1);
                rig.Click("btnOpenCom");
                Assert.Equal("串口未设置", rig.CloseMessageBox());

                rig.Open();
                Assert.Equal(Rig.Port, rig.Text("cbxCOMPort"));
                Assert.Equal("关闭串口", rig.Text("btnOpenCom"));

                // Closed during a run, the port leaves 退出GNSS定位 disabled too.
                Coordinates(rig, "116.39741", "39.90923");
                rig.Click("btnStart");
                // Waiting until the device has logged 0x04 makes the close land in the middle of
                // the run.
                rig.Got(0x04);
                rig.Click("btnOpenCom");
                rig.WaitLog("串口关闭");
                Assert.Equal("打开串口", rig.Text("btnOpenCom"));
                Assert.False(rig.Ui(() => rig.Form.Controls["btn_GNSS_quit"].Enabled));
            }
        }

        [Fact]
        public void 读取序列号_shows_the_serial_number_and_enables_the_commands()
        {
            using (var rig = new Rig("--serial", "20,26,12,13,1"))
            {
                rig.Open();

                // The device sends the bytes 20, 26, 12, 13, 1, and the box shows each as a
                // decimal number, joined: "20"+"26"+"12"+"13"+"1".
                Assert.Equal("202612131", rig.Text("txt_rd_ID"));
                Assert.True(rig.Ui(() => new[] { "btnStart", "btnCancel", "btn_Wifi_Open", "btn_Wifi_Close", "btn_GNSS_Open", "btn_GNSS_Close" }
                    .All(name => rig.Form.Controls[name].Enabled)));
            }
        }

        [Fact]
        public void 读取偏置_and_读取俯仰偏置_read_the_offsets()
        {
            using (var rig = new Rig())
            {
                rig.Open();
                rig.Click("btnReadPZ");
                rig.Got(0x03);
                // The count reaches two: one from Open's serial read, one from the offset reply
                // 0x11.
                Rig.WaitFor(() => Handled(rig) == 2);
                // The other buttons come back after the handler's one-second pause.
                rig.WaitEnabled("btnReadID");
                rig.Click("btnReadFYpz");
                rig.Got(0x0d);
                Rig.WaitFor(() => Handled(rig) == 3);
                rig.WaitEnabled("btnReadID");
            }
        }

        [Fact]
        public void 开始寻北_with_发送坐标_sends_the_digits_and_shows_the_result()
        {
            using (var rig = new Rig("--pitch", "-12.345", "--roll", "3.5", "--heading", "359.1234"))
            {
                rig.Open();
                Coordinates(rig, "116.39741", "39.90923");
                rig.Click("btnStart");

                byte[] command = rig.Got(0x04);
                Assert.Equal(1, command[13]);
                // Byte 13 = 1 marks coordinates sent by the window; 116.39741 gives the eight
                // digits 1,1,6,3,9,7,4,1 and 39.90923 the seven digits 3,9,9,0,9,2,3, filling
                // bytes 14-28.
                Assert.Equal(new byte[] { 1, 1, 6, 3, 9, 7, 4, 1, 3, 9, 9, 0, 9, 2, 3 }, command.Skip(14).Take(15));
                rig.WaitLog("本次寻北执行完成");
                // The device encodes -12.345 as sign 1 and digits 1,2,3,4,5, and 3.5 as
                // 0,0,3,5,0,0; the window shows them without trailing zeros.
                Assert.Equal(new[] { "116.39741", "39.90923", "-12.345", "3.5", "359.1234" },
                    new[] { "txt_JD", "txt_WD", "txt_FY", "txt_GZ", "txt_XB" }.Select(rig.Text));
                // After the result the window sends 0x06, which the device logs without replying.
                rig.Got(0x06);
            }
        }

        [Fact]
        public void 开始寻北_with_a_wrong_coordinate_says_so_sends_nothing_and_stays_usable()
        {
            using (var rig = new Rig())
            {
                rig.Open();
                // A five-digit integer part breaks the xxx.xxxxx shape for longitude; the next
                // call breaks xx.xxxxx for latitude with 3.990923.
                Coordinates(rig, "74139.90923", "39.90923");
                rig.Click("btnStart");
                Assert.Equal("经度请输入xxx.xxxxx形式数字，高低位请补0", rig.CloseMessageBox());
                Coordinates(rig, "116.39741", "3.990923");
                rig.Click("btnStart");
                Assert.Equal("纬度请输入xx.xxxxx形式数字，高低位请补0", rig.CloseMessageBox());
                Assert.True(rig.Ui(() => rig.Form.Controls["btnStart"].Enabled));

                // The next command reaches the device with no 0x04 before it.
                rig.Click("btnReadID");
                // Two 0x01 frames means Open's read and this one; commands go out in order, so a
                // 0x04 from either rejected start would already be logged.
                Rig.WaitFor(() => rig.Got().Count(f => f[2] == 0x01) == 2);
                Assert.DoesNotContain(rig.Got(), f => f[2] == 0x04);
            }
        }

        [Fact]
        public void 开始寻北_with_自主定位_shows_the_device_position_or_its_GNSS_timeout()
        {
            using (var rig = new Rig("--longitude", "87.65432", "--latitude", "45.67891"))
            {
                rig.Open();
                rig.Ui(() => rig.Control<ComboBox>("cbx_GPS_mode").SelectedItem = "自主定位");
                rig.Click("btnStart");

                // Byte 13 = 0 asks the device for its own position.
                Assert.Equal(0, rig.Got(0x04)[13]);
                rig.WaitLog("本次寻北执行完成");
                // The device sends longitude as three integer digits, so 87.65432 arrives as
                // 0,8,7,6,5,4,3,2 and keeps its leading zero.
                Assert.Equal("087.65432", rig.Text("txt_JD"));
                Assert.Equal("45.67891", rig.Text("txt_WD"));

                // Command 0x0a turns the device's GNSS off, so the next own-position start gets
                // 0x1D instead of a run.
                rig.Click("btn_GNSS_Close");
                rig.WaitLog("机载GNSS已关闭");
                rig.Click("btnStart");
                rig.WaitLog("GNSS定位超时3分钟,请选择继续等待/点击退出(恢复初始化)");
                rig.Click("btn_GNSS_quit");
                rig.WaitLog("已退出GNSS定位等待，请重新寻北");
            }
        }

        [Fact]
        public void 取消复位_during_a_run_stops_it()
        {
            // A one-second gap between reports leaves time to cancel; the device's 0x05 reply 0x13
            // also stops the run thread from sending more.
            using (var rig = new Rig("--delay", "1000"))
            {
                rig.Open();
                Coordinates(rig, "116.39741", "39.90923");
                rig.Click("btnStart");
                rig.WaitLog("寻北ing");
                rig.Click("btnCancel");

                rig.Got(0x05);
                rig.WaitLog("已完成 取消/复位");
            }
        }

        [Fact]
        public void Wifi_and_GNSS_buttons_switch_the_device()
        {
            using (var rig = new Rig())
            {
                rig.Open();
                foreach (string button in new[] { "btn_Wifi_Open", "btn_Wifi_Close", "btn_GNSS_Open", "btn_GNSS_Close" })
                    rig.Click(button);

                foreach (byte command in new byte[] { 0x07, 0x08, 0x09, 0x0a })
                    rig.Got(command);
                foreach (string notice in new[] { "机载wifi已打开", "机载wifi已关闭", "机载GNSS已打开", "机载GNSS已关闭" })
                    rig.WaitLog(notice);
            }
        }

        [Fact]
        public void Receive_handles_a_split_reply_and_skips_noise_and_unknown_codes()
        {
            using (var rig = new Rig())
            {
                rig.Open();

                // The stray 0x00 and the header 55 AA 13 cut short come before a full frame, so
                // the window has to skip them and still read 9,8,7,6,5 as "98765".
                rig.Send(new byte[] { 0x00, 0x55, 0xaa, 0x13 }.Concat(Frame(0x10, 9, 8, 7, 6, 5)).ToArray());
                Rig.WaitFor(() => rig.Text("txt_rd_ID") == "98765");
                Assert.Equal(2, Handled(rig));

                byte[] frame = Frame(0x10, 4, 4, 4, 4, 4);
                rig.Send(frame.Take(20).ToArray());
                // The pause makes the two halves arrive in separate reads, so the window must keep
                // the first 20 bytes until the rest comes.
                Thread.Sleep(300);
                rig.Send(frame.Skip(20).ToArray());
                Rig.WaitFor(() => rig.Text("txt_rd_ID") == "44444");
                Assert.Equal(3, Handled(rig));

                // A frame with unknown code 0x30 comes first; the 0x10 frame behind it must still
                // be handled, and closing the port afterwards shows the window still responds.
                rig.Send(Frame(0x30).Concat(Frame(0x10, 1, 1, 1, 1, 1)).ToArray());
                Rig.WaitFor(() => rig.Text("txt_rd_ID") == "11111");
                rig.Click("btnOpenCom");
                rig.WaitLog("串口关闭");
            }
        }

        private static void Coordinates(Rig rig, string longitude, string latitude)
        {
            rig.Ui(() => { rig.Form.Controls["txt_JD"].Text = longitude; rig.Form.Controls["txt_WD"].Text = latitude; });
        }

        /// <summary>
        /// Each handled reply logs 读取成功 once, so the match count says how many replies the window
        /// has processed.
        /// </summary>
        private static int Handled(Rig rig) => Regex.Matches(rig.Log, "读取成功").Count;

        /// <summary>
        /// Builds a reply laid out as the device sends it: 49 bytes, payload from byte 3, 99 BB at
        /// 47-48, everything else zero.
        /// </summary>
        private static byte[] Frame(byte code, params byte[] payload)
        {
            byte[] frame = new byte[49];
            frame[0] = 0x55; frame[1] = 0xaa; frame[2] = code;
            payload.CopyTo(frame, 3);
            frame[47] = 0x99; frame[48] = 0xbb;
            return frame;
        }
    }
}
