using System;
using System.Windows;

namespace PeldeZa
{
    /// <summary>
    /// The program's start: the services first (every catch block logs through AppServices), then
    /// the main window.
    /// </summary>
    public class App : Application
    {
        [STAThread]
        public static void Main()
        {
            var main = new MainViewModel();
            AppServices.Init(main);

            var app = new App();
            app.Run(new MainWindow(main));
        }
    }
}
