using System;

namespace CyraNia.Blazor.Common
{
    /// <summary>
    /// Values run from 1 to 77 with no gaps and no zero, so an unset field holds 0, which matches
    /// no member. Changing a value changes which size a stored number selects. Sizes read as width
    /// by height, and each rotated member swaps the two: A4 is 210 x 297 mm, and
    /// Template_A4_Rotated is 297 x 210 mm. Each A size is the previous one halved across its long
    /// side, so A0 at 841 x 1189 mm gives A1 at 594 x 841 mm. Every A sheet keeps a ratio near
    /// 1.414, since 297 / 210 = 1.414. ISO and JIS B sizes are separate members with different
    /// dimensions: B0 is 1000 x 1414 mm as ISO and 1030 x 1456 mm as JIS. The C, D and E sheets
    /// double in the same way: C is 17 x 22 in, D is 22 x 34 in and E is 34 x 44 in.
    /// Template_Ledger at 17 x 11 in is Template_Tabloid at 11 x 17 in turned sideways. Inch sizes
    /// convert at 25.4 mm per inch, so Letter at 8 1/2 x 11 in is 215.9 x 279.4 mm.
    /// Template_Envelope and Template_Envelope_DL describe the same 110 x 220 mm size under two
    /// distinct values.
    /// </summary>
    public enum ICImageSizeTemplate
    {
        /// <summary>
        /// 9 x 11 in.
        /// </summary>
        Template_9x11 = 1,
        /// <summary>
        /// 10 x 11 in.
        /// </summary>
        Template_10x11 = 2,
        /// <summary>
        /// 10 x 14 in.
        /// </summary>
        Template_10x14 = 3,
        /// <summary>
        /// 12 x 11 in.
        /// </summary>
        Template_12x11 = 4,
        /// <summary>
        /// 15 x 11 in.
        /// </summary>
        Template_15x11 = 5,
        /// <summary>
        /// A0 sheet, 841 x 1189 mm.
        /// </summary>
        Template_A0 = 6,
        /// <summary>
        /// A1 sheet, 594 x 841 mm.
        /// </summary>
        Template_A1 = 7,
        /// <summary>
        /// A2 sheet, 420 x 594 mm.
        /// </summary>
        Template_A2 = 8,
        /// <summary>
        /// A3 sheet, 297 x 420 mm.
        /// </summary>
        Template_A3 = 9,
        /// <summary>
        /// A3 extra sheet, 322 x 445 mm.
        /// </summary>
        Template_A3_Extra = 10,
        /// <summary>
        /// A3 rotated sheet, 420 x 297 mm.
        /// </summary>
        Template_A3_Rotated = 11,
        /// <summary>
        /// A4 sheet, 210 x 297 mm.
        /// </summary>
        Template_A4 = 12,
        /// <summary>
        /// A4 extra sheet, 236 x 322 mm.
        /// </summary>
        Template_A4_Extra = 13,
        /// <summary>
        /// A4 plus sheet, 210 x 330 mm.
        /// </summary>
        Template_A4_Plus = 14,
        /// <summary>
        /// A4 rotated sheet, 297 x 210 mm.
        /// </summary>
        Template_A4_Rotated = 15,
        /// <summary>
        /// A5 sheet, 148 x 210 mm.
        /// </summary>
        Template_A5 = 16,
        /// <summary>
        /// A5 extra sheet, 174 x 235 mm.
        /// </summary>
        Template_A5_Extra = 17,
        /// <summary>
        /// A5 rotated sheet, 210 x 148 mm.
        /// </summary>
        Template_A5_Rotated = 18,
        /// <summary>
        /// A6 sheet, 105 x 148 mm.
        /// </summary>
        Template_A6 = 19,
        /// <summary>
        /// A6 rotated sheet, 148 x 105 mm.
        /// </summary>
        Template_A6_Rotated = 20,
        /// <summary>
        /// B0 (ISO) sheet, 1000 x // = 1414 mm.
        /// </summary>
        Template_B0_ISO_1000x1414mm = 21,
        /// <summary>
        /// B0 (JIS) sheet, 1030 x // = 1456 mm.
        /// </summary>
        Template_B0_JIS_1030x1456mm = 22,
        /// <summary>
        /// B1 (ISO) sheet, 707 x // = 1000 mm.
        /// </summary>
        Template_B1_ISO_707x1000mm = 23,
        /// <summary>
        /// B1 (JIS) sheet, 728 x // = 1030 mm.
        /// </summary>
        Template_B1_JIS_728x1030mm = 24,
        /// <summary>
        /// B2 (ISO) sheet, 500 x // = 707 mm.
        /// </summary>
        Template_B2_ISO_500x707mm = 25,
        /// <summary>
        /// B2 (JIS) sheet, 515 x // = 728 mm.
        /// </summary>
        Template_B2_JIS_515x728mm = 26,
        /// <summary>
        /// B3 (ISO) sheet, 353 x // = 500 mm.
        /// </summary>
        Template_B3_ISO_353x500mm = 27,       
        /// <summary>
        /// B3 (JIS) sheet, 364 x // = 515 mm.
        /// </summary>
        Template_B3_JIS_364x515mm = 28,       
        /// <summary>
        /// B4 (ISO) sheet, 250 x 353 mm.
        /// </summary>
        Template_B4_ISO = 29,       
        /// <summary>
        /// B4 (JIS) sheet, 257 x // = 364 mm.
        /// </summary>
        Template_B4_JIS = 30,
        /// <summary>
        /// B4 (JIS) rotated sheet, 364 x // = 257 mm.
        /// </summary>
        Template_B4_JIS_Rotated = 31,
        /// <summary>
        /// B5 (JIS) sheet, 182 x // = 257 mm.
        /// </summary>
        Template_B5_JIS = 32,
        /// <summary>
        /// B5 (JIS) rotated sheet, 257 x // = 182 mm.
        /// </summary>
        Template_B5_JIS_Rotated = 33,
        /// <summary>
        /// B6 (JIS) sheet, 128 x // = 182 mm.
        /// </summary>
        Template_B6_JIS = 34,
        /// <summary>
        /// B6 (JIS) rotated sheet, 182 x // = 128 mm.
        /// </summary>
        Template_B6_JIS_Rotated = 35,
        /// <summary>
        /// C size sheet, 17 x 22 in.
        /// </summary>
        Template_C_size_sheet = 36,
        /// <summary>
        /// D size sheet, 22 x 34 in.
        /// </summary>
        Template_D_size_sheet = 37,
        /// <summary>
        /// E size sheet, 34 x 44 in.
        /// </summary>
        Template_E_size_sheet = 38,
        /// <summary>
        /// Envelope, 110 x // = 220 mm.
        /// </summary>
        Template_Envelope = 39,
        /// <summary>
        /// Envelope #9, 3 7/8 x 8 7/8 in.
        /// </summary>
        Template_Envelope_9 = 40,
        /// <summary>
        /// Envelope #10, 4 1/8 x 9 1/2 in.
        /// </summary>
        Template_Envelope_10 = 41,
        /// <summary>
        /// Envelope #11, 4 1/2 x 10 3/8 in.
        /// </summary>
        Template_Envelope_11 = 42,
        /// <summary>
        /// Envelope #12, 4 3/4 x 11 in.
        /// </summary>
        Template_Envelope_12 = 43,
        /// <summary>
        /// Envelope #14, 5 x 11 1/2 in.
        /// </summary>
        Template_Envelope_14 = 44,
        /// <summary>
        /// Envelope DL, 110 x // = 220 mm.
        /// </summary>
        Template_Envelope_DL = 45,
        /// <summary>
        /// Envelope C3, 324 x // = 458 mm.
        /// </summary>
        Template_Envelope_C3 = 46,
        /// <summary>
        /// Envelope C4, 229 x // = 324 mm.
        /// </summary>
        Template_Envelope_C4 = 47,
        /// <summary>
        /// Envelope C5, 162 x // = 229 mm.
        /// </summary>
        Template_Envelope_C5 = 48,
        /// <summary>
        /// Envelope C6, 114 x 162 mm.
        /// </summary>
        Template_Envelope_C6 = 49,
        /// <summary>
        /// Envelope C65, 114 x 229 mm.
        /// </summary>
        Template_Envelope_C65 = 50,
        /// <summary>
        /// Envelope B4, 250 x // = 353 mm.
        /// </summary>
        Template_Envelope_B4 = 51,
        /// <summary>
        /// Envelope B5, 176 x 250 mm.
        /// </summary>
        Template_Envelope_B5 = 52,
        /// <summary>
        /// Envelope B6, 176 x 125 mm.
        /// </summary>
        Template_Envelope_B6 = 53,
        /// <summary>
        /// Envelope 3 5/8 x 6 1/2 in.
        /// </summary>
        Template_Envelope_Monarch = 54,
        /// <summary>
        /// Envelope 5 x 5 1/2 in.
        /// </summary>
        Template_Envelope_Invite = 55,
        /// <summary>
        /// Executive, 7 1/2 x // = 10 1/2 in.
        /// </summary>
        Template_Executive = 56,
        /// <summary>
        /// Folio, 8 1/2 x // = 13 in.
        /// </summary>
        Template_Folio = 57,
        /// <summary>
        /// F size sheet, 28 x 40 in.
        /// </summary>
        Template_F_size_sheet = 58,
        /// <summary>
        /// Japanese Postcard, 100 x // = 148 mm.
        /// </summary>
        Template_Japanese_Postcard = 59,
        /// <summary>
        /// Japanese Double Postcard, 148 x // = 200 mm.
        /// </summary>
        Template_Japanese_Double_Postcard = 60,
        /// <summary>
        /// Ledger, 17 x 11 in.
        /// </summary>
        Template_Ledger = 61,
        /// <summary>
        /// Legal, 8 1/2 x 14 in.
        /// </summary>
        Template_Legal = 62,
        /// <summary>
        /// Legal extra sheet, 9 275 x // = 15 in.
        /// </summary>
        Template_Legal_Extra = 63,
        /// <summary>
        /// Letter, 8 1/2 x 11 in.
        /// </summary>
        Template_Letter = 64,
        /// <summary>
        /// Letter plus sheet, 8 1/2 x 12.69 in.
        /// </summary>
        Template_Letter_Plus = 65,
        /// <summary>
        /// Letter extra sheet, 9 275 x // = 12 in.
        /// </summary>
        Template_Letter_Extra = 66,
        /// <summary>
        /// Quarto, 8.5 x // = 10.83 in.
        /// </summary>
        Template_Quarto = 67,
        /// <summary>
        /// Square sheet, 64 x 64 mm.
        /// </summary>
        Template_Square_64x64mm = 68,
        /// <summary>
        /// Square sheet, 128 x 128 mm.
        /// </summary>
        Template_Square_128x128mm = 69,
        /// <summary>
        /// Square sheet, 256 x 256 mm.
        /// </summary>
        Template_Square_256x256mm = 70,
        /// <summary>
        /// Square sheet, 512 x 512 mm.
        /// </summary>
        Template_Square_512x512mm = 71,
        /// <summary>
        /// Statement, 5 1/2 x 8 1/2 in.
        /// </summary>
        Template_Statement = 72,
        /// <summary>
        /// SuperA, 8.94 x // = 14 in sheet.
        /// </summary>
        Template_SuperA = 73,
        /// <summary>
        /// SuperB, 13 x 19 in sheet.
        /// </summary>
        Template_SuperB = 74,
        /// <summary>
        /// Tabloid, 11 x 17 in.
        /// </summary>
        Template_Tabloid = 75,
        /// <summary>
        /// Tabloid extra sheet, 12 x 18 in.
        /// </summary>
        Template_Tabloid_Extra = 76,
        /// <summary>
        /// US Std Fanfold, 14 7/8 x // = 11 in.
        /// </summary>
        Template_US_Std_Fanfold = 77
    }
}
