namespace EscapeEngine
{
    /// <summary>
    /// Tag constants.Do not use magic text
    /// </summary>
    public class TagConstants
    {
        public TagConstants()
        {
        }

        /// <summary>
        /// Static readonly rather than const, so other assemblies read the current value instead of
        /// an inlined copy.
        /// </summary>
        public static readonly string kMentorPanel = "MentorPanel";//MENTOR_PANEL
    }
}
