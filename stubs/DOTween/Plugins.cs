// Stand-in for DOTween's plugin namespaces: DG.Tweening.Plugins (the string plugin behind DOText)
// and DG.Tweening.Plugins.Core.PathCore (named in a using by src; nothing in it is used).
using System;
using System.Text;

namespace DG.Tweening.Plugins
{
    internal static class StringPlugin
    {
        /// <summary>
        /// Overwrites `start` with `end` a character at a time: at progress p the first n = round(p × the longer
        /// visible length) characters come from `end`, the rest from `start`; rich text tags count as no character.
        /// </summary>
        public static string Evaluate(string start, string end, float progress, bool richText)
        {
            int shown = (int)Math.Round(Math.Max(Count(start, richText), Count(end, richText)) * Math.Clamp(progress, 0f, 1f));
            var result = new StringBuilder();
            int count = 0;
            for (int i = 0; i < end.Length; i++)
            {
                int tagEnd = TagEnd(end, i, richText);
                if (tagEnd > i)
                {
                    result.Append(end, i, tagEnd - i + 1);
                    i = tagEnd;
                }
                else if (count < shown)
                {
                    result.Append(end[i]);
                    count++;
                }
            }
            int index = 0;
            for (count = 0; index < start.Length && count < shown; index++)
            {
                int tagEnd = TagEnd(start, index, richText);
                if (tagEnd > index)
                {
                    index = tagEnd;
                }
                else
                {
                    count++;
                }
            }
            return result.Append(start, index, start.Length - index).ToString();
        }

        private static int TagEnd(string s, int i, bool richText) => richText && s[i] == '<' ? s.IndexOf('>', i) : -1;

        private static int Count(string s, bool richText)
        {
            int count = 0;
            for (int i = 0; i < s.Length; i++)
            {
                int tagEnd = TagEnd(s, i, richText);
                if (tagEnd > i)
                {
                    i = tagEnd;
                }
                else
                {
                    count++;
                }
            }
            return count;
        }
    }
}

namespace DG.Tweening.Plugins.Core.PathCore
{
    internal static class PathNamespace
    {
    }
}
