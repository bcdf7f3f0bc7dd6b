using System;
using System.Windows;
using System.Windows.Controls;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows.Media;
using Connection.Protocols.IEC104;
using Connection.Protocols.IEC101;
using PeldeZa.Devices.Enmu.ViewModel;
using PeldeZa.Encs.Common;
using Connection.Protocols.ProtocolEventArgs;
using PeldeZa.Properties;
using System.Windows.Threading;

namespace PeldeZa.Devices.Enmu.View
{
    /// <summary>
    /// Логика взаимодействия для ChannelPolling.xaml
    /// </summary>
    public partial class ChannelPolling : System.Windows.Controls.UserControl
    {
        #region Data
        private EnmuViewModel _viewModel;
        private ChannelsAdressing _channelAdressing;        
        private DeviceMonitor104 _monitor104;
        private AsduSettings _asdusettings;
        private global::Connection.Protocols.IEC104.Iec104Settings _iec104Settings;
        #endregion
        #region Constructors

        public ChannelPolling()
		{
			// Required to initialize variables
			InitializeComponent();
            InitMonitor104();
            InitTuCommands();
        }
        #endregion
        #region Methods
        public void Init(EnmuViewModel viewModel)
        {
            _viewModel = viewModel;
            _channelAdressing = viewModel.ChannelsAdressing;
            // The XAML bindings resolve against ChannelsAdressing, not against the whole view
            // model. Event handlers that arrive before Init is called find _channelAdressing null.
            this.DataContext = _channelAdressing;
            UbdatePollButton();
        }
        #region Монитор опроса по МЭК104  
        private void InitMonitor104()
        {           
            // These protocol objects are created once for the life of the control and reused for
            // every channel. InitPolling overwrites their fields before each request.
            _asdusettings = new AsduSettings(1, 2, 2, 3);
            _iec104Settings = new global::Connection.Protocols.IEC104.Iec104Settings();
            _monitor104 = new DeviceMonitor104(new IEC104(_asdusettings, _iec104Settings));
            _monitor104.MeasuredReceived += (object o, ObjectEventArgs e) => { MeasuredReceived(e); };
            _monitor104.TuCommandReceived += (object o, ObjectEventArgs e) => { TuCommandReceived(e); };
            _monitor104.SpCommandReceived += (object o, ObjectEventArgs e) => { SpCommandReceived(e); };
            _monitor104.SynchTimeReceived += (object o, ObjectEventArgs e) => { SynchTimeReceived(e); };
            // The monitor is told to keep the connection alive. IsPolling and the button text are
            // then driven only by the Connected and DisConnected events, not directly by the
            // button click.
            _monitor104.SetKeepConnection(true);
            _monitor104.EventConnected += (object o, MessageEventArgs e) => { Connected(); };
            _monitor104.EventDisConnected += (object o, MessageEventArgs e) => { DisConnected(); };
        }
        private void InitTuCommands()
        {
            TuTypeComboBox.SelectedIndex = 0;
            TuTimeComboBox.SelectedIndex = 0;
            TuCommandComboBox.SelectedIndex = 0;
        }
        private void Connected()
        {
            _channelAdressing.IsPolling = true;
            UbdatePollButton();
        }
        private void DisConnected()
        {
            _channelAdressing.IsPolling = false;
            UbdatePollButton();
        }
        #endregion

