/*
 * Extends the inherited report with an SMS section and with its own choice of main-settings layout
 * per device. Create writes the whole inherited report first and only then calls CreateSMS, so the
 * SMS rows always follow the base content. CreateSMS reads the channel settings and the SMS
 * parameter list from the shared view model and fills one new row group. Its header rows span
 * ReportTable.Columns.Count columns.
 */
using PeldeZa.Properties;
using System;
using System.Linq;
using System.Windows.Documents;

namespace PeldeZa.Devices.Encm.Encm3V5
{
    /// <summary>
    /// Отчет для ЭНЦМ3.5-06
    /// </summary>
    public class Encm3V5v06Report : Encm3V5v05Report
    {
        /// <summary>
        /// Отметки для sms-сообщений
        /// </summary>
        public virtual void CreateSMS()
        {
            // The row group is created locally and passed to CreateTableColumns with the arguments
            // 2 and 300. The header rows below take their span from whichever table ReportTable
            // points to at this moment.
            TableRowGroup currentRowGroup = new TableRowGroup();
            CreateTableColumns(2, 300, currentRowGroup);
            currentRowGroup.Rows.Add(CreateHeaderRow(String.Empty, 15, ReportTable.Columns.Count));
            currentRowGroup.Rows.Add(CreateHeaderRow("SMS", 15, ReportTable.Columns.Count));
            currentRowGroup.Rows.Add(CreateHeaderRow(String.Empty, 10, ReportTable.Columns.Count));

            TableRow row;

            foreach (ViewModel.Channel channel in _viewModel.ChannelsSetting.Channels)
            {
                // Only channels whose protocol index equals 4 add rows. Each such channel adds
                // three rows: the phone number and the two TS group legends. Two matching channels
                // give six rows, and no match gives none.
                if (channel.Protocol.Index == 4)
                {
                    row = CreateRow(String.Format(Localization.PhoneNumber), channel.SmsNumber);
                    currentRowGroup.Rows.Add(row);
                    row = CreateRow(String.Format(Localization.SmsLegendFirstGroupTsDescription), channel.SmsLegendFirstGroupTs);
                    currentRowGroup.Rows.Add(row);
                    row = CreateRow(String.Format(Localization.SmsLegendSecondGroupTsDescription), channel.SmsLegendSecondGroupTs);
                    currentRowGroup.Rows.Add(row);

                }
            }
            // The Parameter row is a label with an empty value, and it is written even when no
            // parameter follows it.
            row = CreateRow(String.Format(Localization.Parameter), "");
            currentRowGroup.Rows.Add(row);
            foreach (ViewModel.ParameterAddressTs item in _viewModel.SmsSettings.ListParameters)
            {
                // Index 0 is skipped, so only parameters assigned to an SMS group are listed. The
                // value joins the selected group text and the selected condition text with three
                // tabs, so group "A" and condition "B" give "A\t\t\tB".
                if (item.SmsGroupIndex > 0)
                {
                    row = CreateRow(item.FullName ?? "", item.ListSmsGroup[item.SmsGroupIndex] + "\t\t\t" + item.ListSmsCondition[item.SmsConditionIndex]);
                    currentRowGroup.Rows.Add(row);
                }
            }
        }

        public override void Create()
        {
            // The base report must be written first so that the SMS section is appended after it.
            base.Create();
            CreateSMS();
        }

        public override void CreateDevicesMainSettingTableSetting(ViewModel.Device device, TableRowGroup currentRowGroup)
        {
            // Sepam, Bmrz and Syredor devices share the synchronization-only layout; any type not
            // listed uses the common layout.
            switch (device.Type)
            {
                case ViewModel.TypePollingDeviceEnum.SumInternal:
                    CreateDevicesMainSettingTableSetting_SumInternal(device, currentRowGroup);
                    break;
                case ViewModel.TypePollingDeviceEnum.Ce6850m:
                    CreateDevicesMainSettingTableSetting_ce6850m(device, currentRowGroup);
                    break;
                case ViewModel.TypePollingDeviceEnum.Sepam:
                    CreateDevicesMainSettingTableSetting_OnlySynch(device, currentRowGroup);
                    break;
                case ViewModel.TypePollingDeviceEnum.Bmrz:
                    CreateDevicesMainSettingTableSetting_OnlySynch(device, currentRowGroup);
                    break;
                case ViewModel.TypePollingDeviceEnum.SyredorDevice:
                    CreateDevicesMainSettingTableSetting_OnlySynch(device, currentRowGroup);
                    break;
                default:
                    CreateDevicesMainSettingTableSetting_Common(device, currentRowGroup);
                    break;
            }
        }
    }
}
