/*
 * Defines a plain record that pairs an option's indices with its short and long texts, and a PRP
 * settings view-model with one switch. Setting that switch raises change events for it and its
 * mirror flag. It then asks every LAN port in the owning view-model's network to refresh its own
 * PRP state.
 */
using System;
using System.Windows;

namespace PeldeZa.Devices.Bkv.ViewModel
{
    public class EnumDescriptor
    {
        public byte SeqIndex { get; set; }
        public byte Index { get; set; }
        public byte EnumIndex { get; set; }
        public string ShortDescription { get; set; }
        public string Description { get; set; }
        public EnumDescriptor(byte _seqIndex, byte _index, byte _enumIndex, string _shortDescription, string _description)
        {
            SeqIndex = _seqIndex;
            EnumIndex = _enumIndex;
            Index = _index;
            ShortDescription = _shortDescription;
            Description = _description;
        }
    }

    public class PrpSettings: NotifyPropertyChanged
    {
        private BkvViewModel _viewModel;

        public string Description => Properties.Localization.PrpSettings;

        /// <summary>
        /// This is a read-only mirror of EnablePrp with no event of its own, so UpdatePrp raises
        /// one for it under this name.
        /// </summary>
        public bool IsPrpEnabled => EnablePrp;
        public string EnablePrpDescription => Properties.Localization.EnablePRP;
        public string EnablePrpToolTip => EnablePrpDescription;
        
        private bool _enablePrp = false;
        public bool EnablePrp
        {
            get => _enablePrp;
            set
            {
                _enablePrp = value;
                UpdatePrp();
            }
        }
        /// <summary>
        /// The port loop needs the view-model passed to the constructor and its Network to be set.
        /// </summary>
        public void UpdatePrp()
        {
            OnPropertyChanged("EnablePrp");
            OnPropertyChanged("IsPrpEnabled");
            foreach (var port in _viewModel.Network.NetWorkLans)
            {
                port.UpdatePrp();
            }
        }
        public PrpSettings(BkvViewModel viewModel)
        {
            _viewModel = viewModel;
        }
    }
}
