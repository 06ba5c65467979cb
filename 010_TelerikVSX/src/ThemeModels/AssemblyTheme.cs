namespace Telerik.VSX.ThemeModels
{
    /// <summary>
    /// A theme and the assembly that holds it.
    /// </summary>
    public class AssemblyTheme
    {
        public AssemblyTheme(string title, string assemblyPath)
        {
            this.Title = title;
            this.AssemblyPath = assemblyPath;
        }

        public string Title { get; private set; }

        public string AssemblyPath { get; private set; }

        public override string ToString()
        {
            return this.Title;
        }
    }
}
