/*
 * Converts remote-control (TU) command addressing between the model's conversion tables and the
 * device's parameter objects, in both directions. When reading, each parameter's on and off
 * commands are matched to rows of a main and a reserve table, limited to rows for the device's
 * index. The matched row's position in the full table goes into AddressesRtu, together with its
 * address, pulse time and inversion flag. When writing, the tables are rebuilt with placeholder
 * rows, and each Tu parameter then fills the rows whose positions AddressesRtu holds. Within each
 * parameter's command the main table is handled before the reserve table, and AddressesRtu is the
 * link between the two directions.
 */
using PeldeZa.Devices.Encm.Encm3V5.Model;
using PeldeZa.Devices.Encm.Encm3V5.ViewModel;
using System;
using System.Linq;
using System.Collections.Generic;
using PeldeZa.Devices.Encm.Encm3V5.View;
using PeldeZa.Extensions;


namespace PeldeZa.Devices.Encm.Encm3V5
{
    public class Encm3V5v03Parser : Encm3V5v02Parser
    {
        #region ModelToVModel
        /// <summary>
        /// The body is empty, so this level copies no Modbus heading data into the device.
        /// </summary>
        public override void ModelToVModelDeviceModbusIed(ModbusDevice Device, Theading_device heading_device)
        {
        }

        /// <summary>
        /// Picks the table row for command tu_seq of parameter j, or null if none fits; ListTu
        /// arrives already limited to rows of this device.
        /// </summary>
        public virtual Tconvert_adress_TU_V2 ModelToVModelDeviceParameterTuSpecificFindTU(
            Device device,
            List<ParameterAddress> Parameters,
            int j,
            byte tu_seq,
            List<Tconvert_adress_TU_V2> ListTu,
            byte table_index)
        {
            // The command is read with the address the parameter holds at call time. On the
            // reserve pass, that address was just set by the main-table pass.
            ParameterAddressTu parameter = ((ParameterAddressTuDouble)Parameters[j]).ListTu[tu_seq];
            // When the device's command addresses are fixed, a row is matched by address alone, in
            // either table.
            if (!device.CanSetTuAddress)
            {
                // find first
                ListTu = ListTu
                    .Where(p => p.adress_TU == parameter.Address)
                    .ToList();
                if (ListTu.Count > 0)
                {
                    return ListTu.First();
                }
            }
            else
            {
                // Reserve table: rows are matched by the address found in the main table, since
                // the reserve table's order need not follow the parameters.
                if (table_index > 0)
                {
                    // find same parameters
                    List<Tconvert_adress_TU_V2> same_in_other =
                        ListTu
                        .Where(t => t.adress_TU == parameter.Address)
                        .ToList();
                    if (same_in_other.Count > 0)
                    {
                        //  take exists from other
                        List<ParameterAddressTu> hasParProperty =
                                            Parameters
                                                .OfType<ParameterAddressTuDouble>()
                                                .Select(p => p.ListTu[tu_seq])
                                                .Where(p => p.Address == parameter.Address)
                                                .ToList();
                        // Position of this parameter among the parameters sharing its command
                        // address, so the Nth duplicate picks the Nth matching reserve row. For
                        // example, if three parameters share address 10 and this is the second,
                        // count_same is 1 and it takes same_in_other[1]. The list holds the same
                        // command (tu_seq) of each double parameter; if IndexOf still returns -1,
                        // that case falls back to index 0.
                        int count_same = hasParProperty.IndexOf(parameter);
                        if (same_in_other.Count > count_same)
                        {
                            return same_in_other[count_same < 0 ? 0 : count_same];
                        } // if (same_in_other.Count > count_same)
                    } // if (same_in_other.Count>0)
                }
                else
                    if (ListTu.Count > j)
                {
                    // Main table with settable addresses: the match is positional, so parameter j
                    // takes the device's j-th row. For example, if full-table rows 0 to 2 hold
                    // device indexes 1, 3 and 3 and the device is 3, then j = 1 takes full row 2.
                    return ListTu[j];
                } // if (ListTu.Count > j)
            }
            // default 
            return null;
        }
        
