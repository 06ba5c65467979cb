// Part of the Visual Studio stand-in: Visual Studio learns a package's menu commands from its
// command table (.vsct, compiled into the package's menu resource); the stand-in reads the .vsct.
namespace DevEnv
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;

    public class CommandTable
    {
        private static readonly XNamespace Ns = "http://schemas.microsoft.com/VisualStudio/2005-10-18/CommandTable";

        public CommandTable(string vsctPath)
        {
            var document = XDocument.Load(vsctPath);
            var guids = document.Root.Element(Ns + "Symbols").Elements(Ns + "GuidSymbol").ToList();
            this.Commands = new List<CommandEntry>();
            // Only Button and Menu elements become entries; the table's groups, combos and bitmaps
            // are skipped, though Visual Studio loads those too.
            foreach (var element in document.Root.Element(Ns + "Commands").Descendants().Where(e => e.Name == Ns + "Button" || e.Name == Ns + "Menu"))
            {
                var guidSymbol = guids.First(g => g.Attribute("name").Value == element.Attribute("guid").Value);
                var idSymbol = guidSymbol.Elements(Ns + "IDSymbol").First(i => i.Attribute("name").Value == element.Attribute("id").Value);
                var text = element.Descendants(Ns + "ButtonText").Select(t => t.Value).FirstOrDefault();
                this.Commands.Add(new CommandEntry
                {
                    Name = element.Attribute("id").Value,
                    Text = text,
                    CommandSet = new Guid(guidSymbol.Attribute("value").Value),
                    Id = Convert.ToUInt32(idSymbol.Attribute("value").Value, 16),
                });
            }
        }

        /// <summary>The table's buttons and menus, in the table's order.</summary>
        public List<CommandEntry> Commands { get; private set; }

        public CommandEntry this[string name]
        {
            get
            {
                var entry = this.Commands.FirstOrDefault(c => c.Name == name);
                if (entry == null)
                {
                    throw new ArgumentException("The command table has no command " + name);
                }
                return entry;
            }
        }
    }

    public class CommandEntry
    {
        public string Name { get; set; }

        public string Text { get; set; }

        public Guid CommandSet { get; set; }

        public uint Id { get; set; }
    }
}
