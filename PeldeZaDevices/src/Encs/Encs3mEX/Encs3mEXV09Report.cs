/*
 * Encs3mEXV09Report adds no members and behaves exactly as Encs3mEXV08Report.
 */
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel;

namespace PeldeZa.Devices.Encs.Encs3mEX;

public class Encs3mEXV09Report : Encs3mEXV08Report{}
