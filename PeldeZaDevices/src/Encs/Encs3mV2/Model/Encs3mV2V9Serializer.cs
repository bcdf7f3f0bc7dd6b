/*
 * Keeps the Encs3mV2V8Serializer layout unchanged and reports only version V09.
 */
using System;
using System.IO.Pipes;
using System.Runtime.CompilerServices;
using PeldeZa.Extensions;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model;

public class Encs3mV2V9Serializer : Encs3mV2V8Serializer
{
    protected override Encs3mV2Version Version => Encs3mV2Version.V09;
}
