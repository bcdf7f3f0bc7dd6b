/*
 * Code-behind for the Type WPF user control; its constructor only builds the declared element
 * tree.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using PeldeZa.Devices.Common.ViewModel.BaseInterface;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel.DeviceOptions;

namespace PeldeZa.Devices.Encs.Encs3mV2.View.DeviceOptions
{
    /// <summary>
    /// Логика взаимодействия для Type.xaml
    /// </summary>
    public partial class Type : UserControl
    {
        /// <summary>
        /// Inside this namespace, Type means this control rather than System.Type, even with using
        /// System.
        /// </summary>
        public Type()
        {
            InitializeComponent();
        }
        
    }
}
