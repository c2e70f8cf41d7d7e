using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace 寻北仪上位机.Tests
{
    /// <summary>
    /// Starts the program through its own entry point on a thread of its own, as Program starts it,
    /// and reaches its main window from the test thread.
    /// </summary>
    sealed class Rig : IDisposable
    {
        public readonly Form1 Form;
        private readonly Thread ui;

        public Rig()
        {
            ui = new Thread(() => typeof(Form1).Assembly.EntryPoint.Invoke(null, null));
            ui.Start();
            Form = WaitFor(() => Application.OpenForms.OfType<Form1>().FirstOrDefault(f => f.IsHandleCreated));
            // Form1_Load has run once it has filled 定位方式.
            WaitFor(() => Ui(() => Control<ComboBox>("cbx_GPS_mode").Items.Count > 0));
        }

        public T Control<T>(string name) where T : Control => (T)Form.Controls[name];

        public T Ui<T>(Func<T> read) => (T)Form.Invoke(read);

        public void Ui(Action act) => Form.Invoke(act);

        public static T WaitFor<T>(Func<T> found, int seconds = 10)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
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
            Ui(Form.Close);
            ui.Join();
        }
    }
}
