/*
 * Converts between the stored device model and its view model; subclasses override the empty hook
 * methods to do the real mapping. Parsing a model alone sets reCreate, so view-model nodes are
 * built from scratch. Parsing into an existing view model with reCreate false reuses it and only
 * reinitialises the channels. The reverse direction gets a fresh model from the initializer,
 * stamps it with version and date, then fills it from the view model.
 */
using PeldeZa.Devices.Enmu.Model;
using PeldeZa.Devices.Enmu.ViewModel;
using System;

namespace PeldeZa.Devices.Enmu
{
    public class EnmuParser
    {
        protected EnmuModel _model;
        protected EnmuViewModel _viewModel;
        protected bool reCreate;
        public virtual EnmuViewModel Parse(EnmuModel model)
        {
            // The two-argument overload and the subclass hooks read this flag to choose between
            // building new view-model objects and refilling existing ones.
            reCreate = true;
            return Parse(new EnmuViewModel(model.deviceInfo.version), model);
        }
        public virtual EnmuViewModel Parse(EnmuViewModel viewModel, EnmuModel model)
        {
            _model = model;
            _viewModel = viewModel;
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
        public virtual EnmuModel Parse(EnmuViewModel viewModel, EnmuInitializer initializer)
        {
            _viewModel = viewModel;
            _model = initializer.Init();

            _model.ConfiguratorVersion = AppServices.AppVersion;
            // Stored as text: day, month and four-digit year of the local clock, joined by dots.
            _model.Date = String.Format("{0:dd.MM.yyyy}", DateTime.Now);
            
            _model.deviceInformation = _viewModel.devInfo;
            VModelToModel(viewModel);
            return _model;
        }

        public virtual void ModelToVModel(EnmuViewModel viewModel)
        {
            
        }

        public virtual void VModelToModel(EnmuViewModel viewModel)
        {
            
        }

        public virtual void CreateNodes()
        {
            
        }
    }
}
