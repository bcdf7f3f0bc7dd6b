/*
 * Curve characteristics coded from 1 in declaration order: ANSI curves 1 to 5, long-time curves 6
 * to 8, IEC curves 9 to 15 and Reserved 16, then sixteen definable curves 17 to 32 and sixteen
 * vendor-specific curves 33 to 48.
 */
namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    public enum DA_setCharact_Value_Enum
    {
        AnsiExtremelyInverse = 1, 
        AnsiVeryInverse, 
        AnsiNormalInverse, 
        AnsiModeratelyInverse, 
        AnsiDefiniteTime, 
        Long_TimeExtremelyInverse, 
        Long_TimeVeryInverse, 
        Long_TimeInverse, 
        IecNormalInverse, 
        IecVeryInverse, 
        IecInverse, 
        IecExtremelyInverse, 
        IecShort_TimeInverse, 
        IecLong_TimeInverse, 
        IecDefiniteTime, 
        Reserved, 
        /// <summary>
        /// DefinableCurveN is N plus 16: DefinableCurve1 is 17 and DefinableCurve16 is 32.
        /// </summary>
        DefinableCurve1, 
        DefinableCurve2, 
        DefinableCurve3, 
        DefinableCurve4, 
        DefinableCurve5, 
        DefinableCurve6, 
        DefinableCurve7, 
        DefinableCurve8, 
        DefinableCurve9, 
        DefinableCurve10, 
        DefinableCurve11, 
        DefinableCurve12, 
        DefinableCurve13, 
        DefinableCurve14, 
        DefinableCurve15, 
        DefinableCurve16, 
        /// <summary>
        /// VendorSpecificCurveN is N plus 32: VendorSpecificCurve1 is 33 and VendorSpecificCurve16
        /// is 48.
        /// </summary>
        VendorSpecificCurve1, 
        VendorSpecificCurve2, 
        VendorSpecificCurve3, 
        VendorSpecificCurve4, 
        VendorSpecificCurve5, 
        VendorSpecificCurve6, 
        VendorSpecificCurve7, 
        VendorSpecificCurve8, 
        VendorSpecificCurve9, 
        VendorSpecificCurve10, 
        VendorSpecificCurve11, 
        VendorSpecificCurve12, 
        VendorSpecificCurve13,
        VendorSpecificCurve14, 
        VendorSpecificCurve15, 
        VendorSpecificCurve16, }


}
