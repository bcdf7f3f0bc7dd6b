/*
 * Drives a WPF panel that polls one device channel over IEC 60870-5-104 and shows what comes back.
 * The constructor builds a single DeviceMonitor104 and wires its events. Init then binds the panel
 * to the view model's channel addressing, which every later handler reads. Each poll or command
 * first takes the selected channel and copies its port and addresses, plus the typed IP, into the
 * monitor before asking it to act. Incoming measurements and command replies are matched to
 * parameters by information object address and written back as display strings, flags and brushes.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Connection.Protocols.IEC101;
using Connection.Protocols.IEC104;
using Connection.Protocols.ProtocolEventArgs;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;
using PeldeZa.Encs.Common;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.Encs3mV2.View
{
    public partial class EncsChannelPooling
    {
        #region Fields

        private Encs3mV2ViewModel _parentViewModel;

        /// <summary>
        /// Set by Init and used as the DataContext; every receive handler and button reads it, so
        /// Init must run before pooling or commands are used.
        /// </summary>
        private EncsChannelsAdressing _encsChannelAdressing;
        /// <summary>
        /// One monitor instance serves the whole panel; each poll and command reconfigures it in
        /// place rather than creating a new connection object.
        /// </summary>
        private DeviceMonitor104 _monitor104;

        private AsduSettings _asdusettings;
        private Iec104Settings _iec104Settings;

        #endregion


        #region Constructors

        public EncsChannelPooling()
        {
            // InitializeComponent must come first, because InitTuCommands sets selection on combo
            // boxes that only exist after the XAML is loaded.
            InitializeComponent();

            InitMonitor104();
            InitTuCommands();
        }

        #endregion


        #region EncsChannelPooling Methods

        /// <summary>
        /// Stores the view model's addressing and makes it the binding source, then refreshes the
        /// pool button text to match its current IsPooling value.
        /// </summary>
        public void Init(Encs3mV2ViewModel encs3mViewModel)
        {
            _parentViewModel = encs3mViewModel;
            _encsChannelAdressing = encs3mViewModel.ChannelsAdressing;
            DataContext = _encsChannelAdressing;

            UbdatePoolButton();
        }

        private void InitMonitor104()
        {
            _asdusettings = new AsduSettings(1, 1, 2, 2, 3);
            _iec104Settings = new Iec104Settings();

            // Handlers are attached once, for the life of the panel; the lambdas drop the sender
            // and pass only the event args on.
            _monitor104 = new DeviceMonitor104(new IEC104(_asdusettings, _iec104Settings));
            _monitor104.MeasuredReceived += (o, e) => MeasuredReceived(e);
            _monitor104.TuCommandReceived += (o, e) => TuCommandReceived(e);
            _monitor104.SpCommandReceived += (o, e) => SpCommandReceived(e);
            // Asks the monitor to keep its connection open rather than closing it after each
            // exchange.
            _monitor104.SetKeepConnection(true);

            _monitor104.EventConnected += (o, e) => Connected();
            _monitor104.EventDisConnected += (o, e) => DisConnected();
        }

        private void InitTuCommands()
        {
            // Index 0 means a single command, the "on" state in GetTuStructure (SCS 1 or DCS 2),
            // and qualifier 0 from the time box.
            TuTypeComboBox.SelectedIndex = 0;
            TuTimeComboBox.SelectedIndex = 0;
            TuCommandComboBox.SelectedIndex = 0;
        }

        #endregion


        #region EncsChannelPooling Event Methods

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
        private void PoolButtonClick(object sender, RoutedEventArgs e)
        {
            // The click only starts or ends polling; IsPooling itself is flipped later by the
            // monitor's connect and disconnect events, which also relabel the button.
            if (_encsChannelAdressing.IsPooling == false)
                StartPooling();
            else
                EndPooling();
        }

        private void UbdatePoolButton()
        {
            try
            {
                // The label change is marshalled onto the UI thread at Background priority, so it
                // works whatever thread raises the connection events; any exception from the
                // dispatch is discarded.
                Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() =>
                {
                    if (_encsChannelAdressing.IsPooling == true)
                        PoolButton.Content = Localization.FinishPoll;
                    else
                        PoolButton.Content = Localization.StartPoll;
                }));
            }
            catch { }
        }

        #endregion


        #region Pooling Methods

        private EncsChannel GetChannelPooling()
        {
            var channel = _encsChannelAdressing.PoolingChannel;

            // A channel qualifies only when both its protocol Index and EnumIndex are 0; any other
            // channel returns null, and every poll or command method then does nothing.
            if (channel != null && channel.Protocol.Index == 0 && 
                channel.Protocol.EnumIndex == 0 
                )
                return channel;

            return null;
        }

        private void InitPooling(EncsChannel channel)
        {
            // Called before each poll and command, so edits to the IP box or the channel take
            // effect on the next action.
            _monitor104.tcpIPConnection.IPAddress = PoolIpTextBox.Text.ToString();
            _monitor104.tcpIPConnection.Port = channel.Port;

            _monitor104.asduSettings.AddressASDU = channel.AsduAddress;
            // Only the low byte of the channel address is kept, e.g. 0x1234 becomes 0x34.
            _monitor104.asduSettings.AddressChannelLevel = (byte)(channel.ChannelAddress & 0xff);

            // These field lengths are set on every call regardless of the channel: 2-byte common
            // address, 2-byte cause of transmission, 3-byte information object address.
            _monitor104.asduSettings.AddressLength = 2;
            _monitor104.asduSettings.COTLength = 2;
            _monitor104.asduSettings.InfoObjAddressLength = 3;
        }
        private void StartGIPooling()
        {
            var channel = GetChannelPooling();

            if (channel != null)
            {
                InitPooling(channel);
                _monitor104.StartGIPooling();
            }
        }
        /// <summary>
        /// Issues the same monitor call as the GI button. IsPooling is not set here; it follows the
        /// monitor's connect event.
        /// </summary>
        private void StartPooling()
        {
            var channel = GetChannelPooling();

            if (channel != null)
            {
                InitPooling(channel);
                _monitor104.StartGIPooling();
            }
        }

        public void EndPooling()
        {
            _monitor104.EndPooling();
        }

        private void MeasuredReceived(ObjectEventArgs args)
        {
            // The event object must be an Asdu; anything else throws InvalidCastException here.
            var asdu = (Asdu)args.Object;

            foreach (var objInf in asdu.Information)
            {
                // Tu and Sp parameters are skipped because they are updated by the command reply
                // handlers instead; the query is evaluated again for each information object.
                var parameters = _encsChannelAdressing.ParametersAdressing.Where(p => p.ParameterType != EncsParameterType.Tu &&
                                                                                      p.ParameterType != EncsParameterType.Sp);

                foreach (var parameter in parameters)
                {
                    // Parameters with no pooling address never match. Every parameter sharing an
                    // address is updated, not just the first.
                    if (parameter.MonitorPoolingChannelAddress?.Address != objInf.Address)
                        continue;

                    // A frame type of 0 is shown blank instead of "0".
                    parameter.TypeKadrString = objInf.TypeKadr == 0 ? "" : objInf.TypeKadr.ToString();

                    // Reset on each match, so types with no colour mapping, such as measured
                    // values, show no state colour.
                    parameter.ValuePrint = false;
                    if (objInf.GetTypeId() == Asdu.TypeIdentification.M_SP_NA_1 ||
                        objInf.GetTypeId() == Asdu.TypeIdentification.M_SP_TA_1 || 
                        objInf.GetTypeId() == Asdu.TypeIdentification.M_SP_TB_1)
                    {
                        parameter.ValuePrint = true;
                        // Single point: state true is shown red, false light green.
                        parameter.ValueColor = ((ObjectInformation001)objInf).State == true ? Brushes.Red : Brushes.LightGreen;
                    }
                    else if (objInf.GetTypeId() == Asdu.TypeIdentification.M_DP_NA_1 ||
                             objInf.GetTypeId() == Asdu.TypeIdentification.M_DP_TA_1 ||
                             objInf.GetTypeId() == Asdu.TypeIdentification.M_DP_TB_1)
                    {
                        parameter.ValuePrint = true;
                        // Double point state uses its two bits: 0 yellow, 1 light green, 2 red, 3
                        // blue, e.g. state 2 (on) paints red.
                        if (((ObjectInformation003)objInf).State == 0)
                            parameter.ValueColor = Brushes.Yellow;
                        else if (((ObjectInformation003)objInf).State == 1)
                            parameter.ValueColor = Brushes.LightGreen;
                        else if (((ObjectInformation003)objInf).State == 2)
                            parameter.ValueColor = Brushes.Red;
                        else if (((ObjectInformation003)objInf).State == 3)
                            parameter.ValueColor = Brushes.Blue;
                    }
                    else if (objInf.GetTypeId() == Asdu.TypeIdentification.M_BO_NA_1 ||
                             objInf.GetTypeId() == Asdu.TypeIdentification.M_BO_TA_1 ||
                             objInf.GetTypeId() == Asdu.TypeIdentification.M_BO_TB_1)
                    {
                        // 32-bit bitstring: the bit collection is created if missing, then cleared
                        // and refilled so it holds exactly the received bits.
                        parameter.IsBitStringParameter = true;
                        parameter.ValueBitsString = ((ObjectInformation007)objInf).ValueBitsString;
                        if (parameter.ValueBits == null)
                            parameter.ValueBits = new ObservableCollection<bool>();
                        parameter.ValueBits?.Clear();
                        foreach (var bit in ((ObjectInformation007)objInf).ValueBits)
                        {
                            parameter.ValueBits.Add(bit);
                        }
                    }
                    parameter.ValueString = objInf.ValueString;

                    parameter.ValidPrint = false;
                    // The NT (not topical) or IV (invalid) quality flag highlights the validity
                    // cell in coral.
                    if (objInf.NT == true || objInf.IV == true)
                    {
                        parameter.ValidPrint = true;
                        parameter.ValidColor = Brushes.Coral;
                    }
                    parameter.ValueValidString = objInf.ValidString;

                    // A year of 1 or less means the object had no time tag, so "-" is shown;
                    // otherwise milliseconds are padded to three digits, e.g. 7 ms becomes ".007".
                    parameter.ValueTimeString = objInf.DateTime.Year <= 1 ? "-" : String.Format("{0}.{1}", objInf.DateTime.ToString(), objInf.DateTime.Millisecond.ToString().PadLeft(3, '0'));

                    parameter.TimeValidPrint = false;
                    if (objInf.TimeInvalid == true)
                    {
                        parameter.TimeValidPrint = true;
                        parameter.TimeValidColor = Brushes.Coral;
                    }

                    parameter.ValueCotString = objInf.CaseOfTransmit.ToString();
                    // Cause of transmission 3 is spontaneous; every other cause, such as 20 for an
                    // interrogation reply, counts as non-sporadic.
                    if (objInf.CaseOfTransmit == 3)
                        parameter.SporadicCount++;
                    else
                        parameter.NotSporadicCount++;
                }
            }
        }
        private void TuCommandReceived(ObjectEventArgs args)
        {
            var asdu = (Asdu)args.Object;

            // Only Tu parameters are matched, against the ASDU's object address rather than each
            // information object.
            foreach (var parameter in _encsChannelAdressing.ParametersAdressing.Where(p => p.ParameterType == EncsParameterType.Tu))
            {
                if (parameter.MonitorPoolingChannelAddress?.Address == asdu.ObjectAddress)
                {
                    if (asdu.TypeId == Asdu.TypeIdentification.C_SC_NA_1 ||
                        asdu.TypeId == Asdu.TypeIdentification.C_DC_NA_1)
                    {
                        // Shows the numeric type id, e.g. "45" for a single command and "46" for a
                        // double command.
                        parameter.TypeKadrString = asdu.TypeId == default(Asdu.TypeIdentification) ? "" : ((byte)asdu.TypeId).ToString();

                        // Only the first information object of the reply is read.
                        parameter.ValueString = asdu.Information[0].ValueString;
                        if (asdu.TypeId == Asdu.TypeIdentification.C_SC_NA_1)
                        {
                            parameter.ValuePrint = true;
                            parameter.ValueColor = ((ObjectInformation045)asdu.Information[0]).State == true ? Brushes.Red : Brushes.LightGreen;
                        }
                        else if (asdu.TypeId == Asdu.TypeIdentification.C_DC_NA_1)
                        {
                            parameter.ValuePrint = true;
                            if (((ObjectInformation046)asdu.Information[0]).State == 0)
                                parameter.ValueColor = Brushes.Yellow;
                            else if (((ObjectInformation046)asdu.Information[0]).State == 1)
                                parameter.ValueColor = Brushes.LightGreen;
                            else if (((ObjectInformation046)asdu.Information[0]).State == 2)
                                parameter.ValueColor = Brushes.Red;
                            else if (((ObjectInformation046)asdu.Information[0]).State == 3)
                                parameter.ValueColor = Brushes.Blue;
                        }

                        parameter.ValueValidString = "";
                        parameter.ValidPrint = false;
                        // A negative confirmation shows "Neg" in coral; otherwise the validity
                        // text is cleared.
                        if (asdu.COT.Negative == true)
                        {
                            parameter.ValueValidString = "Neg";
                            parameter.ValidPrint = true;
                            parameter.ValidColor = Brushes.Coral;
                        }
                    }
                    // The cause is shown for any type id at a matching address, even when the
                    // fields above were left untouched.
                    parameter.ValueCotString = ((byte)asdu.COT.COT).ToString();
                }
            }
        }
        private void SpCommandReceived(ObjectEventArgs args)
        {
            var asdu = (Asdu)args.Object;

            foreach (var parameter in _encsChannelAdressing.ParametersAdressing.Where(p => p.ParameterType == EncsParameterType.Sp))
            {
                if (parameter.MonitorPoolingChannelAddress?.Address == asdu.ObjectAddress)
                {
                    // Only a scaled set-point reply (type 49) updates the value; the value has no
                    // colour mapping.
                    if (asdu.TypeId == Asdu.TypeIdentification.C_SE_NB_1)
                    {
                        parameter.TypeKadrString = asdu.TypeId == default(Asdu.TypeIdentification) ? "" : ((byte)asdu.TypeId).ToString();

                        parameter.ValueString = asdu.Information[0].ValueString;
                        parameter.ValuePrint = true;
                        parameter.ValueValidString = "";
                        parameter.ValidPrint = false;
                        if (asdu.COT.Negative == true)
                        {
                            parameter.ValueValidString = "Neg";
                            parameter.ValidPrint = true;
                            parameter.ValidColor = Brushes.Coral;
                        }
                    }
                    // As with Tu replies, the cause text is written for any type id at a matching
                    // address.
                    parameter.ValueCotString = ((byte)asdu.COT.COT).ToString();
                }
            }
        }

        private void PoolingChannelComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Changing the selected channel ends any active poll, so the next poll or command
            // reconnects with the new channel's settings.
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
        /// Builds the command qualifier byte: the state sits in the low bits and the time box
        /// index, used as QU, is shifted into bits 2 and up. Example: single command with index 0
        /// gives 1, time index 1 adds 1&lt;&lt;2, so the result is 5.
        /// </summary>
        private byte GetTuStructure(Asdu.TypeIdentification type)
        {
            byte structure = 0;

            if (type == Asdu.TypeIdentification.C_SC_NA_1)
                structure = (byte)(TuCommandComboBox.SelectedIndex == 0 ? 1 : 0);
            else if (type == Asdu.TypeIdentification.C_DC_NA_1)
                structure = (byte)(TuCommandComboBox.SelectedIndex == 0 ? 2 : 1);

            var qu = (byte)(TuTimeComboBox.SelectedIndex);
            structure += (byte)(qu << 2);

            return structure;
        }

        private void TuSelect()
        {
            var channel = GetChannelPooling();

            if (channel != null)
            {
                InitPooling(channel);

                // Type box index 0 sends a single command; any other index sends a double command.
                Asdu.TypeIdentification doType = TuTypeComboBox.SelectedIndex == 0 ? Asdu.TypeIdentification.C_SC_NA_1 : Asdu.TypeIdentification.C_DC_NA_1;

                uint address = 0;
                address = InputValueValidator.ConvertToUint32Valid(TuAddressTextBlock.Text, address);

                var structure = GetTuStructure(doType);
                // Setting bit 7 (0x80) marks the command as select rather than execute, e.g. 5
                // becomes 0x85 (133).
                structure = (byte)(structure + 0x80);

                _monitor104.TuCommand(doType, address, structure);
            }
        }
        private void TuOperate()
        {
            var channel = GetChannelPooling();

            if (channel != null)
            {
                InitPooling(channel);

                Asdu.TypeIdentification doType = TuTypeComboBox.SelectedIndex == 0 ? Asdu.TypeIdentification.C_SC_NA_1 : Asdu.TypeIdentification.C_DC_NA_1;

                uint address = 0;
                address = InputValueValidator.ConvertToUint32Valid(TuAddressTextBlock.Text, address);

                // Bit 7 is left clear here, so the same state and qualifier are sent as an
                // execute.
                var structure = GetTuStructure(doType);

                _monitor104.TuCommand(doType, address, structure);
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

        /// <summary>
        /// Returns 0 for every type, so a select sends 0x80 and an operate sends 0.
        /// </summary>
        private byte GetSpStructure(Asdu.TypeIdentification type)
        {
            byte structure = 0;

            return structure;
        }

        private void SpSelect()
        {
            var channel = GetChannelPooling();

            if (channel != null)
            {
                InitPooling(channel);

                Asdu.TypeIdentification doType = Asdu.TypeIdentification.C_SE_NB_1;

                uint address = 0;
                address = InputValueValidator.ConvertToUint32Valid(SpAddressTextBlock.Text, address);

                short value = 0;
                // The set-point is parsed as a 16-bit signed value, range -32768 to 32767,
                // matching the scaled set-point format.
                value = InputValueValidator.ConvertToInt16Valid(SpValueTextBox.Text, value);
                

                var structure = GetSpStructure(doType);
                // As with Tu commands, bit 7 (0x80) turns this set-point into a select; SpOperate
                // sends it without that bit.
                structure = (byte)(structure + 0x80);

                _monitor104.SpCommand(doType, address, value, structure);
            }
        }
        private void SpOperate()
        {
            var channel = GetChannelPooling();

            if (channel != null)
            {
                InitPooling(channel);

                Asdu.TypeIdentification doType = Asdu.TypeIdentification.C_SE_NB_1;

                uint address = 0;
                address = InputValueValidator.ConvertToUint32Valid(SpAddressTextBlock.Text, address);

                short value = 0;
                value = InputValueValidator.ConvertToInt16Valid(SpValueTextBox.Text, value);

                var structure = GetSpStructure(doType);

                _monitor104.SpCommand(doType, address, value, structure);
            }
        }
        #endregion
    }
}
