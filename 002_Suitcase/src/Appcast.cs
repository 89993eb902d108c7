/*
 * Holds one update record as public fields with no behavior; the parameterless constructor leaves
 * every field at its default.
 */
using System;


namespace Suitcase
{   
    public class Appcast
    {
        public string title;
        public string description;
        public string updateTitle;
        public string releaseNotesURL;
        public string shortVersionString;
        public string updateURL;
        public UInt32 revision;
        public UInt32 length;

        public Appcast() { }
    }
}
