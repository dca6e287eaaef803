// Replacement of the Persian text fixer that the scripts call (outside code no registry serves): each Persian
// letter takes its Arabic Presentation Forms shape for its place, and each line is put in left-to-right drawing
// order for an engine that draws no right-to-left text, runs of digits and Latin letters kept in their own order.
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace System.Collections
{
    public static class Fa
    {
        // isolated form; then final, initial, medial for the letters of four forms
        static readonly Dictionary<char, (int code, int forms)> shapes = new Dictionary<char, (int, int)>
        {
            ['ا'] = (0xFE8D, 2), ['آ'] = (0xFE81, 2), ['ب'] = (0xFE8F, 4), ['پ'] = (0xFB56, 4), ['ت'] = (0xFE95, 4),
            ['ث'] = (0xFE99, 4), ['ج'] = (0xFE9D, 4), ['چ'] = (0xFB7A, 4), ['ح'] = (0xFEA1, 4), ['خ'] = (0xFEA5, 4),
            ['د'] = (0xFEA9, 2), ['ذ'] = (0xFEAB, 2), ['ر'] = (0xFEAD, 2), ['ز'] = (0xFEAF, 2), ['ژ'] = (0xFB8A, 2),
            ['س'] = (0xFEB1, 4), ['ش'] = (0xFEB5, 4), ['ص'] = (0xFEB9, 4), ['ض'] = (0xFEBD, 4), ['ط'] = (0xFEC1, 4),
            ['ظ'] = (0xFEC5, 4), ['ع'] = (0xFEC9, 4), ['غ'] = (0xFECD, 4), ['ف'] = (0xFED1, 4), ['ق'] = (0xFED5, 4),
            ['ک'] = (0xFB8E, 4), ['ك'] = (0xFED9, 4), ['گ'] = (0xFB92, 4), ['ل'] = (0xFEDD, 4), ['م'] = (0xFEE1, 4),
            ['ن'] = (0xFEE5, 4), ['و'] = (0xFEED, 2), ['ه'] = (0xFEE9, 4), ['ی'] = (0xFBFC, 4), ['ي'] = (0xFEF1, 4),
            ['ئ'] = (0xFE89, 4),
        };

        public static string faConvert(string text) => string.Join("\n", text.Split('\n').Select(Line));

        static string Line(string line)
        {
            StringBuilder shaped = new StringBuilder();
            for (int i = 0; i < line.Length; i++)
            {
                if (!shapes.TryGetValue(line[i], out var s)) { shaped.Append(line[i]); continue; }
                bool joinsBefore = i > 0 && shapes.TryGetValue(line[i - 1], out var p) && p.forms == 4;
                // lam before alef: one ligature, joined to the letter before as lam, to none after as alef
                if (line[i] == 'ل' && i + 1 < line.Length && "اآ".IndexOf(line[i + 1]) >= 0)
                { shaped.Append((char)((line[++i] == 'ا' ? 0xFEFB : 0xFEF5) + (joinsBefore ? 1 : 0))); continue; }
                bool joinsAfter = s.forms == 4 && i + 1 < line.Length && shapes.ContainsKey(line[i + 1]);
                int form = joinsBefore ? (joinsAfter ? 3 : 1) : (joinsAfter ? 2 : 0);
                shaped.Append((char)(s.code + form));
            }
            char[] drawn = shaped.ToString().Reverse().ToArray();
            for (int i = 0; i < drawn.Length;)
            {
                int end = i;
                while (end < drawn.Length && LeftToRight(drawn, end)) end++;
                Array.Reverse(drawn, i, end - i);
                i = Math.Max(end, i + 1);
            }
            return new string(drawn);
        }

        // a digit or Latin letter, or a separator between two digits, as in 3/5
        static bool LeftToRight(char[] d, int k) =>
            d[k] < 128 && (char.IsLetterOrDigit(d[k]) ||
                           "./:,".IndexOf(d[k]) >= 0 && k > 0 && k + 1 < d.Length && char.IsDigit(d[k - 1]) && char.IsDigit(d[k + 1]));
    }
}
