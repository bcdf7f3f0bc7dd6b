/*
 * Base initializer that creates a fresh EnkmV2Model and keeps it in _model for subclasses to fill
 * before returning it.
 */
using Connection;
using Belvovex.Common;
using System.Runtime.Serialization.Json;
using System.Windows.Controls;

namespace PeldeZa.Devices.Enkm.EnkmV2.Model
{
    public class EnkmV2Initializer
    {
        protected EnkmV2Model _model;

        public virtual EnkmV2Model Init()
        {
            _model = new EnkmV2Model();
            return _model;
        }
    }
}
