namespace Braretix.XpressCompanion.Core.ViewModels.Edition
{
    /// <summary>
    /// An edit screen whose input is checked; HasErrors follows its latest validation.
    /// </summary>
    public interface IValidatableViewModel
    {
        bool HasErrors { get; }
    }
}
