/*
 * Forwards the host address and host visibility of this GPS-only diagnostic view to the ViewModel
 * held in DataContext, and flags that ViewModel as GPS-only on construction. It also supplies
 * missing assemblies from DLLs embedded as resources, and this handler is hooked up before the
 * XAML loads. Mouse handlers toggle the active check box and highlight text blocks on hover.
 */
using System;
using System.Net.NetworkInformation;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;


namespace SNMPDiagWPF
{
    /// <summary>
    /// Interaction logic for ESDiagnosticGPSOnly.xaml
    /// </summary>
    public partial class ESDiagnosticGPSOnly
    {
        /// <summary>
        /// Reads and writes go straight to the ViewModel, so the DataContext must be a ViewModel or
        /// the cast throws.
        /// </summary>
        public string IP
        {
            get
            {
                return ((ViewModel)this.DataContext).HostText;
                
            }
            set
            {
                ((ViewModel)this.DataContext).HostText = value;
            }

        }

        public bool HostVisibility
        {
            get
            {
                return ((ViewModel)this.DataContext).HostVisibility;

            }
            set
            {
                ((ViewModel)this.DataContext).HostVisibility = value;
            }

        }

        /// <summary>
        /// Yellow on hover, restored to white on leave.
        /// </summary>
        System.Windows.Media.SolidColorBrush MouseEnterColor = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(255, 255, 0));
        System.Windows.Media.SolidColorBrush MouseLeaveColor = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(255, 255, 255));


        public ESDiagnosticGPSOnly()
        {
            // Hooked before InitializeComponent so that assemblies needed while the XAML loads can
            // already be found.
            AppDomain.CurrentDomain.AssemblyResolve += ResolveAssembly;
            InitializeComponent();
            ((ViewModel)this.DataContext).IsGPSOnly = true;
        }

        private System.Reflection.Assembly ResolveAssembly(object sender, System.ResolveEventArgs args)
        {
            var assemblyName = new System.Reflection.AssemblyName(args.Name);
            var bytes = GetBytes(assemblyName.Name + ".dll");
            // Returning null lets the runtime report the load failure as it would without this
            // handler.
            if (bytes == null) return null;
            var thisAssembly = System.Reflection.Assembly.Load(bytes);

            return thisAssembly;
        }

        public static byte[] GetBytes(string resourceName)
        {
            var asm = System.Reflection.Assembly.GetAssembly(typeof(ESDiagnosticControl));
            // For example, a request for Foo looks up the resource SNMPDiagWPF.lib.Foo.dll.
            var asmName = $"SNMPDiagWPF.lib.{resourceName}";
            using (var stream = asm.GetManifestResourceStream(asmName))
            {
                if (stream == null) return null;
                var ba = new byte[stream.Length];
                stream.Read(ba, 0, ba.Length);
                return ba;
            }
        }

        private void TextBox_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            // Clicking the text box flips the check box, and a null IsChecked stays null.
            IsActiveCheckBox.IsChecked = !IsActiveCheckBox.IsChecked;
        }

        private void TextBlock_MouseEnter(object sender, MouseEventArgs e)
        {
            ((TextBlock)sender).Background = MouseEnterColor;
        }

        private void TextBlock_MouseLeave(object sender, MouseEventArgs e)
        {
            ((TextBlock)sender).Background = MouseLeaveColor;
        }
    }


    
}
