using System;
using System.Linq;
using System.Windows;
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
    /// <summary>
    /// Для передачи значения в виде можно использовать.
    /// i — это целое число (INT32)
    /// f — число с плавающей запятой (FLOAT32)
    /// </summary>
    public class AnalogueValue : Iec61850DataObject
    {
        /// <summary>
        /// Передача значения внутри устройства
        /// </summary>
        public DA_INT32 i { get; set; }

        /// <summary>
        /// Передача значения в сторону учета
        /// </summary>
        public DA_FLOAT32 f { get; set; }

        public AnalogueValue(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false)
        {
        }

        /// <summary>
        /// f starts enabled and i does not, so a new value has exactly one enabled member, which
        /// IsAllowEnable then keeps from being switched off.
        /// </summary>
        public AnalogueValue(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) : base(parentNode, fc, name, mandatory)
        {
            i = new DA_INT32(this, fc, "i");
            f = new DA_FLOAT32(this, fc, "f")
            {
                Enable = true
            };

            // Runs after i and f are assigned because InitNodes adds both to Nodes.
            Init();
        }

        public void InitNodes()
        {
            Nodes.Clear();
            Nodes.Add(i);
            Nodes.Add(f);
        }

        public void Init()
        {
            InitNodes();
        }

        /// <summary>
        /// Left empty because i and f are listed for every edition.
        /// </summary>
        public override void UpdateEditionCurrentNode()
        {
        }

        /// <summary>
        /// Refuses only to disable the last enabled member; enabling, or disabling while the other
        /// is also on, is allowed. With f alone enabled, turning f off returns false, while with
        /// both on it returns true.
        /// </summary>
        public override bool IsAllowEnable(ModelNode node, bool value)
        {
            var enableNode = Nodes.Where(n => n.Enable).ToList();
            // A node not among the enabled ones, or a true value, falls through to true.
            if (enableNode.Count == 1 && enableNode.IndexOf(node) >= 0 && !value)
            {
                return false;
            }
            return true;
        }
    }
}
