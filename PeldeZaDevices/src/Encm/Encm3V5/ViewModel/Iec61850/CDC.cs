using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    /// <summary>
    /// Общий класс данных (CDC). Subclasses build their attributes once and show, in InitNodes,
    /// those of the current edition; the extension flags show the EX attributes (cdcNs, cdcName,
    /// dataNs, lnNs).
    /// </summary>
    public abstract class CDC : Iec61850DataObject
    {
        public abstract tCDCEnum cdc { get; }

        /// <summary>
        /// Класс данных расширен (нужны cdcNs и cdcName)
        /// </summary>
        public bool IsExCDC { get; set; }

        /// <summary>
        /// Данные расширены (нужен dataNs)
        /// </summary>
        public bool IsExData { get; set; }

        /// <summary>
        /// Логический узел расширен (нужен lnNs)
        /// </summary>
        public bool IsExLN { get; set; }

        protected CDC(ModelNode parentNode, string name, bool mandatory) : base(parentNode, name, mandatory)
        {
        }

        /// <summary>
        /// Собрать узлы текущей редакции
        /// </summary>
        public virtual void InitNodes()
        {
        }

        public override void UpdateEditionCurrentNode()
        {
            InitNodes();
        }
    }
}
