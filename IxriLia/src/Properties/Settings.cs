namespace IxriLia.Properties
{
    internal sealed partial class Settings
    {
        /// <summary>
        /// Under Mono a value still at its default has no serialized form, so Save writes it empty and
        /// the next run reads "" (strings) or Color.Empty (colors). Marking such values as set makes
        /// Save write the default itself, as .NET does.
        /// </summary>
        protected override void OnSettingsSaving(object sender, System.ComponentModel.CancelEventArgs e)
        {
            foreach (global::System.Configuration.SettingsPropertyValue value in PropertyValues)
            {
                object current = value.PropertyValue;
                if (value.UsingDefaultValue)
                    value.PropertyValue = current;
            }
            base.OnSettingsSaving(sender, e);
        }
    }
}