        /// <summary>
        /// Writes one table's result into the command. Table 0 runs first, so when table 1 finds a
        /// row, its address, time and inversion overwrite those of the main row.
        /// </summary>
        public virtual void ModelToVModelDeviceParameterTuAddress(ParameterAddressTu parameter, ushort tu_index, Tconvert_adress_TU_V2 tu, byte table_index)
        {
            if (tu == null)
            {
                // 65535 marks "no row" in this slot, and the write-back path skips it.
                parameter.AddressesRtu[table_index] = 65535;
                // Only a missing main row clears the values; a missing reserve row leaves the
                // main-table values in place.
                if (0 == table_index)
                {
                    parameter.Address = 0;
                    parameter.Time = 0;
                    parameter.Inverse = false;
                } // if(0==table_index)
            } // if (null == tu)
            else
            {
                // tu_index is the row's position in the full table, the same index the write-back
                // path uses to reach that row.
                parameter.AddressesRtu[table_index] = tu_index;
                parameter.Address = tu.adress_TU;
                parameter.Time = tu.time;
                parameter.Inverse = Convert.ToBoolean(tu.inv);
            } // if (null == tu)
        }

        /// <summary>
        /// Resolves one command of parameter j against one table, from filtering and lookup through
        /// to storing the result.
        /// </summary>
        public virtual void ModelToVModelDeviceParameterTuSpecific(
            Device device,
            List<ParameterAddress> Parameters, 
            int j, 
            byte tu_seq, 
            List<Tconvert_adress_TU_V2> convert_adress,
            byte table_index)
        {
           
            var parameter = ((ParameterAddressTuDouble)Parameters[j]);


            // Only rows whose local address equals the device index count, so positions in this
            // list differ from positions in the full table.
            List<Tconvert_adress_TU_V2> ListTu = convert_adress
                .Where(p => p.lokal_adr == device.DeviceIndex)
                .ToList();

            var tu = ModelToVModelDeviceParameterTuSpecificFindTU(device, Parameters, j, tu_seq, ListTu, table_index);

            // The index is taken in the unfiltered table, because AddressesRtu must address the
            // full table. If tu is null, this value is not used.
            ushort tu_index = (ushort)(convert_adress.IndexOf(tu));
            ModelToVModelDeviceParameterTuAddress(parameter.ListTu[tu_seq], tu_index, tu, table_index);


            // Every channel of the parameter is enabled after each pass, whether or not a row was
            // found.
            parameter.ChannelAddresses.ForEach(c => c.Enable = true);

            return;
        }
        /// <summary>
        /// The main table must come before the reserve table, because the reserve lookup matches on
        /// the address the main pass wrote.
        /// </summary>
        public virtual void ModelToVModelDeviceParameterTuAny(
            Device device,
            List<ParameterAddress> Parameters,
            int j,
            byte tu_seq,
            List<Tconvert_adress_TU_V2> convert_adress,
            List<Tconvert_adress_TU_V2> reserve_convert_adress)
        {
            ModelToVModelDeviceParameterTuSpecific(
                device,
                Parameters, j,
                tu_seq,
                convert_adress,
                /*table_index*/0);
            ModelToVModelDeviceParameterTuSpecific(
                device,
                Parameters, j,
                tu_seq,
                reserve_convert_adress,
                /*table_index*/1);
        }
        /// <summary>Сортировка по номер ТУ</summary>
        /// <param name="Parameters">Параметры сопоставления</param>

        public virtual void ModelToVModelDeviceParameterSort(
            Device device,
            List<ParameterAddress> Parameters)
        {
            List<ParameterAddressTuDouble> parameters_double =
                        Parameters
                        .Select(p => (ParameterAddressTuDouble)p)
                        .ToList();
            List<ParameterAddressTu> ListTuOn =
                        parameters_double
                        .Select(t => t.ListTu[0])
                        .ToList();
            //параметры on
            List<ParameterAddressTu> ListTuOff =
                        parameters_double
                        .Select(t => t.ListTu[1])
                        .ToList();
            // параметры off

        }
        /// <summary>
        /// Command 0 reads the ON tables and command 1 the OFF tables. Unlike the write path, the
        /// reserve table container is dereferenced directly here.
        /// </summary>
        public override void ModelToVModelDeviceParameterTu(Device device, List<ParameterAddress> Parameters, int j)
        {

            ModelToVModelDeviceParameterTuAny(
                device,
                Parameters, j,
                0,
                _model.convert_table_TU_ON.convert_adress_TU,
                _model.convert_adress_table.reserv_convert_adress_TU_ON.convert_adress_TU);
            ModelToVModelDeviceParameterTuAny(
                device,
                Parameters, j,
                1,
                _model.convert_table_TU_OFF.convert_adress_TU,
                _model.convert_adress_table.reserv_convert_adress_TU_OFF.convert_adress_TU);
            // сортировка
            ModelToVModelDeviceParameterSort(device, Parameters);
        }
        #endregion

