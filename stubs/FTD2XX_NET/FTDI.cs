// Stand-in for the FTDI D2XX .NET wrapper (FTD2XX_NET), whose driver and chip cannot be had here.
// It holds only the members FenvaLor calls. It reports one device when the setting FTDI_COMPORT
// names an existing port path (such as one end of a socat pseudo-terminal pair), none otherwise,
// and GetCOMPort gives that path. As the driver does, it refuses to open the device while its port
// is open.
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace FTD2XX_NET
{
    public class FTDI
    {
        public enum FT_STATUS
        {
            FT_OK,
            FT_DEVICE_NOT_FOUND,
            FT_DEVICE_NOT_OPENED
        }

        public class FT_DEVICE_INFO_NODE
        {
            public string SerialNumber;
        }

        string comPort;

        public bool IsOpen
        {
            get { return comPort != null; }
        }

        static string ConfiguredPort()
        {
            string port = Environment.GetEnvironmentVariable("FTDI_COMPORT");
            return !string.IsNullOrEmpty(port) && File.Exists(port) ? port : null;
        }

        [DllImport("libc")]
        static extern int readlink(string path, byte[] buffer, int size);

        static string LinkTarget(string path)
        {
            byte[] buffer = new byte[4096];
            int length = readlink(path, buffer, buffer.Length);
            return length > 0 ? Encoding.UTF8.GetString(buffer, 0, length) : path;
        }

        static bool PortInUse(string port)
        {
            string device = LinkTarget(port);
            return Directory.GetFiles("/proc/self/fd").Any(fd => LinkTarget(fd) == device);
        }

        public FT_STATUS GetNumberOfDevices(ref uint devcount)
        {
            devcount = ConfiguredPort() != null ? 1u : 0u;
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS GetDeviceList(FT_DEVICE_INFO_NODE[] devicelist)
        {
            string port = ConfiguredPort();
            if (port == null || devicelist.Length < 1)
                return FT_STATUS.FT_DEVICE_NOT_FOUND;
            devicelist[0] = new FT_DEVICE_INFO_NODE { SerialNumber = port };
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS OpenBySerialNumber(string serialnumber)
        {
            if (serialnumber == null || serialnumber != ConfiguredPort())
                return FT_STATUS.FT_DEVICE_NOT_FOUND;
            if (PortInUse(serialnumber))
                return FT_STATUS.FT_DEVICE_NOT_OPENED;
            comPort = serialnumber;
            return FT_STATUS.FT_OK;
        }

        FT_STATUS WhenOpen()
        {
            return IsOpen ? FT_STATUS.FT_OK : FT_STATUS.FT_DEVICE_NOT_OPENED;
        }

        public FT_STATUS SetBaudRate(uint BaudRate)
        {
            return WhenOpen();
        }

        public FT_STATUS SetDataCharacteristics(byte DataBits, byte StopBits, byte Parity)
        {
            return WhenOpen();
        }

        public FT_STATUS SetFlowControl(ushort FlowControl, byte Xon, byte Xoff)
        {
            return WhenOpen();
        }

        public FT_STATUS SetTimeouts(uint ReadTimeout, uint WriteTimeout)
        {
            return WhenOpen();
        }

        public FT_STATUS GetCOMPort(out string ComPortName)
        {
            ComPortName = comPort ?? "";
            return WhenOpen();
        }

        public FT_STATUS Close()
        {
            comPort = null;
            return FT_STATUS.FT_OK;
        }
    }
}
