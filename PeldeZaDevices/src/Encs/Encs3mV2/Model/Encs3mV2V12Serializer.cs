/*
 * Reads and writes the V12 image by overriding single field handlers of V11, so the surrounding
 * read and write sequence stays the same. Every UnPack method here has a Pack counterpart that
 * places its field on the same bits. Because the packers add values instead of ORing them, each
 * field is masked to its width before it is shifted into place. The fourth-byte methods run the
 * V11 steps first and then handle the channel-disable bit. The ExternalAI entry methods send
 * idExtAi_iqt through the fqt helpers in both directions.
 */
using System;
using System.Collections.Generic;
using PeldeZa.Extensions;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    /// <summary>
    /// Serializer for firmware version 12. It narrows the port field to 5 bits, adds a timeout
    /// field and a channel-disable bit, and decodes idExtAi_iqt using the fqt layout.
    /// </summary>
    public class Encs3mV2V12Serializer : Encs3mV2V11Serializer
    {
        protected override Encs3mV2Version Version => Encs3mV2Version.V12;

        public override void UnPackDevicePortPort(Theading_device heading_device, byte value)
        {
            // Port byte layout: bits 0 to 4 hold the port number, 0 to 31, and bits 5 to 7 hold
            // the timeout after receive.
            heading_device.port.Port = (byte)(value & 0b00011111);
            
        }
        
        public override void UnPackDevicePortTimeoutAfterReceive(Theading_device heading_device, byte value)
        {
            // For example, 0xA3 gives port 3 from the low five bits and timeout 5 from the top
            // three.
            heading_device.port.timeout_after_receive = (byte)((value >> 5) & 0b00000111);
        }
        

        public override void UnPackChannelEnabledisableSecondByte(Thead_chanel head_chanel,uint enabledisable)
        {
            // Channel flag word: bit 8 selects the interface, bits 9 to 11 the protocol, and bits
            // 12 to 15 the port.
            head_chanel.enable.select_interface = (byte)((enabledisable >> 8) & 0x0001);
            // For example, 0x3B00 gives interface 1, protocol 5 and port 3.
            head_chanel.enable.select_protocol= (byte)((enabledisable >> 9) & 0b00000111);
            head_chanel.enable.Select_port = (byte)((enabledisable >> 12) & 0b00001111);
        }
        public virtual void UnPackChannelEnabledisableDisableChannel(Thead_chanel head_chanel, uint enabledisable)
        {
            // Bit 31 of the flag word disables the channel. Bit 30, used for the fast IP flag, is
            // handled in V11.
            head_chanel.enable.disable_chanel = (enabledisable >> 31) & 0x0001;
        }
        /// <summary>
        /// Runs the same extractors as V11 and then reads bit 31. Each extractor shifts and masks
        /// the whole word on its own, so adding a step does not affect the others.
        /// </summary>
        public override void UnPackChannelEnabledisableFourthByte(Thead_chanel head_chanel,uint enabledisable)
        {
            UnPackChannelEnabledisableEnableDirectTU(head_chanel,enabledisable);
            UnPackChannelEnabledisableCutTimeFromTsTi(head_chanel,enabledisable);
            UnPackChannelEnabledisableCutTimeFromTiiTi(head_chanel,enabledisable);
            UnPackChannelEnabledisableSelectAdrOutTable(head_chanel,enabledisable);
            UnPackChannelEnabledisableArchiveTi(head_chanel,enabledisable);
            UnPackChannelEnabledisableDisableFastIP(head_chanel,enabledisable);
            UnPackChannelEnabledisableDisableChannel(head_chanel, enabledisable);
        }
        
        
        /// <summary>
        /// Overrides the V11 reader only to accept idExtAi_iqt. Whatever the id, exactly four bytes
        /// are consumed and an entry is appended, so the entry count in
        /// UnPackHeapGooseSubscriberExternalAI stays in step with the data.
        /// </summary>
        public override void UnPackGooseSubscriberExternalAI(TGooseSubscriber gooseSubscriber, ByteReader byteReader)
        {
            var extAI = new TExternalParameter();
            extAI.Id = byteReader.ReadByte();
            var parameter = (IdExternalParameter)extAI.Id;
            switch (parameter)
            {
                // Both ids use the same 3-byte layout. Any other id skips its 3 padding bytes.
                case IdExternalParameter.idExtAi_fqt:
                    UnPackGooseSubscriberExternalAI_fqt(byteReader, extAI);
                    break;
                case IdExternalParameter.idExtAi_iqt:
                    UnPackGooseSubscriberExternalAI_fqt(byteReader, extAI);
                    break;
                default:
                    byteReader.ReadByte();
                    byteReader.ReadByte();
                    byteReader.ReadByte();
                    break;
            }
            gooseSubscriber.ExternalAI.Add(extAI);
        }
        

        public override void PackDevicePortPort(Theading_device heading_device, ref byte value)
        {
            // The value is added, so the mask matters: it keeps the port within bits 0 to 4. For
            // example, 35 is written as 3 and does not carry into the timeout bits.
            value += Convert.ToByte(heading_device.port.port & 0b00011111);
        }

        public override void PackDevicePortTimeoutAfterReceive(Theading_device heading_device, ref byte value)
        {
            // Timeout 5 adds 0xA0. With port 3 the byte becomes 0xA3, which UnPackDevicePortPort
            // and UnPackDevicePortTimeoutAfterReceive split back into 3 and 5.
            value += Convert.ToByte((heading_device.port.timeout_after_receive & 0b00000111) << 5);
        }

        public override uint PackChannelEnabledisableSecondByte(Thead_chanel head_chanel)
        {
            uint result = 0;

            // Each field is masked to its width before shifting, so the fields sit on bit 8, bits
            // 9 to 11 and bits 12 to 15 without overlapping, and the sum acts like an OR.
            result += (uint)((head_chanel.enable.select_interface & 0x0001) << 8);
            result += (uint)((head_chanel.enable.select_protocol & 0b00000111) << 9);
            result += (uint)((head_chanel.enable.Select_port & 0b00001111) << 12);

            return result;
        }
        public virtual void PackChannelEnabledisableDisableChannel(Thead_chanel head_chanel, ref uint enabledisable)
        {
            // Any nonzero disable_chanel sets bit 31. Because the value is added, this relies on
            // bit 31 being clear in the word it receives.
            if (Convert.ToBoolean(head_chanel.enable.disable_chanel))
            {
                enabledisable += 0x80000000;
            }
        }
        /// <summary>
        /// Same sequence as V11, with the channel-disable bit added last, mirroring
        /// UnPackChannelEnabledisableFourthByte.
        /// </summary>
        public override uint PackChannelEnabledisableFourthByte(Thead_chanel head_chanel)
        {
            uint result = 0;
            
            PackChannelEnabledisableEnableDirectTU(head_chanel,ref result);
            PackChannelEnabledisableCutTimeFromTsTi(head_chanel,ref result);
            PackChannelEnabledisableCutTimeFromTiiTi(head_chanel,ref result);
            PackChannelEnabledisableSelectAdrOutTable(head_chanel,ref result);
            PackChannelEnabledisableArchiveTI(head_chanel,ref result);
            PackChannelEnabledisableDisableFastIP(head_chanel,ref result);
            PackChannelEnabledisableDisableChannel(head_chanel,ref result);
            
            return result;
        }
        /// <summary>
        /// Mirrors UnPackGooseSubscriberExternalAI: idExtAi_fqt and idExtAi_iqt both write their
        /// three dataset indexes through PackGooseSubscriberExternalAI_fqt, so an iqt entry keeps
        /// its values through a write and a read.
        /// </summary>
        public override List<byte> PackGooseSubscriberExternalAI(TExternalParameter extAI)
        {
            var result = new List<byte>();
            result.Add(extAI.Id);

            var parameter = (IdExternalParameter)extAI.Id;
            switch (parameter)
            {
                case IdExternalParameter.idExtAi_fqt:
                    result.AddRange(PackGooseSubscriberExternalAI_fqt(extAI));
                    break;
                case IdExternalParameter.idExtAi_iqt:
                    result.AddRange(PackGooseSubscriberExternalAI_fqt(extAI));
                    break;
                // Unknown ids are padded with 3 bytes of 0xFF, so every entry stays 4 bytes. The
                // reader counts entries by size divided by 4.
                default:
                    result.AddRangeMask(3, 0xff);
                    break;
            }
            
            return result;
        }
    }
}
