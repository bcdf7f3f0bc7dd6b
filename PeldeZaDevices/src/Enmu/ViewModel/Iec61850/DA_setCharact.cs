/*
 * Builds the choice list for an enumerated curve-characteristic attribute, where every entry pairs
 * a short name with a longer description. The three-argument constructor only forwards to the
 * four-argument one with mandatory set to false. The four-argument constructor first hands all
 * arguments to the base constructor and then assigns ListValues, so the list is in place once
 * construction finishes. The descriptions add detail to some names: the definable curves name
 * their formula inputs, the vendor curves mention their point pairs, and value 5 is marked as the
 * default. The constructor itself sets no current value, so that default appears only as text.
 */
using System.Collections.Generic;

namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
    /// <summary>
    /// Enumerated attribute selecting a protection curve characteristic.
    /// </summary>
    public class DA_setCharact : DA_ENUMERATED
    {
        /// <summary>
        /// Forwards with mandatory set to false, so the attribute is optional. Both constructors
        /// therefore end with the same 48-entry list.
        /// </summary>
        public DA_setCharact(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false)
        {
        }

        /// <summary>
        /// The list holds 48 entries, and each entry's value is one more than its position in the
        /// list.
        /// </summary>
        public DA_setCharact(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory)
            : base(parentNode, fc, name, mandatory)
        {
            // Position 0 carries value 1 and position 47 carries value 48, so no value 0 exists. A
            // stored value n is found at position n-1, so reading the value as a position would
            // select the wrong curve, for example value 5 would land on "Long-Time Extremely
            // Inverse" instead of "ANSI Definite Time". Values 1 to 5 are the ANSI curves, 6 to 8
            // the long-time curves and 9 to 15 the IEC curves. Value 16 is reserved. Values 17 to
            // 32 are definable curves given by a formula, and values 33 to 48 are vendor-specific
            // curves given by n pairs of points. When adding an entry, keep this offset of one
            // between position and value, and keep the ordinal equal to the value.
            ListValues = new List<EnumDescriptor>()
            {
                        new EnumDescriptor(0, 1, 1, "ANSI Extremely Inverse", "ANSI Extremely Inverse") ,
                new EnumDescriptor(1, 2, 2, "ANSI Very Inverse", "ANSI Very Inverse") ,
                        new EnumDescriptor(2, 3, 3, "ANSI Normal Inverse", "ANSI Normal Inverse") ,
                new EnumDescriptor(3, 4, 4, "ANSI Moderately Inverse", "ANSI Moderately Inverse") ,
                        new EnumDescriptor(4, 5, 5, "ANSI Definite Time", "ANSI Definite Time (Definite Time Over Current = default)") ,
                new EnumDescriptor(5, 6, 6, "Long-Time Extremely Inverse", "Long-Time Extremely Inverse") ,
                        new EnumDescriptor(6, 7, 7, "Long-Time Very Inverse", "Long-Time Very Inverse") ,
                new EnumDescriptor(7, 8, 8, "Long-Time Inverse", "Long-Time Inverse") ,
                        new EnumDescriptor(8, 9, 9, "IEC Normal Inverse", "IEC Normal Inverse") ,
                new EnumDescriptor(9, 10, 10, "IEC Very Inverse", "IEC Very Inverse") ,
                        new EnumDescriptor(10, 11, 11, "IEC Inverse", "IEC Inverse") ,
                new EnumDescriptor(11, 12, 12, "IEC Extremely Inverse", "IEC Extremely Inverse") ,
                        new EnumDescriptor(12, 13, 13, "IEC Short-Time Inverse", "IEC Short-Time Inverse") ,
                new EnumDescriptor(13, 14, 14, "IEC Long-Time Inverse", "IEC Long-Time Inverse") ,
                        new EnumDescriptor(14, 15, 15, "IEC Definite Time", "IEC Definite Time") ,
                new EnumDescriptor(15, 16, 16, "Reserved", "Reserved") ,
                        new EnumDescriptor(16, 17, 17, "Definable curve 1", "Definable curve 1 based on formula [x=f(y, A, B, C, D, E, F)]") ,
                new EnumDescriptor(17, 18, 18, "Definable curve 2", "Definable curve 2 based on formula [x=f(y, A, B, C, D, E, F)]") ,
                        new EnumDescriptor(18, 19, 19, "Definable curve 3", "Definable curve 3 based on formula [x=f(y, A, B, C, D, E, F)]") ,
                new EnumDescriptor(19, 20, 20, "Definable curve 4", "Definable curve 4 based on formula [x=f(y, A, B, C, D, E, F)]") ,
                        new EnumDescriptor(20, 21, 21, "Definable curve 5", "Definable curve 5 based on formula [x=f(y, A, B, C, D, E, F)]") ,
                new EnumDescriptor(21, 22, 22, "Definable curve 6", "Definable curve 6 based on formula [x=f(y, A, B, C, D, E, F)]") ,
                        new EnumDescriptor(22, 23, 23, "Definable curve 7", "Definable curve 7 based on formula [x=f(y, A, B, C, D, E, F)]") ,
                new EnumDescriptor(23, 24, 24, "Definable curve 8", "Definable curve 8 based on formula [x=f(y, A, B, C, D, E, F)]") ,
                        new EnumDescriptor(24, 25, 25, "Definable curve 9", "Definable curve 9 based on formula [x=f(y, A, B, C, D, E, F)]") ,
                new EnumDescriptor(25, 26, 26, "Definable curve 10", "Definable curve 10 based on formula [x=f(y, A, B, C, D, E, F)]") ,
                        new EnumDescriptor(26, 27, 27, "Definable curve 11", "Definable curve 11 based on formula [x=f(y, A, B, C, D, E, F)]") ,
                new EnumDescriptor(27, 28, 28, "Definable curve 12", "Definable curve 12 based on formula [x=f(y, A, B, C, D, E, F)]") ,
                        new EnumDescriptor(28, 29, 29, "Definable curve 13", "Definable curve 13 based on formula [x=f(y, A, B, C, D, E, F)]") ,
                new EnumDescriptor(29, 30, 30, "Definable curve 14", "Definable curve 14 based on formula [x=f(y, A, B, C, D, E, F)]") ,
                        new EnumDescriptor(30, 31, 31, "Definable curve 15", "Definable curve 15 based on formula [x=f(y, A, B, C, D, E, F)]") ,
                new EnumDescriptor(31, 32, 32, "Definable curve 16", "Definable curve 16 based on formula [x=f(y, A, B, C, D, E, F)]") ,
                        new EnumDescriptor(32, 33, 33, "Vendor specific curve 1", "Vendor specific curve 1 defined by n pairs (x, y)") ,
                new EnumDescriptor(33, 34, 34, "Vendor specific curve 2", "Vendor specific curve 2 defined by n pairs (x, y)") ,
                        new EnumDescriptor(34, 35, 35, "Vendor specific curve 3", "Vendor specific curve 3 defined by n pairs (x, y)") ,
                new EnumDescriptor(35, 36, 36, "Vendor specific curve 4", "Vendor specific curve 4 defined by n pairs (x, y)") ,
                        new EnumDescriptor(36, 37, 37, "Vendor specific curve 5", "Vendor specific curve 5 defined by n pairs (x, y)") ,
                new EnumDescriptor(37, 38, 38, "Vendor specific curve 6", "Vendor specific curve 6 defined by n pairs (x, y)") ,
                        new EnumDescriptor(38, 39, 39, "Vendor specific curve 7", "Vendor specific curve 7 defined by n pairs (x, y)") ,
                new EnumDescriptor(39, 40, 40, "Vendor specific curve 8", "Vendor specific curve 8 defined by n pairs (x, y)") ,
                        new EnumDescriptor(40, 41, 41, "Vendor specific curve 9", "Vendor specific curve 9 defined by n pairs (x, y)") ,
                new EnumDescriptor(41, 42, 42, "Vendor specific curve 10", "Vendor specific curve 10 defined by n pairs (x, y)") ,
                        new EnumDescriptor(42, 43, 43, "Vendor specific curve 11", "Vendor specific curve 11 defined by n pairs (x, y)") ,
                new EnumDescriptor(43, 44, 44, "Vendor specific curve 12", "Vendor specific curve 12 defined by n pairs (x, y)") ,
                        new EnumDescriptor(44, 45, 45, "Vendor specific curve 13", "Vendor specific curve 13 defined by n pairs (x, y)") ,
                new EnumDescriptor(45, 46, 46, "Vendor specific curve 14", "Vendor specific curve 14 defined by n pairs (x, y)") ,
                        new EnumDescriptor(46, 47, 47, "Vendor specific curve 15", "Vendor specific curve 15 defined by n pairs (x, y)") ,
                new EnumDescriptor(47, 48, 48, "Vendor specific curve 16", "Vendor specific curve 16 defined by n pairs (x, y)") ,

            };
        }


    }
}