        #endregion
        #region Events
        #region Приём по МЭК 104
        private void ClearButtonClick(object sender, RoutedEventArgs e)
        {
            InitSynchButton();
            _channelAdressing.ClearPollingChannel();
        }
        private void PollGIButtonClick(object sender, RoutedEventArgs e)
        {
            StartGIPolling();
        }
        private void Poll101ButtonClick(object sender, RoutedEventArgs e)
        {
            Start101Polling();
        }
        private void InitSynchButton()
        {
            SynchButton.Foreground = (Application.Current.Resources["Theme.Foreground"] as SolidColorBrush);
        }
        private void SynchButtonClick(object sender, RoutedEventArgs e)
        {
            InitSynchButton();
            SynchTime();
        }
        private void PollButtonClick(object sender, RoutedEventArgs e)
        {
            // The button toggles based on IsPolling. IsPolling changes only after the connect or
            // disconnect event, so quick repeated clicks can issue the same request twice.
            if (!_channelAdressing.IsPolling) StartPolling();
            else EndPolling();
        }
        private void UbdatePollButton()
        {
            try
            {
                // Connection events can come from a non-UI thread, so the button text is changed
                // through the dispatcher. Failures are logged instead of thrown, so they cannot
                // break the event source.
                Dispatcher.Invoke(DispatcherPriority.Background, new Action(() =>
                {
                    if (_channelAdressing.IsPolling) PollButton.Content = Localization.FinishPoll;
                    else PollButton.Content = Localization.StartPoll;
                }));
            }
            catch (Exception ex) { AppServices.Log.Write(ex); }
        }
        private Channel GetChannelPolling()
        {
            Channel channel = _channelAdressing.PollingChannel;
            if (channel != null)
            {
                // Only channels whose protocol has both indices equal to 0 can be polled by this
                // screen. Any other selection makes every poll and command button do nothing, with
                // no message.
                if ((channel.Protocol.SeqIndex == 0) && (channel.Protocol.EnumIndex == 0)) return channel;
            }
            return null;
        }
        private void InitPolling(Channel channel)
        {
            // Connection and protocol settings are reapplied before every request, so edits to the
            // IP box or to the channel take effect without restarting polling. K, W and the T1–T3
            // timers always come from the first entry of Channels104Settings, whatever channel is
            // selected.
            _monitor104.tcpIPConnection.IPAddress = this.PollIpTextBox.Text.ToString();
            _monitor104.tcpIPConnection.Port = channel.Port;
            _monitor104.iec104Settings.K = _viewModel.Channels104Settings[0].K;
            _monitor104.iec104Settings.W = _viewModel.Channels104Settings[0].W;
            _monitor104.iec104Settings.T1 = _viewModel.Channels104Settings[0].T1;
            _monitor104.iec104Settings.T2 = _viewModel.Channels104Settings[0].T2;
            _monitor104.iec104Settings.T3 = _viewModel.Channels104Settings[0].T3;
            _monitor104.asduSettings.AddressASDU = channel.AsduAddress;
            // These lengths are fixed at 2, 2 and 3 bytes, matching the constructor defaults. They
            // are set again in case anything has changed them.
            _monitor104.asduSettings.AddressLength = 2;
            _monitor104.asduSettings.COTLength = 2;
            _monitor104.asduSettings.InfoObjAddressLength = 3;
        }
        private void StartGIPolling()
        {
            Channel channel = GetChannelPolling();
            if (channel != null)
            { 
                InitPolling(channel);
                _monitor104.StartGIPolling();
            }
        }
        private void Start101Polling()
        {
            Channel channel = GetChannelPolling();
            if (channel != null)
            {
                InitPolling(channel);
                _monitor104.Start101Polling();
            }
        }
        private void StartPolling()
        {            
            Channel channel = GetChannelPolling();
            if (channel != null)
            {
                InitPolling(channel);
                // Starting polling means starting a general interrogation, the same as the GI
                // button.
                _monitor104.StartGIPolling();
            }
        }

