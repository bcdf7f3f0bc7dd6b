/*
 * Lets the user poll one configured device channel over IEC 104 and send single, double and
 * setpoint commands to it, showing what comes back against the channel's configured parameters.
 * The constructor builds a DeviceMonitor104 and subscribes to its events; Init must then supply
 * the view model, because every button handler and monitor event handler reads
 * _encsChannelAdressing. Each poll or command first picks the current pooling channel, copies its
 * IP, port and ASDU addresses into the monitor, and then calls the monitor. Incoming data is
 * matched to parameters by information object address, and their display properties are updated;
 * connect and disconnect events drive IsPooling and the poll button text.
 */
using System.Windows;
using System.Windows.Controls;
using System.Linq;
using System;
using System.Net;
using Connection.Protocols.IEC101;
using Connection.Protocols.IEC104;
using System.Windows.Media;
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel;
using PeldeZa.Properties;
using PeldeZa.Encs.Common;

namespace PeldeZa.Devices.Encs.Encs3mEX.View
{

    public partial class EncsChannelPooling : UserControl
    {
        private Encs3mEXViewModel _parentViewModel;
        /// <summary>
        /// Holds the channels and parameters that the received data is written to; also the data
        /// context of the control once Init has run.
        /// </summary>
        private EncsChannelsAdressing _encsChannelAdressing;

        // Асинхронный монитор Connection.Protocols.IEC104.IEC104
        private DeviceMonitor104 _monitor104;
        // Настройки для Connection.Protocols.IEC104.IEC104
        private AsduSettings _asdusettings;
        /// <summary>
        /// Passed with _asdusettings into the IEC104 instance that the monitor wraps.
        /// </summary>
        private ViewModel.Iec104Settings _iec104Settings;

        /// <summary>
        /// The monitor is built and its events are wired before Init, so its handlers depend on
        /// Init having been called before any connection is made.
        /// </summary>
        public EncsChannelPooling()
        {
            InitializeComponent();
            InitMonitor104();
            InitTuCommands();
        }

        /// <summary>
        /// Must be called before the user can poll, since handlers and events use the addressing
        /// object assigned here; also refreshes the poll button text to the current IsPooling
        /// state.
        /// </summary>
        public void Init(Encs3mEXViewModel encs3mViewModel)
        {
            _parentViewModel = encs3mViewModel;
            _encsChannelAdressing = encs3mViewModel.ChannelsAdressing;
            DataContext = _encsChannelAdressing;

            UbdatePoolButton();
        }

        #region События протокола 104

        /// <summary>
        /// Handlers receive only the event arguments; each lambda drops the sender and forwards to
        /// the matching method below.
        /// </summary>
        private void InitMonitor104()
        { // Инициализация монитора 104

            // Настройки для Connection.Protocols.IEC104.IEC104
            _asdusettings = new AsduSettings(0x01, 0x0001, 2, 2, 3);
            _iec104Settings = new Iec104Settings();
            _monitor104 = new DeviceMonitor104(new IEC104(_asdusettings, _iec104Settings));
            // События протокола
            _monitor104.MeasuredReceived += (o, e) => MeasuredReceived(e);
            _monitor104.TuCommandReceived += (o, e) => TuCommandReceived(e);
            _monitor104.SpCommandReceived += (o, e) => SpCommandReceived(e);

            _monitor104.SetKeepConnection(true); // Поддерживать соединение

            _monitor104.EventConnected += (o, e) => Connected();
            _monitor104.EventDisConnected += (o, e) => DisConnected();
        }

