using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using PeldeZa.Devices.Enmu.ViewModel;

namespace PeldeZa.Devices.Enmu.View
{
    /// <summary>
    /// Логика взаимодействия для GroupMainView.xaml
    /// </summary>
    public partial class GroupMainView
    {
        #region Fields

        private GroupTypeEnum _type;
        private DataGrid _groupsDataGrid;

        /// <summary>
        /// По изменению индекса комбобокса КАДРов, событие срабатывает и при 
        /// перемещении список вниз колесиком мыши, а не по факту выбора пункта.
        /// Также событие отрабатывает и при перебирании комбобокса клавишами клавиатуры.
        /// Что бы этого избежать, устанавливаем признак изменения индекса комбобокса,
        /// только по событию закрытия комбобокса. 
        /// </summary>
        private bool _kadrTypeChanged;

        #endregion

        #region Properties

        private GroupMainViewModel thisViewModel { get; set; }

        /// <summary>
        /// Возвращает выделенные ячейки таблицы,
        /// без дубликатов.
        /// </summary>
        private List<Group> SelectedItems =>
            _groupsDataGrid.SelectedCells
                .Where(c => c.IsValid)
                .Select(cell => (Group) cell.Item)
                .Where(g => !g.IsTsOprosa)
                .Distinct()
                .ToList();

        #endregion

        #region Constructor

        /// <summary>
        /// Инициализирует компонент.
        /// </summary>
        public GroupMainView()
        {
            InitializeComponent();

            thisViewModel = new GroupMainViewModel();
            this.DataContext = thisViewModel;
            
        }

        #endregion

        #region Methods

        /// <summary>
        /// Инициализация модуля.
        /// </summary>
        /// <param name="type">Тип каналов (Телеметрические, дискреты и тд)</param>
        /// <param name="GroupsDataGrid">Таблица</param>
        public void Init(GroupTypeEnum type, DataGrid GroupsDataGrid)
        {
            // Init must run before any handler; until then _groupsDataGrid is null and every
            // handler that reads it throws.
            _type = type;
            _groupsDataGrid = GroupsDataGrid;
        }

        /// <summary>
        /// Пpи каждом выделении ячейки в тебилце (Срабатывает при 
        /// выделении каждой ячейки)
        /// </summary>
        /// <param name="SelectedItems">Выделеные сейчас ячейки</param>
        public void GroupsDataGrid_SelectedCellsChanged(List<Group> SelectedItems)
        {
            // Only groups of this panel's type drive it; a selection of other types leaves Group
            // null, which collapses the panel through GroupVisibility.
            var selectedGroup = SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type).ToList();
            thisViewModel.Group = selectedGroup.Count > 0 ? selectedGroup.First() : null;
            
            if (thisViewModel.Group != null)
            {
                // The name shows the short type description plus the count of matching groups,
                // e.g. three selected groups of this type give "<description> 3".
                thisViewModel.Name = $@"{thisViewModel.Group.GroupType.ShortDescription} {selectedGroup.Count}";
            }
        }

        /// <summary>
        /// При смене уставки с названием канала пихаем это название в тиббла
        /// </summary>
        public void TypeComboBox_SelectionChanged()
        {
            if (thisViewModel.Group != null)
            {
                // The count is fixed at 1 here, whatever the current selection size.
                thisViewModel.Name = $@"{thisViewModel.Group.GroupType.ShortDescription} 1";
            }
        }

