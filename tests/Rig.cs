using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace 寻北仪上位机.Tests
{
    /// <summary>
    /// The program on a pseudo-terminal pair made by socat, with the device stand-in on the other
    /// end: the program starts through its own entry point on a thread of its own, as Program
    /// starts it, and DataReceived is raised by the launcher's pump.
    /// </summary>
    sealed class Rig : IDisposable
    {
        public const string Port = "/dev/ttyUSB0";
        private const string DeviceEnd = "/tmp/ttyDEVICE0";
        public readonly Form1 Form;
        private readonly Thread ui;
        private readonly Process socat, device;
        private readonly List<string> deviceLines = new List<string>();

        public Rig(params string[] deviceOptions)
        {
            socat = Process.Start("socat", "pty,link=" + Port + ",raw,echo=0 pty,link=" + DeviceEnd + ",raw,echo=0");
            WaitFor(() => File.Exists(Port) && File.Exists(DeviceEnd));
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Device.exe");
            device = Process.Start(new ProcessStartInfo("mono", exe + " --port " + DeviceEnd + " --delay 50 " + string.Join(" ", deviceOptions))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            device.OutputDataReceived += (sender, e) => { lock (deviceLines) if (e.Data != null) deviceLines.Add(e.Data); };
            device.BeginOutputReadLine();
            WaitFor(() => { lock (deviceLines) return deviceLines.Count > 0; });

            DataReceivedPump.Start();
            ui = new Thread(() => typeof(Form1).Assembly.EntryPoint.Invoke(null, null)) { IsBackground = true };
            ui.Start();
            Form = WaitFor(() => Application.OpenForms.OfType<Form1>().FirstOrDefault(f => f.IsHandleCreated));
            // Form1_Load has run once it has filled 定位方式.
            WaitFor(() => Ui(() => Control<ComboBox>("cbx_GPS_mode").Items.Count > 0));
        }

        public T Control<T>(string name) where T : Control => (T)Form.Controls[name];

        public T Ui<T>(Func<T> read)
        {
            IAsyncResult call = Form.BeginInvoke(read);
            if (!call.AsyncWaitHandle.WaitOne(10000)) throw new TimeoutException("the window does not answer");
            return (T)Form.EndInvoke(call);
        }

        public void Ui(Action act) => Ui(() => { act(); return true; });

        public string Text(string name) => Ui(() => Form.Controls[name].Text);

        public string Log => Text("txtState");

        public void WaitLog(string message) => WaitFor(() => Log.Contains(message));

        /// <summary>
        /// Clicks an enabled button without waiting for its handler, which may show a message box.
        /// </summary>
        public void Click(string button)
        {
            WaitEnabled(button);
            Form.BeginInvoke((Action)Control<Button>(button).PerformClick);
        }

        public void WaitEnabled(string button) => WaitFor(() => Ui(() => Form.Controls[button].Enabled));

        /// <summary>
        /// Closes the message box that the program shows and returns its text.
        /// </summary>
        public string CloseMessageBox()
        {
            Form box = WaitFor(() => Ui(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm")));
            string text = (string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box);
            Ui(box.Close);
            return text;
        }

        /// <summary>
        /// Opens the device's port and reads its serial number, which enables the command buttons.
        /// </summary>
        public void Open()
        {
            Ui(() => Control<ComboBox>("cbxCOMPort").SelectedItem = Port);
            Click("btnOpenCom");
            WaitLog("串口打开");
            Click("btnReadID");
            WaitLog("读取成功");
        }

        /// <summary>
        /// The command frames that the device has got so far.
        /// </summary>
        public List<byte[]> Got()
        {
            lock (deviceLines)
                return deviceLines.Where(l => l.StartsWith("got ")).Select(l => l.Substring(4).Split(' ').Select(h => Convert.ToByte(h, 16)).ToArray()).ToList();
        }

        /// <summary>
        /// Waits for the device to get the command.
        /// </summary>
        public byte[] Got(byte command) => WaitFor(() => Got().FirstOrDefault(f => f[2] == command));

        /// <summary>
        /// Writes bytes to the program as if the device had sent them.
        /// </summary>
        public void Send(params byte[] bytes)
        {
            using (var line = new FileStream(DeviceEnd, FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1))
                line.Write(bytes, 0, bytes.Length);
        }

        public static T WaitFor<T>(Func<T> found)
        {
            DateTime end = DateTime.Now.AddSeconds(10);
            while (true)
            {
                T value = found();
                if (value != null && !value.Equals(false)) return value;
                if (DateTime.Now > end) throw new TimeoutException();
                Thread.Sleep(20);
            }
        }

        public void Dispose()
        {
            foreach (Process p in new[] { device, socat })
            {
                Process.Start("kill", p.Id.ToString()).WaitForExit();
                p.WaitForExit();
            }
            if (Text("btnOpenCom") == "关闭串口") Ui(Control<Button>("btnOpenCom").PerformClick);
            Ui(Form.Close);
            if (!ui.Join(10000)) throw new TimeoutException("the program does not end");
        }
    }
}
