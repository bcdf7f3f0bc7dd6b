/*
 * Mapping parameter backed by an IEC 61850 Control, with null passed to the base as its data
 * object; display text comes from the control, and the control's fields are copied into the
 * selected parameter.
 */
using Es.Devices.Common.Protocols.Iec61850;
using Es.Devices.Common.Protocols.Iec61850.Import;
using Control = Es.Devices.Common.Protocols.Iec61850.Import.Control;

namespace PeldeZa.Encs.Common
{
	public class Iec61850MappingParameterControl : Iec61850MappingParameter
	{
		private Control _controlObject;

		public Control ControlObject
		{
			get { return _controlObject; }
		}

		/// <summary>
		/// The name shows the control's Path; this getter and DataObjectPath need a non-null
		/// control.
		/// </summary>
		public override string DataObjectName
		{
			get { return (_controlObject.Path ?? ""); }
		}

		public override string DataObjectPath
		{
			get { return (_controlObject.LogicDeviceName ?? ""); }
		}

		public override string Description
		{
			get { return _controlObject?.IedName; }
		}

		public Iec61850MappingParameterControl(Iec61850FileImporter importer, Iec61850MappingParameterTypeEnum type, Control dataObject)
			: base(importer, type, null)
		{
			_controlObject = dataObject;
		}

		protected override void SelectedParameterSpecificInit()
		{
			// IED and logical device names are joined without a separator, e.g. IED1 and LD0 give
			// IED1LD0.
			_selectedParameter.ControlLogicDeviceName = _controlObject.IedName + _controlObject.LogicDeviceName;
			_selectedParameter.ControlName = _controlObject.Path;
			_selectedParameter.ControlValueType = _controlObject.ValueType;
			_selectedParameter.ControlModel = _controlObject.ModelOrder;
		}
	}
}
