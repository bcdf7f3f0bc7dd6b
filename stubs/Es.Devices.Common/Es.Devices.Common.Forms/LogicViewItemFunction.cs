// Stand-in for Es.Devices.Common.Forms.LogicViewItemFunction of the maker's shared library (not
// shipped): what a block of a logic scheme does. The upper-case names are the same values under
// the names that other versions of the library used (Encs3mEX's viewer names them so).
namespace Es.Devices.Common.Forms
{
    public enum LogicViewItemFunction
    {
        Input,
        Or,
        And,
        Xor,
        Eq,
        RsFf,
        Timer,
        OR = Or,
        AND = And,
        XOR = Xor,
        CMP = Eq,
        RsTrigger = RsFf,
        TIMER = Timer
    }
}
