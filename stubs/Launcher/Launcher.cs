// Stand-in for the part of .NET Framework's SerialPort that Mono on Linux lacks: Mono never raises
// DataReceived (its OnDataReceived exists and nothing calls it). This launcher starts a program's
// own entry point and, on one background thread, raises DataReceived through the SerialPort's own
// event whenever an open SerialPort held by an open form has bytes waiting, as .NET Framework does
// on a thread of its own.
using System;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

public static class DataReceivedPump
{
    private static Thread thread;

    public static void Start()
    {
        if (thread != null) return;
        thread = new Thread(Run) { IsBackground = true, Name = "DataReceived" };
        thread.Start();
    }

    private static void Run()
    {
        MethodInfo raise = typeof(SerialPort).GetMethod("OnDataReceived", BindingFlags.Instance | BindingFlags.NonPublic,
            null, new[] { typeof(SerialDataReceivedEventArgs) }, null);
        object chars = Activator.CreateInstance(typeof(SerialDataReceivedEventArgs), BindingFlags.Instance | BindingFlags.NonPublic,
            null, new object[] { SerialData.Chars }, null);
        while (true)
        {
            Thread.Sleep(10);
            try
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                {
                    foreach (FieldInfo field in form.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    {
                        var port = field.FieldType == typeof(SerialPort) ? (SerialPort)field.GetValue(form) : null;
                        if (!form.IsDisposed && port != null && port.IsOpen && port.BytesToRead > 0)
                            raise.Invoke(port, new[] { chars });
                    }
                }
            }
            catch (Exception e)
            {
                // The port may have closed between the check and the handler's read: the
                // exception is printed and the next pass goes on.
                Console.Error.WriteLine(e);
            }
        }
    }
}

static class Launcher
{
    /// <summary>
    /// Starts the program in the given exe through its entry point, with DataReceived raised.
    /// </summary>
    [STAThread]
    static void Main(string[] args)
    {
        DataReceivedPump.Start();
        Assembly.LoadFrom(args[0]).EntryPoint.Invoke(null, null);
    }
}
