/*
 * Builds a tree of key/value nodes from the quoted, brace-nested text of Steam files such as
 * libraryfolders.vdf and appmanifest files. PCSteamFileTree splits the text into tokens and then
 * walks them with PrivateParse. PrivateParse calls itself once per "{" block, and all the calls
 * share one token index. Each node ends up holding either a Value or child nodes. Callers take
 * ParentNode and then use Children or SearchKey on it.
 */
using System.Collections.Generic;
using System.Linq;

namespace ObriRio
{
    public class PCSteamFileNode
    {
        private List<PCSteamFileNode> m_Children = new List<PCSteamFileNode>();
        public PCSteamFileNode()
        {
            // A null Key or Value marks a slot the parser has not filled yet. The parser fills Key
            // from the first token, then Value or a child block from the next.
            Key = null;
            Value = null;
        }

        public PCSteamFileNode(string key, string value)
        {
            Key = key;
            Value = value;
        }

        public string Key { get; set; }
        public string Value { get; set; }
        public List<PCSteamFileNode> Children => m_Children;

        public void NodeAdd(PCSteamFileNode Node)
        {
            m_Children.Add(Node);
        }

        public void NodeAdd(string key, string value)
        {
            var node = new PCSteamFileNode(key, value);
            m_Children.Add(node);
        }

        /// <summary>
        /// Searches depth-first in pre-order and returns the first match, checking this node's own
        /// Key before any child's. Returns null when no node matches.
        /// </summary>
        public PCSteamFileNode SearchKey(string key)
        {
            if (key == Key)
            {
                return this;
            }

            for (var index = 0; index < Children.Count; index++)
            {
                if (key == Children[index].Key)
                {
                    return Children[index];
                }

                var node = Children[index].SearchKey(key);
                if (node != null)
                {
                    return node;
                }
            }

            return null;
        }
    }

    public class PCSteamFileTree
    {
        private string m_SteamFileString = null;
        private string[] m_SteamFileStringTokenized = null;
        /// <summary>
        /// Starts at 1 because token 0 is the root key. All recursive PrivateParse calls advance
        /// this same index, so each call resumes where the nested call stopped.
        /// </summary>
        private int m_SteamFileStringTokenizedIndex = 1;
        private PCSteamFileNode m_ParentNode = null;
        public PCSteamFileNode ParentNode { 
            get
            {
                return m_ParentNode;
            } 
            set
            {
                m_ParentNode = value;
            }
        }
       
        public PCSteamFileTree(string FileStringContent)
        {
            m_SteamFileString = FileStringContent;

            string[] delimiterChars = { "\n", "\t" };
            // Splits only on newline and tab, so a quoted string containing spaces stays one
            // token. For example, "appid"<tab>"10" gives two tokens, which still carry their
            // quotes.
            m_SteamFileStringTokenized = m_SteamFileString.Split(delimiterChars, System.StringSplitOptions.RemoveEmptyEntries);

            /* extract the parent node */
            m_ParentNode = new PCSteamFileNode(m_SteamFileStringTokenized[0].TrimStart('"').TrimEnd('"'), "");
            PrivateParse(m_ParentNode);
        }

        private void PrivateParse(PCSteamFileNode ParentNode)
        {
            PCSteamFileNode currentNode = null;

            while (m_SteamFileStringTokenizedIndex < m_SteamFileStringTokenized.Count())   
            {
                var currentString = m_SteamFileStringTokenized[m_SteamFileStringTokenizedIndex];
                // Leaves the index on the "}" token; the calling level's increment then steps past
                // it.
                if (currentString == "}")
                {
                    break;
                }

                if (null != currentNode)
                {
                    var currentTokenString = currentString.TrimStart('"');
                    currentTokenString = currentTokenString.TrimEnd('"');
                    if (currentNode.Key == null)
                    {
                        currentNode.Key = currentTokenString;
                    }
                    else if (currentNode.Value == null)
                    {
                        // The nested call starts on this same "{" token. There its currentNode is
                        // null, so it creates its first empty node. For example, with "UserConfig"
                        // { "lang" "en" }, the nested call fills lang=en, stops at "}", and
                        // UserConfig is added with a null Value and one child.
                        if (currentTokenString == "{")
                        {
                            PrivateParse(currentNode);
                            ParentNode.NodeAdd(currentNode);

                        }
                        else
                        {
                            currentNode.Value = currentTokenString;
                            ParentNode.NodeAdd(currentNode);
                        }
                        // A fresh empty node receives the next key.
                        currentNode = new PCSteamFileNode();
                    }
                }
                else if (currentString == "{"  ||  currentString == "\n") 
                {
                    currentNode = new PCSteamFileNode();
                }

                m_SteamFileStringTokenizedIndex++;
            }
        }
    }
}
