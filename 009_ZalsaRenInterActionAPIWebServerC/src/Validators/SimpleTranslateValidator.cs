namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
    /// <summary>
    /// Translate validator for services:
    /// GetContactCategories.
    /// </summary>
    public class SimpleTranslateValidator : BaseTranslateValidator
    {
    }
}