        /// <summary>
        /// Selecting index 0 in every combo box gives GetTuStructure and the TU methods a defined
        /// starting selection before the user changes anything.
        /// </summary>
        private void InitTuCommands()
        {
            TuTypeComboBox.SelectedIndex = 0;
            TuTimeComboBox.SelectedIndex = 0;
            TuCommandComboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// IsPooling is set only here and in DisConnected, so the poll button reflects the real
        /// connection state and not just the last click.
        /// </summary>
        private void Connected()
        {
            _encsChannelAdressing.IsPooling = true;
            UbdatePoolButton();
        }

        private void DisConnected()
        {
            _encsChannelAdressing.IsPooling = false;
            UbdatePoolButton();
        }

        private void ClearButtonClick(object sender, RoutedEventArgs e)
        {
            _encsChannelAdressing.ClearPoolingChannel();
        }

        private void PoolGIButtonClick(object sender, RoutedEventArgs e)
        {
            StartGIPooling();
        }

        /// <summary>
        /// Toggles on IsPooling, which only turns true after the monitor reports a connection, so a
        /// second click before connecting calls StartPooling again instead of ending.
        /// </summary>
        private void PoolButtonClick(object sender, RoutedEventArgs e)
        {
            if (!_encsChannelAdressing.IsPooling)
            {
                StartPooling();
            }
            else
            {
                EndPooling();
            }
        }

        /// <summary>
        /// Dispatcher.Invoke runs the update on the control's UI thread at Background priority, so
        /// it can be called from any monitor event handler.
        /// </summary>
        private void UbdatePoolButton()
        {
            try
            {
                // Any exception from the dispatch is discarded, and the button text then simply
                // stays as it was.
                this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background, new Action(delegate ()
                {
                    if (_encsChannelAdressing.IsPooling)
                    {
                        PoolButton.Content = Localization.FinishPoll;
                    }
                    else
                    {
                        PoolButton.Content = Localization.StartPoll;
                    }
                }));
            }
            catch
            {

            }
        }

        /// <summary>
        /// Returns the selected pooling channel only when both its protocol Index and EnumIndex are
        /// 0; otherwise null, and every caller then returns without doing anything.
        /// </summary>
        private Channel GetChannelPooling()
        {
            var channel = _encsChannelAdressing.PoolingChannel;
            
            if (channel!=null && channel.Protocol.Index == 0 && channel.Protocol.EnumIndex ==0)
            {
                return channel;
            }
            return null;
        }

        /// <summary>
        /// Runs before each poll or command, so edits to the IP text box or to the channel take
        /// effect on the next action. The channel-level address keeps only the low byte, e.g.
        /// ChannelAddress 0x0123 becomes 0x23. The three length fields are set again to 2, 2 and 3.
        /// </summary>
        private void InitPooling(Channel channel)
        {
            _monitor104.tcpIPConnection.IPAddress = PoolIpTextBox.Text.ToString();
            _monitor104.tcpIPConnection.Port = (int)channel.Port;
            _monitor104.asduSettings.AddressASDU = channel.AsduAddress;
            _monitor104.asduSettings.AddressChannelLevel = (byte)(channel.ChannelAddress & 0xff);
            _monitor104.asduSettings.AddressLength = 2;
            _monitor104.asduSettings.COTLength = 2;
            _monitor104.asduSettings.InfoObjAddressLength = 3;
        }

        private void StartGIPooling()
        {
            var channel = GetChannelPooling();
            if (channel == null)
            {
                return;
            }
            InitPooling(channel);
            _monitor104.StartGIPooling();
        }

        /// <summary>
        /// Carries out the same steps as StartGIPooling: the channel check, InitPooling, and then
        /// the monitor's StartGIPooling.
        /// </summary>
        private void StartPooling()
        {
            var channel = GetChannelPooling();
            if (channel == null)
            {
                return;
            }
            InitPooling(channel);
            _monitor104.StartGIPooling();
        }

        public void EndPooling()
        {
            _monitor104.EndPooling();
        }

