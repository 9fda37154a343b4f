/*
 * Turns two short text codes into fixed Guid values for a job-type option, and holds a table of
 * fixed Guids that name individual options. JobTypeOption overrides only the string overload of
 * SetValue, so text becomes a Guid by exact match and by nothing else. OptionTypeGuids has no
 * behaviour and only exposes readonly Guid fields as named constants.
 */
using System;


namespace Renlerix.Utility.Options
{
    public class JobTypeOption : GuidOption
    {
        /// <summary>
        /// Matching uses string equality, so it is exact and case-sensitive. "xi" or " XI" fall
        /// through to the last branch, and so does null, because == on strings handles null without
        /// throwing.
        /// </summary>
        public override void SetValue(string val)
        {
            if (val == "XI")
            {
                // Guid(string) accepts this brace-wrapped format. A malformed literal here would
                // throw FormatException when this line runs, not at compile time.
                this.mValue = new Guid("{06917F4A-598A-4d54-AE6F-1697ACDFDBB8}");
            }
            else if (val == "AI")
            {
                this.mValue = new Guid("{33281664-5717-486f-861F-4F8114F242B8}");
            }
            else
            {
                // Any other input sets Guid.Empty instead of keeping the previous value, so an
                // unknown code clears the option.
                this.mValue = Guid.Empty;
            }
        }
    }

    /// <summary>
    /// The fields are static readonly rather than const because a Guid cannot be a compile-time
    /// constant. Each one is parsed once, when the type is initialized.
    /// </summary>
    public class OptionTypeGuids
    {
        public static readonly Guid NameGuid = new Guid("{1070F0EC-DC17-4ae2-9660-389658049445}");
        public static readonly Guid DescriptionGuid = new Guid("{3958E23F-29B7-426b-9C1C-05DE67224EDB}");
        public static readonly Guid JobTypeGuid = new Guid("{81EB5545-BC96-4102-9353-8A7F7162E058}");
        public static readonly Guid GroupIdGuid = new Guid("{F5EEEE9D-9B23-4190-B08F-F9FFFCF37CF4}");
        public static readonly Guid HoldLastFrameGuid = new Guid("{DBB27FCC-DFB1-40f1-A964-D0431BFAE39B}");
        public static readonly Guid RegionOfInterestGuid = new Guid("{8CFA4B68-7C9D-4418-8C90-5C719DDC952F}");
        public static readonly Guid ExpirationDateGuid = new Guid("{3F286C37-4EAC-4133-ACF9-A710D71C2DBA}");
        public static readonly Guid JobFolderGuid = new Guid("{F6308A46-BD77-44f8-8832-3A7A2965ED6C}");
        public static readonly Guid StartFileGuid = new Guid("{A7CF0B28-44C8-4ea0-AAD9-BD1BA85272B1}");
        public static readonly Guid EndFileGuid = new Guid("{A065B280-BFF8-4a5b-9887-CB2DAA040BEB}");
        public static readonly Guid StampFramesGuid = new Guid("{F532BD70-7EE0-4fe3-93BD-3780DB240648}");
        public static readonly Guid InvertFieldsGuid = new Guid("{87026FE4-20C0-4977-8E8B-C956B89AB7DE}");
        public static readonly Guid CreateGroupGuid = new Guid("{E2769369-45DC-4312-876D-6115AB78CF86}");
        public static readonly Guid AlphaCompressionGuid = new Guid("{70CE4761-F17E-4b5a-B18E-2C4EB63F5EE5}");
        public static readonly Guid VideoCompressionGuid = new Guid("{B553FC58-A8C7-4645-914B-1CF5B3CB9A90}");
        public static readonly Guid AlphaInSeperateFile = new Guid("{E90AD710-4B60-4a37-9E5D-E4B232FFFAC0}");
        public static readonly Guid StoreVideoAlphaSideGuid = new Guid("{36408027-F97E-4166-9C4C-B5CEAA54CB76}");
        public static readonly Guid BitDepthGuid = new Guid("{F49EC155-AFE5-485e-B9B7-5080B0EB3562}");
        public static readonly Guid VideoStandardGuid = new Guid("{05E7EA1D-D4D9-4ee9-87B0-0616C6851CB6}");
        public static readonly Guid FileContentGuid = new Guid("{8DEBD5ED-132B-4009-8533-9F8D89C971AD}");
        public static readonly Guid CompressionEnabledGuid = new Guid("{FDD2124E-E476-428c-A3F9-5CF03275867B}");
        public static readonly Guid PriorityTypeGuid = new Guid("{EDA4DF82-044F-48DD-8B95-1333E1333829}");
        public static readonly Guid ThumbnailFrameGuid = new Guid("{6B8C1E14-F11B-41B9-882B-F2B6E479542C}");
        public static readonly Guid CamioVirtualChannelGuid = new Guid("{5C515759-EF29-4ADA-A4E5-A4874F65FFCF}");
        public static readonly Guid LoopEnabledGuid = new Guid("{D1245A86-B1B1-4FD2-918E-D5AE842BA181}");
        public static readonly Guid LoopInGuid = new Guid("{DEA7C54C-307D-4B40-B43C-AD2B64044395}");
        public static readonly Guid LoopOutGuid = new Guid("{64828895-B5A5-493A-B85E-8563BA8CC9BA}");
        public static readonly Guid AudioTrackGuid = new Guid("{5D1876C5-2B03-4C6F-A254-B0EE6143CD02}");
    }
}
