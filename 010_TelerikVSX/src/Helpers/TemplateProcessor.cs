using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Mono.TextTemplating;
using Telerik.WizardFramework;

namespace Telerik.VSX.Helpers
{
    /// <summary>
    /// Runs a T4 text template: the template is turned into a class, compiled in memory and run,
    /// with the given values as its parameters (the template's parameter directives read them).
    /// </summary>
    public static class TemplateProcessor
    {
        private const string TemplateClassName = "ProcessedTemplate";
        private const string TemplateNamespace = "Telerik.VSX.TextTemplating.Generated";

        /// <summary>
        /// Gives the text the template produces.
        /// </summary>
        /// <param name="templateFilePath">The path of the template file.</param>
        /// <param name="parameters">The values of the template's parameters, by name.</param>
        /// <param name="imports">Namespaces the template code uses besides its own imports.</param>
        /// <param name="assemblyReferences">Assemblies the template code uses; a bare file name is
        /// looked up beside this assembly.</param>
        /// <exception cref="InvalidOperationException">The template has errors.</exception>
        public static string ProcessTemplate(string templateFilePath, IDictionary<string, PropertyData> parameters, string[] imports, string[] assemblyReferences)
        {
            var generator = new TemplateGenerator();
            foreach (var import in imports)
            {
                generator.Imports.Add(import);
            }

            string language;
            string[] references;
            string code;
            var content = File.ReadAllText(templateFilePath);
            if (!generator.PreprocessTemplate(templateFilePath, TemplateClassName, TemplateNamespace, content, out language, out references, out code))
            {
                throw new InvalidOperationException(GetErrorText(templateFilePath, generator.Errors.Cast<CompilerError>()));
            }

            var template = CreateTemplate(templateFilePath, language, code, GetReferences(references, parameters, assemblyReferences));
            var templateType = template.GetType();
            var session = parameters.ToDictionary(p => p.Key, p => p.Value == null ? null : p.Value.Value);
            templateType.GetProperty("Session").SetValue(template, session, null);
            templateType.GetMethod("Initialize").Invoke(template, null);
            return (string)templateType.GetMethod("TransformText").Invoke(template, null);
        }

        private static object CreateTemplate(string templateFilePath, string language, string code, IEnumerable<string> references)
        {
            var isVisualBasic = string.Equals(language, "VB", StringComparison.OrdinalIgnoreCase) || string.Equals(language, "VBv3.5", StringComparison.OrdinalIgnoreCase);
            using (CodeDomProvider provider = isVisualBasic
                ? new Microsoft.VisualBasic.VBCodeProvider()
                : new Microsoft.CSharp.CSharpCodeProvider())
            {
                var compilerParameters = new CompilerParameters { GenerateInMemory = true };
                compilerParameters.ReferencedAssemblies.AddRange(references.ToArray());
                var results = provider.CompileAssemblyFromSource(compilerParameters, code);
                var errors = results.Errors.Cast<CompilerError>().Where(e => !e.IsWarning).ToList();
                if (errors.Count > 0)
                {
                    throw new InvalidOperationException(GetErrorText(templateFilePath, errors));
                }

                return results.CompiledAssembly.CreateInstance(TemplateNamespace + "." + TemplateClassName);
            }
        }

        /// <summary>
        /// The template's own references, the assemblies of the parameter values' types, and the
        /// extra assemblies, each once.
        /// </summary>
        private static IEnumerable<string> GetReferences(IEnumerable<string> templateReferences, IDictionary<string, PropertyData> parameters, IEnumerable<string> assemblyReferences)
        {
            var result = new List<string> { typeof(object).Assembly.Location, typeof(Uri).Assembly.Location, typeof(Enumerable).Assembly.Location };
            result.AddRange(templateReferences);

            foreach (var value in parameters.Values.Where(p => p != null && p.Value != null).Select(p => p.Value))
            {
                AddTypeAssemblies(value.GetType(), result);
            }

            var localFolder = Path.GetDirectoryName(typeof(TemplateProcessor).Assembly.Location);
            foreach (var reference in assemblyReferences)
            {
                result.Add(Path.IsPathRooted(reference) ? reference : Path.Combine(localFolder, reference));
            }

            return result.Where(r => !string.IsNullOrEmpty(r)).Distinct(StringComparer.OrdinalIgnoreCase);
        }

        private static void AddTypeAssemblies(Type type, IList<string> references)
        {
            references.Add(type.Assembly.Location);
            if (type.IsGenericType)
            {
                foreach (var argument in type.GetGenericArguments())
                {
                    AddTypeAssemblies(argument, references);
                }
            }
        }

        private static string GetErrorText(string templateFilePath, IEnumerable<CompilerError> errors)
        {
            return string.Format("The template {0} has errors:{1}{2}", templateFilePath, Environment.NewLine, string.Join(Environment.NewLine, errors.Select(e => e.ToString())));
        }
    }
}
