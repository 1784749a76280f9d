/*
 * Converts StateData into a State domain object, parsing the state and country ids and copying the
 * name, abbreviation and active flag. Both methods are virtual, so a subclass can replace either
 * direction.
 */
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.DotNet.Domain;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    internal class StateBuilder : Builder, IStateBuilder
    {
        #region Transport To Domain

        /// <summary>
        /// The Id is parsed before MarkLoading, and the other values, including CountryId parsed as
        /// a DomainId, are assigned before MarkLoaded.
        /// </summary>
        public virtual State BuildDomainObject(StateData stateData)
        {
            State stateObject = new State();
           

            stateObject.Id = DomainId.Parse(stateData.Id);
            stateObject.MarkLoading();
            stateObject.Name = stateData.Name;
            stateObject.CountryId = DomainId.Parse(stateData.CountryId);
            stateObject.Abbreviation = stateData.Abbreviation;
            stateObject.IsActive = stateData.IsActive;
            
            stateObject.MarkLoaded();

            return stateObject;
        }

        #endregion

        #region Domain to Transport
        public virtual StateData BuildTransportObject(State source)
        {
            var stateObject = new StateData();


            return stateObject;
        }
        #endregion
    }
}
