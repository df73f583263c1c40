/*
 * Holds IntelliSense switches that start enabled with lower-case suggestions and can be
 * overwritten from another instance.
 */
namespace ZalraNia.Contract
{
    public class IntelliSenseSettings
    {
        public IntelliSenseSettings()
        {
            Enable = true;
            LowerCaseSuggestions = true;
        }
        public bool? Enable { get; set; }
        public bool? LowerCaseSuggestions { get; set; }
        public void UpdateSettings(IntelliSenseSettings settings)
        {

            // A null argument leaves the current values unchanged. Null properties inside a
            // non-null argument are copied as null.
            if (settings != null)
            {
                Enable = settings.Enable;

                LowerCaseSuggestions = settings.LowerCaseSuggestions;
            }
        }
    }
}
