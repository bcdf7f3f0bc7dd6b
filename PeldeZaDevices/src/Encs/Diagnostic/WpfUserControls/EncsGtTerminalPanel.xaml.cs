/*
 * Turns the control into a terminal for an EncsGtTerminal's controller: SetDevice hooks the
 * controller's packet and connection events, installs the device's commands and makes the device
 * the data context. Typed lines and button commands go out through Controller.SendCommand as code
 * page 1251 bytes. Replies come back through ReceivePacket, which runs on the UI thread, decodes
 * them and appends one paragraph per packet to the receive box. USSD, signal quality and radio
 * mode replies are rewritten into readable text, and an SMS prompt makes the panel send the
 * message body instead of showing the reply.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;

using Connection.Protocols.ProtocolEventArgs;
using EnsCommon;
using System.Windows.Threading;

namespace PeldeZa.Devices.Encs.Diagnostic.WpfUserControls
{
    /// <summary>
    /// Логика взаимодействия для EncsGtTerminalPanel.xaml
    /// </summary>
    public partial class EncsGtTerminalPanel : UserControl
    {
        /// <summary>
        /// Set by SetDevice; the handlers below use it, so the panel works only after SetDevice has
        /// run.
        /// </summary>
        public EncsGtTerminal _device { get; set; }

        public EncsGtTerminalPanel()
        {
            InitializeComponent();
        }

        public void Init(EncsGtTerminal enkmTerm)
        {
        }

        public void SetDevice(EncsGtTerminal device)
        {
            _device = device;

            // Clearing ReadPacket first drops handlers already attached, so afterwards only this
            // panel's ReceivePacket gets packets.
            _device.Controller.ReadPacket = null;
            _device.Controller.ReadPacket += (o, e) => { ReceivePacket(e); };

            //регистрирую событие в контроллере для отображения подключения контроллера к устройству
            _device.Controller.ConnectionService.EventConnected += (o, e) => { EventConnected(); };
            _device.Controller.ConnectionService.EventDisconnected += (o, e) => { EventDisconnected(); };

            // Both commands always report that they can run and call back into this panel.
            _device.EnterKeyCommand = new DelegateCommand(a => { ExecuteEnterKey(); }, p => { return CanEnterKey(); });
            _device.CleanRichTextBox = new DelegateCommand(a => { ClearRichTextBoxSelection(); }, p => { return CanClearRTB(); });

            // Makes the device the binding source for the panel's XAML.
            DataContext = _device;
        }

        private void OnConnectionClick(object sender, RoutedEventArgs e)
        {
            _device?.Controller?.deviceMainOption?.SetConnection();
            _device.Controller.Connect();
        }

        private void OffConnectionClick(object sender, RoutedEventArgs e)
        {
            _device?.Controller?.deviceMainOption?.SetConnection();
            _device.Controller.DisConnect();
        }

        private void ClearRichTextBoxButtonClick(object sender, RoutedEventArgs e)
        {
            ClearRichTextBox();
        }

        private bool CanEnterKey()
        {
            return true;
        }
        private bool CanClearRTB()
        {
            return true;
        }

        /// <summary>
        /// Кнопка Enter RichTexBox
        /// </summary>
        private void ExecuteEnterKey()
        {
            // Takes the whole caret line, from its start to the start of the next line or the
            // document end, so the text usually ends in the paragraph's CR LF.
            TextRange text = new TextRange(SendRichTextBox.CaretPosition.GetLineStartPosition(0),
                                               SendRichTextBox.CaretPosition.GetLineStartPosition(1) ?? SendRichTextBox.CaretPosition.DocumentEnd);

            // Only a line that is exactly +++ with CR LF loses its line ending, so the escape goes
            // out bare; a typed AT is sent as AT plus CR LF.
            string strText = text.Text == "+++\r\n" ? text.Text.Replace("\r", "").Replace("\n", "") : text.Text;

            _device.Controller.SendCommand(Encoding.GetEncoding(1251).GetBytes(strText));
            // The caret is re-set at the same spot with forward direction, then a line break is
            // inserted there to start a new line.
            SendRichTextBox.CaretPosition = SendRichTextBox.CaretPosition.GetPositionAtOffset(0, LogicalDirection.Forward);
            SendRichTextBox.CaretPosition.InsertTextInRun("\r\n");
        }

        private void EventConnected()
        {
            // Dispatcher.Invoke runs the flag change on the control's thread and waits for it,
            // whichever thread raised the event.
            this.Dispatcher.Invoke(DispatcherPriority.Background,
                      new Action(delegate ()
                      {
                          _device.IsTerminalPolling = true;
                      }));
        }

        private void EventDisconnected()
        {
            this.Dispatcher.Invoke(DispatcherPriority.Background,
                      new Action(delegate ()
                      {
                          _device.IsTerminalPolling = false;
                      }));
        }

        private void ReceiveRichTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Keeps the newest received text in view.
            ReceiveRichTextBox.ScrollToEnd();
        }

        private void ReceivePacket(ObjectEventArgs bytes)
        {
            // The paragraph and receive box may only be touched on the UI thread; the caller waits
            // until the packet is shown.
            this.Dispatcher.Invoke(DispatcherPriority.Background,
                      new Action(delegate ()
                      {
                          byte[] arrbyte = (byte[])bytes.Object;
                          Paragraph paragraph = new Paragraph();

                          // Decoded with code page 1251, the same one used for sending.
                          string RecieveDataString = Encoding.GetEncoding(1251).GetString(arrbyte);
                          try
                          {
                              // Checks run in this order, so a packet holding both +CUSD and +CSQ
                              // is treated as USSD.
                              if (RecieveDataString.Contains("+CUSD"))
                              {
                                  paragraph.Inlines.Add(GetCUSD(paragraph, RecieveDataString));
                              }
                              else if (RecieveDataString.Contains("+CSQ"))
                              {
                                  paragraph.Inlines.Add(GetCSQString(paragraph, RecieveDataString));
                              }
                              else if (RecieveDataString.Contains("SXRAT"))
                              {
                                  paragraph.Inlines.Add(GetSXRATString(paragraph, RecieveDataString));
                              }
                              else
                              {
                                  // Any other packet with > is taken as the SMS prompt after
                                  // AT+CMGS: the SMSTEXT body is sent with Ctrl+Z (0x1A), which
                                  // ends the message, and nothing is shown.
                                  if (RecieveDataString.Contains(">")) //отправка SMS
                                  {
                                      string strText = SMSTEXT.Text + "\x1A"; ;
                                      _device.Controller.SendCommand(Encoding.GetEncoding(1251).GetBytes(strText));
                                      return;
                                  }
                                  else
                                  {
                                      paragraph.Inlines.Add(RecieveDataString);
                                  }
                              }
                          }
                          catch (Exception ex)
                          {
                              // If a parser throws, e.g. on a reply with fewer fields than it
                              // indexes, the raw text is shown instead.
                              AppServices.Log.Write(ex);
                              paragraph.Inlines.Add(RecieveDataString);
                          }
                            // The paragraph is added once here, whether it was built in the try
                            // block or holds the raw text after an error.
                            ReceiveRichTextBox.Document.Blocks.Add(paragraph);
                      }));
        }
        #region Functions

        /// <summary>
        /// Очистка контроля receiverichtextbox
        /// </summary>
        public void ClearRichTextBox()
        {
            // Removes every received paragraph, unlike ClearRichTextBoxSelection, which deletes
            // only the selected text.
            ReceiveRichTextBox.Document.Blocks.Clear();
        }

        /// <summary>
        /// Очистка строки поля contextmenu
        /// </summary>
        public void ClearRichTextBoxSelection()
        {
            ReceiveRichTextBox.Selection.Text = "";
        }

        /// <summary>
        /// Перевод сообщения CUSD из hex
        /// </summary>
        /// <param name="paragraph"></param>
        /// <param name="RecieveDataString"></param>
        /// <returns></returns>
        private string GetCUSD(Paragraph paragraph, string RecieveDataString)
        {
            // The payload is the second comma-separated field with backslashes and quotes trimmed
            // off its ends: +CUSD: 0,"00410042",72 gives 00410042.
            string[] str = RecieveDataString.Split(',');
            string hexstring = str[1].Trim('\\').Trim('\"');

            // Half the hex length; with an odd length the last digit is dropped.
            byte[] arrByte = new byte[hexstring.Length / 2];

            //Обработка исключительных ситуаций для ответов на AT+CUSD=1,*105#,15 и AT+CUSD=1,*101#,15
            //в случае ошибки терминал не отвечает
            if (hexstring.Contains("UNKNOWN"))
            {
                return RecieveDataString;
            }

            // Fields with OK or ERROR stay unchanged; otherwise each digit pair becomes a byte and
            // the bytes are read as big-endian UTF-16, so 00410042 yields AB.
            if (!hexstring.Contains("OK") && !hexstring.Contains("ERROR"))
            {
                int counter = 0;
                for (int i = 0; i < arrByte.Length * 2; i += 2)
                {
                    arrByte[counter] = Convert($"{hexstring[i]}{hexstring[i + 1]}");
                    counter++;
                }
                string unicodeString = Encoding.BigEndianUnicode.GetString(arrByte);
                return unicodeString;
            }

            return RecieveDataString;
        }

        private string GetCSQString(Paragraph paragraph, string RecieveDataString)
        {
            int intCSQ = 0; 
            // The value lies between the first space and the first comma: +CSQ: 15,99 gives 15,
            // shown as CSQ=15, (-83 dBm), since each step adds 2 dB to -113.
            int.TryParse( RecieveDataString.Split(' ')[1].Split(',')[0], out intCSQ);
            
            // A zero reading and an unparsable one both leave 0 and are reported as ERROR ANSWER.
            if(intCSQ == 0)
            {
                return "ERROR ANSWER";
            }

            return string.Format("CSQ={0}, ({1} dBm)", intCSQ, -113 + (intCSQ * 2));
        }

        private string GetSXRATString(Paragraph paragraph, string RecieveDataString)
        {
            // A first value of 0 after the space adds the 2G label, any other value the 3G one;
            // the label is appended directly to the reply.
            RecieveDataString += RecieveDataString.Split(' ')[1].Split(',')[0].Equals("0") ? "Режим 2G" : "Режим 3G";
            return  RecieveDataString;
        }

        /// <summary>
        /// Формат HEX
        /// </summary>
        /// <param name="hex"></param>
        /// <returns></returns>
        private byte Convert(string hex)
        {
            // A pair that is not valid hex is logged and becomes byte 0, so the rest of the
            // payload still decodes.
            try
            {
                byte a = byte.Parse(hex, System.Globalization.NumberStyles.HexNumber);
                byte[] b = BitConverter.GetBytes(a);
                return b[0];
            }
            catch (Exception ex)
            {
                AppServices.Log.Write(ex);
                return 0;
            }
        }

        /// <summary>
        /// Отправить комуюд по нажатию кнопки
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ATButtonCommand(object sender, RoutedEventArgs e)
        {
            // The button's tooltip holds the command it sends.
            string text = ((Button)sender).ToolTip.ToString();
            // For USSD the tooltip text goes in quotes, then the numberCUSD code, a closing quote
            // and CR LF; other commands get only CR LF.
            string strText = text.Contains("CUSD") ? "\""+text+"\"" + numberCUSD.Text + "\"\r\n" : text + "\r\n";

            if (text.Contains("SMS"))
            {
                // Sends echo on, text mode and AT+CMGS with the PHONE number, 100 ms apart while
                // blocking the UI thread; the body follows from ReceivePacket once > arrives.
                _device.Controller.SendCommand(Encoding.GetEncoding(1251).GetBytes("ATE1\r\n"));
                Thread.Sleep(100);
                _device.Controller.SendCommand(Encoding.GetEncoding(1251).GetBytes("AT+CMGF=1\r\n"));
                Thread.Sleep(100);
                _device.Controller.SendCommand(Encoding.GetEncoding(1251).GetBytes("AT+CMGS=\"" + PHONE.Text + "\"\r\n"));
                return;
            }

            if (text.Contains("+++"))
            {
                // The +++ escape is sent without a line ending, while the send box still shows it
                // with CR LF.
                _device.Controller.SendCommand(Encoding.GetEncoding(1251).GetBytes(text));
                SendRichTextBox.AppendText(strText.Trim('\"'));
                return;
            }

            _device.Controller.SendCommand(Encoding.GetEncoding(1251).GetBytes(strText));
            // The echo has quotes trimmed only from the ends of the string.
            SendRichTextBox.AppendText(strText.Trim('\"'));
        }
        #endregion
    }
}
