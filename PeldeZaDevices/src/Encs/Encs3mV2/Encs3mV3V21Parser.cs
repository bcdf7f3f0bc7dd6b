/*
 * Maps UART settings between the stored TXR16L788_config record and the AsyncPort view model, with
 * one overridable step per setting group. The stop-bit and intersymbol-time steps are defined
 * here; baud rate, parity, send-on-slave and RX trigger are inherited. Reading runs the six steps
 * in sequence. Writing first replaces the option block, so any option bit that no step writes is
 * reset to its default.
 */
using System;
using PeldeZa.Devices.Encs.Encs3mV2.Model;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;

namespace PeldeZa.Devices.Encs.Encs3mV2
{
    /// <summary>
    /// Изменения:
    /// - Перенос геттеров интервалового времени наве
    /// </summary>
    public class Encs3mV3V21Parser : Encs3mV3V20Parser
    {
        #region override model to vmodel
        public virtual void ModelToVModelUartStopBits(AsyncPort AsyncPort, TXR16L788_config uart_rom)
        {
            // The stop-bit value is copied unchanged, so the view model holds the raw two_stop_bit
            // value.
            AsyncPort.StopBits = uart_rom.option.two_stop_bit;
        }

        public virtual void ModelToVModelUartIntersymbolTime(AsyncPort AsyncPort, TXR16L788_config uart_rom)
        {
            // Any nonzero use_intersymbol_time byte reads as true; both time values are copied as
            // they are.
            AsyncPort.UseIntersymbolTime = Convert.ToBoolean(uart_rom.option.use_intersymbol_time);
            AsyncPort.IntersymbolTime = uart_rom.intersymbol_time;
            AsyncPort.WaitIntersymbolTime = uart_rom.wait_intersymbol_time;
        }

        public override void ModelToVModelUart(AsyncPort AsyncPort, TXR16L788_config uart_rom)
        {
            ModelToVModelUartBaudrate(AsyncPort, uart_rom);
            ModelToVModelUartParity(AsyncPort, uart_rom);
            ModelToVModelUartEnableSendOnSlave(AsyncPort, uart_rom);
            ModelToVModelUartRxTrg(AsyncPort, uart_rom);
            ModelToVModelUartStopBits(AsyncPort, uart_rom);
            ModelToVModelUartIntersymbolTime(AsyncPort, uart_rom);
        }
        #endregion

        #region override vmodel to model
        public virtual void VModelToModelUartStopBits(TXR16L788_config uart_rom, AsyncPort AsyncPort)
        {
            uart_rom.option.two_stop_bit = AsyncPort.StopBits;
        }
        public virtual void VModelToModelUartIntersymbolTime(TXR16L788_config uart_rom, AsyncPort AsyncPort)
        {
            // The flag is stored as 1 for true and 0 for false.
            uart_rom.option.use_intersymbol_time = Convert.ToByte(AsyncPort.UseIntersymbolTime);
            uart_rom.intersymbol_time = AsyncPort.IntersymbolTime;
            uart_rom.wait_intersymbol_time = AsyncPort.WaitIntersymbolTime;
        }

        public override void VModelToModelUart(TXR16L788_config uart_rom, AsyncPort AsyncPort)
        {
            // Must run before the steps: they write into uart_rom.option, and replacing it
            // afterwards would discard their values.
            uart_rom.option = new TXR16L788_config_option();
            VModelToModelUartBaudrate(uart_rom, AsyncPort);
            VModelToModelUartParity(uart_rom, AsyncPort);
            VModelToModelUartEnableSendOnSlave(uart_rom, AsyncPort);
            VModelToModelUartRxTrg(uart_rom, AsyncPort);
            VModelToModelUartStopBits(uart_rom, AsyncPort);
            VModelToModelUartIntersymbolTime(uart_rom, AsyncPort);
        }
        #endregion
    }
}
