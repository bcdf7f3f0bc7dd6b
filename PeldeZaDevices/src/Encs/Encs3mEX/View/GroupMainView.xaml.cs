/*
 * Code-behind for a panel that edits the groups of one group type selected in a host DataGrid,
 * plus the small view model bound as its DataContext. Init must be called before any handler that
 * touches the grid, because it supplies both the type and the grid that SelectedItems reads. The
 * host pushes selection changes in through GroupsDataGrid_SelectedCellsChanged, which sets the
 * view model's Group and Name. The panel's controls then write their values back onto every
 * selected group of the panel's type that is not IsTsOprosa. The frame-type combo boxes share one
 * flag, so only wheel or key selections, or a closed drop-down, are written back.
 */
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel;
using EnsCommon;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace PeldeZa.Devices.Encs.Encs3mEX.View
{
    public partial class GroupMainView : UserControl
    {
        /// <summary>
        /// Group type this panel edits; it keeps its default value until Init is called.
        /// </summary>
        GroupTypeEnum _type;
        /// <summary>
        /// Grid owned by the host; it is null until Init, so any handler that reads it before Init
        /// throws.
        /// </summary>
        DataGrid _groupsDataGrid;
        private bool _kadrTypeChanged; //Признак выбора типа кадра колесиком мыши или клавиатурой

        /// <summary>
        /// Created in the constructor and set as DataContext, so the XAML bindings and this code
        /// share one instance.
        /// </summary>
        private EncsGroupMainViewModel thisViewModel { get; set; }

        /// <summary>
        /// Each valid selected cell yields its row's Group. Distinct collapses the several cells of
        /// one row to a single group, and IsTsOprosa groups are dropped, so none of the setters
        /// below touch them.
        /// </summary>
        List<Group> SelectedItems => _groupsDataGrid.SelectedCells.Where(c => c.IsValid).Select(cell => (Group)cell.Item).Distinct().Where(g => !g.IsTsOprosa).ToList();

        public GroupMainView()
        {
            InitializeComponent();
            thisViewModel = new EncsGroupMainViewModel();
            this.DataContext = thisViewModel;
        }

        /// <summary>
        /// Called by the host after construction; the panel does nothing type-specific until then.
        /// </summary>
        public void Init(GroupTypeEnum type, DataGrid GroupsDataGrid)
        {
            _type = type;
            _groupsDataGrid = GroupsDataGrid;
        }

        public void GroupsDataGrid_SelectedCellsChanged(List<Group> SelectedItems)
        {
            // The parameter shadows the SelectedItems property, so this filters the host's list,
            // not the grid cells, and IsTsOprosa groups are not excluded here.
            List<Group> groupsOfSameType = SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type).ToList();
            // The first matching group becomes the one shown. With no match Group is null, and the
            // view model reports Collapsed visibility.
            thisViewModel.Group = groupsOfSameType.Count > 0 ? groupsOfSameType.First() : null;
            if (thisViewModel.Group != null)
            {
                // The caption is the type's short description followed by the count, so three
                // matching groups give the description then 3.
                thisViewModel.Name = $"{thisViewModel.Group.GroupType.ShortDescription} {groupsOfSameType.Count}";
            }
        }

        public void TypeComboBox_SelectionChanged()
        {
            if (thisViewModel.Group != null)
            {
                // Called by the host after a type change; the caption count resets to 1 while
                // Group stays the same.
                thisViewModel.Name = $"{thisViewModel.Group.GroupType.ShortDescription} 1";
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Clears the grid selection, then selects the rows whose type equals this panel's
            // type.
            _groupsDataGrid.SelectedItems.Clear();
            for (int i = 0; i < _groupsDataGrid.Items.Count; i++)
            {
                GroupTypeEnum currentType = (GroupTypeEnum)((Group)_groupsDataGrid.Items[i]).GroupType.EnumIndex;
                if (currentType == this._type)
                {
                    for (int j = 0; j < _groupsDataGrid.Columns.Count; j++)
                    {
                        _groupsDataGrid.SelectedItems.Add(_groupsDataGrid.Items[i]);
                    }
                }
            }
        }

        private void TitTypeComboBoxChanged()
        {
            // Like the other setters it filters by _type, so only selected groups of this panel's
            // type that are not IsTsOprosa receive the chosen TIT type.
            foreach (Group g in SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type))
            {
                // The selected item is cast to EnumDescriptor, so the combo's items must be of
                // that type or the cast throws.
                g.TitType = (EnumDescriptor)TitTypeComboBox.SelectedItem;
            }
        }

        /// <summary>
        /// The TIT type is applied only when the drop-down closes, not on each selection change.
        /// </summary>
        private void TitTypeComboBox_DropDownClosed(object sender, System.EventArgs e)
        {
            TitTypeComboBoxChanged();
        }

        private void SignCheckBox_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            foreach (Group g in SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type))
            {
                // IsChecked is a nullable bool, so an indeterminate null state is written as
                // false.
                g.Sign = SignCheckBox.IsChecked == true ? true : false;
            }
        }

        private void ConvertToFloatCheckBox_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            foreach (Group g in SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type))
            {
                g.ConvertToFloat = ConvertToFloatCheckBox.IsChecked == true ? true : false;
            }
        }

        private void CoefTransformationStringTextBox_LostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            foreach (Group g in SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type))
            {
                // The text is copied as typed when focus leaves; no parsing or validation happens
                // here.
                g.CoefTransformationString = CoefTransformationStringTextBox.Text;
            }
        }

        private void NotMergeAlgoritmCheckBox_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            foreach (Group g in SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type))
            {
                g.NotMergeAlgoritm = NotMergeAlgoritmCheckBox.IsChecked == true ? true : false;
            }
        }

        /// <summary>
        /// Each of these five setters writes one combo's selected KadrTypeDescriptor into the
        /// group's CurrentChannelsKadrTypeSetting; they are reached only through KadrTypeChanged.
        /// </summary>
        private void PeriodicKadrTypeChanged()
        {
            foreach (Group g in SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type))
            {
                g.CurrentChannelsKadrTypeSetting.PeriodicKadrType = (KadrTypeDescriptor)PeriodicKadrTypeComboBox.SelectedItem;
            }
        }

        private void BackgroundKadrTypeChanged()
        {
            foreach (Group g in SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type))
            {
                g.CurrentChannelsKadrTypeSetting.BackgroundKadrType = (KadrTypeDescriptor)BackgroundKadrTypeComboBox.SelectedItem;
            }
        }

        private void AdaptiveKadrTypeChanged()
        {
            foreach (Group g in SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type))
            {
                g.CurrentChannelsKadrTypeSetting.AdaptiveKadrType = (KadrTypeDescriptor)AdaptiveKadrTypeComboBox.SelectedItem;
            }
        }

        private void Command100KadrTypeChanged()
        {
            foreach (Group g in SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type))
            {
                g.CurrentChannelsKadrTypeSetting.Command100KadrType = (KadrTypeDescriptor)Command100KadrTypeComboBox.SelectedItem;
            }
        }

        private void Command101KadrTypeChanged()
        {
            foreach (Group g in SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type))
            {
                g.CurrentChannelsKadrTypeSetting.Command101KadrType = (KadrTypeDescriptor)Command101KadrTypeComboBox.SelectedItem;
            }
        }

        /// <summary>
        /// проверка выбрал ли пользователь тип кадра с помощью колесика мышки
        /// </summary>
        private void KadrTypeComboBox_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Set before SelectionChanged fires, so the handler below can tell a wheel or key
            // change from a selection pushed by the OneWay binding when another group is shown.
            // A wheel over a combo box without keyboard focus does not change it, so sets no flag.
            if (((ComboBox)sender).IsKeyboardFocusWithin)
            {
                _kadrTypeChanged = true;
            }
        }

        /// <summary>
        /// проверка выбрал ли пользователь тип кадра с помощью клавиатуры
        /// </summary>
        private void KadrTypeComboBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Any key press sets the flag, even one that does not change the selection. The flag
            // is cleared after the next SelectionChanged or when focus is lost.
            _kadrTypeChanged = true;
        }

        private void KadrTypeComboBox_DropDownClosed(object sender, System.EventArgs e)
        {
            // Closing the drop-down saves the current selection whether or not the flag is set.
            KadrTypeChanged((ComboBox)sender);
        }

        /// <summary>
        /// Сохраняем тип кадра, выбранный колесиком мышки или клавиатурой
        /// </summary>
        private void KadrTypeComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Selection changes not preceded by a wheel step or key press leave the flag false and
            // are not written to the groups.
            if (_kadrTypeChanged)
            {
                KadrTypeChanged((ComboBox)sender);
            }

            // Cleared after every selection change, so one key or wheel step saves at most one
            // selection.
            _kadrTypeChanged = false;
        }

        /// <summary>
        /// Сброс признака выбора типа кадра при смене фокуса
        /// </summary>
        private void KadrTypeComboBox_LostFocus(object sender, RoutedEventArgs e)
        {
            _kadrTypeChanged = false;
        }

        /// <summary>
        /// Сохраняем тип кадра выбранного списка у выделенных групп
        /// </summary>
        private void KadrTypeChanged(ComboBox cmb)
        {
            // Dispatch is by the control's Name from XAML. A name not matched by these strings
            // does nothing, so a combo renamed in markup alone stops saving.
            if (cmb.Name == "PeriodicKadrTypeComboBox")
            {
                PeriodicKadrTypeChanged();
            }
            if (cmb.Name == "BackgroundKadrTypeComboBox")
            {
                BackgroundKadrTypeChanged();
            }
            if (cmb.Name == "AdaptiveKadrTypeComboBox")
            {
                AdaptiveKadrTypeChanged();
            }
            if (cmb.Name == "Command100KadrTypeComboBox")
            {
                Command100KadrTypeChanged();
            }
            if (cmb.Name == "Command101KadrTypeComboBox")
            {
                Command101KadrTypeChanged();
            }
        }
    }

    /// <summary>
    /// View model for the panel; it holds the shown group and its caption and raises change
    /// notifications through NotifyPropertyChanged.
    /// </summary>
    public class EncsGroupMainViewModel : NotifyPropertyChanged
    {
        private string _name;
        private Group _group;

        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                OnPropertyChanged("Name");
            }
        }

        public Group Group
        {
            get { return _group; }
            set
            {
                _group = value;
                OnPropertyChanged("Group");
                // GroupVisibility is computed from Group and has no setter, so its change must be
                // announced here whenever Group changes.
                OnPropertyChanged("GroupVisibility");
            }
        }

        /// <summary>
        /// Returns Collapsed rather than Hidden when Group is null, so bound elements take up no
        /// layout space.
        /// </summary>
        public Visibility GroupVisibility
        {
            get
            {
                if (Group != null)
                {
                    return Visibility.Visible;
                }
                else
                {
                    return Visibility.Collapsed;
                }
            }
        }
    }
}
