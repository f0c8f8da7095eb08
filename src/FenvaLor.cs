/*
 * Loads race data (classes, athletes and their tags) from XML or from an eTiming export into the
 * race DataSet shown in the grids, and sends it to an ET-6 over a serial port that is found
 * through the FTDI library. A 1 s timer keeps calling sjekkUSB, which opens the port and then sets
 * the device clock. A Transfer menu item sets one or more send counters and calls send_to_et6,
 * which sends one packet. Each ACK that serialPortUSB_DataReceived gets moves a counter on and
 * sends the next packet, so a whole transfer is a chain driven by the device's replies. A NAK
 * resends the same packet, and stop_binary ends the chain with EOT. The counters, wait_for_ack and
 * binary are shared by the UI thread and the serial event thread, and text the device sends
 * between ETX bytes goes to Log, which updates the status labels.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Xml;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.IO.Ports;
using FTD2XX_NET;  
using System.Text.RegularExpressions;

namespace FenvaLor
{
    public partial class FenvaLor : Form
    {
        /// <summary>
        /// Framing bytes: STX and ETX wrap each binary packet, EOT ends binary mode in either
        /// direction, and ACK or NAK is the device's reply to a packet.
        /// </summary>
        public const byte _STX = 0x02;
        public const byte _ETX = 0x03;
        public const byte _EOT = 0x04;
        public const byte _ACK = 0x06;
        public const byte _NAK = 0x15;
        /// <summary>
        /// The FTDI handle is only used to list devices and look up the COM port name. It is closed
        /// again before serialPortUSB opens that port, which carries all the traffic.
        /// </summary>
        FTDI myFtdiDevice = new FTDI();
        /// <summary>
        /// Filled by GetNumberOfDevices on each reconnect attempt.
        /// </summary>
        uint ftdiDeviceCount = 0;
        FTDI.FT_STATUS ftStatus = FTDI.FT_STATUS.FT_OK;
        /// <summary>
        /// Index into the device list of the FTDI device to use. sjekkUSB resets it to 0 when fewer
        /// devices are attached than it expects.
        /// </summary>
        int currentFTDIDevice = 0;
        /// <summary>
        /// Gets its tables and columns from race.xsd in FenvaLor_Load, and its rows from the XML
        /// files or the eTiming import. The grids bind to its tables athlete, class, split and
        /// pass.
        /// </summary>
        DataSet race = new DataSet();
        DataSet eTiming = new DataSet();
        /// <summary>
        /// Text bytes from the device pile up here until an ETX hands them to Log.
        /// </summary>
        string received = "";
        /// <summary>
        /// True from the moment a packet is written until its ACK or NAK is handled, or until
        /// stop_binary or a send error clears it.
        /// </summary>
        bool wait_for_ack = false;
        /// <summary>
        /// Nonzero while a command packet (the erase) is awaiting its ACK. That ACK then only
        /// clears this field and moves no row counter.
        /// </summary>
        byte sendcmd = 0;
        /// <summary>
        /// Send counters: 0 means idle, and n &gt; 0 means row n-1 of the matching table is the
        /// next to send. send_to_et6 serves the first nonzero counter in the order classes,
        /// windows, athletes, tags, splits.
        /// </summary>
        int sendclass = 0;
        int sendwindow = 0;
        int sendsplits = 0;
        int sendstartlist = 0;
        int sendtags = 0;
        /// <summary>
        /// Counts NAKs in a row. Only an ACK clears it.
        /// </summary>
        int nackcount = 0;
        /// <summary>
        /// True after "/ET6PROT" has been sent and until stop_binary runs. It keeps start_binary
        /// from sending the command twice and makes stop_binary send EOT only when binary mode is
        /// on.
        /// </summary>
        bool binary = false;
        /// <summary>
        /// Flat list of (StartNumber, TagNumber) pairs, one per nonzero tag of an athlete.
        /// refill_tags rebuilds it and send_tags reads it; its columns are added in FenvaLor_Load.
        /// </summary>
        DataTable tags = new DataTable();

        public FenvaLor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sets the colours and the title, adds the tag table's columns, loads the race schema and
        /// binds each grid whose table the schema defines. Any failure, such as a missing race.xsd
        /// or a column named below that the schema lacks, shows the message and exits the
        /// application.
        /// </summary>
        private void FenvaLor_Load(object sender, EventArgs e)
        {
            Color backColor = ColorTranslator.FromHtml("#ED2939");

            menuStrip1.BackColor = statusStrip1.BackColor = backColor;
            menuStrip1.ForeColor = Color.White;
            statusStrip1.ForeColor = Color.White;
            Version ver = new Version(Application.ProductVersion);
            this.Text=Application.ProductName + " - v." + ver.Major + "." + ver.Minor.ToString() + "   build: " + ver.Build + "." + ver.Revision.ToString();
            richTextBoxLog.AppendText(this.Text + "\n\n");
            // The columns must exist before refill_tags adds rows, and refill_tags runs from the
            // grid events that follow a file load.
            tags.Columns.Add("StartNumber", typeof(System.Int16));
            tags.Columns.Add("TagNumber", typeof(System.Int32));
            NewVersion.checkversion();
            try
            {
                // Only the schema is read here, so every table starts empty. The tables and column
                // names used throughout this class come from this file.
                race.ReadXmlSchema(Application.StartupPath + "/race.xsd");
                if (race.Tables["athlete"] != null)
                {
                    // Mono binds a grid again when its handle is made, dropping the captions set
                    // below, so the hidden Startlist grid gets its handle first.
                    IntPtr gridHandle = dataGridView1.Handle;
                    dataGridView1.DataSource = race;
                    dataGridView1.DataMember = "athlete";
                    // "T" is the long time pattern, so start times show as time of day without the
                    // date part.
                    dataGridView1.Columns["starttime"].DefaultCellStyle.Format = "T";
                    // Header captions are copied by column index. This assumes the grid generated
                    // its columns in the table's column order.
                    for (int i = 0; i < race.Tables["athlete"].Columns.Count; i++)
                    {
                        dataGridView1.Columns[i].HeaderText = race.Tables["athlete"].Columns[i].Caption;
                    }
                }
                if (race.Tables["class"] != null)
                {
                    dataGridView2.DataSource = race;
                    dataGridView2.DataMember = "class";
                    dataGridView2.Columns["first_starttime"].DefaultCellStyle.Format = "T";
                    for (int i = 0; i < race.Tables["class"].Columns.Count; i++)
                    {
                        dataGridView2.Columns[i].HeaderText = race.Tables["class"].Columns[i].Caption;
                    }
                }
                if (race.Tables["split"] != null)
                {
                    dataGridView3.DataSource = race;
                    dataGridView3.DataMember = "split";
                    dataGridView3.Columns["mintime"].DefaultCellStyle.Format = "T";
                    dataGridView3.Columns["maxtime"].DefaultCellStyle.Format = "T";
                    for (int i = 0; i < race.Tables["split"].Columns.Count; i++)
                    {
                        dataGridView3.Columns[i].HeaderText = race.Tables["split"].Columns[i].Caption;
                    }
                }
                if (race.Tables["pass"] != null)
                {
                    dataGridView4.DataSource = race;
                    dataGridView4.DataMember = "pass";
                    dataGridView4.Columns["time"].DefaultCellStyle.Format = "T";
                    for (int i = 0; i < race.Tables["pass"].Columns.Count; i++)
                    {
                        dataGridView4.Columns[i].HeaderText = race.Tables["pass"].Columns[i].Caption;
                    }
                }
                // ToArray takes a copy of the tab list first, so removing pages does not upset the
                // loop. Only the Classes, Startlist and Log tabs stay. The pages are matched by
                // their visible text, so renaming a tab in the designer changes what is removed.
                foreach (TabPage tp in tabControlET6.TabPages.Cast<TabPage>().ToArray())
                {
                    if (tp.Text=="Places" || tp.Text=="Splits" || tp.Text=="Names" || tp.Text=="Tags")
                        tabControlET6.TabPages.Remove(tp);
                }

            }
            catch (Exception error)
            {
                // Any failure here, such as a missing schema file or a missing column, ends the
                // application after the message.
                MessageBox.Show(error.Message);
                Application.Exit();
            }
        }
        private StringBuilder hent_fra_web(string my_url)
        {
            return hent_fra_web("http://203.0.113.10:1379/", my_url);
        }
        /// <summary>
        /// Concatenates the server base and path, escapes the result as a URI and returns the whole
        /// response body. HttpWebRequest throws a WebException on a failed request or an error
        /// status, and this method does not catch it.
        /// </summary>
        private StringBuilder hent_fra_web(string logserver,string my_url)
        {
            byte[] data = new byte[8192];
            StringBuilder sub_url = new StringBuilder();
            // The request is synchronous and blocks the calling thread until the response headers
            // arrive.
            WebResponse response = ((HttpWebRequest)HttpWebRequest.Create(Uri.EscapeUriString(logserver+ my_url))).GetResponse();
            // Closing the response stream also releases the response and its connection.
            using (System.IO.Stream stream = response.GetResponseStream())
            {
                int count = 0;
                do
                {
                    // Reads in 8 KB chunks until Read returns 0, which marks the end of the
                    // stream.
                    count = stream.Read(data, 0, data.Length);
                    if (count != 0)
                    {
                        // Each chunk is decoded as ASCII on its own, so bytes above 127 turn into
                        // '?'.
                        sub_url.Append(System.Text.Encoding.ASCII.GetString(data, 0, count));
                    }
                }
                while (count > 0);
            }
            return sub_url;
        }

        /// <summary>
        /// Called each second by timerReConnect. It looks up the FTDI device's COM port, sets the
        /// line parameters through the FTDI handle, and then opens that port with serialPortUSB. On
        /// success it arms timerSetClock and sends "/EOFF". Every failure, including any exception,
        /// returns false and leaves the port as it was. Before opening, it spins with DoEvents
        /// until the wall clock is past .900 of a second.
        /// </summary>
        private bool sjekkUSB()
        {

            try
            {
                // With no device attached, ftdiDeviceCount - 1 wraps around as a uint, the reset
                // below is skipped, and the zero-count check returns false.
                ftStatus = myFtdiDevice.GetNumberOfDevices(ref ftdiDeviceCount);
                if (ftStatus == FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
                {
                    // Example: two devices with currentFTDIDevice 2 gives 1 < 2, so the index goes
                    // back to the first device.
                    if ((ftdiDeviceCount - 1) < currentFTDIDevice)
                    {
                        currentFTDIDevice = 0;
                    }
                }
                else
                {
                    return (false);
                }

                if (ftdiDeviceCount == 0)
                {
                   return (false);
                }

                FTDI.FT_DEVICE_INFO_NODE[] ftdiDeviceList = new FTDI.FT_DEVICE_INFO_NODE[ftdiDeviceCount];
                ftStatus = myFtdiDevice.GetDeviceList(ftdiDeviceList);
                // The device is opened by serial number taken from the fresh list, so it does not
                // depend on the USB enumeration order.
                ftStatus = myFtdiDevice.OpenBySerialNumber(ftdiDeviceList[currentFTDIDevice].SerialNumber);
                if (ftStatus != FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
                {
                    return (false);
                }
                ftStatus = myFtdiDevice.SetBaudRate(115200);
                if (ftStatus != FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
                {
                   return(false);
                }
                // 8 data bits, then 0 and 0 for the stop-bit and parity arguments of the FTDI
                // library.
                ftStatus = myFtdiDevice.SetDataCharacteristics(8, 0, 0);
                if (ftStatus != FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
                {
                    return (false);
                }
                ftStatus = myFtdiDevice.SetFlowControl(0, 0x11, 0x13);   // Ingen, XON, XOFF
                if (ftStatus != FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
                {
                   return(false);
                }
                // Read timeout 5000 ms, write timeout 0.
                ftStatus = myFtdiDevice.SetTimeouts(5000, 0);
                if (ftStatus != FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
                {
                    return (false);
                }
                // vent til lengre ut i sekundet
                while (DateTime.Now.Millisecond < 900)
                    Application.DoEvents();


                string strPort = ""; 

                // The FTDI handle is closed right after the lookup, because the same device is
                // then opened as an ordinary COM port.
                myFtdiDevice.GetCOMPort(out strPort);
                if (myFtdiDevice.IsOpen)
                    myFtdiDevice.Close();

                // A port open under another name is closed first. If it is already open under the
                // same name, SerialPort.Open throws, the catch returns false, and the handler
                // reset and clock setting below do not run again.
                if (serialPortUSB.IsOpen && strPort != serialPortUSB.PortName)
                {
                    serialPortUSB.Close();
                }
                serialPortUSB.PortName = strPort;
                // PortName must be set while the port is closed. Setting it on an open port
                // throws, and the catch handles that as well.
                serialPortUSB.Open();
                // closeSerial removed the DataReceived handler; the reopened port gets it back once.
                serialPortUSB.DataReceived -= new SerialDataReceivedEventHandler(serialPortUSB_DataReceived);
                serialPortUSB.DataReceived += new SerialDataReceivedEventHandler(serialPortUSB_DataReceived);
                Debug_WriteLine("Koblet til port: "+strPort+"\n");

                // Sett klokke
                timerSetClock.Stop();
                // Same scheduling as buttonSync_Click: the tick falls at about .850 of a second,
                // for example an open at .300 gives 550 ms.
                timerSetClock.Interval = 1850 - DateTime.Now.Millisecond;
                if (timerSetClock.Interval > 1000)
                    timerSetClock.Interval -= 1000;
                timerSetClock.Enabled = true;
                timerSetClock.Start();
                // This is sent after the clock timer is armed, and it reaches the device before
                // the timer's tick.
                SendCommand("/EOFF");
                return (true);
            }
            catch (Exception)
            {
                return(false);
            }

        }

        /// <summary>
        /// Writes the string one character at a time with a 5 ms pause after each, so "/CA" takes
        /// at least 15 ms and blocks the caller. It returns false without writing when the port is
        /// closed, and shows a message on a write error.
        /// </summary>
        private bool SendCommand(string strCmd)
        {
            try
            {
                if (serialPortUSB.IsOpen)
                {
                   // No line ending is added here; callers that need CR LF put it in the string.
                   for(int i=0;i<strCmd.Length;i++)
                   {
                        serialPortUSB.Write(strCmd[i].ToString());
                        Thread.Sleep(5);
                   }
                   return (true);
                }
                return (false);
            }
            catch (Exception err)
            {
                MessageBox.Show(" Skrivefeil " + err.Message);
                return (false);
            }
        }
        /// <summary>
        /// Moves only the first active counter in the order classes, athletes, tags, which is the
        /// order send_to_et6 serves them. An ACK therefore always advances the list whose packet
        /// was just sent.
        /// </summary>
        void inc_sendcounters()
        {
            if (sendclass > 0)
                    sendclass++;
            else if (sendstartlist > 0)
                    sendstartlist++;
            else if (sendtags > 0)
                    sendtags++;
        }
        /// <summary>
        /// Runs on the serial port's event thread. It reads every byte waiting and acts on each
        /// control byte, so ACK and NAK handling, and the next send, happen on this thread. Any
        /// exception, including one from the sends it triggers, is swallowed.
        /// </summary>
        private void serialPortUSB_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            try
            {
                if (serialPortUSB != null && serialPortUSB.IsOpen)
                {
                    // BytesToRead is checked again after each byte, so bytes that arrive during
                    // the loop are handled in the same call.
                    while (serialPortUSB.BytesToRead != 0)
                    {
                        byte b = (byte)serialPortUSB.ReadByte();
                        switch (b)
                        {
                            // An EOT from the device ends binary mode here too and clears all
                            // counters, cutting off any transfer in progress.
                            case _EOT:
                                Debug_WriteLine("EOT");
                                stop_binary();
                                break;
                            case _ACK:        // ACK
                                if (wait_for_ack)
                                {
                                    wait_for_ack = false;
                                    Debug_WriteLine("OK");
                                    // For a plain acknowledged transfer (sendcmd 0) the active
                                    // counter moves to the next row before send_to_et6 builds the
                                    // next packet. The ACK of a command packet (the erase) only
                                    // clears sendcmd, so the first queued row goes next.
                                    if (sendcmd > 0)
                                        sendcmd = 0;
                                    else
                                        inc_sendcounters();
                                    send_to_et6(); 
                                }
                                nackcount = 0;
                                break;
                            // The counters are left as they were, so send_to_et6 builds the same
                            // row again. With nackcount starting at 0, ten resends are made, and
                            // the eleventh NAK in a row stops the transfer.
                            case _NAK:        // NAK
                                if (wait_for_ack)
                                {
                                    wait_for_ack = false;
                                    Debug_WriteLine("Ikke OK");
                                    if (nackcount++ < 10)
                                        send_to_et6();
                                    else
                                        stop_binary();
                                }
                                break;
                            // ETX closes a text message: the collected text goes to Log and the
                            // buffer starts over.
                            case _ETX:        // ETX
                                Log(received);
                                received = "";
                                Debug_WriteLine("");
                                break;
                            case 5:
                                break;
                            case _STX:        // STX
                                break;
                            // A plain byte is only kept as text when no packet is waiting. While
                            // one is waiting, the byte itself is dropped.
                            default:
                                if (wait_for_ack)
                                    send_to_et6();
                                else
                                {
                                    received += ((char)b).ToString();
                                    Debug_Write(((char)b).ToString());
                                }
                                break;
                        }
                    }
                }
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Marshals the append to the UI thread with Invoke, which blocks the caller until it is
        /// done. Because of this it can be called from the serial thread. It only scrolls to the
        /// caret when the text has a line break.
        /// </summary>
        private void Debug_Write(string str)
        {
            richTextBoxLog.Invoke(new EventHandler(delegate
            {
                richTextBoxLog.AppendText(str);
                if (str.Contains('\n') || str.Contains('\r'))
                    richTextBoxLog.ScrollToCaret();
            }));
        }
        private void Debug_WriteLine(string str)
        {
            Debug_Write(str + "\n");
        }
        /// <summary>
        /// timerReConnect is enabled in the designer with a 1000 ms interval, so this runs once a
        /// second on the UI thread for as long as the form is open.
        /// </summary>
        private void timerReConnect_Tick(object sender, EventArgs e)
        {
            sjekkUSB();
        }


        private void quitToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void menuStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }

        /// <summary>
        /// Arms timerSetClock so that it ticks at about .850 of a second.
        /// </summary>
        private void buttonSync_Click(object sender, EventArgs e)
        {
            timerSetClock.Stop();
            // Example: at .300 the interval is 1550, then 550, so the tick comes at .850. At .900
            // it is 950, which lands at .850 of the next second. The result always lies between 1
            // and 1000 ms.
            timerSetClock.Interval = 1850 - DateTime.Now.Millisecond;
            if (timerSetClock.Interval > 1000)
                timerSetClock.Interval -= 1000;
            timerSetClock.Enabled = true;
            timerSetClock.Start();
        }

        /// <summary>
        /// One-shot: the timer disables itself, and the device gets the next whole second followed
        /// by "/ST". Example: a tick at 10:15:07.850 sends "/SC10:15:08".
        /// </summary>
        private void timerSetClock_Tick(object sender, EventArgs e)
        {
            timerSetClock.Enabled = false;
            // 1000 millisec forsinkelse på hva som kommer ut på ET-6
            DateTime dt=DateTime.Now;
            dt=dt.AddSeconds(1.0);
            SendCommand("/SC" + dt.ToString("HH:mm:ss") + "\r\n");
            SendCommand("/ST\r\n");
        }

        
        /// <summary>
        /// Clears the serial number and date labels, closes the port if it is open, and unhooks
        /// DataReceived. Until sjekkUSB reopens the port and hooks the handler again, no replies
        /// are processed.
        /// </summary>
        void closeSerial()
        {
            toolStripStatusLabelW.Text = toolStripStatusLabelY.Text = "";
            if (serialPortUSB.IsOpen)
            {
                try
                {
                    serialPortUSB.Close();
                }
                catch (Exception)
                {
                    MessageBox.Show("Failed to close selected port.");
                }
            }
            // Removing a handler that is not attached does nothing, so this is harmless when the
            // port was never opened.
            serialPortUSB.DataReceived -= new SerialDataReceivedEventHandler(serialPortUSB_DataReceived);
        }

        private void quitToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            closeSerial();
            Application.Exit();
        }

        /// <summary>
        /// Starts the open dialog at the file last saved. buttonSaveXML_Click does the opposite, so
        /// loading and saving default to the same file.
        /// </summary>
        private void buttonGetXML_Click(object sender, EventArgs e)
        {
            if (saveFileDialog1.FileName.Length > 0)
                  openFileDialog1.FileName = saveFileDialog1.FileName;
            openFileDialog1.ShowDialog();
        }

        private void buttonSaveXML_Click(object sender, EventArgs e)
        {
            if (openFileDialog1.FileName.Length > 0)
                saveFileDialog1.FileName = openFileDialog1.FileName;
            saveFileDialog1.ShowDialog();
        }

        /// <summary>
        /// Replaces the whole race DataSet with the chosen file and then rebuilds the tag list. A
        /// read error is shown, and the grids are allowed to add rows again in either case.
        /// </summary>
        private void openFileDialog1_FileOk(object sender, CancelEventArgs e)
        {
            if (openFileDialog1.FileName.Length > 0)
            {
                try
                {
                    // The grid handlers are taken off while ReadXml adds rows, so refill_tags does
                    // not run once per row. It runs once at the end instead.
                    dataGridView1.RowsAdded -= this.dataGridView1_RowsAdded;
                    dataGridView1.CellValueChanged -= this.dataGridView1_CellValueChanged;
                    // Mono's grids lose count of bound rows added under their new row.
                    dataGridView1.AllowUserToAddRows = dataGridView2.AllowUserToAddRows = false;
                    race.Clear();
                    race.ReadXml(openFileDialog1.FileName);
                    dataGridView1.RowsAdded += this.dataGridView1_RowsAdded;
                    dataGridView1.CellValueChanged += this.dataGridView1_CellValueChanged;
                    // With adding rows turned off, the row count is just the number of classes
                    // loaded.
                    if (dataGridView2.Rows.Count > 32)
                        MessageBox.Show("MAX 32 classes!!!!!");
                    // Runs after the handlers are back, so the tag list matches the loaded
                    // athletes.
                    refill_tags();
                }
                catch (Exception error)
                {
                    MessageBox.Show("openfile - "+error.Message);
                   
                }
                dataGridView1.AllowUserToAddRows = dataGridView2.AllowUserToAddRows = true;
            }
        }

        /// <summary>
        /// Writes the whole race DataSet to the chosen file. FileMode.Create replaces an existing
        /// file with the same name.
        /// </summary>
        private void saveFileDialog1_FileOk(object sender, CancelEventArgs e)
        {
            if (saveFileDialog1.FileName.Length > 0)
            {
                try
                {
                    // The file is written as indented UTF-16 XML. The writer, and with it the file,
                    // is closed also when writing fails.
                    using (XmlTextWriter xmlWriter = new XmlTextWriter(new System.IO.FileStream(saveFileDialog1.FileName, System.IO.FileMode.Create), Encoding.Unicode))
                    {
                        xmlWriter.Formatting = Formatting.Indented;
                        xmlWriter.WriteStartDocument();
                        race.WriteXml(xmlWriter);
                        xmlWriter.Close();
                    }
                }
                catch (Exception error)
                {
                    MessageBox.Show(" filesave " + error.Message);
                }
            }
            else
                MessageBox.Show(" Empty filename");
        }

        /// <summary>
        /// Parses one text message from the device on the UI thread. It strips leading CR, LF and
        /// STX and trailing CR, LF and ETX, splits on tabs, and looks at the first letter of each
        /// record. 'Y' sets the serial-number label and 'W' sets the date label; X, D, V and any
        /// other letter are ignored. An exception thrown inside the delegate comes back through
        /// Invoke and is written to the log.
        /// </summary>
        void Log(string msg)
        {
            try
            {
                richTextBoxLog.Invoke(new EventHandler(delegate
                    {
                        if (msg.Length == 0)
                            return;
                        richTextBoxLog.ScrollToCaret();
                        // msg is captured by the delegate, so the trimming works on the string
                        // this call was given.
                        while (msg[0] == '\n' || msg[0] == '\r' || msg[0] == _STX)
                            msg = msg.Substring(1, msg.Length - 1);
                        while (msg[msg.Length - 1] == '\n' || msg[msg.Length - 1] == '\r' || msg[msg.Length - 1] == _ETX)
                            msg = msg.Substring(0, msg.Length - 1);
                        string[] records = Regex.Split(msg, "\t");
                        for (int i = 0; i < records.Length; i++)
                        {
                            if (records[i].Length > 0)
                            {
                                switch (records[i][0])
                                {
                                    case 'X':
                                        break;
                                    case 'D':
                                        break;
                                    case 'V':
                                        break;
                                    case 'Y':
                                        // Example: a record "Y1234" shows "S/N: 1234".
                                        toolStripStatusLabelY.Text = "S/N: " + records[i].Substring(1);
                                        break;
                                    case 'W':
                                        // Only the part before the first dot is shown: "W12.34"
                                        // shows "  12".
                                        string[] date = Regex.Split(records[i].Substring(1), "\\.");
                                        toolStripStatusLabelW.Text = "  " + date[0];
                                        break;
                                }
                            }
                        }
                    }));
            }
            catch (Exception err) 
            {
                Debug_WriteLine(err.Message);
            }
        }

        private void serialPortUSB_ErrorReceived(object sender, SerialErrorReceivedEventArgs e)
        {
            closeSerial();
        }

        private void visLoggToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Moves the tab control to the back of the z-order. skjulLoggToolStripMenuItem_Click
            // does the same with the log box.
            tabControlET6.SendToBack();
        }

        private void skjulLoggToolStripMenuItem_Click(object sender, EventArgs e)
        {
            richTextBoxLog.SendToBack();
        }

        /// <summary>
        /// Starts a classes-only transfer at row 0. The next rows follow from the ACKs.
        /// </summary>
        private void transferClassesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            sendclass = 1;
            send_to_et6();
        }
        /// <summary>
        /// CRC-16 with an initial value of 0 over byt[start] through byt[len]. len is the index of
        /// the last byte included, not a count: send_pakke passes 1 and 2+len, which covers the
        /// prefix, the payload and the ETX.
        /// </summary>
        UInt16 make_crc(byte[] byt, int start, int len)
        {
            UInt16 crc = 0;
            UInt16 lowBit;

            // Each byte is XORed into the low byte and then shifted out bit by bit, least
            // significant bit first.
            for (int cnt = start; cnt <= len; cnt++)
            {
                crc ^= byt[cnt];
                for (int i = 0; i < 8; ++i)
                {
                    // The bit is taken before the shift. The polynomial is XORed in whenever that
                    // bit was 1 (CRC-16/KERMIT).
                    lowBit = (UInt16)(crc & 1);
                    crc = (UInt16)(crc >> 1);
                    if (lowBit == 1)
                        crc ^= 0x8408;
                }
            }
            return crc;
        }
        private void testToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SendCommand("/DEBUG\r\n");
             SendCommand("/XCLSDMP\r\n");
        }
        /// <summary>
        /// Builds and writes one framed packet: STX, the prefix letter, len payload bytes, ETX and
        /// a two-byte CRC, 5+len bytes in all. Example: a 'C' packet with 11 bytes is 16 bytes
        /// long, with ETX at index 13 and the CRC at 14 and 15. When the port is closed nothing is
        /// written, but wait_for_ack is still set.
        /// </summary>
        void send_pakke(char prefix,byte[] core,int len)
        {
            // Only core[0..len-1] is copied, so callers may pass a larger buffer than they filled.
            byte[] pakke = new byte[1+1+len+1+2];

            pakke[0] = _STX;
            pakke[1] = (byte)prefix;
            for (int i = 0; i < len; i++)
                pakke[2+ i] = core[i];
            pakke[2+len] = _ETX;
            // STX is not part of the CRC.
            UInt16 crc = make_crc(pakke, 1,2+len);
            // The CRC is stored low byte first: index len+3 gets the low byte and len+4 the high
            // byte.
            pakke[len + 4] = (byte)(crc >> 8);
            pakke[len + 3] = (byte)(crc);
            // This is set before the packet is written, so an ACK that follows its last byte at once
            // is not missed. The DataReceived handler only acts on ACK/NAK while this flag is true,
            // and a plain data byte arriving while it is true triggers a resend.
            wait_for_ack = true;
            // Each byte is written on its own after a 5 ms pause, so a 16-byte packet takes at
            // least 80 ms and blocks the thread that sends it, which for ACK-driven sends is the
            // serial event thread.
            if (serialPortUSB!=null && serialPortUSB.IsOpen)
                for (int i = 0; i < 5 + len; i++)
                {
                    Thread.Sleep(5);
                    serialPortUSB.Write(pakke, i, 1);
                }
        }
        /// <summary>
        /// Sends an empty 'Z' packet. This leaves wait_for_ack set and marks it as a command packet
        /// (sendcmd), so its ACK advances no counter and sends the first queued row.
        /// </summary>
        void erase_et6()
        {
            byte []pakke={};
            start_binary();
            sendcmd = 1;
            send_pakke('Z',pakke,0);
            start_binary();                
        }
        /// <summary>
        /// Sends at most one packet, for the first active counter. The windows and splits counters
        /// are only cleared here, not sent. When every counter is zero, the call ends binary mode,
        /// so the last ACK of a transfer ends with EOT.
        /// </summary>
        void send_to_et6()
        {
            if (sendclass > 0)
                    send_classes();             // Sender en pakke
            else if (sendwindow > 0)
            {
                sendwindow = 0;
            }
            else if (sendstartlist > 0)
                send_startlist();
            else if (sendtags > 0)
                send_tags();             // Sender en pakke 
            else if (sendsplits > 0)
            {
                sendsplits = 0;
            }
            else if (sendclass == 0 && sendsplits == 0 && sendstartlist == 0 && sendtags == 0 && sendwindow == 0)
                stop_binary();
        }

        /// <summary>
        /// Switches the device to binary mode with "/ET6PROT", once per session: while binary is
        /// true the command is not sent again.
        /// </summary>
        private void start_binary()
        {
            if(!binary)
                   SendCommand("/ET6PROT");
                binary = true;

        }
        /// <summary>
        /// Sends athlete row sendstartlist-1 as an 'R' packet. A row without a start number is
        /// skipped by moving the counter on and calling send_to_et6 again. Past the last row the
        /// counter is cleared and send_to_et6 moves to the next list. Any error shows a message and
        /// stops binary mode.
        /// </summary>
        private void send_startlist()
        {
            // Largest packet: 2 start-number bytes, 2 for the group, 5 for the start time and 9
            // for the name, 18 bytes in all.
            byte[] pakke = new byte[30];     // En starter = 20 bytes =  2+3*(1+2)+1+2+8 = 20
            int ind = 0;
            int len = 0;
            if (sendstartlist > 0)
            {
                if (sendstartlist==1)
                    start_binary();
                // The counter is 1-based, so the first call sends row 0.
                ind = sendstartlist - 1;
                try
                {
                    if (ind < race.Tables["athlete"].Rows.Count)
                    {
                        DataRow row = race.Tables["athlete"].Rows[ind];
                        if (row["startnumber"] != DBNull.Value)
                        {
                            // Start numbers are sent as 16-bit little endian: 300 (0x012C) goes as
                            // 0x2C, 0x01. Convert.ToInt16 throws above 32767, which ends the
                            // transfer through the catch.
                            Int16 val16 = Convert.ToInt16(row["startnumber"]); // StartNumber
                            pakke[len++] = ((byte)(val16));
                            pakke[len++] = ((byte)(val16 >> 8));
                            // The 'G' field is only sent for a group above 0. Only the low byte of
                            // the value goes on the wire.
                            if (row["group"] != DBNull.Value)
                            {
                                val16 = Convert.ToInt16(row["group"]);          // iTiming = 0, Klasse/start = 1-8
                                if (val16 > 0)
                                {
                                    pakke[len++] = (byte)'G';
                                    pakke[len++] = (byte)val16;
                                }
                            }
                            // The 'J' field is seconds since midnight as 32-bit little endian.
                            // Example: 10:00:30 is 36030 (0x8CBE), sent as BE 8C 00 00. The date
                            // part is ignored.
                            if (row["starttime"] != DBNull.Value)
                            {
                                DateTime dt = Convert.ToDateTime(row["starttime"]);
                                int secs = dt.Hour * 60 * 60 + dt.Minute * 60 + dt.Second;
                                pakke[len++] = (byte)'J';
                                pakke[len++] = (byte)(secs);
                                pakke[len++] = (byte)(secs >> 8);
                                pakke[len++] = (byte)(secs >> 16);
                                pakke[len++] = (byte)(secs >> 24);
                            }
                            // The 'N' field is always 8 characters after the 'N': the first
                            // initial and a dot if there is a first name, then the last name cut
                            // to fit, then spaces. Example: "Anna" and "Berg" gives "A.Berg  ".
                            // Each char is cast to a byte, so only its low 8 bits are sent.
                            if (row["lastname"] != DBNull.Value)
                            {
                                int nameBytesLeft = 8;
                                pakke[len++] = (byte)'N';
                                if (row["firstname"] != DBNull.Value)
                                {
                                    string firstname = row["firstname"].ToString();
                                    if (firstname.Length > 0)
                                    {
                                        pakke[len++] = (byte)firstname[0];
                                        pakke[len++] = (byte)'.';
                                        nameBytesLeft -= 2;
                                    }
                                }
                                Debug_Write(row["lastname"].ToString() + ", " + row["firstname"].ToString() + " : ");
                                string lastname = row["lastname"].ToString();
                                // Without a first name the last name gets all 8 characters.
                                int lastnameLength = Math.Min(nameBytesLeft, lastname.Length);
                                for (val16 = 0; val16 < lastnameLength; val16++)
                                {
                                    pakke[len++] = (byte)lastname[val16];
                                    nameBytesLeft--;
                                }
                                for (; nameBytesLeft > 0; nameBytesLeft--)
                                    pakke[len++] = (byte)' ';
                            }
                            send_pakke('R', pakke, len);
                        }
                        else
                        {
                            // This recursion runs once for each start-number-less row in a row,
                            // until a packet goes out or the list ends.
                            sendstartlist++;
                            send_to_et6();
                        }

                    }
                    else
                    {
                        // Clearing the counter before send_to_et6 lets the next list, or
                        // stop_binary, take over in the same call.
                        Debug_WriteLine("Startlists OK");
                        sendstartlist = 0;
                        send_to_et6();
                    }
                }
                catch (Exception error)
                {
                    // On an error wait_for_ack is cleared and stop_binary resets every counter, so
                    // the whole chain stops and is not only this list.
                    MessageBox.Show(" Feil!!! " + error.Message);
                    wait_for_ack = false;
                    stop_binary();
                }
            }
        }
        /// <summary>
        /// Sends tag row sendtags-1 as a 7-byte 'R' packet: the start number as 16-bit little
        /// endian, 'T', then the tag number as 32-bit little endian. It ends the list and handles
        /// errors the same way as send_startlist.
        /// </summary>
        private void send_tags()
        {
            byte[] pakke = new byte[10];
            int ind = 0;
            int len = 0;

            if (sendtags > 0)
            {
                if (sendtags == 1)
                    start_binary();
                ind = sendtags - 1;
                try
                {
                    if (ind < tags.Rows.Count)
                    {
                        // A new sorted view is built on each call, so the counter indexes the rows
                        // in ascending tag order, then by start number, and not in insertion
                        // order. Changing the tags table during a transfer shifts which row the
                        // counter reaches.
                        DataView sortedTags = new DataView(tags);
                        sortedTags.Sort = " TagNumber ASC, StartNumber ASC"; 
                        // ind is already below tags.Rows.Count, and the view holds the same number
                        // of rows, so the index is in range.
                        DataRowView row= sortedTags[ind];
                        string s = "";
                        for (int i = 0; i < row.Row.ItemArray.Length; i++)
                            s = s + " " + row[i].ToString();
                        Debug_WriteLine(s);
                        // refill_tags only adds rows that have a start number, so this branch
                        // normally sends.
                        if (row["StartNumber"] != DBNull.Value)
                        {
                            Int16 val16 = Convert.ToInt16(row["StartNumber"]); // StartNumber
                            pakke[len++] = ((byte)(val16));
                            pakke[len++] = ((byte)(val16 >> 8));
                            // Example: tag 5001 (0x1389) goes as 89 13 00 00.
                            int tagno = Convert.ToInt32(row["TagNumber"]);
                            pakke[len++] = (byte)('T');
                            pakke[len++] = (byte)(tagno);
                            pakke[len++] = (byte)(tagno >> 8);
                            pakke[len++] = (byte)(tagno >> 16);
                            pakke[len++] = (byte)(tagno >> 24);
                            send_pakke('R', pakke, len);
                        }
                        else
                        {
                            sendtags++;
                            send_to_et6();
                        }

                    }
                    else
                    {
                        Debug_WriteLine("Tags OK");
                        sendtags = 0;
                        send_to_et6();
                    }
                }
                catch (Exception error)
                {
                    MessageBox.Show(" Feil!!! (sendtags) " + error.Message);
                    wait_for_ack = false;
                    stop_binary();
                }
            }
        }
        /// <summary>
        /// Sends one class row per call. The first call also sends the "/CA" text command before
        /// switching to binary, unless binary mode is already on.
        /// </summary>
        private void send_classes()
        {
            // Sends class row sendclass-1. A row with red_grp 0 or null goes as an 11-byte 'C'
            // packet. Any other red_grp goes as a 7-byte 'r' packet, in which red_grp itself is
            // not sent. Like the other send methods it clears its counter past the last row, and
            // stops binary mode on any error.
            byte[] pakke = new byte[11];
            int ind = 0;
            int klasse = 0;

            if (sendclass > 0)
            {
                if (sendclass == 1)
                {
                    if (!binary)
                        SendCommand("/CA");
                    start_binary();
                 }
                ind = sendclass - 1;
                try
                {
                    if (ind < race.Tables["class"].Rows.Count)
                    {
                        DataRow row = race.Tables["class"].Rows[ind];
                        // The comment's ranges (0 and 1-8) are not checked: any nonzero value
                        // takes the 'r' branch.
                        if (row["red_grp"] != DBNull.Value)
                            klasse = Convert.ToInt16(row["red_grp"]);      // iTiming = 0, Klasse/start = 1-8
                        else
                            klasse = 0;
                        if (klasse == 0)
                        {
                            Int16 val16 = Convert.ToInt16(row["first_startnumber"]); // StartNumber
                            pakke[0] = ((byte)(val16));
                            pakke[1] = ((byte)(val16 >> 8));
                            val16 = Convert.ToInt16(row["last_startnumber"]); // StartNumber
                            pakke[2] = ((byte)(val16));
                            pakke[3] = ((byte)(val16 >> 8));
                            // The first start time goes as three bytes: hour, minute, second.
                            DateTime dt = Convert.ToDateTime(row["first_starttime"]);
                            pakke[4] = ((byte)(dt.Hour));
                            pakke[5] = ((byte)(dt.Minute));
                            pakke[6] = ((byte)(dt.Second));
                            if (row["start_interval"] != DBNull.Value)
                            {
                                // start_interval is in seconds and sent as minutes and seconds: 90
                                // gives 1 and 30. Convert.ToByte throws when the minutes exceed
                                // 255, and the catch then ends the transfer.
                                pakke[7] = Convert.ToByte(Convert.ToInt32(row["start_interval"]) / 60);
                                pakke[8] = Convert.ToByte(Convert.ToInt32(row["start_interval"]) % 60);
                            }
                            else
                            {
                                pakke[7] = 0;
                                pakke[8] = 0;
                            }
                            if (row["parallel_starts"] != DBNull.Value)
                                pakke[9] = (byte)Convert.ToInt16(row["parallel_starts"]);
                            else
                                pakke[9] = 0;
                            if (row["check_type"] != DBNull.Value)
                                pakke[10] = (byte)Convert.ToInt16(row["check_type"]);
                            else
                                pakke[10] = 0;
                            send_pakke('C', pakke, 11);
                            Debug_Write("Klasse: " + row["first_startnumber"].ToString() + " - " + row["last_startnumber"].ToString() + " : ");
                        }
                        else
                        {
                            // Same start-number range as the 'C' packet, followed only by the
                            // interval and parallel starts.
                            Int16 val16 = Convert.ToInt16(row["first_startnumber"]); // StartNumber
                            pakke[0] = ((byte)(val16));
                            pakke[1] = ((byte)(val16 >> 8));
                            val16 = Convert.ToInt16(row["last_startnumber"]); // StartNumber
                            pakke[2] = ((byte)(val16));
                            pakke[3] = ((byte)(val16 >> 8));
                            // Here start_interval is read as text of the form "m:s" or "s": "1:30"
                            // gives 1 minute 30 seconds, "45" gives 45 seconds. A null value gives
                            // "" and is skipped by the check below.
                            string[] time = Regex.Split(row["start_interval"].ToString(), ":");
                            int seconds = 0, minutes = 0;
                            if (row["start_interval"] != DBNull.Value && time.Length > 0)
                            {
                                seconds = Convert.ToInt16(time[time.Length - 1]);
                                if (time.Length > 1)
                                    minutes = Convert.ToInt16(time[time.Length - 2]);
                            }
                            pakke[4] = (byte)minutes;
                            pakke[5] = (byte)seconds;
                            if (row["parallel_starts"] != DBNull.Value)
                                pakke[6] = (byte)Convert.ToInt16(row["parallel_starts"]);
                            else
                                pakke[6] = 0;
                            // Minutes and seconds are cast straight to bytes, so values above 255
                            // wrap without an error.
                            send_pakke('r', pakke, 7);
                            Debug_WriteLine("Sendte rød gruppe");
                        }
                    }
                    else
                    {
                        Debug_WriteLine("Classes OK");
                        // Once the classes are done, send_to_et6 goes on with athletes or tags if
                        // they are queued, which is how the "All" transfer continues.
                        sendclass = 0;
                        send_to_et6();
                    }
                }
                catch (Exception error)
                {
                    MessageBox.Show(" Feil!!! " + error.Message);
                    wait_for_ack = false;
                    stop_binary();
                }
            }
        }
        /// <summary>
        /// Sends split row sendwindow-1 as a 10-byte 'W' packet: the start number as 16-bit little
        /// endian, then mintime and maxtime, each as seconds since midnight in 32-bit little
        /// endian. Example: 12:00:00 is 43200, sent as C0 A8 00 00.
        /// </summary>
        private void send_passwindows()
        {
            byte[] pakke = new byte[10];
            int ind = 0;
            UInt32 val32 = 0;

            if (sendwindow > 0)
            {
                if (sendwindow == 1)
                    start_binary();
                ind = sendwindow - 1;
                try
                {
                    if (ind < race.Tables["split"].Rows.Count)
                    {
                        DataRow row = race.Tables["split"].Rows[ind];
                        Int16 val16 = Convert.ToInt16(row["startnumber"]);
                        pakke[0] = ((byte)(val16));
                        pakke[1] = ((byte)(val16 >> 8));
                        DateTime dt = Convert.ToDateTime(row["mintime"]);
                        // Only the time of day is used; the date part of the value is dropped.
                        val32 = (UInt32)(dt.Hour * 60 * 60 + dt.Minute * 60 + dt.Second);
                        pakke[2] = (byte)(val32);
                        pakke[3] = (byte)(val32 >> 8);
                        pakke[4] = (byte)(val32 >> 16);
                        pakke[5] = (byte)(val32 >> 24);
                        dt = Convert.ToDateTime(row["maxtime"]);
                        val32 = (UInt32)(dt.Hour * 60 * 60 + dt.Minute * 60 + dt.Second);
                        pakke[6] = (byte)(val32);
                        pakke[7] = (byte)(val32 >> 8);
                        pakke[8] = (byte)(val32 >> 16);
                        pakke[9] = (byte)(val32 >> 24);
                        // The same pattern as the other lists: clear the counter past the last
                        // row, and stop on an error.
                        send_pakke('W', pakke, 10);
                        Debug_WriteLine("Sendte window: " + row["startnumber"].ToString() + " : " + row["mintime"].ToString() + " - " + row["maxtime"].ToString());
                    }
                    else
                    {
                        Debug_WriteLine("PassWindows OK");
                        sendwindow = 0;
                        send_to_et6();
                    }
                }
                catch (Exception error)
                {
                    MessageBox.Show(" Feil!!! " + error.Message);
                    wait_for_ack = false;
                    stop_binary();
                }
            }
        }
        /// <summary>
        /// Sends pass row sendsplits-1 as a 'P' packet: the 16-bit start number and the pass time
        /// as 32-bit seconds since midnight, both little endian.
        /// </summary>
        private void send_splits()
        {
            byte[] pakke = new byte[11];
            int ind = 0;
            UInt32 val32 = 0;

            if (sendsplits > 0)
            {
                if (sendsplits == 1)
                    start_binary();
                ind = sendsplits - 1;
                try
                {
                    if (ind < race.Tables["pass"].Rows.Count)
                    {
                        DataRow row = race.Tables["pass"].Rows[ind];
                        Int16 val16 = Convert.ToInt16(row["startnumber"]); // StartNumber
                        pakke[0] = ((byte)(val16));
                        pakke[1] = ((byte)(val16 >> 8));
                        DateTime dt = Convert.ToDateTime(row["time"]);
                        val32 = (UInt32)(dt.Hour * 60 * 60 + dt.Minute * 60 + dt.Second);
                        pakke[2] = (byte)(val32);
                        pakke[3] = (byte)(val32 >> 8);
                        pakke[4] = (byte)(val32 >> 16);
                        pakke[5] = (byte)(val32 >> 24);
                        // Only 6 of the 11 buffer bytes are filled and sent.
                        send_pakke('P', pakke, 6);
                    }
                    else
                    {
                        Debug_WriteLine("Splits OK");
                        sendsplits = 0;
                        send_to_et6();
                    }
                }
                catch (Exception error)
                {
                    MessageBox.Show(" Feil!!! " + error.Message);
                    wait_for_ack = false;
                    stop_binary();
                }
            }
        }

        private void avsluttBinærToolStripMenuItem_Click(object sender, EventArgs e)
        {
            stop_binary();
        }
        /// <summary>
        /// Ends any transfer: sends EOT only if binary mode is on and the port is open, logs two
        /// counters, then clears every counter, sendcmd, wait_for_ack and binary. ACKs that come in
        /// after this find wait_for_ack false and send nothing.
        /// </summary>
        void stop_binary()
        {
            if (binary)
            {
                byte[] buff = { _EOT };
                if (serialPortUSB != null && serialPortUSB.IsOpen)
                    serialPortUSB.Write(buff, 0, 1);
            }
            Debug_WriteLine("\nsendclass = " + sendclass.ToString());
            Debug_WriteLine("sendstartlist = " + sendstartlist.ToString());
            // nackcount is not reset here; the next ACK clears it.
            sendclass = sendwindow = sendsplits = sendstartlist = sendtags = sendcmd = 0;
            wait_for_ack = false;
            binary = false;
        }
        /// <summary>
        /// Ends binary mode first, so the text commands that follow go out with no transfer
        /// running.
        /// </summary>
        private void showClassesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            stop_binary();
            SendCommand("/DEBUG");
            SendCommand("/CDMP");
        }

        /// <summary>
        /// Sets the device date as a two-digit day, month and year separated by dots, between
        /// "/EON" and "/EOFF".
        /// </summary>
        private void syncDateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SendCommand("/EON");
            SendCommand("/SD" + DateTime.Now.ToString("dd.MM.yy") + "\r\n");
            SendCommand("/EOFF");
        }

        private void transferWindowsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            sendwindow = 1;
            send_to_et6();
        }

        private void transferSplitsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            sendsplits = 1;
            send_to_et6();
        }

        private void transferStartlistToolStripMenuItem_Click(object sender, EventArgs e)
        {
            sendstartlist = 1;
            send_to_et6();
        }

        private void dataGridView1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            refill_tags();
        }

        /// <summary>
        /// Rebuilds the tags table from all athletes: a pair for tagnumber and one for tagnumber2
        /// when it is set and nonzero. Athletes without a start number are skipped. Example:
        /// athlete 12 with tags 5001 and 0 gives one row (12, 5001). It then rebinds the Tags grid
        /// sorted by tag number.
        /// </summary>
        void refill_tags()
        {
            tags.Clear();
            // Throws when the DataSet has no athlete table, which only happens if race.xsd does
            // not define one.
            foreach (DataRow dr in race.Tables["athlete"].Rows)
            {
                if (dr["startnumber"] != DBNull.Value)
                {
                    // Convert.ToInt16 on the start number throws above 32767, and the exception
                    // goes to whichever grid event or loader called this method.
                    if (dr["tagnumber"] != DBNull.Value && Convert.ToInt32(dr["tagnumber"]) != 0)
                        tags.Rows.Add(Convert.ToInt16(dr["startnumber"]), Convert.ToInt32(dr["tagnumber"]));
                    if (dr["tagnumber2"] != DBNull.Value && Convert.ToInt32(dr["tagnumber2"]) != 0 && dr["tagnumber2"].ToString().Length>0)
                        tags.Rows.Add(Convert.ToInt16(dr["startnumber"]), Convert.ToInt32(dr["tagnumber2"]));
                }
            }
            dataGridViewTags.DataSource = tags;
            dataGridViewTags.Sort(dataGridViewTags.Columns["TagNumber"], System.ComponentModel.ListSortDirection.Ascending);

        }
        /// <summary>
        /// Also fires for each row a bound load adds, which is why the file loaders unhook this
        /// handler while they fill the table.
        /// </summary>
        private void dataGridView1_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            refill_tags();
        }

        private void tagsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            sendtags = 1;
            send_to_et6();
        }

        /// <summary>
        /// Sends the text typed in the Log tab with CR LF added. An empty box sends nothing.
        /// </summary>
        private void buttonSendCmd_Click(object sender, EventArgs e)
        {
            if (textBoxCmd.Text.Length > 0)
                SendCommand(textBoxCmd.Text+"\r\n");
        }

        /// <summary>
        /// Classes, athletes and tags are all queued at once. "/CA" goes as text before the erase
        /// packet; the erase packet's ACK starts the rest, and the precedence in send_to_et6 sends
        /// them in that order.
        /// </summary>
        private void allToolStripMenuItem_Click(object sender, EventArgs e)
        {
            sendclass = 1;
            sendstartlist = 1;
            sendtags = 1;
            SendCommand("/CA");
            erase_et6();
        }

        private void eTimingXMLToolStripMenuItem_Click(object sender, EventArgs e)
        {
            openeTimingFile.ShowDialog();
        }

        /// <summary>
        /// Replaces the athlete and class tables with the contents of an eTiming export, on the UI
        /// thread with DoEvents and a progress bar. There is one athlete per "start" element.
        /// Classes are built by grouping on the "klasse" attribute: lowest and highest start
        /// number, earliest start time, and an interval between consecutive starts.
        /// </summary>
        private void openeTimingFile_FileOk(object sender, CancelEventArgs e)
        {           
                
            if (openeTimingFile.FileName.Length > 0)
            {
                // The grid handlers are unhooked so refill_tags runs once at the end and not for
                // every imported athlete.
                dataGridView1.RowsAdded -= this.dataGridView1_RowsAdded;
                dataGridView1.CellValueChanged -= this.dataGridView1_CellValueChanged;
                // Mono's grids lose count of bound rows added under their new row.
                dataGridView1.AllowUserToAddRows = dataGridView2.AllowUserToAddRows = false;
                race.Tables["athlete"].Clear();
                race.Tables["class"].Clear();
                dataGridView1.Refresh();
                dataGridView2.Refresh();
                dataGridViewTags.Refresh();
                toolStripProgressBar1.Visible = true;
                // Clone copies only the schema. The extra name column exists only in this working
                // table and is not copied into race.
                DataTable classesTable = race.Tables["class"].Clone();
                classesTable.Columns.Add("Klassenavn", typeof(string));

                XmlDocument doc = new XmlDocument();
                doc.Load(openeTimingFile.FileName);
                XmlNodeList personer = doc.GetElementsByTagName("start");
                // Holds, per class name, the start time of the class's latest imported athlete,
                // for the interval step below. A key is added when its class row is created, so
                // the lookup in the match branch always finds it.
                Dictionary<string, string> lastStartTime = new Dictionary<string, string>();
             
                for (int i = 0; i < personer.Count; i++)
                {
                    // Example: with 250 starts, i = 125 shows 50%. The bar stays below 100 inside
                    // the loop.
                    toolStripProgressBar1.Value = (i*100) / personer.Count;
                    DataRow dr = race.Tables["athlete"].NewRow();
                    dr["firstname"] = personer[i].Attributes["fornavn"].Value;
                    dr["startnumber"] = personer[i].Attributes["startno"].Value;
                    dr["lastname"] = personer[i].Attributes["etternavn"].Value;
                    dr["starttime"] = personer[i].Attributes["starttid"].Value;
                    // Prefixing "0" makes an empty or missing attribute parse as 0, which
                    // refill_tags treats as no tag. "123" becomes "0123", which is 123.
                    dr["tagnumber"] = Convert.ToInt32("0"+personer[i].Attributes["ecard"]?.Value);
                    dr["tagnumber2"] = Convert.ToInt32("0" + personer[i].Attributes["ecard2"]?.Value);
                    race.Tables["athlete"].Rows.Add(dr);
                    bool added = false;
                    // Linear search by class name. Classes keep the order in which their first
                    // athlete appears.
                    foreach (DataRow row in classesTable.Rows)
                    {
                        if (row["Klassenavn"].ToString() == personer[i].Attributes["klasse"].Value)
                        {
                            added = true;
                            // The "0" prefix makes an empty value compare as 0, so "0" + "15" is
                            // "015", which is 15.
                            if (Convert.ToInt32("0" + row["first_startnumber"]) > Convert.ToInt32("0" + dr["startnumber"]))
                                row["first_startnumber"] = dr["startnumber"];
                            if (Convert.ToInt32("0" + row["last_startnumber"]) < Convert.ToInt32("0" + dr["startnumber"]))
                                row["last_startnumber"] = dr["startnumber"];
                            if (Convert.ToDateTime(row["first_starttime"]) > Convert.ToDateTime(dr["starttime"]))
                                row["first_starttime"] = dr["starttime"];

                            // lastStartTime holds the start time of the class's previous imported
                            // athlete. The interval is this athlete's start minus that one, e.g.
                            // 10:00:30 - 10:00:00 gives 30 seconds.
                            TimeSpan ts = Convert.ToDateTime(dr["starttime"]) - Convert.ToDateTime(lastStartTime[row["Klassenavn"].ToString()]);
                            // The interval is overwritten for each athlete, so a class keeps the
                            // gap between its last two imported starts. A class with a single
                            // athlete keeps a null interval and null parallel starts.
                            row["start_interval"] = (int)ts.TotalSeconds;
                            // Matched and new classes alike get check_type 1, and parallel_starts
                            // is set to 1 once a class has a second athlete.
                            row["check_type"] = 1;
                            row["parallel_starts"] = 1;
                            lastStartTime[row["Klassenavn"].ToString()] = dr["starttime"].ToString();
                            break;
                        }
                    }
                    // A new class starts with this athlete as its first and last start number and
                    // its first start time.
                    if (!added)
                    {
                        DataRow row = classesTable.NewRow();
                        row["Klassenavn"] = personer[i].Attributes["klasse"].Value;
                        row["first_startnumber"] = dr["startnumber"];
                        row["last_startnumber"] = dr["startnumber"];
                        row["first_starttime"] = dr["starttime"];
                        row["check_type"] = 1;
                        lastStartTime[row["Klassenavn"].ToString()] = dr["starttime"].ToString();
                        classesTable.Rows.Add(row);
                    }
                    // Lets the form repaint and update the progress bar, since the import runs on
                    // the UI thread.
                    Application.DoEvents();
                }
                // The class table is cleared again before the grouped rows are copied in. The copy
                // leaves out the class name and sets check_type to 1.
                race.Tables["class"].Clear();
                foreach (DataRow row in classesTable.Rows)
                {
                    DataRow dr = race.Tables["class"].NewRow();
                    dr["first_startnumber"] = row["first_startnumber"];
                    dr["last_startnumber"] = row["last_startnumber"];
                    dr["first_starttime"] = row["first_starttime"];
                    dr["start_interval"] = row["start_interval"];
                    dr["parallel_starts"] = row["parallel_starts"];
                    // Columns not set here, such as red_grp, stay null, so every imported class is
                    // sent as a 'C' packet.
                    dr["check_type"] = 1;
                    race.Tables["class"].Rows.Add(dr);
                }
                dataGridView1.AllowUserToAddRows = dataGridView2.AllowUserToAddRows = true;
                dataGridView1.CellValueChanged += this.dataGridView1_CellValueChanged;
                dataGridView1.RowsAdded += this.dataGridView1_RowsAdded;
                // The finished bar stays visible for half a second, with the UI thread blocked,
                // before it is hidden.
                Thread.Sleep(500);
                toolStripProgressBar1.Visible = false;
                refill_tags();
            }
        }

        /// <summary>
        /// Builds athlete and class rows in the DataSet passed as the argument, reporting progress
        /// through the BackgroundWorker in the sender. It sets no intervals, check type or parallel
        /// starts. It unhooks only CellValueChanged, while bw_RunWorkerCompleted hooks both grid
        /// handlers back.
        /// </summary>
        void bw_DoWork(object sender, DoWorkEventArgs e)
        {
          
            BackgroundWorker worker = sender as BackgroundWorker;
            // Do not access the form's BackgroundWorker reference directly.
            // Instead, use the reference provided by the sender parameter.
            DataSet ds = e.Argument as DataSet;
            this.dataGridView1.CellValueChanged -= this.dataGridView1_CellValueChanged;
            // Same grouping scheme as openeTimingFile_FileOk: a cloned class table with an extra
            // name column used only for matching.
            DataTable classesTable = ds.Tables["class"].Clone();
            classesTable.Columns.Add("Klassenavn", typeof(string));

            XmlDocument doc = new XmlDocument();
            doc.Load(openeTimingFile.FileName);
            XmlNodeList personer = doc.GetElementsByTagName("start");
            for (int i = 0; i < personer.Count; i++)
            {
                worker.ReportProgress((i * 100) / personer.Count);
                
                DataRow dr = ds.Tables["athlete"].NewRow();
                dr["firstname"] = personer[i].Attributes["fornavn"].Value;
                dr["startnumber"] = personer[i].Attributes["startno"].Value;
                dr["lastname"] = personer[i].Attributes["etternavn"].Value;
                dr["starttime"] = personer[i].Attributes["starttid"].Value;
                // Unlike the import above, a missing "ecard" or "ecard2" attribute throws here,
                // because .Value is read from a null attribute.
                dr["tagnumber"] = Convert.ToInt32("0" + personer[i].Attributes["ecard"].Value);
                dr["tagnumber2"] = Convert.ToInt32("0" + personer[i].Attributes["ecard2"].Value);
                ds.Tables["athlete"].Rows.Add(dr);
                bool added = false;
                foreach (DataRow row in classesTable.Rows)
                {
                    if (row["Klassenavn"].ToString() == personer[i].Attributes["klasse"].Value)
                    {
                        added = true;
                        if (Convert.ToInt32("0" + row["first_startnumber"]) > Convert.ToInt32("0" + dr["startnumber"]))
                            row["first_startnumber"] = dr["startnumber"];
                        if (Convert.ToInt32("0" + row["last_startnumber"]) < Convert.ToInt32("0" + dr["startnumber"]))
                            row["last_startnumber"] = dr["startnumber"];
                        if (Convert.ToDateTime(row["first_starttime"]) > Convert.ToDateTime(dr["starttime"]))
                            row["first_starttime"] = dr["starttime"];
                        break;
                    }
                    if (worker.CancellationPending == true)
                    {
                        e.Cancel = true;
                        break;
                    }
                }
                if (!added)
                {
                    DataRow row = classesTable.NewRow();
                    row["Klassenavn"] = personer[i].Attributes["klasse"].Value;
                    row["first_startnumber"] = dr["startnumber"];
                    row["last_startnumber"] = dr["startnumber"];
                    row["first_starttime"] = dr["starttime"];
                    classesTable.Rows.Add(row);
                }
                Application.DoEvents();
            }
            // Copies the grouped classes into the argument's class table without the name column.
            ds.Tables["class"].Clear();
            foreach (DataRow row in classesTable.Rows)
            {
                DataRow dr = ds.Tables["class"].NewRow();
                dr["first_startnumber"] = row["first_startnumber"];
                dr["last_startnumber"] = row["last_startnumber"];
                dr["first_starttime"] = row["first_starttime"];
                dr["start_interval"] = row["start_interval"];
                ds.Tables["class"].Rows.Add(dr);
            }
        }

        void bw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            toolStripProgressBar1.Value = e.ProgressPercentage;
        }
        /// <summary>
        /// Shows the outcome on the progress bar, rebuilds the tag list only on success, hooks both
        /// grid handlers back, and hides the bar after a 500 ms pause.
        /// </summary>
        void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Cancelled)
                toolStripProgressBar1.Text = "Canceled!";
            else if (e.Error != null)
                toolStripProgressBar1.Text = "Error: " + e.Error.Message;
            else
            {
                toolStripProgressBar1.Text = "Done!";
                refill_tags();
            }
            dataGridView1.CellValueChanged += this.dataGridView1_CellValueChanged;
            dataGridView1.RowsAdded += this.dataGridView1_RowsAdded;
            Thread.Sleep(500);
            toolStripProgressBar1.Visible = false;
        }
        private void dataGridView2_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
        }

        private void tabControlET6_Enter(object sender, EventArgs e)
        {
        }

        private void tabPageClasses_Enter(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Adding a class row rebuilds the tag list as well, although it only reads the athletes.
        /// </summary>
        private void dataGridView2_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            refill_tags();
        }

        /// <summary>
        /// The count includes the grid's empty new-row line, so the warning comes up once 32 class
        /// rows are followed by that line.
        /// </summary>
        private void dataGridView2_UserAddedRow(object sender, DataGridViewRowEventArgs e)
        {
            if (dataGridView2.Rows.Count > 32)
                MessageBox.Show("MAX 32 classes!!!!!");
        }

        private void importToolStripMenuItem_Click(object sender, EventArgs e)
        {
            openeTimingFile.ShowDialog();
        }

        /// <summary>
        /// Sends every athlete's start time as plain text between "RECVLIST" and "PUREND", without
        /// binary mode or ACKs. Each line is echoed to the log.
        /// </summary>
        private void starttimesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            richTextBoxLog.AppendText("Sending StartTimes\n");
            richTextBoxLog.ScrollToCaret();
            // Each command waits 5 ms per character, so a long start list holds the UI thread for
            // a while.
            SendCommand("RECVLIST\r\n");                     // start
            for (int ind = 0; ind < race.Tables["athlete"].Rows.Count; ind++)
            {
                DataRow row = race.Tables["athlete"].Rows[ind];
                DateTime dt = Convert.ToDateTime(row["starttime"]);
                // Example: start number 15 at 09:30:00 sends "15;09:30:00;" followed by CR LF. A
                // null start time throws and stops the loop.
                SendCommand(row["startnumber"]+";"+dt.ToString("HH:mm:ss") + ";\r\n");
                richTextBoxLog.AppendText(row["startnumber"] + ";" + dt.ToString("HH:mm:ss") + "\n");
                richTextBoxLog.ScrollToCaret();
            }
            SendCommand("PUREND\r\n");                       // End of list
            richTextBoxLog.AppendText("Finish Sending StartTimes\n");
            richTextBoxLog.ScrollToCaret();
        }

        /// <summary>
        /// Closes the port and unhooks DataReceived before the form goes away, so no reply is
        /// handled on the serial thread after that.
        /// </summary>
        private void FenvaLor_FormClosing(object sender, FormClosingEventArgs e)
        {
            closeSerial();
        }
    }
}
