/*
 * Encs3mEXV10Report adds no members and behaves exactly as Encs3mEXV09Report.
 */
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel;

namespace PeldeZa.Devices.Encs.Encs3mEX;

public class Encs3mEXV10Report : Encs3mEXV09Report{}