        #region VModelToModel
        public override void VModelToModelDeviceModbusIed(Theading_device heading_device, ModbusDevice Device)
        {
        }
        /// <summary>
        /// Replaces both main tables with max_TU_parameters placeholder rows each. This must run
        /// before the parameters are written back, because that step only overwrites rows at stored
        /// positions, and any row not written keeps these placeholders.
        /// </summary>
        public override void VModelToModelParametersInitBaseAddressingTu()
        {
            _model.convert_table_TU_ON = new Tconvert_table_TU_V2();
            _model.convert_table_TU_ON.convert_adress_TU = new List<Tconvert_adress_TU_V2>();

            _model.convert_table_TU_OFF = new Tconvert_table_TU_V2();
            _model.convert_table_TU_OFF.convert_adress_TU = new List<Tconvert_adress_TU_V2>();

            for (int i = 0; i < Encm3V5Constants.max_TU_parameters; i++)
            {
                Tconvert_adress_TU_V2 convert_adress_TU = new Tconvert_adress_TU_V2();

                //Адрес ЭНКС. По умолчанию ставим максимальный.(байт 0)
                convert_adress_TU.lokal_adr = 255;

                // Время подачи импульса. По умолчанию ставим максимальный (байт 1)
                convert_adress_TU.time = 255;

                // Адрес ТУ. По умолчанию ставим максимальный (байты 2-3)
                convert_adress_TU.adress_TU = 65535;

                _model.convert_table_TU_ON.convert_adress_TU.Add(convert_adress_TU);
            }
            for (int i = 0; i < Encm3V5Constants.max_TU_parameters; i++)
            {
                Tconvert_adress_TU_V2 convert_adress_TU = new Tconvert_adress_TU_V2();

                //Адрес ЭНКС. По умолчанию ставим максимальный.(байт 0)
                convert_adress_TU.lokal_adr = 255;

                // Время подачи импульса. По умолчанию ставим максимальный (байт 1)
                convert_adress_TU.time = 255;

                // Адрес ТУ. По умолчанию ставим максимальный (байты 2-3)
                convert_adress_TU.adress_TU = 65535;

                _model.convert_table_TU_OFF.convert_adress_TU.Add(convert_adress_TU);
            }
        }