        /// <summary>
        /// Each information object in the ASDU is compared against every parameter that is neither
        /// None nor Sp. A parameter with no monitor address gives a null that never equals addr,
        /// and if several parameters share an address, all of them are updated.
        /// </summary>
        private void MeasuredReceived(Connection.Protocols.ProtocolEventArgs.ObjectEventArgs args)
        {
            var asdu = (Asdu)args.Object;

            foreach (ObjectInformation objectInformation in asdu.Information)
            {
                // The Where query is deferred, so it runs again for each information object and
                // always sees the current parameter list.
                var parameters = _encsChannelAdressing.ParametersAdressing.Where(p => p.ParameterType != EncsParameterType.None && p.ParameterType != EncsParameterType.Sp);
                foreach(var par in parameters)
                {
                    uint? a = par.MonitorPoolingChannelAddress?.Address;
                    uint addr = objectInformation.Address;
                    if (a == addr)
                    {
                        // A zero type value is shown as an empty string instead of "0".
                        par.TypeKadrString = objectInformation.TypeKadr == 0 ? "" : objectInformation.TypeKadr.ToString();
                        par.ValuePrint = false;
                        // Single-point types: State true is shown red and false light green.
                        if (objectInformation.GetTypeId() == Asdu.TypeIdentification.M_SP_NA_1 ||
                            objectInformation.GetTypeId() == Asdu.TypeIdentification.M_SP_TA_1 ||
                            objectInformation.GetTypeId() == Asdu.TypeIdentification.M_SP_TB_1)
                        { // двухпозиционная ТС
                            par.ValuePrint = true;
                            par.ValueColor = ((ObjectInformation001)objectInformation).State ? Brushes.Red : Brushes.LightGreen;
                        } 
                        else if (objectInformation.GetTypeId() == Asdu.TypeIdentification.M_DP_NA_1 ||
                            objectInformation.GetTypeId() == Asdu.TypeIdentification.M_DP_TA_1 ||
                            objectInformation.GetTypeId() == Asdu.TypeIdentification.M_DP_TB_1)
                        { // четырехпозиционная ТС
                            par.ValuePrint = true;
                            // Double-point state 0 is yellow, 1 light green, 2 red and 3 blue; any
                            // other value leaves the previous colour in place.
                            if (((ObjectInformation003)objectInformation).State == 0)
                            {
                                par.ValueColor = Brushes.Yellow;
                            }
                            else if (((ObjectInformation003)objectInformation).State == 1)
                            {
                                par.ValueColor = Brushes.LightGreen;
                            }
                            else if (((ObjectInformation003)objectInformation).State == 2)
                            {
                                par.ValueColor = Brushes.Red;
                            }
                            else if (((ObjectInformation003)objectInformation).State == 3)
                            {
                                par.ValueColor = Brushes.Blue;
                            }
                        } 
                        else if (objectInformation.GetTypeId() == Asdu.TypeIdentification.M_BO_NA_1 ||
                            objectInformation.GetTypeId() == Asdu.TypeIdentification.M_BO_TA_1 ||
                            objectInformation.GetTypeId() == Asdu.TypeIdentification.M_BO_TB_1)
                        {
                            par.IsBitStringParameter = true;
                            par.ValueBitsString = ((ObjectInformation007)objectInformation).ValueBitsString;

							// The bit collection is created on first use and then cleared and
							// refilled, so bound views keep the same collection instance between
							// updates.
							if (par.ValueBits == null)
							{
                                par.ValueBits = new System.Collections.ObjectModel.ObservableCollection<bool>();
                            }
							par.ValueBits?.Clear();
							foreach(bool bit in ((ObjectInformation007)objectInformation).ValueBits)
							{ 
								par.ValueBits.Add(bit);
							}
                        }
                        par.ValueString = objectInformation.ValueString;
                        par.ValidPrint = false;
                        // The NT or IV quality flag marks the validity cell in coral; otherwise
                        // the mark is hidden again.
                        if (objectInformation.NT || objectInformation.IV)
                        {
                            par.ValidPrint = true;
                            par.ValidColor = Brushes.Coral;
                        }
                        par.ValueValidString = objectInformation.ValidString;
                        // A default DateTime (year 1) means no time tag and shows "-". Otherwise
                        // milliseconds are appended, padded to three digits, e.g. 7 ms gives
                        // ".007".
                        par.ValueTimeString = objectInformation.DateTime.Year <= 1 ? "-" : $"{objectInformation.DateTime.ToString()}.{objectInformation.DateTime.Millisecond.ToString().PadLeft(3, '0')}";
                        par.TimeValidPrint = false;
                        if (objectInformation.TimeInvalid)
                        {
                            par.TimeValidPrint = true;
                            par.TimeValidColor = Brushes.Coral;
                        }
                        par.ValueCotString = objectInformation.CaseOfTransmit.ToString();
                        // Cause of transmission 3 (spontaneous in IEC 60870-5) adds to
                        // SporadicCount; every other cause adds to NotSporadicCount.
                        if (objectInformation.CaseOfTransmit == 3) { par.SporadicCount++; }
                        else { par.NotSporadicCount++; }
                    }
                }

            }
        }

