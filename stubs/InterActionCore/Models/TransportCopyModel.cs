// Stands in for the core's criteria, return-option and paging models (ZalsaRen.InterAction.API.Core.Models)
// built from a request's 008 object: each takes over the same-named members of that object.
using ZalsaRen.InterAction.API.Core.Translators;

namespace ZalsaRen.InterAction.API.Core.Models
{
    public abstract class TransportCopyModel
    {
        protected TransportCopyModel()
        {
        }

        protected TransportCopyModel(object transportObject)
        {
            ServerObjectTranslator.CopyInto(transportObject, this);
        }
    }

}

namespace ZalsaRen.InterAction.API.Core.Models.AdvancedSearch
{
    public class ProjectAdvancedSearchOptionsModel : TransportCopyModel
    {
        public ProjectAdvancedSearchOptionsModel()
        {
        }

        public ProjectAdvancedSearchOptionsModel(object options) : base(options)
        {
        }

        public Interface.Foundation.Common.DomainId ModuleId { get; set; }
    }
}
