/*
 * String helpers for matching and parsing text: emptiness tests, fuzzy comparison after
 * normalizing width, case and punctuation, word search and replacement, splitting, cutting to a
 * UTF-8 byte budget, and regex extraction of a group value, an integer check and a date. Most
 * helpers treat null or empty input as a no-op or an empty result instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace Base
{
    public static class StringTool
    {
        public static bool IsEmpty(this string s)
        {
            return string.IsNullOrEmpty(s);
        }

        public static bool IsNotEmpty(this string s)
        {
            return !string.IsNullOrEmpty(s);
        }

        #region 匹配

        // 归一化：去掉空白和标点，转小写，全角转半角
        static string Normalize(string s)
        {
            if (string.IsNullOrEmpty(s))
                return string.Empty;
            var sb = new StringBuilder(s.Length);
            foreach (char c0 in s)
            {
                char c = c0;
                // The ideographic space becomes an ordinary space, and full-width ASCII from
                // U+FF01 to U+FF5E shifts down by 0xFEE0 to its half-width form, e.g. U+FF21
                // becomes 'A', before the filtering and lower-casing below.
                if (c == '\u3000')
                    c = ' ';
                else if (c >= '\uFF01' && c <= '\uFF5E')
                    c = (char)(c - 0xFEE0);
                // Symbols are removed as well as punctuation, so '+' and '$' vanish; e.g.
                // full-width A, then "-b c", normalizes to "abc".
                if (char.IsWhiteSpace(c) || char.IsPunctuation(c) || char.IsSymbol(c))
                    continue;
                sb.Append(char.ToLowerInvariant(c));
            }
            return sb.ToString();
        }

        /// <summary>
        /// 模糊匹配：归一化后相等，或一方包含另一方
        /// </summary>
        public static bool IsPuzzyMatch(this string a, string b)
        {
            string na = Normalize(a);
            string nb = Normalize(b);
            // A string that normalizes to nothing never matches; otherwise "" would be contained
            // in every string. Example: "Hello, World" and "helloworld!" both become "helloworld"
            // and match.
            if (na.Length == 0 || nb.Length == 0)
                return false;
            return na == nb || na.Contains(nb) || nb.Contains(na);
        }

        /// <summary>
        /// 返回 text 中出现的第一个词，没有则 null；空词忽略
        /// </summary>
        public static string FindWord(this string text, string[] words)
        {
            if (string.IsNullOrEmpty(text) || words == null)
                return null;
            // The first word in array order that occurs wins, not the one earliest in the text;
            // Contains is ordinal and case-sensitive.
            foreach (var w in words)
            {
                if (string.IsNullOrEmpty(w))
                    continue;
                if (text.Contains(w))
                    return w;
            }
            return null;
        }

        public static bool ContainsWord(this string text, string[] words)
        {
            return FindWord(text, words) != null;
        }

        /// <summary>
        /// 把 oldValues 中的每个词替换为 newValue；空词忽略
        /// </summary>
        public static string ReplaceString(this string src, string newValue, params string[] oldValues)
        {
            if (string.IsNullOrEmpty(src) || oldValues == null)
                return src;
            // Replacements run one after another on the running result, so a later word can match
            // text produced by an earlier replacement.
            foreach (var w in oldValues)
            {
                if (string.IsNullOrEmpty(w))
                    continue;
                src = src.Replace(w, newValue ?? string.Empty);
            }
            return src;
        }

        public static string[] SplitString(string s, List<char> separators)
        {
            if (string.IsNullOrEmpty(s))
                return new string[0];
            // separators must be non-null when s is non-empty. Pieces are trimmed and
            // whitespace-only pieces dropped; e.g. "a, ,b" split on ',' gives ["a","b"].
            var parts = s.Split(separators.ToArray(), StringSplitOptions.RemoveEmptyEntries);
            var result = new List<string>();
            foreach (var p in parts)
            {
                var t = p.Trim();
                if (t.Length > 0)
                    result.Add(t);
            }
            return result.ToArray();
        }

        #endregion

        #region UTF-8 长度

        public static int Utf8Length(this string s)
        {
            return string.IsNullOrEmpty(s) ? 0 : Encoding.UTF8.GetByteCount(s);
        }

        /// <summary>
        /// 截到不超过 maxLen 个 UTF-8 字节，不拆分字符
        /// </summary>
        public static string Utf8Cut(this string s, int maxLen)
        {
            if (string.IsNullOrEmpty(s))
                return s;
            int bytes = 0;
            int i = 0;
            while (i < s.Length)
            {
                // A valid surrogate pair is measured as one 4-byte unit, so the cut never
                // separates it; a lone surrogate is measured alone. Example: "a中b" with maxLen 3
                // keeps 'a' (1 byte) and stops at '中' because 1+3 > 3, giving "a". A maxLen of 0
                // or less gives "".
                int n = 1;
                if (char.IsHighSurrogate(s[i]) && i + 1 < s.Length && char.IsLowSurrogate(s[i + 1]))
                    n = 2;
                int len = Encoding.UTF8.GetByteCount(s.ToCharArray(i, n));
                if (bytes + len > maxLen)
                    break;
                bytes += len;
                i += n;
            }
            return s.Substring(0, i);
        }

        #endregion

        #region 正则

        // 取第一个匹配中命名组的值，无匹配返回 ""
        public static string RegexExtract(string s, string pattern)
        {
            if (string.IsNullOrEmpty(s))
                return string.Empty;
            // The pattern is compiled on each call, and a null or invalid pattern throws rather
            // than returning "".
            var regex = new Regex(pattern);
            var m = regex.Match(s);
            return m.Success ? GroupValue(regex, m) : string.Empty;
        }

        // 取最后一个匹配中命名组的值，无匹配返回 ""
        public static string RegexExtractLast(string s, string pattern)
        {
            if (string.IsNullOrEmpty(s))
                return string.Empty;
            var regex = new Regex(pattern);
            var ms = regex.Matches(s);
            // All matches are collected and the last is used; e.g. "(?<n>\d+)" on "a1b22" gives
            // "22".
            return ms.Count > 0 ? GroupValue(regex, ms[ms.Count - 1]) : string.Empty;
        }

        static string GroupValue(Regex regex, Match m)
        {
            // GetGroupNames lists numbered groups before named ones, so the first non-numeric name
            // is the first named group. Without named groups, group 1 is used; without any group,
            // the whole match. Example: "(\d)-(?<x>\d)" on "1-2" gives "2".
            foreach (var name in regex.GetGroupNames())
            {
                if (name != "0" && !int.TryParse(name, out _))
                    return m.Groups[name].Value;
            }
            return m.Groups.Count > 1 ? m.Groups[1].Value : m.Value;
        }

        public static bool IsInteger(string s)
        {
            // Surrounding whitespace is ignored and one sign is allowed. There is no range check,
            // so digits too long for an int still pass. [0-9] rejects non-ASCII digits that \d
            // would accept.
            return !string.IsNullOrEmpty(s) && Regex.IsMatch(s.Trim(), @"^[-+]?[0-9]+$");
        }

        /// <summary>
        /// 从文本中取日期，返回 yyyy-MM-dd（只有年月时取 1 日），没有返回 ""
        /// </summary>
        public static string ExtractDate(string s)
        {
            if (string.IsNullOrEmpty(s))
                return string.Empty;
            // Needs a 19xx or 20xx year, a separator (-, /, . or 年) and a 1–2 digit month; the day
            // with its separator is optional.
            var m = Regex.Match(s, @"(?<y>(19|20)[0-9]{2})\s*[-/.年]\s*(?<m>[0-9]{1,2})(\s*[-/.月]\s*(?<d>[0-9]{1,2}))?");
            if (!m.Success)
                return string.Empty;
            int y = int.Parse(m.Groups["y"].Value);
            int mon = int.Parse(m.Groups["m"].Value);
            int d = m.Groups["d"].Success ? int.Parse(m.Groups["d"].Value) : 1;
            // Only the first match is checked, so if its month or day is out of range the result
            // is "" even when a valid date appears later in the text. DaysInMonth accounts for
            // leap years, so day 29 of month 2 passes only in a leap year.
            if (mon < 1 || mon > 12 || d < 1 || d > DateTime.DaysInMonth(y, mon))
                return string.Empty;
            return $"{y:D4}-{mon:D2}-{d:D2}";
        }

        #endregion
    }
}
