/*
 * These tests run the program against an ET-6 played by DeviceLine on a pseudo-terminal pair: each
 * test connects, reads what the program writes and answers with device bytes. Menu and button
 * handlers are called directly, and the tests check the exact command text or binary packets that
 * reach the device. A binary transfer sends its first packet at once, then one more packet after
 * each ACK and EOT after the last. The tests also cover resending on NAK, reconnecting after a
 * serial error, and the status labels that replies fill in.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using static FenvaLor.Tests.DeviceLine;

namespace FenvaLor.Tests
{
    public class DeviceTests : IDisposable
    {
        readonly DeviceLine line = new DeviceLine();
        readonly global::FenvaLor.FenvaLor form;

        public DeviceTests()
        {
            // Connect runs one reconnect tick, and "/EOFF" is the first thing the device hears
            // after it; every test starts from that state.
            form = line.Connect();
            Assert.Equal("/EOFF", line.Read());
        }

        public void Dispose()
        {
            line.Dispose();
        }

        DataTable Table(string name)
        {
            return form.Field<DataSet>("race").Tables[name];
        }

        // The device acknowledges each packet; the program answers with the next one, then EOT.
        void AckEach(params string[] packets)
        {
            // EOT is added after the given packets, so the final ACK must be answered with EOT,
            // which closes the transfer.
            foreach (string next in packets.Concat(new[] { EOT.ToString() }))
            {
                line.Reply(ACK.ToString());
                Assert.Equal(next, line.Read());
            }
        }

        void Click(string handler)
        {
            form.Call(handler, null, EventArgs.Empty);
        }

        [Fact]
        public void ConnectOpensTheDevicesPortAndWithoutDeviceFails()
        {
            Assert.True(form.Field<SerialPort>("serialPortUSB").IsOpen);
            Assert.Equal(line.ComPort, form.Field<SerialPort>("serialPortUSB").PortName);
            // With the setting cleared, no device is listed, so a form opened now finds nothing to
            // connect to.
            Environment.SetEnvironmentVariable("FTDI_COMPORT", null);
            using (var alone = FormDriver.Open())
                Assert.False((bool)alone.Call("sjekkUSB"));
        }

        [Fact]
        public void ClosingTheWindowClosesThePort()
        {
            var port = form.Field<SerialPort>("serialPortUSB");
            form.Close();
            Assert.True(form.IsDisposed);
            Assert.False(port.IsOpen);
        }

        [Fact]
        public void ReconnectAfterASerialErrorStillHearsTheDevice()
        {
            var port = form.Field<SerialPort>("serialPortUSB");
            // ErrorReceived is raised with no arguments. The program is expected to close its port
            // in response, and a reconnect tick then has to open it again.
            port.Call("OnErrorReceived", (object)null);
            Assert.False(port.IsOpen);
            line.Reconnect();
            Assert.Equal("/EOFF", line.Read());
            line.Reply(STX + "Y4711" + ETX);
            Assert.Equal("S/N: 4711", form.Field<ToolStripStatusLabel>("toolStripStatusLabelY").Text);
        }

        [Fact]
        public void SyncClockSendsTheTimeOneSecondAheadThenStart()
        {
            Click("buttonSync_Click");
            var timer = form.Field<System.Windows.Forms.Timer>("timerSetClock");
            // The clock command waits for timerSetClock. The loop pumps messages until that timer
            // stops, giving up after 3 seconds.
            for (var waited = Stopwatch.StartNew(); timer.Enabled && waited.ElapsedMilliseconds < 3000; Thread.Sleep(5))
                Application.DoEvents();
            DateTime now = DateTime.Now;
            string sent = line.Read();
            Assert.Matches(@"^/SC\d\d:\d\d:\d\d\r\n/ST\r\n$", sent);
            // Characters 3 to 10 of "/SC10:15:31" are the time sent. It must be between 0 and 1.2
            // seconds ahead of the moment the timer stopped.
            TimeSpan ahead = DateTime.ParseExact(sent.Substring(3, 8), "HH:mm:ss", CultureInfo.InvariantCulture).TimeOfDay - now.TimeOfDay;
            Assert.InRange(ahead.TotalSeconds, 0, 1.2);
        }

        [Fact]
        public void SyncDateSendsTheDateCommandBetweenEonAndEoff()
        {
            Click("syncDateToolStripMenuItem_Click");
            Assert.Equal("/EON/SD" + DateTime.Now.ToString("dd.MM.yy") + "\r\n/EOFF", line.Read());
        }

        [Fact]
        public void ShowClassesAsksForTheClassDump()
        {
            Click("showClassesToolStripMenuItem_Click");
            Assert.Equal("/DEBUG/CDMP", line.Read());
        }

        [Fact]
        public void SendCommandSendsTheTypedLineAndNothingWhenEmpty()
        {
            var box = form.Field<TextBox>("textBoxCmd");
            box.Text = "/V";
            Click("buttonSendCmd_Click");
            Assert.Equal("/V\r\n", line.Read());
            box.Text = "";
            Click("buttonSendCmd_Click");
            Assert.Equal("", line.Read());
        }

        [Fact]
        public void EndBinarySendsEotOnlyInBinaryModeAndClearsTheTransfer()
        {
            // Before any transfer the program is not in binary mode, so this click must send
            // nothing.
            Click("avsluttBinærToolStripMenuItem_Click");
            Assert.Equal("", line.Read());
            Table("class").Rows.Add((short)1, (short)9, DateTime.Today.AddHours(10), "60", null, null, null);
            Click("transferClassesToolStripMenuItem_Click");
            Assert.StartsWith("/CA/ET6PROT" + STX + "C", line.Read());
            Click("avsluttBinærToolStripMenuItem_Click");
            Assert.Equal(EOT.ToString(), line.Read());
            // After EOT has ended the transfer, an ACK gets no further packet.
            line.Reply(ACK.ToString());
            Assert.Equal("", line.Read());
        }

        [Fact]
        public void TransferClassesSendsOnePacketPerClassOnEachAck()
        {
            // 0x2189 is the standard CRC-16/KERMIT check value for "123456789", which is the same
            // CRC Packet computes.
            Assert.Equal((ushort)0x2189, form.Call("make_crc", Encoding.ASCII.GetBytes("123456789"), 0, 8));
            Table("class").Rows.Add((short)1, (short)30, DateTime.Today.AddHours(10), "90", (short)2, (short)1, null);
            Table("class").Rows.Add((short)100, (short)300, DateTime.Today.AddHours(11), "2:15", (short)1, null, (short)1);
            Click("transferClassesToolStripMenuItem_Click");
            // Start numbers go as two bytes, low byte first. The start time 10:00:00 goes as
            // 10,0,0, and the interval "90" as 1,30 (minutes, seconds). Parallel starts and check
            // type follow as 2 and 1.
            Assert.Equal("/CA/ET6PROT" + Packet('C', 1, 0, 30, 0, 10, 0, 0, 1, 30, 2, 1), line.Read());
            // The second class reaches the device only after the first ACK. Its last start number
            // 300 is 44,1 (44 + 1×256), and its interval "2:15" is 2,15.
            AckEach(Packet('r', 100, 0, 44, 1, 2, 15, 1));
        }

        [Fact]
        public void TransferAthletesSendsStartNumberGroupSecondsAndName()
        {
            Table("athlete").Rows.Add((short)1, "Nordmann", "Kari", DateTime.Today.Add(new TimeSpan(10, 15, 30)), (short)2, null, null);
            Table("athlete").Rows.Add(null, "Uten", "Nummer", null, null, null, null);
            Table("athlete").Rows.Add((short)2, "Li", null, null, null, null, null);
            Click("transferStartlistToolStripMenuItem_Click");
            // 10:15:30 is 36930 seconds, or 0x9042, sent as four bytes low first: 0x42, 0x90, 0,
            // 0. The name is the initial, a dot and the last name, cut to eight characters:
            // "K.Nordma".
            Assert.Equal("/ET6PROT" + Packet('R', 1, 0, 'G', 2, 'J', 0x42, 0x90, 0, 0, 'N', 'K', '.', 'N', 'o', 'r', 'd', 'm', 'a'), line.Read());
            // The athlete without a start number is skipped. With no first name there is no
            // initial, and "Li" is padded with spaces to eight characters.
            AckEach(Packet('R', 2, 0, 'N', 'L', 'i', ' ', ' ', ' ', ' ', ' ', ' '));
        }

        [Fact]
        public void TransferTagsSendsTagsInTagNumberOrder()
        {
            Table("athlete").Rows.Add((short)5, "A", null, null, null, 300, null);
            Table("athlete").Rows.Add((short)6, "B", null, null, null, 200, 100);
            form.Call("refill_tags");
            Click("tagsToolStripMenuItem_Click");
            // Tags are sent as four bytes, low byte first, ordered by tag number and not by
            // athlete, so athlete 6's tag 100 comes before athlete 5's tag 300.
            Assert.Equal("/ET6PROT" + Packet('R', 6, 0, 'T', 100, 0, 0, 0), line.Read());
            AckEach(Packet('R', 6, 0, 'T', 200, 0, 0, 0), Packet('R', 5, 0, 'T', 44, 1, 0, 0));
        }

        [Fact]
        public void TransferAllErasesThenSendsClassesAthletesAndTags()
        {
            Table("class").Rows.Add((short)1, (short)9, DateTime.Today.AddHours(10), "60", null, null, null);
            Table("athlete").Rows.Add((short)1, "Nordmann", null, null, null, 300, null);
            form.Call("refill_tags");
            Click("allToolStripMenuItem_Click");
            // Z carries no payload and opens the sequence. Classes follow, then athletes, then
            // tags, each step moved on by an ACK.
            Assert.Equal("/CA/ET6PROT" + Packet('Z'), line.Read());
            // "Nordmann" is exactly eight characters, so with no first name it is sent unpadded.
            // Empty parallel-start and check-type fields go as 0.
            AckEach(Packet('C', 1, 0, 9, 0, 10, 0, 0, 1, 0, 0, 0), Packet('R', 1, 0, 'N', 'N', 'o', 'r', 'd', 'm', 'a', 'n', 'n'), Packet('R', 1, 0, 'T', 44, 1, 0, 0));
        }

        [Fact]
        public void RepliesResendOnNakEndAfterElevenAndFillTheStatusLabels()
        {
            Table("class").Rows.Add((short)1, (short)9, DateTime.Today.AddHours(10), "60", null, null, null);
            Click("transferClassesToolStripMenuItem_Click");
            string packet = Packet('C', 1, 0, 9, 0, 10, 0, 0, 1, 0, 0, 0);
            Assert.Equal("/CA/ET6PROT" + packet, line.Read());
            // The first ten NAKs each get the same packet again, and the eleventh ends the
            // transfer with EOT.
            for (int i = 0; i < 10; i++)
            {
                line.Reply(NAK.ToString());
                Assert.Equal(packet, line.Read());
            }
            line.Reply(NAK.ToString());
            Assert.Equal(EOT.ToString(), line.Read());

            // Y and W fields arrive tab-separated within one STX/ETX frame, and each updates its
            // own label. The W label shows the text before ".5", with two leading spaces.
            line.Reply(STX + "Y4711\tW2026-12-14.5" + ETX);
            Assert.Equal("S/N: 4711", form.Field<ToolStripStatusLabel>("toolStripStatusLabelY").Text);
            Assert.Equal("  2026-12-14", form.Field<ToolStripStatusLabel>("toolStripStatusLabelW").Text);
        }
    }
}
