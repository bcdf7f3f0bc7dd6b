using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using EnsCommon;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    /// <summary>
    /// Настройка ТУ для внутренего опроса ТС
    /// </summary>
    public class InternalPdDeviceTu : NotifyPropertyChanged
    {
        /// <summary>
        /// ViewModel
        /// </summary>
        private Encm3V5ViewModel _viewModel { get; set; }

        
        

        /// <summary>
        /// Подпись коэффициента деления для объекта
        /// </summary>
        public string TuDescription
        {
            get { return Localization.Address; }
        }
        /// <summary>
        /// Всплывающая подпись коэффициента деления для объекта
        /// </summary>
        public string TuToolTip
        {
            get { return TuDescription; }
        }

        /// <summary>
        /// Список доступных устройств ТУ
        /// </summary>
        public List<Device> ListTuDevices
        {
            get
            {
                // Only devices with at least one TU parameter are offered; the list is rebuilt on
                // each read.
                return _viewModel.Devices.ListDevices.Where(d => d.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Tu).ToList().Count > 0).ToList();
            }
        }


        /// <summary>
        /// Устройство ТУ
        /// </summary>
        private Device _tuDevice;
        /// <summary>
        /// Устройство ТУ
        /// </summary>
        public Device TuDevice
        {
            get { return _tuDevice; }
            set
            {
                // The selected Tu is raised but not cleared, so it may still reference a TU on the
                // previous device.
                _tuDevice = value;
                OnPropertyChanged("TuDevice");
                OnPropertyChanged("ListTu");
                OnPropertyChanged("Tu");
            }
        }

        /// <summary>
        /// Список доступных ТУ для позиции
        /// </summary>
        public List<ParameterAddress> ListTu
        {
            get
            {
                var d = TuDevice;
                if (d == null)
                {
                    return null;
                }
                // Every TU parameter must be a ParameterAddressTuDouble, or Cast throws.
                // TuTypeIndex picks the ON (0) or OFF (1) sub-address, so it must stay within each
                // ListTu.
                return d.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Tu).Cast<ParameterAddressTuDouble>().Select(t => t.ListTu[TuTypeIndex]).Select(p=>p as ParameterAddress).ToList();
            }
        }

                /// <summary>
        /// Задействованный ТУ
        /// </summary>
        private ParameterAddress _tu;
        /// <summary>
        /// Задействованный ТУ
        /// </summary>
        public ParameterAddress Tu
        {
            get { return _tu; }
            set
            {
                _tu = value;
                OnPropertyChanged("Tu");
            }
        }

        /// <summary>
        /// Подпись
        /// </summary>
        public string AddressRtuTableDescription
        {
            get { return Localization.AddressingTable; }
        }

        /// <summary>
        /// Подсказка
        /// </summary>
        public string AddressRtuTableToolTip
        {
            get { return AddressRtuTableDescription; }
        }

        /// <summary>
        /// Индекс выбранной Таблицы адресации
        /// </summary>
        private Byte _TableTypeIndex;
        /// <summary>
        /// Индекс выбранного Таблицы адресации
        /// </summary>
        public byte TableTypeIndex
        {
            get { return _TableTypeIndex; }
            set
            {
                _TableTypeIndex = value;
                OnPropertyChanged("TableTypeIndex");
            }
        }
        
        /// <summary>
        /// Список доступных Таблиц адресации
        /// </summary>
        public List<string> ListAddressRtuTable { get; set; }


        /// <summary>
        /// Подпись 
        /// </summary>
        public string TuTypeDescription
        {
            get { return Localization.TuType; }
        }

        /// <summary>
        /// Подсказка 
        /// </summary>
        public string TuTypeToolTip
        {
            get { return TuTypeDescription; }
        }

        /// <summary>
        /// Индекс выбранного типа ТУ
        /// </summary>
        private byte _tuTypeIndex;
        /// <summary>
        /// Индекс выбранного типа ТУ
        /// </summary>
        public byte TuTypeIndex
        {
            get { return _tuTypeIndex; }
            set
            {
                // Changing the type also raises ListTu, so the offered list follows the selected
                // type.
                _tuTypeIndex = value;
                OnPropertyChanged("TuTypeIndex");
                OnPropertyChanged("ListTu");
            }
        }

        /// <summary>
        /// Список типов ТУ
        /// </summary>
        public List<string> ListTuType { get; set; }

        /// <summary>
        /// Подпись 
        /// </summary>
        public string InverseDescription
        {
            get { return Localization.Invert; }
        }

        /// <summary>
        /// Подсказка 
        /// </summary>
        public string InverseToolTip
        {
            get { return InverseDescription; }
        }

        private bool _inverse;

        /// <summary>
        /// Инверсия
        /// </summary>
        public bool Inverse
        {
            get { return _inverse; }
            set
            {
                _inverse = value;
                OnPropertyChanged("Inverse");
            }
        }

        public InternalPdDeviceTu(Encm3V5ViewModel viewModel)
        {
            _viewModel = viewModel;

            // The list positions are the index values: ON is 0 and OFF is 1, matching how
            // TuTypeIndex indexes ListTu.
            ListTuType = new List<string>();
            ListTuType.Add("ON");
            ListTuType.Add("OFF");
            ListAddressRtuTable = new List<string>();
            ListAddressRtuTable.Add("Address RTU 1");
            ListAddressRtuTable.Add("Address RTU 2");
        }

        /// <summary>
        /// Writes this instance's settings into the argument; the direction is the reverse of the
        /// parameter's name.
        /// </summary>
        public virtual void Copy(InternalPdDeviceTu tu)
        {
            tu.Tu = Tu;
            tu.TableTypeIndex = TableTypeIndex;
            tu.TuTypeIndex = TuTypeIndex;
            tu.Inverse = Inverse;
        }



    }
}
