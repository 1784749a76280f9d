/*
 * Ties FolderTypeData to FolderType through IBuilder and declares no extra members.
 */
using ZalsaRen.InterAction.API.DotNet.Domain.ContactLists;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    internal interface IFolderTypeBuilder : IBuilder<FolderTypeData, FolderType>
    {
    }
}
