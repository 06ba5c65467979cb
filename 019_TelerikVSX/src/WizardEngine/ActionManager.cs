/*
 * Runs the configured actions in list order against the wizard context. Each action gets only its
 * declared inputs from the collected data, renamed to the action's own property names. An action
 * runs only when all its execute conditions pass against the collected data. An
 * ActionFailedException is written to the log service, an UnauthorizedAccessException shows a
 * message box and is reported, and any other exception is reported. After any of these the run
 * stops and returns false, unless the action allows continuing on error.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Telerik.VSX.ErrorReporting;
using Telerik.VSX.WizardEngine.Actions;
using Telerik.VSX.WizardEngine.Helpers;
using Telerik.WizardFramework;
using Telerik.WizardFramework.Navigation;

namespace Telerik.VSX.WizardEngine
{
    public class ActionManager
    {
        private const string MissingArgumentExceptionMessageFormatString = "Missing arguments in the global data dictionary: {0}{1}";
        private const string ErrorReportSummary = "An error occurred while running the wizard.";

        private readonly IPropertyDataDictionary collectedData;
        private readonly IList<IActionDef> customActions;
        private readonly WizardContext wizardContext;

        public ActionManager(IList<IActionDef> customActions, IPropertyDataDictionary collectedData, WizardContext wizardContext)
        {
            this.customActions = customActions;
            this.collectedData = collectedData;
            this.wizardContext = wizardContext;
        }

        /// <summary>
        /// Serves as common entry point for all actions defined in WizardFramework, defined as a pageDefinition Action
        /// 
        /// </summary>
        /// <returns>True if actions are successfully invoked, false otherwise</returns>
        public virtual bool ExecActions()
        {
            foreach (var actionDefinition in customActions)
            {
                if (!CheckActionConditions(actionDefinition))
                {
                    continue;
                }

                try
                {
                    // Input gathering is inside the try, so the ArgumentException for missing
                    // arguments is caught by the general handler and reported like any other
                    // action error.
                    actionDefinition.Action.Execute(wizardContext, GetInputArguments(actionDefinition));
                }
                catch (ActionFailedException afe)
                {
                    // A failed step is logged rather than reported as a crash.
                    LogFailure(afe, actionDefinition.Action.GetType());

                    if (!actionDefinition.ContinueOnError)
                    {
                        return false;
                    }
                }
                catch (UnauthorizedAccessException uae)
                {
                    // The message box is shown before the report, so the user sees this hint for
                    // every such failure, even when the run continues.
                    ShowUnauthorizedAccessMessage();
                    HandleError(uae, actionDefinition.Action.GetType());

                    if (!actionDefinition.ContinueOnError)
                    {
                        return false;
                    }
                }
                catch (Exception e)
                {
                    HandleError(e, actionDefinition.Action.GetType());

                    if (!actionDefinition.ContinueOnError)
                    {
                        return false;
                    }
                }
            }

            // Also reached when the list is empty or every action was skipped by its conditions.
            return true;
        }

        /// <summary>
        /// Returns true when every condition passes, and also when there are no conditions; the
        /// first failing condition ends the check.
        /// </summary>
        private bool CheckActionConditions(IActionDef actionDefinition)
        {
            foreach (ICondition execCondition in actionDefinition.ExecuteConditions)
            {
                if (!execCondition.Check(collectedData))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// When the filterer reports errors, the message lists the missing keys one per line after
        /// a leading line break. Otherwise the filtered data is remapped to the action's property
        /// names.
        /// </summary>
        private IPropertyDataDictionary GetInputArguments(IActionDef actionDefinition)
        {
            var dataFilterer = new DataFilterer(collectedData);
            IPropertyDataDictionary filteredData = dataFilterer.GetFilteredData(actionDefinition.Input);
            if (dataFilterer.HasErrors)
            {
                string missingDataString = dataFilterer.GetMissingDataKeysString(Environment.NewLine);
                string exceptionMsg = string.Format(MissingArgumentExceptionMessageFormatString, Environment.NewLine, missingDataString);
                throw new ArgumentException(exceptionMsg);
            }

            return GetRemapedData(actionDefinition.Input, filteredData);
        }

        /// <summary>
        /// Each value is read under the argument's Name and stored under its PropertyName. For
        /// example, an argument named ProjectPath with property name Path yields a dictionary whose
        /// only key is Path. When two arguments share a PropertyName, the later one's value is
        /// kept.
        /// </summary>
        private IPropertyDataDictionary GetRemapedData(IList<IArgument> arguments, IPropertyDataDictionary data)
        {
            PropertyDataDictionary collector = new PropertyDataDictionary();
            foreach (IArgument prop in arguments)
            {
                collector[prop.PropertyName] = data[prop.Name];
            }
            return collector;
        }

        /// <summary>
        /// Kept apart so that running the actions needs the WPF assemblies only when this message
        /// is shown.
        /// </summary>
        private static void ShowUnauthorizedAccessMessage()
        {
            MessageBox.Show(
                "Unauthorized access error occurred. Consider running Visual Studio with elevated privileges.",
                "Unauthorized access error",
                MessageBoxButton.OK, MessageBoxImage.Error
                );
        }

        private void LogFailure(ActionFailedException e, Type actionType)
        {
            // A context without a project logs with an empty project name.
            var projectName = wizardContext.Project != null ? wizardContext.Project.ProjectName : string.Empty;
            wizardContext.LogService.Error(projectName, actionType.Name, e.Message);
        }

        private void HandleError(Exception e, Type actionType)
        {
            // Formatting the Type puts its full name, including the namespace, into the summary.
            var summary = string.Format("Error executing custom action {0}", actionType);
            var errorReport = new ErrorReport(e, wizardContext.ProductInfo.ProductCode, wizardContext.ProductInfo.ProductName, ErrorReportSummary, summary);
            var reporter = new ErrorReporter();
            reporter.Report(errorReport, true);
        }
    }
}
