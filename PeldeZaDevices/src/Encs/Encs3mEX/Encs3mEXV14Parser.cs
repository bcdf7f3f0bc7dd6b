namespace PeldeZa.Devices.Encs.Encs3mEX
{
    /// <summary>
    /// V14 parser: the chain link between V13 and V15; V14 changed nothing in the model to view
    /// model mapping.
    /// </summary>
    public class Encs3mEXV14Parser : Encs3mEXV13Parser
    {
    }
}
