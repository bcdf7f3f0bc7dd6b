/*
 * Encs3mEXV14Report adds no members and behaves exactly as Encs3mEXV13Report.
 */
using PeldeZa.Devices.Encs.Encs3mEX.Model;
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel;

namespace PeldeZa.Devices.Encs.Encs3mEX;

public class Encs3mEXV14Report : Encs3mEXV13Report{}
