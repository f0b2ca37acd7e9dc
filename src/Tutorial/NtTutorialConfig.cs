/*
 * Declares integer tutorial identifiers as compile-time constants. Names with a chapter prefix
 * take values from 1000 to 1030, and the named groups take values from 2001 to 2030. No two
 * constants share a value. Values do not follow declaration order, so look up the exact number
 * rather than inferring it from a neighbouring name. Because these are const fields, callers
 * compile the numbers in, and a changed value only reaches other assemblies once they are rebuilt.
 */
namespace Tutorial
{
    /// <summary>
    /// Holds only constants, so the class is used through its name and never needs an instance.
    /// </summary>
    public class NtTutorialConfig
    {
        public const int PRE_CHATER1_01 = 1000;
        public const int PRE_CHATER1_02 = 1001;
        public const int PRE_CHATER1_03 = 1002;
        public const int PRE_CHATER1_04 = 1003;
        public const int PRE_CHATER1_05 = 1004;
        public const int PRE_CHATER1_06 = 1005;
        public const int PRE_CHATER1_07 = 1006;
        /// <summary>
        /// These four sub-steps use 1015 to 1018, which come after PRE_CHATER2_15 (1014), not right
        /// after PRE_CHATER1_07 (1006).
        /// </summary>
        public const int PRE_CHATER1_07_01 = 1015;
        public const int PRE_CHATER1_07_02 = 1016;
        public const int PRE_CHATER1_07_03 = 1017;
        public const int PRE_CHATER1_07_04 = 1018;
        public const int PRE_CHATER1_08 = 1007;
        public const int PRE_CHATER1_09 = 1008;
        public const int PRE_CHATER1_10 = 1009;
        public const int PRE_CHATER2_12 = 1011;
        public const int PRE_CHATER2_13 = 1012;
        public const int PRE_CHATER2_14 = 1013;
        public const int PRE_CHATER2_15 = 1014;
        public const int PRE_CHATER2_16 = 1019;
        public const int PRE_CHATER2_17 = 1020;
        public const int PRE_CHATER2_18 = 1021;
        public const int PRE_CHATER2_19 = 1022;
        public const int PRE_CHATER2_20 = 1023;
        public const int PRE_CHATER2_21 = 1024;
        public const int PRE_CHATER2_22 = 1025;
        /// <summary>
        /// PRE_CHATER3_11 is 1010, which falls between the chapter 1 and chapter 2 values, while
        /// the rest of chapter 3 starts at 1026.
        /// </summary>
        public const int PRE_CHATER3_11 = 1010;
        public const int PRE_CHATER3_12 = 1026;
        public const int PRE_CHATER3_13 = 1027;
        public const int PRE_CHATER3_14 = 1028;
        public const int PRE_CHATER3_15 = 1029;
        public const int PRE_CHATER3_16 = 1030;
        /// <summary>
        /// The named groups start a separate 2000 range. Most follow declaration order from 2001
        /// upward.
        /// </summary>
        public const int PRE_ELF_1 = 2001;
        public const int PRE_ELF_2 = 2002;
        public const int PRE_ELF_3 = 2003;
        public const int PRE_ELF_4 = 2004;
        public const int PRE_ROYAL_1 = 2005;
        public const int PRE_ROYAL_2 = 2006;
        /// <summary>
        /// PRE_ROYAL_3 is 2026. It sits after PRE_BISHOP_3 (2025) in value, not next to PRE_ROYAL_2
        /// (2006).
        /// </summary>
        public const int PRE_ROYAL_3 = 2026;
        public const int PRE_Witch_1 = 2007;
        public const int PRE_Witch_2 = 2008;
        public const int PRE_DRAGON_1 = 2009;
        public const int PRE_DRAGON_2 = 2010;
        public const int PRE_DRAGON_3 = 2011;
        public const int PRE_DRAGON_4 = 2012;
        public const int PRE_LUNA_1 = 2013;
        public const int PRE_LUNA_2 = 2014;
        public const int PRE_LUNA_3 = 2015;
        public const int PRE_LUNA_4 = 2016;
        public const int PRE_LUNA_5 = 2017;
        public const int PRE_VAMPIRE_1 = 2018;
        public const int PRE_VAMPIRE_2 = 2019;
        public const int PRE_VAMPIRE_3 = 2020;
        public const int PRE_VAMPIRE_4 = 2021;
        public const int PRE_VAMPIRE_5 = 2022;
        public const int PRE_BISHOP_1 = 2023;
        public const int PRE_BISHOP_2 = 2024;
        public const int PRE_BISHOP_3 = 2025;
        public const int PRE_NEMESI_1 = 2027;
        public const int PRE_NEMESI_2 = 2028;
        public const int PRE_NEMESI_3 = 2029;
        public const int PRE_NEMESI_4 = 2030;
    }
}
