using System;
using System.Linq;
using System.Xml.Linq;

namespace WinFormsConverter
{
    /// <summary>
    /// Builds the Node tree from the mapping file. Every &lt;Node&gt; element becomes a Node under
    /// the node of its parent element; its attributes (or child elements, for multi-line text
    /// such as InsertCode) carry the Node's properties of the same name.
    /// </summary>
    public static class NodeLoader
    {
        public const string MappingFileName = "WinFormsConverterMappings.xml";

        public static Node Load(string path)
        {
            var document = XDocument.Load(path);
            var root = new Node(null);
            Fill(root, document.Root);
            return root;
        }

        private static void Fill(Node node, XElement element)
        {
            var nodeType = Value(element, nameof(Node.NodeType));
            if (nodeType != null)
            {
                node.NodeType = (NodeType)Enum.Parse(typeof(NodeType), nodeType);
            }
            node.Enable = Value(element, nameof(Node.Enable)) != "false";
            node.OldAccessor = Value(element, nameof(Node.OldAccessor));
            node.NewAccessor = Value(element, nameof(Node.NewAccessor));
            node.SyntaxToRemove = Value(element, nameof(Node.SyntaxToRemove));
            node.OldType = Value(element, nameof(Node.OldType));
            node.NewType = Value(element, nameof(Node.NewType));
            node.RemoveParameters = Value(element, nameof(Node.RemoveParameters)) == "true";
            node.FindUsages = Value(element, nameof(Node.FindUsages)) == "true";
            // The event lookups tell "no event" (empty) from "not an event mapping" (null), so an
            // absent EventType is read as empty.
            node.EventType = Value(element, nameof(Node.EventType)) ?? string.Empty;
            node.InsertCode = Value(element, nameof(Node.InsertCode));
            node.InsertCodeVB = Value(element, nameof(Node.InsertCodeVB));
            node.ApplyToTypes.AddRange(element.Elements("ApplyToType").Select(e => e.Value));
            foreach (var child in element.Elements("Node"))
            {
                Fill(new Node(node), child);
            }
        }

        private static string Value(XElement element, string name)
        {
            return (string)element.Attribute(name) ?? (string)element.Element(name);
        }
    }
}