        public void EndPolling()
        {
            _monitor104.EndPolling();
        }
        private void SynchTime()
        {
            Channel channel = GetChannelPolling();
            if (channel != null)
            {
                InitPolling(channel);
                _monitor104.SynchTime();
            }
        }
        // Обработчик приёма сообщений ТИ
        private void MeasuredReceived(ObjectEventArgs args)
        {
            Asdu asdu = (Asdu)args.Object;
            foreach (ObjectInformation objInfo in asdu.Information)
            {
                foreach (ParameterAddress parameterAddress in _channelAdressing.ParametersAdressing.Where(
                                                            p => ((p.ParameterType != ParameterTypeEnum.Tu) &&
                                                                  (p.ParameterType != ParameterTypeEnum.Sp))))
                {
                    // One information object can update several rows that share an address. A row
                    // with no polling address is never matched.
                    if (parameterAddress.MonitorPollingChannelAddress?.Address == objInfo.Address)
                   {// Проверка точки ТИ
                        // 1. Определение типа кадра
                        parameterAddress.TypeKadrString = (objInfo.TypeKadr == 0) ? "" : objInfo.TypeKadr.ToString();
                        // 2. Определение типа ТИ
                        parameterAddress.ValuePrint = false;
                        if ((objInfo.GetTypeId() == Asdu.TypeIdentification.MeasuredValuesSinglePointInformation) ||
                            (objInfo.GetTypeId() == Asdu.TypeIdentification.MeasuredValuesSinglePointInformationWithCPT3) ||
                            (objInfo.GetTypeId() == Asdu.TypeIdentification.MeasuredValuesSinglePointInformationSinTime)
                          )
                        {
                            parameterAddress.ValuePrint = true;
                            // The cast is valid only because the type check limits this branch to
                            // single-point type IDs.
                            parameterAddress.ValueColor = ((ObjectInformation001)objInfo).State ? Application.Current.Resources["Theme.Color.Parameter.ON"] as System.Windows.Media.SolidColorBrush
                                                                                                : Application.Current.Resources["Theme.Color.Parameter.OFF"] as System.Windows.Media.SolidColorBrush;
                        }
                        if ((objInfo.GetTypeId() == Asdu.TypeIdentification.MeasuredValuesDoublePointInformation) ||
                            (objInfo.GetTypeId() == Asdu.TypeIdentification.MeasuredValuesDoublePointInformationWithCPT3) ||
                            (objInfo.GetTypeId() == Asdu.TypeIdentification.MeasuredValuesDoublePointInformationSinTime)
                          )
                        {
                            parameterAddress.ValuePrint = true;
                            switch (((ObjectInformation003)objInfo).State)
                            {
                                case 0: parameterAddress.ValueColor = Application.Current.Resources["Theme.Color.Parameter.Intermediate"] as System.Windows.Media.SolidColorBrush; break; // Состояние не определено, деление не определено	00b	1 октет
                                case 1: parameterAddress.ValueColor = Application.Current.Resources["Theme.Color.Parameter.OFF"] as System.Windows.Media.SolidColorBrush; break; // Дискретная инф. определена, деление определено, состояние «выключено»	01b	1 октет
                                case 2: parameterAddress.ValueColor = Application.Current.Resources["Theme.Color.Parameter.ON"] as System.Windows.Media.SolidColorBrush; break; // Дискретная инф. определена, деление определено, состояние «включено»	10b	1 октет

                                case 3: parameterAddress.ValueColor = Application.Current.Resources["Theme.Color.Parameter.Bad"] as System.Windows.Media.SolidColorBrush; break; // Состояние недостоверно, дискретная информация не определена, деление определено	11b	1 октет
                            }
                        }
                        if ((objInfo.GetTypeId() == Asdu.TypeIdentification.BitsString32bit) ||
                            (objInfo.GetTypeId() == Asdu.TypeIdentification.BitsString32bitTime) ||
                            (objInfo.GetTypeId() == Asdu.TypeIdentification.BitsString32bitSinTime)
                            )
                        {// 32-битная строка
                            parameterAddress.IsBitStringParameter = true;
                            parameterAddress.ValueBitsString = ((ObjectInformation007)objInfo).ValueBitsString;
                            // The existing collection is cleared and refilled rather than
                            // replaced, so anything already bound to ValueBits keeps the same
                            // instance.
                            if (parameterAddress.ValueBits == null) {parameterAddress.ValueBits = new ObservableCollection<bool>();}
                            parameterAddress.ValueBits?.Clear();
                            foreach (var val in ((ObjectInformation007)objInfo).ValueBits)
                            {
                                parameterAddress.ValueBits.Add(val);
                            }

                        }
                        parameterAddress.ValueString = objInfo.ValueString;
                        // 3. Определение достоверности значения
                        parameterAddress.ValidPrint = false;
                        // These checks run in order, and each one overwrites the colour. When
                        // several flags are set, the last true one wins, with IV highest. The text
                        // still lists all the flags through ValidString.
                        if (objInfo.AV)
                        {
                            parameterAddress.ValidPrint = true;
                            parameterAddress.ValidColor = Application.Current.Resources["Theme.Color.Parameter.AV"] as System.Windows.Media.SolidColorBrush;
                        }
                        if (objInfo.OV) 
                        {
                            parameterAddress.ValidPrint = true;
                            parameterAddress.ValidColor = Application.Current.Resources["Theme.Color.Parameter.OV"] as System.Windows.Media.SolidColorBrush; // переполнение ТИ
                        }
                        if (objInfo.BL) 
                        {
                            parameterAddress.ValidPrint = true;
                            parameterAddress.ValidColor = Application.Current.Resources["Theme.Color.Parameter.BL"] as System.Windows.Media.SolidColorBrush;
                        }
                        if (objInfo.SB) {
                            parameterAddress.ValidPrint = true;
                            parameterAddress.ValidColor = Application.Current.Resources["Theme.Color.Parameter.SB"] as System.Windows.Media.SolidColorBrush;
                        }
                        if (objInfo.NT)
                        {
                            parameterAddress.ValidPrint = true;
                            parameterAddress.ValidColor = Application.Current.Resources["Theme.Color.Parameter.NT"] as System.Windows.Media.SolidColorBrush;
                        }

                        if (objInfo.IV) 
                        {
                            parameterAddress.ValidPrint = true;
                            parameterAddress.ValidColor = Application.Current.Resources["Theme.Color.Parameter.IV"] as System.Windows.Media.SolidColorBrush;
                        }
                        parameterAddress.ValueValidString = objInfo.ValidString;
                        // 4. Время принятия значения
                        parameterAddress.ValueTimeString = (objInfo.DateTime.Year <= 1) ? "-" : string.Format("{0}.{1}", objInfo.DateTime.ToString(), objInfo.DateTime.Millisecond.ToString().PadLeft(3,'0') );
                        // 5. Определение достоверности времени принятия значения
                        parameterAddress.TimeValidPrint = false;
                        if (objInfo.TimeInvalid)
                        {
                            parameterAddress.TimeValidPrint = true;
                            parameterAddress.TimeValidColor = Application.Current.Resources["Theme.Color.Parameter.IV"] as System.Windows.Media.SolidColorBrush;
                        }

                        // 5. Определение Причины передачи - COT
                        parameterAddress.ValueCotString = objInfo.CaseOfTransmit.ToString();
                        // Подсчёт (3 - спорадическая передача)
                        if (objInfo.CaseOfTransmit == 3) parameterAddress.SporadicCount++;
                        else parameterAddress.NotSporadicCount++;
                    }
                }
            }
        }
        // Обработчик приёма сообщений ТУ
        private void TuCommandReceived(ObjectEventArgs args)
        {
            Asdu asdu = (Asdu)args.Object;
            foreach (ParameterAddress parameterAddress in _channelAdressing.ParametersAdressing.Where(p => p.ParameterType == ParameterTypeEnum.Tu))
            {
                // Command confirmations are matched by the ASDU's object address, not per
                // information object. Only the first information object is read.
                if (parameterAddress.MonitorPollingChannelAddress?.Address == asdu.ObjectAddress)
                {
                if ((asdu.TypeId == Asdu.TypeIdentification.TuCommand) || (asdu.TypeId == Asdu.TypeIdentification.TuCommandRCT))
                    {
                        // 1. Определение типа кадра
                        parameterAddress.TypeKadrString = (asdu.TypeId == 0) ? "" :((byte)asdu.TypeId).ToString();
                        // 2. Определение типа ТИ
                        parameterAddress.ValueString = asdu.Information[0].ValueString;
                        if (asdu.TypeId == Asdu.TypeIdentification.TuCommand)
                        {
                            parameterAddress.ValuePrint = true;
                            parameterAddress.ValueColor = ((ObjectInformation045)asdu.Information[0]).State ? Application.Current.Resources["Theme.Color.Parameter.ON"] as System.Windows.Media.SolidColorBrush
                                                                                                            : Application.Current.Resources["Theme.Color.Parameter.OFF"] as System.Windows.Media.SolidColorBrush;
                        }
                        if (asdu.TypeId == Asdu.TypeIdentification.TuCommandRCT)
                        {
                            parameterAddress.ValuePrint = true;
                            switch (((ObjectInformation046)asdu.Information[0]).State)
                            {
                                case 0: parameterAddress.ValueColor = Application.Current.Resources["Theme.Color.Parameter.Intermediate"] as System.Windows.Media.SolidColorBrush; break; // Состояние не определено, деление не определено	00b	1 октет
                                case 1: parameterAddress.ValueColor = Application.Current.Resources["Theme.Color.Parameter.OFF"] as System.Windows.Media.SolidColorBrush; break; // Дискретная инф. определена, деление определено, состояние «выключено»	01b	1 октет
                                case 2: parameterAddress.ValueColor = Application.Current.Resources["Theme.Color.Parameter.ON"] as System.Windows.Media.SolidColorBrush; break; // Дискретная инф. определена, деление определено, состояние «включено»	10b	1 октет

                                case 3: parameterAddress.ValueColor = Application.Current.Resources["Theme.Color.Parameter.Bad"] as System.Windows.Media.SolidColorBrush; break; // Состояние недостоверно, дискретная информация не определена, деление определено	11b	1 октет
                            }

                        }

                        // 3. Определение достоверности значения
                        parameterAddress.ValueValidString = "";
                        parameterAddress.ValidPrint = false;
                        if (asdu.COT.Negative)
                        {
                            parameterAddress.ValueValidString = "Neg";
                            parameterAddress.ValidPrint = true;
                            parameterAddress.ValidColor = Application.Current.Resources["Theme.Color.Parameter.IV"] as System.Windows.Media.SolidColorBrush;
                        }
                    }
                    // 5. Определение Причины передачи - COT
                    parameterAddress.ValueCotString = ((byte)asdu.COT.COT).ToString();
                 }
            }
        }
        // Обработчик приёма сообщений ТС
        private void SpCommandReceived(ObjectEventArgs args)
        {
            Asdu asdu = (Asdu)args.Object;
            foreach (ParameterAddress parameterAddress in _channelAdressing.ParametersAdressing.Where(p => p.ParameterType == ParameterTypeEnum.Sp))
            {
                if (parameterAddress.MonitorPollingChannelAddress?.Address == asdu.ObjectAddress)
                {
                    if (asdu.TypeId == Asdu.TypeIdentification.ScCommand)
                    {
                        // 1. Определение типа кадра
                        parameterAddress.TypeKadrString = (asdu.TypeId == 0) ? "" : ((byte)asdu.TypeId).ToString();
                        // 2. Определение типа ТИ
                        parameterAddress.ValueString = asdu.Information[0].ValueString;
                        parameterAddress.ValuePrint = true;
                        // 3. Определение достоверности значения
                        parameterAddress.ValueValidString = "";
                        parameterAddress.ValidPrint = false;
                        if (asdu.COT.Negative)
                        {
                            parameterAddress.ValueValidString = "Neg";
                            parameterAddress.ValidPrint = true;
                            parameterAddress.ValidColor = Application.Current.Resources["Theme.Color.Parameter.IV"] as System.Windows.Media.SolidColorBrush;
                        }
                    }
                    // 5. Определение Причины передачи - COT
                    parameterAddress.ValueCotString = ((byte)asdu.COT.COT).ToString();
                }
            }
        }
        // Обработчик приёма подтверждения синхронизации
        private void SynchTimeReceived(ObjectEventArgs args)
        {
            // The button colour shows the outcome of the last sync: red for a negative
            // confirmation, green otherwise. Clear and a new sync reset it to the theme colour.
            Dispatcher.Invoke(DispatcherPriority.Background, new Action(() =>
            {
                if (((Asdu)args.Object).COT.Negative) SynchButton.Foreground = (Application.Current.Resources["Theme.Foreground.Red"] as SolidColorBrush);
                else SynchButton.Foreground = (Application.Current.Resources["Theme.Foreground.Green"] as SolidColorBrush);
            }));
        }