        /// <summary>
        /// Matches TU parameters against the ASDU's ObjectAddress and reads only the first
        /// information object. Value, colour and validity change only for single and double
        /// commands, but the COT string is updated for any type at a matching address.
        /// </summary>
        private void TuCommandReceived(Connection.Protocols.ProtocolEventArgs.ObjectEventArgs args)
        {
            var asdu = (Asdu)args.Object;
            
            
                
                var parameters = _encsChannelAdressing.ParametersAdressing.Where(p => p.ParameterType == EncsParameterType.Tu);
                foreach (var par in parameters)
                {
                    uint? a = par.MonitorPoolingChannelAddress?.Address;
                    uint addr = asdu.ObjectAddress;
                    if (a == addr)
                    {


                        // Colours follow the same scheme as received measurements: single command
                        // State true red, false light green; double command states 0 to 3 yellow,
                        // light green, red, blue.
                        if (asdu.TypeId == Asdu.TypeIdentification.C_SC_NA_1 || asdu.TypeId == Asdu.TypeIdentification.C_DC_NA_1)
                        {
                            // двухпозиционная ТУ
                            par.TypeKadrString = asdu.TypeId == 0 ? "" : ((byte)asdu.TypeId).ToString();
                            par.ValueString = asdu.Information[0].ValueString;
                            
                            if (asdu.TypeId == Asdu.TypeIdentification.C_SC_NA_1)
                            {
                                par.ValuePrint = true;
                                par.ValueColor = ((ObjectInformation045)asdu.Information[0]).State ? Brushes.Red : Brushes.LightGreen;
                            }
                            else if (asdu.TypeId == Asdu.TypeIdentification.C_DC_NA_1)
                            {
                                par.ValuePrint = true;
                                if (((ObjectInformation046)asdu.Information[0]).State == 0)
                                {
                                    par.ValueColor = Brushes.Yellow;
                                }
                                else if (((ObjectInformation046)asdu.Information[0]).State == 1)
                                {
                                    par.ValueColor = Brushes.LightGreen;
                                }
                                else if (((ObjectInformation046)asdu.Information[0]).State == 2)
                                {
                                    par.ValueColor = Brushes.Red;
                                }
                                else if (((ObjectInformation046)asdu.Information[0]).State == 3)
                                {
                                    par.ValueColor = Brushes.Blue;
                                }
                            }

                            par.ValueValidString = "";
                            par.ValidPrint = false;
                            // A negative confirmation shows "Neg" in coral; otherwise the validity
                            // text and mark are cleared.
                            if (asdu.COT.Negative)
                            {
                                par.ValueValidString = "Neg";
                                par.ValidPrint = true;
                                par.ValidColor = Brushes.Coral;
                            }
                        }
                        
                        par.ValueCotString = ((byte)asdu.COT.COT).ToString();
                    }
                }
        }

        /// <summary>
        /// Updates Sp parameters whose address equals the ASDU's ObjectAddress. Only scaled
        /// setpoint commands (C_SE_NB_1) change the value and validity, while the COT string is set
        /// for any type.
        /// </summary>
        private void SpCommandReceived(Connection.Protocols.ProtocolEventArgs.ObjectEventArgs args)
        {
            var asdu = (Asdu)args.Object;

            var parameters = _encsChannelAdressing.ParametersAdressing.Where(p => p.ParameterType == EncsParameterType.Sp);
            foreach (var par in parameters)
            {
                uint? a = par.MonitorPoolingChannelAddress?.Address;
                uint addr = asdu.ObjectAddress;
                if (a == addr)
                {
                    if (asdu.TypeId == Asdu.TypeIdentification.C_SE_NB_1)
                    {
                        par.TypeKadrString = asdu.TypeId == 0 ? "" : ((byte)asdu.TypeId).ToString();
                        par.ValueString = asdu.Information[0].ValueString;

                        par.ValuePrint = true;

                        par.ValueValidString = "";
                        par.ValidPrint = false;
                        if (asdu.COT.Negative)
                        {
                            par.ValueValidString = "Neg";
                            par.ValidPrint = true;
                            par.ValidColor = Brushes.Coral;
                        }
                    }

                    par.ValueCotString = ((byte)asdu.COT.COT).ToString();
                }
            }
        }
        #endregion

        /// <summary>
        /// Changing the selected channel ends polling, so the next start applies the new channel's
        /// settings through InitPooling.
        /// </summary>
        private void PoolingChannelComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            _monitor104.EndPooling();
        }

        private void TuSelectButtonClick(object sender, RoutedEventArgs e)
        {
            TuSelect();
        }

        private void TuOperateButtonClick(object sender, RoutedEventArgs e)
        {
            TuOperate();
        }

