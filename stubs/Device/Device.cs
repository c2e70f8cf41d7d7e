// Stand-in for the north-finding instrument (寻北仪) on the far end of the serial line. It opens
// the device's end of a pseudo-terminal pair and answers the program's frames as
// shared/protocol.md lists them, from its own state and from what it is sent, and prints each
// frame it gets and sends in hex.
//
//   mono Device.exe [--port PATH] [--serial 1,2,3,4,5] [--longitude 116.39741] [--latitude 39.90923]
//                   [--pitch -1.5] [--roll 2.25] [--heading 123.4567] [--delay 300]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;

static class Device
{
    static string port = "/tmp/ttyDEVICE0";
    static byte[] serial = { 1, 2, 3, 4, 5 };
    static double longitude = 116.39741, latitude = 39.90923, pitch = -1.5, roll = 2.25, heading = 123.4567;
    static int delay = 300;
    static double offset = 0.125, pitchOffset = -0.25;
    static bool gnss = true;
    // A new run or 0x05 moves this on, which ends the run in progress.
    static int run;
    static Stream line;
    static readonly object writing = new object();

    static void Main(string[] args)
    {
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            string value = args[i + 1];
            switch (args[i])
            {
                case "--port": port = value; break;
                case "--serial": serial = value.Split(',').Select(byte.Parse).ToArray(); break;
                case "--longitude": longitude = Number(value); break;
                case "--latitude": latitude = Number(value); break;
                case "--pitch": pitch = Number(value); break;
                case "--roll": roll = Number(value); break;
                case "--heading": heading = Number(value); break;
                case "--delay": delay = int.Parse(value); break;
                default: throw new ArgumentException("unknown option " + args[i]);
            }
        }
        line = new FileStream(port, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1);
        Console.WriteLine("device on " + port);

        // Commands are 31 bytes: 55 AA, the command, payload 3-28, 99 BB.
        var received = new List<byte>();
        byte[] buffer = new byte[256];
        int n;
        while ((n = line.Read(buffer, 0, buffer.Length)) > 0)
        {
            received.AddRange(buffer.Take(n));
            while (received.Count >= 31)
            {
                if (received[0] == 0x55 && received[1] == 0xaa && received[29] == 0x99 && received[30] == 0xbb)
                {
                    byte[] command = received.Take(31).ToArray();
                    received.RemoveRange(0, 31);
                    Print("got", command);
                    Handle(command);
                }
                else
                {
                    received.RemoveAt(0);
                }
            }
        }
    }

    static void Handle(byte[] command)
    {
        switch (command[2])
        {
            case 0x01: Send(0x10, serial); break;
            case 0x03: Send(0x11, Digits(offset, 3, 4)); break;
            case 0x0d: Send(0x1f, Signed(pitchOffset)); break;
            case 0x04: Start(command); break;
            case 0x05: lock (writing) { run++; Send(0x13); } break;
            case 0x07: Send(0x19); break;
            case 0x08: Send(0x1a); break;
            case 0x09: gnss = true; Send(0x1b); break;
            case 0x0a: gnss = false; Send(0x1c); break;
            case 0x0b: Send(0x1e); break;
        }
    }

    /// <summary>
    /// Command 0x04: byte 13 = 1 brings the longitude and latitude digits at 14-28, 0 asks the
    /// device for its own GNSS position, which it cannot find with its GNSS off: it then reports
    /// 0x1D and waits for 0x0B or 0x05.
    /// </summary>
    static void Start(byte[] command)
    {
        int number;
        lock (writing) number = ++run;
        bool own = command[13] == 0;
        if (own && !gnss)
        {
            Send(0x1d);
            return;
        }
        byte[] position = own ? Digits(longitude, 3, 5).Concat(Digits(latitude, 2, 5)).ToArray() : command.Skip(14).Take(15).ToArray();
        // Result 0x18: position at 13-27, pitch 28-33, roll 34-39, heading 40-46.
        byte[] result = new byte[10].Concat(position).Concat(Signed(pitch)).Concat(Signed(roll)).Concat(Digits(heading, 3, 4)).ToArray();
        new Thread(() =>
        {
            foreach (byte code in new byte[] { 0x12, 0x14, 0x15, 0x16, 0x17, 0x18 })
            {
                if (code != 0x12) Thread.Sleep(delay);
                lock (writing)
                {
                    if (run != number) return;
                    Send(code, code == 0x18 ? result : new byte[0]);
                }
            }
        }).Start();
    }

    /// <summary>
    /// Sends a 49-byte frame: 55 AA, the code, the payload from byte 3 on, 99 BB at 47-48.
    /// </summary>
    static void Send(byte code, byte[] payload = null)
    {
        byte[] frame = new byte[49];
        frame[0] = 0x55; frame[1] = 0xaa; frame[2] = code;
        (payload ?? new byte[0]).CopyTo(frame, 3);
        frame[47] = 0x99; frame[48] = 0xbb;
        lock (writing)
        {
            line.Write(frame, 0, frame.Length);
            line.Flush();
            Print("sent", frame);
        }
    }

    /// <summary>
    /// One decimal digit a byte: the integer digits, then the fraction digits, the point dropped.
    /// </summary>
    static byte[] Digits(double value, int integerDigits, int fractionDigits)
    {
        long scaled = (long)Math.Round(Math.Abs(value) * Math.Pow(10, fractionDigits));
        return scaled.ToString(new string('0', integerDigits + fractionDigits)).Select(c => (byte)(c - '0')).ToArray();
    }

    /// <summary>
    /// A sign byte (1 = negative), then two integer and three fraction digits.
    /// </summary>
    static byte[] Signed(double value)
    {
        return new[] { (byte)(value < 0 ? 1 : 0) }.Concat(Digits(value, 2, 3)).ToArray();
    }

    static double Number(string text)
    {
        return double.Parse(text, CultureInfo.InvariantCulture);
    }

    static void Print(string what, byte[] frame)
    {
        Console.WriteLine(what + " " + BitConverter.ToString(frame).Replace('-', ' '));
    }
}
