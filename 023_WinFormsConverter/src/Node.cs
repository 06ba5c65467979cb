/*
 * Holds the conversion rules as a tree of nodes, each with a NodeType kind, an old and a new name,
 * and optional code or flags, and answers lookups against that tree. Nearly every lookup calls
 * NodeTypeToConvertCore, which walks the subtree depth-first and yields the nodes of one kind
 * whose name matches. The caller then filters those matches by the enabled chain and by the names
 * of their ancestors, and returns NewType, OldType or SyntaxToRemove depending on the kind. Names
 * are matched by Compare, which accepts either a full name or its last dotted segments. The event
 * argument classes at the end carry document and solution names for conversion events.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace WinFormsConverter
{
    /// <summary>
    /// Rule tree node; a child is attached to its parent by its constructor, so the tree is built
    /// top-down.
    /// </summary>
    public class Node
    {
        /// <summary>
        /// Set once in the constructor; null marks a root.
        /// </summary>
        public Node Parent { get; }
        /// <summary>
        /// Filled by the constructors of child nodes; lookups visit children in this list order, so
        /// the first match depends on the order of insertion.
        /// </summary>
        public List<Node> ChildNodes { get; set; }
        public NodeType NodeType { get; set; }
        /// <summary>
        /// False disables this node and every descendant, through IsTypeEnabled.
        /// </summary>
        public bool Enable { get; set; }
        public string OldAccessor { get; set; }
        public string NewAccessor { get; set; }
        /// <summary>
        /// Compared against the query by SyntaxToRemove lookups and returned by them instead of
        /// NewType.
        /// </summary>
        public string SyntaxToRemove { get; set; }
        public string OldType { get; set; }
        public string NewType { get; set; }
        public bool RemoveParameters { get; set; }
        public string InsertCode { get; set; }
        public string InsertCodeVB { get; set; }
        public List<string> ApplyToTypes { get; set; }
        public bool FindUsages { get; set; }
        /// <summary>
        /// An empty value marks the default mapping used by ContainsTypeToConvertInEventCore when
        /// no event-specific rule fits.
        /// </summary>
        public string EventType { get; set; }

        /// <summary>
        /// A null parent creates a root; otherwise the node appends itself to the parent's
        /// ChildNodes.
        /// </summary>
        public Node(Node parentNode)
        {
            Parent = parentNode;
            Enable = true;
            ApplyToTypes = new List<string>();
            ChildNodes = new List<Node>();
            if (parentNode != null)
            {
                parentNode.ChildNodes.Add(this);
            }
        }

        /// <summary>
        /// Only the stored entries are trimmed of CR, LF and spaces, and the match is exact and
        /// case-sensitive; an empty list gives false.
        /// </summary>
        public bool CanApplyToThisType(string type)
        {
            return ApplyToTypes.Any(t => t.Trim(new char[] { '\r', '\n', ' ' }).Equals(type));
        }

        public override string ToString()
        {
            // Removes every occurrence of the namespace prefix, so a node for
            // System.Windows.Forms.Button shows as Button.
            return OldType.ToString().Replace("System.Windows.Forms.", "");
        }

        /// <summary>
        /// Walks from this node up to the root; a single disabled node on the chain disables
        /// everything under it.
        /// </summary>
        public bool IsTypeEnabled
        {
            get
            {
                var p = this;
                do
                {
                    if (p.Enable == false)
                    {
                        return false;
                    }
                    p = p.Parent;
                } while (p != null);
                return true;
            }
        }

        /// <summary>
        /// True when any enabled PropertiesToRemove node has an OldType that matches the property.
        /// </summary>
        public bool ContainsPropetiesToRemove(string property)
        {
            var result = ContainsTypeToConvertCore(property, this, NodeType.PropertiesToRemove);
            return !string.IsNullOrEmpty(result);
        }

        /// <summary>
        /// For each enabled MappedType match, climbs to the ancestor that is a direct child of this
        /// node. That ancestor's OldType is added unless it equals oldType exactly, as it does when
        /// the match is itself a top-level entry. Example: this → Panel → Button gives Panel for a
        /// Button query. Repeated ancestors are added repeatedly.
        /// </summary>
        public IEnumerable<string> GetParentTypeFromTypeToConvert(string oldType)
        {
            IList<string> listOfParents = new List<string>();
            IEnumerable<Node> leafNodes = NodeTypeToConvertCore(oldType, this, NodeType.MappedType);
            foreach (var leaf in leafNodes)
            {
                if (leaf.IsTypeEnabled == false)
                {
                    continue;
                }
                var parent = leaf;
                while (parent.Parent != null && parent.Parent != this)
                {
                    parent = parent.Parent;
                }
                if (parent.OldType != oldType)
                {
                    listOfParents.Add(parent.OldType);
                }
            }
            return listOfParents;
        }

        public string ContainsTypeToConvertWithParentType(string type, string parentType)
        {
            return ContainsTypeToConvertWithParentTypeCore(type, this, parentType);
        }
        /// <summary>
        /// Returns the NewType of the first enabled MappedType match whose direct parent matches
        /// parentType by its old or new name, or an empty string.
        /// </summary>
        private string ContainsTypeToConvertWithParentTypeCore(string type, Node node, string parentType)
        {
            IEnumerable<Node> leafNodes = NodeTypeToConvertCore(type, node, NodeType.MappedType);
            foreach (var leaf in leafNodes)
            {
                if (leaf.Parent != null && leaf.IsTypeEnabled)
                {
                    if (Compare(leaf.Parent.OldType, parentType) || Compare(leaf.Parent.NewType, parentType))
                    {
                        return leaf.NewType;
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Prefers a rule whose EventType equals eventName and falls back to a rule with an empty
        /// EventType.
        /// </summary>
        public string ContainsTypeToConvertInEvent(string oldType, string eventName)
        {
            return ContainsTypeToConvertInEventCore(oldType, this, eventName);
        }
        /// <summary>
        /// The wrappers below return the first enabled match of one kind anywhere in the tree, with
        /// no check on its ancestors.
        /// </summary>
        public string ContainsTypeToConvert(string oldType)
        {
            return ContainsTypeToConvertCore(oldType, this, NodeType.MappedType);
        }
        public bool ContainsFindUsagesForThisType(string oldType)
        {
            return ContainsFindUsagesForThisTypeCore(oldType, this, NodeType.MappedType);
        }
        public string ContainsSyntaxToRemove(string syntax)
        {
            return ContainsTypeToConvertCore(syntax, this, NodeType.SyntaxToRemove);
        }
        public string ContainsTypeToInherit(string syntax)
        {
            return ContainsTypeToConvertCore(syntax, this, NodeType.InheritType);
        }
        public string ContainsMappedAccessors(string syntax)
        {
            return ContainsTypeToConvertCore(syntax, this, NodeType.Accessor);
        }
        /// <summary>
        /// The Accessor match must have a direct parent named parentName and pass
        /// FindParentWithEnumValue.
        /// </summary>
        public string ContainsMappedAccessorsWithParent(string syntax, string parentName)
        {
            return ContainsTypeToConvertCore(syntax, this, parentName.Trim(), NodeType.Accessor);
        }
        /// <summary>
        /// Also requires parentParentName on the chain that starts at the accessor itself.
        /// </summary>
        public string ContainsMappedAccessorsWithParentAndParentParent(string syntax, string parentName, string parentParentName)
        {
            return ContainsTypeToConvertCoreWithParentParent(syntax, this, parentName.Trim(), parentParentName.Trim(), NodeType.Accessor);
        }
        public string ContainsMappedPropertyWithParentType(string parentControlName, string propertyName)
        {
            return ContainsMappedPropertyWithParentTypeCore(this, parentControlName, propertyName);
        }
        /// <summary>
        /// Descends only through MappedType children, depth-first. It returns the NewType of the
        /// mapped type that owns a matching Accessor child, not the accessor's own value; enabled
        /// flags are not checked.
        /// </summary>
        private string ContainsMappedPropertyWithParentTypeCore(Node node, string parentControlName, string propertyName)
        {
            foreach (var mappedTypeNodes in node.ChildNodes.Where(n => n.NodeType == NodeType.MappedType))
            {
                if (Compare(mappedTypeNodes.OldType, parentControlName) || Compare(mappedTypeNodes.NewType, parentControlName))
                {
                    foreach (var child in mappedTypeNodes.ChildNodes.Where(n => n.NodeType == NodeType.Accessor))
                    {
                        if (Compare(child.OldType, propertyName) || Compare(child.NewType, propertyName))
                        {
                            return mappedTypeNodes.NewType;
                        }
                    }
                }
                var result = ContainsMappedPropertyWithParentTypeCore(mappedTypeNodes, parentControlName, propertyName);
                if (!string.IsNullOrEmpty(result))
                {
                    return result;
                }
            }
            return string.Empty;
        }
        public string ContainsMappedAccessorsWithParentAndProperty(string syntax, string parentName, string propertyName, NodeType nodeType)
        {
            return ContainsTypeToConvertCoreWithProperty(syntax, this, parentName, propertyName, nodeType);
        }
        public string ContainsMappedEnumValue(string syntax, string property)
        {
            return ContainsTypeToConvertCoreEnum(syntax, this, property);
        }
        /// <summary>
        /// For each Accessor match, every MappedType ancestor is tried, not only the nearest. True
        /// when a matching ancestor has no disabled node from itself up to the root.
        /// </summary>
        public bool ContainsMappedAccessorsWithType(string syntax, string parentType)
        {
            IEnumerable<Node> leafNodes = NodeTypeToConvertCore(syntax, this, NodeType.Accessor);
            foreach (var leaf in leafNodes)
            {

                var parent = leaf;
                while (parent != null)
                {
                    if (parent.NodeType == NodeType.MappedType)
                    {
                        if (Compare(parent.OldType, parentType) || Compare(parent.NewType, parentType))
                        {
                            var isParentEnabled = false;
                            var p = parent;
                            do
                            {
                                if (p.Enable == false)
                                {
                                    isParentEnabled = true;
                                    break;
                                }
                                p = p.Parent;
                            } while (p != null);
                            if (!isParentEnabled)
                            {
                                return true;
                            }
                        }
                    }
                    parent = parent.Parent;
                }
            }
            return false;
        }

        /// <summary>
        /// Unlike ContainsMappedAccessorsWithType, the climb stops at the nearest MappedType
        /// ancestor, so only that one can match parentType.
        /// </summary>
        public bool ContainsPropertiesToRemoveWithType(string syntax, string parentType)
        {
            IEnumerable<Node> leafNodes = NodeTypeToConvertCore(syntax, this, NodeType.PropertiesToRemove);
            foreach (var leaf in leafNodes)
            {
                var parent = leaf;
                while (parent != null)
                {
                    if (parent.NodeType == NodeType.MappedType)
                    {
                        if (Compare(parent.OldType, parentType) || Compare(parent.NewType, parentType))
                        {
                            if (parent.IsTypeEnabled)
                            {
                                return true;
                            }
                        }
                        parent = null;
                    }
                    else
                    {
                        parent = parent.Parent;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Reads the first MappedType match in depth-first order, without the per-leaf
        /// IsTypeEnabled filter used by the other lookups.
        /// </summary>
        public bool ContainsRemoveParameters(string syntax)
        {
            IEnumerable<Node> leafNodes = NodeTypeToConvertCore(syntax, this, NodeType.MappedType);
            if (leafNodes != null && leafNodes.Any())
            {
                return leafNodes.First().RemoveParameters;
            }
            return false;
        }
        public string ContainsInsertCode(string syntax)
        {
            IEnumerable<Node> leafNodes = NodeTypeToConvertCore(syntax, this, NodeType.MappedType);
            if (leafNodes != null && leafNodes.Any())
            {
                return leafNodes.First().InsertCode;
            }
            return string.Empty;
        }
        public string ContainsInsertCodeVB(string syntax)
        {
            IEnumerable<Node> leafNodes = NodeTypeToConvertCore(syntax, this, NodeType.MappedType);
            if (leafNodes != null && leafNodes.Any())
            {
                return leafNodes.First().InsertCodeVB;
            }
            return string.Empty;
        }
        /// <summary>
        /// A match must be enabled, have a parent, pass FindParentWithEnumValue and have a direct
        /// parent matching parentName. A kind with no case in the switch, such as InheritType,
        /// returns nothing, and the loop moves on to the next match.
        /// </summary>
        protected string ContainsTypeToConvertCore(string oldType, Node currentNode, string parentName, NodeType nodeType = NodeType.MappedType)
        {
            IEnumerable<Node> leafNodes = NodeTypeToConvertCore(oldType, currentNode, nodeType);
            foreach (var leaf in leafNodes)
            {
                if (leaf != null && leaf.IsTypeEnabled)
                {
                    if (leaf.Parent != null)
                    {
                        if (FindParentWithEnumValue(leaf, parentName, nodeType))
                        {
                            if (Compare(leaf.Parent.OldType, parentName) || Compare(leaf.Parent.NewType, parentName))
                            {
                                switch (leaf.NodeType)
                                {
                                    case NodeType.Accessor:
                                        return leaf.NewType;
                                    case NodeType.PropertiesToRemove:
                                        return leaf.OldType;
                                    case NodeType.SyntaxToRemove:
                                        return leaf.SyntaxToRemove;
                                    case NodeType.MappedType:
                                        return leaf.NewType;
                                    case NodeType.EnumValue:
                                        return leaf.NewType;
                                }
                            }
                        }
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// The search for parentParentName starts at the leaf itself, so a leaf whose own name
        /// matches also counts.
        /// </summary>
        protected string ContainsTypeToConvertCoreWithParentParent(string oldType, Node currentNode, string parentName, string parentParentName, NodeType nodeType = NodeType.MappedType)
        {
            IEnumerable<Node> leafNodes = NodeTypeToConvertCore(oldType, currentNode, nodeType);
            foreach (var leaf in leafNodes)
            {
                if (leaf != null && leaf.IsTypeEnabled)
                {
                    if (leaf.Parent != null)
                    {
                        if (FindParentWithEnumValue(leaf, parentName, nodeType))
                        {
                            if (Compare(leaf.Parent.OldType, parentName) || Compare(leaf.Parent.NewType, parentName))
                            {
                                var parent = leaf;
                                var isParentFound = false;
                                while (parent != null)
                                {
                                    if (Compare(parent.OldType, parentParentName) || Compare(parent.NewType, parentParentName))
                                    {
                                        isParentFound = true;
                                        break;
                                    }
                                    parent = parent.Parent;
                                }
                                if (isParentFound)
                                {
                                    switch (leaf.NodeType)
                                    {
                                        case NodeType.Accessor:
                                            return leaf.NewType;
                                        case NodeType.PropertiesToRemove:
                                            return leaf.OldType;
                                        case NodeType.SyntaxToRemove:
                                            return leaf.SyntaxToRemove;
                                        case NodeType.MappedType:
                                            return leaf.NewType;
                                        case NodeType.EnumValue:
                                            return leaf.NewType;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return string.Empty;
        }
        /// <summary>
        /// propertyName is compared with the direct parent. The climb then finds the nearest
        /// MappedType node, which is the leaf itself when the leaf is MappedType, and that node
        /// must match parentName. Its NewType is returned.
        /// </summary>
        protected string ContainsTypeToConvertCoreWithProperty(string oldType, Node currentNode, string parentName, string propertyName, NodeType nodeType = NodeType.MappedType)
        {
            propertyName = propertyName.Trim();
            IEnumerable<Node> leafNodes = NodeTypeToConvertCore(oldType, currentNode, nodeType);
            foreach (var leaf in leafNodes)
            {
                if (leaf.Parent != null && leaf.IsTypeEnabled)
                {
                    if (FindParentWithEnumValue(leaf, parentName, nodeType))
                    {
                        if (Compare(leaf.Parent.OldType, propertyName) || Compare(leaf.Parent.NewType, propertyName))
                        {
                            var parent = leaf;
                            while (parent != null)
                            {
                                if (parent.NodeType == NodeType.MappedType)
                                {
                                    break;
                                }
                                parent = parent.Parent;
                            }
                            if (Compare(parent.OldType, parentName) || Compare(parent.NewType, parentName))
                            {
                                switch (parent.NodeType)
                                {
                                    case NodeType.Accessor:
                                        return parent.NewType;
                                    case NodeType.PropertiesToRemove:
                                        return parent.OldType;
                                    case NodeType.SyntaxToRemove:
                                        return parent.SyntaxToRemove;
                                    case NodeType.MappedType:
                                        return parent.NewType;
                                    case NodeType.EnumValue:
                                        return parent.NewType;
                                }
                            }
                        }
                    }
                }
            }
            return string.Empty;
        }
        /// <summary>
        /// Returns the NewType of the first enabled EnumValue match that has a node named
        /// parentName on its chain, counting itself.
        /// </summary>
        protected string ContainsTypeToConvertCoreEnum(string oldType, Node currentNode, string parentName)
        {
            IEnumerable<Node> leafNodes = NodeTypeToConvertCore(oldType, currentNode, NodeType.EnumValue);
            foreach (var leaf in leafNodes)
            {
                if (leaf != null && leaf.IsTypeEnabled)
                {
                    if (FindParentWithEnumValue(leaf, parentName.Trim(), NodeType.EnumValue))
                    {
                        return leaf.NewType;
                    }

                }
            }
            return string.Empty;
        }
        /// <summary>
        /// Climbs from the node itself. For a MappedType query it stops at the first MappedType
        /// node, which is the leaf, and reports whether that node matches; for other kinds any
        /// matching node on the chain gives true.
        /// </summary>
        private bool FindParentWithEnumValue(Node node, string parentType, NodeType nodeType)
        {
            while (node != null)
            {
                if (nodeType == NodeType.MappedType && node.NodeType == nodeType)
                {
                    if (Compare(node.NewType, parentType) || Compare(node.OldType, parentType))
                    {
                        return true;
                    }
                    return false;
                }
                if (Compare(node.NewType, parentType) || Compare(node.OldType, parentType))
                {
                    return true;
                }
                node = node.Parent;
            }
            return false;
        }
        /// <summary>
        /// True when some node on the chain matches parentType and that node's direct parent has an
        /// OldType equal to propertyName.
        /// </summary>
        private bool FindParentWithEnumValueAndPropertyName(Node node, string parentType, string propertyName)
        {
            while (node != null)
            {
                if (Compare(node.NewType, parentType) || Compare(node.OldType, parentType))
                {
                    if (node.Parent != null && Compare(node.Parent.OldType, propertyName))
                    {
                        return true;
                    }
                }
                node = node.Parent;
            }
            return false;
        }
        protected string ContainsTypeToConvertInEventCore(string oldType, Node currentNode, string eventName)
        {
            IEnumerable<Node> leafNodes = NodeTypeToConvertCore(oldType, currentNode, NodeType.MappedType);
            // First pass: EventType must equal eventName exactly and case-sensitively. A null
            // EventType passes the filter but never equals a non-null name, and it is not picked
            // up by the fallback pass either.
            foreach (var leaf in leafNodes.Where(n => n.EventType != string.Empty))
            {
                if (leaf != null && leaf.IsTypeEnabled)
                {
                    if (leaf.EventType == eventName)
                    {
                        return leaf.NewType;
                    }

                }
            }
            // The lazy sequence is walked again here; the first enabled rule with an empty
            // EventType wins.
            foreach (var leaf in leafNodes.Where(n => n.EventType == string.Empty))
            {
                if (leaf != null && leaf.IsTypeEnabled)
                {
                    return leaf.NewType;

                }
            }
            return string.Empty;
        }
        /// <summary>
        /// Returns the first enabled match; the field returned depends on its kind, with OldType
        /// for PropertiesToRemove and SyntaxToRemove for SyntaxToRemove.
        /// </summary>
        protected string ContainsTypeToConvertCore(string oldType, Node currentNode, NodeType nodeType = NodeType.MappedType)
        {
            IEnumerable<Node> leafNodes = NodeTypeToConvertCore(oldType, currentNode, nodeType);
            foreach (var leaf in leafNodes)
            {
                if (leaf != null && leaf.IsTypeEnabled)
                {
                    switch (leaf.NodeType)
                    {
                        case NodeType.Accessor:
                            return leaf.NewType;
                        case NodeType.PropertiesToRemove:
                            return leaf.OldType;
                        case NodeType.SyntaxToRemove:
                            return leaf.SyntaxToRemove;
                        case NodeType.MappedType:
                            return leaf.NewType;
                        case NodeType.EnumValue:
                            return leaf.NewType;
                        case NodeType.InheritType:
                            return leaf.NewType;
                    }
                }
            }
            return string.Empty;
        }
        /// <summary>
        /// True when an enabled match, or any of its ancestors, has FindUsages set.
        /// </summary>
        protected bool ContainsFindUsagesForThisTypeCore(string oldType, Node currentNode, NodeType nodeType = NodeType.MappedType)
        {
            IEnumerable<Node> leafNodes = NodeTypeToConvertCore(oldType, currentNode, nodeType);
            foreach (var leaf in leafNodes)
            {
                if (leaf != null && leaf.IsTypeEnabled)
                {
                    var parent = leaf;
                    while (parent != null)
                    {
                        if (parent.FindUsages)
                        {
                            return true;
                        }
                        parent = parent.Parent;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Lazy pre-order walk, yielding the current node before its descendants. Any kind matches
        /// on its old or new name, and SyntaxToRemove nodes also match on their SyntaxToRemove
        /// text.
        /// </summary>
        public IEnumerable<Node> NodeTypeToConvertCore(string oldType, Node currentNode, NodeType nodeType = NodeType.MappedType)
        {
            if (currentNode.NodeType == nodeType && (Compare(currentNode.OldType, oldType) || Compare(currentNode.NewType, oldType)) && IsTypeEnabled)
            {
                yield return currentNode;
            }
            if (currentNode.NodeType == nodeType && nodeType == NodeType.SyntaxToRemove && Compare(currentNode.SyntaxToRemove, oldType) && IsTypeEnabled)
            {
                yield return currentNode;
            }
            if (currentNode.NodeType == nodeType && nodeType == NodeType.PropertiesToRemove && Compare(currentNode.OldType, oldType) && IsTypeEnabled)
            {
                yield return currentNode;
            }
            foreach (var childNode in currentNode.ChildNodes)
            {
                var result = NodeTypeToConvertCore(oldType, childNode, nodeType);
                foreach (var item in result)
                {
                    yield return item;
                }
            }
        }

        /// <summary>
        /// Trims both values; null and empty count as equal to each other. Otherwise the longer
        /// value must end with a dot followed by the shorter one, ignoring case. Example:
        /// System.Windows.Forms.Button and button match, MyButton and Button do not, and equal
        /// lengths need an exact match.
        /// </summary>
        public static bool Compare(string a, string b)
        {
            a = a?.Trim();
            b = b?.Trim();
            var isANull = string.IsNullOrEmpty(a);
            var isBNull = string.IsNullOrEmpty(b);

            if (isANull != isBNull)
                return false;

            if (isANull && isBNull)
                return true;

            if (a.Length > b.Length)
                return a.Trim().EndsWith("." + b.Trim(), StringComparison.OrdinalIgnoreCase);
            else if (a.Length < b.Length)
                return b.Trim().EndsWith("." + a.Trim(), StringComparison.OrdinalIgnoreCase);
            else
                return b.Trim().Equals(a.Trim(), StringComparison.OrdinalIgnoreCase);
        }
    }

    /// <summary>
    /// Carries one converted document's name, project and new text; Log defaults to empty, and the
    /// console program prints it only when it is non-empty.
    /// </summary>
    public class DocumentConvertedEventArgs : EventArgs
    {
        public string DocumentName { get; set; }
        public string DocumentNewText { get; set; }
        public string ProjectName { get; private set; }
        public string Log { get; private set; }

        public DocumentConvertedEventArgs(string documentName, string projectName, string documentNewText, string log = "")
        {
            DocumentNewText = documentNewText;
            DocumentName = documentName;
            ProjectName = projectName;
            Log = log;
        }

        /// <summary>
        /// Leaves every property null.
        /// </summary>
        public DocumentConvertedEventArgs()
        { }

    }
    /// <summary>
    /// Setting Cancel lets a handler skip the named document.
    /// </summary>
    public class DocumentConvertingCancelEventArgs : System.ComponentModel.CancelEventArgs
    {
        public string DocumentName { get; set; }
        public DocumentConvertingCancelEventArgs(string documentName)
        {
            DocumentName = documentName;
        }
        public DocumentConvertingCancelEventArgs() : this(string.Empty)
        { }
    }

    /// <summary>
    /// The parameterless form uses an empty solution name.
    /// </summary>
    public class SolutionConvertedEventArgs
    {
        public string SolutionName { get; set; }
        public SolutionConvertedEventArgs(string solutionName)
        {
            SolutionName = solutionName;
        }
        public SolutionConvertedEventArgs() : this(string.Empty)
        { }
    }
}