        private void PollingChannelComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Switching channels ends any running session, so the monitor is never left connected
            // to the previous channel's settings.
            _monitor104.EndPolling();
        }

        private void TuSelectButtonClick(object sender, RoutedEventArgs e)
        {
            TuSelect();
        }
        private void TuOperateButtonClick(object sender, RoutedEventArgs e)
        {
            TuOperate();
        }
        private byte GetTuStructure(Asdu.TypeIdentification type)
        {
            byte structure = 0;
            // For a single command, bit 0 is the state, so "on" (index 0) gives 1 and "off" gives
            // 0. For a double command, the state takes two bits, so "on" gives 2 and "off" gives
            // 1. Values 0 and 3 are never produced here.
            if (type == Asdu.TypeIdentification.TuCommand) structure = (byte)((TuCommandComboBox.SelectedIndex == 0) ? 1 : 0);
            else if (type == Asdu.TypeIdentification.TuCommandRCT) structure = (byte)((TuCommandComboBox.SelectedIndex == 0) ? 2 : 1);
            // The combo box indices 0 to 3 map directly to the qualifier value. Reordering or
            // inserting items in the XAML changes what is sent to the device.
            byte timeStructure = (byte)TuTimeComboBox.SelectedIndex;
            // The time qualifier occupies bits 2 and up, above the command state. Example: double
            // command "on" (2) with long pulse (index 2) gives 2 + (2 << 2) = 10.
            structure += (byte)(timeStructure << 2);
            return structure;
        }
        private void TuSelect()
        {
            Channel channel = GetChannelPolling();
            if (channel != null)
            {
                InitPolling(channel);
                Asdu.TypeIdentification type = (TuTypeComboBox.SelectedIndex == 0) ? Asdu.TypeIdentification.TuCommand : Asdu.TypeIdentification.TuCommandRCT;
                uint address = 0;
                // The address is taken from the selected grid row through the bound text block. It
                // falls back to 0 when no row is selected or the text is not a number.
                address = InputValueValidator.ConvertToUint32Valid(TuAddressTextBlock.Text, address);
                byte structure = GetTuStructure(type);
                // The top bit marks this command as a select rather than an execute. Operate sends
                // the same structure without it, so select and operate differ only in this bit.
                // Example: a single "on" command with no time qualifier is 0x81 for select and
                // 0x01 for operate.
                structure += 0b10000000;
                _monitor104.TuCommand(type, address, structure);
            }
        }
        private void TuOperate()
        {
            Channel channel = GetChannelPolling();
            if (channel != null)
            {
                InitPolling(channel);
                Asdu.TypeIdentification type = (TuTypeComboBox.SelectedIndex == 0) ? Asdu.TypeIdentification.TuCommand : Asdu.TypeIdentification.TuCommandRCT;
                uint address = 0;
                address = InputValueValidator.ConvertToUint32Valid(TuAddressTextBlock.Text, address);
                byte structure = GetTuStructure(type);
                _monitor104.TuCommand(type, address, structure);
            }
        }

