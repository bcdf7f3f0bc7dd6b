/*
 * Holds the view-model state for the IEC 61850 settings and exports it as a CID file.
 * Iec61850Model is created with the device view model, builds each settings section and hands
 * itself to the sections that take it; GoosePublisherClass, for one, reads the settings version
 * through it. GoosePublisherClass manages the editable publisher list, capping its size by a
 * per-version maximum through the add command's can-execute check. VLAN_TCI keeps a VLAN
 * identifier that can be shown and typed in hex or decimal. ExportCID opens a save dialog and
 * writes the file through DeviceScl.Export.
 */
using System.IO;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using ModelEncs3mV2 = PeldeZa.Devices.Encs.Encs3mV2.Model;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
  public class GoosePublisherClass : NotifyPropertyChanged
  {
    //currently selected GoosePublisher
    public GoosePublisher _selectedGoosePublisher;
    private Iec61850Model _model { get; set; }
    public UInt32 T0 { get; set; }
    public UInt32 T1 { get; set; }
    public UInt32 T2 { get; set; }
    public UInt32 T3 { get; set; }

    //currently selected GoosePublisher
    public GoosePublisher SelectedGoosePublisher
    {
      get
      {
        // With nothing selected the getter falls back to the first publisher, or to null when the
        // list is empty, so the view shows a selection as soon as one publisher exists.
        if (_selectedGoosePublisher != null)
          return _selectedGoosePublisher;
        return ListGoosePublishers.FirstOrDefault();
      }
      set
      {
        _selectedGoosePublisher = value;
      }
    }

    //list of Goose V2 publishers
    public System.Collections.ObjectModel.ObservableCollection<GoosePublisher> ListGoosePublishers { get; set; }

    //context menu items
    public List<ContextMenuItem> ContextMenuItems { get; set; }

    public EnsCommon.DelegateCommand AddGoosePublisherCommand { get; set; }
    public EnsCommon.DelegateCommand RemoveGoosePublisherCommand { get; set; }

    public GoosePublisherClass(Iec61850Model model)
    {
      T0 = 5000;
      T1 = 1000;
      T2 = 2000;
      T3 = 3000;
      ListGoosePublishers = new System.Collections.ObjectModel.ObservableCollection<GoosePublisher>();
      _model = model;

      AddGoosePublisherCommand = new EnsCommon.DelegateCommand(a => AddNewGoosePublisher(),
        p => CanAddGoosePublisher());
      RemoveGoosePublisherCommand = new EnsCommon.DelegateCommand(a => RemoveGoosePublishers());

      ContextMenuItems = new List<ContextMenuItem>();
      ContextMenuItems.Add(new ContextMenuItem (Properties.Localization.Add, AddGoosePublisherCommand));
    }

    public void UpdateModelContextMenu()
    {
      // The add command's enabled state depends on the list size, so it has to be re-queried after
      // every add or remove.
      AddGoosePublisherCommand.RaiseCanExecuteChanged();
    }
    private bool CanAddGoosePublisher()
    {
      // The limit comes from IEC61850_MAX_GoCB for the current settings version; for example, with
      // a limit of 4 and four publishers present, this returns false and the Add menu item is
      // disabled.
      return (ListGoosePublishers.Count() < ModelEncs3mV2.Encs3mV3Constants.IEC61850_MAX_GoCB(_model.ViewModel.SettingsVersion));
    }
    public void AddNewGoosePublisher()
    {
      ListGoosePublishers.Add(new GoosePublisher(_model));
      UpdateModelContextMenu();
      // Raised because the getter's fallback can now return a different object, as when the first
      // publisher is added to an empty list.
      OnPropertyChanged("SelectedGoosePublisher");
      return;
    }
    private void RemoveGoosePublishers()
    {
      // The command's sender is expected to carry the view's selected items; anything that is not
      // an IList makes the removal do nothing.
      var selectedItems = RemoveGoosePublisherCommand.sender as System.Collections.IList;
      if (selectedItems == null)
        return;
      // The selection is copied first so the loop never enumerates a list that could shrink as its
      // items leave ListGoosePublishers; Cast throws if an item is not a GoosePublisher.
      List<GoosePublisher> tmpList = selectedItems.Cast<GoosePublisher>().ToList();
      foreach (var p in tmpList)
      {
        ListGoosePublishers.Remove(p);
      }
      UpdateModelContextMenu();
    }
  }

  public class VLAN_TCI : NotifyPropertyChanged
  {
    public string VidFormat
    {
      get
      {
        return VidIdHex ? "HEX" : "DEC";
      }
    }

    private Boolean _vidIsHex;
    public Boolean VidIdHex
    {
      get
      {
        return _vidIsHex;
      }
      set
      {
        _vidIsHex = value;
        // VidFormat and VIDString are both derived from this flag, so they are notified too or
        // their bindings would keep the old format.
        OnPropertyChanged("VidIdHex");
        OnPropertyChanged("VidFormat");
        OnPropertyChanged("VIDString");

      }
    }
    public UInt16 VID { get; set; }
    public string VIDString
    {
      get
      {
        // Hex is written without a prefix: VID 100 shows as 64 in hex mode and as 100 in decimal
        // mode.
        return VidIdHex ? VID.ToString("X") : VID.ToString();
      }
      set
      {
        // Text is parsed in the current display format, and the current VID is passed to the
        // validator along with it.
        VID = VidIdHex ? PeldeZa.Encs.Common.InputValueValidator.ConvertToUint16HexValid(value, VID) :
          PeldeZa.Encs.Common.InputValueValidator.ConvertToUint16Valid(value, VID);
        OnPropertyChanged("VID");
      }
    }
    public UInt16 CFI { get; set; }
    public UInt16 User_priority { get; set; }

    public VLAN_TCI()
    {
      //set some defalut value
      User_priority = 4;
    }
    /// <summary>
    /// Copies the three numeric fields only; the hex display flag is left as it is and no change
    /// notifications are raised.
    /// </summary>
    public void Copy(VLAN_TCI vlan)
    {
      VID = vlan.VID;
      CFI = vlan.CFI;
      User_priority = vlan.User_priority;
    }
  }
  public class Iec61850Model
  {
    public Encs3mV2ViewModel ViewModel { get; set; }

    private SaveFileDialog _saveFileDialog;

    public Iec61850Model(Encs3mV2ViewModel viewModel)
    {
      ViewModel = viewModel;
      Common = new CommonClass(viewModel);
      Mms = new MmsClass();
      Model = new ModelClass(this);
      DataSets = new DataSetsClass(this);
      Reports = new ReportClass(this);
      GoosePublishers = new GoosePublisherClass(this);

      ExportCID = new EnsCommon.DelegateCommand(a => ExportCIDFunction());

      if (_saveFileDialog == null)
        _saveFileDialog = new SaveFileDialog()
        {
          DefaultExt = ".cid",
          Filter = "Configured IED Description (*.cid)|*.cid",
        };
    }

    public CommonClass Common { get; set; }
    public MmsClass Mms { get; set; }
    public ModelClass Model { get; set; }
    public DataSetsClass DataSets { get; set; }
    public ReportClass Reports { get; set; }
    public GoosePublisherClass GoosePublishers { get; set; }
    public ClientsClass Clietns { get; set; }

    public EnsCommon.DelegateCommand ExportCID { get; set; }

    private void ExportCIDFunction()
    {
      // The export runs only when the dialog returns true; cancelling writes nothing.
      if (_saveFileDialog.ShowDialog().Value)
        CreateCID();
    }
    private void CreateCID()
    {
      var viewModel = ViewModel;
      // Set only after File.CreateText succeeds, so an error while opening the path never deletes
      // a file this export did not open.
      bool created = false;
      try
      {
        using (var sclWriter = File.CreateText(_saveFileDialog.FileName))
        {
          created = true;
          // A null window title is replaced with an empty string before export.
          DeviceScl.Export(sclWriter, viewModel, Application.Current.MainWindow.Title ?? "");
        }
      }
      catch (Exception ex)
      {
        // Failures are logged and shown to the user, and a file this export created is removed.
        AppServices.Log.Write(ex);
        if (created)
        {
          // Errors while deleting are swallowed so the original failure is still shown to the
          // user.
          try { File.Delete(_saveFileDialog.FileName); }
          catch (IOException) { }
          catch (UnauthorizedAccessException) { }
        }
        MessageBox.Show(ex.Message, "", MessageBoxButton.OK, MessageBoxImage.Error);
      }
    }
  }
}
