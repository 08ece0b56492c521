/*
 * Holds an immutable pair: the text of a tag and the error message reported for it, both fixed at
 * construction.
 */
namespace BrateTor.net.obteren.api.csharp.errorhandling
{
    public class CleanTemplateError
    {
        private readonly string tagText;
        
        private readonly string errorMessage;

        public CleanTemplateError(string tagText, string errorMessage)
        {
            this.tagText = tagText;
            this.errorMessage = errorMessage;
        }

        public string TagText => tagText;

        public string ErrorMessage => errorMessage;
    }
}