        private void SpSelectButtonClick(object sender, RoutedEventArgs e)
        {
            SpSelect();
        }
        private void SpOperateButtonClick(object sender, RoutedEventArgs e)
        {
            SpOperate();
        }
        private byte GetSpStructure(Asdu.TypeIdentification type)
        {
            byte structure = 0;
            return structure;
        }
        private void SpSelect()
        {
            Channel channel = GetChannelPolling();
            if (channel != null)
            {
                InitPolling(channel);
                Asdu.TypeIdentification type = Asdu.TypeIdentification.ScCommand;
                uint address = 0;
                address = InputValueValidator.ConvertToUint32Valid(SpAddressTextBlock.Text, address);
                short value = 0;
                // The setpoint value must fit in a signed 16-bit number. Otherwise the fallback of
                // 0 is sent.
                value = InputValueValidator.ConvertToInt16Valid(SpValueTextBox.Text, value);
                byte structure = GetSpStructure(type); 
                // This is the same select bit as for switching commands. The structure here is
                // always 0, so select sends 0x80 and operate sends 0.
                structure += 0b10000000;
                _monitor104.SpCommand(type, address, value, structure);
            }
        }
        private void SpOperate()
        {
            Channel channel = GetChannelPolling();
            if (channel != null)
            {
                InitPolling(channel);
                Asdu.TypeIdentification type = Asdu.TypeIdentification.ScCommand;
                uint address = 0;
                address = InputValueValidator.ConvertToUint32Valid(SpAddressTextBlock.Text, address);
                short value = 0;
                value = InputValueValidator.ConvertToInt16Valid(SpValueTextBox.Text, value);
                byte structure = GetSpStructure(type);
                _monitor104.SpCommand(type, address, value, structure);
            }
        }
        #endregion
        #endregion
    }
}
