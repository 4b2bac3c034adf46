/*
 * Result codes of an update step, which MultiLanguage.ErrString turns into text.
 */
namespace MelteTor.UpdateProgress
{
    public enum UpdateErr
    {
        NoErr,
        UnSupportExpertMode
    }
}
