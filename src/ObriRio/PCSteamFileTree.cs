using System.Collections.Generic;
using System.Linq;

namespace ObriRio
{
    // This class represents a node in a tree structure with key-value pairs and children nodes.
    public class PCSteamFileNode
    {
        // Initializes an instance of PCSteamFileNode class with null key and value
        public PCSteamFileNode()
        {
            Key = null;
            Value = null;
        }

        // Initializes an instance of PCSteamFileNode class with specified key and value
        public PCSteamFileNode(string key, string value)
        {
            Key = key;
            Value = value;
        }

        // Gets or sets the key of the current node
        public string Key { get; set; }

        // Gets or sets the value of the current node
        public string Value { get; set; }

        // Gets the list of children nodes of the current node
        public List<PCSteamFileNode> Children { get { return m_Children; } }

        // Method to add a child node to the current node
        public void NodeAdd(PCSteamFileNode Node)
        {
            m_Children.Add(Node);
        }

        // Method to add a child node to the current node with specified key and value
        public void NodeAdd(string key, string value)
        {
            PCSteamFileNode childNode = new PCSteamFileNode(key, value);
            m_Children.Add(childNode);
        }

        // Method to search for a node with a specified key in the current node and its children
        public PCSteamFileNode SearchKey(string key)
        {
            // The node's own key is tested before any child, so searching the root for its own key
            // returns the root.
            if (key == Key)
            {
                return this;
            }

            // Depth-first in list order: each child's key is tested before its subtree, and the
            // first match anywhere wins. Returns null when no node in the subtree has the key.
            for (int i = 0; i < Children.Count; i++)
            {
                if (key == Children[i].Key)
                {
                    return Children[i];
                }

                PCSteamFileNode foundNode = Children[i].SearchKey(key);

                if (foundNode != null)
                {
                    return foundNode;
                }
            }

            return null;
        }

        // Private list of child nodes
        private List<PCSteamFileNode> m_Children = new List<PCSteamFileNode>();
    }

    /// <summary>
    /// Parses Steam key/value text into a PCSteamFileNode tree. Tokens are split only on newlines
    /// and tabs, so keys and values must be tab-separated, and spaces stay inside a token. Example:
    /// lines "LibraryFolders", "{", a tab-separated "0" and path, and "}" give root LibraryFolders
    /// with one child keyed 0 holding the path, quotes stripped.
    /// </summary>
    public class PCSteamFileTree
    {
        // Instance attributes
        private string m_SteamFileString; // Original string representation of the Steam file
        /// <summary>
        /// Token 0 is the root key, so parsing starts at index 1, which the index field starts at.
        /// Content with no tokens has no root key to read.
        /// </summary>
        private string[] m_SteamFileStringTokenized; // Tokenized version of the Steam file string split by delimiters

        private PCSteamFileNode m_ParentNode; // Root node of the tree representing the Steam file structure

        // Index to keep track of the current position while parsing the tokenized string
        private int m_SteamFileStringTokenizedIndex = 1;

        public PCSteamFileNode ParentNode
        {
            get { return m_ParentNode; }
            set { m_ParentNode = value; }
        }

        // Constructor taking the file content as input and initializing the tree structure
        public PCSteamFileTree(string FileStringContent)
        {
            // Set the original string to the input content
            m_SteamFileString = FileStringContent;

            // Define delimiters used for splitting the string
            string[] delimiters = { "\n", "\t" };

            // Tokenize the original string using the specified delimiters
            m_SteamFileStringTokenized = m_SteamFileString.Split(delimiters, System.StringSplitOptions.RemoveEmptyEntries);

            // Remove leading and trailing quotation marks from the root node key
            // Create the root node with the processed key and an empty string value
            m_ParentNode = new PCSteamFileNode(m_SteamFileStringTokenized[0].TrimStart('"').TrimEnd('"'), "");

            // Start parsing the tokenized string starting from the root node
            PrivateParse(m_ParentNode);
        }

        // Private method for parsing the tokenized string recursively and building the tree structure
        private void PrivateParse(PCSteamFileNode ParentNode)
        {
            // Initialize a node variable to target
            PCSteamFileNode Node = null;

            // Loop until the end of the tokenized array is reached
            while (m_SteamFileStringTokenizedIndex < m_SteamFileStringTokenized.Count())
            {
                // Get the current token from the array
                string MemString = m_SteamFileStringTokenized[m_SteamFileStringTokenizedIndex];

                // Check if the current token is a closing brace indicating the end of the current node
                if ("}" == MemString)
                {
                    // Breaks without advancing, so "}" is still the current token when a nested
                    // call returns. The caller's increment then steps past it. Sharing one index
                    // across calls lets the outer level resume right after the nested block.
                    break;
                }

                // Check if a node is currently being built
                if (null != Node)
                {
                    // Remove leading and trailing quotation marks from the current token
                    string tempString = MemString.TrimStart('"');
                    tempString = tempString.TrimEnd('"');

                    // If the key is not set, set it as the current token
                    if (null == Node.Key)
                    {
                        // A node is created at "{" and after each finished pair. Its first token
                        // becomes the key, and the next becomes the value or opens a nested block.
                        Node.Key = tempString;
                    }
                    // If the value is not set, set it as the current token and add the node to the parent
                    else if (null == Node.Value)
                    {
                        // Quotes are stripped before this test. A nested node's Value is never
                        // set, so block entries keep a null Value and hold their data in Children.
                        if ("{" == tempString)
                        {
                            // If there is nested data, recursively parse the nested node and add it to the parent node
                            PrivateParse(Node);

                            // The node is added only after its block is parsed. The index now
                            // points at the block's "}".
                            ParentNode.NodeAdd(Node);
                        }
                        else
                        {
                            Node.Value = tempString;

                            ParentNode.NodeAdd(Node);
                        }

                        // Create a new node for the next key-value pair
                        Node = new PCSteamFileNode();
                    }
                }
                // Check if the current token is an opening brace indicating the start of a new node
                else if ("{" == MemString || "\n" == MemString)
                {
                    // Create a new node
                    Node = new PCSteamFileNode();
                }

                // Move to the next token in the array
                m_SteamFileStringTokenizedIndex++;
            }
        }
    }
}
