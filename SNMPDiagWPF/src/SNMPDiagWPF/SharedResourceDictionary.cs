using System;
using System.Collections.Generic;
using System.Windows;

namespace SNMPDiagWPF
{
    /// <summary>
    /// A resource dictionary loaded once per Source: later instances with the same Source merge the
    /// first one instead of loading the file again.
    /// </summary>
    public class SharedResourceDictionary : ResourceDictionary
    {
        private static readonly Dictionary<Uri, ResourceDictionary> _shared = new Dictionary<Uri, ResourceDictionary>();
        private Uri _source;

        public new Uri Source
        {
            get { return _source; }
            set
            {
                _source = value;
                ResourceDictionary loaded;
                if (_shared.TryGetValue(value, out loaded))
                {
                    MergedDictionaries.Add(loaded);
                    return;
                }
                base.Source = value;
                _shared.Add(value, this);
            }
        }
    }
}
