/*
 * Lists the font activation states as integer codes, with Invalid at -1 and the others counting
 * from zero.
 */
namespace Suitcase
{
    public enum ActivationMode
    {
        Invalid = -1,
        Inactive = 0,
        PluginAuto = 1,
        GlobalAuto = 2,
        Temporary = 3,
        Permanent = 4,
        ServerPermanent = 5,
        System = 6,
        Missing = 7,
        InactiveUserPerm = 8
    }
}
