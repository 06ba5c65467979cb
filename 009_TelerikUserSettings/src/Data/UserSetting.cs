namespace Telerik.UserSettings.Data
{
    /// <summary>
    /// Represents a user setting with a unique id and a value.
    /// </summary>
    public class UserSetting
    {
        /// <summary>
        /// The unique id of the user setting. 
        /// This id will be used to identify the setting information for a particular setting.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// The value of the user setting object.
        /// </summary>
        public object Value { get; set; }
    }
}
