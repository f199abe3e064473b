/*
 * Holds a fixed row-fetch limit of 100 as a user preference.
 */
namespace IBM.Data.Tools.Explorer
{
    public class GlobalUserPreference
    {
        // user values
        public const int maxRowsToFetch = 100;
        
    }
}
