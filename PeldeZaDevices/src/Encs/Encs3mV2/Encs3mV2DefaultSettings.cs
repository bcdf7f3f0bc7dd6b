using System.Collections.Generic;
using PeldeZa.Devices.Encs.Encs3mV2.Model;

namespace PeldeZa.Devices.Encs.Encs3mV2
{

    public class Encs3mV2V3DefaultSetting : Encs3mV2DefaultSetting
    {
        public override List<string> GetDefaultSetting()
        {
            return FromInitializer(new Encs3mV2V3Initializer(), V2(Encs3mV2Version.V03), Encs3mV2Version.V03);
        }
    }

    public class Encs3mV2V4DefaultSetting : Encs3mV2DefaultSetting
    {
        public override List<string> GetDefaultSetting()
        {
            return FromInitializer(new Encs3mV2V4Initializer(), V2(Encs3mV2Version.V04), Encs3mV2Version.V04);
        }
    }

    public class Encs3mV2V5DefaultSetting : Encs3mV2DefaultSetting
    {
        public override List<string> GetDefaultSetting()
        {
            return FromInitializer(new Encs3mV2V5Initializer(), V2(Encs3mV2Version.V05), Encs3mV2Version.V05);
        }
    }

    public class Encs3mV2V6DefaultSetting : Encs3mV2DefaultSetting
    {
        public override List<string> GetDefaultSetting()
        {
            return FromInitializer(new Encs3mV2V6Initializer(), V2(Encs3mV2Version.V06), Encs3mV2Version.V06);
        }
    }

    public class Encs3mV2V7DefaultSetting : Encs3mV2DefaultSetting
    {
        public override List<string> GetDefaultSetting()
        {
            return FromInitializer(new Encs3mV2V7Initializer(), V2(Encs3mV2Version.V07), Encs3mV2Version.V07);
        }
    }

    public class Encs3mV2V8DefaultSetting : Encs3mV2DefaultSetting
    {
        public override List<string> GetDefaultSetting()
        {
            return FromInitializer(new Encs3mV2V8Initializer(), V2(Encs3mV2Version.V08), Encs3mV2Version.V08);
        }
    }

    public class Encs3mV2V9DefaultSetting : Encs3mV2DefaultSetting
    {
        public override List<string> GetDefaultSetting()
        {
            return FromInitializer(new Encs3mV2V9Initializer(), V2(Encs3mV2Version.V09), Encs3mV2Version.V09);
        }
    }

    public class Encs3mV2V10DefaultSetting : Encs3mV2DefaultSetting
    {
        public override List<string> GetDefaultSetting()
        {
            return FromInitializer(new Encs3mV2V10Initializer(), V2(Encs3mV2Version.V10), Encs3mV2Version.V10);
        }
    }

    public class Encs3mV2V11DefaultSetting : Encs3mV2DefaultSetting
    {
        public override List<string> GetDefaultSetting()
        {
            return FromInitializer(new Encs3mV2V11Initializer(), V2(Encs3mV2Version.V11), Encs3mV2Version.V11);
        }
    }

    public class Encs3mV2V12DefaultSetting : Encs3mV2DefaultSetting
    {
        public override List<string> GetDefaultSetting()
        {
            return FromInitializer(new Encs3mV2V12Initializer(), V2(Encs3mV2Version.V12), Encs3mV2Version.V12);
        }
    }

    public class Encs3mV2V13DefaultSetting : Encs3mV2DefaultSetting
    {
        public override List<string> GetDefaultSetting()
        {
            return FromInitializer(new Encs3mV2V13Initializer(), V2(Encs3mV2Version.V13), Encs3mV2Version.V13);
        }
    }

    public class Encs3mV2V14DefaultSetting : Encs3mV2DefaultSetting
    {
        public override List<string> GetDefaultSetting()
        {
            return FromInitializer(new Encs3mV2V14Initializer(), V2(Encs3mV2Version.V14), Encs3mV2Version.V14);
        }
    }

    public class Encs3mV2V15DefaultSetting : Encs3mV2DefaultSetting
    {
        public override List<string> GetDefaultSetting()
        {
            return FromInitializer(new Encs3mV2V15Initializer(), V2(Encs3mV2Version.V15), Encs3mV2Version.V15);
        }
    }

    public class Encs3mV2V16DefaultSetting : Encs3mV2DefaultSetting
    {
        public override List<string> GetDefaultSetting()
        {
            return FromInitializer(new Encs3mV2V16Initializer(), V2(Encs3mV2Version.V16), Encs3mV2Version.V16);
        }
    }

    public class Encs3mV2V17DefaultSetting : Encs3mV2DefaultSetting
    {
        public override List<string> GetDefaultSetting()
        {
            return FromPrevious(new Encs3mV2V16DefaultSetting(), V2(Encs3mV2Version.V16), V2(Encs3mV2Version.V17), Encs3mV2Version.V17);
        }
    }

    public class Encs3mV3V16DefaultSetting : Encs3mV2DefaultSetting
    {
        public override List<string> GetDefaultSetting()
        {
            return FromPrevious(new Encs3mV2V16DefaultSetting(), V2(Encs3mV2Version.V16), V3(Encs3mV2Version.V16), Encs3mV2Version.V16);
        }
    }

