using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace FenvaLor.Tests
{
    /// <summary>
    /// An ET-6 line: a socat pseudo-terminal pair whose one end the program opens as the FTDI
    /// device's COM port, while the test plays the device on the other end.
    /// </summary>
    sealed class DeviceLine : IDisposable
    {
        public const char STX = '\x02', ETX = '\x03', EOT = '\x04', ACK = '\x06', NAK = '\x15';

        readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        readonly Process socat;
        readonly SerialPort device;
        public readonly string ComPort;
        public global::FenvaLor.FenvaLor Form;

        public DeviceLine()
        {
            ComPort = Path.Combine(dir, "com");
            string devicePath = Path.Combine(dir, "et6");
            socat = Process.Start(new ProcessStartInfo("socat",
                "pty,raw,echo=0,link=" + ComPort + " pty,raw,echo=0,link=" + devicePath) { UseShellExecute = false });
            for (int i = 0; i < 100 && !(File.Exists(ComPort) && File.Exists(devicePath)); i++)
                Thread.Sleep(50);
            device = new SerialPort(devicePath, 115200);
            device.Open();
        }

        // Opens the program and lets its reconnect timer find the device, as at start.
        public global::FenvaLor.FenvaLor Connect()
        {
            Environment.SetEnvironmentVariable("FTDI_COMPORT", ComPort);
            Form = FormDriver.Open();
            Form.Field<System.Windows.Forms.Timer>("timerReConnect").Stop();
            Reconnect();
            return Form;
        }

        // One tick of the reconnect timer; the clock setting it schedules is left out.
        public void Reconnect()
        {
            Form.Call("timerReConnect_Tick", null, EventArgs.Empty);
            Form.Field<System.Windows.Forms.Timer>("timerSetClock").Stop();
        }

        // What the device has received, once the line has been quiet for a while.
        public string Read()
        {
            var got = new StringBuilder();
            var quiet = Stopwatch.StartNew();
            while (quiet.ElapsedMilliseconds < 300)
            {
                if (device.BytesToRead == 0)
                {
                    Thread.Sleep(10);
                    continue;
                }
                byte[] buffer = new byte[device.BytesToRead];
                int count = device.Read(buffer, 0, buffer.Length);
                got.Append(Encoding.GetEncoding(28591).GetString(buffer, 0, count));
                quiet.Restart();
            }
            return got.ToString();
        }

        // The device answers; as .NET's SerialPort does, the port raises DataReceived once the
        // bytes are at the program's end.
        public void Reply(string text)
        {
            byte[] bytes = Encoding.GetEncoding(28591).GetBytes(text);
            device.Write(bytes, 0, bytes.Length);
            var port = Form.Field<SerialPort>("serialPortUSB");
            for (int i = 0; i < 200 && port.BytesToRead < bytes.Length; i++)
                Thread.Sleep(10);
            typeof(SerialPort).GetMethod("OnDataReceived", BindingFlags.NonPublic | BindingFlags.Instance, null,
                new[] { typeof(SerialDataReceivedEventArgs) }, null).Invoke(port, new object[] { null });
        }

        // A packet as the device expects it: STX, prefix, payload, ETX, then CRC-16/KERMIT of
        // prefix to ETX, low byte first.
        public static string Packet(char prefix, params int[] payload)
        {
            var bytes = new List<byte> { (byte)prefix };
            bytes.AddRange(payload.Select(b => (byte)b));
            bytes.Add((byte)ETX);
            int crc = 0;
            foreach (byte b in bytes)
            {
                crc ^= b;
                for (int i = 0; i < 8; i++)
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0x8408 : crc >> 1;
            }
            bytes.Add((byte)crc);
            bytes.Add((byte)(crc >> 8));
            return STX + Encoding.GetEncoding(28591).GetString(bytes.ToArray());
        }

        public void Dispose()
        {
            if (Form != null)
                Form.Dispose();
            device.Close();
            socat.Kill();
            socat.WaitForExit();
            Directory.Delete(dir, true);
        }
    }
}
