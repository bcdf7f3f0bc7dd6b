/*
 * Holds diagnostic state for three Ethernet ports and sixteen channels and fills it from a byte
 * buffer. Parse reads three 10-byte port blocks, then decodes a client record from the bytes after
 * them, and on a channel-number match makes that channel visible and has its client parse the same
 * bytes.
 */
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace PeldeZa.Devices.Encs.Diagnostic
{
    public class EncsDiagnosticData : NotifyPropertyChanged
    {
        public Encs3mV2ViewModel viewModel;
        public List<EncsDiagnosticEthPortData> ListEthPort { get; set; }
        public ObservableCollection<EncsDiagnosticChannel> ListChannels { get; set; }

        public EncsDiagnosticData()
        {
            ListEthPort = new List<EncsDiagnosticEthPortData>()
            {
             new EncsDiagnosticEthPortData(),
             new EncsDiagnosticEthPortData(),
             new EncsDiagnosticEthPortData()
            };

            ListChannels = new ObservableCollection<EncsDiagnosticChannel>();
            // Channels are numbered 1 to 16, so index i holds channel i+1.
            for (int i = 0; i < 16; i++)
            {
                ListChannels.Add(new EncsDiagnosticChannel((byte)(i+1)));
            }
        }

        public void SetViewModel(Encs3mV2ViewModel vm)
        {
            viewModel = vm;
        }

        public void Parse(byte[] data)
        {
            int offset = 0;
            for(int i = 0; i < 3; i++)
            {
                // A short buffer stops parsing early: 15 bytes fills ports 0 and 1, then returns
                // before port 2 and the client record.
                if (offset >= data.Length)
                    return;

                ListEthPort[i].Parse(data.Skip(offset).ToArray());
                offset += 10;
            }

            EncsDiagnosticClientData tcpClient = new EncsDiagnosticClientData();
            tcpClient.Parse(data.Skip(offset).ToArray());

            // The temporary client only supplies the channel number; the matching channel then
            // parses the data itself.
            List<EncsDiagnosticChannel> channel = ListChannels.Where(c => c.TcpClient.ChannelNumber == tcpClient.ChannelNumber).ToList();

            if (channel.Count > 0)
            {
                channel.First().Visibility = Visibility.Visible;
            
                channel.First().TcpClient.Parse(data.Skip(offset).ToArray());
            }
        }
    }
}
