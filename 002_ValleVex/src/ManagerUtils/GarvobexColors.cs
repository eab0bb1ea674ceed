/*
 * Groups fixed AcColor values, each built from three integer components, into nested Primary,
 * Secondary, Automation and Accent classes for shared use.
 */
namespace ValleVex.ManagerUtils
{
    public static class GarvobexColors
    {
        public static class Primary
        {
            public static readonly AcColor Grey = new AcColor(66, 85, 99);
            public static readonly AcColor Yellow = new AcColor(255, 199, 44);
        }
        
        public static class Secondary
        {
            public static readonly AcColor DarkBlue = new AcColor(0, 30, 50);
            public static readonly AcColor ArcticBlue = new AcColor(218, 234, 242);
            public static readonly AcColor LightBlue = new AcColor(236, 244, 248);
            /// <summary>
            /// WarmGrey1 through WarmGrey5 rise in every component at each step, from (121,110,101)
            /// up to (245,244,242).
            /// </summary>
            public static readonly AcColor WarmGrey1 = new AcColor(121, 110, 101);
            public static readonly AcColor WarmGrey2 = new AcColor(188, 183, 178);
            public static readonly AcColor WarmGrey3 = new AcColor(215, 210, 203);
            public static readonly AcColor WarmGrey4 = new AcColor(235, 232, 229);
            public static readonly AcColor WarmGrey5 = new AcColor(245, 244, 242);
        }
        
        public static class Automation
        {
            /// <summary>
            /// ElectricGreen is the only field here without readonly, so an assignment anywhere
            /// changes its value for every later reader.
            /// </summary>
            public static AcColor ElectricGreen = new AcColor(134, 200, 188);
        }

        public static class Accent
        {
            public static readonly AcColor Violet1 = new AcColor(97, 44, 81);
            public static readonly AcColor LightBlue1 = new AcColor(72, 169, 197);
            public static readonly AcColor Red1 = new AcColor(183, 49, 44);
            public static readonly AcColor Orange1 = new AcColor(216, 96, 24);

            /// <summary>
            /// Each second-row Accent color shares the name of its first-row counterpart with the
            /// suffix 2 and is larger in every component, for example Red1 (183,49,44) against Red2
            /// (241,166,147).
            /// </summary>
            public static readonly AcColor Violet2 = new AcColor(194, 164, 183);
            public static readonly AcColor LightBlue2 = new AcColor(171, 211, 226);
            public static readonly AcColor Red2 = new AcColor(241, 166, 147);
            public static readonly AcColor Orange2 = new AcColor(243, 188, 123);
        }
    }
}
