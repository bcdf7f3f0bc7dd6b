/*
 * Encs3mEXV13Report adds no members and behaves exactly as Encs3mEXV12Report.
 */
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel;

namespace PeldeZa.Devices.Encs.Encs3mEX;

public class Encs3mEXV13Report : Encs3mEXV12Report{}
