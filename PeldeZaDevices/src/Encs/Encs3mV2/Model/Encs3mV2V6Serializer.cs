/*
 * Keeps the Encs3mV2V5Serializer layout unchanged and reports only version V06.
 */
using System;
using System.IO.Pipes;
using System.Runtime.CompilerServices;
using PeldeZa.Extensions;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model;

public class Encs3mV2V6Serializer : Encs3mV2V5Serializer
{
    protected override Encs3mV2Version Version => Encs3mV2Version.V06;
}
