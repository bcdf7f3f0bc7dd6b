namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    /// <summary>
    /// A member (FCDA) of a data set: a node of the model under a functional constraint.
    /// </summary>
    public class DataSetParameter : NotifyPropertyChanged
    {
        public DataSetParameter(ModelNode node, TypeFunctionalConstrain fc)
        {
            Node = node;
            TypeFC = fc;
        }

        public ModelNode Node { get; set; }

        public TypeFunctionalConstrain TypeFC { get; set; }

        public string Name
        {
            get { return Node?.Name; }
        }

        /// <summary>
        /// Object reference with the functional constraint, e.g. "LD0/GGIO1.Ind1.stVal [ST]".
        /// </summary>
        public string FullName
        {
            get { return TypeFC == TypeFunctionalConstrain.None ? Node?.FullPath : $"{Node?.FullPath} [{TypeFC}]"; }
        }

        public bool Enable
        {
            get { return Node != null && Node.Enable; }
        }
    }
}
