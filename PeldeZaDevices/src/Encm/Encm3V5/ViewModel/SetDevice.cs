/*
 * Describes a polled device on the FT3 protocol that always shows its sync and password controls,
 * builds a fixed list of measurement channels, and keeps a six-byte password edited as text. The
 * constructor fills Parameters with one polled TS state entry followed by power, power-factor,
 * voltage, current, frequency and energy TI entries, plus a time entry when the feature check
 * allows it. It then calls Init and only afterwards writes the default password. PasswordString
 * maps between a Windows-1251 string and the first six bytes of the inherited Password buffer,
 * padded with zeros.
 */
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Windows;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class SetDevice : Device
    {
        public override TypePollingDeviceEnum Type
        {
            get { return TypePollingDeviceEnum.Set; }
        }

        public override TypePollingProtocolEnum Protocol
        {
            get { return TypePollingProtocolEnum.FT3; }
        }

        public override Visibility EnableSynchVisibility
        {
            get
            {
                return Visibility.Visible;
            }
        }

        public override Visibility PasswordVisibility
        {
            get
            {
                return Visibility.Visible;
            }
        }

        public override Visibility PasswordStringVisibility
        {
            get
            {
                return Visibility.Visible;
            }
        }

        /// <summary>
        /// Text view of the password: both directions work on exactly the first six bytes of
        /// Password, so a binding can edit it as a string while the buffer keeps its fixed length.
        /// </summary>
        public string PasswordString
        {
            get
            {
                Encoding enc1251 = Encoding.GetEncoding(1251);
                // Reads at most six bytes and stops at the first zero byte, so bytes 0x31 0x32
                // 0x33 0x00 0x00 0x00 decode to "123"; a zero at index 0 gives an empty string.
                return enc1251.GetString(Password.Take(6).TakeWhile(x => x != 0).ToArray());
            }
            set
            {
                // Encodes with the same code page the getter decodes with, so text within that
                // character set reads back as it was written.
                List<byte> PasswordBytes = Encoding.GetEncoding(1251).GetBytes(value).ToList();

                // Copies up to six bytes and fills the rest with zeros, so "12" stores 0x31 0x32
                // followed by four zeros, and "1234567" keeps only "123456"; the zeros are what
                // the getter's TakeWhile treats as the end of the text.
                for (int i = 0; i < 6; i++)
                {
                    if (i < PasswordBytes.Count)
                    {
                        Password[i] = PasswordBytes[i];
                    }
                    else
                    {
                        Password[i] = 0x00;
                    }
                }
                OnPropertyChanged("PasswordString");
            }
        }

        /// <summary>
        /// Adds 31 entries in this order, one TsOprosa and 30 Ti, and a 32nd Ti for time when the
        /// feature check passes; the entries keep this order in Parameters.
        /// </summary>
        public SetDevice(Encm3V5ViewModel viewModel)
            : base(viewModel)
        {
            Parameters = new ObservableCollection<ParameterAddress>();
            #region создаем TS

            Parameters.Add(new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel));

            #endregion

            #region создаем TI

            Parameters.Add(new ParameterAddress(Localization.ActivePowerAbbreviation, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.ActivePowerPhaseA, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.ActivePowerPhaseB, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.ActivePowerPhaseC, ParameterTypeEnum.Ti, this, viewModel));

            Parameters.Add(new ParameterAddress(Localization.ReactivePowerAbbreviation, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.ReactivePowerPhaseA, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.ReactivePowerPhaseB, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.ReactivePowerPhaseC, ParameterTypeEnum.Ti, this, viewModel));

            Parameters.Add(new ParameterAddress(Localization.ApparentPower, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.ApparentPowerPhaseA, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.ApparentPowerPhaseB, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.ApparentPowerPhaseC, ParameterTypeEnum.Ti, this, viewModel));

            Parameters.Add(new ParameterAddress(Localization.PowerFactor, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("cos a", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("cos b", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("cos c", ParameterTypeEnum.Ti, this, viewModel));

            Parameters.Add(new ParameterAddress(Localization.VoltagePhaseA, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.VoltagePhaseB, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.VoltagePhaseC, ParameterTypeEnum.Ti, this, viewModel));

            Parameters.Add(new ParameterAddress(Localization.VoltageLineAB, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.VoltageLineBC, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.VoltageLineCA, ParameterTypeEnum.Ti, this, viewModel));

            Parameters.Add(new ParameterAddress("Ia", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("Ib", ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress("Ic", ParameterTypeEnum.Ti, this, viewModel));

            Parameters.Add(new ParameterAddress(Localization.FrequencyAbbreviation, ParameterTypeEnum.Ti, this, viewModel));

            Parameters.Add(new ParameterAddress(Localization.ActiveEnergyImportAbbreviation, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.ActiveEnergyExportAbbreviation, ParameterTypeEnum.Ti, this, viewModel));

            Parameters.Add(new ParameterAddress(Localization.ReactiveEnergyImportAbbreviation, ParameterTypeEnum.Ti, this, viewModel));
            Parameters.Add(new ParameterAddress(Localization.ReactiveEnergyExportAbbreviation, ParameterTypeEnum.Ti, this, viewModel));

            // Whether the time channel exists depends on the view model passed to Encm3V5Features,
            // so two SetDevice instances under different view models can have different parameter
            // counts.
            if (Encm3V5Features.Device_SetDevice_TimeParameterAvailabilityForDevice(viewModel))
            {
                Parameters.Add(new ParameterAddress(Localization.Time + ", " + Localization.UnitSec, ParameterTypeEnum.Ti, this, viewModel));
            }

            #endregion

            // Init runs after Parameters is filled and before the default password is written; the
            // note in SiriusDevice says Init computes the password size, and the PasswordString
            // setter writes Password indices 0 through 5 directly.
            Init();

            PasswordString = "000000";
        }

        /// <summary>
        /// Only re-raises the change for EnableSynchVisibility so bindings read it again; in this
        /// class that property is constant, so nothing else is recomputed.
        /// </summary>
        public override void UpdateVersion()
        {
            OnPropertyChanged("EnableSynchVisibility");
        }
    }
}
