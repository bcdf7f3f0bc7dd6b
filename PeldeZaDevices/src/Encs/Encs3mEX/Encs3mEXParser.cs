/*
 * Converts a device model to its view model and back, holding the current pair in protected fields
 * that the overridable hooks read. Parse from a model alone builds a new view model from the
 * model's device version and sets reCreate, so nodes are created. The reverse Parse stamps a new
 * model with app version, date and device info before the copy hook runs.
 */
using System;
using PeldeZa.Devices.Encs.Encs3m;
using PeldeZa.Devices.Encs.Encs3mEX.Model;
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel;
namespace PeldeZa.Devices.Encs.Encs3mEX;

/// <summary>
/// Transforms model to ViewModel
/// </summary>
public class Encs3mEXParser
{
    protected Encs3mEXModel _model;
    protected Encs3mEXViewModel _viewModel;
    /// <summary>
    /// When true, Parse calls CreateNodes; otherwise it reinitializes the channel view.
    /// </summary>
    protected bool reCreate = false;

    public virtual Encs3mEXViewModel Parse(Encs3mEXModel encs3m)
    {
        reCreate = true;
        return Parse(new Encs3mEXViewModel(encs3m.deviceInfo.version), encs3m);
    }

    public virtual Encs3mEXViewModel Parse(Encs3mEXViewModel viewModel, Encs3mEXModel model)
    {
        _model = model;
        _viewModel = viewModel;
        // The fields are set first because overrides of the hooks read them.
        ModelToVModel(viewModel);
        if (reCreate)
        {
            CreateNodes();
        }
        else
        {
            viewModel.ChannelsSettingView.InitChannels();
        }

        return _viewModel;
    }

    public virtual Encs3mEXModel Parse(Encs3mEXViewModel viewModel, Encs3mEXInitializer initializer)
    {
        _viewModel = viewModel;
        _model = new Encs3mEXModel();
        _model.ConfiguratorVersion = AppServices.AppVersion;
        // Day and month are zero-padded, with a four-digit year, separated by dots.
        _model.Date = $"{System.DateTime.Now:dd.MM.yyyy}";
        _model.deviceInformation = _viewModel.devInfo;
        VModelToModel(viewModel);
        return _model;
    }

    public virtual void ModelToVModel(Encs3mEXViewModel viewModel)
    {

    }
    public virtual void VModelToModel(Encs3mEXViewModel viewModel)
    { }

    public virtual void CreateNodes()
    {
    }

}
