/*
 * Exposes one thread-synchronized settings instance with a single user-scoped Password string,
 * which defaults to empty and is stored per user.
 */
using System.Configuration;

namespace Caltabex.Properties
{
    internal sealed class Settings : ApplicationSettingsBase
    {
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string Password
        {
            get { return (string)this["Password"]; }
            set { this["Password"] = value; }
        }
    }
}
