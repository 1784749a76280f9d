using System;
using System.IO;
using System.Linq;

namespace SoldeTo.Common
{
    public static partial class BaseUtils
    {
        /// <summary>
        /// The file name with ".docx" added, unless it ends so already.
        /// </summary>
        public static string AddDocxToFilename(string fileName)
        {
            return fileName.EndsWith(".docx", StringComparison.OrdinalIgnoreCase) ? fileName : fileName + ".docx";
        }

        /// <summary>
        /// The name with each character a file name cannot hold replaced by '_'.
        /// </summary>
        public static string EscapeIllegalFilenameCharacters(string fileName)
        {
            char[] invalid = Path.GetInvalidFileNameChars();
            return new string(fileName.Select(c => invalid.Contains(c) ? '_' : c).ToArray());
        }

        /// <summary>
        /// Whether the firm's templates of the type already hold one of that name (the upload
        /// refuses a second one unless told to overwrite): ExistsFullyLoaded when the list names
        /// it, else DoesNotExist.
        /// </summary>
        public static TemplateExistence CheckIfTemplateAlreadyExists(string name, TemplateType? templateType)
        {
            if (templateType == null)
            {
                return TemplateExistence.DoesNotExist;
            }
            bool exists = AdminPanelWebApi.GetTemplateList(templateType.Value, null, null)
                .Any(t => string.Equals(t.DisplayName, name, StringComparison.OrdinalIgnoreCase));
            return exists ? TemplateExistence.ExistsFullyLoaded : TemplateExistence.DoesNotExist;
        }
    }
}
