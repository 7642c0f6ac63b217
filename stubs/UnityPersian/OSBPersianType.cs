// Working replacement for the Persian text library: gives each letter its isolated, final, initial or medial
// presentation form and reverses each line, keeping runs of digits and Latin letters in reading order.
using System.Collections.Generic;
using System.Text;

namespace UnityPersian
{
    public static class OSBPersianType
    {
        const string letters = "اآبپتثجچحخدذرزژسشصضطظعغفقکگلمنوهیئيك";
        const string joinBeforeOnly = "اآدذرزژو";
        static readonly int[] isolated =
        {
            0xFE8D, 0xFE81, 0xFE8F, 0xFB56, 0xFE95, 0xFE99, 0xFE9D, 0xFB7A, 0xFEA1, 0xFEA5, 0xFEA9, 0xFEAB, 0xFEAD, 0xFEAF, 0xFB8A,
            0xFEB1, 0xFEB5, 0xFEB9, 0xFEBD, 0xFEC1, 0xFEC5, 0xFEC9, 0xFECD, 0xFED1, 0xFED5, 0xFB8E, 0xFB92, 0xFEDD, 0xFEE1, 0xFEE5,
            0xFEED, 0xFEE9, 0xFBFC, 0xFE89, 0xFEF1, 0xFED9
        };

        public static string Text(string text)
        {
            string[] lines = text.Split('\n');
            for (int l = 0; l < lines.Length; l++)
            {
                lines[l] = Reverse(Shape(lines[l]));
            }
            return string.Join("\n", lines);
        }

        static string Shape(string s)
        {
            StringBuilder sb = new StringBuilder(s);
            for (int i = 0; i < s.Length; i++)
            {
                int id = letters.IndexOf(s[i]);
                if (id < 0)
                {
                    continue;
                }
                bool before = i > 0 && letters.IndexOf(s[i - 1]) >= 0 && joinBeforeOnly.IndexOf(s[i - 1]) < 0;
                bool after = i + 1 < s.Length && letters.IndexOf(s[i + 1]) >= 0;
                int form = joinBeforeOnly.IndexOf(s[i]) >= 0 ? (before ? 1 : 0) : (before ? (after ? 3 : 1) : (after ? 2 : 0));
                sb[i] = (char)(isolated[id] + form);
            }
            return sb.ToString();
        }

        static string Reverse(string s)
        {
            List<string> runs = new List<string>();
            for (int i = 0; i < s.Length; i++)
            {
                bool ltr = char.IsAsciiLetterOrDigit(s[i]);
                if (ltr && i > 0 && char.IsAsciiLetterOrDigit(s[i - 1]))
                {
                    runs[runs.Count - 1] += s[i];
                }
                else
                {
                    runs.Add(s[i].ToString());
                }
            }
            runs.Reverse();
            return string.Concat(runs);
        }
    }
}
