/*
 * Code-behind for the Type WPF user control, which has no logic of its own.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace PeldeZa.Devices.Encm.Encm3V5.View.DeviceOptions
{
    /// <summary>
    /// Логика взаимодействия для Type.xaml
    /// </summary>
    public partial class Type : UserControl
    {
        /// <summary>
        /// Inside this namespace, Type refers to this control rather than System.Type, even with
        /// using System.
        /// </summary>
        public Type()
        {
            InitializeComponent();
        }
        
    }
}
