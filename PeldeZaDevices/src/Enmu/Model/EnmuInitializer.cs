/*
 * Declares an empty translator subclass and an initializer whose virtual Init returns null unless
 * a derived class overrides it.
 */
using System.Xml.Serialization;
using System.Xml.Schema;

namespace PeldeZa.Devices.Enmu.Model
{
    public class EnmuV01ErrorCodeTranslator : EnmuErrorCodeTranslator
    {

    }

    public class EnmuInitializer
    {
        protected EnmuModel _model;

        public virtual EnmuModel Init()
        {
            return null;
        }

    }
}
