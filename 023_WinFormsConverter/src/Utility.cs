using System;
using System.IO;
using System.Linq;
using Microsoft.CodeAnalysis;

namespace WinFormsConverter
{
    /// <summary>
    /// Syntax tree helpers shared by the rewriters.
    /// </summary>
    public static class Utility
    {
        /// <summary>
        /// Properties that are dropped from every assignment, whatever the receiver's type: they
        /// exist only on the standard controls (or, like MainMenuStrip, take one) and have no
        /// counterpart on the suite's controls.
        /// </summary>
        private static readonly string[] explicitlyAllowed = new[] { "UseVisualStyleBackColor", "UseCompatibleStateImageBehavior", "FormattingEnabled", "MainMenuStrip" };

        /// <summary>
        /// Returns the first descendant of the given type, in document order (outer nodes before
        /// the nodes they contain), or null.
        /// </summary>
        public static T FindChildNode<T>(this SyntaxNode node) where T : SyntaxNode
        {
            return node?.DescendantNodes().OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Returns the first descendant of the given type with its own children searched before
        /// it, so for a.b.c.Add(...) the innermost member access a.b is found, not a.b.c.Add.
        /// </summary>
        public static T FindChildNodeDeepFirst<T>(this SyntaxNode node) where T : SyntaxNode
        {
            if (node == null)
            {
                return null;
            }
            foreach (var child in node.ChildNodes())
            {
                var found = FindChildNodeDeepFirst<T>(child);
                if (found != null)
                {
                    return found;
                }
                if (child is T match)
                {
                    return match;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the nearest ancestor of the given type, or null.
        /// </summary>
        public static T FindParentNode<T>(this SyntaxNode node) where T : SyntaxNode
        {
            return node?.Ancestors().OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Tells whether parent is the node itself or one of its ancestors. A null parent is
        /// never found.
        /// </summary>
        public static bool FindParentNode(this SyntaxNode node, SyntaxNode parent)
        {
            if (node == null || parent == null)
            {
                return false;
            }
            return node.AncestorsAndSelf().Any(n => n == parent);
        }

        /// <summary>
        /// Tells whether the node comes from a designer file (Form1.Designer.cs, Form1.Designer.vb).
        /// </summary>
        public static bool IsDesignerFile(this SyntaxNode node)
        {
            var path = node?.SyntaxTree?.FilePath;
            if (string.IsNullOrEmpty(path))
            {
                return false;
            }
            return Path.GetFileNameWithoutExtension(path).EndsWith(".Designer", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Tells whether the property is removed from assignments whatever the receiver's type.
        /// </summary>
        public static bool IsExplictilyAllowed(string propertyName)
        {
            return explicitlyAllowed.Contains(propertyName?.Trim());
        }

        /// <summary>
        /// Drops the component part of a member path, so "this.button1.Click" and "this.Load" give
        /// "Click" and "Load".
        /// </summary>
        public static string ClearComponentName(this string name)
        {
            if (name == null)
            {
                return null;
            }
            name = name.Trim();
            var index = name.LastIndexOf('.');
            return index < 0 ? name : name.Substring(index + 1).Trim();
        }
    }
}
