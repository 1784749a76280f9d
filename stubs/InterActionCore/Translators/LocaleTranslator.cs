// Stands in for the core's locale overload of ServerObjectTranslator (ZalsaRen.InterAction.API.Core.Translators).
using System.Collections.Generic;
using System.Linq;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Core.Translators
{
    public static partial class ServerObjectTranslator
    {
        public static List<LocaleData> TranslateToTransportList(List<LocaleModel> models)
        {
            return models.Select(l => new LocaleData { Id = l.Id.ToString(), Code = l.Code, Name = l.Name }).ToList();
        }
    }
}