        /// <summary>
        /// Выделение каналов разного типа (Телеметрические, дискретные и проч)
        /// </summary>
        /// <param name="sender">Объект вызвавший событие</param>
        /// <param name="e">Аргументы</param>
        private void Button_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Selection is replaced, not extended: groups of other types that were selected before
            // are dropped.
            _groupsDataGrid.SelectedItems.Clear();
            for (int i = 0; i < _groupsDataGrid.Items.Count; i++)
            {
                GroupTypeEnum type = (GroupTypeEnum)((Group) _groupsDataGrid.Items[i]).GroupType.EnumIndex;

                if (type == _type)
                {
                    // The inner loop adds the same row once per column; the column count only sets
                    // how many times that happens.
                    for (int j = 0;j < _groupsDataGrid.Columns.Count;j++)
                    {
                        _groupsDataGrid.SelectedItems.Add(_groupsDataGrid.Items[i]);
                    }
                }
            }
        }

        private void TitTypeComboBoxChanged()
        {
            // Like the other setters, this one filters by _type and applies to every selected
            // group of this panel's type that is not IsTsOprosa.
            foreach (Group group in SelectedItems.Where(g => g.GroupType.EnumIndex == (int)_type))
            {
                // SelectedItem is null when nothing is picked, and that null is then written to
                // every group.
                group.TitType = (EnumDescriptor) TitTypeComboBox.SelectedItem;
            }
        }

        /// <summary>
        /// Смена типа заощиты ТИТ для дискретных каналов
        /// </summary>
        /// <param name="sender">Объект вызвавший событие</param>
        /// <param name="e">Аргументы</param>
        private void TitTypeComboBox_DropDownClosed(object sender, System.EventArgs e)
        {
            TitTypeComboBoxChanged();
        }

        /// <summary>
        /// Смена типа Знак. На данный момент только для невидимых телеизмерительных сигналов
        /// </summary>
        /// <param name="sender">Объект вызвавший событие</param>
        /// <param name="e">Аргументы</param>
        private void SignCheckBox_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            foreach (Group group in SelectedItems.Where(g => g.GroupType.EnumIndex == (int) _type))
            {
                // A null IsChecked counts as false.
                group.Sign = SignCheckBox.IsChecked.GetValueOrDefault() ? true : false;
            }
        }

        /// <summary>
        /// Формат кодирования телеизмерений
        /// </summary>
        /// <param name="sender">Объект вызвавший событие</param>
        /// <param name="e">Аргументы</param>
        private void ConvertToFloatCheckBox_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            foreach (Group group in SelectedItems.Where(g => g.GroupType.EnumIndex == (int) _type))
            {
                group.ConvertToFloat = ConvertToFloatCheckBox.IsChecked.GetValueOrDefault() ? true : false;
            }
        }

        /// <summary>
        /// Коэффициент преобразования
        /// </summary>
        /// <param name="sender">Объект вызвавший событие</param>
        /// <param name="e">Аргументы</param>
        private void CoefTransformationStringTextBox_LostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            // The raw text is stored as typed; nothing here parses or checks it.
            foreach (Group group in SelectedItems.Where(g => g.GroupType.EnumIndex == (int) _type))
            {
                group.CoefTransformationString = CoefTransformationStringTextBox.Text;
            }
        }

        /// <summary>
        /// Признак запрета использования в алгоритмах МТЗ и алгоритме телеизмерений
        /// </summary>
        /// <param name="sender">Объект вызвавший событие</param>
        /// <param name="e">Аргументы</param>
        private void NotMergeAlgoritmCheckBox_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            foreach (Group group in SelectedItems.Where(g => g.GroupType.EnumIndex == (int) _type))
            {
                group.NotMergeAlgoritm = NotMergeAlgoritmCheckBox.IsChecked.GetValueOrDefault() ? true : false;
            }
        }

        /// <summary>
        /// Смена типо периодического КАДР во вкладке Типы кадров
        /// </summary>
        private void PeriodicKadrTypeChanged()
        {
            foreach (Group group in SelectedItems.Where(g => g.GroupType.EnumIndex == (int) _type))
            {
                // A null SelectedItem is written as is; CurrentChannelsKadrTypeSetting must not be
                // null for any selected group.
                group.CurrentChannelsKadrTypeSetting.PeriodicKadrType = (KadrTypeDescriptor) PeriodicKadrTypeComboBox.SelectedItem;
            }
        }

        /// <summary>
        /// Смена типо фонового КАДР во вкладке Типы кадров
        /// </summary>
        private void BackgroundKadrTypeChanged()
        {
            foreach (Group group in SelectedItems.Where(g => g.GroupType.EnumIndex == (int) _type))
            {
                group.CurrentChannelsKadrTypeSetting.BackgroundKadrType = (KadrTypeDescriptor) BackgroundKadrTypeComboBox.SelectedItem;
            }
        }

        /// <summary>
        /// Смена типо адаптивного КАДР во вкладке Типы кадров
        /// </summary>
        private void AdaptiveKadrTypeChanged()
        {
            foreach (Group group in SelectedItems.Where(g => g.GroupType.EnumIndex == (int) _type))
            {
                group.CurrentChannelsKadrTypeSetting.AdaptiveKadrType = (KadrTypeDescriptor) AdaptiveKadrTypeComboBox.SelectedItem;
            }
        }

        /// <summary>
        /// Смена типо 100 КАДР во вкладке Типы кадров
        /// </summary>
        private void Command100KadrTypeChanged()
        {
            foreach (Group group in SelectedItems.Where(g => g.GroupType.EnumIndex == (int) _type))
            {
                group.CurrentChannelsKadrTypeSetting.Command100KadrType = (KadrTypeDescriptor) Command100KadrTypeComboBox.SelectedItem;
            }
        }

        /// <summary>
        /// Смена типо 101 КАДР во вкладке Типы кадров
        /// </summary>
        private void Command101KadrTypeChanged()
        {
            foreach (Group group in SelectedItems.Where(g => g.GroupType.EnumIndex == (int) _type))
            {
                group.CurrentChannelsKadrTypeSetting.Command101KadrType = (KadrTypeDescriptor) Command101KadrTypeComboBox.SelectedItem;
            }
        }

        /// <summary>
        /// Пометка, что комбобокс Типонв КАДР начали перекручивать колесиком
        /// </summary>
        /// <param name="sender">Объект вызывающий событие</param>
        /// <param name="e">Аргументы</param>
        private void KadrTypeComboBox_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Only marks the change; the groups are updated in SelectionChanged. A wheel over a
            // combo box without keyboard focus does not change it, so sets no flag.
            if (((ComboBox)sender).IsKeyboardFocusWithin)
            {
                _kadrTypeChanged = true;
            }
        }

        /// <summary>
        /// Пометка, что комбобокс Типонв КАДР начали перекручивать клавишами
        /// </summary>
        /// <param name="sender">Объект вызывающий событие</param>
        /// <param name="e">Аргументы</param>
        private void KadrTypeComboBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            _kadrTypeChanged = true;
        }

        /// <summary>
        /// Смена Типов КАДР для каналов
        /// </summary>
        /// <param name="sender">Объект вызывающий событие</param>
        /// <param name="e">Аргументы</param>
        private void KadrTypeComboBox_DropDownClosed(object sender, System.EventArgs e)
        {
            // A mouse pick is applied when the drop-down closes, even if the value did not change.
            KadrTypeChanged((ComboBox)sender);
        }

        /// <summary>
        /// Смена Типов КАДР для каналов
        /// </summary>
        /// <param name="sender">Объект вызывающий событие</param>
        /// <param name="e">Аргументы</param>
        private void KadrTypeComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The flag is set only by wheel or key input, so a SelectionChanged raised by a mouse
            // pick or by binding does not write here; mouse picks are applied by DropDownClosed
            // instead.
            if (_kadrTypeChanged)
            {
                KadrTypeChanged((ComboBox)sender);
            }
            
            // Reset after every selection change so that one wheel notch or key press applies at
            // most one change.
            _kadrTypeChanged = false;
        }

        /// <summary>
        /// Если комбобокс потерял фокус, то устанавливаем признак, что
        /// тип кадра поменяли не мышью или стрелками клавиатуры, 
        /// а значит менять не нужно.
        /// </summary>
        /// <param name="sender">Объект вызывающий событие</param>
        /// <param name="e">Аргументы</param>
        private void KadrTypeComboBox_LostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            // Leaving the combo box drops a pending wheel or key flag, so a later SelectionChanged
            // not caused by the user does not overwrite the selected groups.
            _kadrTypeChanged = false;
        }

        /// <summary>
        /// Смена Типов КАДР для каналов
        /// </summary>
        /// <param name="cmb">Комбобокс выбора типов кадра</param>
        private void KadrTypeChanged(ComboBox cmb)
        {
            // Dispatch goes by the x:Name set in the XAML; renaming a combo box there silently
            // stops its handler from running.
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


        #endregion

        
    }
}
