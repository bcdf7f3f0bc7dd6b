namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    /// <summary>
    /// Initial settings of the first version (V02 to V07 use it too): the blank V01 model.
    /// </summary>
    public class Encs3mEXV01Initializer : Encs3mEXInitializer
    {
        public override Encs3mEXModel Init()
        {
            _model = new Encs3mEXV01DefaultSetting().GetDefaultModel();
            return _model;
        }
    }
}
