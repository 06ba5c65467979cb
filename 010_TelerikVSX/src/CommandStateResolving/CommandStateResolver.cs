/*
 * Decides whether each menu command is enabled and visible for one project, using three project
 * flags that are read through the wrapped project every time they are needed. GetCommandState
 * handles the main-menu create-scenario command first. It then falls back to a per-command
 * visibility check, where a visible command is also enabled and any other command is both disabled
 * and hidden. Context-menu commands also require that the selected item is the project itself. The
 * three flags are virtual, so a derived resolver can replace them and keep the rules.
 */
namespace Telerik.VSX.CommandStateResolving
{
    using Telerik.VSX.Helpers;
    using Telerik.VSX.Internal.ProjectManagement;

    public class CommandStateResolver
    {
        public CommandStateResolver(IProjectWrapUIComponents project)
        {
            this.Project = project;
        }

        /// <summary>
        /// Set once in the constructor, and every flag below reads through it, so each answer
        /// reflects the project's current state at the time of the call.
        /// </summary>
        protected IProjectWrapUIComponents Project { get; private set; }

        protected virtual bool IsSupportedProject
        {
            get { return this.Project.IsSupportedProject; }
        }

        protected virtual bool HasTelerikReference
        {
            get { return this.Project.HasTelerikReference; }
        }

        protected virtual bool IsTelerikReferenceValid
        {
            get { return this.Project.IsTelerikReferenceValid; }
        }

        public virtual CommandState GetCommandState(CommandType commandType)
        {
            // CreateScenarioMain is the only command that can be shown but disabled: a supported
            // project without a valid reference keeps it visible and greyed out. An unsupported
            // project falls through to CheckIsCommandVisible, which has no branch for it and
            // returns false, so the command is hidden.
            if (commandType == CommandType.CreateScenarioMain)
            {
                if (this.HasTelerikReference && this.IsSupportedProject && this.IsTelerikReferenceValid)
                {
                    return new CommandState() { Enabled = true, Visible = true };
                }
                else if (this.IsSupportedProject)
                {
                    return new CommandState() { Enabled = false, Visible = true };
                }
            }

            // Outside that case, visibility and the enabled state always move together.
            bool isCommandVisible = this.CheckIsCommandVisible(commandType);
            if (isCommandVisible)
            {
                return new CommandState() { Enabled = true, Visible = true };
            }

            return new CommandState() { Enabled = false, Visible = false };
        }

        /// <summary>
        /// Maps each command type to its rule by reference comparison against the shared singleton
        /// instances, and any type without a branch yields false. For example, ConvertMain shows
        /// only for a supported project that has no reference, while UpgradeMain shows whenever the
        /// reference exists, valid or not.
        /// </summary>
        protected virtual bool CheckIsCommandVisible(CommandType commandType)
        {
            // Creating a new project is offered only when the current project is not supported.
            if (commandType == CommandType.CreateNewMain)
            {
                return !this.IsSupportedProject;
            }
            else if (commandType == CommandType.ConvertMain)
            {
                return this.IsSupportedProject && !this.HasTelerikReference;
            }
            else if (commandType == CommandType.ConvertContext)
            {
                return this.IsSupportedProject && !this.HasTelerikReference && this.IsProjectSelected();
            }
            else if (commandType == CommandType.ConfigureMain || commandType == CommandType.ConfigureDplMain)
            {
                return this.IsSupportedProject && this.HasTelerikReference && this.IsTelerikReferenceValid;
            }
            else if (commandType == CommandType.ConfigureContext)
            {
                return this.IsSupportedProject && this.HasTelerikReference && this.IsTelerikReferenceValid &&this.IsProjectSelected();
            }
            else if (commandType == CommandType.UpgradeMain)
            {
                return this.IsSupportedProject && this.HasTelerikReference;
            }
            else if (commandType == CommandType.UpgradeContext)
            {
                return this.IsSupportedProject && this.HasTelerikReference && this.IsProjectSelected();
            }
            else if (commandType == CommandType.CreateScenarioContext)
            {
                return this.IsSupportedProject && this.HasTelerikReference && this.IsTelerikReferenceValid;
            }

            return false;
        }

        /// <summary>
        /// Returns true when the selected item type is Project.
        /// </summary>
        protected bool IsProjectSelected()
        {
            return this.Project.SelectedItemType == SelectedProjectItemType.Project;
        }
    }
}
