/*
 * Lists the allowed line weights, with each enum value being the weight in hundredths of a
 * millimetre. For example, LineWeight025 = 25 stands for 0.25 mm, and LineWeight211 = 211 stands
 * for 2.11 mm, the top of the range given in the summary. This enum has no DataEnum attribute and
 * no stored constant names, so a member is identified by its numeric value.
 */
using Eldeza.DataEnum;
using Eldeza.Localization;
using Eldeza.ModelsRepository.BasicData.Resources;

namespace Eldeza.ModelsRepository.BasicData.Common.Enums
{
    /// <summary>
    /// Line weight
    /// Values are expressed in portions of a millimeter, i.e. [0...2.11]
    /// </summary>
    [LocalizeEnum(typeof(Strings), "LineWeight")]
    public enum LineWeight
    {
        /// <summary>
        /// Zero is the lower bound of the range.
        /// </summary>
        [LocalizeEnumMember("LineWeight000")]
        LineWeight000 = 0,
        
        /// <summary>
        /// Each member name pads its value to three digits, so 5 becomes LineWeight005, and each
        /// localization key repeats the member name exactly.
        /// </summary>
        [LocalizeEnumMember("LineWeight005")]
        LineWeight005 = 5,
        
        [LocalizeEnumMember("LineWeight009")]
        LineWeight009 = 9,
        
        [LocalizeEnumMember("LineWeight013")]
        LineWeight013 = 13,
        
        [LocalizeEnumMember("LineWeight015")]
        LineWeight015 = 15,
        
        [LocalizeEnumMember("LineWeight018")]
        LineWeight018 = 18,
        
        [LocalizeEnumMember("LineWeight020")]
        LineWeight020 = 20,
        
        [LocalizeEnumMember("LineWeight025")]
        LineWeight025 = 25,
        
        [LocalizeEnumMember("LineWeight030")]
        LineWeight030 = 30,
        
        [LocalizeEnumMember("LineWeight035")]
        LineWeight035 = 35,
        
        [LocalizeEnumMember("LineWeight040")]
        LineWeight040 = 40,
        
        [LocalizeEnumMember("LineWeight050")]
        LineWeight050 = 50,
        
        [LocalizeEnumMember("LineWeight053")]
        LineWeight053 = 53,
        
        [LocalizeEnumMember("LineWeight060")]
        LineWeight060 = 60,
        
        [LocalizeEnumMember("LineWeight070")]
        LineWeight070 = 70,
        
        [LocalizeEnumMember("LineWeight080")]
        LineWeight080 = 80,
        
        [LocalizeEnumMember("LineWeight090")]
        LineWeight090 = 90,
        
        [LocalizeEnumMember("LineWeight100")]
        LineWeight100 = 100,
        
        /// <summary>
        /// The values are not evenly spaced: 100 is followed by 106 and then 120, so arithmetic on
        /// weights can produce a value that has no member.
        /// </summary>
        [LocalizeEnumMember("LineWeight106")]
        LineWeight106 = 106,
        
        [LocalizeEnumMember("LineWeight120")]
        LineWeight120 = 120,
        
        [LocalizeEnumMember("LineWeight140")]
        LineWeight140 = 140,
        
        [LocalizeEnumMember("LineWeight158")]
        LineWeight158 = 158,
        
        [LocalizeEnumMember("LineWeight200")]
        LineWeight200 = 200,
        
        /// <summary>
        /// This is the largest member. Casting any integer above 211 to LineWeight yields a value
        /// with no named member.
        /// </summary>
        [LocalizeEnumMember("LineWeight211")]
        LineWeight211 = 211,
    }
}
