/*
 * A chain of error-code translator classes, one for each version from V2 to V16, where each class
 * derives from the class for the previous version. This makes every versioned translator usable
 * wherever the base Encs3mV2ErrorCodeTranslator is expected. None of the classes declares any
 * members, so every version behaves exactly like the base.
 */
namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    /// <summary>
    /// Root of the chain; it declares no members of its own.
    /// </summary>
    public class Encs3mV2ErrorCodeTranslator
    {

    }

    /// <summary>
    /// Each later class names the previous version's class as its base, so V16 inherits through
    /// every class down to this root.
    /// </summary>
    public class Encs3mV2V2ErrorCodeTranslator : Encs3mV2ErrorCodeTranslator
    {

    }

    public class Encs3mV2V3ErrorCodeTranslator : Encs3mV2V2ErrorCodeTranslator
    {

    }

    public class Encs3mV2V4ErrorCodeTranslator : Encs3mV2V3ErrorCodeTranslator
    {

    }

    public class Encs3mV2V5ErrorCodeTranslator : Encs3mV2V4ErrorCodeTranslator
    {

    }

    public class Encs3mV2V6ErrorCodeTranslator : Encs3mV2V5ErrorCodeTranslator
    {

    }

    public class Encs3mV2V7ErrorCodeTranslator : Encs3mV2V6ErrorCodeTranslator
    {

    }

    public class Encs3mV2V8ErrorCodeTranslator : Encs3mV2V7ErrorCodeTranslator
    {

    }

    public class Encs3mV2V9ErrorCodeTranslator : Encs3mV2V8ErrorCodeTranslator
    {

    }

    public class Encs3mV2V10ErrorCodeTranslator : Encs3mV2V9ErrorCodeTranslator
    {

    }

    public class Encs3mV2V11ErrorCodeTranslator : Encs3mV2V10ErrorCodeTranslator
    {

    }

    public class Encs3mV2V12ErrorCodeTranslator : Encs3mV2V11ErrorCodeTranslator
    {

    }

    public class Encs3mV2V13ErrorCodeTranslator : Encs3mV2V12ErrorCodeTranslator
    {

    }

    public class Encs3mV2V14ErrorCodeTranslator : Encs3mV2V13ErrorCodeTranslator
    {

    }

    public class Encs3mV2V15ErrorCodeTranslator : Encs3mV2V14ErrorCodeTranslator
    {

    }

    public class Encs3mV2V16ErrorCodeTranslator : Encs3mV2V15ErrorCodeTranslator
    {

    }
}
