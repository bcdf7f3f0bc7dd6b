/*
 * Decodes and encodes the V11 device image on top of the V10 rules: the channel flag word gains a
 * fast IP bit, and GOOSE subscriber devices (type 0x10) get a list of external analog inputs kept
 * in the heap. While the device table is read, the TI start address slot of a type 0x10 device is
 * taken as a heap index. Later, UnPackHeapGooseSubscriber follows that index and fills ExternalAI
 * from a heap structure of type 3. On write, the ExternalAI list is added to the heap first, and
 * the returned index is written in place of the TI start address. Each ExternalAI entry takes 4
 * bytes when read and when written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PeldeZa.Devices.Common;
using PeldeZa.Extensions;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    /// <summary>
    /// Serializer for firmware version 11. It adds the fast IP flag in bit 30 and stores external
    /// analog inputs of GOOSE subscribers in the heap.
    /// </summary>
    public class Encs3mV2V11Serializer : Encs3mV2V10Serializer
    {
        protected override Encs3mV2Version Version => Encs3mV2Version.V11;


        public virtual void UnPackChannelEnabledisableDisableFastIP(Thead_chanel head_chanel, uint enabledisable)
        {
            // Keeps only bit 30 as 0 or 1. For example, 0xC0000000 gives 1, because the mask drops
            // bit 31.
            head_chanel.enable.disableFastIP = (enabledisable >> 30) & 0x0001;
        }

        /// <summary>
        /// Runs the V10 fourth-byte extractors and then the fast IP one. Each extractor shifts and
        /// masks the whole word on its own, so their order does not change the result.
        /// </summary>
        public override void UnPackChannelEnabledisableFourthByte(Thead_chanel head_chanel,uint enabledisable)
        {
            UnPackChannelEnabledisableEnableDirectTU(head_chanel,enabledisable);
            UnPackChannelEnabledisableCutTimeFromTsTi(head_chanel,enabledisable);
            UnPackChannelEnabledisableCutTimeFromTiiTi(head_chanel,enabledisable);
            UnPackChannelEnabledisableSelectAdrOutTable(head_chanel,enabledisable);
            UnPackChannelEnabledisableArchiveTi(head_chanel,enabledisable);
            UnPackChannelEnabledisableDisableFastIP(head_chanel,enabledisable);
        }

        /// <summary>
        ///  Читаем объект из массива байтов
        /// </summary>
        public virtual void UnPackGooseSubscriberExternalAI_fqt(ByteReader byteReader, TExternalParameter extAI)
        {
            // The StVal, q and t dataset indexes are read in this order, and
            // PackGooseSubscriberExternalAI_fqt writes them in the same order.
            extAI.StVal_DataSetParameterIndex = byteReader.ReadByte();
            extAI.q_DataSetParameterIndex = byteReader.ReadByte();
            extAI.t_DataSetParameterIndex = byteReader.ReadByte();
        }

        /// <summary>
        /// Reads one 4-byte entry: an id byte, then three bytes. The entry is appended even for an
        /// unknown id. In that case only Id is set, and the three bytes are skipped so that the
        /// next entry starts at its own boundary.
        /// </summary>
        public virtual void UnPackGooseSubscriberExternalAI(TGooseSubscriber gooseSubscriber, ByteReader byteReader)
        {
            var extAI = new TExternalParameter();
            extAI.Id = byteReader.ReadByte();
            var parameter = (IdExternalParameter)extAI.Id;
            switch (parameter)
            {
                case IdExternalParameter.idExtAi_fqt:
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
        
        public virtual void UnPackHeapGooseSubscriberExternalAI(TGooseSubscriber gooseSubscriber)
        {
            // Heap indexes count 4-byte words.
            var heapOffsetFour = gooseSubscriber.ExternalAI_HeapIndex * 4;
            // The list is replaced before the header checks, so a wrong marker or type leaves
            // ExternalAI empty.
            gooseSubscriber.ExternalAI = new List<TExternalParameter>();
            // The reader sees the heap from this word onward. For example, an ExternalAI_HeapIndex
            // of 0x20 starts at heap byte 128.
            var byteReader = new ByteReader(_model.heap.Skip(gooseSubscriber.ExternalAI_HeapIndex * 4).
                ToArray());

            var heapCode = byteReader.ReadUInt16();
            // The structure must begin with the 0x6405 marker. On a mismatch nothing is read and
            // the heap offset is not moved.
            if (heapCode != 0x6405)
            {
                return;
            }

            var ExternalAI_sz = byteReader.ReadByte();
            var structType = byteReader.ReadByte();
            // Type 3 is the ExternalAI list, the same type that PackHeapGooseSubscriberExternalAI
            // passes to HeapStructure.
            if (structType != 0x3)
            {
                return;
            }

            // The size byte counts payload bytes, and each entry takes 4 bytes. For example, 12
            // gives 3 entries.
            for (var i = 0; i < ExternalAI_sz / 4; i++)
            {
                // Integer division drops any remainder, so a size of 13 still reads 3 entries,
                // while the offset below advances by the full 13.
                UnPackGooseSubscriberExternalAI(gooseSubscriber, byteReader);
            }

            // Moves past the 4-byte header plus the payload.
            RefreshHeapOffsetFour(heapOffsetFour + ExternalAI_sz + 4);
        }


        /// <summary>
        /// Reads the heap data of one device. After the base GOOSE subscriber data and ExternalDI,
        /// it reads ExternalAI, each from its own heap index.
        /// </summary>
        public override void UnPackHeapGooseSubscriber(Theading_device gooseSubscriber)
        {
            // Only devices that got a GooseSubscriber while the device table was being read have
            // heap data.
            if (gooseSubscriber.GooseSubscriber == null)
            {
                return;
            }
            UnPackHeapGooseSubscriber(gooseSubscriber.GooseSubscriber);
            UnPackHeapGooseSubscriberExternalDI(gooseSubscriber.GooseSubscriber);
            UnPackHeapGooseSubscriberExternalAI(gooseSubscriber.GooseSubscriber);           
        }
        
        public virtual void UnPackDeviceGooseSubscriberExternalAI(Theading_device heading_device)
        {
            // The object is created only when missing, so one set up by an earlier field of the
            // same entry keeps its data.
            if (heading_device.GooseSubscriber == null)
            {
                heading_device.GooseSubscriber = new TGooseSubscriber();
            }
            // For type 0x10, the TI start address field holds this heap index.
            heading_device.GooseSubscriber.ExternalAI_HeapIndex = _reader.ReadUInt16();
        }
        
        /// <summary>
        /// Reads the start and count fields of one device entry. For type 0x10, the TS and TI start
        /// address slots hold heap indexes for ExternalDI and ExternalAI. The TS oprosa start and
        /// the four counts are read for every type. The field order must match
        /// PackDeviceParametersStartAndCountAddress.
        /// </summary>
        public override void UnPackDeviceParametersStartAndCountAddress(Theading_device heading_device)
        {
            if (heading_device.type_device != 0x10)
            {
                UnPackDeviceParametersTsStartAddress(heading_device);
            }
            else
            {
                UnPackDeviceGooseSubscriberExternalDI(heading_device);
            }
            UnPackDeviceParametersTsOprosaStartAddress(heading_device);
            if (heading_device.type_device != 0x10)
            {
                UnPackDeviceParametersTiStartAddress(heading_device);
            }
            else
            {
                UnPackDeviceGooseSubscriberExternalAI(heading_device);
            }
            
            UnPackDeviceParametersNumTs(heading_device);
            UnPackDeviceParametersNumTsOprosa(heading_device);
            UnPackDeviceParametersNumTi(heading_device);
            UnPackDeviceParametersNumTu(heading_device);
        }

        
        public virtual void PackChannelEnabledisableDisableFastIP(Thead_chanel head_chanel, ref uint enabledisable)
        {
            // Any nonzero disableFastIP counts as set.
            if (Convert.ToBoolean(head_chanel.enable.disableFastIP))
            {
                // Sets bit 30. Because the value is added, calling this twice would corrupt the
                // flag word.
                enabledisable += 0x40000000;
            }
        }

        /// <summary>
        /// Starts from 0 and lets each packer add its bits, in the same order as
        /// UnPackChannelEnabledisableFourthByte, with the fast IP bit last.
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
            
            return result;
        }
        
        
        public virtual List<byte> PackGooseSubscriberExternalAI_fqt(TExternalParameter extDI)
        {
            var result = new List<byte>();

            // Writes the three dataset indexes in the order that
            // UnPackGooseSubscriberExternalAI_fqt reads them.
            result.Add(extDI.StVal_DataSetParameterIndex);
            result.Add(extDI.q_DataSetParameterIndex);
            result.Add(extDI.t_DataSetParameterIndex);
            
            return result;
        }
        /// <summary>
        /// Builds one 4-byte entry: the id, then three bytes. An id other than idExtAi_fqt gets
        /// three 0xFF filler bytes, which UnPackGooseSubscriberExternalAI skips on read.
        /// </summary>
        public virtual List<byte> PackGooseSubscriberExternalAI(TExternalParameter extAI)
        {
            var result = new List<byte>();
            result.Add(extAI.Id);

            var parameter = (IdExternalParameter)extAI.Id;
            switch (parameter)
            {
                case IdExternalParameter.idExtAi_fqt:
                    result.AddRange(PackGooseSubscriberExternalAI_fqt(extAI));
                    break;
                default:
                    result.AddRangeMask(3, 0xff);
                    break;
            }

            return result;
        }

        /// <summary>
        /// The size byte and header are presumably filled in by HeapStructure. Each entry written
        /// here is 4 bytes.
        /// </summary>
        public virtual ushort PackHeapGooseSubscriberExternalAI(TGooseSubscriber gooseSubscriber)
        {
            // Type 3 matches the check in UnPackHeapGooseSubscriberExternalAI. An empty ExternalAI
            // list adds no data bytes.
            var heapStructure = new HeapStructure(3);
            foreach (var item in gooseSubscriber.ExternalAI)
            {
                heapStructure.data.AddRange(PackGooseSubscriberExternalAI(item));
            }
            // AddHeap returns the heap index that PackDeviceGooseSubscriberExternalAI writes into
            // the device entry.
            return _heapClass.AddHeap(heapStructure);
        }
        
        public virtual void PackDeviceGooseSubscriberExternalAI(Theading_device heading_device)
        {
            // The ExternalAI structure is added to the heap while the device table is being
            // written, and its index is placed into the TI start address field.
            heading_device.GooseSubscriber.ExternalAI_HeapIndex = PackHeapGooseSubscriberExternalAI(heading_device.GooseSubscriber);
            // The index is written as 2 bytes, matching the ReadUInt16 in
            // UnPackDeviceGooseSubscriberExternalAI. GooseSubscriber must already be set here,
            // because unlike the reader, this method does not create it.
            _bytes.AddRange(BitConverter.GetBytes(heading_device.GooseSubscriber.ExternalAI_HeapIndex));
        }
        
        /// <summary>
        /// Writes the same fields in the same order as UnPackDeviceParametersStartAndCountAddress,
        /// putting heap indexes in the TS and TI start slots of type 0x10 devices.
        /// </summary>
        public override void PackDeviceParametersStartAndCountAddress(Theading_device heading_device)
        {
            if (heading_device.type_device != 0x10)
            {
                PackDeviceParametersTsStartAddress(heading_device);
            }
            else
            {
                PackDeviceGooseSubscriberExternalDI(heading_device);
            }
            PackDeviceParametersTsOprosaStartAddress(heading_device);
            if (heading_device.type_device != 0x10)
            {
                PackDeviceParametersTiStartAddress(heading_device);
            }
            else
            {
                PackDeviceGooseSubscriberExternalAI(heading_device);
            }

            PackDeviceParametersNumTs(heading_device);
            PackDeviceParametersNumTsOprosa(heading_device);
            PackDeviceParametersNumTi(heading_device);
            PackDeviceParametersNumTu(heading_device);
        }
    }
}
