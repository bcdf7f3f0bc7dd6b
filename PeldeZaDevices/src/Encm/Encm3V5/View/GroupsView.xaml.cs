/*
 * Hosts the groups main view and hands it the view model at construction, before any drop can
 * reach it.
 */
using System.Windows.Controls;
using PeldeZa.Devices.Encm.Encm3V5.ViewModel;

namespace PeldeZa.Devices.Encm.Encm3V5.View
{
    /// <summary>
    /// Логика взаимодействия для GroupsView.xaml
    /// </summary>
    public partial class GroupsView
    {
        public GroupsView(Encm3V5ViewModel viewModel)
        {
            InitializeComponent();
            groupsMainView.Init(viewModel);
        }
    }
}
