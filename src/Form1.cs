/*
 * Drives a north-finding instrument over a serial port from a single WinForms window. Command
 * buttons build a 31-byte frame (0x55 0xAA, a command code at index 2, payload at 3 to 28, then
 * 0x99 0xBB) and write it to the port. sp_DataReceived runs on the port's event thread, collects
 * incoming bytes, cuts them into 49-byte reply frames and updates the window through Invoke. The
 * button states form the workflow: opening the port enables only serial-number reading, the 0x10
 * serial-number reply unlocks the other commands, starting a run disables them, and mainly a 0x18
 * result or the GNSS-quit button turns them back on. The isOpen, spClosing and Listening flags
 * coordinate closing the port with a receive pass that may be in progress.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO.Ports;
using System.Text;
using System.Windows.Forms;

namespace 寻北仪上位机
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Created afresh by SetProperty on each open attempt; it stays null until the first
        /// attempt, and the command senders touch it only after checking isOpen.
        /// </summary>
        private SerialPort sp = null;
        /// <summary>
        /// Records whether the last open succeeded; the toggle button and every command sender
        /// branch on this flag rather than on sp.IsOpen.
        /// </summary>
        private bool isOpen = false;
        /// <summary>
        /// When false, the next open builds a new SerialPort from the selected name; it is cleared
        /// after a failed open and after a close, so a changed port choice takes effect.
        /// </summary>
        private bool isSetProperty = false;
        /// <summary>
        /// Set by the UI thread just before Close; while it is set the receive handler returns
        /// without reading.
        /// </summary>
        private bool spClosing = false;
        /// <summary>
        /// True while sp_DataReceived is inside its locked section; the close path waits for it to
        /// become false before calling Close.
        /// </summary>
        private bool Listening = false;
        /// <summary>
        /// Keeps raw bytes across DataReceived events until at least one 49-byte frame is present,
        /// and also serves as the lock object for the receive handler.
        /// </summary>
        private List<byte> receive_buffer = new List<byte>(4096);
        /// <summary>
        /// Holds a copy of the most recently recognised 49-byte frame; only the 0x10 and 0x18
        /// branches read fields from it.
        /// </summary>
        private byte[] binary_data = new byte[49];
        /// <summary>
        /// Running total of bytes read from the port, increased on each receive pass.
        /// </summary>
        private long received_count = 0;
        public Form1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Fixes the window size, fills the port list and sets the startup state, in which most
        /// command buttons stay disabled until the port is open and the serial number has been
        /// read.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            this.MaximizeBox = false;//设置禁止最大化
            // Setting both limits to the current size stops the user from resizing the window.
            this.MaximumSize = this.Size;
            this.MinimumSize = this.Size;
            string[] ports = SerialPort.GetPortNames();
            cbxCOMPort.Items.AddRange(ports);
            // Picks the first port when any exist; with none the index is -1, the text stays empty
            // and CheckPortSetting refuses to open.
            cbxCOMPort.SelectedIndex = cbxCOMPort.Items.Count > 0 ? 0 : -1;

            btnReadID.Enabled = false;

            cbx_GPS_mode.Items.Add("自主定位");
            cbx_GPS_mode.Items.Add("发送坐标");
            // Coordinate mode is the default, so the longitude and latitude boxes start editable;
            // the handler is already attached, so this selection also raises SelectedIndexChanged,
            // which sets the same ReadOnly values.
            cbx_GPS_mode.SelectedItem = "发送坐标";
            txt_JD.ReadOnly = false;
            txt_WD.ReadOnly = false;

            btnCancel.Enabled = false;
            btnStart.Enabled = false;
            btn_GNSS_quit.Enabled = false;
            btn_Wifi_Open.Enabled = false;
            btn_Wifi_Close.Enabled = false;
            btn_GNSS_Open.Enabled = false;
            btn_GNSS_Close.Enabled = false;
        }

        /// <summary>
        /// 处理cbxCOMPort的DropDown事件
        /// 每当ComboBox下拉时查询可用端口并添加到其中
        /// </summary>
        private void cbxCOMPort_DropDown(object sender, EventArgs e)
        {
            // Remembers the current choice before the list is rebuilt, because clearing the items
            // drops the selection.
            string currentSerial = cbxCOMPort.Text.Trim();
            string[] portsNow = SerialPort.GetPortNames();
            cbxCOMPort.Items.Clear();
            cbxCOMPort.Items.AddRange(portsNow);
            // If the remembered port is still listed, setting Text reselects it in the drop-down
            // list and the method returns; otherwise the loop finishes with the selection as the
            // clear left it.
            foreach (string serial in portsNow)
            {
                if (currentSerial == serial.Trim())
                {
                    cbxCOMPort.Text = currentSerial;
                    return;
                }
                else
                {
                    // Assigns the current index back to itself, which leaves the selection as it
                    // is.
                    cbxCOMPort.SelectedIndex = cbxCOMPort.SelectedIndex;
                }
            }
        }

        /// <summary>
        /// 判断串口设置
        /// </summary>
        private bool CheckPortSetting()
        {
            // Only checks that some port name is selected; whether the port exists or is free
            // shows up only when Open is called.
            if (cbxCOMPort.Text.Trim() == "") { return false; }

            return true;
        }

        /// <summary>
        /// 设置串口属性
        /// </summary>
        private void SetProperty()
        {
            // A new SerialPort is built on every call; the caller guards this with isSetProperty
            // so it runs once per open attempt.
            sp = new SerialPort();
            sp.PortName = cbxCOMPort.Text.Trim();
            // The link is 115200 baud, 8 data bits, no parity and one stop bit, and the device
            // must use the same settings.
            sp.BaudRate = 115200;//设置为115200bps
            sp.StopBits = StopBits.One;//设置为1
            sp.DataBits = 8;//设置为8位
            sp.Parity = Parity.None;//设置为无奇偶较验
            // The handler reads only BytesToRead bytes, so a blocking read is not expected.
            sp.ReadTimeout = SerialPort.InfiniteTimeout;
            sp.RtsEnable = true;//使能RTS
            // SerialPort raises DataReceived on a worker thread rather than the UI thread, which
            // is why sp_DataReceived changes controls only through Invoke.
            sp.DataReceived += new SerialDataReceivedEventHandler(sp_DataReceived);//注册接收处理事件	
        }

        /// <summary>
        /// 处理串口打开关闭按钮事件
        /// </summary>
        private void btnOpenCom_Click(object sender, EventArgs e)
        {
            // Acts as a toggle: the same button opens the port when isOpen is false and closes it
            // otherwise, and its caption is switched to match.
            if (!isOpen)
            {
                if (!CheckPortSetting())
                {
                    MessageBox.Show("串口未设置");
                    return;
                }
                if (!isSetProperty)
                {
                    SetProperty();
                    isSetProperty = true;
                }
                try
                {
                    // Open throws if the name is invalid or the port is in use; the catch resets
                    // isSetProperty so the next attempt builds a fresh SerialPort, possibly for a
                    // different port.
                    sp.Open();
                    isOpen = true;
                    btnOpenCom.Text = "关闭串口";
                    cbxCOMPort.Enabled = false;
                    // After opening, only serial-number reading is enabled; the other command
                    // buttons wait for the 0x10 reply handled in sp_DataReceived.
                    btnReadID.Enabled = true;
                    btnStart.Enabled = false;
                    btnCancel.Enabled = false;
                    ShowConMsg("串口打开");
                }
                catch (Exception)
                {
                    isSetProperty = false;
                    isOpen = false;
                    MessageBox.Show("串口无效或以被占用\r\n请拔插串口");
                }
            }
            else
            {
                try
                {
                    // If the port is no longer open, Close is skipped and only the flags and
                    // buttons are reset.
                    if (sp.IsOpen == true)
                    {
                        // spClosing makes any new receive pass return at once. The wait on
                        // Listening pumps messages with DoEvents instead of blocking, because a
                        // receive pass in progress may be waiting in Invoke, and that call
                        // completes only when the UI thread runs its delegate.
                        spClosing = true;
                        while (Listening) Application.DoEvents();
                        sp.Close();
                        spClosing = false;
                    }
                    isOpen = false;
                    btnOpenCom.Text = "打开串口";
                    cbxCOMPort.Enabled = true;
                    // Forces a new SerialPort on the next open, so the port picked in the
                    // re-enabled combo box is the one used.
                    isSetProperty = false;

                    btnReadID.Enabled = false;
                    btnCancel.Enabled = false;
                    btnStart.Enabled = false;
                    btn_GNSS_quit.Enabled = false;
                    btn_Wifi_Open.Enabled = false;
                    btn_Wifi_Close.Enabled = false;
                    btn_GNSS_Open.Enabled = false;
                    btn_GNSS_Close.Enabled = false;
                    ShowConMsg("串口关闭");
                }
                catch (Exception)
                {
                    MessageBox.Show("关闭串口时发生错误");
                }
            }

        }

        /// <summary>
        /// 延时函数
        /// </summary>
        /// <param name="milliSecond">毫秒</param>
        public static void Delay(int milliSecond)
        {
            // Busy-waits on Environment.TickCount in milliseconds and pumps the message queue on
            // each turn, so the window keeps painting and other handlers, including button clicks
            // and Invoke calls from the receive thread, can run during the wait. Delay(1000)
            // returns after about one second of spinning on the calling thread.
            int start = Environment.TickCount;
            while (Math.Abs(Environment.TickCount - start) < milliSecond)
            {
                //毫秒，可以用Environment.TickCount控制
                Application.DoEvents();
            }
        }

        /// <summary>
        /// 打印消息到StateBox,采用跨线程调用的方式
        /// </summary>
        private void ShowConMsg(string message)
        {

            // Invoke runs the append on the UI thread and blocks the caller until it finishes;
            // when called from the UI thread itself it runs directly. Button handlers and the
            // receive handler both log through here.
            Invoke((Action)delegate
            {//跨线程调用
                // Each line is prefixed with the local time in the current culture's default
                // DateTime format.
                txtState.AppendText(DateTime.Now + "  " + message + "\r\n");
            });
        }

        /// <summary>
        /// 读取序列号
        /// </summary>
        private void btnReadID_Click(object sender, EventArgs e)
        {
            // Every outgoing command uses this 31-byte layout: 0x55 0xAA header, command code at
            // index 2, bytes 3 to 28 as payload and 0x99 0xBB at 29 and 30. Here the code is 0x01
            // and the payload is all zero.
            byte[] writestr = new byte[31];

            writestr[0] = 0x55; writestr[1] = 0xaa; writestr[2] = 0x01;
            for (int k = 3; k <= 28; k++) writestr[k] = 0x00;
            writestr[29] = 0x99; writestr[30] = 0xbb;

            if (isOpen)
            {
                try
                {
                    // The reply is handled asynchronously: a 0x10 frame in sp_DataReceived fills
                    // the serial-number box and enables the remaining command buttons.
                    sp.Write(writestr, 0, 31);
                    ShowConMsg("读取序列号");
                }
                catch
                {
                    MessageBox.Show("读取配置发生错误");
                }
            }
            else
            {
                MessageBox.Show("串口未打开");
            }
        }

        /// <summary>
        /// 读取偏置角度
        /// </summary>
        private void btnReadPZ_Click(object sender, EventArgs e)
        {
            // Same layout with command code 0x03 and a zero payload; the receive handler's bias
            // branch (0x11) only logs its frame, so no bias value appears in the window.
            byte[] writestr = new byte[31];

            writestr[0] = 0x55; writestr[1] = 0xaa; writestr[2] = 0x03;
            for (int k = 3; k <= 28; k++) writestr[k] = 0x00;
            writestr[29] = 0x99; writestr[30] = 0xbb;

            if (isOpen)
            {
                try
                {
                    sp.Write(writestr, 0, 31);
                    ShowConMsg("读取偏置");

                    // The command buttons are disabled for one second while Delay pumps messages,
                    // then all re-enabled whether or not a reply has arrived.
                    btnReadID.Enabled = false;
                    btnCancel.Enabled = false;
                    btnStart.Enabled = false;
                    btn_Wifi_Open.Enabled = false;
                    btn_Wifi_Close.Enabled = false;
                    btn_GNSS_Open.Enabled = false;
                    btn_GNSS_Close.Enabled = false;
                    Delay(1000);
                    btnReadID.Enabled = true;
                    btnCancel.Enabled = true;
                    btnStart.Enabled = true;
                    btn_Wifi_Open.Enabled = true;
                    btn_Wifi_Close.Enabled = true;
                    btn_GNSS_Open.Enabled = true;
                    btn_GNSS_Close.Enabled = true;
                }
                catch
                {
                    MessageBox.Show("读取配置发生错误");
                }
            }
            else
            {
                MessageBox.Show("串口未打开");
            }
        }

        /// <summary>
        /// 选择GPS模式
        /// </summary>
        private void cbx_GPS_mode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Self-positioning locks the coordinate boxes because btnStart_Click then sends no
            // coordinates; coordinate mode unlocks them for typing.
            if (cbx_GPS_mode.Text.Trim() == "自主定位")
            {
                txt_JD.ReadOnly = true;
                txt_WD.ReadOnly = true;
            }
            else if (cbx_GPS_mode.Text.Trim() == "发送坐标")
            {
                txt_JD.ReadOnly = false;
                txt_WD.ReadOnly = false;
            }
        }

        /// <summary>
        /// 开始执行
        /// </summary>
        private void btnStart_Click(object sender, EventArgs e)
        {
            // A new byte array starts all zero, so any index not written below is sent as 0x00.
            byte[] writestr = new byte[31];
            // For the digits and dot expected here, Encoding.Default gives one byte per character
            // with its ASCII value, which the length and range checks below rely on.
            byte[] jinDu_byte = System.Text.Encoding.Default.GetBytes(txt_JD.Text);
            byte[] weiDu_byte = System.Text.Encoding.Default.GetBytes(txt_WD.Text);

            //判断方式
            if (cbx_GPS_mode.Text.Trim() == "自主定位")
            {
                // Self-positioning frame: command 0x04 with byte 13 set to 0x00 and no
                // coordinates.
                writestr[0] = 0x55; writestr[1] = 0xaa; writestr[2] = 0x04;
                for (int k = 3; k <= 12; k++) writestr[k] = 0x00;
                writestr[13] = 0x00;
                for (int k = 14; k <= 28; k++) writestr[k] = 0x00;
                writestr[29] = 0x99; writestr[30] = 0xbb;
            }
            else if (cbx_GPS_mode.Text.Trim() == "发送坐标")
            {
                //经度判断

                if (jinDu_byte.Length != 9)
                {
                    MessageBox.Show("经度请输入xxx.xxxxx形式数字，高低位请补0");
                    return;
                }
                else if (jinDu_byte.Length == 9)
                {
                    // Longitude must be exactly nine bytes: three digits ('0' to '9', 48 to 57), a
                    // dot (46) at index 3 and five digits, e.g. 116.39740. Shorter values must be
                    // zero-padded, so 8.5 has to be typed as 008.50000.
                    for (int i = 0; i < 3; i++)
                    {
                        if ((jinDu_byte[i] < 48 || 57 < jinDu_byte[i]))
                        {
                            MessageBox.Show("经度请输入xxx.xxxxx形式数字，高低位请补0");
                            return;
                        }
                    }
                    if (jinDu_byte[3] != 46)
                    {
                        MessageBox.Show("经度请输入xxx.xxxxx形式数字，高低位请补0");
                        return;
                    }
                    for (int i = 4; i <= 8; i++)
                    {
                        if ((jinDu_byte[i] < 48 || 57 < jinDu_byte[i]))
                        {
                            MessageBox.Show("经度请输入xxx.xxxxx形式数字，高低位请补0");
                            return;
                        }
                    }
                }

                //纬度判断
                if (weiDu_byte.Length != 8)
                {
                    MessageBox.Show("纬度请输入xx.xxxxx形式数字，高低位请补0");
                    return;
                }
                else if (weiDu_byte.Length == 8)
                {
                    // Latitude follows the same rule with two integer digits: eight bytes with the
                    // dot at index 2, e.g. 39.90420 or 05.00000.
                    for (int i = 0; i < 2; i++)
                    {
                        if ((weiDu_byte[i] < 48 || 57 < weiDu_byte[i]))
                        {
                            MessageBox.Show("纬度请输入xx.xxxxx形式数字，高低位请补0");
                            return;
                        }
                    }
                    if (weiDu_byte[2] != 46)
                    {
                        MessageBox.Show("纬度请输入xx.xxxxx形式数字，高低位请补0");
                        return;
                    }
                    for (int i = 3; i <= 7; i++)
                    {
                        if ((weiDu_byte[i] < 48 || 57 < weiDu_byte[i]))
                        {
                            MessageBox.Show("纬度请输入xx.xxxxx形式数字，高低位请补0");
                            return;
                        }
                    }
                }

                //发送判断
                writestr[0] = 0x55; writestr[1] = 0xaa; writestr[2] = 0x04;
                // Coordinate frame: command 0x04 with byte 13 set to 0x01, and bytes 14 to 28
                // carrying the digits as values 0 to 9 (each ASCII byte minus 0x30), with the dots
                // left out.
                for (int k = 3; k < 12; k++) writestr[k] = 0x00;
                writestr[13] = 0x01;

                // Longitude 116.39740 gives bytes 14 to 16 = 1,1,6 and, through the next loop's
                // mapping of index k to k+13, bytes 17 to 21 = 3,9,7,4,0.
                for (int k = 0; k < 3; k++)
                {
                    writestr[k + 14] = jinDu_byte[k];
                    writestr[k + 14] -= 0x30;
                }
                for (int k = 4; k <= 8; k++)
                {
                    writestr[k + 17 - 4] = jinDu_byte[k];
                    writestr[k + 17 - 4] -= 0x30;
                }

                // Latitude 39.90420 gives bytes 22 and 23 = 3,9 and bytes 24 to 28 = 9,0,4,2,0,
                // ending just before the trailer at 29.
                for (int k = 0; k < 2; k++)
                {
                    writestr[k + 22] = weiDu_byte[k];
                    writestr[k + 22] -= 0x30;
                }
                for (int k = 3; k <= 7; k++)
                {
                    writestr[k + 24 - 3] = weiDu_byte[k];
                    writestr[k + 24 - 3] -= 0x30;
                }

                writestr[29] = 0x99; writestr[30] = 0xbb;
            }

            //执行时候禁止操作
            btnReadID.Enabled=false ;
            // A failed coordinate check has already returned, leaving the buttons as they were.
            // From here on only GNSS-quit stays enabled; the 0x18 result, the 0x12 report (Cancel
            // only) or the quit button turn the others back on.
            btn_Wifi_Open.Enabled=false;
            btn_Wifi_Close.Enabled=false;
            btn_GNSS_Open.Enabled=false;
            btn_GNSS_Close.Enabled=false;
            btn_GNSS_quit.Enabled = true;
            btnStart.Enabled = false ;
            btnCancel.Enabled = false ;

            if (isOpen)
            {
                try
                {
                    sp.Write(writestr, 0, 31);
                    ShowConMsg("开始寻北");
                }
                catch
                {
                    MessageBox.Show("读取配置发生错误");
                }
            }
            else
            {
                MessageBox.Show("串口未打开");
            }
        }

        /// <summary>
        /// 取消/复位
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            byte[] writestr = new byte[31];

            // Command 0x05 with a zero payload. A failed write returns before the buttons change;
            // otherwise Start, Cancel and GNSS-quit are disabled until a 0x13 report re-enables
            // Read ID, Start and Cancel in sp_DataReceived.
            writestr[0] = 0x55; writestr[1] = 0xaa; writestr[2] = 0x05;
            for (int k = 3; k <= 28; k++) writestr[k] = 0x00;
            writestr[29] = 0x99; writestr[30] = 0xbb;

            if (isOpen)
            {
                try
                {
                    sp.Write(writestr, 0, 31);
                    ShowConMsg("取消/复位");
                }
                catch
                {
                    MessageBox.Show("读取配置发生错误");
                    return;
                }
            }
            else
            {
                MessageBox.Show("串口未打开");
            }

            btnStart.Enabled = false;
            btnCancel.Enabled = false;
            btn_GNSS_quit.Enabled = false;
        }
        /// <summary>
        /// 退出GNSS等待
        /// </summary>
        private void btn_GNSS_quit_Click(object sender, EventArgs e)
        {
            byte[] writestr = new byte[31];

            // Command 0x0b. This handler does not wait for a reply: unless the write throws, it
            // restores the idle button state itself, and a later 0x1e frame is only logged.
            writestr[0] = 0x55; writestr[1] = 0xaa; writestr[2] = 0x0b;
            for (int k = 3; k <= 28; k++) writestr[k] = 0x00;
            writestr[29] = 0x99; writestr[30] = 0xbb;

            if (isOpen)
            {
                try
                {
                    sp.Write(writestr, 0, 31);
                    ShowConMsg("退出GNSS等待");
                }
                catch
                {
                    MessageBox.Show("读取配置发生错误");
                    return;
                }
            }
            else
            {
                MessageBox.Show("串口未打开");
            }

            btnStart.Enabled = true;
            btnCancel.Enabled = true;
            btn_GNSS_quit.Enabled = false;
            btnReadID.Enabled = true;
            btn_Wifi_Open.Enabled = true;
            btn_Wifi_Close.Enabled = true;
            btn_GNSS_Open.Enabled = true;
            btn_GNSS_Close.Enabled = true;
        }

        /// <summary>
        /// 寻北结果应答
        /// </summary>
        private void Result_ack()
        {
            // This is an acknowledgement frame with code 0x06. The receive handler calls it once
            // it has shown a 0x18 result.
            byte[] writestr = new byte[31];

            writestr[0] = 0x55; writestr[1] = 0xaa; writestr[2] = 0x06;
            for (int k = 3; k <= 28; k++) writestr[k] = 0x00;
            writestr[29] = 0x99; writestr[30] = 0xbb;

            if (isOpen)
            {
                try
                {
                    // Runs on the receive thread while sp_DataReceived still holds the
                    // receive_buffer lock, so the acknowledgement is written before any later
                    // frame in the buffer is parsed.
                    sp.Write(writestr, 0, 31);
                    ShowConMsg("结果应答");
                }
                catch
                {
                    MessageBox.Show("读取配置发生错误");
                }
            }
            else
            {
                MessageBox.Show("串口未打开");
            }

        }

        /// <summary>
        /// 打开机载Wifi
        /// </summary>
        private void btn_Wifi_Open_Click(object sender, EventArgs e)
        {
            byte[] writestr = new byte[31];

            // Command 0x07; the receive handler logs a 0x19 frame as the Wi-Fi-opened report, and
            // no button state changes here.
            writestr[0] = 0x55; writestr[1] = 0xaa; writestr[2] = 0x07;
            for (int k = 3; k <= 28; k++) writestr[k] = 0x00;
            writestr[29] = 0x99; writestr[30] = 0xbb;

            if (isOpen)
            {
                try
                {
                    sp.Write(writestr, 0, 31);
                    ShowConMsg("打开机载wifi");
                }
                catch
                {
                    MessageBox.Show("读取配置发生错误");
                }
            }
            else
            {
                MessageBox.Show("串口未打开");
            }
        }

        /// <summary>
        /// 关闭机载wifi
        /// </summary>
        private void btn_Wifi_Close_Click(object sender, EventArgs e)
        {
            byte[] writestr = new byte[31];

            // Command 0x08; a 0x1a frame is logged by the receive handler as the Wi-Fi-closed
            // report.
            writestr[0] = 0x55; writestr[1] = 0xaa; writestr[2] = 0x08;
            for (int k = 3; k <= 28; k++) writestr[k] = 0x00;
            writestr[29] = 0x99; writestr[30] = 0xbb;

            if (isOpen)
            {
                try
                {
                    sp.Write(writestr, 0, 31);
                    ShowConMsg("关闭机载wifi");
                }
                catch
                {
                    MessageBox.Show("读取配置发生错误");
                }
            }
            else
            {
                MessageBox.Show("串口未打开");
            }
        }

        /// <summary>
        /// 打开机载GNSS
        /// </summary>
        private void btn_GNSS_Open_Click(object sender, EventArgs e)
        {
            byte[] writestr = new byte[31];

            // Command 0x09; a 0x1b frame is logged by the receive handler as the GNSS-opened
            // report.
            writestr[0] = 0x55; writestr[1] = 0xaa; writestr[2] = 0x09;
            for (int k = 3; k <= 28; k++) writestr[k] = 0x00;
            writestr[29] = 0x99; writestr[30] = 0xbb;

            if (isOpen)
            {
                try
                {
                    sp.Write(writestr, 0, 31);
                    ShowConMsg("打开机载GNSS");
                }
                catch
                {
                    MessageBox.Show("读取配置发生错误");
                }
            }
            else
            {
                MessageBox.Show("串口未打开");
            }
        }

        /// <summary>
        /// 关闭机载GNSS
        /// </summary>
        private void btn_GNSS_Close_Click(object sender, EventArgs e)
        {
            byte[] writestr = new byte[31];

            // Command 0x0a; a 0x1c frame is logged by the receive handler as the GNSS-closed
            // report.
            writestr[0] = 0x55; writestr[1] = 0xaa; writestr[2] = 0x0a;
            for (int k = 3; k <= 28; k++) writestr[k] = 0x00;
            writestr[29] = 0x99; writestr[30] = 0xbb;

            if (isOpen)
            {
                try
                {
                    sp.Write(writestr, 0, 31);
                    ShowConMsg("关闭机载GNSS");
                }
                catch
                {
                    MessageBox.Show("读取配置发生错误");
                }
            }
            else
            {
                MessageBox.Show("串口未打开");
            }
        }


        /// <summary>
        /// 串口接收处理函数
        /// </summary>
        private void sp_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {

            // Scratch values for one pass; ID_s and the result strings start empty on every call.
            int ii = 0;
            byte[] readID = new byte[5];
            string ID_s = "";
            string JD_s = "", WD_s = "", FY_s = "", GZ_s = "", XB_s = "";

            // Field buffers for a 0x18 result: 8 longitude digits, 7 latitude digits, pitch and
            // roll as a sign byte plus five digits, and the north angle as seven digits.
            byte[] GNSS_JD = new byte[8];
            byte[] GNSS_WD = new byte[7];
            byte[] pos_FY = new byte[6];
            byte[] pos_GZ = new byte[6];
            byte[] pos_XB = new byte[7];

            // One pass at a time: DataReceived can be raised again while a pass waits on the UI.
            System.Threading.Monitor.Enter(receive_buffer);
            try
            {
                // Listening tells the UI thread that a read is in progress. btnOpenCom_Click
                // spins until it clears, and the finally block clears it even if parsing throws.
                Listening = true;
                // Checked after Listening is set, so no read starts on a port that the UI is
                // closing or has closed.
                if (spClosing || !sp.IsOpen) return;
                // Reads only what the driver has already buffered; when n is 0 nothing is appended
                // and the loop below just re-scans bytes kept from earlier passes.
                int n = sp.BytesToRead;
                byte[] buf = new byte[n];
                received_count += n;

                sp.Read(buf, 0, n);

                // Bytes that do not yet complete a frame stay in receive_buffer and are joined
                // with the next event's bytes, so a frame split across several events is still
                // parsed.
                receive_buffer.AddRange(buf);

                // Each turn either consumes a whole 49-byte frame or drops one byte; the loop
                // stops once fewer than 49 bytes remain, leaving a partial frame for the next
                // pass.
                while (receive_buffer.Count >= 49)
                {
                    // A frame whose header and trailer match but whose command byte matches no
                    // branch is dropped whole by the last branch.
                    if ((receive_buffer[0] == 0x55) && (receive_buffer[1] == 0xaa) && (receive_buffer[47] == 0x99) && (receive_buffer[48]) == 0xbb)
                    {
                        //序列号读取
                        if (receive_buffer[2] == 0x10)
                        {
                            // The frame is copied out before removal because the indices shift
                            // once RemoveRange runs; every recognised branch starts with the same
                            // copy-then-remove pair.
                            receive_buffer.CopyTo(0, binary_data, 0, 49);
                            receive_buffer.RemoveRange(0, 49);
                            // The serial number is bytes 3 to 7, each written as its decimal value
                            // and joined with no separator, so {1, 23, 0, 4, 5} gives "123045".
                            for (ii = 0; ii < 5; ii++)
                            {
                                readID[ii] = binary_data[ii + 3];
                            }
                            foreach (byte b in readID)
                            {
                                ID_s = ID_s + b.ToString();
                            }
                            // Invoke blocks this thread, still holding the receive_buffer lock,
                            // until the UI thread has applied the changes; this reply is what
                            // unlocks Start, Cancel and the Wi-Fi and GNSS buttons after the port
                            // opens.
                            this.Invoke(new EventHandler(delegate
                            {//跨线程调用
                                txt_rd_ID.Text = ID_s;
                                btnReadID.Enabled = true;
                                btnStart.Enabled = true;
                                btnCancel.Enabled = true;
                                btn_Wifi_Open.Enabled = true;
                                btn_Wifi_Close.Enabled = true;
                                btn_GNSS_Open.Enabled = true;
                                btn_GNSS_Close.Enabled = true;
                            }));
                            ShowConMsg("读取成功");
                        }
                        //偏置读取
                        else if (receive_buffer[2] == 0x11)
                        {
                            receive_buffer.CopyTo(0, binary_data, 0, 49);
                            receive_buffer.RemoveRange(0, 49);
                            ShowConMsg("读取成功");
                        }
                        //寻北结果命令与寻北时参数上报包
                        else if (receive_buffer[2] == 0x12)
                        {
                            // A 0x12 report during a run re-enables only Cancel, so a run can be
                            // aborted while the other buttons stay off.
                            receive_buffer.CopyTo(0, binary_data, 0, 49);
                            receive_buffer.RemoveRange(0, 49);
                            ShowConMsg("寻北ing");
                            this.Invoke(new EventHandler(delegate
                            {//跨线程调用

                                btnCancel.Enabled = true;
                            }));
                        }
                        //复位完成上报
                        else if (receive_buffer[2] == 0x13)
                        {
                            // A 0x13 report ends a cancel: Read ID, Start and Cancel come back,
                            // while the Wi-Fi and GNSS buttons keep whatever state they had.
                            receive_buffer.CopyTo(0, binary_data, 0, 49);
                            receive_buffer.RemoveRange(0, 49);
                            ShowConMsg("已完成 取消/复位");
                            this.Invoke(new EventHandler(delegate
                            {
                                btnReadID.Enabled = true;
                                btnStart.Enabled = true;
                                btnCancel.Enabled = true;
                            }));
                        }
                        //寻北ing位置上报
                        else if (receive_buffer[2] == 0x14)
                        {
                            // Codes 0x14 to 0x17 are progress reports that are only logged, one
                            // message per position.
                            receive_buffer.CopyTo(0, binary_data, 0, 49);
                            receive_buffer.RemoveRange(0, 49);
                            ShowConMsg("第1位置");
                        }
                        else if (receive_buffer[2] == 0x15)
                        {
                            receive_buffer.CopyTo(0, binary_data, 0, 49);
                            receive_buffer.RemoveRange(0, 49);
                            ShowConMsg("第2位置");
                        }
                        else if (receive_buffer[2] == 0x16)
                        {
                            receive_buffer.CopyTo(0, binary_data, 0, 49);
                            receive_buffer.RemoveRange(0, 49);
                            ShowConMsg("第3位置");
                        }
                        else if (receive_buffer[2] == 0x17)
                        {
                            receive_buffer.CopyTo(0, binary_data, 0, 49);
                            receive_buffer.RemoveRange(0, 49);
                            ShowConMsg("第4位置");
                        }
                        //寻北结果参数回传
                        else if (receive_buffer[2] == 0x18)
                        {
                            receive_buffer.CopyTo(0, binary_data, 0, 49);
                            receive_buffer.RemoveRange(0, 49);

                            // The result fields are copied from fixed offsets: longitude 13 to 20,
                            // latitude 21 to 27, pitch 28 to 33, roll 34 to 39 and north angle 40
                            // to 46, with each byte treated as one decimal digit.
                            for (ii = 0; ii <= 7; ii++)
                                GNSS_JD[ii] = binary_data[ii + 13];
                            for (ii = 0; ii <= 6; ii++)
                                GNSS_WD[ii] = binary_data[ii + 21];
                            for (ii = 0; ii <= 5; ii++)
                                pos_FY[ii] = binary_data[ii + 28];
                            for (ii = 0; ii <= 5; ii++)
                                pos_GZ[ii] = binary_data[ii + 34];
                            for (ii = 0; ii <= 6; ii++)
                                pos_XB[ii] = binary_data[ii + 40];

                            ///领取结果
                            JD_s = GNSS_JD[0].ToString();
                            JD_s += GNSS_JD[1].ToString();
                            JD_s += GNSS_JD[2].ToString();
                            JD_s += ".";
                            JD_s += GNSS_JD[3].ToString();
                            JD_s += GNSS_JD[4].ToString();
                            JD_s += GNSS_JD[5].ToString();
                            JD_s += GNSS_JD[6].ToString();
                            JD_s += GNSS_JD[7].ToString();

                            // Longitude above and latitude here are rebuilt as text with the dot
                            // after three and two digits respectively, so 1,1,6,3,9,7,4,0 gives
                            // "116.39740" and 3,9,9,0,4,2,0 gives "39.90420".
                            WD_s = GNSS_WD[0].ToString();
                            WD_s += GNSS_WD[1].ToString();
                            WD_s += ".";
                            WD_s += GNSS_WD[2].ToString();
                            WD_s += GNSS_WD[3].ToString();
                            WD_s += GNSS_WD[4].ToString();
                            WD_s += GNSS_WD[5].ToString();
                            WD_s += GNSS_WD[6].ToString();

                            // Byte 0 is a sign flag (1 means negative) and bytes 1 to 5 are tens,
                            // units, tenths, hundredths and thousandths; {1,0,5,2,3,4} gives
                            // 5.234, then -5.234. Any sign value other than 1 leaves the angle
                            // positive.
                            float FY = pos_FY[1] * 10f + pos_FY[2] * 1f + pos_FY[3] / 10f + pos_FY[4] / 100f + pos_FY[5] / 1000f;
                            if (pos_FY[0] == 1) FY *= -1;//符号位
                            FY_s = FY.ToString();

                            // Roll uses the same sign-and-five-digit layout as pitch.
                            float GZ = pos_GZ[1] * 10f + pos_GZ[2] * 1f + pos_GZ[3] / 10f + pos_GZ[4] / 100f + pos_GZ[5] / 1000f;
                            if (pos_GZ[0] == 1) GZ *= -1;//符号位
                            GZ_s = GZ.ToString();

                            // The north angle has no sign byte: seven digits from hundreds down to
                            // ten-thousandths, so {1,2,3,4,5,6,7} gives about 123.4567, with float
                            // rounding possibly changing the last shown digit.
                            float XB = pos_XB[0] * 100f + pos_XB[1] * 10f + pos_XB[2] * 1f + pos_XB[3] / 10f + pos_XB[4] / 100f + pos_XB[5] / 1000f + pos_XB[6] / 10000f;
                            // float.ToString uses the current culture, so the decimal separator
                            // shown in all three angle boxes follows the system settings.
                            XB_s = XB.ToString();

                            //打印
                            this.Invoke(new EventHandler(delegate
                            {
                                // The boxes are blanked first and filled after the 200 ms Delay,
                                // which pumps messages so the blank state is painted; the receive
                                // thread stays blocked in Invoke for that time.
                                txt_JD.Text = "";
                                txt_WD.Text = "";
                                txt_FY.Text = "";
                                txt_GZ.Text = "";
                                txt_XB.Text = "";
                                //跨线程调用，时间约200毫秒左右，不加错不断打开18命令
                                Delay(200);


                                txt_JD.Text = JD_s;
                                txt_WD.Text = WD_s;
                                txt_FY.Text = FY_s;
                                txt_GZ.Text = GZ_s;
                                txt_XB.Text = XB_s;
                                // A completed result restores the full idle button set and turns
                                // GNSS-quit off, matching what btn_GNSS_quit_Click does.
                                btnStart.Enabled = true;
                                btnCancel.Enabled = true;
                                btn_GNSS_quit.Enabled = false;
                                btnReadID.Enabled = true;
                                btn_Wifi_Open.Enabled = true;
                                btn_Wifi_Close.Enabled = true;
                                btn_GNSS_Open.Enabled = true;
                                btn_GNSS_Close.Enabled = true;


                            }));
                            ShowConMsg("本次寻北执行完成");
                            // The 0x06 acknowledgement is sent only after the window has been
                            // updated and the completion has been logged.
                            Result_ack();
                        }
                        //wifi已打开指令回传
                        else if (receive_buffer[2] == 0x19)
                        {
                            receive_buffer.CopyTo(0, binary_data, 0, 49);
                            receive_buffer.RemoveRange(0, 49);
                            ShowConMsg("机载wifi已打开");
                        }
                        //wifi已关闭指令回传
                        else if (receive_buffer[2] == 0x1a)
                        {
                            receive_buffer.CopyTo(0, binary_data, 0, 49);
                            receive_buffer.RemoveRange(0, 49);
                            ShowConMsg("机载wifi已关闭");
                        }
                        //GNSS已打开指令回传
                        else if (receive_buffer[2] == 0x1b)
                        {
                            receive_buffer.CopyTo(0, binary_data, 0, 49);
                            receive_buffer.RemoveRange(0, 49);
                            ShowConMsg("机载GNSS已打开");
                        }
                        //GNSS已关闭指令回传
                        else if (receive_buffer[2] == 0x1c)
                        {
                            receive_buffer.CopyTo(0, binary_data, 0, 49);
                            receive_buffer.RemoveRange(0, 49);
                            ShowConMsg("机载GNSS已关闭");
                        }
                        //告知超时
                        else if (receive_buffer[2] == 0x1d)
                        {
                            // A GNSS timeout report is only logged; the user chooses between
                            // waiting and pressing GNSS-quit, the button left enabled during a
                            // run.
                            receive_buffer.CopyTo(0, binary_data, 0, 49);
                            receive_buffer.RemoveRange(0, 49);
                            ShowConMsg("GNSS定位超时3分钟,请选择继续等待/点击退出(恢复初始化)");
                        }
                        //告知离开GNSS等待模式
                        else if (receive_buffer[2] == 0x1e)
                        {
                            receive_buffer.CopyTo(0, binary_data, 0, 49);
                            receive_buffer.RemoveRange(0, 49);
                            ShowConMsg("已退出GNSS定位等待，请重新寻北");
                        }

                        else if (receive_buffer[2] == 0x1f)
                        {
                            // Codes 0x1f and 0x20 are logged with the same success text and their
                            // contents are not read.
                            receive_buffer.CopyTo(0, binary_data, 0, 49);
                            receive_buffer.RemoveRange(0, 49);
                            ShowConMsg("读取成功");
                        }
                        else if (receive_buffer[2] == 0x20)
                        {
                            receive_buffer.CopyTo(0, binary_data, 0, 49);
                            receive_buffer.RemoveRange(0, 49);
                            ShowConMsg("读取成功");
                        }
                        else
                        {
                            receive_buffer.RemoveRange(0, 49);
                        }
                    }
                    else
                    {
                        // No header and trailer match at the front, so one byte is dropped and the
                        // test repeats one byte later; two stray bytes before a frame cost two
                        // turns, and then the frame parses normally.
                        receive_buffer.RemoveAt(0);
                    }
                }
            }
            finally
            {
                // Cleared before the lock is released so the closing loop in btnOpenCom_Click can
                // go on; this also runs on the early return taken while the port is closing.
                Listening = false;//我用完了，ui可以关闭串口了。
                System.Threading.Monitor.Exit(receive_buffer);
            }
        }

        /// <summary>
        /// 读取俯仰角度偏置
        /// </summary>
        private void btnReadFYpz_Click(object sender, EventArgs e)
        {
            byte[] writestr = new byte[31];

            // Command 0x0d with a zero payload, followed by the same one-second button lock-out as
            // btnReadPZ_Click; nothing in this window shows a pitch-bias value from the reply.
            writestr[0] = 0x55; writestr[1] = 0xaa; writestr[2] = 0x0d;
            for (int k = 3; k <= 28; k++) writestr[k] = 0x00;
            writestr[29] = 0x99; writestr[30] = 0xbb;

            if (isOpen)
            {
                try
                {
                    sp.Write(writestr, 0, 31);
                    ShowConMsg("读取俯仰偏置");

                    btnReadID.Enabled = false;
                    btnCancel.Enabled = false;
                    btnStart.Enabled = false;
                    btn_Wifi_Open.Enabled = false;
                    btn_Wifi_Close.Enabled = false;
                    btn_GNSS_Open.Enabled = false;
                    btn_GNSS_Close.Enabled = false;
                    Delay(1000);
                    btnReadID.Enabled = true;
                    btnCancel.Enabled = true;
                    btnStart.Enabled = true;
                    btn_Wifi_Open.Enabled = true;
                    btn_Wifi_Close.Enabled = true;
                    btn_GNSS_Open.Enabled = true;
                    btn_GNSS_Close.Enabled = true;
                }
                catch
                {
                    MessageBox.Show("读取配置发生错误");
                }
            }
            else
            {
                MessageBox.Show("串口未打开");
            }

        }
    }
}
