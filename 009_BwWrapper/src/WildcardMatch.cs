/*
 * Matches strings against wildcard patterns, where '*' stands for any run of characters and '?'
 * stands for exactly one. PathMatchSpec and X_WildcardMatch are stateless one-off checks.
 * PathMatchSpec goes through a regex, and X_WildcardMatch walks the strings by hand. An instance
 * instead turns its pattern into an anchored Regex once in the constructor; IsMatch and
 * ExtractMatches then reuse that regex.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Globalization;
using System.Collections;

namespace BwWrapper
{
    // PathMatchSpec implementation using RegEx.
    public class WildcardMatch
    {
        /// <summary>
        /// Finds each maximal run made only of '?' or only of '*'; the named group is captured,
        /// which shapes the Split output used below.
        /// </summary>
        private static Regex wildcardFinder = new Regex("(?<wildcards>\\?+|\\*+)",
            RegexOptions.Compiled | RegexOptions.Singleline);
        private Regex wildcardRegex;

        public static bool PathMatchSpec(string path, string spec)
        {
            // Escape everything first, unescape "*" and "?", and add "^" to the start and "$" to the end.
            string pattern = "^" + Regex.Escape(spec).
                Replace(@"\*", ".*").Replace(@"\?", ".") + '$';

            // Matching is case-sensitive and anchored; "*.txt" becomes ^.*\.txt$, so "a.txt"
            // matches and "a.txt.bak" does not.
            return Regex.IsMatch(path, pattern);
        }

        /// <summary>
        /// Two-index matcher with backtracking to the most recent '*'; note that ToUpper uses the
        /// current culture.
        /// </summary>
        public bool X_WildcardMatch(string strCompare, string strWild, bool bIgnoreCase)
        {
            if (bIgnoreCase)// если не учитывать регистр, то все приводим к верхнему регстру
            {
                strWild = strWild.ToUpper();
                strCompare = strCompare.ToUpper();
            }

            int nWildLength = strWild.Length;
            int nCompareLength = strCompare.Length;
            int nWildPos1 = nWildLength;  // *
            int nCompPos1 = nCompareLength;

            int nWildPos2 = 0;
            int nCompPos2 = 0;

            // Try to match all character of the strings until '*'
            while (nCompPos2 < nCompareLength && (nWildPos2 >= nWildLength || strWild[nWildPos2] != '*'))
            {
                // Before the first '*', each pattern character must equal the input character or
                // be '?'; if the pattern runs out while input remains, the match fails.
                if (nWildPos2 >= nWildLength || strWild[nWildPos2] != strCompare[nCompPos2]
                    && strWild[nWildPos2] != '?')
                {
                    return false;
                }
                nWildPos2++;
                nCompPos2++;
            }

            while (nCompPos2 < nCompareLength)
            {
                if (nWildPos2 < nWildLength)
                {
                    if (strWild[nWildPos2] == '*')
                    {
                        nWildPos2++;
                        // A '*' at the end of the pattern accepts all remaining input.
                        if (nWildPos2 == nWildLength)
                            return true;
                        // Saves a resume point: the pattern just after the star, and the input one
                        // step further, so each retry lets the star absorb one more character.
                        nWildPos1 = nWildPos2;
                        nCompPos1 = nCompPos2 + 1;
                        continue;
                    }
                    else if (strWild[nWildPos2] == strCompare[nCompPos2]
                        || strWild[nWildPos2] == '?')
                    {
                        nWildPos2++;
                        nCompPos2++;
                        continue;
                    }
                }
                // On a mismatch, the pattern restarts after the last '*' and the input start moves
                // on; for "*b" against "ab", 'b' fails on 'a', then it is retried on 'b' and
                // succeeds.
                nWildPos2 = nWildPos1;
                nCompPos2 = nCompPos1++;
            }

            // Once the input is used up, only '*' may remain in the pattern, so "a*" matches "a"
            // but "a?" does not.
            while (nWildPos2 < nWildLength && strWild[nWildPos2] == '*')
                nWildPos2++;
            if (nWildPos2 < nWildLength)
                return false;
            else
                return true;
        }

        public WildcardMatch(string wildcardFormat, bool ignoreCase)
        {
            if (wildcardFormat == null) throw new ArgumentNullException("wildcardFormat");

            // Parse the wildcard format string, creating an equivalent regular
            // expression pattern.
            StringBuilder pattern = new StringBuilder("^");
            MatchCollection matches = wildcardFinder.Matches(wildcardFormat);
            // Because the finder has a capture group, Split places each wildcard run between the
            // literals; "a*b?" gives {"a","*","b","?",""}, so odd indices are wildcards.
            string[] remains = wildcardFinder.Split(wildcardFormat);

            for (int i = 0; i < remains.Length; i++)
            {
                if (i % 2 == 0) // Each even string is not a wildcard, so escape it.
                    pattern.Append(Regex.Escape(remains[i]));

                else
                {
                    // Odd things are wildcard, so parse the strings of '?' and
                    // '*' so '?' maps to '.', and '*' maps to '.*'.
                    string wildcards = matches[i / 2].Groups["wildcards"].Value;

                    // A run of stars becomes a single (.*); a run of n '?' becomes a group of n
                    // dots, requiring exactly n characters.
                    if (wildcards.StartsWith("*", StringComparison.Ordinal))
                        pattern.Append("(.*)");
                    else
                        pattern.AppendFormat(CultureInfo.InvariantCulture, "({0})",
                            wildcards.Replace('?', '.'));
                }
            }

            // Anchor matching at the end.
            pattern.Append("$");
            // Build the pattern culture-invariantly, ignoring case if requested.
            wildcardRegex = new Regex(pattern.ToString(), RegexOptions.CultureInvariant |
                (ignoreCase ? RegexOptions.IgnoreCase : RegexOptions.None));
        }

        public bool IsMatch(string value)
        {
            // A null value never matches; otherwise the anchored regex must cover the whole value.
            if (value == null) return false;

            return wildcardRegex.IsMatch(value);
        }

        /// <summary>
        /// Yields the text captured by each wildcard run, in order; pattern "*.t?t" on "a.txt"
        /// gives "a", then "x". It yields nothing for null or for no match.
        /// </summary>
        public IEnumerable<string> ExtractMatches(string value)
        {
            if (value == null) yield break;
            Match match = wildcardRegex.Match(value);
            if (!match.Success) yield break;
            // Start at 1, group 0 is whole pattern.

            for (int i = 1; i < match.Groups.Count; i++)
                yield return match.Groups[i].Value;
        }
    }
}
