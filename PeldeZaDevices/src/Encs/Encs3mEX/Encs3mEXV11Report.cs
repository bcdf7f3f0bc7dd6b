/*
 * Encs3mEXV11Report adds no members and behaves exactly as Encs3mEXV10Report.
 */
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel;

namespace PeldeZa.Devices.Encs.Encs3mEX;

public class Encs3mEXV11Report : Encs3mEXV10Report{}