        public override void VModelToModelParametersInitAdditionalAddressingTu()
        {
            // The container is created only when absent, so other tables already in it are kept;
            // the reserve lists themselves are always replaced.
            if (null == _model.convert_adress_table)
            {
                _model.convert_adress_table = new Tconvert_adress_table();
            }
            _model.convert_adress_table.reserv_convert_adress_TU_ON = new Tconvert_table_TU_V2();
            _model.convert_adress_table.reserv_convert_adress_TU_ON.convert_adress_TU = new List<Tconvert_adress_TU_V2>();

            _model.convert_adress_table.reserv_convert_adress_TU_OFF = new Tconvert_table_TU_V2();
            _model.convert_adress_table.reserv_convert_adress_TU_OFF.convert_adress_TU = new List<Tconvert_adress_TU_V2>();

            for (int i = 0; i < Encm3V5Constants.max_TU_parameters; i++)
            {
                Tconvert_adress_TU_V2 convert_adress_TU = new Tconvert_adress_TU_V2();

                //Адрес ЭНКС. По умолчанию ставим максимальный.(байт 0)
                convert_adress_TU.lokal_adr = 255;

                // Время подачи импульса. По умолчанию ставим максимальный (байт 1)
                convert_adress_TU.time = 255;

                // Адрес ТУ. По умолчанию ставим максимальный (байты 2-3)
                convert_adress_TU.adress_TU = 65535;

                _model.convert_adress_table.reserv_convert_adress_TU_ON.convert_adress_TU.Add(convert_adress_TU);
            }
            for (int i = 0; i < Encm3V5Constants.max_TU_parameters; i++)
            {
                Tconvert_adress_TU_V2 convert_adress_TU = new Tconvert_adress_TU_V2();

                //Адрес ЭНКС. По умолчанию ставим максимальный.(байт 0)
                convert_adress_TU.lokal_adr = 255;

                // Время подачи импульса. По умолчанию ставим максимальный (байт 1)
                convert_adress_TU.time = 255;

                // Адрес ТУ. По умолчанию ставим максимальный (байты 2-3)
                convert_adress_TU.adress_TU = 65535;

                _model.convert_adress_table.reserv_convert_adress_TU_OFF.convert_adress_TU.Add(convert_adress_TU);
            }
        }
        /// <summary>
        /// Copies one command's values into the row at its stored position for this table. If two
        /// commands store the same position, the one handled last wins.
        /// </summary>
        public virtual void VModelToModelDeviceParametersTuParameterAny(
            Device device,
            ParameterAddressTu parameter,
            List<Tconvert_adress_TU_V2> convert_adress,
            byte table_index)
        {
            // A command with fewer slots than table_index + 1 writes nothing to this table. For
            // example, AddressesRtu [5, 65535] writes row 5 of the main table and leaves the
            // reserve table as it is.
            if (parameter.AddressesRtu.Count > table_index)
            { 
                var tu_index = parameter.AddressesRtu[table_index];
                if (65535 == tu_index)
                {
                    return;
                }
                    
                //лечим несоответствие размеров на всякий случай
                if( tu_index > convert_adress.Count-1)
                {
                    // An index past the end of the rebuilt table is skipped rather than written.
                    return;
                }
                Tconvert_adress_TU_V2 convert_adress_Tu = convert_adress[tu_index];
                // The row is tagged with this device's index, which is the key the read path
                // filters on.
                convert_adress_Tu.lokal_adr = (byte)device.DeviceIndex;
                convert_adress_Tu.time = parameter.Time;
                convert_adress_Tu.inv = Convert.ToByte(parameter.Inverse);
                convert_adress_Tu.adress_TU = parameter.Address;
            }
        }
        /// <summary>
        /// Writes the same command into the main table (slot 0) and then the reserve table (slot
        /// 1).
        /// </summary>
        public virtual void VModelToModelDeviceParametersTuParameter(Device device, ParameterAddressTu parameter, List<Tconvert_adress_TU_V2> convert_adress, List<Tconvert_adress_TU_V2> reserve_convert_adress)
        {
            VModelToModelDeviceParametersTuParameterAny(device, parameter, convert_adress, /*table_index*/0); 
            VModelToModelDeviceParametersTuParameterAny(device, parameter, reserve_convert_adress, /*table_index*/1); 
        }
        /// <summary>
        /// Only Tu parameters are written. A double parameter sends its first command to the ON
        /// tables and its second to the OFF tables.
        /// </summary>
        public override void VModelToModelDeviceParametersTu(Device device)
        {
            List<ParameterAddress> listTu =
                device.Parameters
                .Where(p => p.ParameterType == ParameterTypeEnum.Tu)
                .ToList();

            foreach (ParameterAddress parameter in listTu)
            {
                if (parameter is ParameterAddressTuDouble)
                {
                    VModelToModelDeviceParametersTuParameter(device, ((ParameterAddressTuDouble)parameter).ListTu[0], _model.convert_table_TU_ON.convert_adress_TU, _model?.convert_adress_table?.reserv_convert_adress_TU_ON?.convert_adress_TU);
                    VModelToModelDeviceParametersTuParameter(device, ((ParameterAddressTuDouble)parameter).ListTu[1], _model.convert_table_TU_OFF.convert_adress_TU, _model?.convert_adress_table?.reserv_convert_adress_TU_OFF?.convert_adress_TU);
                }
                else
                {
                    // A single-command parameter has its one command written into both the ON and
                    // OFF tables, with the same positions and values.
                    VModelToModelDeviceParametersTuParameter(device, (ParameterAddressTu)parameter, _model.convert_table_TU_ON.convert_adress_TU, _model?.convert_adress_table?.reserv_convert_adress_TU_ON?.convert_adress_TU);
                    VModelToModelDeviceParametersTuParameter(device, (ParameterAddressTu)parameter, _model.convert_table_TU_OFF.convert_adress_TU, _model?.convert_adress_table?.reserv_convert_adress_TU_OFF?.convert_adress_TU);
                }
            }
        }
        #endregion
    }
}
