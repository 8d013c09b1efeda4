/*
 * Masks listed words in text with asterisks. Load builds a character tree once from the
 * SensitiveWords text resource. FilterWords walks that tree from each position and masks the
 * longest match found there.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Gallanix.Update
{
    /// <summary>
    /// 敏感词过滤：用字典树（DFA）匹配词表中的词，匹配到的字替换成*
    /// </summary>
    public static class DFA
    {
        private class Node
        {
            public Dictionary<char, Node> next = new Dictionary<char, Node>();
            public bool isEnd;
        }

        private static Node root;

        // 词表：Resources/SensitiveWords.txt，一行一个词
        public static void Load()
        {
            // root is set before the resource is read, so a missing resource leaves an empty tree
            // that later calls never retry. Lines are trimmed and lower-cased, which drops a
            // trailing carriage return.
            if (root != null)
            {
                return;
            }
            root = new Node();
            TextAsset words = Resources.Load("SensitiveWords", typeof(TextAsset)) as TextAsset;
            if (words == null)
            {
                return;
            }
            foreach (string line in words.text.Split('\n'))
            {
                string word = line.Trim().ToLower();
                if (word.Length == 0)
                {
                    continue;
                }
                Node node = root;
                foreach (char c in word)
                {
                    Node child;
                    if (!node.next.TryGetValue(c, out child))
                    {
                        child = new Node();
                        node.next[c] = child;
                    }
                    node = child;
                }
                node.isEnd = true;
            }
        }

        public static string FilterWords(string text, out bool isFound)
        {
            Load();
            isFound = false;
            char[] result = text.ToCharArray();
            string lower = text.ToLower();
            for (int i = 0; i < lower.Length; i++)
            {
                Node node = root;
                int matchEnd = -1;
                // The condition both advances node and stops at the first character with no child.
                // matchEnd keeps the last end mark passed, so the longest word starting at i wins.
                // For example, with ab and abc listed, xabcd becomes x***d.
                for (int j = i; j < lower.Length && node.next.TryGetValue(lower[j], out node); j++)
                {
                    if (node.isEnd)
                    {
                        matchEnd = j;
                    }
                }
                if (matchEnd >= 0)
                {
                    isFound = true;
                    for (int k = i; k <= matchEnd; k++)
                    {
                        result[k] = '*';
                    }
                    // The outer i++ then resumes just after the match, so a word that starts
                    // inside a masked one is not checked.
                    i = matchEnd;
                }
            }
            return new string(result);
        }
    }
}
