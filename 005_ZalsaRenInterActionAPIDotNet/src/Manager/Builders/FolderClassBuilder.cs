using ZalsaRen.InterAction.API.DotNet.Domain.ContactLists;
using ZalsaRen.InterAction.API.Transport.Objects;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    /// <summary>
    /// A class for creating <see cref="FolderClass"/> domain objects from passed in transport data.
    /// </summary>
    internal class FolderClassBuilder : Builder, IFolderClassBuilder
    {
        #region IBuilder<FolderClassData,FolderClass> Members

        /// <summary>
        /// Builds a <see cref="FolderClass"/> from <see cref="FolderClassData"/> passed in.
        /// </summary>
        /// <param name="source"><see cref="FolderClassData"/> to build <see cref="FolderClass"/> from.</param>
        /// <returns>Built <see cref="FolderClass"/> domain object.</returns>
        public FolderClass BuildDomainObject(FolderClassData source)
        {
            // A null IsActive or IsProject from the record becomes false. IsSystem is copied as
            // is.
            return new FolderClass
            {
                IsActive = source.IsActive.GetValueOrDefault(),
                Id = DomainId.Parse(source.Id),
                Name = source.Name,
                PluralName = source.PluralName,
                IsProject = source.IsProject.GetValueOrDefault(),
                IsSystem = source.IsSystem
            };
        }

        /// <summary>
        /// Builds a <see cref="FolderClassData"/> from a <see cref="FolderClass"/> passed in.
        /// </summary>
        /// <param name="source"><see cref="FolderClass"/> to build <see cref="FolderClassData"/>.</param>
        /// <returns><see cref="FolderClassData"/> built from the passed in <see cref="FolderClass"/>.</returns>
        public FolderClassData BuildTransportObject(FolderClass source)
        {
            // The pending action's name travels as UpdateAction so the service knows what change
            // to apply. IsActive and IsProject are always sent as concrete values, never null.
            return new FolderClassData
            {
                Id = source.Id.ToString(),
                IsActive = source.IsActive,
                Name = source.Name,
                PluralName = source.PluralName,
                IsProject = source.IsProject,
                UpdateAction = source.PendingAction.ToString(),
                IsSystem = source.IsSystem
            };
        }

        #endregion
    }
}
