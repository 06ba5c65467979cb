/*
 * Defines a closed set of command kinds as static singleton instances, each tagged as belonging to
 * the main menu or the context menu. The constructor is protected and each property returns the
 * same stored instance, so callers such as the resolver can compare command types by reference
 * with ==. Main-menu and context-menu variants of the same action are distinct instances, which
 * lets resolution rules differ by position.
 */
namespace Telerik.VSX.CommandStateResolving
{
    public class CommandType
    {
        /// <summary>
        /// Static field initializers run once, when the type is first used, so each property
        /// returns the same object on every call.
        /// </summary>
        private static CommandType createNewMain = new CommandType() { CommandPosition = CommandPosition.MainMenu };
        private static CommandType convertMain = new CommandType() { CommandPosition = CommandPosition.MainMenu };
        private static CommandType configureMain = new CommandType() { CommandPosition = CommandPosition.MainMenu };
        private static CommandType configureDplMain = new CommandType() { CommandPosition = CommandPosition.MainMenu };
        private static CommandType upgradeMain = new CommandType() { CommandPosition = CommandPosition.MainMenu };
        private static CommandType createScenarioMain = new CommandType() { CommandPosition = CommandPosition.MainMenu };

        private static CommandType convertContext = new CommandType() { CommandPosition = CommandPosition.ContextMenu };
        private static CommandType configureContext = new CommandType() { CommandPosition = CommandPosition.ContextMenu };
        private static CommandType upgradeContext = new CommandType() { CommandPosition = CommandPosition.ContextMenu };
        private static CommandType createScenarioContext = new CommandType() { CommandPosition = CommandPosition.ContextMenu };

        /// <summary>
        /// Protected, so only this class and derived classes can create new kinds; a derived kind
        /// matches none of the comparisons the resolver makes, and its visibility check returns
        /// false.
        /// </summary>
        protected CommandType()
        {
        }

        public static CommandType CreateNewMain 
        { 
            get
            {
                return createNewMain;
            }
        }

        public static CommandType ConvertMain
        {
            get
            {
                return convertMain;
            }
        }

        public static CommandType ConfigureMain
        {
            get
            {
                return configureMain;
            }
        }

        public static CommandType ConfigureDplMain
        {
            get
            {
                return configureDplMain;
            }
        }

        public static CommandType UpgradeMain
        {
            get
            {
                return upgradeMain;
            }
        }

        public static CommandType CreateScenarioMain
        {
            get
            {
                return createScenarioMain;
            }
        }

        public static CommandType ConvertContext
        {
            get
            {
                return convertContext;
            }
        }

        public static CommandType ConfigureContext
        {
            get
            {
                return configureContext;
            }
        }

        public static CommandType UpgradeContext
        {
            get
            {
                return upgradeContext;
            }
        }

        public static CommandType CreateScenarioContext
        {
            get
            {
                return createScenarioContext;
            }
        }

        /// <summary>
        /// The protected setter lets the static initializers above and derived types assign the
        /// position; this class never changes it after creation.
        /// </summary>
        public CommandPosition CommandPosition { get; protected set; }
    }
}
