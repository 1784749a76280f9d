/*
 * Holds the BuildTransportObject member of the partial ProjectNomenclatureBuilder. The member
 * takes a ProjectNomenclature and is declared to return NomenclatureData.
 */
using System;
using ZalsaRen.InterAction.API.DotNet.Domain;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    internal partial class ProjectNomenclatureBuilder
    {
        public NomenclatureData BuildTransportObject(ProjectNomenclature source)
        {
            throw new NotImplementedException();
        }
    }
}
