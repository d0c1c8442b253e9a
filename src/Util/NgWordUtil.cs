// The game's NG-word check for player names, against the client NG-word master table (m_ng_word_client).
using System.Collections;
using Game.Common.MasterEntities;

namespace Game.Util
{
    public static class NgWordUtil
    {
        /// <summary>
        /// True when the text contains any word of the table (values are MNgWordClient rows),
        /// ignoring case; empty words and a missing table match nothing.
        /// </summary>
        public static bool IsTextNg(string text, Hashtable ngWordClientHb)
        {
            if (string.IsNullOrEmpty(text) || ngWordClientHb == null)
            {
                return false;
            }
            string lowerText = text.ToLowerInvariant();
            foreach (DictionaryEntry entry in ngWordClientHb)
            {
                MNgWordClient ngWord = entry.Value as MNgWordClient;
                if (ngWord == null || string.IsNullOrEmpty(ngWord.word_text))
                {
                    continue;
                }
                if (lowerText.Contains(ngWord.word_text.ToLowerInvariant()))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
