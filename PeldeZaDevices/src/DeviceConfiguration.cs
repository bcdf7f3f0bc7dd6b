using System;
using System.Runtime.Serialization;

/// <summary>Файл, содержащий классы, определяющие конфигурацию контроллера</summary>
namespace PeldeZa.Devices
{
    /// <summary>Класс, описывающий конфигурацию прибора</summary>
    [Serializable]
    [DataContract]
    public abstract class DeviceConfiguration
    {
    }
}
