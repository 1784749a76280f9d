namespace ZalsaRen.InterAction.API.DotNet.Domain
{
    using Interface.Foundation.Common;
    using ZalsaRen.InterAction.API.Common.Enumeration;

    /// <summary>
    /// Shared shape for project naming terms; the subclasses add nothing but let each nomenclature
    /// kind be told apart by type.
    /// </summary>
    public abstract class ProjectNomenclature : DomainObject
    {
        /// <summary>
        /// Gets or sets the nomenclature value.
        /// </summary>
        public string Value
        {
            get;
            set;
        }

        public string PluralValue
        { 
            get;
            set;
        }

        public string IndefiniteArticle 
        { 
            get;
            set;
        }

        public NomenclatureType NomenclatureType 
        { 
            get;
            set;
        }

        public DomainId ProjectTypeId
        {
            get;
            set;
        }

        /// <summary>
        /// Table index value used internally for caching. Not a persistent, durable ID.
        /// </summary>
        internal DomainId InternalCacheId
        { 
            get;
            set;
        }
    }

    // Derived classes for the various nomenclature types, one class for each type of nomenclature.
    internal class ProjectNomenclatureRoleType : ProjectNomenclature
    {
    }

    internal class ProjectNomenclatureConstants : ProjectNomenclature
    {
    }

    internal class ProjectNomenclatureModule : ProjectNomenclature
    {
    }
}
