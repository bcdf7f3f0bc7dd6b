/*
 * Extends the version-0 mapping with ping settings, running the ping step right after the common
 * settings in each direction and leaving the other steps unchanged.
 */
using PeldeZa.Devices.Encs.EncsGT.ViewModel;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.EncsGT
{
    public class EncsGTV1Parser : EncsGTV0Parser
	{
        public override void ModelToVModel()
        {
            ModelToVModelInfo();
            ModelToVModelCommon();
            ModelToVModelPing();
            ModelToVModelCommandSettings();
            ModelToVModelModemSettings();
            ModelToVModelStates();
        }

        public override void VModelToModel()
        {
            VModelToModelVersion();
            VModelToModelResetTimeout();
            VModelToModelCsdGprs();
            VModelToModelInfoString();
            VModelToModelAuthorization();
            VModelToModelCommon();
            VModelToModelPing();
            VModelToModelWismo();
            VModelToModelAnswers();
            VModelToModelCommands();
            VModelToModelMessages();
        }

        public virtual void ModelToVModelPing()
        {
            if (reCreate)
            {
                _viewModel.pingSettings = new PingSettings();
            }
            // Stored ping values are offsets from the displayed minimum: ping_time and reset_time
            // add 1, ping_wait_time adds 5 and unanswer_ping adds 3, so a stored wait time of 0
            // shows as 5.
            _viewModel.pingSettings.EnablePing = System.Convert.ToBoolean(_model.Ping.enable_PING);
            _viewModel.pingSettings.PingTime = (byte)(_model.Ping.ping_time + 1);
            _viewModel.pingSettings.PingWaitTime = (byte)(_model.Ping.ping_wait_time + 5);
            _viewModel.pingSettings.UnanswerPing = (byte)(_model.Ping.unanswer_ping + 3);
            _viewModel.pingSettings.ProgressiveReset = System.Convert.ToBoolean(_model.Ping.progressive_reset);
            _viewModel.pingSettings.ResetTime = (byte)(_model.Ping.reset_time + 1);
            // The IP address object is created only on recreate; otherwise its IPstring is
            // overwritten in place.
            if (reCreate)
                _viewModel.pingSettings.IpPing = new IpAddress2();
            _viewModel.pingSettings.IpPing.IPstring = _model.Ping.PING_adr.IPstring;
        }

        public virtual void VModelToModelPing()
        {
            // Without ping settings the model keeps the Ping values from the initializer.
            if (_viewModel.pingSettings != null)
            {
                _model.Ping.enable_PING = System.Convert.ToByte(_viewModel.pingSettings.EnablePing);
                // Subtracts the same offsets and casts to byte, so view values must be at least 1,
                // 5, 3 and 1 respectively to store as intended; a wait time of 10 stores 5.
                _model.Ping.ping_time = (byte)(_viewModel.pingSettings.PingTime - 1);
                _model.Ping.ping_wait_time = (byte)(_viewModel.pingSettings.PingWaitTime - 5);
                _model.Ping.unanswer_ping = (byte)(_viewModel.pingSettings.UnanswerPing - 3);
                _model.Ping.progressive_reset = System.Convert.ToByte(_viewModel.pingSettings.ProgressiveReset);
                _model.Ping.reset_time = (byte)(_viewModel.pingSettings.ResetTime - 1);
                _model.Ping.PING_adr.IPstring = _viewModel.pingSettings.IpPing.IPstring;
            }
        }
    }
}
