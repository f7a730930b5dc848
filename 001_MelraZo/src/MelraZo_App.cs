/*
 * Handles the per-device work for XENAX controllers listed in the grid. It parses TDOL answers
 * into bit strings, reads version texts over a TCP stream, changes IP settings over UDP on
 * parallel tasks, uploads a web application cut out of a package file over TFTP, and keeps grid
 * edits in step with the row objects. When an IP change starts, the background worker picks the
 * ticked Online rows and marks them Busy. It runs setNewIP for each row on its own task, then sets
 * the shared setIPFinish flag. From then on the click, hover and enter handlers treat the new
 * address as the link and stop starting edits. The grid handlers set NewIPAddress, SubNetMask,
 * Select, UseFDCommand and UseC2Command, and setNewIP reads these to choose its packets.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using MelraZo;
using System.Collections.Generic;
using XENAX_Ethernet_Installer;
using Tftp.Net;
using System.Collections;
using TransferXENAXData;

namespace MelraZo
{
    public partial class MelraZo_App : Form
    {
        #region Methoden
        /// <summary>
        /// process the received answer of CANopen command TDOL of the Power Boxes connected
        /// </summary> 
        /// <param name="data"></param>
        /// <returns></returns>
        private XenaxData.commandAnswerTDOL processDataTDOL(string data)
        {
            // Fields are read by fixed position after splitting, so the answer must hold at least
            // ten separated fields; a shorter answer throws IndexOutOfRangeException and
            // non-numeric text throws FormatException.
            String[] values;
            // Carriage return, line feed and the prompt character are separators too, so any of
            // them at the end of the answer forms its own empty entries and does not stick to a
            // value.
            char[] value_sep = { ',', '\r', '\n', '>' };
            XenaxData.commandAnswerTDOL commandAnswerTDOL;
            commandAnswerTDOL = new XenaxData.commandAnswerTDOL();

            commandAnswerTDOL.cmdAnswerTDOL = data;

            // Positions used: 0 position, 1 temperature, 2 TPSR hex, 5 inputs hex, 6 outputs hex,
            // 7 CANopen control word hex, 8 status word hex, 9 error text.
            values = data.Split(value_sep);
            commandAnswerTDOL.motPosition = Convert.ToInt32(values[0]);
            commandAnswerTDOL.motTemp = Convert.ToInt32(values[1]);
            // Each hex digit becomes four binary characters, e.g. "1A" gives "0001" plus "1010" =
            // "00011010".
            commandAnswerTDOL.tpsr = string.Join(string.Empty, values[2].Select(c => Convert.ToString(Convert.ToInt32(c.ToString(), 16), 2).PadLeft(4, '0')));
            // The first six bit characters are dropped, so "00011010" becomes "10".
            commandAnswerTDOL.tpsr = commandAnswerTDOL.tpsr.Remove(0, 6);
            // The bytes are the UTF-8 codes of the characters '0' and '1' (0x30 and 0x31), one
            // byte per bit, not packed bits.
            commandAnswerTDOL.tpsrByte = Encoding.UTF8.GetBytes(commandAnswerTDOL.tpsr);
            commandAnswerTDOL.inputs = string.Join(string.Empty, values[5].Select(c => Convert.ToString(Convert.ToInt32(c.ToString(), 16), 2).PadLeft(4, '0')));
            commandAnswerTDOL.outputs = values[6];
            // An outputs field longer than two characters loses its first six hex characters
            // before expansion, e.g. "00000012" becomes "12" and then "00010010"; such a field
            // must then be at least six characters long or Remove throws.
            if ((values[6].Length) > 2)
            {
                values[6] = values[6].Remove(0, 6);
            }
            commandAnswerTDOL.outputs = string.Join(string.Empty, values[6].Select(c => Convert.ToString(Convert.ToInt32(c.ToString(), 16), 2).PadLeft(4, '0')));
            commandAnswerTDOL.canOpenControlWord = string.Join(string.Empty, values[7].Select(c => Convert.ToString(Convert.ToInt32(c.ToString(), 16), 2).PadLeft(4, '0')));
            // As with tpsrByte, each element is the character code of one bit, so a 16-bit word
            // gives 16 bytes.
            commandAnswerTDOL.canOpenControlWordByte = Encoding.UTF8.GetBytes(commandAnswerTDOL.canOpenControlWord);
            commandAnswerTDOL.canOpenStatusWord = string.Join(string.Empty, values[8].Select(c => Convert.ToString(Convert.ToInt32(c.ToString(), 16), 2).PadLeft(4, '0')));
            commandAnswerTDOL.canOpenStatusWordByte = Encoding.UTF8.GetBytes(commandAnswerTDOL.canOpenStatusWord);
            // The error field is kept as raw text with no conversion.
            commandAnswerTDOL.Error = values[9];
            return commandAnswerTDOL;
        }

        /// <summary>
        /// communicates with XENAX devices over TCP/IP connection (ver, verb, stver, vers, verl, verf)
        /// </summary>
        /// <param name="networkStream"></param>
        /// <param name="tempVersionInfos"></param>
        /// <returns></returns>
        private XenaxData.versionInfos getVersionInfos(NetworkStream networkStream, XenaxData.versionInfos tempVersionInfos)
        {
            // Colon and space split every word of a reply into its own item, so the fixed indexes
            // below count words and any empty entries between separators; they only match the
            // exact reply layout of each command.
            char[] separators = { ',', '>', ':', ' ', '\r', '\n' };

            // Commands are sent one after another on the same stream, and each reply is split
            // before the next is sent; a reply whose first item is "?" leaves that field of the
            // passed-in object as it was.
            string[] items = sendCmd("ver", networkStream, false).Split(separators);
            if (items[0] != "?")
            {
                tempVersionInfos.versionFW = items[5];
            }

            items = sendCmd("verb", networkStream, false).Split(separators);
            if (items[0] != "?")
            {
                // Software, hardware, type and hardware-ID of the bus module are taken from items
                // 18, 23, 9 and 13 of the same reply.
                tempVersionInfos.versionBMSW = items[18];
                tempVersionInfos.versionBMHW = items[23];
                // Item 9 is parsed as a hex byte, e.g. "1F" gives 31, and that number is handed to
                // XenaxData.getBusModulType.
                tempVersionInfos.versionBMType = XenaxData.getBusModulType(Convert.ToByte(items[9], 16));
                tempVersionInfos.versionBMHWID = items[13];
            }

            items = sendCmd("vers", networkStream, false).Split(separators);
            if (items[0] != "?")
            {
                tempVersionInfos.versionSMU = items[4];
            }

            items = sendCmd("verl", networkStream, false).Split(separators);
            if (items[0] != "?")
            {
                // Empty entries are removed and the last remaining item is taken, so the number of
                // words before the version does not matter.
                items = items.Where(value => value != "").ToArray();
                tempVersionInfos.versionLoader = items[items.Length - 1].Trim();     //take last on the list
            }

            items = sendCmd("stver", networkStream, false).Split(separators);
            if (items[0] != "?")
            {
                // Same fixed-position reading as the "vers" reply, index 4.
                tempVersionInfos.versionSignateq = items[4];
            }

            items = sendCmd("verf", networkStream, false).Split(separators);
            if (items[0] != "?")
            {
                items = items.Where(value => value != "").ToArray();
                // Same last-item rule as for "verl".
                tempVersionInfos.versionCoProcessor = items[items.Length - 1].Trim();   //take last on the list
            }

            return tempVersionInfos;
        }
        #endregion

        #region Event Methoden
        /// <summary>
        /// backgroundworker to send changes to the XENAX devices
        /// </summary>  
        private void backgroundWorkerSetIP_DoWork(object sender, DoWorkEventArgs e)
        {
            int countRows;
            int j;
            // The query is lazy: it is evaluated once by Count and again by the foreach, so both
            // see the rows that are ticked and Online at that moment.
            IEnumerable<XenaxData> listOnlineRows = listXenax.Where(row => row.Select == true && row.State == XenaxData.XenaxState.Online);
            countRows = listOnlineRows.Count();
            // With nothing ticked and online the worker ends here without setting setIPFinish.
            if (countRows <= 0)
            {      //return if no Row is selected
                return;
            }
            // Tasks are stored from the last slot down to slot 0; the order does not affect
            // WaitAll.
            j = countRows - 1;
            Task[] tasks = new Task[countRows];     // create threads for all selected devices
            foreach (XenaxData row in listOnlineRows)
            {
                // Marking the row Busy before its task starts shows it is in work; the filter has
                // already checked this row, so the loop still visits every counted row.
                row.State = XenaxData.XenaxState.Busy;
                // Each row object is passed as the task state, so setNewIP runs on thread-pool
                // threads and must reach the grid through Invoke.
                tasks[j] = Task.Factory.StartNew(setNewIP, row);
                j--;
            }
            // Blocks the worker thread, not the UI thread; an exception escaping setNewIP is
            // rethrown here wrapped in an AggregateException.
            Task.WaitAll(tasks);    // Wait until all threads has finished
            // Set only after every task has ended; the grid handlers read it to switch links to
            // the new addresses.
            setIPFinish = true;
        }

        private void backgroundWorkerSetIP_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs on the UI thread after DoWork, so controls can be changed directly here.
            progressBar.Style = ProgressBarStyle.Continuous;
            activateViewElement();
            this.Cursor = Cursors.Default;
            // Every row is visited, from last to first, whether displayed or not.
            int j = dataGridView.RowCount;
            j--;
            for (; j >= 0; j--)
            {
                // The cast needs a non-null bool in every Select cell of the grid.
                if ((bool)dataGridView.Rows[j].Cells["Select"].Value == true)
                {
                    // A processed row is unticked and made read-only, so it cannot be edited or
                    // selected for another change.
                    dataGridView.Rows[j].Cells["Select"].Value = false;
                    dataGridView.Rows[j].ReadOnly = true;
                }
            }
        }

        /// <summary>
        /// sets the new IP address of the XENAX devices over UDP/IP
        /// </summary>
        /// <param name="row">object from SortableList representing the selected device</param>
        private void setNewIP(Object row)
        {
            UdpClient udpClient;
            int countPing = 0;
            XenaxData localRow = (XenaxData)row;
            byte[] responseData;
            byte[] sendDataF9;
            // sendDataD2 and sendDataF9 refer to the row's stored answer arrays, so the header and
            // field writes below change those arrays in the row itself.
            byte[] sendDataD2 = localRow.CmdAnswerD2;
            byte[] sendData;
            bool useAutoIP = false;
            updateTableStatusCallback updateTableStatusDelegate = new updateTableStatusCallback(updateTableStatus);
            // Without a UDP client the row is shown as Error and nothing is sent.
            if ((udpClient = getUdpClient(true)) == null)
            {
                localRow.State = XenaxData.XenaxState.Error;
                dataGridView.Invoke(updateTableStatusDelegate, new object[] { localRow });
                return;
            }

            string addr;
            // An empty NewIPAddress keeps the current address; useAutoIP then selects the FA
            // header instead of FD.
            if (string.IsNullOrEmpty(localRow.NewIPAddress))
            {
                addr = localRow.IpAddress;
                useAutoIP = true;
            }
            else
            {
                addr = localRow.NewIPAddress;
            }
            // IPAddress.Parse throws FormatException for text that is not an address, such as a
            // prefilled "a.b.c.x" entry; this call is outside the try blocks.
            Buffer.BlockCopy(IPAddress.Parse(addr).GetAddressBytes(), 0, localRow.CmdSetIpFC.newIPAddress, 0, 4);
            // Bytes 4 and 5 of the six-byte MAC address are copied; they are the device-specific
            // part of the FC broadcast packet.
            Buffer.BlockCopy(localRow.CmdAnswerF7.macAddress, 4, localRow.CmdSetIpFC.macAddressPart, 0, 2);

            sendDataF9 = localRow.CmdAnswerF9;
            IPAddress newAddress = new IPAddress(localRow.CmdSetIpFC.newIPAddress);
            IPEndPoint localEndPoint = new IPEndPoint(IPAddress.Any, 0);
            IPEndPoint broadcastEndPoint = new IPEndPoint(IPAddress.Broadcast, UDP_CONFIG_SOCKET);
            IPEndPoint sendIPEP = new IPEndPoint(IPAddress.Parse(localRow.IpAddress), UDP_CONFIG_SOCKET);
            IPEndPoint newIPEP = new IPEndPoint(newAddress, UDP_CONFIG_SOCKET);
            // A Receive that waits longer than 5000 ms throws a SocketException with code
            // TimedOut.
            udpClient.Client.ReceiveTimeout = 5000;
            // The F9-based packet is used when grid edits set UseFDCommand or UseC2Command's
            // companion flag, when SetManual is set, or for type Tvi36V5; otherwise an FC
            // broadcast is sent.
            if (localRow.UseFDCommand ||localRow.SetManual|| localRow.Type=="Tvi36V5") // in case of Tvi36V5, the only way to set IP is using FD command
            {
                if (useAutoIP)
                {
                    // The first four bytes of the stored F9 answer are replaced by the command
                    // header, turning the answer into a set command.
                    Buffer.BlockCopy(sendCommandFA, 0, sendDataF9, 0, 4);
                }
                else
                {
                    Buffer.BlockCopy(sendCommandFD, 0, sendDataF9, 0, 4);
                }
                // Layout written here: bytes 4..7 new address, byte 10 host bits from the subnet
                // mask.
                Buffer.BlockCopy(localRow.CmdSetIpFC.newIPAddress, 0, sendDataF9, 4, 4);
                // BitConverter returns four bytes of the int, and only the first is copied, which
                // is the least significant byte on little-endian machines.
                Buffer.BlockCopy(BitConverter.GetBytes(getHostBits(localRow.SubNetMask)), 0, sendDataF9, 10, 1);
                if (localRow.IsXPort)
                {
                    if (localRow.UseC2Command)
                    {
                        // The C2 packet reuses the stored D2 answer with a new header; the name
                        // goes at offset 97.
                        Buffer.BlockCopy(sendCommandC2noReboot, 0, sendDataD2, 0, 4);
                        byte[] cbNamen = Encoding.UTF8.GetBytes(localRow.Namen);
                        // Resize pads a short UTF-8 name with zero bytes or cuts a long one to 32
                        // bytes, which can split a multi-byte character.
                        Array.Resize(ref cbNamen, 32);
                        Buffer.BlockCopy(cbNamen, 0, sendDataD2, 97, cbNamen.Length);
                    }
                    // XPort layout: gateway at bytes 16..19 and the first two BitConverter bytes
                    // of the socket port at 24..25.
                    Buffer.BlockCopy(localRow.CmdAnswerF9xPort.gwAddress, 0, sendDataF9, 16, 4);
                    Buffer.BlockCopy(BitConverter.GetBytes(localRow.CmdAnswerF9xPort.socketPort), 0, sendDataF9, 24, 2);
                }
                else
                {
                    // For other devices the gateway is also at 16..19, but port and baud rate
                    // follow as big-endian four-byte values.
                    Buffer.BlockCopy(localRow.CmdAnswerF9Xvi48.gwAddress, 0, sendDataF9, 16, 4);
                    // Reversing the BitConverter output makes the value big-endian; for a 32-bit
                    // port 10001 (0x2711) the bytes written are 00 00 27 11.
                    byte[] cbTempbytes = BitConverter.GetBytes(localRow.CmdAnswerF9Xvi48.socketport);
                    Array.Reverse(cbTempbytes);
                    Buffer.BlockCopy(cbTempbytes, 0, sendDataF9, 20, 4);
                    cbTempbytes = BitConverter.GetBytes(localRow.CmdAnswerF9Xvi48.serialBaudrate);
                    Array.Reverse(cbTempbytes);
                    Buffer.BlockCopy(cbTempbytes, 0, sendDataF9, 24, 4);
                    cbTempbytes = Encoding.UTF8.GetBytes(localRow.Namen);
                    Array.Resize(ref cbTempbytes, 32);
                    // The name is placed at offset 80, padded or cut to 32 bytes as above.
                    Buffer.BlockCopy(cbTempbytes, 0, sendDataF9, 80, cbTempbytes.Length);
                }
                try
                {
                    // For XPort with a name change the C2 packet goes first, and its answer must
                    // carry 0xB2 at byte 3 before the F9 packet is sent.
                    if (localRow.UseC2Command && localRow.IsXPort)
                    {
                        udpClient.Send(sendDataD2, sendDataD2.Length, sendIPEP);
                        responseData = udpClient.Receive(ref localEndPoint);
                        if (responseData[3] != 0xB2)
                        {
                            throw new WrongCommandException("Wrong command C2 answer");
                        }
                    }
                     udpClient.Send(sendDataF9, sendDataF9.Length, sendIPEP);
                     responseData = udpClient.Receive(ref localEndPoint);
                     // Byte 3 must be 0xFB; byte 2 is then a result code in which 0x00 means
                     // accepted.
                     if (responseData[3] != 0xFB)
                     {
                         throw new WrongCommandException("Wrong command FD answer");
                     }
                     // The single values 0x08, 0x04, 0x02 and 0x01 each name one rejected field;
                     // any other nonzero value, such as 0x03, is reported as several malconfigured
                     // values.
                     switch(responseData[2])
                     {
                         case 0x00:                                                // Command FD ok
                             {
                                 int j = 0;
                                 // The ping result only waits for the device: the loop calls
                                 // TryPing at most 21 times (j from 0 to 20) and then goes on
                                 // whether it succeeded or not.
                                 while (!localRow.TryPing(null))
                                 {
                                     if (j >= 20)
                                     {
                                         break;
                                     }
                                     j++;
                                 }
                                 break;
                             }
                         case 0x08:
                             throw new WrongCommandException("Invalid IP address for USB-Ethernet");
                         case 0x04:
                             throw new WrongCommandException("Invalid UART Baudrate");
                         case 0x02:
                             throw new WrongCommandException("Invalid subnet mask");
                         case 0x01:
                             throw new WrongCommandException("Invalid socket number");
                         default:
                             throw new WrongCommandException("Several values are malconfigured");
                     }
                 }
                 catch (Exception e)
                 {
                     // Every exception in this block, including the WrongCommandException checks,
                     // marks the row Error and closes the client.
                     localRow.State = XenaxData.XenaxState.Error;
                     dataGridView.Invoke(updateTableStatusDelegate, new object[] { localRow });
                     udpClient.Close();
                     if (e is SocketException)
                     {
                         SocketException ex = e as SocketException;
                         // TimedOut is the receive timeout, set to 5000 ms above, so it is
                         // reported as an unreachable controller.
                         if (ex.SocketErrorCode == SocketError.TimedOut)
                         {
                             GUIHelper.ShowError("Controller not reachable, no change executed");
                         }
                         else
                         {
                             GUIHelper.ShowError(ex.Message);
                         }
                         // On an error the method returns here, so the ping and F7 check below are
                         // skipped; the UDP client is closed above.
                         return;
                     }
                     else
                     {
                         // Invoke is needed because this runs on a task thread; non-socket errors
                         // go to the detail box instead of a dialog.
                         this.Invoke((MethodInvoker)(() => richTextBoxErrorDetail.AppendText(">Error: \"" + e.Message + "\" from IP: " + localRow.IpAddress + "\r\n")));
                         return;
                     }
                 }
             }
            else  // use FC command only
            {
                // XPort devices get the FC header, others the no-reboot variant.
                sendData = localRow.IsXPort ? sendCommandFC : sendCommandFCnoReboot; //do we want to reboot the device?
                // FC packet layout: bytes 0..3 header, 4..11 cmdIPSetup, 14..15 the MAC bytes,
                // 16..19 the new address.
                Buffer.BlockCopy(sendData, 0, localRow.CmdSetIpFC.sendData, 0, 4);
                Buffer.BlockCopy(cmdIPSetup, 0, localRow.CmdSetIpFC.sendData, 4, 8);
                Buffer.BlockCopy(localRow.CmdSetIpFC.macAddressPart, 0, localRow.CmdSetIpFC.sendData, 14, 2);
                Buffer.BlockCopy(localRow.CmdSetIpFC.newIPAddress, 0, localRow.CmdSetIpFC.sendData, 16, 4);
                // The packet is sent to the broadcast address and no answer is read in this
                // branch.
                udpClient.Send(localRow.CmdSetIpFC.sendData, localRow.CmdSetIpFC.sendData.Length, broadcastEndPoint);
            }
            //ping to check whether communication is running
            countPing = 0;
            // Pings the address at least once and up to 20 times; countPing reaches 21 only on
            // failure.
            do
            {
                countPing++;
            } while (countPing <= 20 && !localRow.TryPing(addr));
            // countPing above 20 means all pings failed; resetting it to 0 keeps the finally block
            // from overwriting NotReachable with ConfigChange.
            if (countPing > 20)
            {
                localRow.State = XenaxData.XenaxState.NotReachable;
                countPing = 0;
            }
            //poll for changed IP-Address
            sendData = localRow.IsXPort ? sendCommandF6noReboot : sendCommandF2noReboot;
            try
            {
                udpClient.Send(sendData, sendCommandF6noReboot.Length, newIPEP);
                responseData = udpClient.Receive(ref localEndPoint);
                if (responseData[3] != 0xF7)
                {
                    throw new WrongCommandException("Could not retrieve command answer F7");
                }
            }
            catch (SocketException ex)
            {
                // AddressNotAvailable means the address is not valid on any local network card; this
                // is only logged and the state is left unchanged.
                if (ex.SocketErrorCode == SocketError.AddressNotAvailable)
                {
                    this.Invoke((MethodInvoker)(() => richTextBoxErrorDetail.AppendText(">Info:  Check Network Interface Card. IP " + addr + " is not reachable.\r\n")));
                }
                else if (ex.SocketErrorCode != SocketError.TimedOut)
                {
                    // A socket error other than a timeout or AddressNotAvailable marks the row
                    // Error and clears countPing.
                    localRow.State = XenaxData.XenaxState.Error;
                    countPing = 0;
                    GUIHelper.ShowError(ex.Message);
                }
            }
            catch (Exception e)
            {
                // This includes a WrongCommandException for an answer without 0xF7.
                localRow.State = XenaxData.XenaxState.Error;
                countPing = 0;
                GUIHelper.ShowError(e.Message + " from IP: " + localRow.IpAddress);
            }
            finally
            {
                // countPing stays above zero when a ping succeeded and no error branch cleared it,
                // e.g. success on the third ping leaves 3; a poll timeout also keeps it, so the
                // row still becomes ConfigChange.
                if (countPing > 0)
                {
                    localRow.State = XenaxData.XenaxState.ConfigChange;
                }
                dataGridView.Invoke(updateTableStatusDelegate, new object[] { localRow });
                udpClient.Close();
            }
        }

        /// <summary>
        /// disassembles and uploads *.xapps to the XENAX devices
        /// </summary> 
        /// <param name="startObj">object from SortableList representing the selected device included in an additional wrapper class</param>
        private void updateWebMotion(object startObj)
        {
            // The wrapper carries the row, the selected file names, the upload length and the wait
            // handle that the TFTP handlers share.
            loadDataStartObj threadData = (loadDataStartObj)startObj;
            updateTableStatusCallback updateTableStatusDelegate = new updateTableStatusCallback(updateTableStatus);
            // The upload targets the remote file name "WEB1" at the device's current address.
            ITftpTransfer tftpTransfer = new TftpClient(threadData.row.IpAddress).Upload("WEB1");
            // searchCoBStart closes this file stream in both of its outcomes.
            Stream stream = new FileStream(threadData.fileName[0][0], FileMode.Open, FileAccess.Read, FileShare.Read);
            // The extracted application is written to this memory stream; searchCoBStart rewinds
            // it to the start on success.
            Stream streamWEB = new MemoryStream();
            //prepare file
            if (searchCoBStart(stream, streamWEB))
            {
                // Set events
                tftpTransfer.OnProgress += new TftpProgressHandler(tftp_transfer_OnProgress);
                // The three handlers find this upload's data again through UserContext.
                tftpTransfer.OnFinished += new TftpEventHandler(tftp_transfer_OnFinished);
                tftpTransfer.OnError += new TftpErrorHandler(tftp_transfer_OnError);
                tftpTransfer.TransferMode = TftpTransferMode.octet;
                // Each upload keeps its own length, so parallel uploads of different sizes report
                // progress against their own package.
                threadData.streamLength = streamWEB.Length;
                // Each progress, finish or error callback casts UserContext back to this wrapper.
                tftpTransfer.UserContext = threadData;
                threadData.row.State = XenaxData.XenaxState.WmUpdate;
                threadData.row.Progress = 0;
                dataGridView.Invoke(updateTableStatusDelegate, new object[] { threadData.row });
                tftpTransfer.Start(streamWEB);
                // Blocks this task until OnFinished or OnError sets the event.
                threadData.transFinishEv.WaitOne();
                // The second update shows the final state set by the handler that released the
                // wait.
                dataGridView.Invoke(updateTableStatusDelegate, new object[] { threadData.row });
            }
            else
            {
                // A package without the "CoB1" marker is not uploaded and the row shows ErrorWM.
                threadData.row.State = XenaxData.XenaxState.ErrorWM;
                dataGridView.Invoke(updateTableStatusDelegate, new object[] { threadData.row });
            }
            streamWEB.Close();
        }
        /// <summary>
        /// picks Webmotion application out of *.xapps file
        /// </summary> 
        /// <param name="lxiFile">a *.xapps file</param>
        /// <param name="cobFile">file to save Web Motion application to</param>
        /// <returns></returns>
        private bool searchCoBStart(Stream lxiFile, Stream cobFile)
        {
            // The marker searched for is the four characters "CoB1", matched byte by byte.
            char[] cobStart = ['C', 'o', 'B', '1'];
            // counter is how many marker characters have matched in a row.
            int counter = 0;
            do
            {
                if (Convert.ToChar(lxiFile.ReadByte()).Equals(cobStart[counter]))
                {
                    // The last marker character has matched, so the whole marker has been found.
                    if (counter == cobStart.Length - 1)
                    {
                        // Steps back over the marker so it is copied too; a marker starting at
                        // offset 100 leaves the position at 104 here and seeks back to 100.
                        lxiFile.Seek((lxiFile.Position - (cobStart.Length)), SeekOrigin.Begin);
                        lxiFile.CopyTo(cobFile);
                        cobFile.Seek(0, SeekOrigin.Begin);
                        lxiFile.Close();
                        return true;
                    }
                    counter++;
                }
                else
                {
                    // A mismatch after a partial match reads this byte again as a possible first
                    // 'C', so a run like "CCoB1" is found.
                    if (counter > 0)
                        lxiFile.Seek(-1, SeekOrigin.Current);
                    counter = 0;
                }
            } while (lxiFile.Position < lxiFile.Length);
            lxiFile.Close();
            return false;
        }

        private void tftp_transfer_OnProgress(ITftpTransfer transfer, TftpTransferProgress progress)
        {
            loadDataStartObj tempObj = (loadDataStartObj)transfer.UserContext;
            // Percentage of this upload's own length, e.g. 5120 of 20480 bytes gives 25; only the
            // row value changes here and no grid call is made.
            tempObj.row.Progress = (int)((progress.TransferredBytes * 100) / tempObj.streamLength);
        }

        private void tftp_transfer_OnError(ITftpTransfer transfer, TftpTransferError error)
        {
            loadDataStartObj startObj = (loadDataStartObj)transfer.UserContext;
            // TFTP events arrive off the UI thread, so the detail box is changed through Invoke.
            this.Invoke((MethodInvoker)(() => richTextBoxErrorDetail.Visible = true));
            this.Invoke((MethodInvoker)(() => richTextBoxErrorDetail.AppendText(">Error: From " + startObj.row.IpAddress + ":  " + error.ToString() + Environment.NewLine)));
            // ErrorWM stays on the row, and setting the event lets updateWebMotion show it.
            startObj.row.State = XenaxData.XenaxState.ErrorWM;
            startObj.transFinishEv.Set();
        }
        private void tftp_transfer_OnFinished(ITftpTransfer transfer)
        {
            loadDataStartObj startObj = (loadDataStartObj)transfer.UserContext;
            // Setting the event releases the WaitOne in updateWebMotion, which then shows this
            // state.
            startObj.row.State = XenaxData.XenaxState.WebMotionUpdateFinish;
            startObj.transFinishEv.Set();
        }
        private void dataGridView_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // Only the Select check box column is committed at once.
            if (!dataGridView.Columns[dataGridView.CurrentCell.ColumnIndex].Name.Equals("Select"))
            {
                return;
            }
            if (dataGridView.IsCurrentCellDirty)
            {
                // Committing on each click raises CellValueChanged immediately instead of when the
                // cell is left.
                dataGridView.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        private void dataGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            XenaxData row = (XenaxData)dataGridView.Rows[e.RowIndex].DataBoundItem;
            // Only Select changes on rows whose Status cell background is White are handled here.
            if ((dataGridView.Columns[e.ColumnIndex].Name == "Select") && (dataGridView.Rows[e.RowIndex].Cells["Status"].Style.BackColor == Color.White))
            {
                // Unticking clears the proposed address and any red marks on the address and mask
                // cells.
                if (!((bool)dataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Value))
                {
                    dataGridView.Rows[e.RowIndex].Cells["NewIPAddress"].Style.BackColor = Color.White;
                    dataGridView.Rows[e.RowIndex].Cells["SubNetMask"].Style.BackColor = Color.White;
                    row.NewIPAddress = string.Empty;
                    // The header box is cleared only when no row in the grid is ticked.
                    if (dataGridView.Rows.Cast<DataGridViewRow>().All(row => (bool)row.Cells["Select"].Value == false))
                    {
                        headerCheckBox.Checked = false;
                    }
                }
                else if (((bool)dataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Value == true) && (row.State == XenaxData.XenaxState.Online))
                {
                    byte[] ab = row.IpEndpoint.Address.GetAddressBytes();
                    row.NewIPAddress = ab[0].ToString() + "." + ab[1].ToString() + "." + ab[2].ToString() + ".x";
                }
            }
            if (dataGridView.Columns[e.ColumnIndex].Name =="Namen")
            {
                // The MAC address is the key for a name edit, so each device is tracked once
                // however often it is renamed.
                nameChanged[row.MACAddress] = true;
            }
        }

        private void dataGridView_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // The address check applies only to rows whose Status cell background is White.
            if ((dataGridView.Columns[e.ColumnIndex].Name.Equals("NewIPAddress")) && (dataGridView.Rows[e.RowIndex].Cells["Status"].Style.BackColor == Color.White))
            {
                XenaxData row = (XenaxData)dataGridView.Rows[e.RowIndex].DataBoundItem;
                // An empty entry clears the proposed address and keeps the current one when
                // setNewIP runs.
                if (string.IsNullOrEmpty(e.FormattedValue.ToString()))
                {
                    row.NewIPAddress = e.FormattedValue.ToString();
                    dataGridView.Rows[e.RowIndex].Cells["NewIPAddress"].Style.BackColor = Color.White;
                }
                else if (isIP(e.FormattedValue.ToString()))
                {
                    // A valid address ticks the row so the next run includes it.
                    row.Select = true;
                    row.NewIPAddress = e.FormattedValue.ToString();
                    dataGridView.Rows[e.RowIndex].Cells["NewIPAddress"].Style.BackColor = Color.White;
                }
                else
                {
                    // Invalid text is kept for correction, but the row is unticked and the cell
                    // turns red, so it is not processed.
                    row.Select = false;
                    row.NewIPAddress = e.FormattedValue.ToString();
                    dataGridView.Rows[e.RowIndex].Cells["NewIPAddress"].Style.BackColor = Color.Red;
                }
                // Address cells end here; mask and name checks below run for other columns.
                return;
            }

            // Unlike the address check, the mask check does not look at the Status colour.
            if (dataGridView.Columns[e.ColumnIndex].Name.Equals("SubNetMask"))
            {
                XenaxData row = (XenaxData)dataGridView.Rows[e.RowIndex].DataBoundItem;
                if (string.IsNullOrEmpty(e.FormattedValue.ToString()))
                {
                    // Clearing the mask unticks the row and also drops the proposed address.
                    row.Select = false;
                    row.NewIPAddress = string.Empty;
                    row.SubNetMask = e.FormattedValue.ToString();
                    dataGridView.Rows[e.RowIndex].Cells["SubNetMask"].Style.BackColor = Color.White;
                }
                else if (isIP(e.FormattedValue.ToString()))
                {
                    // A changed mask makes setNewIP use the F9-based packet, which carries the
                    // mask, instead of FC.
                    if (!row.SubNetMask.Equals(e.FormattedValue))
                    {
                        row.UseFDCommand = true;
                    }
                    row.Select = true;
                    row.SubNetMask = e.FormattedValue.ToString();
                    dataGridView.Rows[e.RowIndex].Cells["SubNetMask"].Style.BackColor = Color.White;
                }
                else
                {
                    row.Select = false;
                    row.SubNetMask = e.FormattedValue.ToString();
                    dataGridView.Rows[e.RowIndex].Cells["SubNetMask"].Style.BackColor = Color.Red;
                }
            }
            // A changed name sets both flags, so XPort devices get the C2 packet before the F9
            // one.
            if (dataGridView.Columns[e.ColumnIndex].Name.Equals("Namen"))
            {
                XenaxData row = (XenaxData)dataGridView.Rows[e.RowIndex].DataBoundItem;
                if (!row.Namen.Equals(e.FormattedValue))
                {
                    row.UseFDCommand = true;
                    row.UseC2Command = true;
                }
            }
        }

        private void dataGridView_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Clears any error text shown for the row once editing ends.
            dataGridView.Rows[e.RowIndex].ErrorText = string.Empty;
        }

        private void dataGridView_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            // Read-only cells and the state after an IP run never start an edit.
            if (dataGridView.CurrentCell.ReadOnly || setIPFinish)
            {
                return;
            }
            // Entering the new address cell ticks the row.
            if (dataGridView.Columns[e.ColumnIndex].Name.Equals("NewIPAddress"))
            {
                dataGridView.Rows[e.RowIndex].Cells["Select"].Value = true;
            }

            // Text cells enter edit mode at once without selecting all text.
            if (dataGridView.CurrentCell.EditType == typeof(DataGridViewTextBoxEditingControl))
            {
                dataGridView.BeginEdit(false);
                // For an empty cell there is no text to place the caret after.
                if (string.IsNullOrEmpty(dataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].FormattedValue.ToString()))
                {
                    return;
                }
                (dataGridView.EditingControl as TextBox).SelectionStart = dataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString().Length;
            }
        }

        /// <summary>
        /// Links open the device's web page in a browser process.
        /// </summary>
        private void dataGridView_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header clicks have row index -1 and are ignored.
            if (e.RowIndex == -1) return;
            // Before an IP run the current address is the link.
            if (dataGridView.Columns[e.ColumnIndex].Name.Equals("IpAddress") && !setIPFinish)
            {
                XenaxData row = dataGridView.Rows[e.RowIndex].DataBoundItem as XenaxData;
                string target = "http://" + row.IpAddress;
                try
                {
                    System.Diagnostics.Process.Start("explorer", target);
                }
                catch (Win32Exception)
                {
                    // IExplore.exe is tried only when starting "explorer" throws a Win32Exception.
                    System.Diagnostics.Process.Start("IExplore.exe", target);
                }
                // The clicked link is coloured blue.
                dataGridView.CurrentCell.Style.ForeColor = Color.Blue;
            }
            else if (dataGridView.Columns[e.ColumnIndex].Name.Equals("NewIPAddress") && setIPFinish)
            {
                XenaxData row = dataGridView.Rows[e.RowIndex].DataBoundItem as XenaxData;
                // After a run only rows that reached ConfigChange link to their new address.
                if (row.State == XenaxData.XenaxState.ConfigChange)
                {
                    string target = "http://" + row.NewIPAddress;
                    try
                    {
                        System.Diagnostics.Process.Start("explorer", target);
                    }
                    catch (Win32Exception)
                    {
                        System.Diagnostics.Process.Start("IExplore.exe", target);
                    }
                    dataGridView.CurrentCell.Style.ForeColor = Color.Blue;
                }
            }
        }

        private void dataGridView_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            // The hand cursor follows the same rules as the click handler.
            if (dataGridView.Columns[e.ColumnIndex].Name.Equals("IpAddress") && !setIPFinish)
            {
                dataGridView.Cursor = Cursors.Hand;
            }
            else if (dataGridView.Columns[e.ColumnIndex].Name.Equals("NewIPAddress") && setIPFinish)
            {
                // Header cells have row index -1 and are skipped.
                if (e.RowIndex >= 0)
                {
                    XenaxData row = dataGridView.Rows[e.RowIndex].DataBoundItem as XenaxData;
                    if (string.IsNullOrEmpty(row.NewIPAddress) || row.State != XenaxData.XenaxState.ConfigChange)
                    {
                        dataGridView.Cursor = Cursors.Default;
                    }
                    else
                    {
                        dataGridView.Cursor = Cursors.Hand;
                    }
                }
            }
            else
            {
                dataGridView.Cursor = Cursors.Default;
            }

            if (e.RowIndex != -1)
            {
                // Stores the hovered row's item for use elsewhere; header hovers leave the last
                // value.
                rowUnderMouse = dataGridView.Rows[e.RowIndex].DataBoundItem as XenaxData;
            }
        }

        private void dataGridView_CellMouseLeave(object sender, DataGridViewCellEventArgs e)
        {
            // Leaving any cell restores the normal cursor.
            dataGridView.Cursor = Cursors.Default;
        }

        private void dataGridView_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            // blockRowEnter turns off this handler, including the tree clearing.
            if (!blockRowEnter)
            {
                treeView.Nodes.Clear();

                // The tree stays empty until the device search has finished.
                if (!searchFinish)
                {
                    return;
                }
                XenaxData row = (XenaxData)dataGridView.Rows[e.RowIndex].DataBoundItem;

                // Only these states query and show details; other states leave the tree empty.
                if (row.State != XenaxData.XenaxState.Online && row.State != XenaxData.XenaxState.OnlineBootloader && row.State != XenaxData.XenaxState.FwUpdateFinish
                    && row.State != XenaxData.XenaxState.ApplDownloadFinish && row.State != XenaxData.XenaxState.WebMotionUpdateFinish
                    && row.State != XenaxData.XenaxState.Ident)
                {
                    return;
                }
                bool success = true;
                // A row in OnlineBootloader skips the TCP query, and success stays true.
                if (row.State != XenaxData.XenaxState.OnlineBootloader)
                {
                    // success is the negated return value of getTCPInfoFromXENAX.
                    success = !getTCPInfoFromXENAX(row);
                }
                // The tree is filled with the row data and the success flag.
                fillTreeView(row, success);
            }
        }

        #endregion
    }
}
