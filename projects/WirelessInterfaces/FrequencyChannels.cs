/*
 * Builds a shared lookup from channel number to a decimal text label. initFrequencyChannels fills
 * the public static dictionary with keys 1 through 36. Nothing fills it before that method runs,
 * so any reader before the first call sees an empty dictionary.
 */
using System;
using System.Collections.Generic;



namespace Honeywell.WirelessTool.WirelessInterfaces
{
    public static class FrequencyChannels
    {
        /// <summary>
        /// One instance is shared by every caller, and any caller can write to it. The values are
        /// strings, so callers must parse them before doing arithmetic.
        /// </summary>
        public static Dictionary<int, string> dctFrequencyDictionary = new Dictionary<int, string>();

        /// <summary>
        /// Call it once. On a second call the first Add finds key 1 already present, so
        /// Dictionary.Add throws ArgumentException and nothing more is added.
        /// </summary>
        public static void initFrequencyChannels()
        {
            // Keys start at 1, not 0. The post-increment passes the current value and then
            // advances it, so the first entry gets 1 and the last gets 36.
            Int32 iIndex = 1;
            dctFrequencyDictionary.Add(iIndex++, "907.45");
            dctFrequencyDictionary.Add(iIndex++, "907.8");
            dctFrequencyDictionary.Add(iIndex++, "908.15");
            dctFrequencyDictionary.Add(iIndex++, "908.5");
            dctFrequencyDictionary.Add(iIndex++, "908.85");
            dctFrequencyDictionary.Add(iIndex++, "909.2");
            dctFrequencyDictionary.Add(iIndex++, "909.55");
            dctFrequencyDictionary.Add(iIndex++, "909.9");
            dctFrequencyDictionary.Add(iIndex++, "910.25");
            dctFrequencyDictionary.Add(iIndex++, "910.6");
            dctFrequencyDictionary.Add(iIndex++, "910.95");
            dctFrequencyDictionary.Add(iIndex++, "911.3");
            dctFrequencyDictionary.Add(iIndex++, "911.65");
            dctFrequencyDictionary.Add(iIndex++, "912");
            dctFrequencyDictionary.Add(iIndex++, "912.35");
            dctFrequencyDictionary.Add(iIndex++, "912.7");
            dctFrequencyDictionary.Add(iIndex++, "913.05");
            dctFrequencyDictionary.Add(iIndex++, "913.4");
            // Through key 18 ("913.4"), adjacent labels differ by 0.35. Key 19 jumps to "916.35",
            // so no single formula converts between key and label across the whole table.
            dctFrequencyDictionary.Add(iIndex++, "916.35");
            dctFrequencyDictionary.Add(iIndex++, "916.7");
            dctFrequencyDictionary.Add(iIndex++, "917.05");
            dctFrequencyDictionary.Add(iIndex++, "917.4");
            dctFrequencyDictionary.Add(iIndex++, "917.75");
            dctFrequencyDictionary.Add(iIndex++, "918.1");
            dctFrequencyDictionary.Add(iIndex++, "918.45");
            dctFrequencyDictionary.Add(iIndex++, "918.8");
            dctFrequencyDictionary.Add(iIndex++, "919.15");
            dctFrequencyDictionary.Add(iIndex++, "919.5");
            dctFrequencyDictionary.Add(iIndex++, "919.85");
            dctFrequencyDictionary.Add(iIndex++, "920.2");
            dctFrequencyDictionary.Add(iIndex++, "920.55");
            dctFrequencyDictionary.Add(iIndex++, "920.9");
            dctFrequencyDictionary.Add(iIndex++, "921.25");
            dctFrequencyDictionary.Add(iIndex++, "921.6");
            dctFrequencyDictionary.Add(iIndex++, "921.95");
            dctFrequencyDictionary.Add(iIndex++, "922.3");
        }


    }
}
