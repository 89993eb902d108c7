namespace Suitcase.UICoreInterface.Enums
{
    /// <summary>
    /// Activation modes as the core numbers them; the values match the UI's ActivationMode.
    /// </summary>
    public enum ActivationModeType
    {
        HUB_MODE_ACTIVATE_USE_INDEFINITELY = 4
    }
}
