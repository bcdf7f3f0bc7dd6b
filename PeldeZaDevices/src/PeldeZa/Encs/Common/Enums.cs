/*
 * Declares shared IEC 61850 enums for input proxy states, block data structures, mapping parameter
 * kinds, importer types and control block types.
 */
using System.ComponentModel;

namespace PeldeZa.Encs.Common
{
    public enum Iec61850InputParameterProxyTypeEnum
    {
        NotSet = 0,
        New = 1,
        Set = 2,
        UnUse = 3
    }

    /// <summary>
    /// s121 is 0 and the default.
    /// </summary>
    public enum BlockDataStructure
    {
        [Description("121")]
        s121,
        [Description("232")]
        s232
    }

    public enum Iec61850MappingParameterTypeEnum
    {
        DI = 0,
        AI = 1,
        DO = 2
    }


    public enum Iec61850FileImporterType
    {
        goose = 0,
        mms
    }


    public enum Iec61850SelectedControlBlockType
    {
        GOOSE,
        REPORT
    }

}
