/*
 * Encs3mEXV12Report adds no members and behaves exactly as Encs3mEXV11Report.
 */
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel;

namespace PeldeZa.Devices.Encs.Encs3mEX;

public class Encs3mEXV12Report : Encs3mEXV11Report{}
