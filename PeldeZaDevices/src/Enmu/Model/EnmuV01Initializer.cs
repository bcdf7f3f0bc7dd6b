namespace PeldeZa.Devices.Enmu.Model
{
    /// <summary>
    /// Initial model of the first version (V02 to V06 use it too): the V01 default settings, so
    /// every field that the view model does not carry keeps its default.
    /// </summary>
    public class EnmuV01Initializer : EnmuInitializer
    {
        public override EnmuModel Init()
        {
            _model = EnmuDefaultSetting.GetDefaultModel();
            return _model;
        }
    }
}
