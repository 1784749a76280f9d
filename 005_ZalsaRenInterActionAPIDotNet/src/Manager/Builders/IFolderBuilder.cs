using ZalsaRen.InterAction.API.DotNet.Domain.ContactLists;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    /// <summary>
    /// Folder builder that can also fill in an existing folder.
    /// </summary>
    internal interface IFolderBuilder : IBuilder<FolderData, Folder>
    {
        void BuildDomainObject(Folder folder, FolderData folderData);
    }
}