    public class Encs3mV3V17DefaultSetting : Encs3mV2DefaultSetting
    {
        public override List<string> GetDefaultSetting()
        {
            return FromPrevious(new Encs3mV3V16DefaultSetting(), V3(Encs3mV2Version.V16), V3(Encs3mV2Version.V17), Encs3mV2Version.V17);
        }
    }

    public class Encs3mV3V18DefaultSetting : Encs3mV2DefaultSetting
    {
        public override List<string> GetDefaultSetting()
        {
            return FromPrevious(new Encs3mV3V17DefaultSetting(), V3(Encs3mV2Version.V17), V3(Encs3mV2Version.V18), Encs3mV2Version.V18);
        }
    }

    public class Encs3mV3V19DefaultSetting : Encs3mV2DefaultSetting
    {
        public override List<string> GetDefaultSetting()
        {
            return FromPrevious(new Encs3mV3V18DefaultSetting(), V3(Encs3mV2Version.V18), V3(Encs3mV2Version.V19), Encs3mV2Version.V19);
        }
    }

    public class Encs3mV3V20DefaultSetting : Encs3mV2DefaultSetting
    {
        public override List<string> GetDefaultSetting()
        {
            return FromPrevious(new Encs3mV3V19DefaultSetting(), V3(Encs3mV2Version.V19), V3(Encs3mV2Version.V20), Encs3mV2Version.V20);
        }
    }

    public class Encs3mV3V21DefaultSetting : Encs3mV2DefaultSetting
    {
        public override List<string> GetDefaultSetting()
        {
            return FromPrevious(new Encs3mV3V20DefaultSetting(), V3(Encs3mV2Version.V20), V3(Encs3mV2Version.V21), Encs3mV2Version.V21);
        }
    }

    public class Encs3mV3V22DefaultSetting : Encs3mV2DefaultSetting
    {
        public override List<string> GetDefaultSetting()
        {
            return FromPrevious(new Encs3mV3V21DefaultSetting(), V3(Encs3mV2Version.V21), V3(Encs3mV2Version.V22), Encs3mV2Version.V22);
        }
    }

    public class Encs3mV3V23DefaultSetting : Encs3mV2DefaultSetting
    {
        public override List<string> GetDefaultSetting()
        {
            return FromPrevious(new Encs3mV3V22DefaultSetting(), V3(Encs3mV2Version.V22), V3(Encs3mV2Version.V23), Encs3mV2Version.V23);
        }
    }

    public class Encs3mV3V24DefaultSetting : Encs3mV2DefaultSetting
    {
        public override List<string> GetDefaultSetting()
        {
            return FromPrevious(new Encs3mV3V23DefaultSetting(), V3(Encs3mV2Version.V23), V3(Encs3mV2Version.V24), Encs3mV2Version.V24);
        }
    }

    public class Encs3mV3V25DefaultSetting : Encs3mV2DefaultSetting
    {
        public override List<string> GetDefaultSetting()
        {
            return FromPrevious(new Encs3mV3V24DefaultSetting(), V3(Encs3mV2Version.V24), V3(Encs3mV2Version.V25), Encs3mV2Version.V25);
        }
    }

    public class Encs3mV3V26DefaultSetting : Encs3mV2DefaultSetting
    {
        public override List<string> GetDefaultSetting()
        {
            return FromPrevious(new Encs3mV3V25DefaultSetting(), V3(Encs3mV2Version.V25), V3(Encs3mV2Version.V26), Encs3mV2Version.V26);
        }
    }

    public class Encs3mV3V27DefaultSetting : Encs3mV2DefaultSetting
    {
        public override List<string> GetDefaultSetting()
        {
            return FromPrevious(new Encs3mV3V26DefaultSetting(), V3(Encs3mV2Version.V26), V3(Encs3mV2Version.V27), Encs3mV2Version.V27);
        }
    }

    public class Encs3mV3V28DefaultSetting : Encs3mV2DefaultSetting
    {
        public override List<string> GetDefaultSetting()
        {
            return FromPrevious(new Encs3mV3V27DefaultSetting(), V3(Encs3mV2Version.V27), V3(Encs3mV2Version.V28), Encs3mV2Version.V28);
        }
    }

    public class Encs3mV3V29DefaultSetting : Encs3mV2DefaultSetting
    {
        public override List<string> GetDefaultSetting()
        {
            return FromPrevious(new Encs3mV3V28DefaultSetting(), V3(Encs3mV2Version.V28), V3(Encs3mV2Version.V29), Encs3mV2Version.V29);
        }
    }

    public class Encs3mV3V30DefaultSetting : Encs3mV2DefaultSetting
    {
        public override List<string> GetDefaultSetting()
        {
            return FromPrevious(new Encs3mV3V29DefaultSetting(), V3(Encs3mV2Version.V29), V3(Encs3mV2Version.V30), Encs3mV2Version.V30);
        }
    }

    public class Encs3mV3V31DefaultSetting : Encs3mV2DefaultSetting
    {
        public override List<string> GetDefaultSetting()
        {
            return FromPrevious(new Encs3mV3V30DefaultSetting(), V3(Encs3mV2Version.V30), V3(Encs3mV2Version.V31), Encs3mV2Version.V31);
        }
    }

    public class Encs3mV3V32DefaultSetting : Encs3mV2DefaultSetting
    {
        public override List<string> GetDefaultSetting()
        {
            return FromPrevious(new Encs3mV3V31DefaultSetting(), V3(Encs3mV2Version.V31), V3(Encs3mV2Version.V32), Encs3mV2Version.V32);
        }
    }
}
