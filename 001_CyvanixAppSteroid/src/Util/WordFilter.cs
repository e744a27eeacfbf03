/*
 * Checks text against NG word lists stored as TextAssets under Resources, and masks matches in
 * text. Each list is loaded once, split into one entry per line, and cached in a static dictionary
 * keyed by resource path. A list that is missing or empty is not cached, so it is tried again on
 * the next call. IsIncluding finds entries anywhere inside the text. IsMatching compares whole
 * tokens after splitting on punctuation, whitespace and camelCase boundaries. IsNG applies both
 * checks to the two configured list files, and Replace overwrites matches with asterisks.
 */
using UnityEngine;
using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;

namespace Cyvanix.AppSteroid.Util
{
    /// <summary>
    /// NGワードフィルター
    /// </summary>
    public class WordFilter
    {
        #region privates
        /// <summary>
        /// Every punctuation and whitespace character that IsMatching treats as a word break is
        /// turned into this character before splitting.
        /// </summary>
        private static readonly char Seperator = ' ';
        /// <summary>
        /// Shared by every method and keyed by resource path; entries are only ever added, never
        /// refreshed.
        /// </summary>
        private static Dictionary<string, string[]> wordsList = new Dictionary<string, string[]>();
        #endregion privates

        #region publics
        /// <summary>
        /// 文章の中にNGワードが含まれているかチェック
        /// </summary>
        /// <returns>存在するならTrue</returns>
        /// <param name="text">チェックするテキスト</param>
        /// <param name="wordListFile">NGワードリスト/Resources/xxx.txt</param>
        public static bool IsIncluding(string text, string wordListFile)
        {
            // Null or empty text returns false without loading any list.
            if (string.IsNullOrEmpty(text))
            {
                return false;
            }

            string[] words;
            if (!wordsList.ContainsKey(wordListFile))
            {
                words = LoadWordFilter(wordListFile);
                // A missing or empty list means nothing can match, and it is left out of the
                // cache.
                if (words == null || words.Length == 0)
                {
                    return false;
                }
                wordsList.Add(wordListFile, words);
            }
            else
            {
                words = wordsList[wordListFile];
            }

            foreach (string word in words)
            {
                // Blank lines from the file, such as an empty last line after a trailing newline,
                // are skipped.
                if (string.IsNullOrEmpty(word) || word.Length < 1)
                {
                    continue;
                }
                // Case-insensitive substring search under the current culture, so the entry "bad"
                // also matches "Badge".
                if (text.IndexOf(word, 0, System.StringComparison.CurrentCultureIgnoreCase) != -1)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// NGワードが含まれているか(全角/半角区別なし)
        /// </summary>
        /// <returns><c>true</c>, if ng was ised, <c>false</c> otherwise.</returns>
        /// <param name="text">Text.</param>
        public static bool IsNG(string text)
        {
            // List 0 is checked as whole tokens and list 1 as substrings, so
            // FASText.NgWordListFiles needs at least two entries; the first hit returns.
            if (IsMatching(text, FASText.NgWordListFiles[0]))
            {
                return true;
            }

            if (IsIncluding(text, FASText.NgWordListFiles[1]))
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// 文章の中にNGワードが含まれているかチェック y
        /// </summary>
        /// <returns>存在するならTrue</returns>
        /// <param name="text">チェックするテキスト</param>
        /// <param name="wordListFile">NGワードリスト/Resources/xxx.txt</param>
        public static bool IsMatching(string text, string wordListFile)
        {
            if (string.IsNullOrEmpty(text))
            {
                return false;
            }

            string[] words;
            if (!wordsList.ContainsKey(wordListFile))
            {
                words = LoadWordFilter(wordListFile);
                if (words == null || words.Length == 0)
                {
                    return false;
                }
                wordsList.Add(wordListFile, words);
            }
            else
            {
                words = wordsList[wordListFile];
            }

            // Punctuation is replaced on a copy so that neighbouring words split apart; "bad,word"
            // becomes the tokens "bad" and "word".
            string t = text;
            // 特殊文字はスペースに変換
            t = t.Replace(',', Seperator);
            t = t.Replace('.', Seperator);
            t = t.Replace('!', Seperator);
            t = t.Replace('?', Seperator);
            t = t.Replace('-', Seperator);
            t = t.Replace('_', Seperator);
            t = t.Replace('\'', Seperator);
            t = t.Replace('\"', Seperator);
            t = t.Replace('\n', Seperator);
            t = t.Replace('\r', Seperator);
            t = t.Replace('\t', Seperator);

            // Runs of separators produce empty tokens, and these never equal a non-empty entry.
            string[] splitedText = t.Split(Seperator);
            foreach (string tx in splitedText)
            {
                // "niceBadWord" becomes "nice", "Bad" and "Word", so the entry "bad" matches but
                // "badword" does not.
                string[] words2 = CamelSplit(tx);
                foreach (string txx in words2)
                {
                    foreach (string word in words)
                    {
                        if (string.IsNullOrEmpty(word) || word.Length < 1)
                        {
                            continue;
                        }
                        // This is whole-token equality, so "bad" matches the token "BAD" but not
                        // "badge".
                        if (txx.Equals(word, System.StringComparison.CurrentCultureIgnoreCase))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }
        /// <summary>
        /// キャメルケース(あああAaaBbbCcc)文字列を分割
        /// </summary>
        /// <returns>The split.</returns>
        /// <param name="str">String.</param>
        public static string[] CamelSplit(string str)
        {
            // Zero-width split between an ASCII lowercase letter and an uppercase one: "AaaBbbCcc"
            // gives "Aaa", "Bbb", "Ccc", while "ABC" stays whole.
            Regex r = new Regex("(?<=[a-z])(?=[A-Z])");
            string[] rt = r.Split(str);
            return rt;

        }
        /// <summary>
        /// 文章の中のNGワードを置き換え(空文字になります」
        /// </summary>
        /// <param name="text">チェックするテキスト</param>
        /// <param name="wordListFile">NGワードリスト/Resources/xxx.txt</param>
        public static string Replace(string text, string wordListFile)
        {
            string[] words;
            if (!wordsList.ContainsKey(wordListFile))
            {
                words = LoadWordFilter(wordListFile);
                if (words == null || words.Length == 0)
                {
                    // With no usable list, the text comes back unchanged.
                    return text;
                }
                wordsList.Add(wordListFile, words);
            }
            else
            {
                words = wordsList[wordListFile];
            }

            foreach (string word in words)
            {
                if (string.IsNullOrEmpty(word))
                {
                    continue;
                }
                // Each entry is used as a case-sensitive regular-expression pattern, and every
                // match becomes as many asterisks as the entry has characters, so "bad" in "so
                // bad" gives "so ***".
                text = Regex.Replace(text, word, new string('*', word.Length));
            }

            return text;
        }
        #endregion publics

        #region privates
        private static string[] LoadWordFilter(string wordListFile)
        {
            // Returns null when the resource is missing or is not a TextAsset.
            TextAsset listObject = Resources.Load(wordListFile) as TextAsset;
            if (listObject == null)
            {
                return null;
            }
            // Both CRLF and bare LF count as line breaks here.
            string[] sep = new string[] { "\r\n", "\n" };
            // StringSplitOptions.None keeps empty lines; callers skip them.
            return listObject.text.Split(sep, StringSplitOptions.None);
        }

        #endregion privates
    }
}