        /// <summary>
        /// Builds the command qualifier byte. The low bits hold the state: a single command gives 1
        /// for command index 0 and 0 otherwise, and a double command gives 2 or 1. The time index
        /// is shifted into bits 2 and up; e.g. single, command index 0, time index 1 gives 1 + 4 =
        /// 5.
        /// </summary>
        private byte GetTuStructure(Asdu.TypeIdentification type)
        {
            byte structure = 0;
            if (type==Asdu.TypeIdentification.C_SC_NA_1)
            {
                structure = (byte)(TuCommandComboBox.SelectedIndex == 0 ? 1 : 0);
            }
            else if(type == Asdu.TypeIdentification.C_DC_NA_1)
            {
                structure = (byte)(TuCommandComboBox.SelectedIndex == 0 ? 2 : 1);
            }

            var time = (byte)TuTimeComboBox.SelectedIndex;
            // While the time index is below 32, it stays clear of bit 7, which TuSelect uses for
            // the select flag.
            structure += (byte)(time << 2);

            return structure;
        }

        /// <summary>
        /// Sends the select half of select-before-operate: the 0x80 bit is the IEC 60870-5
        /// select/execute bit. For example, qualifier 5 becomes 0x85.
        /// </summary>
        private void TuSelect()
        {
            var channel = GetChannelPooling();
            if (channel == null)
            {
                return;
            }

            InitPooling(channel);

            // Combo index 0 sends a single command; any other index sends a double command.
            var type = TuTypeComboBox.SelectedIndex == 0 ? Asdu.TypeIdentification.C_SC_NA_1 : Asdu.TypeIdentification.C_DC_NA_1;
            uint addr = 0;
            // The address comes from the text block, with 0 passed in as the starting value.
            addr = InputValueValidator.ConvertToUint32Valid(TuAddressTextBlock.Text, addr);
            var structure = GetTuStructure(type);
            structure += 0x80;

            _monitor104.TuCommand(type, addr, structure);
        }

        /// <summary>
        /// Sends the execute half: the same type, address and qualifier as TuSelect, but with the
        /// 0x80 select bit left clear.
        /// </summary>
        private void TuOperate()
        {
            var channel = GetChannelPooling();
            if (channel == null)
            {
                return;
            }

            InitPooling(channel);

            var type = TuTypeComboBox.SelectedIndex == 0 ? Asdu.TypeIdentification.C_SC_NA_1 : Asdu.TypeIdentification.C_DC_NA_1;
            uint addr = 0;
            addr = InputValueValidator.ConvertToUint32Valid(TuAddressTextBlock.Text, addr);
            var structure = GetTuStructure(type);
            
            _monitor104.TuCommand(type, addr, structure);
        }

        private void SpSelectButtonClick(object sender, RoutedEventArgs e)
        {
            SpSelect();
        }

        private void SpOperateButtonClick(object sender, RoutedEventArgs e)
        {
            SpOperate();
        }

        /// <summary>
        /// Always returns 0, so a setpoint qualifier is 0 for execute and 0x80 for select.
        /// </summary>
        private byte GetSpStructure(Asdu.TypeIdentification type)
        {
            byte structure = 0;
            
            return structure;
        }

        /// <summary>
        /// Sends a scaled setpoint select. The value is parsed as a 16-bit signed number to match
        /// C_SE_NB_1, with 0 passed in as the starting value.
        /// </summary>
        private void SpSelect()
        {
            var channel = GetChannelPooling();
            if (channel == null)
            {
                return;
            }

            InitPooling(channel);

            var type = Asdu.TypeIdentification.C_SE_NB_1;
            uint addr = 0;
            addr = InputValueValidator.ConvertToUint32Valid(SpAddressTextBlock.Text, addr);
            short value = 0;
            value = InputValueValidator.ConvertToInt16Valid(SpValueTextBox.Text, value);

            var structure = GetSpStructure(type);
            structure += 0x80;

            _monitor104.SpCommand(type, addr, value, structure);
        }

        /// <summary>
        /// Sends the same setpoint as SpSelect with qualifier 0, the execute form.
        /// </summary>
        private void SpOperate()
        {
            var channel = GetChannelPooling();
            if (channel == null)
            {
                return;
            }

            InitPooling(channel);

            var type = Asdu.TypeIdentification.C_SE_NB_1;
            uint addr = 0;
            addr = InputValueValidator.ConvertToUint32Valid(SpAddressTextBlock.Text, addr);
            short value = 0;
            value = InputValueValidator.ConvertToInt16Valid(SpValueTextBox.Text, value);
            var structure = GetSpStructure(type);

            _monitor104.SpCommand(type, addr, value, structure);
        }

    }
}
